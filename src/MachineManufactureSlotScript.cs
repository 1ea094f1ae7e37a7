using UnityEngine;

public class MachineManufactureSlotScript : BaseItemScript 
{
	// Class Member Declaration
	public UILabel TimeLabel;
	public UISprite ItemIcon;
	public GameObject FastForwardButton;

	public MachineManufactureSlotInfoScript MachineSlotInfoScript;

	/// <summary>
	/// Initialize the slot for display by following the information of the data members of the manufacture slot info script
	/// </summary>
	public void Initialize()
	{
		// This layout matches PurchaseItem: the label sits at y -61, is 100x50 and reads "Empty!".
		// StartManufacture shrinks it to 70x30 for the countdown.
		TimeLabel.gameObject.SetActive(MachineSlotInfoScript.IsTimeLabelActive);
		TimeLabel.gameObject.transform.localPosition = new Vector3(0, -61, 0);
		TimeLabel.text = "Empty!";
		TimeLabel.SetDimensions(100, 50);
		
		ItemIcon.gameObject.SetActive(MachineSlotInfoScript.IsItemIconActive);
		FastForwardButton.SetActive(MachineSlotInfoScript.IsFastForwardButtonActive);
		
		// Without ProductSpriteInfo the icon keeps whatever sprite it last had.
		if (MachineSlotInfoScript.ProductSpriteInfo != null)
		{
			ItemIcon.spriteName = MachineSlotInfoScript.ProductSpriteInfo.SpriteName;
			ItemIcon.SetDimensions(MachineSlotInfoScript.ProductSpriteInfo.SpriteWidth, MachineSlotInfoScript.ProductSpriteInfo.SpriteHeight);
		}
	}
	
	/// <summary>
	/// Starts the manufacture process by applying the data members of the machine slot info script to the 
	/// component widgets in the prefab
	/// </summary>
	public void StartManufacture()
	{
		TimeLabel.gameObject.transform.localPosition = new Vector3(0, -61, 0);
		TimeLabel.text = MachineSlotInfoScript.ManufactureTime.TimeText;
		TimeLabel.SetDimensions(70, 30);
		
		TimeLabel.gameObject.SetActive(MachineSlotInfoScript.IsTimeLabelActive);
		ItemIcon.gameObject.SetActive(MachineSlotInfoScript.IsItemIconActive);
		FastForwardButton.SetActive(MachineSlotInfoScript.IsFastForwardButtonActive);
	}
	
	/// <summary>
	/// Updates the manufacturing process and keeps track of the elapsed time 
	/// </summary>
	public void UpdateManufacture()
	{
		// The label follows the timer only while manufacturing; after a stop it keeps the last
		// text.
		if (MachineSlotInfoScript.IsManufacturing)
			TimeLabel.text = MachineSlotInfoScript.ManufactureTime.TimeText;
	}
	
	/// <summary>
	/// Stop the manufacturing process but keeping the data the same as when it has been updating and will wait for the user
	/// to grab the item or until the next update. This is so that we can use the last time's update to make judgements as to the
	/// state of the updating process
	/// </summary>
	public void StopManufacture()
	{
		// This reads the info flags, so MachineSlotInfoScript.StopManufacture must run first for
		// the fast-forward button to be hidden.
		TimeLabel.text = MachineSlotInfoScript.ManufactureTime.TimeText;
		FastForwardButton.SetActive(MachineSlotInfoScript.IsFastForwardButtonActive);
	}
	
	/// <summary>
	/// The player has pressed the item slot in order to retrieve it and take out of the machine. This is expected only after
	/// the item is ready to be taken. The player receives the item and it will be stored in the player's inventory and barn 
	/// accordingly
	/// </summary>
	public void PurchaseItem(int machineInventoryIndex, int productIndex)
	{
		// MachineSlotInfoScript.PurchaseItem must run before this, so the label and icon flags
		// already describe an empty slot.
		TimeLabel.gameObject.SetActive(MachineSlotInfoScript.IsTimeLabelActive);
		TimeLabel.gameObject.transform.localPosition = new Vector3(0, -61, 0);
		TimeLabel.text = "Empty!";
		TimeLabel.SetDimensions(100, 50);
		
		ItemIcon.gameObject.SetActive(MachineSlotInfoScript.IsItemIconActive);
		FastForwardButton.SetActive(MachineSlotInfoScript.IsFastForwardButtonActive);

		// Adds exactly one unit to the barn entry named by the product's ProductStorageBarnIndex.
		// Nothing here checks IsProductReady, so each call adds one.
		GameAppManagerInstance.GamePlayerManager.PlayerInventoryList
		[
			GameAppManagerInstance.GameInventoryManager.MachineInventoryItemList[machineInventoryIndex].ProductItemList[productIndex].ProductStorageBarnIndex
		].ItemAmount ++;
	}
}
