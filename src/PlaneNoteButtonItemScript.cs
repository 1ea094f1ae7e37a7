/*
 * Drives one plane order note. Selecting it tints the note and fills the shared order item widgets
 * from the offer at PlaneOfferIndex, using the player's inventory for names and icons. Discarding
 * it swings, slides and fades the note over about three seconds, turns it into a timer sprite and
 * puts it back at its resting height. ResetNote later restores the note sprite and icon positions.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PlaneNoteButtonItemScript : BaseItemScript 
{
	// Class member declaration
	public int CoinCount;
	public int ExperienceCount;
	
	public UISprite CurrentNoteSprite;
	public GameObject CoinIcon;
	public GameObject ExpIcon;
	public GameObject TickIcon;

	public bool IsCurrentlySelected;
	/// <summary>
	/// The plane offer this note shows: its place in the popup's note list.
	/// </summary>
	[HideInInspector]
	public int PlaneOfferIndex;
	
	/// <summary>
	/// Both lists are replaced on every selection; PlaneOrderItemList then refers to the caller's
	/// list rather than a copy.
	/// </summary>
	private List<PlaneOfferInfoDataScript> PlaneOffersList = new List<PlaneOfferInfoDataScript>();
	private List<PlaneOrderItemScript> PlaneOrderItemList = new List<PlaneOrderItemScript>();

	public override void OnAwake()
	{
		// Caches the manager for inherited code that reads GameAppManagerInstance; the methods
		// here reach the manager through GameAppManagerScript.Instance directly.
		GameAppManagerInstance = GameAppManagerScript.Instance;
	}	

	public void AssignValues()
	{
		// Each icon needs a child named "Label" holding a UILabel for the counts to appear.
		CoinIcon.transform.Find("Label").GetComponent<UILabel>().text = CoinCount.ToString();
		ExpIcon.transform.Find("Label").GetComponent<UILabel>().text = ExperienceCount.ToString();
	}	
	
	public void StartNoteTimer()
	{
		
	}	
	
	public void OnNoteSelected(List<PlaneOrderItemScript> planeOrderItemList)
	{
		IsCurrentlySelected = true;
		
		// The grey tint marks the chosen note; nothing in this class clears the tint or
		// IsCurrentlySelected.
		CurrentNoteSprite.color = new Color(0.8f, 0.8f, 0.8f);
		
		PlaneOrderItemList = planeOrderItemList;
		PlaneOffersList = GameAppManagerScript.Instance.GameInventoryManager.PlaneOffersList[PlaneOfferIndex].PlaneOffersInfoList;
		
		//Disable any and all unnecessary items since this is the first reset
		for(int i = 0; i < PlaneOrderItemList.Count; i ++)
		{
			PlaneOrderItemList[i].gameObject.SetActive(false);
			// Order item i shows entry i of this note's offer.
			var planeOrderListLength = PlaneOffersList.Count;
			Debug.Log(planeOrderListLength);
			//Reset and Assign the necessary component
			if(i < planeOrderListLength)
			{
				// An order item is shown only when the offer has an entry for it; otherwise it
				// stays hidden from the step above.
				PlaneOrderItemList[i].gameObject.SetActive(true);
				// StorageBarnIndex selects the inventory entry that supplies the name and icon,
				// while the amount comes from the offer itself.
				var storageIndex = PlaneOffersList[i].StorageBarnIndex;
				
				PlaneOrderItemList[i].ItemName = GameAppManagerScript.Instance.GamePlayerManager.PlayerInventoryList[storageIndex].ItemName;
				
				PlaneOrderItemList[i].ItemAmount = PlaneOffersList[i].ItemAmount;
				
				PlaneOrderItemList[i].ItemIcon.spriteName = GameAppManagerScript.Instance.GamePlayerManager.
					PlayerInventoryList[storageIndex].ItemIcon.SpriteName;
				
				PlaneOrderItemList[i].ItemIcon.SetDimensions(GameAppManagerScript.Instance.GamePlayerManager.
					PlayerInventoryList[storageIndex].ItemIcon.SpriteWidth, 
					GameAppManagerScript.Instance.GamePlayerManager.PlayerInventoryList[storageIndex].ItemIcon.SpriteHeight);
			}
			// Runs for hidden items too, so their labels keep whatever name and amount they last
			// held.
			PlaneOrderItemList[i].AssignValues();
		}
	}	
	
	public void DiscardNote()
	{
		// While discarding, the pivot sits at the top and the icons move to lower offsets;
		// ResetNote returns them to 19, -19 and -41.
		CurrentNoteSprite.pivot = UIWidget.Pivot.Top;

		CoinIcon.transform.localPosition = new Vector3(CoinIcon.transform.localPosition.x, -48, CoinIcon.transform.localPosition.z);
		ExpIcon.transform.localPosition = new Vector3(ExpIcon.transform.localPosition.x, -84, ExpIcon.transform.localPosition.z);	
		TickIcon.transform.localPosition = new Vector3(TickIcon.transform.localPosition.x, -110, TickIcon.transform.localPosition.z);	
		
		var planeNoteTweenRotation = GetComponent<TweenRotation>();
		// PingPong keeps the quarter second swing going back and forth until DiscardNoteAnimation
		// disables the tween.
		planeNoteTweenRotation.style = UITweener.Style.PingPong;
		planeNoteTweenRotation.duration = 0.25f;
		planeNoteTweenRotation.PlayForward();
		// Started by name, so the string has to match the coroutine method's name.
		StartCoroutine("DiscardNoteAnimation");
	}
	
	public IEnumerator DiscardNoteAnimation()
	{
		// After one second the note slides and fades, after two it becomes the timer sprite with
		// its icons hidden, and after three the swing stops.
		yield return new WaitForSeconds(1.0f);

		var currentNoteTweenPosition = GetComponent<TweenPosition>();
		var currentNoteTweenAlpha = GetComponent<TweenAlpha>();
		
		currentNoteTweenPosition.PlayForward();
		currentNoteTweenAlpha.PlayForward();

		yield return new WaitForSeconds(1.0f);
		CurrentNoteSprite.spriteName = "Timer";

		CoinIcon.SetActive(false);
		ExpIcon.SetActive(false);
		TickIcon.SetActive(false);
		
		yield return new WaitForSeconds(1.0f);
		var planeNoteTweenRotation = GetComponent<TweenRotation>();
		planeNoteTweenRotation.enabled = false;
		
		CurrentNoteSprite.pivot = UIWidget.Pivot.Center;
		CurrentNoteSprite.alpha = 1;
		transform.localEulerAngles = Vector3.zero;
		// The note returns to the tween's starting x and the same height of 88 that ResetNote
		// uses, upright and fully opaque.
		transform.localPosition = new Vector3(currentNoteTweenPosition.from.x, 88, transform.localPosition.z);
		StopCoroutine ("DiscardNoteAnimation");
	}
	
	public void ResetNote()
	{
		CurrentNoteSprite.spriteName = "post_note";
		CurrentNoteSprite.pivot = UIWidget.Pivot.Center;

		transform.localPosition = new Vector3(transform.localPosition.x, 88, transform.localPosition.z);
		CoinIcon.transform.localPosition = new Vector3(CoinIcon.transform.localPosition.x, 19, CoinIcon.transform.localPosition.z);
		ExpIcon.transform.localPosition = new Vector3(ExpIcon.transform.localPosition.x, -19, ExpIcon.transform.localPosition.z);	
		TickIcon.transform.localPosition = new Vector3(TickIcon.transform.localPosition.x, -41, TickIcon.transform.localPosition.z);	
	}
}
