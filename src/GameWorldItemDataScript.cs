/*
 * Describes one placed world item for saving: its indices, name, state, position, direction, and
 * popup upgrade and state values. The full constructor flattens the Vector3 position into a
 * three-element float list in x, y, z order. The parameterless constructor leaves that list empty
 * and the direction at 1 for the deserializer to fill.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameWorldItemDataScript {
    public int ItemIndex;
    public string ItemName = string.Empty;
    public int InventoryItemIndex;
    public int PopupItemIndex;
    public GameWorldItemStateScript CurrentState;
    public List<float> CurrentPosition = new List<float>();
    public int CurrentDirection = 1;
    public int CurrentPopupUpgradeLevel;
    public int CurrentPopupStateIndex;

    // default constructor for JSON
    public GameWorldItemDataScript() {
    }

    // constructor
    public GameWorldItemDataScript(int itemIndex, string itemName, int inventoryItemIndex, int popupItemIndex, GameWorldItemStateScript currentState, Vector3 currentPosition, int currentDirection, int currentPopupUpgradeLevel, int currentPopupStateIndex) {
        ItemIndex = itemIndex;
        ItemName = itemName;
        InventoryItemIndex = inventoryItemIndex;
        PopupItemIndex = popupItemIndex;
        CurrentState = currentState;
        CurrentPosition.Add(currentPosition.x);
        CurrentPosition.Add(currentPosition.y);
        CurrentPosition.Add(currentPosition.z);
        CurrentDirection = currentDirection;
        CurrentPopupUpgradeLevel = currentPopupUpgradeLevel;
        CurrentPopupStateIndex = currentPopupStateIndex;
    }

    // print game world item data
    public string PrintGameWorldItemData() {
        // Returns an empty string and logs nothing, so the world manager's print loops over these
        // items produce no output.
        return string.Empty;
    }

} // end of class GameWorldItemDataScript
