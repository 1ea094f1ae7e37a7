/*
 * Three tile states with implicit values 0, 1 and 2 in order.
 */
using UnityEngine;

public enum HarvestTileState {
	HTS_EMPTY,
	HTS_OCCUPIED,
	HTS_CROPREADY
};
