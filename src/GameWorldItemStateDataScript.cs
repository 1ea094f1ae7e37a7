using System.Collections.Generic;

/// <summary>
/// Parallel lists: entry i of ItemNameList pairs with entry i of ItemCurrentTimeValueList, so both
/// must stay the same length.
/// </summary>
public class GameWorldItemStateDataScript {
    public int ItemCount;
    public List<string> ItemNameList = new List<string>();
    public List<int> ItemCurrentTimeValueList = new List<int>();

    // default constructor for JSON
    public GameWorldItemStateDataScript() {
    }

    // constructor
    public GameWorldItemStateDataScript(int itemCount, List<string> itemNameList, List<int> itemCurrentTimeValueList) {
        ItemCount = itemCount;
        ItemNameList = itemNameList;
        ItemCurrentTimeValueList = itemCurrentTimeValueList;
    }

    // print game world item state data
    public string PrintGameWorldItemStateData() {
        return string.Empty;
    }
} // end of class GameWorldItemStateDataScript
