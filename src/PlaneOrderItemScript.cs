/*
 * Holds one requested item's amount and name; AssignValues writes them into the amount label and
 * the speech cloud's "Label" child.
 */
using UnityEngine;

public class PlaneOrderItemScript : MonoBehaviour 
{
	//Class member declaration
	public int ItemAmount;
	
	public string ItemIconName = string.Empty;
	public string ItemName = string.Empty;
	
	public UISprite ItemIcon;
	public UILabel ItemAmountLabel;
	public GameObject SpeechCloudObject;
	
	public void AssignValues()
	{
		ItemAmountLabel.text = ItemAmount.ToString();
		SpeechCloudObject.transform.Find("Label").GetComponent<UILabel>().text = ItemName;
	}
}
