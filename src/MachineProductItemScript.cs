using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One product row of the machine popup: its name, icon, the required item labels, and the place
/// button and description cloud shown while it is selected.
/// </summary>
public class MachineProductItemScript : MonoBehaviour 
{
	// Class member declaration
	public UILabel MachineNameLabel;
	public UISprite ItemIcon;
	public List<UILabel> ItemNameLabel = new List<UILabel>();
	public GameObject PlaceButton;
	public GameObject DescCloud;
}
