/*
 * Shows and handles the unlock purchase for the tile the popup belongs to: a machine, a harvest
 * field or the plane. Initialize fills the title, description and coin price from whichever of
 * these components ThisGameObject carries. OnPurchaseClicked runs the same checks, spends coins
 * when the player has enough, sets the world item's state and the tile's state, and updates stats.
 * A shortfall shows a message popup instead, and every click ends by destroying this popup.
 */
using UnityEngine;
public class PurchasePopupScript : BasePopupScript
{
	public UILabel TitleLabel;
	public UILabel PopupDescLabel;
	public UILabel CoinsLabel;

	public override void Initialize()
	{
		// The components are checked one after another, not as alternatives, so an object carrying
		// more than one of them ends up with the labels of the last match.
		if(ThisGameObject.GetComponent<MachineTileScript>()!=null)
		{
			MachineTileScript MachineTileScriptInstanceLocal= ThisGameObject.GetComponent<MachineTileScript>();
			TitleLabel.text=GameAppManagerInstance.GameInventoryManager.MachineInventoryItemList[MachineTileScriptInstanceLocal.MachineInventoryItemIndex].ItemName;
			PopupDescLabel.text= "Repair the "+TitleLabel.text;
			CoinsLabel.text = GameAppManagerInstance.GameInventoryManager.MachineInventoryItemList[MachineTileScriptInstanceLocal.MachineInventoryItemIndex].ItemCost.ToString() ;
		}
		if(ThisGameObject.GetComponent<HarvestFieldScript>()!=null)
		{
			TitleLabel.text="Harvest Field";
			PopupDescLabel.text= "UnLock the harvest field";
			CoinsLabel.text = GameAppManagerInstance.GameInventoryManager.HarvestFieldInventoryItemList[ThisGameObject.GetComponent<HarvestFieldScript>().HarvestFieldInventoryIndex].ItemCost.ToString() ;
		}
		if(ThisGameObject.GetComponent<PlaneTileScript>()!=null)
		{
			TitleLabel.text="Vehicle Plane";
			PopupDescLabel.text= "UnLock The Vehicle Plane";
			// The plane's price is written here and again in OnPurchaseClicked, so the two must
			// stay equal.
			CoinsLabel.text ="500";
		}
	}
	
	private void OnPurchaseClicked(GameObject buttonObject)
	{
		GameAppManagerInstance.GameSoundManager.TapSound.PlayOneShot(GameAppManagerInstance.GameSoundManager.TapSound.clip);
		if(ThisGameObject.GetComponent<MachineTileScript>()!=null)
		{	
			MachineTileScript MachineTileScriptInstanceLocal = ThisGameObject.GetComponent<MachineTileScript>();
			// Coins equal to the cost are enough: 300 coins buys a 300-coin machine and leaves 0.
			if(GameAppManagerInstance.GamePlayerManager.PlayerStats.Coins >= GameAppManagerInstance.GameInventoryManager.MachineInventoryItemList[MachineTileScriptInstanceLocal.MachineInventoryItemIndex].ItemCost)
			{
				//play sound for purchasing upgrade
				GameAppManagerInstance.GameSoundManager.UnLockUpgradeSound.PlayOneShot(GameAppManagerInstance.GameSoundManager.UnLockUpgradeSound.clip);
				GameAppManagerInstance.GamePlayerManager.PlayerStats.Coins-=GameAppManagerInstance.GameInventoryManager.MachineInventoryItemList[MachineTileScriptInstanceLocal.MachineInventoryItemIndex].ItemCost;
				// A machine is set to MS_PURCHASED, while the field and the plane below are set to
				// MS_ACTIVE; each tile is then put into tile state 0.
				GameAppManagerInstance.GameWorldManager.GameWorldItemList[MachineTileScriptInstanceLocal.GameWorldItemIndex].CurrentState.StateType = GameWorldItemState.MS_PURCHASED;
				MachineTileScriptInstanceLocal.UpgradeTileState(0);
				//save updated data
				GameAppManagerInstance.UpdateGameStats();
			
			}
			else
			{
				GameObject MessageBoxPopupObjectInstance = NGUITools.AddChild(GameAppManagerInstance.PopupBase, GameAppManagerInstance.GetPopupPrefab((int)PopupPrefabIndex.PPI_MESSAGE));
				
				MessageBoxPopupObjectInstance.GetComponent<MessageBoxPopupScript>().MessageTitleLabel.text="ooopppsss";
				MessageBoxPopupObjectInstance.GetComponent<MessageBoxPopupScript>().MessageContent.text =" Not enough coins to unlock machine "; 
				
			}
			
		}
		
		if(ThisGameObject.GetComponent<HarvestFieldScript>()!=null)
		{	
			HarvestFieldScript HarvestFieldScriptInstanceLocal = ThisGameObject.GetComponent<HarvestFieldScript>();
			// Uses the field's own inventory index for the price and its world index for the
			// state.
			if(GameAppManagerInstance.GamePlayerManager.PlayerStats.Coins >= GameAppManagerInstance.GameInventoryManager.HarvestFieldInventoryItemList[HarvestFieldScriptInstanceLocal.HarvestFieldInventoryIndex].ItemCost)
			{
				//play sound for purchasing upgrade
				GameAppManagerInstance.GameSoundManager.UnLockUpgradeSound.PlayOneShot(GameAppManagerInstance.GameSoundManager.UnLockUpgradeSound.clip);
				GameAppManagerInstance.GamePlayerManager.PlayerStats.Coins-=GameAppManagerInstance.GameInventoryManager.HarvestFieldInventoryItemList[HarvestFieldScriptInstanceLocal.HarvestFieldInventoryIndex].ItemCost;
				GameAppManagerInstance.GameWorldManager.GameWorldItemList[HarvestFieldScriptInstanceLocal.GameWorldItemIndex].CurrentState.StateType = GameWorldItemState.MS_ACTIVE;
				HarvestFieldScriptInstanceLocal.UpgradeTileState(0);
				//save updated data
				GameAppManagerInstance.UpdateGameStats();
				
			}
			else
			{
				GameObject MessageBoxPopupObjectInstance = NGUITools.AddChild(GameAppManagerInstance.PopupBase, GameAppManagerInstance.GetPopupPrefab((int)PopupPrefabIndex.PPI_MESSAGE));
				
				MessageBoxPopupObjectInstance.GetComponent<MessageBoxPopupScript>().MessageTitleLabel.text="ooopppsss";
				MessageBoxPopupObjectInstance.GetComponent<MessageBoxPopupScript>().MessageContent.text =" Not enough coins to unlock harvest field "; 
				
			}
			
		}
		
		
		
		if(ThisGameObject.GetComponent<PlaneTileScript>()!=null)
		{	
			PlaneTileScript PlaneTileScriptInstanceLocal = ThisGameObject.GetComponent<PlaneTileScript>(); 
			if(GameAppManagerInstance.GamePlayerManager.PlayerStats.Coins>=500)
			{
				//play sound for purchasing upgrade
				GameAppManagerInstance.GameSoundManager.UnLockUpgradeSound.PlayOneShot(GameAppManagerInstance.GameSoundManager.UnLockUpgradeSound.clip);
				// The fixed 500 is both the price checked and the amount taken.
				GameAppManagerInstance.GamePlayerManager.PlayerStats.Coins-=500;
				GameAppManagerInstance.GameWorldManager.GameWorldItemList[PlaneTileScriptInstanceLocal.GameWorldItemIndex].CurrentState.StateType = GameWorldItemState.MS_ACTIVE;
				PlaneTileScriptInstanceLocal.UpgradeTileState(0);
				//save updated data
				GameAppManagerInstance.UpdateGameStats();
				
			}
			else
			{
				GameObject MessageBoxPopupObjectInstance = NGUITools.AddChild(GameAppManagerInstance.PopupBase, GameAppManagerInstance.GetPopupPrefab((int)PopupPrefabIndex.PPI_MESSAGE));
				
				MessageBoxPopupObjectInstance.GetComponent<MessageBoxPopupScript>().MessageTitleLabel.text="ooopppsss";
				MessageBoxPopupObjectInstance.GetComponent<MessageBoxPopupScript>().MessageContent.text =" Not enough coins to unlock plane "; 
				
			}
			
		}
		// Reached on every path, bought or not, so any message popup opened above stays after this
		// one closes.
		Destroy(this.gameObject);
	}
}
