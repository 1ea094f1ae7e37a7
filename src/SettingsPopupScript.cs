/*
 * Handles the settings popup buttons. Audio on/off and the volume steps go to the shared sound
 * manager. Applying the farm name "Debug" shows a debug tool button, which in turn shows buttons
 * that grant coins, diamonds or a level. The only state kept here is the active flag of those four
 * buttons, and applying any other name hides all four. Each grant writes to the player stats and
 * then calls UpdateGameStats.
 */
using UnityEngine;

public class SettingsPopupScript : BasePopupScript {
	public GameObject DebugToolButton;
	public GameObject AddCoinsButton;
	public GameObject AddDiamondsButton;
	public GameObject LevelUpButton;
	public UIInput FarmNameInput;

	public void OnFarmNameInputSubmit()
	{
		// Only logs the input text; this class does not store the name.
		Debug.Log(FarmNameInput.value);
	}

	void OnApplyClicked(GameObject buttonObject)
	{
		// The compare is exact and case-sensitive. The three grant buttons stay hidden until
		// OnDebugToolClicked shows them.
		if (FarmNameInput.value == "Debug")
		{
			DebugToolButton.SetActive(true);
		}
		else
		{
			DebugToolButton.SetActive(false);
			AddCoinsButton.SetActive(false);
			AddDiamondsButton.SetActive(false);
			LevelUpButton.SetActive(false);
		}
		Debug.Log("On Apply Clicked");
	}

	void OnAudioClicked(GameObject buttonObject)
	{
		// The label text is flipped only when it exactly matches one of the two strings.
		// AudioOnOffToggle runs on every click regardless.
		if (buttonObject.transform.Find("Label").GetComponent<UILabel>().text == "Audio : On")
		{
			buttonObject.transform.Find("Label").GetComponent<UILabel>().text = "Audio : Off";
		}
		else if (buttonObject.transform.Find("Label").GetComponent<UILabel>().text == "Audio : Off")
		{
			buttonObject.transform.Find("Label").GetComponent<UILabel>().text = "Audio : On";
		}
		
		GameAppManagerInstance.GameSoundManager.AudioOnOffToggle();
		Debug.Log("On Audio Clicked");
	}
	
	void OnVolumeUpClicked(GameObject buttonObject)
	{
		GameAppManagerInstance.GameSoundManager.IncreaseVolume();
		Debug.Log("On Volume Up Clicked");
	}
	
	void OnVolumeDownClicked(GameObject buttonObject)
	{
		GameAppManagerInstance.GameSoundManager.DecreaseVolume();
		Debug.Log("On Volume Down Clicked");
	}
	
	void OnAboutClicked(GameObject buttonObject)
	{
		Debug.Log("On About Clicked");
	}
	
	void OnSupportUsClicked(GameObject buttonObject)
	{
		Debug.Log("On Support Us Clicked");
	}
	
	void OnDebugToolClicked(GameObject buttonObject)
	{
		AddCoinsButton.SetActive(true);
		AddDiamondsButton.SetActive(true);
		LevelUpButton.SetActive(true);
		Debug.Log("On Debug Tool Clicked");
	}
	
	void OnAddCoinsClicked(GameObject buttonObject)
	{
		Debug.Log("On Add Coins Clicked");
		// Fixed grants: 100000 coins here and 1000 diamonds below, each followed by
		// UpdateGameStats.
		GameAppManagerInstance.GamePlayerManager.PlayerStats.Coins += 100000;
		GameAppManagerInstance.UpdateGameStats();
	}
	
	void OnAddDiamondsClicked(GameObject buttonObject)
	{
		Debug.Log("On Add Diamonds Clicked");
		GameAppManagerInstance.GamePlayerManager.PlayerStats.Diamonds += 1000;
		GameAppManagerInstance.UpdateGameStats();
	}
	
	void OnLevelUpClicked(GameObject buttonObject)
	{
		Debug.Log("On Level Up Clicked");
		// The level rises only while it is below the count of level entries. Example: with 20
		// entries, level 19 becomes 20, and further clicks do nothing. Experience resets to zero
		// on each step.
		if (GameAppManagerInstance.GamePlayerManager.PlayerStats.Level < GameAppManagerInstance.GameWorldManager.GameLevelItemList.Count)
		{
			GameAppManagerInstance.GamePlayerManager.PlayerStats.Level++;
			GameAppManagerInstance.GamePlayerManager.PlayerStats.Experience = 0.0f;
			GameAppManagerInstance.UpdateGameStats();
		}
	}
}
