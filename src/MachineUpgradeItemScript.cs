using UnityEngine;

public class MachineUpgradeItemScript : BaseItemScript 
{
	// Class member declaration
	[HideInInspector] public int UpgradeItemAmountRequired;
	[HideInInspector] public int DiamondsRequired;
	public int StorageInventoryIndex;
	
	[HideInInspector] public bool IsConsumed;
	[HideInInspector] public bool IsAvailable;

	public UILabel UpgradeItemCostLabel;
	public UILabel DiamondsRequiredLabel;
	public GameObject ConsumeDiamondButton;
	
	/// <summary>
	/// Assigns values for the upgrade item, reference for the storage barn is items are available, and determines
	/// whether the upgrade is already done or about to be done, the user has the actual amount of items in the storage barn or not
	/// </summary>
	public void AssignValues()
	{
		// The label reads stock over requirement, e.g. 3 held of 5 needed shows "3/5".
		UpgradeItemCostLabel.text = 
			GameAppManagerInstance.GamePlayerManager.PlayerInventoryList[StorageInventoryIndex].ItemAmount.ToString() 
			+ "/" + UpgradeItemAmountRequired.ToString();
		DiamondsRequiredLabel.text = DiamondsRequired.ToString();
		
		// Holding exactly the required amount counts as available. IsConsumed is not touched here.
		if (GameAppManagerInstance.GamePlayerManager.
			PlayerInventoryList[StorageInventoryIndex].ItemAmount < UpgradeItemAmountRequired)
		{
			UpgradeItemCostLabel.color = Color.red;
			IsAvailable = false;
		}
		else
		{
			UpgradeItemCostLabel.color = Color.black;
			IsAvailable = true;
		}
	}
	
	/// <summary>
	/// User has decided to consume diamonds in order to fulfill the upgrade process. We will try to take the diamonds away from the user.
	/// If the user has enough diamonds, the upgrade item is consumed completely, and we can proceed to prompt the user with useful information.
	/// Otherwise, if the user does not have enough diamonds, an error message should be prompted to the user before continuing.
	/// 
	/// The function will determine whether or not the diamonds are consumed and allow the calling script to use the return value as a way to 
	/// determine if a sucessful diamond consumption has been made or not
	/// </summary>
	/// <returns>
	/// <c>bool</c>
	/// </returns>
	public bool ConsumeDiamonds()
	{
		// Having exactly DiamondsRequired is enough. On false nothing changes, and the caller
		// decides what to show.
		if (GameAppManagerInstance.GamePlayerManager.PlayerStats.Diamonds >= DiamondsRequired)
		{
			ConsumeDiamondButton.SetActive(false);
			// Only diamonds are taken; the stored goods in PlayerInventoryList stay as they are.
			GameAppManagerInstance.GamePlayerManager.PlayerStats.Diamonds -= DiamondsRequired;
			UpgradeItemCostLabel.color = Color.black;
			
			// This runs after the deduction so the shown totals include it.
			GameAppManagerInstance.UpdateGameStats();
			IsConsumed = true;
			IsAvailable = true;
			
			return true;
		}
		
		return false;
	}
}
