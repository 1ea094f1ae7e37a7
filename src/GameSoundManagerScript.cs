/*
 * Holds the game's named audio sources and controls global sound through AudioListener. A toggle
 * pauses or resumes all audio, and the volume moves in steps of 0.05 within 0 to 1.
 */
using UnityEngine;

public class GameSoundManagerScript : MonoBehaviour {
    public AudioSource GanjaLoopSound;
    public AudioSource LevelUpSound;
    public AudioSource UnLockUpgradeSound;
    public AudioSource DiamondSpeedupSound;
    public AudioSource UpgradeItemsSound;
    public AudioSource PlantCropSound;
    public AudioSource PlantHarvestSound;
    public AudioSource PlantSellSound;
    public AudioSource TapSound;
    public AudioSource PlaneSound;

    [HideInInspector]
    public bool IsAudioOn = true;
    [HideInInspector]
    public float CurrentAudioVolume = 0.5f;

    public void AudioOnOffToggle() {
        if (IsAudioOn) {
            AudioListener.pause = true;
            IsAudioOn = false;
        } else if (!IsAudioOn) {
            AudioListener.pause = false;
            IsAudioOn = true;
        }
    }

    /// <summary>
    /// From the starting 0.5, about ten increases reach the 1.0 cap and further calls stay there;
    /// decreases clamp at 0 in the same way.
    /// </summary>
    public void IncreaseVolume() {
        CurrentAudioVolume += 0.05f;

        if (CurrentAudioVolume >= 1.0f) {
            CurrentAudioVolume = 1.0f;
        }

        AudioListener.volume = CurrentAudioVolume;
    }

    public void DecreaseVolume() {
        CurrentAudioVolume -= 0.05f;

        if (CurrentAudioVolume <= 0.0f) {
            CurrentAudioVolume = 0.0f;
        }

        AudioListener.volume = CurrentAudioVolume;
    }
}
