/*
 * Cycles the tile's sprite through TileStateList, one frame about every 125 updates (1 / 0.008),
 * wrapping to the first frame.
 */
using UnityEngine;

public class TreeTileScript : BaseTileScript {
	private float StateIncrementDelay;

	public override void OnUpdate() {
		if(TileStateIndex < TileStateList.Count) {
			this.GetComponent<UISprite>().spriteName = TileStateList[TileStateIndex].StateSprite.SpriteName;
			StateIncrementDelay += 0.008f;
			TileStateIndex = (int)StateIncrementDelay;

			if(TileStateIndex >= TileStateList.Count) {
				StateIncrementDelay = 0.0f;
				TileStateIndex = 0;
			}
		}
	}
}
