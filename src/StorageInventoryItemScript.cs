/*
 * Displays one storage item: AssignValues copies the icon's sprite name and size, the amount text
 * and the name into the widgets, while the press handlers show and hide the speech cloud.
 */
using UnityEngine;

public class StorageInventoryItemScript : MonoBehaviour 
{
	//Class member declaration
	public string ItemAmount = string.Empty;
	public string ItemName = string.Empty;
		
	public SpriteItemDataScript ItemIcon;
	
	public UISprite ItemSpriteIcon;
	public UILabel ItemAmountLabel;
	public UILabel ItemNameLabel;	
	public GameObject SpeechCloudObject;
	
	public void AssignValues()
	{
		ItemSpriteIcon.spriteName = ItemIcon.SpriteName;
		ItemSpriteIcon.SetDimensions(ItemIcon.SpriteWidth, ItemIcon.SpriteHeight);
		ItemAmountLabel.text = ItemAmount;
		ItemNameLabel.text = ItemName;
	}
	
	private void OnInventoryItemPressed(GameObject buttonObject)
	{
		SpeechCloudObject.SetActive(true);
	}
	
	private void OnInventoryItemReleased(GameObject buttonObject)
	{
		SpeechCloudObject.SetActive(false);
	}
}
