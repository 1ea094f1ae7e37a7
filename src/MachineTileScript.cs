/*
 * Drives a machine tile in the game world: it mirrors the machine's world-item state (locked,
 * unlocked, purchased, active) into its sprite, reacts to taps and long presses, and runs its
 * production slots every frame. A long press enters a move mode that subscribes drag handlers,
 * tints the tile, and lets trigger collisions mark the spot as blocked (red) or free (green).
 * Ending a drag or flipping leaves that mode only when the tile is green. Production ticks each
 * occupied slot, raises the exclamation mark when a slot finishes, and stops the height animation
 * once all products are ready. Initialize must run after GameWorldItemIndex and
 * MachineInventoryItemIndex are set.
 */
using UnityEngine;
using System.Collections.Generic;

public class MachineTileScript : BaseTileScript {
	public GameObject FlipButton;
	public GameObject ExclamationMark;
	public GameObject DescriptionLabel;
	public GameObject PopupMenuParent;
	public GameObject PopupMenuPrefab;

	[HideInInspector]
	public bool IsMachineInProductionPhase;
	[HideInInspector]
	public int GameWorldItemIndex;
	[HideInInspector]
	public int MachineInventoryItemIndex;

	[HideInInspector]
	public bool IsLongPressed;
	[HideInInspector]
	public GameObject PopupMenuObject;
	[HideInInspector]
	public bool IsPopupDisplayed;
	[HideInInspector]
	public MachineStates CurrentState;
	[HideInInspector]
	public List<MachineManufactureSlotInfoScript> MachineManufactureSlotInfoList = new List<MachineManufactureSlotInfoScript>();

	[HideInInspector]
	public Camera WorldCamera;
	[HideInInspector]
	public int ProductInSlotCount;

	/// <summary>
	/// Offset between the touch point and the tile's position at drag start, so the tile keeps its
	/// grab point instead of snapping its origin to the finger.
	/// </summary>
	private Vector3 DeltaPosition;
	private bool IsProductionAnimationPlaying;

	public override void OnAwake() {
		TileType = TileTypeIndex.TI_MACHINE;
	}

	public override void OnUpdate() {
		UpdateMachineProduction();
	}

	/// <summary>
	/// Only the touch events are subscribed here; the drag events are added and removed separately
	/// around move mode.
	/// </summary>
	public override void RegisterEvents() {
		EasyTouch.On_TouchStart += OnTouchStart1Finger;
		EasyTouch.On_TouchDown += OnTouchUpdate1Finger;
		EasyTouch.On_TouchUp += OnTouchEnd1Finger;
	}

	public override void UnregisterEvents() {
		EasyTouch.On_TouchStart -= OnTouchStart1Finger;
		EasyTouch.On_TouchDown -= OnTouchUpdate1Finger;
		EasyTouch.On_TouchUp -= OnTouchEnd1Finger;
	}

	/// <summary>
	/// Gives press feedback by playing the color tween, but only when no world pan, long press,
	/// popup or other machine move is in progress.
	/// </summary>
	private void OnTouchStart1Finger(Gesture gesture) {
		if(gesture.pickObject == this.gameObject && !GameAppManagerInstance.IsWorldDragging && !IsLongPressed && !IsPopupDisplayed && !GameAppManagerInstance.IsMachineInDragMode) {
			this.GetComponent<TweenColor>().PlayForward();
		}
	}

	/// <summary>
	/// Runs every frame a finger is held on an active machine. After one second of holding it
	/// enters move mode; if the world starts panning under the finger, the press tint is undone
	/// instead.
	/// </summary>
	private void OnTouchUpdate1Finger(Gesture gesture) {
		if(GameAppManagerInstance.GameWorldManager.GameWorldItemList[GameWorldItemIndex].CurrentState.StateType == GameWorldItemState.MS_ACTIVE) {
			if(gesture.pickObject == this.gameObject && gesture.actionTime >= 1.0f && !GameAppManagerInstance.IsWorldDragging && !GameAppManagerInstance.IsMachineInDragMode) {
				OnLongPress();
			}
			else if(gesture.pickObject == this.gameObject && GameAppManagerInstance.IsWorldDragging && !GameAppManagerInstance.IsMachineInDragMode) {
				this.GetComponent<TweenColor>().PlayReverse();
			}
		}
	}

	/// <summary>
	/// A long press keeps its green tint, so the press tint is only reversed for ordinary taps.
	/// </summary>
	private void OnTouchEnd1Finger(Gesture gesture) {
		if(gesture.pickObject == this.gameObject && !IsLongPressed && !GameAppManagerInstance.IsMachineInDragMode) {
			this.GetComponent<TweenColor>().PlayReverse();
		}
	}
	
	private void On_DragStart(Gesture gesture) {
		if(gesture.pickObject == this.gameObject) {
			Vector3 WorldDragPosition = gesture.GetTouchToWordlPoint(0.0f, false, WorldCamera);
			DeltaPosition = WorldDragPosition - this.transform.position;
		}
	}
	
	/// <summary>
	/// Moves the tile with the finger, subtracting DeltaPosition. Example: grabbed 10 units right
	/// of the tile's origin, a touch at x = 50 puts the tile at x = 40.
	/// </summary>
	private void OnDragUpdate(Gesture gesture) {
		if(gesture.pickObject == this.gameObject) {
			Vector3 WorldDragPosition = gesture.GetTouchToWordlPoint(0.0f, false, WorldCamera);
			this.transform.position = WorldDragPosition - DeltaPosition;	
		}
	}

	/// <summary>
	/// Green means the trigger handlers last saw the tile clear of other colliders; releasing while
	/// red leaves the tile in move mode so it cannot be dropped on an overlap.
	/// </summary>
	private void On_DragEnd(Gesture gesture) {
		if(this.GetComponent<UISprite>().color == Color.green) {
			HandleUnregisterWorldItemMovementEvent();
		}
	}

	/// <summary>
	/// The raw argument is stored as CurrentStateIndex before any remapping. For arguments below 3
	/// the index is replaced by one derived from the item's state type: locked or unlocked → 0,
	/// purchased → 1, active → 2. Example: UpgradeTileState() on an active machine shows
	/// TileStateList[2]. Arguments of 3 or more index TileStateList directly.
	/// </summary>
	public override void UpgradeTileState(int stateIdx = 0){
		GameAppManagerInstance.GameWorldManager.GameWorldItemList[GameWorldItemIndex].CurrentState.CurrentStateIndex = stateIdx;

		if(stateIdx < 3) {
			if(GameAppManagerInstance.GameWorldManager.GameWorldItemList[GameWorldItemIndex].CurrentState.StateType == GameWorldItemState.MS_LOCKED) {
					TileStateIndex = stateIdx = 0;
			}
			else if(GameAppManagerInstance.GameWorldManager.GameWorldItemList[GameWorldItemIndex].CurrentState.StateType == GameWorldItemState.MS_UNLOCKED) {
				TileStateIndex = stateIdx = 0;
				ExclamationMark.SetActive(true);
			}
			else if(GameAppManagerInstance.GameWorldManager.GameWorldItemList[GameWorldItemIndex].CurrentState.StateType == GameWorldItemState.MS_PURCHASED) {
				TileStateIndex = stateIdx = 1;
				ExclamationMark.SetActive(false);
			}
			else if(GameAppManagerInstance.GameWorldManager.GameWorldItemList[GameWorldItemIndex].CurrentState.StateType == GameWorldItemState.MS_ACTIVE) {
				TileStateIndex = stateIdx = 2;
			}
		}

		// An index greater than the list size returns silently; an index equal to it falls through
		// to the log below.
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

	public void Initialize() {
		// Appends the machine's inventory states to TileStateList, so calling Initialize twice
		// duplicates them.
		for(int idx = 0; idx < GameAppManagerInstance.GameInventoryManager.MachineInventoryItemList[MachineInventoryItemIndex].MachineStateList.Count; idx++) {
			TileStateList.Add(GameAppManagerInstance.GameInventoryManager.MachineInventoryItemList[MachineInventoryItemIndex].MachineStateList[idx]);
		}

		UISprite TileSprite = this.GetComponent<UISprite>();
		TileSprite.atlas = GameAppManagerInstance.GetAtlas(GameAppManagerInstance.GameWorldManager.GameWorldItemList[GameWorldItemIndex].CurrentState.StateSprite.SpriteAtlasIndex);
		TileSprite.spriteName = GameAppManagerInstance.GameWorldManager.GameWorldItemList[GameWorldItemIndex].CurrentState.StateSprite.SpriteName;
		TileSprite.SetDimensions(GameAppManagerInstance.GameWorldManager.GameWorldItemList[GameWorldItemIndex].CurrentState.StateSprite.SpriteWidth, GameAppManagerInstance.GameWorldManager.GameWorldItemList[GameWorldItemIndex].CurrentState.StateSprite.SpriteHeight);
		TileStateIndex = GameAppManagerInstance.GameWorldManager.GameWorldItemList[GameWorldItemIndex].CurrentState.CurrentStateIndex;
		// CurrentPosition is read as x, y, z, and CurrentDirection becomes the x scale, which is
		// how a saved mirrored machine is restored.
		this.transform.localPosition = new Vector3(GameAppManagerInstance.GameWorldManager.GameWorldItemList[GameWorldItemIndex].CurrentPosition[0], GameAppManagerInstance.GameWorldManager.GameWorldItemList[GameWorldItemIndex].CurrentPosition[1], GameAppManagerInstance.GameWorldManager.GameWorldItemList[GameWorldItemIndex].CurrentPosition[2]);
		this.transform.localScale = new Vector3(GameAppManagerInstance.GameWorldManager.GameWorldItemList[GameWorldItemIndex].CurrentDirection, this.transform.localScale.y, this.transform.localScale.z);
		// Name becomes the item index, an underscore, then the sprite name; for index 4 it starts
		// with "4_".
		this.name = GameWorldItemIndex.ToString() + "_" + TileSprite.spriteName;
		PopupMenuPrefab = GameAppManagerInstance.GetPopupPrefab(GameAppManagerInstance.GameWorldManager.GameWorldItemList[GameWorldItemIndex].PopupItemIndex);
	}

	/// <summary>
	/// The tap sound plays on every call, even when the tap is then ignored because the world is
	/// being panned.
	/// </summary>
	private void OnMachineClicked(GameObject buttonObject) {
		GameAppManagerInstance.GameSoundManager.TapSound.PlayOneShot(GameAppManagerInstance.GameSoundManager.TapSound.clip);
		if(GameAppManagerInstance.IsWorldDragging) {
			Debug.Log("World is in Drag/Pan State");
		}
		else {
			Debug.Log("On Click : " + buttonObject.name + " : " + GameAppManagerInstance.GameWorldManager.GameWorldItemList[GameWorldItemIndex].CurrentState.StateType.ToString() + " : " + IsPopupDisplayed.ToString());
			if(GameAppManagerInstance.GameWorldManager.GameWorldItemList[GameWorldItemIndex].CurrentState.StateType == GameWorldItemState.MS_LOCKED) {
				DescriptionLabel.GetComponent<UILabel>().text = GameAppManagerInstance.GameInventoryManager.MachineInventoryItemList[MachineInventoryItemIndex].DescriptionText;
				DescriptionLabel.transform.localScale = new Vector3(GameAppManagerInstance.GameWorldManager.GameWorldItemList[GameWorldItemIndex].CurrentDirection, 1.0f, 1.0f);
				DescriptionLabel.gameObject.SetActive(true);
				// Both tweens are reset before playing so repeated taps on a locked machine replay
				// the description animation from the start.
				DescriptionLabel.gameObject.GetComponent<TweenPosition>().ResetToBeginning();
				DescriptionLabel.gameObject.GetComponent<TweenAlpha>().ResetToBeginning();
				DescriptionLabel.gameObject.GetComponent<TweenPosition>().PlayForward();
				DescriptionLabel.gameObject.GetComponent<TweenAlpha>().PlayForward();
			}
			else if(GameAppManagerInstance.GameWorldManager.GameWorldItemList[GameWorldItemIndex].CurrentState.StateType == GameWorldItemState.MS_UNLOCKED) {
				// The purchase popup is created under PopupMenuParent and given this tile through
				// GetRespectiveObject before Initialize.
				GameObject PurchasePopup = NGUITools.AddChild(PopupMenuParent, GameAppManagerInstance.GetPopupPrefab((int)PopupPrefabIndex.PPI_PURCHASE));
				PurchasePopup.GetComponent<BasePopupScript>().GetRespectiveObject(this.gameObject);
				PurchasePopup.GetComponent<PurchasePopupScript>().Initialize();
			}
			else if(GameAppManagerInstance.GameWorldManager.GameWorldItemList[GameWorldItemIndex].CurrentState.StateType == GameWorldItemState.MS_PURCHASED) {
				// A tap on a purchased machine promotes it to active; UpgradeTileState with its
				// default 0 then remaps to index 2 and shows the active sprite.
				GameAppManagerInstance.GameWorldManager.GameWorldItemList[GameWorldItemIndex].CurrentState.StateType = GameWorldItemState.MS_ACTIVE;
				UpgradeTileState();
			}
			else if(GameAppManagerInstance.GameWorldManager.GameWorldItemList[GameWorldItemIndex].CurrentState.StateType == GameWorldItemState.MS_ACTIVE && PopupMenuParent != null && PopupMenuPrefab != null && CurrentState == MachineStates.MS_IDLE && !IsPopupDisplayed && !GameAppManagerInstance.IsMachineInDragMode) {
				Debug.Log("On Tap Pressed");
				// Any open inventory tab is asked to toggle closed before the popup appears.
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

	/// <summary>
	/// Enters move mode. The flip button is drawn one depth above the tile (31 over 30), the tile
	/// turns green, the global drag flag blocks other machines, and disabling the world scroll view
	/// keeps the drag from panning the world. Only the position bounce plays, so the tile stays
	/// raised.
	/// </summary>
	public void OnLongPress() {
		if(GameAppManagerInstance.GameWorldManager.GameWorldItemList[GameWorldItemIndex].CurrentState.StateType == GameWorldItemState.MS_ACTIVE && !IsLongPressed && !GameAppManagerInstance.IsWorldDragging) {
			GameObject FlipButtonObject = this.transform.Find("FlipButton").gameObject;
			FlipButtonObject.SetActive(true);
			FlipButtonObject.GetComponent<UISprite>().depth = 31;
			this.GetComponent<UISprite>().color = Color.green;
			this.GetComponent<UISprite>().depth = 30;
			CurrentState = MachineStates.MS_MOVE;
			GameAppManagerInstance.IsMachineInDragMode = true;
			OnStopProductionAnimation();
			if(!IsLongPressed) {
				OnStartBounceAnimation(16, 20, false);
			}
			GameAppManagerInstance.GameWorldScrollView.enabled = false;
			EasyTouch.On_DragStart += On_DragStart;
			EasyTouch.On_Drag += OnDragUpdate;
			EasyTouch.On_DragEnd += On_DragEnd;
			// Set last; since OnTouchUpdate1Finger calls this every frame while held, this flag
			// makes later calls do nothing.
			IsLongPressed = true;
		}
	}

	public void OnFlipTileTap(GameObject buttonObject) {
		if(GameAppManagerInstance.GameWorldManager.GameWorldItemList[GameWorldItemIndex].CurrentState.StateType == GameWorldItemState.MS_ACTIVE) {
			// Toggles the x scale between 1 and -1, resetting y and z to 1; any other x value is
			// left unchanged. The flip then ends move mode if the tile is green.
			if(this.transform.localScale.x == 1.0f) {
				this.transform.localScale = new Vector3(-1.0f, 1.0f, 1.0f);
			}
			else if(this.transform.localScale.x == -1.0f) {
				this.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			}
			HandleUnregisterWorldItemMovementEvent();
		}
	}

	/// <summary>
	/// Reverses OnLongPress: hides the flip button, restores white and idle, flattens z to 0,
	/// re-enables world scrolling, releases the global drag flag and removes the drag handlers.
	/// Both bounce tweens then play. Setting IsWorldDragging true makes the touch, long-press and
	/// click handlers in this class ignore input until it is cleared.
	/// </summary>
	public void HandleUnregisterWorldItemMovementEvent() {
		if(GameAppManagerInstance.GameWorldManager.GameWorldItemList[GameWorldItemIndex].CurrentState.StateType == GameWorldItemState.MS_ACTIVE && CurrentState == MachineStates.MS_MOVE) {
			if(this.GetComponent<UISprite>().color == Color.green) {
				GameObject FlipButtonObject = this.transform.Find("FlipButton").gameObject;
				FlipButtonObject.SetActive(false);
				this.GetComponent<UISprite>().color = Color.white;
				CurrentState = MachineStates.MS_IDLE;
				IsLongPressed = false;
				this.gameObject.transform.localPosition = new Vector3(this.gameObject.transform.localPosition.x, this.gameObject.transform.localPosition.y, 0.0f);
				this.GetComponent<TweenColor>().ResetToBeginning();
				GameAppManagerInstance.GameWorldScrollView.enabled = true;
				GameAppManagerInstance.IsMachineInDragMode = false;
				EasyTouch.On_DragStart -= On_DragStart;
				EasyTouch.On_Drag -= OnDragUpdate;
				EasyTouch.On_DragEnd -= On_DragEnd;
				OnStartBounceAnimation(16, 20, true);
				GameAppManagerInstance.IsWorldDragging = true;
				Debug.Log("Unregistered Successfully");
			}
		}
	}

	/// <summary>
	/// For each slot of the current upgrade level, an occupied slot is advanced; when
	/// UpdateManufacture returns false the slot is stopped, the exclamation mark shown, and the
	/// matching slot in an open popup stopped too.
	/// </summary>
	private void UpdateMachineProduction() {
		if(MachineManufactureSlotInfoList.Count > 0) {
			// SlotCount comes from the inventory item's upgrade list at the world item's
			// CurrentPopupUpgradeLevel.
			int SlotCount = GameAppManagerInstance.GameInventoryManager.MachineInventoryItemList[MachineInventoryItemIndex].UpgradeLevelList[GameAppManagerInstance.GameWorldManager.GameWorldItemList[GameWorldItemIndex].CurrentPopupUpgradeLevel].SlotCount;
			int ReadySlotCount = 0;
			for(int idx = 0; idx < SlotCount; idx++) {
				if(MachineManufactureSlotInfoList[idx].IsSlotOccupied) {
					if(MachineManufactureSlotInfoList[idx].UpdateManufacture()) {
						IsMachineInProductionPhase = true;
					}
					else {
						MachineManufactureSlotInfoList[idx].StopManufacture();
						ExclamationMark.SetActive(true);
						if(PopupMenuObject != null) {
							PopupMenuObject.GetComponent<MachinePopupScript>().MachineManufactureSlotList[idx].GetComponent<MachineManufactureSlotScript>().StopManufacture();
						}
					}
				}

				// Checked on every slot, so with no products in slots the mark is hidden again
				// even if a slot just finished.
				if(ProductInSlotCount == 0) {
					ExclamationMark.SetActive(false);
				}
				
				if(MachineManufactureSlotInfoList[idx].IsProductReady) {
					ReadySlotCount++;
					Debug.Log("Manufacture Has Stopped " + ReadySlotCount.ToString() + " : " + ProductInSlotCount);

					// Example: SlotCount 3 with products in slots 0 and 2 (ProductInSlotCount 2);
					// once both are ready the count reaches 2 at slot 2 and the animation stops.
					if(ReadySlotCount == ProductInSlotCount) {
						// Stop Animation Here
						OnStopProductionAnimation();
						IsMachineInProductionPhase = false;
					}
				}
			}
		}
	}

	/// <summary>
	/// Starts a looping height pulse: from the current height down 20 and back over one second,
	/// e.g. 200 ↔ 180. The flag keeps repeated calls from restarting it.
	/// </summary>
	public void OnStartProductionAnimation() {
		if(!IsProductionAnimationPlaying) {
			TweenHeight HeightTween = this.GetComponent<TweenHeight>();
			HeightTween.method = UITweener.Method.BounceIn;
			HeightTween.from = this.GetComponent<UISprite>().height;
			HeightTween.to = this.GetComponent<UISprite>().height - 20;
			HeightTween.duration = 1.0f;
			HeightTween.style = UITweener.Style.PingPong;
			HeightTween.PlayForward();
			IsProductionAnimationPlaying = true;
		}
	}

	public void OnStopProductionAnimation() {
		if(IsProductionAnimationPlaying) {
			TweenHeight HeightTween = this.GetComponent<TweenHeight>();
			// Resetting before disabling returns the sprite to the tween's starting height instead
			// of freezing it mid-pulse.
			HeightTween.ResetToBeginning();
			HeightTween.enabled = false;
			IsProductionAnimationPlaying = false;
		}
	}

	/// <summary>
	/// Sets up a 0.4 second bounce: position rises by posYMax and height shrinks by heightSubtract.
	/// Example with (16, 20) at y = 100 and height 200: y goes to 116 and height to 180. With
	/// playBoth false only the position tween plays.
	/// </summary>
	public void OnStartBounceAnimation(float posYMax, int heightSubtract, bool playBoth) {
		TweenPosition PosTween = this.GetComponent<TweenPosition>();
		TweenHeight HeightTween = this.GetComponent<TweenHeight>();
		PosTween.method = UITweener.Method.BounceIn;
		PosTween.from = this.transform.localPosition;
		PosTween.to = new Vector3(this.transform.localPosition.x, this.transform.localPosition.y + posYMax, this.transform.localPosition.z);
		PosTween.duration = 0.4f;
		HeightTween.method = UITweener.Method.BounceIn;
		HeightTween.from = this.GetComponent<UISprite>().height;
		HeightTween.to = this.GetComponent<UISprite>().height - heightSubtract;
		HeightTween.style = UITweener.Style.Once;
		HeightTween.duration = 0.4f;
		if(playBoth) {
			HeightTween.PlayForward();
			PosTween.PlayForward();
		}
		else {
			PosTween.PlayForward();
		}
	}

	/// <summary>
	/// Reverses the height tween back down unless the tile is being moved, then resumes the
	/// production pulse if the machine is still producing.
	/// </summary>
	public void OnHalfBounceHeightAnimation() {
		if(!IsLongPressed) {
			TweenHeight HeightTween = this.GetComponent<TweenHeight>();
			HeightTween.PlayReverse();
		}

		if(IsMachineInProductionPhase) {
			OnStartProductionAnimation();
		}
	}

	/// <summary>
	/// Same as the height version, for the position tween: the tile drops back unless a long press
	/// keeps it raised.
	/// </summary>
	public void OnHalfBouncePositionAnimation() {
		if(!IsLongPressed) {
			TweenPosition PosTween = this.GetComponent<TweenPosition>();
			PosTween.PlayReverse();
		}

		if(IsMachineInProductionPhase) {
			OnStartProductionAnimation();
		}
	}

	/// <summary>
	/// While moving, overlapping another collider turns the tile red, which blocks the drag-end and
	/// flip handlers from leaving move mode.
	/// </summary>
	private void OnTriggerEnter(Collider col) {
		if(CurrentState == MachineStates.MS_MOVE) {
			this.GetComponent<UISprite>().color = Color.red;
			CurrentState = MachineStates.MS_MOVE;
		}
	}

	private void OnTriggerStay(Collider col) {
		if(CurrentState == MachineStates.MS_MOVE) {
			this.GetComponent<UISprite>().color = Color.red;
			CurrentState = MachineStates.MS_MOVE;
		}
	}

	/// <summary>
	/// Leaving the overlap restores green, making the spot valid again.
	/// </summary>
	private void OnTriggerExit(Collider col) {
		if(CurrentState == MachineStates.MS_MOVE) {
			this.GetComponent<UISprite>().color = Color.green;
			CurrentState = MachineStates.MS_MOVE;
		}
	}
}
