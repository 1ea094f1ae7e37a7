/*
 * Pairs a level number with an experience value and can log and return both as two
 * newline-terminated lines, level first.
 */
using UnityEngine;

public class GameLevelItemDataScript {
    public int Level;
    public int Experience;

    // constructor
    public GameLevelItemDataScript(int level, int experience) {
        Level = level;
        Experience = experience;
    }

    // print game level item data
    public string PrintGameLevelItemData() {
        // For example, level 3 with 250 experience gives "3\n250\n".
        string _resultString = string.Empty;
        _resultString += Level.ToString() + "\n";
        _resultString += Experience.ToString() + "\n";

        Debug.Log(_resultString);

        return _resultString;
    }

} // end of class GameLevelItemDataScript
