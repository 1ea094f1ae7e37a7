/*
 * Keeps three lists, for placed world items, world item states and level entries, each saved to
 * its own JSON file. Each list has add and remove methods that change the list and save at once,
 * plus load, save and clear methods in two forms. The install form uses the bundled Resources
 * asset and the Game/Resources folder; the app-storage form uses the persistent data path. Plain
 * Add and Remove save to app storage, while the Install ones save to the install file. Initialize
 * must run before any save or app-storage load, since those use the FileHelper it creates.
 */
using System.Collections.Generic;
using UnityEngine;
using JsonFx.Json;

public class GameWorldManagerScript : MonoBehaviour {
    /// <summary>
    /// Null until Initialize; install loads do not need it because they parse with JsonReader.
    /// </summary>
    FileHelperScript FileHelper;

    /// <summary>
    /// Each list is replaced wholesale on load, so references taken to an earlier list no longer
    /// see later changes.
    /// </summary>
    public List<GameWorldItemDataScript> GameWorldItemList = new List<GameWorldItemDataScript>();
    /// <summary>
    /// Each name is used without an extension for Resources.Load and with ".json" appended for file
    /// paths.
    /// </summary>
    public string GameWorldDataFileName = string.Empty;
    public List<GameWorldItemStateDataScript> GameWorldItemStateList = new List<GameWorldItemStateDataScript>();
    public string GameWorldStateDataFileName = string.Empty;
    public List<GameLevelItemDataScript> GameLevelItemList = new List<GameLevelItemDataScript>();
    public string GameLevelDataFileName = string.Empty;

    // initialize manager -----------------------------------
    public void Initialize() {
        FileHelper = new FileHelperScript();
    }

    // implement world data function -------------------------------------
    public void AddInstallGameWorldItem(GameWorldItemDataScript gameWorldItemData) {
        // Every add or remove rewrites the whole file at once, so a batch of n changes writes the
        // file n times.
        GameWorldItemList.Add(gameWorldItemData);

        SaveInstallGameWorldData();
    }

    public void RemoveInstallGameWorldItem(GameWorldItemDataScript gameWorldItemData) {
        // Remove drops the first item that is the same object, since the item classes do not
        // override Equals. When nothing matches, the list is unchanged but is still saved.
        GameWorldItemList.Remove(gameWorldItemData);

        SaveInstallGameWorldData();
    }

    public void AddGameWorldItem(GameWorldItemDataScript gameWorldItemData) {
        // Unlike AddInstallGameWorldItem, this writes the persistent copy and leaves the install
        // file untouched.
        GameWorldItemList.Add(gameWorldItemData);

        SaveAppStorageGameWorldData();
    }

    public void RemoveGameWorldItem(GameWorldItemDataScript gameWorldItemData) {
        GameWorldItemList.Remove(gameWorldItemData);

        SaveAppStorageGameWorldData();
    }

    public void LoadInstallGameWorldData() {
        // A missing asset makes Resources.Load return null, and reading .text then throws before
        // the list is replaced.
        TextAsset _gameWorldDataFile = Resources.Load<TextAsset>(GameWorldDataFileName);
        // The parsed array is copied into a List so that later Add and Remove calls can resize it;
        // whatever was held before is discarded.
        GameWorldItemList = new List<GameWorldItemDataScript>(JsonReader.Deserialize<GameWorldItemDataScript[]>(_gameWorldDataFile.text));

        for (int i = 0; i < GameWorldItemList.Count; i++) {
            GameWorldItemList[i].PrintGameWorldItemData();
        }
    }

    public void SaveInstallGameWorldData() {
        // Written under Application.dataPath in Game/Resources, matching the Resources.Load name
        // the install loader uses.
        string _fileFullPathName = Application.dataPath + "/Game/Resources/" + GameWorldDataFileName + ".json";
        Debug.Log(_fileFullPathName);

        // This logging loop runs before the write and produces nothing for world items, whose
        // print method returns an empty string.
        for (int i = 0; i < GameWorldItemList.Count; i++) {
            GameWorldItemList[i].PrintGameWorldItemData();
        }

        FileHelper.WriteJsonFile(_fileFullPathName, GameWorldItemList);
    }

    /// <summary>
    /// Clearing saves straight away, so the install file is left holding an empty list.
    /// </summary>
    public void ClearInstallGameWorldData() {
        GameWorldItemList.Clear();

        SaveInstallGameWorldData();
    }

    public void LoadAppStorageGameWorldData() {
        string _fileFullPathName = Application.persistentDataPath + "/" + GameWorldDataFileName + ".json";
        Debug.Log(_fileFullPathName);

        // The helper's returned list replaces the current one outright, with no merge with items
        // added before the load.
        GameWorldItemList = FileHelper.ReadJsonFile<GameWorldItemDataScript>(_fileFullPathName);

        for (int i = 0; i < GameWorldItemList.Count; i++) {
            GameWorldItemList[i].PrintGameWorldItemData();
        }
    }

    public void SaveAppStorageGameWorldData() {
        string _fileFullPathName = Application.persistentDataPath + "/" + GameWorldDataFileName + ".json";
        Debug.Log(_fileFullPathName);

        for (int i = 0; i < GameWorldItemList.Count; i++) {
            GameWorldItemList[i].PrintGameWorldItemData();
        }

        FileHelper.WriteJsonFile(_fileFullPathName, GameWorldItemList);
    }

    /// <summary>
    /// Empties both the held list and the persistent file in one call.
    /// </summary>
    public void ClearAppStorageGameWorldData() {
        GameWorldItemList.Clear();

        SaveAppStorageGameWorldData();
    }

    // implement world state data function -------------------------------------
    public void AddInstallGameWorldItemState(GameWorldItemStateDataScript gameWorldItemStateData) {
        // State entries follow the same add-then-save pattern as world items, with the install
        // variants writing the install state file.
        GameWorldItemStateList.Add(gameWorldItemStateData);

        SaveInstallGameWorldStateData();
    }

    public void RemoveInstallGameWorldItemState(GameWorldItemStateDataScript gameWorldItemStateData) {
        GameWorldItemStateList.Remove(gameWorldItemStateData);

        SaveInstallGameWorldStateData();
    }

    public void AddGameWorldItemState(GameWorldItemStateDataScript gameWorldItemStateData) {
        GameWorldItemStateList.Add(gameWorldItemStateData);

        SaveAppStorageGameWorldStateData();
    }

    public void RemoveGameWorldItemState(GameWorldItemStateDataScript gameWorldItemStateData) {
        // Matching is by object identity, so an entry read from a file is removed only when that
        // same instance is passed.
        GameWorldItemStateList.Remove(gameWorldItemStateData);

        SaveAppStorageGameWorldStateData();
    }

    public void LoadInstallGameWorldStateData() {
        TextAsset _gameWorldStateDataFile = Resources.Load<TextAsset>(GameWorldStateDataFileName);
        GameWorldItemStateList = new List<GameWorldItemStateDataScript>(JsonReader.Deserialize<GameWorldItemStateDataScript[]>(_gameWorldStateDataFile.text));

        for (int i = 0; i < GameWorldItemStateList.Count; i++) {
            GameWorldItemStateList[i].PrintGameWorldItemStateData();
        }
    }

    public void SaveInstallGameWorldStateData() {
        string _fileFullPathName = Application.dataPath + "/Game/Resources/" + GameWorldStateDataFileName + ".json";
        Debug.Log(_fileFullPathName);

        for (int i = 0; i < GameWorldItemStateList.Count; i++) {
            GameWorldItemStateList[i].PrintGameWorldItemStateData();
        }

        FileHelper.WriteJsonFile(_fileFullPathName, GameWorldItemStateList);
    }

    public void ClearInstallGameWorldStateData() {
        GameWorldItemStateList.Clear();

        SaveInstallGameWorldStateData();
    }

    public void LoadAppStorageGameWorldStateData() {
        string _fileFullPathName = Application.persistentDataPath + "/" + GameWorldStateDataFileName + ".json";
        Debug.Log(_fileFullPathName);

        GameWorldItemStateList = FileHelper.ReadJsonFile<GameWorldItemStateDataScript>(_fileFullPathName);

        for (int i = 0; i < GameWorldItemStateList.Count; i++) {
            GameWorldItemStateList[i].PrintGameWorldItemStateData();
        }
    }

    public void SaveAppStorageGameWorldStateData() {
        string _fileFullPathName = Application.persistentDataPath + "/" + GameWorldStateDataFileName + ".json";
        Debug.Log(_fileFullPathName);

        for (int i = 0; i < GameWorldItemStateList.Count; i++) {
            GameWorldItemStateList[i].PrintGameWorldItemStateData();
        }

        FileHelper.WriteJsonFile(_fileFullPathName, GameWorldItemStateList);
    }

    public void ClearAppStorageGameWorldStateData() {
        GameWorldItemStateList.Clear();

        SaveAppStorageGameWorldStateData();
    }

    // implement level data function -------------------------------------
    public void AddInstallGameLevelItem(GameLevelItemDataScript gameLevelItemData) {
        // Level entries use the same add-then-save pattern. Unlike the other two data types, their
        // print method logs each level and experience pair during every load and save.
        GameLevelItemList.Add(gameLevelItemData);

        SaveInstallGameLevelData();
    }

    public void RemoveInstallGameLevelItem(GameLevelItemDataScript gameLevelItemData) {
        GameLevelItemList.Remove(gameLevelItemData);

        SaveInstallGameLevelData();
    }

    public void AddGameLevelItem(GameLevelItemDataScript gameLevelItemData) {
        GameLevelItemList.Add(gameLevelItemData);

        SaveAppStorageGameLevelData();
    }

    public void RemoveGameLevelItem(GameLevelItemDataScript gameLevelItemData) {
        GameLevelItemList.Remove(gameLevelItemData);

        SaveAppStorageGameLevelData();
    }

    public void LoadInstallGameLevelData() {
        TextAsset _gameLevelDataFile = Resources.Load<TextAsset>(GameLevelDataFileName);
        // For example, an asset with ten level entries gives a ten-item list, and each entry is
        // logged as two lines.
        GameLevelItemList = new List<GameLevelItemDataScript>(JsonReader.Deserialize<GameLevelItemDataScript[]>(_gameLevelDataFile.text));

        for (int i = 0; i < GameLevelItemList.Count; i++) {
            GameLevelItemList[i].PrintGameLevelItemData();
        }
    }

    public void SaveInstallGameLevelData() {
        string _fileFullPathName = Application.dataPath + "/Game/Resources/" + GameLevelDataFileName + ".json";
        Debug.Log(_fileFullPathName);

        for (int i = 0; i < GameLevelItemList.Count; i++) {
            GameLevelItemList[i].PrintGameLevelItemData();
        }

        FileHelper.WriteJsonFile(_fileFullPathName, GameLevelItemList);
    }

    public void ClearInstallGameLevelData() {
        GameLevelItemList.Clear();

        SaveInstallGameLevelData();
    }

    public void LoadAppStorageGameLevelData() {
        string _fileFullPathName = Application.persistentDataPath + "/" + GameLevelDataFileName + ".json";
        Debug.Log(_fileFullPathName);

        GameLevelItemList = FileHelper.ReadJsonFile<GameLevelItemDataScript>(_fileFullPathName);

        for (int i = 0; i < GameLevelItemList.Count; i++) {
            GameLevelItemList[i].PrintGameLevelItemData();
        }
    }

    public void SaveAppStorageGameLevelData() {
        string _fileFullPathName = Application.persistentDataPath + "/" + GameLevelDataFileName + ".json";
        Debug.Log(_fileFullPathName);

        for (int i = 0; i < GameLevelItemList.Count; i++) {
            GameLevelItemList[i].PrintGameLevelItemData();
        }

        FileHelper.WriteJsonFile(_fileFullPathName, GameLevelItemList);
    }

    /// <summary>
    /// Clears the levels in memory and in the persistent file; the install level file keeps its
    /// contents.
    /// </summary>
    public void ClearAppStorageGameLevelData() {
        GameLevelItemList.Clear();

        SaveAppStorageGameLevelData();
    }
} // end of class GameWorldManagerScript
