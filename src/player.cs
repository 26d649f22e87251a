/*
 * Controls the runner and the outcome of the run. The player slides right until x passes 0, which
 * sets isRunMiddle and starts the scroll. Once RunDistance reaches 1400, gravity comes on and the
 * first jump fires. After that, holding the mouse in a sea, early or later trigger jumps again;
 * early and later cut force and all scroll speeds by 10%. Tapping in the play area while airborne
 * kills the player, and so does sinking below -263. A water death stops scrolling and saves the
 * top three, and 1.6 seconds later the ending prefab is spawned.
 */
using UnityEngine;
using System.Collections;

public class player : MonoBehaviour {

	/// <summary>
	/// Awake overwrites the inspector value with 650, and each early or later jump multiplies it by
	/// 0.9.
	/// </summary>
	public float force=450;
	public GameObject waterJump;
	public GameObject waterDie;
	public GameObject pauseButton;
	public GameObject ScoreFrame;
	/// <summary>
	/// Blocks repeat jumps from the continuous trigger contact until WaterJumpMiss clears it.
	/// </summary>
	private bool istrigger;
	private bool firstJump;
	public static bool isDeath;
	public static bool isDeathInAir;
	private bool isDeathAnimationPlayed;
	/// <summary>
	/// These are static so EndingFrameController can read them after this run ends; Awake resets
	/// Score on each scene load.
	/// </summary>
	public static int Score;
	public static int top1;
	public static int top2;
	public static int top3;
	public GameObject effect;

	public AudioClip inGameBackMusic;
	public AudioClip resultBackMusic;
	public AudioClip justMusicEffect;
	public AudioClip fallMusicEffect;
	public AudioClip splash_l_MusicEffect;
	public AudioClip splash_s_MusicEffect;

	public static bool isRunMiddle=false;

	private void Awake()
	{
		force=650;
		Score=0;
		isRunMiddle=false;
		istrigger = false;
		firstJump=false;
		isDeath=false;
		isDeathInAir=false;
		isDeathAnimationPlayed=false;
	}

	private void Start () {
		BackgroundMusicController.Instance.Play(inGameBackMusic);
	}
	
	void Update () {
		if(!isDeath)
		{
			// Truncating division, so a RunDistance of 1400 gives 17 m. Skipping the update after
			// death freezes the shown score.
			Score=(int)(backController.RunDistance/80);
		}
		ScoreFrame.GetComponent<tk2dTextMesh>().text=Score+"m";

		if(isDeathInAir){
			// A tap death launches the player upward at 200. When it falls to -251, it is stopped
			// once, guarded by isDeathAnimationPlayed.
			if(transform.position.y <= -251&&!isDeathAnimationPlayed){
				isDeathAnimationPlayed=true;
				rigidbody2D.velocity = new Vector2(0, 0);
				rigidbody2D.gravityScale = 0;
				WaterDie();
				}
		}
		if(this.transform.position.x<=0)
		{
			transform.Translate(Vector3.right * Time.deltaTime * 500 );
		}
		if(this.transform.position.x>0)
		{
			isRunMiddle=true;
			// The first jump comes from distance, not from a tap, and the tap checks below wait
			// for firstJump.
			if(backController.RunDistance>=1400&&!firstJump)
			{
				rigidbody2D.gravityScale=85;
				Jump();
				firstJump=true;
			}
		if (Input.GetMouseButtonDown(0)==true&&!isDeath&&firstJump){
			// Only taps right of world x -210 and below world y 369 count. Such a tap while above
			// y -202.5 is fatal.
			if(Camera.main.ScreenToWorldPoint(Input.mousePosition).x>-210){
				if(Camera.main.ScreenToWorldPoint(Input.mousePosition).y<369&&!PauseButtonController.isPause)
				{
					if(this.transform.position.y>-202.5f){
						isDeath = true;
						isDeathInAir = true;
						print("die in the sky");
						rigidbody2D.velocity = new Vector2(0, 200);
						pauseButton.GetComponent<tk2dUIItem>().enabled=false;
						GetComponent<tk2dSpriteAnimator>().Play("PlayerDie");
					}
				}
			}
		}

		if (Input.GetMouseButtonDown(0)==true&&!isDeath&&firstJump){
			if(Camera.main.ScreenToWorldPoint(Input.mousePosition).x>-210){
				// Same tap filter as above, but with force under 300 as the fatal condition
				// instead of height.
				if(Camera.main.ScreenToWorldPoint(Input.mousePosition).y<369&&!PauseButtonController.isPause&&force < 300){
					isDeath = true;
					isDeathInAir = true;
					print("force is less");
					rigidbody2D.velocity = new Vector2(0, 200);
					pauseButton.GetComponent<tk2dUIItem>().enabled=false;
					GetComponent<tk2dSpriteAnimator>().Play("PlayerDie");
				}
			}
		}

		if(!isDeath&&firstJump&&!PauseButtonController.isPause)
		{
			// Sinking below -263 without a saving jump drowns the player; this check is skipped
			// while paused.
			if(this.transform.position.y < -263){
				isDeath = true;
				print("deep die");
				rigidbody2D.velocity = new Vector2(0, 0);
				pauseButton.GetComponent<tk2dUIItem>().enabled=false;
				GetComponent<tk2dSpriteAnimator>().Play("PlayerDie");
				rigidbody2D.gravityScale = 0;
				WaterDie();
			}
		}
		}


	}

	void Jump()
	{
		rigidbody2D.velocity = new Vector2(0, force);
		GetComponent<tk2dSpriteAnimator>().Play("PlayerJump");
		GetComponent<tk2dSpriteAnimator>().Play("PlayerJump");
		// The distance-triggered first jump runs before firstJump is set, so it shows no splash
		// and starts no WaterJumpMiss.
		if(firstJump){
			waterJump.SetActive(true);
			waterJump.GetComponent<tk2dSpriteAnimator>().Play("WaterJump");
			StartCoroutine("WaterJumpMiss");
		}
	}
	
	void OnTriggerStay2D(Collider2D other){
		// Trigger jumps need a force of at least 334. Starting from 650, the seventh imperfect
		// jump leaves 650 × 0.9^7 ≈ 310.9, and after that no trigger jump happens.
		if(!isDeath&&force >= 334)
		{
			// sea is the on-time zone and keeps force and speeds. early and later also jump, but
			// slow everything by 10%.
			if(other.tag=="sea"&&!istrigger&&Input.GetMouseButton(0))
			{
				effect.SetActive(true);
				Jump();
				effect.GetComponent<tk2dSprite>().SetSprite("main_effect_just");
				EffectMusicController.Instance.Play(justMusicEffect);
				StartCoroutine("EffectMiss");
				print("just"); 
				istrigger = true;
			}
			else if(other.tag=="early"&&!istrigger&&Input.GetMouseButton(0))
			{
				effect.SetActive(true);
				Jump();
				effect.GetComponent<tk2dSprite>().SetSprite("main_effect_early");
				StartCoroutine("EffectMiss");
				EffectMusicController.Instance.Play(splash_s_MusicEffect);
				force = force*0.9f;
				// Scaling the shared statics slows every layer at once. Because back3speed also
				// drives RunDistance, score growth slows too.
				backController.back2speed = backController.back2speed*0.9f;
				backController.back3speed = backController.back3speed*0.9f;
				backController.seaspeed = backController.seaspeed*0.9f;
				backController.wavespeed = backController.wavespeed*0.9f;
				print("early"); 
				istrigger = true;
			}
			else if(other.tag=="later"&&!istrigger&&Input.GetMouseButton(0))
			{
				effect.SetActive(true);
				Jump();
				effect.GetComponent<tk2dSprite>().SetSprite("main_effect_late");
				StartCoroutine("EffectMiss");
				EffectMusicController.Instance.Play(splash_l_MusicEffect);
				force = force*0.9f;
				backController.back2speed = backController.back2speed*0.9f;
				backController.back3speed = backController.back3speed*0.9f;
				backController.seaspeed = backController.seaspeed*0.9f;
				backController.wavespeed = backController.wavespeed*0.9f;
				print("later"); 
				istrigger = true;
			}
		}
	}
	
	IEnumerator WaterJumpMiss(){
		yield return new WaitForSeconds(0.5f);
		waterJump.SetActive(false);
		// Clearing this 0.5 seconds after a jump lets the next trigger contact jump again.
		istrigger = false;
	}
	private void WaterDie()
	{
		waterDie.SetActive(true);
		backController.backisrunning=false;
		waterDie.GetComponent<tk2dSpriteAnimator>().Play("WaterDie");
		// Pins the player at y -255; the callers have already zeroed velocity and gravity.
		transform.position=new Vector3(transform.position.x,-255);
		EffectMusicController.Instance.Play(fallMusicEffect);
		//countheighestscore
		CountTopScore();

		StartCoroutine("Miss");

	}
	IEnumerator Miss(){
		// Both waits use game time, 1.6 seconds in all, before the result music and the ending
		// prefab.
		yield return new WaitForSeconds(0.8f);
		waterDie.SetActive(false);
		yield return new WaitForSeconds(0.8f);
		BackgroundMusicController.Instance.Play(resultBackMusic);
		GameObject endingPrefab = Resources.Load("EndingPrefab") as GameObject;
		Instantiate(endingPrefab, endingPrefab.transform.position, Quaternion.identity);

	}
	IEnumerator EffectMiss(){
		yield return new WaitForSeconds(0.3f);
		effect.SetActive(false);
	}

	/// <summary>
	/// Reads the three saved scores (0 when unset), inserts Score and writes them back. With saved
	/// 40, 25, 12, a Score of 30 gives 40, 30, 25. A Score of 50 gives 50, 40, 25 and sets
	/// isNewRecord. A Score of 40 ties into second place without the badge.
	/// </summary>
	private void CountTopScore()
	{
		top1 = PlayerPrefs.GetInt("5a");
		top2 = PlayerPrefs.GetInt("5b");
		top3 = PlayerPrefs.GetInt("5c");
		if(Score > top1)
		{
			top3 = top2;
			top2 = top1;
			top1 = Score;
			EndingFrameController.isNewRecord = true;
		}
		else if(Score >= top2)
		{
			top3 = top2;
			top2 = Score;
		}
		else if(Score >= top3)
		{
			top3 = Score;
		}
		PlayerPrefs.SetInt("5a",top1);
		PlayerPrefs.SetInt("5b",top2);
		PlayerPrefs.SetInt("5c",top3);
	}
}
