/*
 * On every tap, plays the tap sound, asks any open inventory tab to close, and opens this tile's
 * popup under PopupMenuParent, linked back to this tile before Initialize.
 */
using UnityEngine;

public class StaticTileScript : BaseTileScript {
	public GameObject PopupMenuParent;
	public GameObject PopupMenuPrefab;

	private void OnTileClicked(GameObject buttonObject) {
		GameAppManagerInstance.GameSoundManager.TapSound.PlayOneShot(GameAppManagerInstance.GameSoundManager.TapSound.clip);
		if(GameAppManagerInstance.IsCropInventoryTabOpen) {
			GameAppManagerInstance.ToggleCropInventoryTab = true;
		}
		if(GameAppManagerInstance.IsMachineInventoryTabOpen) {
			GameAppManagerInstance.ToggleMachineInventoryTab = true;
		}
		GameObject PopupMenuObject = NGUITools.AddChild(PopupMenuParent, PopupMenuPrefab);
		PopupMenuObject.GetComponent<BasePopupScript>().GetRespectiveObject(this.gameObject);
		PopupMenuObject.GetComponent<BasePopupScript>().Initialize();
	}
}
