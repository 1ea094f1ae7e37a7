/*
 * A message popup whose title and text are set by the caller; continue plays a tap and destroys
 * it.
 */
using UnityEngine;
public class MessageBoxPopupScript : BasePopupScript
{
	public UILabel MessageTitleLabel;
	public UILabel MessageContent;

	public GameObject ExitButton;

	public void OnContinueClicked()
	{
		GameAppManagerInstance.GameSoundManager.TapSound.PlayOneShot(GameAppManagerInstance.GameSoundManager.TapSound.clip);
		Destroy(this.gameObject);
	}

}
