/*
 * Tile types with implicit values 0 to 5; inserting one renumbers later members.
 */
using JsonFx.Json;
using UnityEngine;

public enum TileTypeIndex {
	TI_BASE,
	TI_GRASS,
	TI_TREE,
	TI_ROCK,
	TI_MACHINE,
	TI_HARVEST
}
