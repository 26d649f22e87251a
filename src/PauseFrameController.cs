using UnityEngine;

/// <summary>
/// Pause panel; either resumes the run or returns to the title.
/// </summary>
public class PauseFrameController : MonoBehaviour {
	
	private tk2dUIItem pauseButton;
	private tk2dUIItem backgameButton;
	private tk2dUIItem backtitleButton;

	public AudioClip titleBackMusic;
	public AudioClip buttonMusicEffect;



	private void Awake()
	{
		// Found by name so resuming can re-enable the button PauseButtonController turned off.
		pauseButton = GameObject.Find("PauseButton").GetComponent<tk2dUIItem>();
		backgameButton = GameObject.Find("BackgameButton").GetComponent<tk2dUIItem>();
		backtitleButton = GameObject.Find("BacktitleButton").GetComponent<tk2dUIItem>();
	}
	
	private void OnEnable()
	{
		backgameButton.OnClick += ContinueEvent;
		backtitleButton.OnClick += BackTitleEvent;
	}
	
	private void OnDisable()
	{
		backgameButton.OnClick -= ContinueEvent;
		backtitleButton.OnClick -= BackTitleEvent;
	}
	
	private void ContinueEvent()
	{
		EffectMusicController.Instance.Play(buttonMusicEffect);
		Time.timeScale = 1;
		PauseButtonController.isPause = false;
		pauseButton.enabled = true;
		// Order matters: time and flags are restored before the panel destroys itself.
		Destroy(gameObject);
	}
	
	private void BackTitleEvent()
	{
		EffectMusicController.Instance.Play(buttonMusicEffect);
		BackgroundMusicController.Instance.Play(titleBackMusic);
		// timeScale and isPause are static and outlive the scene load, so they are reset first or the
		// title would stay frozen and the next run could never end.
		Time.timeScale = 1;
		PauseButtonController.isPause = false;
		Application.LoadLevel(0);
	}
	
}
