/*
 * Holds the player's coins, diamonds, level and experience, all zero after the parameterless
 * constructor used for deserialization.
 */
using UnityEngine;

public class PlayerStatisticsScript {
    public int Coins;
    public int Diamonds;
    public int Level;
    public float Experience;

    // default constructor for JSON
    public PlayerStatisticsScript() {
        Coins = 0;
        Diamonds = 0;
        Level = 0;
        Experience = 0;
    }

    // constructor
    public PlayerStatisticsScript(int coins, int diamonds, int level, float experience) {
        Coins = coins;
        Diamonds = diamonds;
        Level = level;
        Experience = experience;
    }

    // print player stats data
    public string PrintPlayerStatisticsData() {
        // Builds one labelled line per field in a fixed order, then logs and returns the text. For
        // example, 40 coins and 5 diamonds give "Coins : 40" and "Diamonds : 5" as the first two
        // lines.
        string _resultString = string.Empty;
        _resultString += "Coins : " + Coins.ToString() + "\n";
        _resultString += "Diamonds : " + Diamonds.ToString() + "\n";
        _resultString += "Level : " + Level.ToString() + "\n";
        _resultString += "Experience : " + Experience.ToString() + "\n";

        Debug.Log(_resultString);

        return _resultString;
    }
} // end of class PlayerStatisticsScript
