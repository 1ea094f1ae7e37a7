/*
 * Defines plain data records for a farming game's catalogs and a Unity component that keeps one
 * list per catalog and saves each list as JSON. The catalogs are sprites, harvest fields, crops,
 * machines (with upgrade levels, products and required items), customers, customer offers and
 * plane offers. Install loads read a TextAsset through Resources.Load, and Install saves write a
 * .json file under Application.dataPath/Game/Resources; AppStorage loads and saves use a .json
 * file under Application.persistentDataPath through FileHelperScript. Add, Remove and Clear change
 * the in-memory list and then rewrite the whole file at once. Initialize must run before any save
 * or AppStorage load, and every file-name field must be set first.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using JsonFx.Json;

/*-------------------------------------------------------------------------------------*/
public class SpriteItemDataScript
{
    /// <summary>
    /// One sprite taken from an atlas: its name, which atlas it comes from, its integer width and
    /// height, and an optional collider size. The catalog records below nest it for icons and state
    /// images.
    /// </summary>
    public string SpriteName = string.Empty;
    /// <summary>
    /// Stays 0 when the object is built with the name-first constructor.
    /// </summary>
    public int SpriteAtlasIndex;
    public int SpriteWidth;
    public int SpriteHeight;

    /// <summary>
    /// Only the six-argument constructor sets the two collider sizes; the other constructors leave
    /// both at 0.
    /// </summary>
    public float ColliderWidth;
    public float ColliderHeight;

    /// <summary>
    /// JsonReader builds instances through this constructor and then fills the public fields, so a
    /// field missing from the JSON keeps its default: an empty SpriteName and zeros elsewhere.
    /// </summary>
    public SpriteItemDataScript() { }
    /// <summary>
    /// SpriteAtlasIndex is not set here and stays 0 unless it is assigned later.
    /// </summary>
    public SpriteItemDataScript(string spriteName, int spriteWidth, int spriteHeight)
    {
        SpriteName = spriteName;
        SpriteWidth = spriteWidth;
        SpriteHeight = spriteHeight;
    }

    public SpriteItemDataScript(int spriteAtlasIndex, string spriteName, int spriteWidth, int spriteHeight)
    {
        SpriteAtlasIndex = spriteAtlasIndex;
        SpriteName = spriteName;
        SpriteWidth = spriteWidth;
        SpriteHeight = spriteHeight;
    }    
    public SpriteItemDataScript(int spriteAtlasIndex, string spriteName, int spriteWidth, int spriteHeight, 
        float colliderWidth, float colliderHeight)
    {
        SpriteAtlasIndex = spriteAtlasIndex;
        SpriteName = spriteName;
        SpriteWidth = spriteWidth;
        SpriteHeight = spriteHeight;
        ColliderWidth = colliderWidth;
        ColliderHeight = colliderHeight;
    }
}
/*-------------------------------------------------------------------------------------*/
public class HarvestFieldInventoryItemDataScript 
{
    /// <summary>
    /// Catalog entry for a harvest field: its name, its int cost, the level that unlocks it, its
    /// list of world-item states and a description string.
    /// </summary>
    public string ItemName = string.Empty;
    public int ItemCost;
    public int UnLockLevel;
    /// <summary>
    /// The constructor replaces this empty list with the caller's list object, so the caller and
    /// this entry share one list.
    /// </summary>
    public List<GameWorldItemStateScript> HarvestFieldStateList = new List<GameWorldItemStateScript>();
    public string DescriptionText = string.Empty;

    /// <summary>
    /// DescriptionText is not built on this path; it comes from the JSON, which holds it because
    /// saves write every public field, or it stays empty.
    /// </summary>
    public HarvestFieldInventoryItemDataScript() { }
    public HarvestFieldInventoryItemDataScript(string itemName, int itemCost, int unlockLevel,  List<GameWorldItemStateScript> harvestFieldStateList)
    {
        ItemName = itemName;
        ItemCost = itemCost;
        UnLockLevel = unlockLevel;
        // UnLockLevel must already be assigned because it is read here. For example, "Wheat Field"
        // with level 3 gives "Wheat Field unlocks\nat level 3". The text is not rebuilt if
        // ItemName or UnLockLevel changes later.
        DescriptionText = ItemName;
        DescriptionText += " unlocks\nat level " + UnLockLevel;
        HarvestFieldStateList = harvestFieldStateList;
    }
    public string PrintHarvestFieldInventoryItemData()
    {       
        return string.Empty;
    }
}
/*-------------------------------------------------------------------------------------*/
public class CropInventoryItemDataScript 
{
    /// <summary>
    /// Catalog entry for a crop: its name and cost, an icon sprite, one sprite per growth state,
    /// its growing time, its harvest yield and experience, and its unlock level.
    /// </summary>
    public string ItemName;
    /// <summary>
    /// The cost is a string here, while fields and machines use an int, so crop JSON carries the
    /// cost as text.
    /// </summary>
    public string ItemCost;
    /// <summary>
    /// The constructor replaces this list with the caller's list object, so a null argument leaves
    /// the field null.
    /// </summary>
    public List<SpriteItemDataScript> ItemStateList = new List<SpriteItemDataScript>();
    public SpriteItemDataScript ItemIcon;
    public int CultivationTime;
    public int HarvestAmount;
    public int HarvestExperience;
    public int UnLockLevel;
    public int PlayerInventoryItemReferenceIndex;


    public CropInventoryItemDataScript() { }
    public CropInventoryItemDataScript(string itemName, string itemCost, SpriteItemDataScript itemIcon, 
        List<SpriteItemDataScript> itemStateList, int cultivationTime, int harvestAmount, int harvestExperience, int unlockLevel, int playerInventoryItemReferenceIndex)
    {
        ItemName = itemName;
        ItemCost = itemCost;
        ItemIcon = itemIcon;
        ItemStateList = itemStateList;
        CultivationTime = cultivationTime;
        HarvestAmount = harvestAmount;
        HarvestExperience = harvestExperience;
        UnLockLevel = unlockLevel;
        PlayerInventoryItemReferenceIndex = playerInventoryItemReferenceIndex;
    }
    /// <summary>
    /// Joins the name, cost and cultivation time with a newline after each, logs the block with
    /// Debug.Log and returns it. For example, "Wheat", "10" and 120 give "Wheat\n10\n120\n".
    /// </summary>
    public string PrintCropInventoryItemData()
    {
        string returnString = string.Empty;
        returnString += ItemName + "\n";
        returnString += ItemCost + "\n";  
        returnString += CultivationTime + "\n";
        Debug.Log(returnString);
        return returnString;
    }
}
/*-------------------------------------------------------------------------------------*/
public class MachinePopupUpgradeLevelItemScript
{
    /// <summary>
    /// One row of a machine's upgrade table: the level, the number of slots it gives, the item
    /// amount it needs and its diamond cost. It is plain data with no logic.
    /// </summary>
    public int UpgradeLevel;
    public int SlotCount;
    public int UpgradeItemAmount;
    public int UpgradeDiamondCost;
    public MachinePopupUpgradeLevelItemScript() { }
    public MachinePopupUpgradeLevelItemScript(int upgradeLevel, int slotCount, int upgradeItemAmount, int upgradeDiamondCost)
    {
        UpgradeLevel = upgradeLevel;
        SlotCount = slotCount;
        UpgradeItemAmount = upgradeItemAmount;
        UpgradeDiamondCost = upgradeDiamondCost;
    }
}
/*-------------------------------------------------------------------------------------*/
public class MachineProductRequiredItemScript
{
    /// <summary>
    /// One ingredient a machine needs: the item name, how many, a storage barn index and a display
    /// label.
    /// </summary>
    public string ItemName = string.Empty;
    public int ItemAmount;
    public int StorageBarnIndex;
    public string Label = string.Empty;
    public MachineProductRequiredItemScript() { }
    public MachineProductRequiredItemScript(string itemName, int itemAmount, int storageBarnIndex)
    {
        ItemName = itemName;
        ItemAmount = itemAmount;
        // The label is built once, here. For example, amount 2 and name "Egg" give "2 Egg". Later
        // changes to ItemAmount or ItemName do not update it, and objects made by the
        // parameterless constructor get the label only from the JSON.
        Label = ItemAmount.ToString() + " " + ItemName;
        StorageBarnIndex = storageBarnIndex;
    }
}
/*-------------------------------------------------------------------------------------*/
public class MachineProductItemDataScript 
{
    /// <summary>
    /// One product a machine can make: its sprite, its name and a storage barn index, all stored as
    /// given.
    /// </summary>
    public SpriteItemDataScript ProductItemSprite;
    public string ProductName;
    public int ProductStorageBarnIndex;
    public MachineProductItemDataScript() { }
    public MachineProductItemDataScript(SpriteItemDataScript productItemSprite, string productName, int productStorageBarnIndex)
    {
        ProductItemSprite = productItemSprite;
        ProductName = productName;
        ProductStorageBarnIndex = productStorageBarnIndex;
    }
}
/*-------------------------------------------------------------------------------------*/
public class MachinePopupInventoryItemScript
{
    /// <summary>
    /// Bundles a machine's upgrade table, products, required items and timer value, so
    /// MachineInventoryItemDataScript can take them as one constructor argument.
    /// </summary>
    public int ManufactureTimerValue;
    public List<MachinePopupUpgradeLevelItemScript> UpgradeLevelList = new List<MachinePopupUpgradeLevelItemScript>();
    public List<MachineProductItemDataScript> ProductItemList = new List<MachineProductItemDataScript>();
    public List<MachineProductRequiredItemScript> ProductRequiredItemList = new List<MachineProductRequiredItemScript>();

    public MachinePopupInventoryItemScript() { }
    public MachinePopupInventoryItemScript(List<MachinePopupUpgradeLevelItemScript> upgradeLevelList,
        List<MachineProductItemDataScript> productItemList, List<MachineProductRequiredItemScript> productRequiredItemList, int manufactureTimerValue)
    {
        UpgradeLevelList = upgradeLevelList;
        ProductItemList = productItemList;
        ProductRequiredItemList = productRequiredItemList;
        ManufactureTimerValue = manufactureTimerValue;
    }
}
/*-------------------------------------------------------------------------------------*/
public class MachineInventoryItemDataScript
{
    /// <summary>
    /// Catalog entry for a machine. It copies the popup bundle's lists and timer into its own
    /// fields, so one saved JSON object carries all of a machine's data.
    /// </summary>
    public string ItemName = string.Empty;
    public int ItemCost;
    public int UnLockLevel;
    public List<GameWorldItemStateScript> MachineStateList = new List<GameWorldItemStateScript>();

    public List<MachinePopupUpgradeLevelItemScript> UpgradeLevelList = new List<MachinePopupUpgradeLevelItemScript>();
    public List<MachineProductItemDataScript> ProductItemList = new List<MachineProductItemDataScript>();
    public List<MachineProductRequiredItemScript> ProductRequiredItemList = new List<MachineProductRequiredItemScript>();
    public int ManufactureTimerValue;
    public string DescriptionText = string.Empty;
    public int PlayerInventoryItemReferenceIndex;

    public MachineInventoryItemDataScript() { }
    /// <summary>
    /// machinePopupInventoryItem must not be null, or the first read of its fields throws. Only the
    /// references to the three lists are copied, so this machine and the popup bundle share them,
    /// and a change through one is seen through the other.
    /// </summary>
    public MachineInventoryItemDataScript(string itemName, int itemCost, int unlockLevel, List<GameWorldItemStateScript> machineStateList,
         MachinePopupInventoryItemScript machinePopupInventoryItem, int playerInventoryItemReferenceIndex)
    {
        ItemName = itemName;
        ItemCost = itemCost;
        UnLockLevel = unlockLevel;
        MachineStateList = machineStateList;
        UpgradeLevelList = machinePopupInventoryItem.UpgradeLevelList;
        ProductItemList = machinePopupInventoryItem.ProductItemList;
        ManufactureTimerValue = machinePopupInventoryItem.ManufactureTimerValue;
        ProductRequiredItemList = machinePopupInventoryItem.ProductRequiredItemList;
        PlayerInventoryItemReferenceIndex = playerInventoryItemReferenceIndex;

        // For example, "Bakery" with unlock level 5 gives "Bakery\nRepair at level 5". Like the
        // harvest-field text, it is fixed at construction.
        DescriptionText = ItemName;
        DescriptionText += "\nRepair at level " + UnLockLevel;

    }
    /// <summary>
    /// Logs and returns only the name and cost, one per line, for example "Bakery\n150\n".
    /// </summary>
    public string PrintMachineInventoryItemData()
    {
        string returnString = string.Empty;
        returnString += ItemName + "\n";
        returnString += ItemCost + "\n";        
        Debug.Log(returnString);
        return returnString;
    }
}
/*-------------------------------------------------------------------------------------*/
public class CustomerInventoryItemDataScript
{
    /// <summary>
    /// Catalog entry for a customer: the atlas index, the name, a list of sprites, and separate
    /// idle and popup sprites.
    /// </summary>
    public int CustomerAtlasIndex;
    public string CustomerName = string.Empty;
    public List<SpriteItemDataScript> CustomerSpriteList = new List<SpriteItemDataScript>();
    public SpriteItemDataScript CustomerIdleSprite;
    public SpriteItemDataScript CustomerPopupSprite;
    public CustomerInventoryItemDataScript() { }
    public CustomerInventoryItemDataScript(int customerAtlasIndex, string customerName, List<SpriteItemDataScript> customerSpriteList, SpriteItemDataScript customerIdleSprite,
        SpriteItemDataScript customerPopupSprite)
    {
        CustomerAtlasIndex = customerAtlasIndex;
        CustomerName = customerName;
        CustomerSpriteList = customerSpriteList;
        CustomerIdleSprite = customerIdleSprite;
        CustomerPopupSprite = customerPopupSprite;
    }
    /// <summary>
    /// Writes the atlas index, the name, each list sprite, then the idle and popup sprites, one per
    /// line. SpriteItemDataScript has no ToString override, so each sprite prints as its type name
    /// and a null sprite prints as an empty line. The block is logged and returned.
    /// </summary>
    public string PrintCustomerInventoryItemData()
    {
        string returnString = string.Empty;
        returnString += CustomerAtlasIndex + "\n";
        returnString += CustomerName + "\n";
        for(int i=0; i< CustomerSpriteList.Count; i++)
        {
            returnString += CustomerSpriteList[i] + "\n";            
        }
        returnString += CustomerIdleSprite + "\n";
        returnString += CustomerPopupSprite + "\n";
        Debug.Log(returnString);
        return returnString;
    }
}
/*-------------------------------------------------------------------------------------*/
public class CustomerOffersDataScript
{
    /// <summary>
    /// One offer a customer can make: the level it belongs to, the item and amount, the price, the
    /// experience, an icon name as a plain string, a diamond field and a reference index.
    /// </summary>
    public int Level;
    public string ItemName = string.Empty;
    public int ItemAmount;
    public int Price;
    public int Experience;
    public string ItemIcon = string.Empty;
    /// <summary>
    /// This is an int, not a bool, and it is stored exactly as given.
    /// </summary>
    public int PayInDiamonds;
    public int PlayerInventoryItemReferenceIndex;
    /// <summary>
    /// Deserialization needs a parameterless constructor, as on the other catalog types.
    /// </summary>
    public CustomerOffersDataScript() { }
    public CustomerOffersDataScript(int level, string itemName, int itemAmount, int price, int experience, string itemIcon, int payInDiamonds, int playerInventoryItemReferenceIndex)
    {
        Level = level;
        ItemName = itemName;
        ItemAmount = itemAmount;
        Price = price;
        Experience = experience;
        ItemIcon = itemIcon;
        PayInDiamonds = payInDiamonds;
        PlayerInventoryItemReferenceIndex= playerInventoryItemReferenceIndex;
    }
    /// <summary>
    /// Logs and returns level, item, amount, price, experience and icon, one per line.
    /// PayInDiamonds and the reference index are left out. For example, 2, "Corn", 3, 40, 5, "corn"
    /// give "2\nCorn\n3\n40\n5\ncorn\n".
    /// </summary>
    public string PrintCustomerOffersData()
    {
        string returnString = string.Empty;
        returnString += Level + "\n";
        returnString += ItemName + "\n";        
        returnString += ItemAmount + "\n";
        returnString += Price + "\n";
        returnString += Experience + "\n";
        returnString += ItemIcon + "\n";
        Debug.Log(returnString);
        return returnString;
    }
}
/*-------------------------------------------------------------------------------------*/
public class PlaneOfferInfoDataScript
{
    /// <summary>
    /// One item line of a plane offer. It holds only an amount and a storage barn index and carries
    /// no item name.
    /// </summary>
    public int ItemAmount;
    public int StorageBarnIndex;
    public PlaneOfferInfoDataScript() { }
    public PlaneOfferInfoDataScript(int itemAmount, int storageBarnIndex)
    {
        ItemAmount = itemAmount;
        StorageBarnIndex = storageBarnIndex;
               
    }
}
/*-------------------------------------------------------------------------------------*/
public class PlaneOffersDataScript
{
    /// <summary>
    /// A plane offer for one level: a list of item lines plus a price and an experience reward for
    /// the whole offer.
    /// </summary>
    public int Level;   
    public List<PlaneOfferInfoDataScript> PlaneOffersInfoList = new List<PlaneOfferInfoDataScript>();
    public int Price;
    public int Experience;

    public PlaneOffersDataScript() { }
    public PlaneOffersDataScript(int level, List<PlaneOfferInfoDataScript> planeOffersInfoList, int price, int experience)
    {
        Level = level;
        PlaneOffersInfoList = planeOffersInfoList;       
        Price = price;
        Experience = experience;
    }
    public string PrintPlaneOffersData()
    {
        return string.Empty;
    }
}
/*-------------------------------------------------------------------------------------*/
public class GameInventoryManagerScript : MonoBehaviour 
{
    /// <summary>
    /// Stays null until Initialize runs. Every save and every AppStorage load calls through it, so
    /// calling them first throws NullReferenceException. Install loads do not use it.
    /// </summary>
    FileHelperScript FileHelper;

    /// <summary>
    /// Each catalog pairs a list with a file name given without an extension. Install loads pass
    /// the name to Resources.Load unchanged, while saves and AppStorage loads add ".json". For
    /// example, "HarvestFields" loads via Resources.Load("HarvestFields") and is saved to dataPath
    /// + "/Game/Resources/HarvestFields.json".
    /// </summary>
    public List<HarvestFieldInventoryItemDataScript> HarvestFieldInventoryItemList = new List<HarvestFieldInventoryItemDataScript>();
    public string          HarvestFieldDataFileName = string.Empty;  

    /// <summary>
    /// The Add and Remove calls for crops save only to the Install location. To update the
    /// persistentDataPath copy, call SaveAppStorageCropInventoryData yourself.
    /// </summary>
    public List<CropInventoryItemDataScript> CropInventoryItemList = new List<CropInventoryItemDataScript>();
    public string         CropInventoryDataFileName = string.Empty;
    
    public List<MachineInventoryItemDataScript> MachineInventoryItemList = new List<MachineInventoryItemDataScript>();
    public string         MachineInventoryDataFileName = string.Empty;

    /// <summary>
    /// As with crops, customer Add and Remove save only to the Install location.
    /// </summary>
    public List<CustomerInventoryItemDataScript> CustomerInventoryItemList = new List<CustomerInventoryItemDataScript>();
    public string        CustomerInventoryDataFileName = string.Empty;
    
    /// <summary>
    /// Customer offers and plane offers, like harvest fields and machines, have Add, Remove and
    /// Clear variants for both locations, all working on this same list.
    /// </summary>
    public List<CustomerOffersDataScript> CustomerOffersList = new List<CustomerOffersDataScript>();
    public string            CustomerOffersDataFileName = string.Empty;
    
    public List<PlaneOffersDataScript> PlaneOffersList = new List<PlaneOffersDataScript>();
    public string         PlaneOffersDataFileName = string.Empty;
       
    /*--------------------------------------------------------------------*/
    public void Initialize()
    {
        // Calling this again replaces the helper. Nothing else here creates it.
        FileHelper = new FileHelperScript();
    }
    /*--------------------------------------------------------------------*/
    /*------------------------------HARVESTFIELD--------------------------*/
    public void AddInstallHarvestFieldInventoryItemData(HarvestFieldInventoryItemDataScript harvestFieldInventoryItemData)
    {
        // Appends the item without checking for duplicates, then rewrites the whole Install file,
        // so each add costs one full write.
        HarvestFieldInventoryItemList.Add(harvestFieldInventoryItemData);
        SaveInstallHarvestFieldInventoryData();
    }
    public void RemoveInstallHarvestFieldInventoryItemData(HarvestFieldInventoryItemDataScript harvestFieldInventoryItemData)
    {
        // List.Remove uses default equality, and this type does not override Equals, so only the
        // same object instance is removed; a different object with equal fields stays. The save
        // runs even when nothing was removed.
        HarvestFieldInventoryItemList.Remove(harvestFieldInventoryItemData);
        SaveInstallHarvestFieldInventoryData();
    }
    /// <summary>
    /// Uses the same list as the Install methods, so whatever was loaded last, from either
    /// location, is what gets written to persistentDataPath.
    /// </summary>
    public void AddAppStorageHarvestFieldInventoryItemData(HarvestFieldInventoryItemDataScript harvestFieldInventoryItemData)
    {
        HarvestFieldInventoryItemList.Add(harvestFieldInventoryItemData);
        SaveAppStorageHarvestFieldInventoryData();
    }
    public void RemoveAppStorageHarvestFieldInventoryItemData(HarvestFieldInventoryItemDataScript harvestFieldInventoryItemData)
    {
        HarvestFieldInventoryItemList.Remove(harvestFieldInventoryItemData);
        SaveAppStorageHarvestFieldInventoryData();
    }
    /*--------------------------------------------------------------------*/
    public void LoadInstallHarvestFieldInventoryData()
    {
        // Resources.Load takes a path relative to a Resources folder, without the extension. If
        // the asset is missing it returns null, and reading .text on the next line then throws.
        TextAsset harvestFieldDataJsonText = (TextAsset)Resources.Load(HarvestFieldDataFileName, typeof(TextAsset));
        
        // JsonReader deserializes an array, which is wrapped in a new List that replaces the
        // field. Code still holding the old list keeps the old contents. Elements are built
        // through the parameterless constructor, so derived text fields come only from the JSON.
        HarvestFieldInventoryItemList = new List<HarvestFieldInventoryItemDataScript>(JsonReader.Deserialize<HarvestFieldInventoryItemDataScript[]>(
            harvestFieldDataJsonText.text));        
        for (int i = 0; i < HarvestFieldInventoryItemList.Count; i++)
        {
            HarvestFieldInventoryItemList[i].PrintHarvestFieldInventoryItemData();
        }
    }
    public void SaveInstallHarvestFieldInventoryData()
    {
        // In the editor, Application.dataPath is the project's Assets folder, so this writes the
        // asset that LoadInstallHarvestFieldInventoryData reads if HarvestFieldDataFileName names
        // it under Assets/Game/Resources.
        String filePath = Application.dataPath + "/Game/Resources/" + HarvestFieldDataFileName + ".json";
        Debug.Log(filePath);        
        for (int i = 0; i < HarvestFieldInventoryItemList.Count; i++)
        {
            HarvestFieldInventoryItemList[i].PrintHarvestFieldInventoryItemData();
        }
        // The whole list, with every public field of every element, is written in one call.
        FileHelper.WriteJsonFile<HarvestFieldInventoryItemDataScript>(filePath, HarvestFieldInventoryItemList);
    }
    public void ClearInstallHarvestFieldInventoryData()
    {
        // Empties the list in place, so other holders of this list object see it cleared, then
        // writes the empty list to the Install file.
        HarvestFieldInventoryItemList.Clear();
        SaveInstallHarvestFieldInventoryData();
    }
    /*--------------------------------------------------------------------*/
    public void LoadAppStorageHarvestFieldInventoryData()
    {
        // persistentDataPath is a per-user writable folder, and the file sits directly in it with
        // no Game/Resources subfolder.
        String filePath = Application.persistentDataPath + "/" + HarvestFieldDataFileName + ".json";
        Debug.Log(filePath);        
        // Replaces the field with whatever list ReadJsonFile returns, so the list object changes
        // as it does on an Install load.
        HarvestFieldInventoryItemList = FileHelper.ReadJsonFile<HarvestFieldInventoryItemDataScript>(filePath);
        for (int i = 0; i < HarvestFieldInventoryItemList.Count; i++)
        {
            HarvestFieldInventoryItemList[i].PrintHarvestFieldInventoryItemData();
        }
    }
    public void SaveAppStorageHarvestFieldInventoryData()
    {
        // Uses the same path as LoadAppStorageHarvestFieldInventoryData, so a save followed by
        // that load returns this data.
        String filePath = Application.persistentDataPath + "/" + HarvestFieldDataFileName + ".json";
        Debug.Log(filePath);
        for (int i = 0; i < HarvestFieldInventoryItemList.Count; i++)
        {
            HarvestFieldInventoryItemList[i].PrintHarvestFieldInventoryItemData();
        }
        FileHelper.WriteJsonFile<HarvestFieldInventoryItemDataScript>(filePath, HarvestFieldInventoryItemList);
    }
    public void ClearAppStorageHarvestFieldInventoryData()
    {
        // Clears the shared list, then writes it to persistentDataPath. The Install file is left
        // unchanged.
        HarvestFieldInventoryItemList.Clear();
        SaveAppStorageHarvestFieldInventoryData();
    }
    /*--------------------------------------------------------------------*/
    /*------------------------------CROP----------------------------------*/
    public void AddCropInventoryItemData(CropInventoryItemDataScript cropInventoryItemData)
    {
        // Saves only to the Install location. There is no AppStorage Add for crops.
        CropInventoryItemList.Add(cropInventoryItemData);
        SaveInstallCropInventoryData();
    }
    public void RemoveCropInventoryItemData(CropInventoryItemDataScript cropInventoryItemData)
    {
        // Removes only the same instance, as with harvest fields, and still rewrites the Install
        // file when nothing matched.
        CropInventoryItemList.Remove(cropInventoryItemData);
        SaveInstallCropInventoryData();
    }
    /*--------------------------------------------------------------------*/
    public void LoadInstallCropInventoryData()
    {
        // A missing asset makes Resources.Load return null, and reading .text then throws.
        TextAsset cropDataJsonText = (TextAsset)Resources.Load(CropInventoryDataFileName, typeof(TextAsset));
        // The list object is replaced, and each crop's nested icon and state sprites are rebuilt
        // from the JSON.
        CropInventoryItemList = new List<CropInventoryItemDataScript>(JsonReader.Deserialize<CropInventoryItemDataScript[]>(
            cropDataJsonText.text));       
        for (int i = 0; i < CropInventoryItemList.Count; i++)
        {
            CropInventoryItemList[i].PrintCropInventoryItemData();
        }
    }
    public void SaveInstallCropInventoryData()
    {
        // Writes into Assets/Game/Resources under the editor's project folder, the same place the
        // Install load reads from.
        String filePath = Application.dataPath + "/Game/Resources/" + CropInventoryDataFileName + ".json";
        Debug.Log(filePath);        
        for (int i = 0; i < CropInventoryItemList.Count; i++)
        {
            CropInventoryItemList[i].PrintCropInventoryItemData();
        }
        FileHelper.WriteJsonFile<CropInventoryItemDataScript>(filePath, CropInventoryItemList);
    }
    public void ClearInstallCropInventoryItemData()
    {
        // This Clear has no AppStorage twin; it empties the list and rewrites only the Install
        // file.
        CropInventoryItemList.Clear();
        SaveInstallCropInventoryData();
    }
    /*--------------------------------------------------------------------*/
    public void LoadAppStorageCropInventoryData()
    {
        String filePath = Application.persistentDataPath + "/" + CropInventoryDataFileName + ".json";
        Debug.Log(filePath);
        // The list is replaced by whatever ReadJsonFile returns, an empty list when the file is
        // missing.
        CropInventoryItemList = FileHelper.ReadJsonFile<CropInventoryItemDataScript>(filePath);
        for (int i = 0; i < CropInventoryItemList.Count; i++)
        {
            CropInventoryItemList[i].PrintCropInventoryItemData();
        }
    }
    public void SaveAppStorageCropInventoryData()
    {
        // Saves the whole crop list, nested sprites included, to persistentDataPath.
        String filePath = Application.persistentDataPath + "/" + CropInventoryDataFileName + ".json";
        Debug.Log(filePath);
        for (int i = 0; i < CropInventoryItemList.Count; i++)
        {
            CropInventoryItemList[i].PrintCropInventoryItemData();
        }
        FileHelper.WriteJsonFile<CropInventoryItemDataScript>(filePath, CropInventoryItemList);
    }
    /*--------------------------------------------------------------------*/
    /*------------------------------MACHINE-------------------------------*/
    public void AddInstallMachineInventoryItemData(MachineInventoryItemDataScript machineInventoryItemData)
    {
        // Appends without a duplicate check and rewrites the Install machine file.
        MachineInventoryItemList.Add(machineInventoryItemData);
        SaveInstallMachineInventoryData();
    }
    public void RemoveInstallMachineInventoryItemData(MachineInventoryItemDataScript machineInventoryItemData)
    {
        // Matches by object identity, so the argument must be an instance taken from
        // MachineInventoryItemList.
        MachineInventoryItemList.Remove(machineInventoryItemData);
        SaveInstallMachineInventoryData();
    }
    /// <summary>
    /// Works on the same list as the Install methods; only the file written differs.
    /// </summary>
    public void AddAppStorageMachineInventoryItemData(MachineInventoryItemDataScript machineInventoryItemData)
    {
        MachineInventoryItemList.Add(machineInventoryItemData);
        SaveAppStorageMachineInventoryData();
    }
    public void RemoveAppStorageMachineInventoryItemData(MachineInventoryItemDataScript machineInventoryItemData)
    {
        MachineInventoryItemList.Remove(machineInventoryItemData);
        SaveAppStorageMachineInventoryData();
    }
    /*--------------------------------------------------------------------*/
    public void LoadInstallMachineInventoryData()
    {
        // A missing asset makes Resources.Load return null, and the .text read below then throws.
        TextAsset machineDataJsonText = (TextAsset)Resources.Load(MachineInventoryDataFileName, typeof(TextAsset));
        // Each machine's nested upgrade, product and required-item lists are rebuilt from the
        // JSON. Label and DescriptionText are restored only if the JSON contains them.
        MachineInventoryItemList = new List<MachineInventoryItemDataScript>(JsonReader.Deserialize<MachineInventoryItemDataScript[]>(
            machineDataJsonText.text));
        for (int i = 0; i < MachineInventoryItemList.Count; i++)
        {
            MachineInventoryItemList[i].PrintMachineInventoryItemData();
        }
    }
    public void SaveInstallMachineInventoryData()
    {
        // Same folder layout as the other Install saves: Assets/Game/Resources/<name>.json in the
        // editor.
        String filePath = Application.dataPath + "/Game/Resources/" + MachineInventoryDataFileName + ".json";
        Debug.Log(filePath);        
        for (int i = 0; i < MachineInventoryItemList.Count; i++)
        {
            MachineInventoryItemList[i].PrintMachineInventoryItemData();
        }
        // Writes each machine with its nested upgrade, product and required-item lists inline.
        FileHelper.WriteJsonFile<MachineInventoryItemDataScript>(filePath, MachineInventoryItemList);
    }
    public void ClearInstallMachineInventoryData()
    {
        // Clears in place and writes the empty list to the Install file.
        MachineInventoryItemList.Clear();
        SaveInstallMachineInventoryData();
    }
    /*--------------------------------------------------------------------*/
    public void LoadAppStorageMachineInventoryData()
    {
        String filePath = Application.persistentDataPath + "/" + MachineInventoryDataFileName + ".json";
        Debug.Log(filePath);        
        // The list is replaced by whatever ReadJsonFile returns, an empty list when the file is
        // missing.
        MachineInventoryItemList = FileHelper.ReadJsonFile<MachineInventoryItemDataScript>(filePath);
        for (int i = 0; i < MachineInventoryItemList.Count; i++)
        {
            MachineInventoryItemList[i].PrintMachineInventoryItemData();
        }
    }
    public void SaveAppStorageMachineInventoryData()
    {
        // Writes the shared machine list to persistentDataPath, whichever location it was loaded
        // from.
        String filePath = Application.persistentDataPath + "/" + MachineInventoryDataFileName + ".json";
        Debug.Log(filePath);
        for (int i = 0; i < MachineInventoryItemList.Count; i++)
        {
            MachineInventoryItemList[i].PrintMachineInventoryItemData();
        }
        FileHelper.WriteJsonFile<MachineInventoryItemDataScript>(filePath, MachineInventoryItemList);
    }
    public void ClearAppStorageMachineInventoryData()
    {
        // Clears in place and writes the empty list to persistentDataPath only.
        MachineInventoryItemList.Clear();
        SaveAppStorageMachineInventoryData();
    }
    /*------------------------------CUSTOMER------------------------------*/
    /*--------------------------------------------------------------------*/
    public void AddCustomerInventoryItemData(CustomerInventoryItemDataScript customerInventoryItemData)
    {
        // Saves only to the Install location. There is no AppStorage Add for customers.
        CustomerInventoryItemList.Add(customerInventoryItemData);
        SaveInstallCustomerInventoryData();
    }
    public void RemoveCustomerInventoryItemData(CustomerInventoryItemDataScript customerInventoryItemData)
    {
        // Removes by identity and rewrites the Install file even when nothing matched.
        CustomerInventoryItemList.Remove(customerInventoryItemData);
        SaveInstallCustomerInventoryData();
    }
    /*--------------------------------------------------------------------*/
    public void LoadInstallCustomerInventoryData()
    {
        // A missing asset makes Resources.Load return null, and reading .text then throws.
        TextAsset customerDataJsonText = (TextAsset)Resources.Load(CustomerInventoryDataFileName, typeof(TextAsset));
        // Replaces the list object with customers rebuilt from the JSON, nested sprites included.
        CustomerInventoryItemList = new List<CustomerInventoryItemDataScript>(JsonReader.Deserialize<CustomerInventoryItemDataScript[]>(
            customerDataJsonText.text));
        for (int i = 0; i < CustomerInventoryItemList.Count; i++)
        {
            CustomerInventoryItemList[i].PrintCustomerInventoryItemData();
        }
    }
    public void SaveInstallCustomerInventoryData()
    {
        // Targets the same Resources asset that LoadInstallCustomerInventoryData reads when the
        // name points under Assets/Game/Resources.
        String filePath = Application.dataPath + "/Game/Resources/" + CustomerInventoryDataFileName + ".json";
        Debug.Log(filePath);        
        for (int i = 0; i < CustomerInventoryItemList.Count; i++)
        {
            CustomerInventoryItemList[i].PrintCustomerInventoryItemData();
        }
        // Before this write, the loop above has logged each customer block through
        // PrintCustomerInventoryItemData.
        FileHelper.WriteJsonFile<CustomerInventoryItemDataScript>(filePath, CustomerInventoryItemList);
    }
    public void ClearInstallCustomerInventoryData()
    {
        // This Clear has no AppStorage twin; it empties the list and rewrites only the Install
        // file.
        CustomerInventoryItemList.Clear();
        SaveInstallCustomerInventoryData();
    }
    /*--------------------------------------------------------------------*/
    public void LoadAppStorageCustomerInventoryData()
    {
        String filePath = Application.persistentDataPath + "/" + CustomerInventoryDataFileName + ".json";
        Debug.Log(filePath);        
        // The list is replaced by whatever ReadJsonFile returns, an empty list when the file is
        // missing.
        CustomerInventoryItemList = FileHelper.ReadJsonFile<CustomerInventoryItemDataScript>(filePath);
        for (int i = 0; i < CustomerInventoryItemList.Count; i++)
        {
            CustomerInventoryItemList[i].PrintCustomerInventoryItemData();
        }
    }
    public void SaveAppStorageCustomerInventoryData()
    {
        // Writes the customer list to persistentDataPath; nothing here calls this automatically.
        String filePath = Application.persistentDataPath + "/" + CustomerInventoryDataFileName + ".json";
        Debug.Log(filePath);
        for (int i = 0; i < CustomerInventoryItemList.Count; i++)
        {
            CustomerInventoryItemList[i].PrintCustomerInventoryItemData();
        }
        FileHelper.WriteJsonFile<CustomerInventoryItemDataScript>(filePath, CustomerInventoryItemList);
    }
    /*--------------------------------------------------------------------*/
    /*-----------------------------CUSTOMEROFFERS-------------------------*/
    public void AddInstallCustomerOffersItemData(CustomerOffersDataScript customerOffersData)
    {
        // Appends without a duplicate check and rewrites the Install offers file.
        CustomerOffersList.Add(customerOffersData);
        SaveInstallCustomerOffersData();
    }
    public void RemoveInstallCustomerOffersItemData(CustomerOffersDataScript customerOffersData)
    {
        // Removes by identity, so the argument must come from CustomerOffersList.
        CustomerOffersList.Remove(customerOffersData);
        SaveInstallCustomerOffersData();
    }
    public void AddAppStorageCustomerOffersItemData(CustomerOffersDataScript customerOffersData)
    {
        // Uses the same list as the Install methods; only the file written differs.
        CustomerOffersList.Add(customerOffersData);
        SaveAppStorageCustomerOffersData();
    }
    public void RemoveAppStorageCustomerOffersItemData(CustomerOffersDataScript customerOffersData)
    {
        CustomerOffersList.Remove(customerOffersData);
        SaveAppStorageCustomerOffersData();
    }
    /*--------------------------------------------------------------------*/
    public void LoadInstallCustomerOffersData()
    {
        // A missing asset makes Resources.Load return null, and reading .text then throws.
        TextAsset customerOffersDataJsonText = (TextAsset)Resources.Load(CustomerOffersDataFileName, typeof(TextAsset));
        // Replaces the list object. Code holding the old CustomerOffersList keeps the earlier
        // offers.
        CustomerOffersList = new List<CustomerOffersDataScript>(JsonReader.Deserialize<CustomerOffersDataScript[]>(
            customerOffersDataJsonText.text));
        for (int i = 0; i < CustomerOffersList.Count; i++)
        {
            CustomerOffersList[i].PrintCustomerOffersData();
        }
    }
    public void SaveInstallCustomerOffersData()
    {
        // Writes Assets/Game/Resources/<name>.json in the editor, matching the Install load.
        String filePath = Application.dataPath + "/Game/Resources/" + CustomerOffersDataFileName + ".json";
        Debug.Log(filePath);        
        for (int i = 0; i < CustomerOffersList.Count; i++)
        {
            CustomerOffersList[i].PrintCustomerOffersData();
        }
        // Before this write, the loop above has logged each offer through PrintCustomerOffersData.
        FileHelper.WriteJsonFile<CustomerOffersDataScript>(filePath, CustomerOffersList);
    }
    public void ClearInstallCustomerOffersData()
    {
        // Clears in place and writes the empty list to the Install file.
        CustomerOffersList.Clear();
        SaveInstallCustomerOffersData();
    }
    /*--------------------------------------------------------------------*/
    public void LoadAppStorageCustomerOffersData()
    {
        String filePath = Application.persistentDataPath + "/" + CustomerOffersDataFileName + ".json";
        Debug.Log(filePath);        
        // The list is replaced by whatever ReadJsonFile returns, an empty list when the file is
        // missing.
        CustomerOffersList = FileHelper.ReadJsonFile<CustomerOffersDataScript>(filePath);
        for (int i = 0; i < CustomerOffersList.Count; i++)
        {
            CustomerOffersList[i].PrintCustomerOffersData();
        }
    }
    public void SaveAppStorageCustomerOffersData()
    {
        // Writes the shared offers list to persistentDataPath.
        String filePath = Application.persistentDataPath + "/" + CustomerOffersDataFileName + ".json";
        Debug.Log(filePath);
        for (int i = 0; i < CustomerOffersList.Count; i++)
        {
            CustomerOffersList[i].PrintCustomerOffersData();
        }
        FileHelper.WriteJsonFile<CustomerOffersDataScript>(filePath, CustomerOffersList);
    }
    public void ClearAppStorageCustomerOffersData()
    {
        // Clears in place and writes the empty list to persistentDataPath only.
        CustomerOffersList.Clear();
        SaveAppStorageCustomerOffersData();
    }
    /*--------------------------------------------------------------------*/
    /*-------------------------------PLANEOFFERS--------------------------*/
    public void AddInstallPlaneOffersItemData(PlaneOffersDataScript planeOffersData)
    {
        // Appends without a duplicate check and rewrites the Install plane-offers file.
        PlaneOffersList.Add(planeOffersData);
        SaveInstallPlaneOffersData();
    }
    public void RemoveInstallPlaneOffersItemData(PlaneOffersDataScript planeOffersData)
    {
        // Removes by identity and still rewrites the file when nothing matched.
        PlaneOffersList.Remove(planeOffersData);
        SaveInstallPlaneOffersData();
    }
    public void AddAppStoragePlaneOffersItemData(PlaneOffersDataScript planeOffersData)
    {
        // Uses the same list as the Install methods; only the file written differs.
        PlaneOffersList.Add(planeOffersData);
        SaveAppStoragePlaneOffersData();
    }
    public void RemoveAppStoragePlaneOffersItemData(PlaneOffersDataScript planeOffersData)
    {
        PlaneOffersList.Remove(planeOffersData);
        SaveAppStoragePlaneOffersData();
    }
    /*--------------------------------------------------------------------*/
    public void LoadInstallPlaneOffersData()
    {
        // A missing asset makes Resources.Load return null, and reading .text then throws.
        TextAsset planeOffersDataJsonText = (TextAsset)Resources.Load(PlaneOffersDataFileName, typeof(TextAsset));
        // Each offer's nested item lines are rebuilt from the JSON, and the list object is
        // replaced.
        PlaneOffersList = new List<PlaneOffersDataScript>(JsonReader.Deserialize<PlaneOffersDataScript[]>(
            planeOffersDataJsonText.text));
        for (int i = 0; i < PlaneOffersList.Count; i++)
        {
            PlaneOffersList[i].PrintPlaneOffersData();
        }
    }
    public void SaveInstallPlaneOffersData()
    {
        // Writes Assets/Game/Resources/<name>.json in the editor, matching the Install load.
        String filePath = Application.dataPath + "/Game/Resources/" + PlaneOffersDataFileName + ".json";
        Debug.Log(filePath);
        for (int i = 0; i < PlaneOffersList.Count; i++)
        {
            PlaneOffersList[i].PrintPlaneOffersData();
        }
        // Writes every offer with its nested item lines inline.
        FileHelper.WriteJsonFile<PlaneOffersDataScript>(filePath, PlaneOffersList);
    }
    public void ClearInstallPlaneOffersData()
    {
        // Clears in place and writes the empty list to the Install file.
        PlaneOffersList.Clear();
        SaveInstallPlaneOffersData();
    }
    /*--------------------------------------------------------------------*/
    public void LoadAppStoragePlaneOffersData()
    {
        String filePath = Application.persistentDataPath + "/" + PlaneOffersDataFileName + ".json";
        Debug.Log(filePath);        
        // The list is replaced by whatever ReadJsonFile returns, an empty list when the file is
        // missing.
        PlaneOffersList = FileHelper.ReadJsonFile<PlaneOffersDataScript>(filePath);
        for (int i = 0; i < PlaneOffersList.Count; i++)
        {
            PlaneOffersList[i].PrintPlaneOffersData();
        }
    }
    public void SaveAppStoragePlaneOffersData()
    {
        // Uses the same path as LoadAppStoragePlaneOffersData.
        String filePath = Application.persistentDataPath + "/" + PlaneOffersDataFileName + ".json";
        Debug.Log(filePath);
        for (int i = 0; i < PlaneOffersList.Count; i++)
        {
            PlaneOffersList[i].PrintPlaneOffersData();
        }
        // Writes the shared plane-offers list to persistentDataPath.
        FileHelper.WriteJsonFile<PlaneOffersDataScript>(filePath, PlaneOffersList);
    }
    public void ClearAppStoragePlaneOffersData()
    {
        // Clears in place and writes the empty list to persistentDataPath only.
        PlaneOffersList.Clear();
        SaveAppStoragePlaneOffersData();
    }
}
