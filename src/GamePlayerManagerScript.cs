/*
 * Holds the player's statistics and inventory and moves them between memory and two JSON
 * locations. "Install" methods read the bundled Resources text asset and write into the
 * Game/Resources folder under Application.dataPath, while "AppStorage" methods read and write
 * under the persistent data path. Initialize must run before any save or app-storage load, because
 * those calls go through the FileHelper it creates; install loads parse with JsonReader directly.
 * Every load replaces the held object or list outright and logs the result.
 */
using System.Collections.Generic;
using UnityEngine;
using JsonFx.Json;

public class GamePlayerManagerScript : MonoBehaviour {
    /// <summary>
    /// Created only in Initialize, so it is null until that call.
    /// </summary>
    FileHelperScript FileHelper;

    public PlayerStatisticsScript PlayerStats;
    public string PlayerStatsDataFileName = string.Empty;

    public List<PlayerInventoryItemScript> PlayerInventoryList = new List<PlayerInventoryItemScript>();
    public string PlayerInventoryDataFileName = string.Empty;

    // initialize manager -----------------------------------
    public void Initialize() {
        PlayerStats = new PlayerStatisticsScript();

        FileHelper = new FileHelperScript();
    }

    // implement player statistics data functions -------------------------------------
    public void LoadInstallPlayerStatsData() {
        // Resources.Load takes the name without the .json extension and returns null for a missing
        // asset, so the .text access that follows would then throw.
        TextAsset _playerStatsFile = Resources.Load<TextAsset>(PlayerStatsDataFileName);
        PlayerStats = JsonReader.Deserialize<PlayerStatisticsScript>(_playerStatsFile.text);

        // check if data loaded
        PlayerStats.PrintPlayerStatisticsData();
    }

    public void SaveInstallPlayerStatsData() {
        // Uses the same name as the install load, with the extension added because this is a plain
        // file path rather than a Resources lookup.
        string _fileFullPathName = Application.dataPath + "/Game/Resources/" + PlayerStatsDataFileName + ".json";
        Debug.Log(_fileFullPathName);

        PlayerStats.PrintPlayerStatisticsData();

        // Statistics are a single object and go through the SO variants of the helper, while the
        // inventory list uses WriteJsonFile and ReadJsonFile.
        FileHelper.WriteJsonFileSO(_fileFullPathName, PlayerStats);
    }

    public void LoadAppStoragePlayerStatsData() {
        string _fileFullPathName = Application.persistentDataPath + "/" + PlayerStatsDataFileName + ".json";
        Debug.Log(_fileFullPathName);

        PlayerStats = FileHelper.ReadJsonFileSO<PlayerStatisticsScript>(_fileFullPathName);
        PlayerStats.PrintPlayerStatisticsData();
    }

    public void SaveAppStoragePlayerStatsData() {
        string _fileFullPathName = Application.persistentDataPath + "/" + PlayerStatsDataFileName + ".json";
        Debug.Log(_fileFullPathName);

        PlayerStats.PrintPlayerStatisticsData();

        FileHelper.WriteJsonFileSO(_fileFullPathName, PlayerStats);
    }

    // implement player inventory data functions -------------------------------------
    public void LoadInstallPlayerInventoryData() {
        TextAsset _playerInventoryDataFile = Resources.Load<TextAsset>(PlayerInventoryDataFileName);
        // The parsed array is copied into a new List so it can grow later; any items held before
        // are dropped.
        PlayerInventoryList = new List<PlayerInventoryItemScript>(JsonReader.Deserialize<PlayerInventoryItemScript[]>(_playerInventoryDataFile.text));

        for (int i = 0; i < PlayerInventoryList.Count; i++) {
            PlayerInventoryList[i].PrintPlayerInventoryData();
        }
    }

    public void SaveInstallPlayerInventoryData() {
        string _fileFullPathName = Application.dataPath + "/Game/Resources/" + PlayerInventoryDataFileName + ".json";
        Debug.Log(_fileFullPathName);

        for (int i = 0; i < PlayerInventoryList.Count; i++) {
            PlayerInventoryList[i].PrintPlayerInventoryData();
        }

        FileHelper.WriteJsonFile(_fileFullPathName, PlayerInventoryList);
    }

    public void ClearInstallPlayerInventoryData() {
        // Clearing and then saving overwrites the install file with an empty list.
        PlayerInventoryList.Clear();

        SaveInstallPlayerInventoryData();
    }

    public void LoadAppStoragePlayerInventoryData() {
        string _fileFullPathName = Application.persistentDataPath + "/" + PlayerInventoryDataFileName + ".json";
        Debug.Log(_fileFullPathName);

        PlayerInventoryList = FileHelper.ReadJsonFile<PlayerInventoryItemScript>(_fileFullPathName);

        for (int i = 0; i < PlayerInventoryList.Count; i++) {
            PlayerInventoryList[i].PrintPlayerInventoryData();
        }
    }

    public void SaveAppStoragePlayerInventoryData() {
        string _fileFullPathName = Application.persistentDataPath + "/" + PlayerInventoryDataFileName + ".json";
        Debug.Log(_fileFullPathName);

        for (int i = 0; i < PlayerInventoryList.Count; i++) {
            PlayerInventoryList[i].PrintPlayerInventoryData();
        }

        FileHelper.WriteJsonFile(_fileFullPathName, PlayerInventoryList);
    }

} // end of class GamePlayerManagerScript
