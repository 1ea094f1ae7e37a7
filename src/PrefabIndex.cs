/*
 * Two index enums numbered implicitly from zero, so reordering changes every later member's
 * number.
 */
using JsonFx.Json;
using UnityEngine;

public enum PrefabIndex {
	PI_INVENTORY,
	PI_MACHINES,
	PI_CROP,
	PI_CUSTOMER
}

public enum PopupPrefabIndex {
	PPI_MACHINE,
	PPI_LEADERBOARD,
	PPI_STORAGE,
	PPI_CUSTOMER,
	PPI_PLANE,
	PPI_WHEEL,
	PPI_INAPP,
	PPI_PURCHASE,
	PPI_UPGRADE,
	PPI_MESSAGE,
	/// <summary>
	/// PPI_NONE has value 10 and comes after every real popup entry.
	/// </summary>
	PPI_NONE
}
