/*
 * Dialog results with implicit values 0 to 4; reordering changes them.
 */
using UnityEngine;


public enum IOSDialogResult {
	YES,
	NO,
	RATED,
	REMIND,
	DECLINED
};
