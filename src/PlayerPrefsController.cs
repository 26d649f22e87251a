/*
 * Keeps no state of its own beyond the instance: each getter casts the stored int to AudioState,
 * and each Change method reads, flips and writes it back, so every later read, such as the music's
 * per-frame mute check, sees the toggle.
 */
using UnityEngine;

/// <summary>
/// The saved music and sound-effect states, read from PlayerPrefs on every use.
/// </summary>
public class PlayerPrefsController {

	private static PlayerPrefsController instance;

	public static PlayerPrefsController Instance
	{
		get
		{
			if(instance == null)
			{
				instance = new PlayerPrefsController();
			}
			return instance;
		}
	}

	public AudioState bgMusicState
	{
		get { return (AudioState)PlayerPrefs.GetInt("bgMusicState"); }
	}

	public AudioState soundEffectState
	{
		get { return (AudioState)PlayerPrefs.GetInt("soundEffectState"); }
	}

	public void ChangeBgMusicState()
	{
		PlayerPrefs.SetInt("bgMusicState", (int)Flip(bgMusicState));
	}

	public void ChangeSoundEffectState()
	{
		PlayerPrefs.SetInt("soundEffectState", (int)Flip(soundEffectState));
	}

	private static AudioState Flip(AudioState state)
	{
		return state == AudioState.turnOn ? AudioState.turnOff : AudioState.turnOn;
	}
}
