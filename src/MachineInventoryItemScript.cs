/*
 * Fills one machine entry in an inventory list: AssignValues keeps the given data and, when it is
 * not null, writes its name, cost and icon into the label and sprite widgets.
 */
using UnityEngine;

public class MachineInventoryItemScript : MonoBehaviour 
{
	// Class member declarations
	public MachineInventoryItemDataScript MachineInventoryItemData;
	
	public UILabel ItemNameLabel;
	public UILabel ItemCostLabel;
	public UISprite ItemImageSprite;
	
	/// <summary>
	/// Assign values for the current machine item based on the machine inventory item data
	/// </summary>
	public void AssignValues(MachineInventoryItemDataScript machineInventoryItemData)
	{
		MachineInventoryItemData = machineInventoryItemData;
		
		if (MachineInventoryItemData != null)
		{
			ItemNameLabel.text = MachineInventoryItemData.ItemName;
			ItemCostLabel.text = MachineInventoryItemData.ItemCost.ToString();
			
			// The icon is taken from the third entry of MachineStateList, so that list needs at
			// least three entries, and is shown at a fifth of its size with integer division, for
			// example 200 by 150 becomes 40 by 30.
			ItemImageSprite.atlas = GameAppManagerScript.Instance.GetAtlas(MachineInventoryItemData.MachineStateList[2].StateSprite.SpriteAtlasIndex);
			ItemImageSprite.spriteName = MachineInventoryItemData.MachineStateList[2].StateSprite.SpriteName;
			ItemImageSprite.SetDimensions
			(
				MachineInventoryItemData.MachineStateList[2].StateSprite.SpriteWidth/5, 
				MachineInventoryItemData.MachineStateList[2].StateSprite.SpriteHeight/5
			);
		}
	}
}
