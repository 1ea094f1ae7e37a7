/*
 * Two-member enum where TOP is 0 and BOTTOM is 1 implicitly.
 */
using UnityEngine;
using JsonFx.Json;

public enum iAdGravity {
	TOP,
	BOTTOM
};
