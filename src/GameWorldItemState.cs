/*
 * Two enums of implicitly numbered states, starting at zero in declaration order.
 */
using UnityEngine;

public enum GameWorldItemState {
	MS_LOCKED,
	MS_UNLOCKED,
	MS_PURCHASED,
	MS_ACTIVE
};
public enum MachineStates {
	MS_IDLE,
	MS_MOVE
};
