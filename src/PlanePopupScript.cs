/*
 * Runs the plane order popup. It has a row of note buttons, each holding one offer, and order item
 * views that the selected note fills. OnAwake numbers the notes and selects the first one. A tap
 * clears every highlight and selects the tapped note; discard and dispatch act on the first note
 * marked IsCurrentlySelected. Dispatch sends the plane and closes the popup.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PlanePopupScript : BasePopupScript
{
	public List<PlaneNoteButtonItemScript> PlaneNoteButtonsList= new List<PlaneNoteButtonItemScript>();
	public List<PlaneOrderItemScript> PlaneOrderItemList= new List<PlaneOrderItemScript>();

	GameObject CurrentNote;
	public override void OnAwake()
	{
		for(int index=0; index<PlaneNoteButtonsList.Count; index++)
		{
			// Each note's offer index is its position in the list.
			PlaneNoteButtonsList[index].PlaneOfferIndex = index;
			PlaneNoteButtonsList[index].AssignValues();
		}
		// Needs at least one note button; the first one's orders are shown on open.
		PlaneNoteButtonsList[0].OnNoteSelected(PlaneOrderItemList);
	}

	public override void OnUpdate()
	{
	}


	public override void ExitPopup()
	{
		ThisGameObject.GetComponent<PlaneTileScript>().IsPopupDisplayed = false;
	}

	public override void Initialize()
	{
		
	}

	public void OnNoteClicked(GameObject buttonObject)
	{
		GameAppManagerInstance.GameSoundManager.TapSound.PlayOneShot(GameAppManagerInstance.GameSoundManager.TapSound.clip);
		PlaneNoteButtonItemScript PlaneNoteButtonItemInstance=buttonObject.GetComponent<PlaneNoteButtonItemScript>();
		for(int index=0; index<PlaneNoteButtonsList.Count;index++)
		{
			// Clears every note's selection and tint before the tapped note is selected.
			PlaneNoteButtonsList[index].IsCurrentlySelected=false;
			PlaneNoteButtonsList[index].CurrentNoteSprite.color= Color.white;
		}
	
		PlaneNoteButtonItemInstance.OnNoteSelected(PlaneOrderItemList);
	}
	
	public void DiscardOrderClicked(GameObject buttonObject)
	{
		GameAppManagerInstance.GameSoundManager.TapSound.PlayOneShot(GameAppManagerInstance.GameSoundManager.TapSound.clip);
		for(int index=0; index<PlaneNoteButtonsList.Count;index++)
		{
			if(PlaneNoteButtonsList[index].IsCurrentlySelected)
			{
				PlaneNoteButtonsList[index].DiscardNote();
				break;
			}
		}
	}

	public void NoteAnimationController(GameObject currentNote)
	{
		CurrentNote=currentNote;
		// Started by name, so the timer can be stopped by name.
		StartCoroutine("NoteAnimationTimer");
	}

	private IEnumerator NoteAnimationTimer()
	{
		// After one second the note's position and alpha tweens play forward. One second later the
		// note shows the timer sprite with its coin, experience and tick icons hidden.
		yield return new WaitForSeconds(1.0f);
		TweenPosition CurrentNoteTweenPosition = CurrentNote.GetComponent<TweenPosition>();
		TweenAlpha CurrentNoteTweenAlpha = CurrentNote.GetComponent<TweenAlpha>();
		CurrentNoteTweenPosition.PlayForward();
		CurrentNoteTweenAlpha.PlayForward();
		yield return new WaitForSeconds(1.0f);
		CurrentNote.GetComponent<PlaneNoteButtonItemScript>().CurrentNoteSprite.spriteName="Timer";
		CurrentNote.GetComponent<PlaneNoteButtonItemScript>().CoinIcon.SetActive(false);
		CurrentNote.GetComponent<PlaneNoteButtonItemScript>().ExpIcon.SetActive(false);
		CurrentNote.GetComponent<PlaneNoteButtonItemScript>().TickIcon.SetActive(false);
		StopCoroutine("NoteAnimationTimer");
	}

	private void StartNoteTimer()
	{
	}
	
	private void ResetNote()
	{
	}
	
	public void DispatchOrderClicked(GameObject buttonObject)
	{
		GameAppManagerInstance.GameSoundManager.TapSound.PlayOneShot(GameAppManagerInstance.GameSoundManager.TapSound.clip);
		for(int index=0; index<PlaneNoteButtonsList.Count;index++)
		{
			if(PlaneNoteButtonsList[index].IsCurrentlySelected)
			{
				// Only the first selected note gets the timer sprite. The plane flies and the
				// popup closes even when no note is selected.
				PlaneNoteButtonsList[index].CurrentNoteSprite.spriteName="Timer";
				break;
			}
		}
		PlaneTileScript PlaneTileScriptInstanceLocal= ThisGameObject.GetComponent<PlaneTileScript>();
		PlaneTileScriptInstanceLocal.FlyPlaneTowardsDestination();
		PlaneTileScriptInstanceLocal.IsPopupDisplayed = false;
		Destroy(this.gameObject);
	}

	
}
