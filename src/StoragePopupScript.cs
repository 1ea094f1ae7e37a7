/*
 * Fills four grids with item tiles copied from the player inventory when the popup wakes. Entries
 * map by fixed index ranges: 0–8 to grid 0, 9–12 to grid 1, 13–20 to grid 2 and 21–24 to grid 3.
 * This needs at least 25 inventory entries and four grid parents, or the list indexing throws.
 * Each tile is a prefab instance added under its grid, given a name, amount text and icon, and
 * then told to show them through AssignValues. ExitPopup is overridden to return at once.
 */
using UnityEngine;
using System.Collections.Generic;

public class StoragePopupScript : BasePopupScript {
	/// <summary>
	/// The prefab must carry a StorageInventoryItemScript, since the GetComponent result is used
	/// without a null check.
	/// </summary>
	public GameObject StorageInventoryItemPrefab;
	/// <summary>
	/// Grid parents in display order; indices 0 to 3 are read.
	/// </summary>
	public List<GameObject> GridBaseList = new List<GameObject>();

	[HideInInspector]
	public List<GameObject> StorageInventoryItemList = new List<GameObject>();

	public override void OnAwake ()
	{
		// Tiles are built once on wake and not refreshed here, so the amounts shown are those at
		// creation time.
		SetupStorageInventory();
	}

	public override void ExitPopup ()
	{
		// Returns immediately, replacing whatever the base ExitPopup would do.
		return;
	}

	void SetupStorageInventory()
	{
		for (int i = 0; i < 9; i++)
		{
			GameObject storageInventoryItemObject = NGUITools.AddChild(GridBaseList[0], StorageInventoryItemPrefab);
			StorageInventoryItemScript storageInventoryItem = storageInventoryItemObject.GetComponent<StorageInventoryItemScript>();
			storageInventoryItem.ItemName = GameAppManagerInstance.GamePlayerManager.PlayerInventoryList[i].ItemName;
			// The amount is copied as text, so later inventory changes do not reach the tile.
			storageInventoryItem.ItemAmount = GameAppManagerInstance.GamePlayerManager.PlayerInventoryList[i].ItemAmount.ToString();
			storageInventoryItem.ItemIcon = GameAppManagerInstance.GamePlayerManager.PlayerInventoryList[i].ItemIcon;
			storageInventoryItem.AssignValues();
		}
		
		int grid1Count = 0;
		// Continues where the first loop stopped, since 9 tiles used indices 0 to 8.
		int grid1InventoryIndex = 9;
		while (grid1Count < 4)
		{
			GameObject storageInventoryItemObject = NGUITools.AddChild(GridBaseList[1], StorageInventoryItemPrefab);
			StorageInventoryItemScript storageInventoryItem = storageInventoryItemObject.GetComponent<StorageInventoryItemScript>();
			storageInventoryItem.ItemName = GameAppManagerInstance.GamePlayerManager.PlayerInventoryList[grid1InventoryIndex].ItemName;
			storageInventoryItem.ItemAmount = GameAppManagerInstance.GamePlayerManager.PlayerInventoryList[grid1InventoryIndex].ItemAmount.ToString();
			storageInventoryItem.ItemIcon = GameAppManagerInstance.GamePlayerManager.PlayerInventoryList[grid1InventoryIndex].ItemIcon;
			storageInventoryItem.AssignValues();
			grid1Count++;
			grid1InventoryIndex++;
		}
		
		int grid2Count = 0;
		// 9 + 4 = 13, the first index after grid 1's range.
		int grid2InventoryIndex = 13;
		while (grid2Count < 8)
		{
			GameObject storageInventoryItemObject = NGUITools.AddChild(GridBaseList[2], StorageInventoryItemPrefab);
			StorageInventoryItemScript storageInventoryItem = storageInventoryItemObject.GetComponent<StorageInventoryItemScript>();
			storageInventoryItem.ItemName = GameAppManagerInstance.GamePlayerManager.PlayerInventoryList[grid2InventoryIndex].ItemName;
			storageInventoryItem.ItemAmount = GameAppManagerInstance.GamePlayerManager.PlayerInventoryList[grid2InventoryIndex].ItemAmount.ToString();
			storageInventoryItem.ItemIcon = GameAppManagerInstance.GamePlayerManager.PlayerInventoryList[grid2InventoryIndex].ItemIcon;
			storageInventoryItem.AssignValues();
			grid2Count++;
			grid2InventoryIndex++;
		}
		
		int grid3Count = 0;
		// 13 + 8 = 21, and this grid ends at index 24.
		int grid3InventoryIndex = 21;
		while (grid3Count < 4)
		{
			GameObject storageInventoryItemObject = NGUITools.AddChild(GridBaseList[3], StorageInventoryItemPrefab);
			StorageInventoryItemScript storageInventoryItem = storageInventoryItemObject.GetComponent<StorageInventoryItemScript>();
			storageInventoryItem.ItemName = GameAppManagerInstance.GamePlayerManager.PlayerInventoryList[grid3InventoryIndex].ItemName;
			storageInventoryItem.ItemAmount = GameAppManagerInstance.GamePlayerManager.PlayerInventoryList[grid3InventoryIndex].ItemAmount.ToString();
			storageInventoryItem.ItemIcon = GameAppManagerInstance.GamePlayerManager.PlayerInventoryList[grid3InventoryIndex].ItemIcon;
			storageInventoryItem.AssignValues();
			grid3Count++;
			grid3InventoryIndex++;
		}
	}
}
