/*
 * Drives the popup for a machine tile. It fills product rows and manufacture slots from the
 * inventory data of the machine it belongs to. When a product is placed it checks and spends the
 * player's items, it ticks the active slots every frame, it collects finished products, and it
 * opens the upgrade popup. Slot state lives in the tile's MachineManufactureSlotInfoList, which
 * Initialize creates once and the slot views then point at, so production state stays with the
 * tile rather than the popup. Nothing updates until Initialize has cached the tile.
 * ProductsInSlotCount is read from the tile on open and written back on each place, collect and
 * exit.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MachinePopupScript : BasePopupScript
{
	//Constants
	private int TimeDuration=80;

	//Public members
	//Lists
	public List<MachineProductItemScript> MachineProductsList = new List<MachineProductItemScript>();
	/// <summary>
	/// One view per manufacture slot. Only the first SlotCount entries for the current upgrade
	/// level are shown and used, and view i pairs with entry i of the tile's slot info list.
	/// </summary>
	public List<GameObject> MachineManufactureSlotList = new List<GameObject>();
	/// <summary>
	/// Upgrade level L lights star L-1, so level 0 lights none and level 2 lights the third star.
	/// </summary>
	public List<GameObject> UpgradeStarList = new List<GameObject>();
	//GameObjects
	public GameObject UpgradeButtonObject;
	//UILabel
	public UILabel MachineTitleLabel;
	/// <summary>
	/// Hidden once the upgrade level reaches 2, both on open and after the upgrade popup is opened.
	/// </summary>
	public GameObject UpgradeButton;
	//ints
	public int ProductsInSlotCount;
	private int TotalDuration;

	//Private members
	//GameObjects
	private GameObject UpgradePopupObjectInstance;
	//Script instances
	private MachineTileScript MachineTileScriptInstance;
	//Hide member in Inspector
	[HideInInspector]
	public bool IsInitialized=false;
	
	/// <summary>
	/// The product row whose place button and description are showing, and the product
	/// OnPlaceClicked will queue; null until the first product tap.
	/// </summary>
	private MachineProductItemScript CurrentProduct;
	//Ints
	private int UpgradeStarIndex;
	
	public override void OnAwake()
	{
		
	}
	
	public override void OnUpdate()
	{
		// Does nothing until Initialize has set MachineTileScriptInstance, because
		// UpdateProductManufacture checks it for null.
		UpdateProductManufacture();
	}
	
	public override void ExitPopup()
	{
		// Hands state back to the tile on close, so the tile can open a popup again and the next
		// Initialize reads the current slot count.
		ThisGameObject.GetComponent<MachineTileScript>().IsPopupDisplayed = false;
		ThisGameObject.GetComponent<MachineTileScript>().ProductInSlotCount = ProductsInSlotCount;
	}
	
	public override void Initialize()
	{
		MachineTileScript MachineTileScriptInstanceLocal = ThisGameObject.GetComponent<MachineTileScript>();
		// Cached for UpdateProductManufacture and OnFastForwardClicked, which use the field rather
		// than looking the tile up again.
		MachineTileScriptInstance= MachineTileScriptInstanceLocal;
		ProductsInSlotCount = MachineTileScriptInstanceLocal.ProductInSlotCount;
		// Slot info is created only on a tile's first open, with one entry per slot view whatever
		// the level, so reopening keeps running production. With 3 slot views, the first open adds
		// 3 entries and later opens add none.
		if(MachineTileScriptInstanceLocal.MachineManufactureSlotInfoList.Count==0)
		{
			for(int index=0; index<MachineManufactureSlotList.Count; index++)
			{
				MachineTileScriptInstanceLocal.MachineManufactureSlotInfoList.Add(new MachineManufactureSlotInfoScript());
			}
			Debug.Log ( "Manufacture Slot List Size: "+MachineTileScriptInstanceLocal.MachineManufactureSlotInfoList.Count.ToString());
		}
		// One product row is shown per product of this machine. MachineProductsList needs at least
		// ProductCount rows; rows past that keep their prefab state.
		int ProductCount = GameAppManagerInstance.GameInventoryManager.MachineInventoryItemList[MachineTileScriptInstanceLocal.MachineInventoryItemIndex].ProductItemList.Count;
		int RequiredItemsCount = GameAppManagerInstance.GameInventoryManager.MachineInventoryItemList[MachineTileScriptInstanceLocal.MachineInventoryItemIndex].ProductRequiredItemList.Count;
		for (int index=0; index<ProductCount; index++)
		{
			MachineProductsList[index].gameObject.SetActive(true);
			MachineProductsList[index].MachineNameLabel.text=GameAppManagerInstance.GameInventoryManager.MachineInventoryItemList[MachineTileScriptInstanceLocal.MachineInventoryItemIndex].ProductItemList[index].ProductName;
			MachineProductsList[index].ItemIcon.spriteName=GameAppManagerInstance.GameInventoryManager.MachineInventoryItemList[MachineTileScriptInstanceLocal.MachineInventoryItemIndex].ProductItemList[index].ProductItemSprite.SpriteName;
			int ItemWidth = GameAppManagerInstance.GameInventoryManager.MachineInventoryItemList[MachineTileScriptInstanceLocal.MachineInventoryItemIndex].ProductItemList[index].ProductItemSprite.SpriteWidth;
			int ItemHeight=GameAppManagerInstance.GameInventoryManager.MachineInventoryItemList[MachineTileScriptInstanceLocal.MachineInventoryItemIndex].ProductItemList[index].ProductItemSprite.SpriteHeight;
			// Icons are drawn at twice the sprite size, so a 40 by 30 sprite shows as 80 by 60.
			MachineProductsList[index].ItemIcon.SetDimensions(ItemWidth*2,ItemHeight*2);
			// Every row lists the same machine-wide required items, so each row needs at least
			// RequiredItemsCount name labels.
			for(int labelIndex=0; labelIndex<RequiredItemsCount; labelIndex++)
			{
				MachineProductsList[index].ItemNameLabel[labelIndex].text=GameAppManagerInstance.GameInventoryManager.MachineInventoryItemList[MachineTileScriptInstanceLocal.MachineInventoryItemIndex].ProductRequiredItemList[labelIndex].Label;
				if(!MachineProductsList[index].ItemNameLabel[labelIndex].gameObject.activeSelf)
				{
					MachineProductsList[index].ItemNameLabel[labelIndex].gameObject.SetActive(true);
				}
			}
		}
		// Runs after the rows are filled, so the current level's slots are shown and bound to
		// their info entries before IsInitialized is set.
		UpgradeItemSlots();
		IsInitialized=true;
	}
	
	private void OnProductPressed(GameObject buttonObject)
	{

	}
	
	private void OnProductReleased(GameObject buttonObject)
	{
		
		GameAppManagerInstance.GameSoundManager.TapSound.PlayOneShot(GameAppManagerInstance.GameSoundManager.TapSound.clip);
		// Taken when nothing is selected yet or the same row is tapped again: its controls are
		// shown.
		if(CurrentProduct==buttonObject.GetComponent<MachineProductItemScript>()||CurrentProduct==null)
		{
			CurrentProduct=buttonObject.GetComponent<MachineProductItemScript>();
			CurrentProduct.PlaceButton.SetActive(true);
			CurrentProduct.DescCloud.SetActive(true);
			// Started by name so StopCoroutine with the same string can cancel it; a repeat tap
			// cancels the pending hide and starts the two seconds again.
			StopCoroutine("DelayOnProductSelection");
			StartCoroutine("DelayOnProductSelection");
		}
		else if(CurrentProduct!=buttonObject.GetComponent<MachineProductItemScript>())
		{
			// A different row was showing: its pending hide is cancelled and its controls hidden
			// before the tapped row takes over.
			StopCoroutine("DelayOnProductSelection");
			CurrentProduct.PlaceButton.SetActive(false);
			CurrentProduct.DescCloud.SetActive(false);
			CurrentProduct=buttonObject.GetComponent<MachineProductItemScript>();
			CurrentProduct.PlaceButton.SetActive(true);
			CurrentProduct.DescCloud.SetActive(true);
			StartCoroutine("DelayOnProductSelection");
		}
	}
	
	private IEnumerator DelayOnProductSelection()
	{
		// After two seconds, the controls of whichever row is CurrentProduct at that moment are
		// hidden; CurrentProduct itself stays set.
		yield return new WaitForSeconds(2.0f);

		CurrentProduct.DescCloud.SetActive(false);
		CurrentProduct.PlaceButton.SetActive(false);
		StopCoroutine("DelayOnProductSelection");
	}

	private void OnPlaceClicked(GameObject buttonObject)
	{
		GameAppManagerInstance.GameSoundManager.TapSound.PlayOneShot(GameAppManagerInstance.GameSoundManager.TapSound.clip);
		MachineTileScript MachineTileScriptInstanceLocal = ThisGameObject.GetComponent<MachineTileScript>();
		List<int>AvailableItemsCount= new List<int>();
		List<int>RequiredItemsCount= new List<int>();
		// Builds two lists in matching order, one entry per required item of this machine: the
		// player's amount, found through StorageBarnIndex in PlayerInventoryList, and the amount
		// needed.
		for(int i=0;i<GameAppManagerInstance.GameInventoryManager.MachineInventoryItemList[MachineTileScriptInstanceLocal.MachineInventoryItemIndex].ProductRequiredItemList.Count;i++)
		{
				Debug.Log (GameAppManagerInstance.GamePlayerManager.PlayerInventoryList[GameAppManagerInstance.GameInventoryManager.MachineInventoryItemList[MachineTileScriptInstanceLocal.MachineInventoryItemIndex].ProductRequiredItemList[i].StorageBarnIndex].ItemName);
				AvailableItemsCount.Add(GameAppManagerInstance.GamePlayerManager.PlayerInventoryList[GameAppManagerInstance.GameInventoryManager.MachineInventoryItemList[MachineTileScriptInstanceLocal.MachineInventoryItemIndex].ProductRequiredItemList[i].StorageBarnIndex].ItemAmount);
				RequiredItemsCount.Add(GameAppManagerInstance.GameInventoryManager.MachineInventoryItemList[MachineTileScriptInstanceLocal.MachineInventoryItemIndex].ProductRequiredItemList[i].ItemAmount);
		}
			for (int i=0;i<RequiredItemsCount.Count;i++)
			{
				Debug.Log("Available : "+AvailableItemsCount[i]+ " Required : "+RequiredItemsCount[i]);
				// Any single shortfall shows a message and returns before anything is spent, for
				// example 2 available against 3 required.
				if(AvailableItemsCount[i] < RequiredItemsCount[i])
				{
					GameObject MessageBoxPopupObjectInstance = NGUITools.AddChild(GameAppManagerInstance.PopupBase, GameAppManagerInstance.GetPopupPrefab((int)PopupPrefabIndex.PPI_MESSAGE));
					
					MessageBoxPopupObjectInstance.GetComponent<MessageBoxPopupScript>().MessageTitleLabel.text="ooopppsss";
					MessageBoxPopupObjectInstance.GetComponent<MessageBoxPopupScript>().MessageContent.text =" Not enough items to produce the machine product ";
					return;
				}
			}
		// The SlotCount of the machine's current upgrade level bounds the slot search.
		int Slots=GameAppManagerInstance.GameInventoryManager.MachineInventoryItemList[MachineTileScriptInstanceLocal.MachineInventoryItemIndex].UpgradeLevelList[GameAppManagerInstance.GameWorldManager.GameWorldItemList[MachineTileScriptInstanceLocal.GameWorldItemIndex].CurrentPopupUpgradeLevel].SlotCount;
		for(int index=0;index<Slots;index++)
		{
			MachineManufactureSlotScript MachineManufactureSlotInstance = MachineManufactureSlotList[index].GetComponent<MachineManufactureSlotScript>();
			// Takes the lowest-index free slot, but only if the pressed button's parent row is
			// CurrentProduct. When every slot is occupied nothing happens and no message is shown.
			if(!MachineTileScriptInstanceLocal.MachineManufactureSlotInfoList[index].IsSlotOccupied&&CurrentProduct==buttonObject.transform.parent.gameObject.GetComponent<MachineProductItemScript>())
			{
				// Items are spent only when a free slot is taken.
				for (int i=0;i<RequiredItemsCount.Count;i++)
				{
					GameAppManagerInstance.GamePlayerManager.PlayerInventoryList[GameAppManagerInstance.GameInventoryManager.MachineInventoryItemList[MachineTileScriptInstanceLocal.MachineInventoryItemIndex].ProductRequiredItemList[i].StorageBarnIndex].ItemAmount-=RequiredItemsCount[i];
				}
				MachineTileScriptInstanceLocal.MachineManufactureSlotInfoList[index].StartManufacture(10);
				MachineTileScriptInstanceLocal.IsMachineInProductionPhase=true;
				MachineManufactureSlotInstance.ItemIcon.spriteName=CurrentProduct.ItemIcon.spriteName;
				// The slot icon is half the row icon, which is twice the sprite size, so the slot
				// shows the sprite at its own size.
				MachineManufactureSlotInstance.ItemIcon.SetDimensions(CurrentProduct.ItemIcon.width/2,CurrentProduct.ItemIcon.height/2);
				// ProductID is the row's index in MachineProductsList, which is the same index
				// Initialize used into the machine's ProductItemList.
				for (int prod=0; prod<MachineProductsList.Count; prod++)
				{
					if(CurrentProduct==MachineProductsList[prod])
					{
						MachineTileScriptInstanceLocal.MachineManufactureSlotInfoList[index].ProductID=prod;
						break;
					}
				}
				// The icon name and halved size are stored on the info entry as well as on the
				// slot view.
				MachineTileScriptInstanceLocal.MachineManufactureSlotInfoList[index].ProductSpriteInfo=new SpriteItemDataScript(CurrentProduct.ItemIcon.spriteName, CurrentProduct.ItemIcon.width/2,CurrentProduct.ItemIcon.height/2);
				MachineManufactureSlotInstance.StartManufacture();
				MachineTileScriptInstanceLocal.OnStartProductionAnimation();
				// Goes up once per placed product and is mirrored to the tile at once.
				ProductsInSlotCount++;
				MachineTileScriptInstanceLocal.ProductInSlotCount=ProductsInSlotCount;
				// Stops after one slot, so a tap fills at most one slot.
				break;
			}
		}
	}
	
	private void OnProductManufactureSlotClicked(GameObject buttonObject)
	{
		GameAppManagerInstance.GameSoundManager.TapSound.PlayOneShot(GameAppManagerInstance.GameSoundManager.TapSound.clip);
		MachineTileScript MachineTileScriptInstanceLocal = ThisGameObject.GetComponent<MachineTileScript>();
		int Slots=GameAppManagerInstance.GameInventoryManager.MachineInventoryItemList[MachineTileScriptInstanceLocal.MachineInventoryItemIndex].UpgradeLevelList[GameAppManagerInstance.GameWorldManager.GameWorldItemList[MachineTileScriptInstanceLocal.GameWorldItemIndex].CurrentPopupUpgradeLevel].SlotCount;
		for(int index=0;index<Slots;index++)
		{
			MachineManufactureSlotScript MachineManufactureSlotInstance = MachineManufactureSlotList[index].GetComponent<MachineManufactureSlotScript>();
			// Collects only the slot whose view is the clicked object and whose product is ready.
			// The info entry is told first, then the view, which takes the machine index and the
			// stored ProductID, and then the counter drops by one.
			if(MachineTileScriptInstanceLocal.MachineManufactureSlotInfoList[index].IsProductReady&&MachineManufactureSlotList[index]==buttonObject)
			{
				MachineTileScriptInstanceLocal.MachineManufactureSlotInfoList[index].PurchaseItem();
				MachineManufactureSlotInstance.PurchaseItem(MachineTileScriptInstanceLocal.MachineInventoryItemIndex,MachineTileScriptInstanceLocal.MachineManufactureSlotInfoList[index].ProductID);
					ProductsInSlotCount--;
				MachineTileScriptInstanceLocal.ProductInSlotCount=ProductsInSlotCount;
			}
		}
	}
	
	private void UpdateProductManufacture()
	{
		// Null until Initialize has run.
		if(MachineTileScriptInstance!=null)
		{
			// Skipped until OnPlaceClicked sets the production flag. After that, each slot of the
			// current level updates itself every frame.
			if(MachineTileScriptInstance.IsMachineInProductionPhase)
			{
				int Slots=GameAppManagerInstance.GameInventoryManager.MachineInventoryItemList[MachineTileScriptInstance.MachineInventoryItemIndex].UpgradeLevelList[GameAppManagerInstance.GameWorldManager.GameWorldItemList[MachineTileScriptInstance.GameWorldItemIndex].CurrentPopupUpgradeLevel].SlotCount;
				for(int index=0;index<Slots;index++)
				{
					MachineManufactureSlotScript MachineManufactureSlotInstance = MachineManufactureSlotList[index].GetComponent<MachineManufactureSlotScript>();
					MachineManufactureSlotInstance.UpdateManufacture();
				}
			}
		}
	}
	//On Upgrade Clicked
	private void OnUpgradeClicked(GameObject buttonObject)
	{
		GameAppManagerInstance.GameSoundManager.TapSound.PlayOneShot(GameAppManagerInstance.GameSoundManager.TapSound.clip);
		MachineTileScript MachineTileScriptInstanceLocal = ThisGameObject.GetComponent<MachineTileScript>();
		// The upgrade popup is added next to this popup and handed this popup's object first;
		// MachineUpgradePopupScript then reaches the tile through the MachinePopupScript on its
		// ThisGameObject.
		UpgradePopupObjectInstance = NGUITools.AddChild(this.transform.parent.gameObject, GameAppManagerInstance.GetPopupPrefab((int)PopupPrefabIndex.PPI_UPGRADE));
		UpgradePopupObjectInstance.GetComponent<MachineUpgradePopupScript>().GetRespectiveObject(this.gameObject);
		UpgradePopupObjectInstance.GetComponent<MachineUpgradePopupScript>().Initialize();
		// Repeats UpgradeItemSlots' star and button refresh for the level current when the click
		// happens.
		UpgradeStarIndex=GameAppManagerInstance.GameWorldManager.GameWorldItemList[MachineTileScriptInstanceLocal.GameWorldItemIndex].CurrentPopupUpgradeLevel-1;
		if(UpgradeStarIndex>-1)
		{
			UpgradeStarList[UpgradeStarIndex].GetComponent<UISprite>().alpha=1.0f;
			
		}
		if(GameAppManagerInstance.GameWorldManager.GameWorldItemList[MachineTileScriptInstanceLocal.GameWorldItemIndex].CurrentPopupUpgradeLevel>=2)
		{
			UpgradeButton.SetActive(false);
		}
	}

	/// <summary>
	/// Public so the upgrade popup can call it after raising the level.
	/// </summary>
	public void UpgradeItemSlots()
	{
		//Display Slots based on the level
		Debug.Log ( "Upgrade Item Slots");
		MachineTileScript MachineTileScriptInstanceLocal= ThisGameObject.GetComponent<MachineTileScript>();
		int ItemStorageSlotCount = GameAppManagerInstance.GameInventoryManager.MachineInventoryItemList[MachineTileScriptInstanceLocal.MachineInventoryItemIndex].UpgradeLevelList[GameAppManagerInstance.GameWorldManager.GameWorldItemList[MachineTileScriptInstanceLocal.GameWorldItemIndex].CurrentPopupUpgradeLevel].SlotCount;

		//Assign the stars
		UpgradeStarIndex=GameAppManagerInstance.GameWorldManager.GameWorldItemList[MachineTileScriptInstanceLocal.GameWorldItemIndex].CurrentPopupUpgradeLevel-1;
		if(UpgradeStarIndex>-1)
		{
			UpgradeStarList[UpgradeStarIndex].GetComponent<UISprite>().alpha=1.0f;
			
		}
		if(GameAppManagerInstance.GameWorldManager.GameWorldItemList[MachineTileScriptInstanceLocal.GameWorldItemIndex].CurrentPopupUpgradeLevel>=2)
		{
			UpgradeButton.SetActive(false);
		}
		// Only slots not yet active are activated, bound to their info entry and initialized, so a
		// later call sets up just the new ones; going from 2 to 3 slots touches only index 2.
		for(int index=0; index<ItemStorageSlotCount;index++)
		{
			if(!MachineManufactureSlotList[index].activeSelf)
			{
				MachineManufactureSlotList[index].SetActive(true);
				MachineManufactureSlotScript MachineManufactureSlotInstance=MachineManufactureSlotList[index].GetComponent<MachineManufactureSlotScript>();
				MachineManufactureSlotInstance.MachineSlotInfoScript = MachineTileScriptInstanceLocal.MachineManufactureSlotInfoList[index];
				MachineManufactureSlotInstance.Initialize();
			}
		}
	}
	
	private void OnFastForwardClicked(GameObject buttonObject)
	{
		GameAppManagerInstance.GameSoundManager.TapSound.PlayOneShot(GameAppManagerInstance.GameSoundManager.TapSound.clip);
		// A speed-up costs one diamond; with no diamonds the in-app popup opens instead.
		if(GameAppManagerInstance.GamePlayerManager.PlayerStats.Diamonds>0)
		{
			GameAppManagerInstance.GameSoundManager.DiamondSpeedupSound.PlayOneShot(GameAppManagerInstance.GameSoundManager.DiamondSpeedupSound.clip);
			if(MachineTileScriptInstance!=null)
			{
				int Slots=GameAppManagerInstance.GameInventoryManager.MachineInventoryItemList[MachineTileScriptInstance.MachineInventoryItemIndex].UpgradeLevelList[GameAppManagerInstance.GameWorldManager.GameWorldItemList[MachineTileScriptInstance.GameWorldItemIndex].CurrentPopupUpgradeLevel].SlotCount;
				for(int index=0;index<Slots;index++)
				{
					MachineManufactureSlotScript MachineManufactureSlotInstance = MachineManufactureSlotList[index].GetComponent<MachineManufactureSlotScript>();
					// Only the occupied slot whose view is the parent of the pressed button is
					// stopped, first in its info entry and then in its view.
					if(MachineTileScriptInstance.MachineManufactureSlotInfoList[index].IsSlotOccupied&& MachineManufactureSlotList[index]==buttonObject.transform.parent.gameObject)
					{
						MachineTileScriptInstance.MachineManufactureSlotInfoList[index].StopManufacture();
						MachineManufactureSlotInstance.StopManufacture();
					}
				}
			}
			// One diamond is taken once the check has passed, whether or not a slot matched, and
			// then the stats are updated.
			GameAppManagerInstance.GamePlayerManager.PlayerStats.Diamonds--;
			GameAppManagerInstance.UpdateGameStats();
		}
		else
		{
			//No gems popup
			NGUITools.AddChild(GameAppManagerInstance.PopupBase, GameAppManagerInstance.GetPopupPrefab((int)PopupPrefabIndex.PPI_INAPP));
		}
	}
}
