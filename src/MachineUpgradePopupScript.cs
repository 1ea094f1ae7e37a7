/*
 * Shows what raising a machine's upgrade level requires and performs the raise. Initialize gives
 * every requirement row the costs of the current level and shows the upgrade button once four rows
 * count as available. Buying a row with diamonds checks the rows again; if the purchase fails,
 * this popup closes and the in-app popup opens. OnUpgradeClicked advances the tile state and the
 * world level, then has MachinePopupScript show the new slots.
 */
using UnityEngine;
using System.Collections.Generic;

public class MachineUpgradePopupScript : BasePopupScript
{
	public List<MachineUpgradeItemScript> MachineUpgradeItemList= new List<MachineUpgradeItemScript>();
	public GameObject UpgradeButton;
	//ints
	private int CurrentUpgradeLevel;
	public override void Initialize()
	{
		// ThisGameObject here is the machine popup's object, and the tile comes from that popup's
		// own ThisGameObject.
		MachineTileScript MachineTileScriptInstanceLocal= ThisGameObject.GetComponent<MachinePopupScript>().ThisGameObject.GetComponent<MachineTileScript>();
		CurrentUpgradeLevel=GameAppManagerInstance.GameWorldManager.GameWorldItemList[MachineTileScriptInstanceLocal.GameWorldItemIndex].CurrentPopupUpgradeLevel;
		int UpgradeCount =0;
		UpgradeButton.SetActive(false);
		for(int index=0;index<MachineUpgradeItemList.Count;index++)
		{
			 // Every row gets the same diamond cost and item amount, both read from the entry for
			 // the current level.
			 MachineUpgradeItemList[index].DiamondsRequired = GameAppManagerInstance.GameInventoryManager.MachineInventoryItemList[MachineTileScriptInstanceLocal.MachineInventoryItemIndex].UpgradeLevelList[CurrentUpgradeLevel].UpgradeDiamondCost;
			 MachineUpgradeItemList[index].UpgradeItemAmountRequired = GameAppManagerInstance.GameInventoryManager.MachineInventoryItemList[MachineTileScriptInstanceLocal.MachineInventoryItemIndex].UpgradeLevelList[CurrentUpgradeLevel].UpgradeItemAmount;
			MachineUpgradeItemList[index].AssignValues();
			if(MachineUpgradeItemList[index].IsAvailable)
			{
				UpgradeCount++;
			}
			// The button turns on only when all four rows are available.
			if(UpgradeCount ==4)
			{
				UpgradeButton.SetActive(true);
			}
		}
	}
	
	public void OnConsumeDiamondsClicked(GameObject buttonObject)
	{
		GameAppManagerInstance.GameSoundManager.TapSound.PlayOneShot(GameAppManagerInstance.GameSoundManager.TapSound.clip);
		MachineUpgradeItemScript MachineUpgradeItemInstance= buttonObject.transform.parent.gameObject.GetComponent<MachineUpgradeItemScript>();
		// When ConsumeDiamonds returns false, this popup is destroyed and the in-app popup opens.
		if(MachineUpgradeItemInstance.ConsumeDiamonds())
		{
			for(int index=0;index<MachineUpgradeItemList.Count;index++)
			{
				if(MachineUpgradeItemList[index].IsAvailable==false)
					break;
				// Reached only when rows 0 to 3 are all available, from stock or bought, since the
				// loop breaks at the first unavailable one.
				if(index ==3)
				{
					UpgradeButton.SetActive(true);
				}
			}
		}
		else
		{
			Destroy(this.gameObject);
			NGUITools.AddChild(GameAppManagerInstance.PopupBase, GameAppManagerInstance.GetPopupPrefab((int)PopupPrefabIndex.PPI_INAPP));
		}
	}
	
	public void OnUpgradeClicked(GameObject buttonObject)
	{
		GameAppManagerInstance.GameSoundManager.TapSound.PlayOneShot(GameAppManagerInstance.GameSoundManager.TapSound.clip);
		GameAppManagerInstance.GameSoundManager.UnLockUpgradeSound.PlayOneShot(GameAppManagerInstance.GameSoundManager.UnLockUpgradeSound.clip);
		MachineTileScript MachineTileScriptInstanceLocal= ThisGameObject.GetComponent<MachinePopupScript>().ThisGameObject.GetComponent<MachineTileScript>();
		MachinePopupScript MachinePopupScriptInstanceLocal=ThisGameObject.GetComponent<MachinePopupScript>();
		// Tile state, world level and slots are updated in this order, because UpgradeItemSlots
		// reads the raised level to decide how many slots to show.
		MachineTileScriptInstanceLocal.TileStateIndex++;
		MachineTileScriptInstanceLocal.UpgradeTileState(MachineTileScriptInstanceLocal.TileStateIndex);
		GameAppManagerInstance.GameWorldManager.GameWorldItemList[MachineTileScriptInstanceLocal.GameWorldItemIndex].CurrentPopupUpgradeLevel++;
		MachinePopupScriptInstanceLocal.UpgradeItemSlots();
		Destroy(this.gameObject);
	}
}
