/*
 * Pauses on a click of the button named PauseButton. It plays a click sound, sets the static
 * isPause that player checks, stops game time and spawns PausePrefab from Resources. It then
 * disables the button so it cannot pause twice.
 */
using UnityEngine;

public class PauseButtonController : MonoBehaviour {

	private tk2dUIItem pauseButton;
	public static bool isPause = false;

	public AudioClip buttonMusicEffect;

	private void Awake()
	{
		pauseButton = GameObject.Find("PauseButton").GetComponent<tk2dUIItem>();

	}

	private void OnEnable()
	{
		pauseButton.OnClick += PauseEvent;
	}
	
	private void OnDisable()
	{
		pauseButton.OnClick -= PauseEvent;
	}

	private void Update()
	{
	}
	
	private void PauseEvent()
	{
		EffectMusicController.Instance.Play(buttonMusicEffect);
		isPause = true;
		Time.timeScale = 0;
		GameObject pausePrefab = Resources.Load("PausePrefab") as GameObject;
		Instantiate(pausePrefab, pausePrefab.transform.position, Quaternion.identity);
		pauseButton.enabled = false;
	}
	
}
