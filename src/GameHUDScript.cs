/*
 * Builds and runs the game HUD. On Awake it hands its stat labels and slider to the shared
 * GameAppManagerScript, refreshes them, and fills the crop and machine shop grids from the
 * inventory manager. Crop items act as drag sources: pressing one lifts its icon into the harvest
 * layer, sized to the world zoom, and releasing puts it back. The two shop panels slide open and
 * shut with tweens, and their open state is copied to the manager. Other scripts close a panel by
 * raising a toggle flag that Update acts on once.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameHUDScript : MonoBehaviour 
{
	//References
	protected 				GameAppManagerScript 		GameAppManagerInstance;

	public 					GameObject 					CropScrollView;
	public 					GameObject 					MachineScrollView;

	public					TweenPosition				CropInventoryTweenPosition;
	public					TweenPosition				MachineInventoryTweenPosition;

	public					GameObject					CropShopInventoryItemPrefab;
	public					GameObject					MachineShopInventoryItemPrefab;
	public					GameObject					MachineItemPrefab;
	public					UIGrid						CropInventoryGrid;
	public					UIGrid						MachineInventoryGrid;

	public					GameObject					HarvestLayerBase;
	public					GameObject					MachineLayerBase;
	public					GameObject					PopupBase;

	public UILabel							CoinsLabel;
	public UILabel							DiamondsLabel;
	public UILabel							LevelLabel;
	public UILabel							ExperienceLabel;
	public UISlider							ExperienceSlider;
	public GameObject						InAppPopPrefab;
	public GameObject						SettingsPrefab;

	//Public Variables
	[HideInInspector] 		public List<GameObject> 	CropInventoryItemList 		= new List<GameObject>();
	[HideInInspector] 		public List<GameObject> 	MachineInventoryItemList 	= new List<GameObject>();

	//Private Variables
	bool 						CropInventoryOpen 				= false;
	bool 						MachineInventoryOpen 			= false;
	bool						IsCropScrollViewMoving			= false;
	
	UIScrollView				CropScrollViewScript;

	void Awake()
	{
		GameAppManagerInstance = GameAppManagerScript.Instance;
		GameAppManagerInstance.CoinsLabelRef = CoinsLabel;
		GameAppManagerInstance.DiamondsLabelRef = DiamondsLabel;
		GameAppManagerInstance.LevelLabelRef = LevelLabel;
		GameAppManagerInstance.ExperienceLabelRef = ExperienceLabel;
		GameAppManagerInstance.ExperienceSliderRef = ExperienceSlider;
		// Runs after the label references are assigned, so the current stats are written into
		// these HUD labels.
		GameAppManagerInstance.UpdateGameStats();

		CropScrollViewScript = CropScrollView.GetComponent<UIScrollView>();

		LoadInventory();
	}

	void Update()
	{
		// Toggle flags let other scripts switch a tab without a reference to this HUD; each flag
		// is cleared after one toggle, so raising it while a tab is closed would open that tab.
		if (GameAppManagerInstance.ToggleCropInventoryTab)
		{
			OnCropShopButtonClicked();
			GameAppManagerInstance.ToggleCropInventoryTab = false;
		}
		if (GameAppManagerInstance.ToggleMachineInventoryTab)
		{
			OnMachineShopButtonClicked();
			GameAppManagerInstance.ToggleMachineInventoryTab = false;
		}
	}

	//Load Inventory Items
	public void LoadInventory()
	{
		for (int i = 0; i < GameAppManagerInstance.GameInventoryManager.CropInventoryItemList.Count; i++)
		{
			GameObject itemRef = NGUITools.AddChild(CropInventoryGrid.gameObject, CropShopInventoryItemPrefab);

			UIButtonMessage[] messageRefs = itemRef.GetComponents<UIButtonMessage>();
			// The prefab must carry at least two UIButtonMessage components; the first is routed
			// to the press handler and the second to the release handler.
			messageRefs[0].target = gameObject;			messageRefs[0].functionName = "OnCropItemPressed";
			messageRefs[1].target = gameObject;			messageRefs[1].functionName = "OnCropItemReleased";

			itemRef.GetComponent<CropInventoryItemScript>().AssignValues(GameAppManagerInstance.GameInventoryManager.CropInventoryItemList[i]);

			//Check Unlock Conditions
			CropInventoryItemScript itemScriptRef = itemRef.GetComponent<CropInventoryItemScript>();
			// Lets a drag that starts on a crop item scroll the crop list.
			itemScriptRef.GetComponent<UIDragScrollView>().scrollView = CropScrollView.GetComponent<UIScrollView>();

			// Items whose unlock level is above the player's level are greyed out.
			if (itemScriptRef.CropInventoryItemData.UnLockLevel > GameAppManagerInstance.GamePlayerManager.PlayerStats.Level)
			{
				itemScriptRef.Disabled = true;
				itemScriptRef.GetComponent<UISprite>().color = Color.gray;
				itemScriptRef.ItemImageDDIcon.color = Color.gray;
				itemScriptRef.ItemImageSprite.color = Color.gray;
				// The cost label is reused to show the required level, so an item that unlocks at
				// 5 reads "Level : 5".
				itemScriptRef.ItemCostLabel.text = "Level : " + itemScriptRef.CropInventoryItemData.UnLockLevel.ToString();
				itemScriptRef.GetComponent<UIButtonColor>().enabled = false ;
				itemScriptRef.GetComponent<UIButtonScale>().enabled = false ;
				itemScriptRef.GetComponent<UIDragObject>().enabled = false ;
				// With the collider off, the item gets no input; the press and release handlers
				// also check Disabled.
				itemScriptRef.GetComponent<BoxCollider>().enabled = false;
			}

			CropInventoryItemList.Add(itemRef);
		}

		GameAppManagerInstance.CropInventoryItemListRef = CropInventoryItemList;

		for (int i = 0; i < GameAppManagerInstance.GameInventoryManager.MachineInventoryItemList.Count; i++)
		{
			GameObject itemRef = NGUITools.AddChild(MachineInventoryGrid.gameObject, MachineShopInventoryItemPrefab);

			// The click is bound by method name through EventDelegate, so renaming
			// OnMachineItemClicked breaks this binding.
			itemRef.GetComponent<UIEventTrigger>().onClick.Add(new EventDelegate (this, "OnMachineItemClicked"));
			itemRef.GetComponent<MachineInventoryItemScript>().AssignValues(GameAppManagerInstance.GameInventoryManager.MachineInventoryItemList[i]);

			MachineInventoryItemList.Add(itemRef);
		}

		GameAppManagerInstance.MachineInventoryItemListRef = MachineInventoryItemList;
	}

	//Crop Shop Tab -- Start
	public void OnCropItemPressed(GameObject buttonObject)
	{
		if (!buttonObject.GetComponent<CropInventoryItemScript>().Disabled)
		{
			// Stops world panning while the crop icon is dragged; OnCropItemReleased turns panning
			// back on.
			GameAppManagerInstance.IsWorldDragging = false;
			GameAppManagerInstance.CurrentSelectedCropItem = buttonObject.GetComponent<CropInventoryItemScript>();
			GameObject selectedObj = buttonObject.GetComponent<CropInventoryItemScript>().ItemImageDDIconObject;

			selectedObj.SetActive(true);
			// The icon is reparented to the harvest layer so it can be dragged over the world, and
			// its z is reset to 0 after the move.
			selectedObj.transform.parent = HarvestLayerBase.transform;
			selectedObj.transform.localPosition = new Vector3(selectedObj.transform.localPosition.x, selectedObj.transform.localPosition.y, 0f);
			selectedObj.layer = 10;
			selectedObj.GetComponent<UISprite>().depth = 21;
			// The icon size follows the world zoom and is truncated to an int: zoom 1.5 gives 75
			// by 75, and zoom 1.25 gives 62 by 62.
			selectedObj.GetComponent<UISprite>().SetDimensions((int)(50 * GameAppManagerInstance.CurrentZoomValue), (int)(50 * GameAppManagerInstance.CurrentZoomValue));
			selectedObj.GetComponent<BoxCollider>().enabled = true;
			// The size is read before it is changed; the new width and height are an eighth of the
			// current ones, the depth is 100, and the centre sits 25 units below the icon.
			Vector3 colliderSize = selectedObj.GetComponent<BoxCollider>().size;
			selectedObj.GetComponent<BoxCollider>().center = new Vector3(0, -25, 0);
			selectedObj.GetComponent<BoxCollider>().size = new Vector3(colliderSize.x/8, colliderSize.y/8, 100);
			NGUITools.MarkParentAsChanged(selectedObj);
			// Toggles the crop shop panel, which closes it if it was open.
			OnCropShopButtonClicked();
		}
	}

	public void OnCropItemReleased(GameObject buttonObject)
	{
		if (!buttonObject.GetComponent<CropInventoryItemScript>().Disabled)
		{
			GameObject selectedObj = buttonObject.GetComponent<CropInventoryItemScript>().ItemImageDDIconObject;

			// Puts the icon back under its button at 50 by 50 with its collider off, then hides
			// it.
			selectedObj.transform.parent = buttonObject.transform;
			selectedObj.layer = 8;
			selectedObj.GetComponent<UISprite>().depth = 8;
			selectedObj.GetComponent<UISprite>().SetDimensions(50, 50);
			selectedObj.GetComponent<BoxCollider>().enabled = false;
			NGUITools.MarkParentAsChanged(selectedObj);
			// If the button has no child named 3_ItemImage, Find returns null and this line
			// throws.
			selectedObj.transform.localPosition = buttonObject.transform.Find("3_ItemImage").localPosition;
			selectedObj.SetActive(false);
			GameAppManagerInstance.IsWorldDragging = true;
			Debug.Log("On Crop Item Released");
		}
	}
	//Crop Shop Tab -- End

	//Machine Shop Tab -- Start
	void OnMachineItemClicked()
	{
	}
	//Machine Shop Tab -- End

	//Button Event Handlers
	public void OnCropShopButtonClicked()
	{
		if (!CropInventoryOpen)
		{
			// Opening activates the panel and repositions the grid before the slide-in tween
			// plays; closing only plays the tween in reverse and leaves the object active.
			CropInventoryTweenPosition.gameObject.SetActive(true);
			CropInventoryGrid.repositionNow = true;
			CropInventoryTweenPosition.PlayForward();
			CropInventoryOpen = true;
		}
		else if (CropInventoryOpen)
		{
			CropInventoryOpen = false;
			CropInventoryTweenPosition.PlayReverse();
		}

		// Copied to the manager so other scripts can decide whether to raise the toggle flag.
		GameAppManagerInstance.IsCropInventoryTabOpen = CropInventoryOpen;

		Debug.Log("On Crop Shop Button Clicked");
	}

	public void OnCropInventoryLeftSlideButton()
	{
		// Slides the list 640 units right, but only while it is scrolled at least 80 units left of
		// zero.
		if (CropScrollView.transform.localPosition.x <= -80)
		{
			CropScrollView.GetComponent<UIScrollView>().MoveRelative(new Vector3(640, 0, 0));
		}
	}

	public void OnCropInventoryRightSlideButton()
	{
		// Sliding left is allowed down to the position of the last four cells: with cellWidth 160
		// and 10 items the bound is -960, and any x at or above -960 can still move 640 further.
		if (CropScrollView.transform.localPosition.x >= -(CropInventoryGrid.cellWidth * (CropInventoryItemList.Count - 4)))
		{
			CropScrollView.GetComponent<UIScrollView>().MoveRelative(new Vector3(-640, 0, 0));
		}
	}

	public void OnMachineShopButtonClicked()
	{
		if (!MachineInventoryOpen)
		{
			MachineInventoryTweenPosition.gameObject.SetActive(true);
			MachineInventoryTweenPosition.PlayForward();
			MachineInventoryOpen = true;
		}
		else if (MachineInventoryOpen)
		{
			MachineInventoryOpen = false;
			MachineInventoryTweenPosition.PlayReverse();
		}

		GameAppManagerInstance.IsMachineInventoryTabOpen = MachineInventoryOpen;

		Debug.Log("On Machine Shop Button Clicked");
	}

	public void OnMachineInventoryLeftSlideButton()
	{
		// Uses the same scheme as the crop list, with a 100-unit step and a -100 threshold.
		if (MachineScrollView.transform.localPosition.x <= -100.0f)
		{
			MachineScrollView.GetComponent<UIScrollView>().MoveRelative(new Vector3(100, 0, 0));
		}
	}
	
	public void OnMachineInventoryRightSlideButton()
	{
		// With 6 items and cellWidth 100, sliding left is allowed while x is at least -200.
		if (MachineScrollView.transform.localPosition.x >= -(MachineInventoryGrid.cellWidth * (MachineInventoryItemList.Count - 4)))
		{
			MachineScrollView.GetComponent<UIScrollView>().MoveRelative(new Vector3(-100, 0, 0));
		}
	}

	public void OnSettingsButtonClicked()
	{
		// Open tabs are closed through the toggle flags, so they shut on this HUD's next Update
		// rather than at once.
		if (GameAppManagerInstance.IsCropInventoryTabOpen)
		{
			GameAppManagerInstance.ToggleCropInventoryTab = true;
		}
		if (GameAppManagerInstance.IsMachineInventoryTabOpen)
		{
			GameAppManagerInstance.ToggleMachineInventoryTab = true;
		}

		// A new settings popup is added under PopupBase on each click.
		NGUITools.AddChild(PopupBase, SettingsPrefab);
		Debug.Log("On Settings Button Clicked");
	}

	public void OnInAppClicked(GameObject buttonObject)
	{
		if (GameAppManagerInstance.IsCropInventoryTabOpen)
		{
			GameAppManagerInstance.ToggleCropInventoryTab = true;
		}
		if (GameAppManagerInstance.IsMachineInventoryTabOpen)
		{
			GameAppManagerInstance.ToggleMachineInventoryTab = true;
		}

		// Closes open tabs the same way as settings, then adds a new in-app popup under PopupBase.
		NGUITools.AddChild(PopupBase, InAppPopPrefab);
	}
}
