/*
 * Atlas members take implicit values 0 to 7 in declaration order.
 */
using UnityEngine;

public enum AtlasIndex {
	AI_EDITOR,
	AI_GAMEHUD,
	AI_ICON,
	AI_MACHINE,
	AI_TERRAIN,
	AI_TILES,
	AI_TERRAIN2,
	AI_CUSTOMER
};
