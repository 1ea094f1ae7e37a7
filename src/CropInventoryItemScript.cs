using UnityEngine;

public class CropInventoryItemScript : MonoBehaviour 
{
	// Class member declarations
	public CropInventoryItemDataScript CropInventoryItemData;
	
	[HideInInspector] public bool Disabled;
	
	public UILabel ItemNameLabel;
	public UILabel ItemCostLabel;
	public UISprite ItemImageSprite;
	public UISprite ItemImageDDIcon;
	public GameObject ItemImageDDIconObject;
	
	/// <summary>
	/// Assign values for the current crop item based on the crop inventory item data; the drag icon
	/// shows the same picture as the shop item.
	/// </summary>
	public void AssignValues(CropInventoryItemDataScript cropInventoryItemData)
	{
		CropInventoryItemData = cropInventoryItemData;
		
		if (CropInventoryItemData != null)
		{
			ItemNameLabel.text = CropInventoryItemData.ItemName;
			ItemCostLabel.text = CropInventoryItemData.ItemCost;
			
			ItemImageSprite.spriteName = CropInventoryItemData.ItemIcon.SpriteName;
			ItemImageSprite.SetDimensions(CropInventoryItemData.ItemIcon.SpriteWidth, CropInventoryItemData.ItemIcon.SpriteHeight);
			ItemImageDDIcon.spriteName = CropInventoryItemData.ItemIcon.SpriteName;
		}
	}
}
