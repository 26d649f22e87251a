/*
 * Runs the title screen. It plays the title music, sets the speaker icon from the saved music
 * state, and wires four buttons that Awake finds by name. Help shows the help frame and locks all
 * four buttons until the next press anywhere hides it. Start shows the same frame, and the next
 * press loads scene 1. The audio button flips a local flag and the icon, and calls both
 * PlayerPrefsController change methods together.
 */
using UnityEngine;

public class TitleButtonController : MonoBehaviour {

	private tk2dUIItem audioButton;
	private tk2dUIItem shareButton;
	private tk2dUIItem helpButton;
	private tk2dUIItem startButton;
	public GameObject helpFrame;
	/// <summary>
	/// isHelping is set by Start, where the next tap loads the game; isHelpOnly is set by Help,
	/// where the next tap only closes the overlay.
	/// </summary>
	private bool isHelping;
	private bool isHelpOnly;
	private bool isMusicPlaying;

	public AudioClip backTitleMusic;
	public AudioClip buttonMusicEffect;

	private void Awake()
	{
		// Logs the saved state, so PlayerPrefsController.Instance must already exist during Awake.
		print(PlayerPrefsController.Instance.bgMusicState);
		audioButton = GameObject.Find("AudioButton").GetComponent<tk2dUIItem>();
		shareButton = GameObject.Find("ShareButton").GetComponent<tk2dUIItem>();
		helpButton = GameObject.Find("HelpButton").GetComponent<tk2dUIItem>();
		startButton = GameObject.Find("StartButton").GetComponent<tk2dUIItem>();

	}

	private void Start()
	{
		BackgroundMusicController.Instance.Play(backTitleMusic);
		// If the state matched neither value, no sprite would be set and isMusicPlaying would keep
		// its default of false.
		if(PlayerPrefsController.Instance.bgMusicState==AudioState.turnOn)
		{
			audioButton.GetComponentInChildren<tk2dSlicedSprite>().SetSprite("title_icon_speaker_on");
			isMusicPlaying = true;
		}
		else if(PlayerPrefsController.Instance.bgMusicState==AudioState.turnOff)
		{
			audioButton.GetComponentInChildren<tk2dSlicedSprite>().SetSprite("title_icon_speaker_off");
			isMusicPlaying = false;
		}
	}
	
	private void Update()
	{
		// isHelping is never cleared here, because the scene load ends this screen.
		if (isHelping && Input.GetMouseButtonDown(0))
		{
			Application.LoadLevel(1);
		}
		// Checks press, not release, so the release of the Help tap itself cannot close the frame.
		if (isHelpOnly && Input.GetMouseButtonDown(0))
		{
			helpFrame.SetActive(false);
			isHelpOnly = false;
			audioButton.enabled = true;
			shareButton.enabled = true;
			helpButton.enabled = true;
			startButton.enabled = true;
		}
	}

	private void OnEnable()
	{
		audioButton.OnClick += AudioEvent;
		shareButton.OnClick += ShareEvent;
		helpButton.OnClick += HelpEvent;
		startButton.OnClick += StartEvent;
	}
	
	private void OnDisable()
	{
		audioButton.OnClick -= AudioEvent;
		shareButton.OnClick -= ShareEvent;
		helpButton.OnClick -= HelpEvent;
		startButton.OnClick -= StartEvent;
	}

	private void AudioEvent()
	{
		EffectMusicController.Instance.Play(buttonMusicEffect);
		// Both branches make the same two PlayerPrefsController calls, so only the local flag and
		// the icon differ between them.
		if(isMusicPlaying)
		{
			isMusicPlaying = false;
			audioButton.GetComponentInChildren<tk2dSlicedSprite>().SetSprite("title_icon_speaker_off");
			PlayerPrefsController.Instance.ChangeBgMusicState();
			PlayerPrefsController.Instance.ChangeSoundEffectState();
		}
		else if(!isMusicPlaying)
		{
			isMusicPlaying = true;
			audioButton.GetComponentInChildren<tk2dSlicedSprite>().SetSprite("title_icon_speaker_on");
			PlayerPrefsController.Instance.ChangeBgMusicState();
			PlayerPrefsController.Instance.ChangeSoundEffectState();
		}
	}
	
	private void ShareEvent()
	{
		EffectMusicController.Instance.Play(buttonMusicEffect);
	}
	
	private void HelpEvent()
	{
		EffectMusicController.Instance.Play(buttonMusicEffect);
		helpFrame.SetActive(true);
		isHelpOnly = true;
		// Disabling the tk2dUIItem components is how the buttons are locked while the frame is
		// open; Update turns them back on.
		audioButton.enabled = false;
		shareButton.enabled = false;
		helpButton.enabled = false;
		startButton.enabled = false;
	}
	
	private void StartEvent()
	{
		EffectMusicController.Instance.Play(buttonMusicEffect);
		helpFrame.SetActive(true);
		isHelping = true;
	}

													
}
