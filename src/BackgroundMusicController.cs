using UnityEngine;

/// <summary>
/// Looping music on its own object that survives level loads; muted whenever the saved music state
/// is not turnOn.
/// </summary>
public class BackgroundMusicController : MonoBehaviour {

	private static BackgroundMusicController instance;
	private AudioSource audioSource;

	public static BackgroundMusicController Instance
	{
		get
		{
			if(instance == null)
			{
				GameObject music = new GameObject("BackgroundMusic");
				DontDestroyOnLoad(music);
				instance = music.AddComponent<BackgroundMusicController>();
			}
			return instance;
		}
	}

	private void Awake()
	{
		audioSource = gameObject.AddComponent<AudioSource>();
		audioSource.loop = true;
	}

	private void Update()
	{
		// Checked every frame, so the title's sound toggle mutes or unmutes at once.
		audioSource.mute = PlayerPrefsController.Instance.bgMusicState != AudioState.turnOn;
	}

	public void Play(AudioClip clip)
	{
		audioSource.clip = clip;
		audioSource.Play();
	}
}
