/*
 * Animates a tile by cycling its sprite through TileStateList, advancing one frame about every 200
 * updates (1 / 0.005) and wrapping to the first.
 */
using UnityEngine;

public class PlayerTileScript : BaseTileScript {
	private float StateIncrementDelay;

	public override void OnUpdate() {
		if(TileStateIndex < TileStateList.Count) {
			this.GetComponent<UISprite>().spriteName = TileStateList[TileStateIndex].StateSprite.SpriteName;
			StateIncrementDelay += 0.005f;
			TileStateIndex = (int)StateIncrementDelay;

			if(TileStateIndex >= TileStateList.Count) {
				StateIncrementDelay = 0.0f;
				TileStateIndex = 0;
			}
		}
	}
}
