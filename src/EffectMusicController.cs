using UnityEngine;

/// <summary>
/// One-shot sound effects, silent while the saved effect state is not turnOn.
/// </summary>
public class EffectMusicController : MonoBehaviour {

	private static EffectMusicController instance;
	private AudioSource audioSource;

	public static EffectMusicController Instance
	{
		get
		{
			if(instance == null)
			{
				// Shares the music's object, so it survives level loads too.
				instance = BackgroundMusicController.Instance.gameObject.AddComponent<EffectMusicController>();
			}
			return instance;
		}
	}

	private void Awake()
	{
		audioSource = gameObject.AddComponent<AudioSource>();
	}

	public void Play(AudioClip clip)
	{
		if(PlayerPrefsController.Instance.soundEffectState == AudioState.turnOn)
		{
			audioSource.PlayOneShot(clip);
		}
	}
}
