/*
 * Runs the plane tile: its sprite follows the world item's state, taps show a description, a
 * purchase popup or the plane's menu, and a launched plane flies out and back. A flight is two
 * position tweens: the outbound leg sets the launch and fly flags, and each tween completion calls
 * OnPlaneAnimationComplete, which starts the return leg the first time and parks the plane the
 * second. While flying, OnUpdate alternates the two flight frames every frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PlaneTileScript : BaseTileScript {
	public bool IsUnLocked;

	public GameObject PopupMenuParent;
	public GameObject PopupMenuPrefab;
	public GameObject StartPlaneDestination;
	public GameObject StartPlaneEndDestination;
	public GameObject ExclamationMark;
	public GameObject DescriptionLabel;

	[HideInInspector]
	public GameObject PopupMenuObject;
	[HideInInspector]
	public bool IsPopupDisplayed;
	[HideInInspector]
	public int GameWorldItemIndex;

	private Vector3 OriginalPlanePosition;
	private bool IsPlaneLaunched;
	private bool IsPlaneInFlyMode;
	private float StateIncrementDelay;
	/// <summary>
	/// Next flight frame to show; only 2 and 3 are used, the flight sprites in TileStateList.
	/// </summary>
	private int FlyPlaneAnimIndex = 2;

	[HideInInspector]
	public string TileDescriptionText = " Some Machine \nUnLock At Level 1";

	/// <summary>
	/// The original position is captured before any flight moves the tile. States are built in
	/// code: 0 locked, 1 parked, 2 and 3 the flight frames.
	/// </summary>
	public override void OnAwake() {
		OriginalPlanePosition = this.gameObject.transform.localPosition;
		TileStateList.Add(new GameWorldItemStateScript(new SpriteItemDataScript("vehicles_plane_1", 260, 200), GameWorldItemState.MS_LOCKED, 0));
		TileStateList.Add(new GameWorldItemStateScript(new SpriteItemDataScript("vehicles_plane_2", 250, 180), GameWorldItemState.MS_ACTIVE, 0));
		TileStateList.Add(new GameWorldItemStateScript(new SpriteItemDataScript("vehicles_plane_fly_1_1", 228, 181), GameWorldItemState.MS_ACTIVE, 0));
		TileStateList.Add(new GameWorldItemStateScript(new SpriteItemDataScript("vehicles_plane_fly_1_2", 228, 181), GameWorldItemState.MS_ACTIVE, 0));
		GameWorldItemIndex = 15;
		DescriptionLabel.GetComponent<UILabel>().text = "Plane \nRepair at Level 5";
		// The state type is passed as a number, so values below 2 are remapped by state type and
		// larger ones index TileStateList directly.
		UpgradeTileState((int)GameAppManagerScript.Instance.GameWorldManager.GameWorldItemList[GameWorldItemIndex].CurrentState.StateType);
	}

	public override void OnUpdate() {
		if(IsPlaneInFlyMode) {
			FlyPlaneAnimation();
		}
	}

	/// <summary>
	/// Below 2 the index is replaced by one from the item's state: locked or unlocked → 0, active →
	/// 1. Flight frames 2 and 3 pass through unchanged. The raw argument is still written to
	/// CurrentStateIndex.
	/// </summary>
	public override void UpgradeTileState(int stateIdx = 0){
		GameAppManagerInstance.GameWorldManager.GameWorldItemList[GameWorldItemIndex].CurrentState.CurrentStateIndex = stateIdx;
		
		if(stateIdx < 2) {
			if(GameAppManagerInstance.GameWorldManager.GameWorldItemList[GameWorldItemIndex].CurrentState.StateType == GameWorldItemState.MS_LOCKED) {
					TileStateIndex = stateIdx = 0;
			}
			else if(GameAppManagerInstance.GameWorldManager.GameWorldItemList[GameWorldItemIndex].CurrentState.StateType == GameWorldItemState.MS_UNLOCKED) {
				TileStateIndex = stateIdx = 0;
				ExclamationMark.SetActive(true);
			}
			else if(GameAppManagerInstance.GameWorldManager.GameWorldItemList[GameWorldItemIndex].CurrentState.StateType == GameWorldItemState.MS_ACTIVE) {
				ExclamationMark.SetActive(false);
				TileStateIndex = stateIdx = 1;
			}
		}
		
		if(stateIdx > TileStateList.Count) {
			return;
		}
		
		if(stateIdx < TileStateList.Count) {
			UISprite TileSprite = this.GetComponent<UISprite>();
			TileSprite.spriteName = TileStateList[stateIdx].StateSprite.SpriteName;
			TileSprite.SetDimensions(TileStateList[stateIdx].StateSprite.SpriteWidth, TileStateList[stateIdx].StateSprite.SpriteHeight);
		}
		else {
			Debug.Log("Invalid State Index");
		}
	}

	/// <summary>
	/// Called every frame in fly mode; the index cycles 2, 3, 2, 3, wrapping once it passes 3.
	/// </summary>
	public void FlyPlaneAnimation() {
		if(FlyPlaneAnimIndex > 3) {
			FlyPlaneAnimIndex = 2;
		}
		UpgradeTileState(FlyPlaneAnimIndex);
		FlyPlaneAnimIndex++;
	}

	/// <summary>
	/// The outbound leg waits one second, then eases in over five seconds from the parked spot to
	/// StartPlaneDestination. ResetToBeginning makes the tween start from the new from value.
	/// </summary>
	public void FlyPlaneTowardsDestination() {
		GameAppManagerInstance.GameSoundManager.PlaneSound.PlayOneShot(GameAppManagerInstance.GameSoundManager.PlaneSound.clip);
		TweenPosition PosTween = this.GetComponent<TweenPosition>();
		PosTween.from = OriginalPlanePosition;
		PosTween.to = StartPlaneDestination.transform.localPosition;
		PosTween.delay = 1.0f;
		PosTween.method = UITweener.Method.EaseIn;
		PosTween.duration = 5.0f;
		PosTween.ResetToBeginning();
		PosTween.Play();
		IsPlaneLaunched = true;
		IsPlaneInFlyMode = true;
	}

	/// <summary>
	/// The return leg starts from StartPlaneEndDestination, a separate point from where the
	/// outbound leg ended, and eases out over eight seconds back to the parked spot.
	/// </summary>
	public void ReturnPlaneTowardsStart() {
		TweenPosition PosTween = this.GetComponent<TweenPosition>();
		PosTween.from = StartPlaneEndDestination.transform.localPosition;	
		PosTween.to = OriginalPlanePosition;
		PosTween.duration = 8.0f;
		PosTween.method = UITweener.Method.EaseOut;
		PosTween.ResetToBeginning();
		PosTween.Play();
		// Started by name so the coroutine can stop itself by the same name.
		StartCoroutine("PlaneSoundDelay");
	}

	/// <summary>
	/// Launched means the outbound leg just finished, so the return leg starts; otherwise the
	/// return leg is done, flight frames stop and the parked sprite is shown.
	/// </summary>
	public void OnPlaneAnimationComplete() {
		if(IsPlaneLaunched) {
			ReturnPlaneTowardsStart();
			IsPlaneLaunched = false;
		}
		else {
			IsPlaneInFlyMode = false;
			TileStateIndex = 1;
			this.GetComponent<UISprite>().spriteName = TileStateList[TileStateIndex].StateSprite.SpriteName;
			this.GetComponent<UISprite>().SetDimensions(TileStateList[TileStateIndex].StateSprite.SpriteWidth, TileStateList[TileStateIndex].StateSprite.SpriteHeight);
		}
	}

	/// <summary>
	/// Plays the plane sound a second time three seconds into the return leg.
	/// </summary>
	private IEnumerator PlaneSoundDelay() {
		yield return new WaitForSeconds(3.0f);
		GameAppManagerInstance.GameSoundManager.PlaneSound.PlayOneShot(GameAppManagerInstance.GameSoundManager.PlaneSound.clip);
		StopCoroutine("PlaneSoundDelay");
	}

	private void OnPlaneClicked(GameObject buttonObject) {
		GameAppManagerInstance.GameSoundManager.TapSound.PlayOneShot(GameAppManagerInstance.GameSoundManager.TapSound.clip);
		if(GameAppManagerInstance.IsWorldDragging) {
			Debug.Log("World is in Drag/Pan State");
		}
		else {
			// The locked description is always mirrored on x with -1 instead of following a saved
			// direction.
			if(GameAppManagerInstance.GameWorldManager.GameWorldItemList[GameWorldItemIndex].CurrentState.StateType == GameWorldItemState.MS_LOCKED) {
				DescriptionLabel.GetComponent<UILabel>().text = "Plane \nRepair at Level 5";
				DescriptionLabel.transform.localScale = new Vector3(-1.0f, 1.0f, 1.0f);
				DescriptionLabel.gameObject.SetActive(true);
				DescriptionLabel.gameObject.GetComponent<TweenPosition>().ResetToBeginning();
				DescriptionLabel.gameObject.GetComponent<TweenAlpha>().ResetToBeginning();
				DescriptionLabel.gameObject.GetComponent<TweenPosition>().PlayForward();
				DescriptionLabel.gameObject.GetComponent<TweenAlpha>().PlayForward();
			}
			else if(GameAppManagerInstance.GameWorldManager.GameWorldItemList[GameWorldItemIndex].CurrentState.StateType == GameWorldItemState.MS_UNLOCKED) {
				GameObject PurchasePopup = NGUITools.AddChild(PopupMenuParent, GameAppManagerInstance.GetPopupPrefab((int)PopupPrefabIndex.PPI_PURCHASE));
				PurchasePopup.GetComponent<BasePopupScript>().GetRespectiveObject(this.gameObject);
				PurchasePopup.GetComponent<PurchasePopupScript>().Initialize();
			}
			else if(GameAppManagerInstance.GameWorldManager.GameWorldItemList[GameWorldItemIndex].CurrentState.StateType == GameWorldItemState.MS_ACTIVE && PopupMenuParent != null && PopupMenuPrefab != null && !IsPopupDisplayed && !GameAppManagerInstance.IsMachineInDragMode) {
				Debug.Log("On Tap Pressed");
				if(GameAppManagerInstance.IsCropInventoryTabOpen) {
					GameAppManagerInstance.ToggleCropInventoryTab = true;
				}
				if(GameAppManagerInstance.IsMachineInventoryTabOpen) {
					GameAppManagerInstance.ToggleMachineInventoryTab = true;
				}
				PopupMenuObject = NGUITools.AddChild(PopupMenuParent, PopupMenuPrefab);
				PopupMenuObject.GetComponent<BasePopupScript>().GetRespectiveObject(this.gameObject);
				PopupMenuObject.GetComponent<BasePopupScript>().Initialize();
				IsPopupDisplayed = true;
			}
		}
	}
}
