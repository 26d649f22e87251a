/*
 * Drives the end-of-run panel. It slides the panel to the world origin over one second and shows
 * the last score, the three top scores and a new-record badge. It also sends the player back to
 * the game or to the title. Awake finds both buttons by GameObject name, so the handlers can be
 * attached in OnEnable and detached in OnDisable. Update copies the statics that player writes
 * when the run ends.
 */
using UnityEngine;

public class EndingFrameController : MonoBehaviour {

	private tk2dUIItem ending_ReplayButton;
	private tk2dUIItem backTitleButton;
	public GameObject endingScore;
	public GameObject endingtopScore;
	public GameObject newrecord;
	
	public AudioClip inGameBackMusic;
	public AudioClip titleBackMusic;
	public AudioClip buttonMusicEffect;
	/// <summary>
	/// Set by player.CountTopScore only when a score beats first place, and cleared by both
	/// buttons.
	/// </summary>
	public static bool isNewRecord=false;


	
	private void Start () {
		MoveToMiddle();
	}

	private void Update()
	{
		// For example, tops of 40, 25 and 12 appear as three lines: 40m, 25m and 12m.
		endingScore.GetComponent<tk2dTextMesh>().text = player.Score + "m";
		endingtopScore.GetComponent<tk2dTextMesh>().text = player.top1 + "m\n" + player.top2 + "m\n" + player.top3 + "m";
		if(isNewRecord)
		{
			newrecord.SetActive(true);
		}
		else
		{
			newrecord.SetActive(false);
		}
	}
	
	private void Awake()
	{
		ending_ReplayButton = GameObject.Find("ending_ReplayButton").GetComponent<tk2dUIItem>();
		backTitleButton = GameObject.Find("BackTitleButton_ending").GetComponent<tk2dUIItem>();
	}

	private void OnEnable()
	{
		ending_ReplayButton.OnClick += ReplayEvent;
		backTitleButton.OnClick += BackTitleEvent;
	}

	private void OnDisable()
	{
		ending_ReplayButton.OnClick -= ReplayEvent;
		backTitleButton.OnClick -= BackTitleEvent;
	}

	private void ReplayEvent()
	{
		EffectMusicController.Instance.Play(buttonMusicEffect);
		BackgroundMusicController.Instance.Play(inGameBackMusic);
		Application.LoadLevel(1);
		isNewRecord = false;

	}

	private void BackTitleEvent()
	{
		EffectMusicController.Instance.Play(buttonMusicEffect);
		BackgroundMusicController.Instance.Play(titleBackMusic);
		Application.LoadLevel(0);
		isNewRecord = false;

	}
	
	private void MoveToMiddle()
	{
		iTween.MoveTo(gameObject, Vector3.zero, 1f);
	}
	
}
