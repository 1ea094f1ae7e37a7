using UnityEngine;

public class WorldHelperScript 
{
	/// <summary>
	/// Turns a flat grid offset into the 2:1 isometric layout of the world, e.g. (50, 30) gives
	/// (20, 40).
	/// </summary>
	public Vector2 CartesianToIsometricCoordinates(Vector2 cartesian)
	{
		return new Vector2(cartesian.x - cartesian.y, (cartesian.x + cartesian.y) / 2);
	}
}
