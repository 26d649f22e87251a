using UnityEngine;

/// <summary>
/// One-shot sound effects on their own object that survives level loads; silent while the saved
/// effect state is not turnOn.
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
				GameObject effects = new GameObject("EffectMusic");
				DontDestroyOnLoad(effects);
				instance = effects.AddComponent<EffectMusicController>();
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
