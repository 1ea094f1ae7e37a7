/*
 * One inventory entry with a name, an amount and an icon sprite. The parameterless constructor is
 * used for deserialization and leaves the name empty and the amount at 0.
 */
using UnityEngine;

public class PlayerInventoryItemScript {
    public string ItemName = string.Empty;
    public int ItemAmount;
    public SpriteItemDataScript ItemIcon;

    // default constructor for JSON
    public PlayerInventoryItemScript() {
    }

    // constructor
    public PlayerInventoryItemScript(string itemName, int itemAmount, SpriteItemDataScript itemIcon) {
        ItemName = itemName;
        ItemAmount = itemAmount;
        ItemIcon = itemIcon;
    }

    // print player inventory data
    public string PrintPlayerInventoryData() {
        // Only the name and the amount are printed, one per line; the icon is left out.
        string _resultString = string.Empty;

        _resultString += ItemName + "\n";
        _resultString += ItemAmount.ToString() + "\n";

        Debug.Log(_resultString);

        return _resultString;
    }
} // end of class PlayerInventoryItemScript
