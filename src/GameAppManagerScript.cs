/*
 * Sets up the farm game scene and keeps the player's progress in step with the world. Awake
 * publishes the static Instance, prepares the three managers, loads the install catalogue and then
 * the player's stats and inventory, and finally starts the purchase plugin. SetupHarvestFields
 * makes eight field objects from the world data and keeps them in a private list that
 * UpdateGameStats walks to unlock fields. UpdateGameStats raises the level at most once per call,
 * refreshes the HUD, unlocks machines, fields and crops for the level, and saves. The HUD label
 * references and GameWorldScrollView must be set before those two methods run, since both use them
 * directly.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;

/// <summary>
/// Start of the game scene: owns the managers, loads the catalogue and the player's data, holds the
/// state the scripts share, builds the harvest fields and keeps the HUD and the saved stats up to
/// date.
/// </summary>
public class GameAppManagerScript : MonoBehaviour {
    /// <summary>
    /// Other scripts read this from their own Awake, as BaseItemScript does; it points at whichever
    /// instance ran Awake last.
    /// </summary>
    public static GameAppManagerScript Instance;

    // managers ------------------------------------------
    public GameWorldManagerScript GameWorldManager;
    public GamePlayerManagerScript GamePlayerManager;
    public GameInventoryManagerScript GameInventoryManager;
    public GameSoundManagerScript GameSoundManager;
    public GamePluginsManagerScript GamePluginsManager;

    // scene references ----------------------------------
    public GameObject PopupBase;
    public GameObject DiamondSpeedUpButton;
    public List<GameObject> PopupPrefabList = new List<GameObject>();
    public List<UIAtlas> AtlasList = new List<UIAtlas>();
    public GameObject HarvestFieldPrefab;
    public GameObject HarvestLayer;

    // shared state --------------------------------------
    [HideInInspector] public bool IsWorldDragging;
    [HideInInspector] public bool IsMachineInDragMode;
    [HideInInspector] public bool IsCropInventoryTabOpen;
    [HideInInspector] public bool ToggleCropInventoryTab;
    [HideInInspector] public bool IsMachineInventoryTabOpen;
    [HideInInspector] public bool ToggleMachineInventoryTab;
    [HideInInspector] public float CurrentZoomValue = 1.0f;
    [HideInInspector] public UIScrollView GameWorldScrollView;
    [HideInInspector] public Camera GameWorldCameraRef;
    [HideInInspector] public List<GameObject> MachineTilesList = new List<GameObject>();
    [HideInInspector] public List<GameObject> CropInventoryItemListRef = new List<GameObject>();
    [HideInInspector] public List<GameObject> MachineInventoryItemListRef = new List<GameObject>();
    [HideInInspector] public CropInventoryItemScript CurrentSelectedCropItem;
    [HideInInspector] public int HarvestCount;
    [HideInInspector] public int HarvestRandomPick = -1;

    // HUD references, handed in by GameHUDScript ---------
    [HideInInspector] public UILabel CoinsLabelRef;
    [HideInInspector] public UILabel DiamondsLabelRef;
    [HideInInspector] public UILabel LevelLabelRef;
    [HideInInspector] public UILabel ExperienceLabelRef;
    [HideInInspector] public UISlider ExperienceSliderRef;

    /// <summary>
    /// Filled only by SetupHarvestFields; each call adds eight more entries, and UpdateGameStats
    /// checks every entry.
    /// </summary>
    List<HarvestFieldScript> HarvestFieldList = new List<HarvestFieldScript>();
    /// <summary>
    /// Starts at -1, so the first UpdateGameStats call restyles the crop shop for any real level.
    /// </summary>
    int ShownLevel = -1;

    /// <summary>
    /// Runs before every other script of the scene. World items are loaded by GameWorldScript.
    /// </summary>
    void Awake() {
        Instance = this;

        GameWorldManager.Initialize();
        GamePlayerManager.Initialize();
        GameInventoryManager.Initialize();

        GameWorldManager.LoadInstallGameLevelData();
        GameInventoryManager.LoadInstallHarvestFieldInventoryData();
        GameInventoryManager.LoadInstallCropInventoryData();
        GameInventoryManager.LoadInstallMachineInventoryData();
        GameInventoryManager.LoadInstallCustomerInventoryData();
        GameInventoryManager.LoadInstallCustomerOffersData();
        GameInventoryManager.LoadInstallPlaneOffersData();

        // The device copy holds the player's progress once it has been saved.
        if (File.Exists(Application.persistentDataPath + "/" + GamePlayerManager.PlayerStatsDataFileName + ".json")) {
            GamePlayerManager.LoadAppStoragePlayerStatsData();
        } else {
            GamePlayerManager.LoadInstallPlayerStatsData();
        }
        // Stats and inventory are checked separately, so one can come from the device copy while
        // the other still comes from the install data. With --save DIR the path is DIR/ followed
        // by the file name and ".json".
        if (File.Exists(Application.persistentDataPath + "/" + GamePlayerManager.PlayerInventoryDataFileName + ".json")) {
            GamePlayerManager.LoadAppStoragePlayerInventoryData();
        } else {
            GamePlayerManager.LoadInstallPlayerInventoryData();
        }

        GamePluginsManager.InitializeInAppPurchasePlugin();
    }

    public GameObject GetPopupPrefab(int popupPrefabIndex) {
        // An index outside the list throws ArgumentOutOfRangeException; there is no fallback
        // prefab.
        return PopupPrefabList[popupPrefabIndex];
    }

    /// <summary>
    /// Same rule as GetPopupPrefab: an unknown index throws instead of returning null.
    /// </summary>
    public UIAtlas GetAtlas(int atlasIndex) {
        return AtlasList[atlasIndex];
    }

    /// <summary>
    /// World items 7 to 14 are the harvest fields, between the machines and the plane.
    /// </summary>
    public void SetupHarvestFields() {
        // Covers indices 7 through 14, so GameWorldItemList needs at least 15 entries or the
        // indexer throws.
        for (int idx = 7; idx < 15; idx++) {
            GameWorldItemDataScript worldItem = GameWorldManager.GameWorldItemList[idx];
            GameObject fieldRef = NGUITools.AddChild(HarvestLayer, HarvestFieldPrefab);

            HarvestFieldScript fieldScriptRef = fieldRef.GetComponent<HarvestFieldScript>();
            fieldScriptRef.GameWorldItemIndex = worldItem.ItemIndex;
            fieldScriptRef.HarvestFieldInventoryIndex = worldItem.InventoryItemIndex;
            fieldScriptRef.TileStateList = GameInventoryManager.HarvestFieldInventoryItemList[worldItem.InventoryItemIndex].HarvestFieldStateList;
            // Lets a drag that starts on a field scroll the world. This needs GameWorldScrollView
            // set before the call.
            fieldRef.GetComponent<UIDragScrollView>().scrollView = GameWorldScrollView;
            // CurrentPosition must hold at least three values, read as x, y and z.
            fieldRef.transform.localPosition = new Vector3(worldItem.CurrentPosition[0], worldItem.CurrentPosition[1], worldItem.CurrentPosition[2]);
            // Applies the state index saved in the world data, so a field shows its saved stage
            // when the scene starts.
            fieldScriptRef.UpgradeTileState(worldItem.CurrentState.CurrentStateIndex);

            HarvestFieldList.Add(fieldScriptRef);
        }
    }

    /// <summary>
    /// Shows the stats on the HUD, raises the level when the experience reaches the level table's
    /// value, unlocks what the new level opens, and saves the stats and inventory to the device copy.
    /// </summary>
    public void UpdateGameStats() {
        PlayerStatisticsScript stats = GamePlayerManager.PlayerStats;
        // Find returns null when the table has no row for this level. The checks below treat that
        // as "no level-up" and a full slider.
        GameLevelItemDataScript levelItem = GameWorldManager.GameLevelItemList.Find(item => item.Level == stats.Level);

        // The level table caps the level, as the settings' level-up button does.
        if (levelItem != null && stats.Experience >= levelItem.Experience && stats.Level < GameWorldManager.GameLevelItemList.Count) {
            stats.Level++;
            stats.Experience -= levelItem.Experience;
            GameSoundManager.LevelUpSound.PlayOneShot(GameSoundManager.LevelUpSound.clip);
            levelItem = GameWorldManager.GameLevelItemList.Find(item => item.Level == stats.Level);
        }

        CoinsLabelRef.text = stats.Coins.ToString();
        DiamondsLabelRef.text = stats.Diamonds.ToString();
        LevelLabelRef.text = stats.Level.ToString();
        ExperienceLabelRef.text = stats.Experience.ToString();
        // Falls back to a full slider when no row exists or its experience is zero or below, which
        // also avoids dividing by zero.
        ExperienceSliderRef.value = levelItem != null && levelItem.Experience > 0 ? stats.Experience / levelItem.Experience : 1.0f;

        // Machines and fields whose unlock level is reached go from locked to unlocked.
        for (int i = 0; i < MachineTilesList.Count; i++) {
            MachineTileScript machineScriptRef = MachineTilesList[i].GetComponent<MachineTileScript>();
            GameWorldItemDataScript worldItem = GameWorldManager.GameWorldItemList[machineScriptRef.GameWorldItemIndex];
            // Only locked items are checked. An unlocked or later-stage machine keeps its state,
            // and a newly unlocked one is reset to stage 0.
            if (worldItem.CurrentState.StateType == GameWorldItemState.MS_LOCKED && GameInventoryManager.MachineInventoryItemList[machineScriptRef.MachineInventoryItemIndex].UnLockLevel <= stats.Level) {
                worldItem.CurrentState.StateType = GameWorldItemState.MS_UNLOCKED;
                machineScriptRef.UpgradeTileState(0);
            }
        }
        for (int i = 0; i < HarvestFieldList.Count; i++) {
            GameWorldItemDataScript worldItem = GameWorldManager.GameWorldItemList[HarvestFieldList[i].GameWorldItemIndex];
            if (worldItem.CurrentState.StateType == GameWorldItemState.MS_LOCKED && GameInventoryManager.HarvestFieldInventoryItemList[HarvestFieldList[i].HarvestFieldInventoryIndex].UnLockLevel <= stats.Level) {
                worldItem.CurrentState.StateType = GameWorldItemState.MS_UNLOCKED;
                HarvestFieldList[i].UpgradeTileState(0);
            }
        }

        // The crop shop follows the rule of GameHUDScript.LoadInventory for the new level.
        if (stats.Level != ShownLevel) {
            ShownLevel = stats.Level;
            for (int i = 0; i < CropInventoryItemListRef.Count; i++) {
                CropInventoryItemScript itemScriptRef = CropInventoryItemListRef[i].GetComponent<CropInventoryItemScript>();
                bool disabled = itemScriptRef.CropInventoryItemData.UnLockLevel > stats.Level;
                Color itemColor = disabled ? Color.gray : Color.white;
                itemScriptRef.Disabled = disabled;
                itemScriptRef.GetComponent<UISprite>().color = itemColor;
                itemScriptRef.ItemImageDDIcon.color = itemColor;
                itemScriptRef.ItemImageSprite.color = itemColor;
                itemScriptRef.ItemCostLabel.text = disabled ? "Level : " + itemScriptRef.CropInventoryItemData.UnLockLevel.ToString() : itemScriptRef.CropInventoryItemData.ItemCost;
                itemScriptRef.GetComponent<UIButtonColor>().enabled = !disabled;
                itemScriptRef.GetComponent<UIButtonScale>().enabled = !disabled;
                itemScriptRef.GetComponent<UIDragObject>().enabled = !disabled;
                itemScriptRef.GetComponent<BoxCollider>().enabled = !disabled;
            }
        }

        // Both saves run on every call, whether or not anything changed.
        GamePlayerManager.SaveAppStoragePlayerStatsData();
        GamePlayerManager.SaveAppStoragePlayerInventoryData();
    }

} // end of class GameAppManagerScript
