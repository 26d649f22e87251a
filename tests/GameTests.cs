/*
 * Plays the game through Engine and checks what it shows, saves and writes. xUnit makes a new
 * instance per test, so the constructor resets both sound states to 0 (turnOn), clears the quit
 * flag, loads the title and runs one frame. Engine, Time, Input and PlayerPrefs are static, hence
 * no parallel runs; statics the constructor leaves alone, such as Time.timeScale and
 * EndingFrameController.isNewRecord, carry over between tests.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each job of shared/JOBS.md played through the scenes as the start plays them, then the rules
/// the jobs rest on.
/// </summary>
public class GameTests {

	public GameTests()
	{
		PlayerPrefs.SetInt("bgMusicState", 0);
		PlayerPrefs.SetInt("soundEffectState", 0);
		Application.hasQuit = false;
		Engine.LoadLevel(0);
		Engine.Frame();
	}

	private static player Runner { get { return GameObject.Find("player").GetComponent<player>(); } }
	private static Rigidbody2D Body { get { return Runner.rigidbody2D; } }
	private static AudioSource Music { get { return GameObject.Find("BackgroundMusic").GetComponent<AudioSource>(); } }
	private static string Speaker { get { return GameObject.Find("AudioButton").GetComponent<tk2dSlicedSprite>().spriteName; } }
	private static string Effect { get { return GameObject.Find("effect").GetComponent<tk2dSprite>().spriteName; } }
	private static bool Answers(string name) { return GameObject.Find(name).GetComponent<tk2dUIItem>().enabled; }

	/// <summary>
	/// The condition is checked before each frame, so nothing runs if it already holds; after 1000
	/// frames, about 16.7 seconds of game time at timeScale 1, the test fails instead of looping
	/// forever.
	/// </summary>
	private static void Until(Func<bool> done)
	{
		for(int frame = 0; !done(); frame++)
		{
			Assert.True(frame < 1000, "it never happened");
			Engine.Frame();
		}
	}

	private static string Output(Action play)
	{
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		play();
		Console.SetOut(console);
		return output.ToString();
	}

	/// <summary>Start, a tap, and frames up to the first jump.</summary>
	private static void StartRun()
	{
		// The first tap on StartButton only shows help; the second tap, anywhere, loads the run.
		// The scene gives the runner gravityScale 0, so the wait ends at the first frame in which
		// the game has turned gravity on.
		Engine.Tap("StartButton");
		Engine.Tap(Vector3.zero);
		Until(() => Body.gravityScale > 0);
	}

	/// <summary>Taps in the first frame after whose physics the falling runner is at the height or lower.</summary>
	private static string TapWhenFallenTo(float height)
	{
		// Mirrors one step of Engine.Physics with 85 in gravityScale's place, predicting where the
		// tap's own frame will leave the runner before its Update sees the input. Example: at y
		// -200 with velocity -300, velocity becomes about -313.9 and y about -205.2, so a height
		// of -205 counts as reached.
		Until(() => Body.velocity.y < 0 && Runner.transform.position.y + (Body.velocity.y - 85 * 9.81f * Engine.FrameTime) * Engine.FrameTime <= height);
		return Output(() => Engine.Tap(Vector3.zero));
	}

	private static void SinkToResults()
	{
		// Instantiate keeps the prefab's name, so the results clone is found as EndingPrefab.
		Until(() => GameObject.Find("EndingPrefab") != null);
	}

	[Fact]
	public void TitleShowsTheSavedSoundState()
	{
		Assert.Equal("title_icon_speaker_on", Speaker);
		PlayerPrefs.SetInt("bgMusicState", 1);
		Engine.LoadLevel(0);
		Engine.Frame();
		Assert.Equal("title_icon_speaker_off", Speaker);
		Assert.Equal("backTitleMusic", Music.clip.name);
		Assert.True(Music.mute);
	}

	[Fact]
	public void SoundToggleFlipsBothStatesAndIsReadBackOnTheNextStart()
	{
		Engine.Tap("AudioButton");
		// The extra frame lets the music controller's per-frame mute check run after the click has
		// flipped the state.
		Engine.Frame();
		Assert.Equal("title_icon_speaker_off", Speaker);
		Assert.Equal(AudioState.turnOff, PlayerPrefsController.Instance.bgMusicState);
		Assert.Equal(AudioState.turnOff, PlayerPrefsController.Instance.soundEffectState);
		Assert.True(Music.mute);
		Engine.LoadLevel(0);
		Engine.Frame();
		Assert.Equal("title_icon_speaker_off", Speaker);
	}

	[Fact]
	public void ShareSendsTheTextWithItsTitle()
	{
		Assert.Equal("sound: buttonMusicEffect\nshare: Dark Sea: 面对这世界的偏心与苛刻，凭借风骨与坚持去炫舞。\n", Output(() => Engine.Tap("ShareButton")));
	}

	[Fact]
	public void HelpStaysUntilTheNextTap()
	{
		Engine.Tap("HelpButton");
		Engine.Run(0.5f);
		Assert.False(Answers("StartButton") || Answers("AudioButton") || Answers("ShareButton") || Answers("HelpButton"));
		Engine.Tap("StartButton");
		Assert.Null(GameObject.Find("HelpFrame"));
		Assert.True(Answers("StartButton") && Answers("AudioButton") && Answers("ShareButton") && Answers("HelpButton"));
	}

	[Fact]
	public void StartShowsHelpThenTheNextTapLoadsTheRun()
	{
		Engine.Tap("StartButton");
		Assert.NotNull(GameObject.Find("HelpFrame"));
		Assert.Null(GameObject.Find("player"));
		Engine.Press(Vector3.zero);
		Assert.NotNull(GameObject.Find("player"));
	}

	[Fact]
	public void RunWalksInScrollsWrapsAndScores()
	{
		Engine.Tap("StartButton");
		Engine.Tap(Vector3.zero);
		Engine.Run(2);
		Assert.True(Runner.transform.position.x > 0);
		// The score is RunDistance over 80, cut to a whole number: 1850 gives "23m".
		Assert.Equal((int)(backController.RunDistance / 80) + "m", GameObject.Find("ScoreFrame").GetComponent<tk2dTextMesh>().text);
		Assert.True(GameObject.Find("back2").transform.position.x < 0);
		// Each sea piece stays between -828 and 828, with slack of one frame's scroll at 1700 per
		// second, about 28.3, below the left edge.
		Assert.All(Engine.objects.Where(o => o.tag == "sea"), sea => Assert.InRange(sea.transform.position.x, -828 - 1700 * Engine.FrameTime, 828));
		Assert.All(Engine.objects.Where(o => o.tag == "wave"), wave => Assert.InRange(wave.transform.position.x, -550, 550));
	}

	[Fact]
	public void FirstJumpComesAt1400AndAHeldTapInTheSeaIsAJustJump()
	{
		StartRun();
		Assert.InRange(backController.RunDistance, 1400, 1400 + 950 * Engine.FrameTime);
		// At y -226 the runner's 2×2 box overlaps only the sea trigger (-242.5 to -222.5), not
		// early (-222.5 to -202.5) nor later (-263 to -242.5).
		Assert.Equal("sound: justMusicEffect\njust\n", TapWhenFallenTo(-226));
		Assert.Equal("main_effect_just", Effect);
		Assert.True(Body.velocity.y > 600);
	}

	[Fact]
	public void EarlyAndLateJumpsEachTakeATenthOffForceAndEveryScrollSpeed()
	{
		StartRun();
		float wave = backController.wavespeed;
		// At -202.5 the box reaches into early only; at -244 into later only, since its top, -243,
		// is below the sea's lower edge, -242.5.
		Assert.Contains("early", TapWhenFallenTo(-202.5f));
		Assert.Equal("main_effect_early", Effect);
		Assert.Equal(585, Runner.force, 2);
		Assert.Contains("later", TapWhenFallenTo(-244));
		Assert.Equal("main_effect_late", Effect);
		// After an early and a late jump each value is its start × 0.81, for example force 650 →
		// 526.5; wave is read after StartRun as its start.
		Assert.Equal(new[] { 650, 400, 950, 1700, wave }.Select(v => v * 0.9f * 0.9f),
			new[] { Runner.force, backController.back2speed, backController.back3speed, backController.seaspeed, backController.wavespeed });
	}

	[Fact]
	public void ATapInTheSkyEndsTheRunWithASplashThenResults()
	{
		StartRun();
		Engine.Run(0.3f);
		Assert.Contains("die in the sky", Output(() => Engine.Tap(Vector3.zero)));
		Assert.Equal("PlayerDie", Runner.GetComponent<tk2dSpriteAnimator>().clipName);
		Assert.False(Answers("PauseButton"));
		Until(() => !backController.backisrunning);
		Assert.Equal("WaterDie", GameObject.Find("waterDie").GetComponent<tk2dSpriteAnimator>().clipName);
		float sea = GameObject.Find("sea").transform.position.x;
		Engine.Run(1.55f);
		Assert.Null(GameObject.Find("EndingPrefab"));
		Assert.Equal(sea, GameObject.Find("sea").transform.position.x);
		Engine.Run(0.1f);
		Assert.NotNull(GameObject.Find("EndingPrefab"));
	}

	[Fact]
	public void AnyTapOnceForceIsBelow300EndsTheRun()
	{
		StartRun();
		Runner.force = 299;
		Assert.Equal("force is less\n", TapWhenFallenTo(-226));
	}

	[Fact]
	public void TopThreeTakeTheScoreInItsPlace()
	{
		StartRun();
		Until(() => player.isDeath);
		int s = player.Score;
		// The saved top three, then the top three after a run of score s.
		int[][] cases = {
			new[] { s - 1, 5, 1, s, s - 1, 5 },
			new[] { s, 5, 1, s, s, 5 },
			new[] { s + 9, 5, 1, s + 9, s, 5 },
			new[] { s + 9, s + 8, 1, s + 9, s + 8, s },
		};
		foreach(int[] top in cases)
		{
			// Each case saves a top three, replays level 1 to the next death and compares the
			// rows; for score s with s, 5, 1 saved, the new row is s, s, 5.
			PlayerPrefs.SetInt("5a", top[0]);
			PlayerPrefs.SetInt("5b", top[1]);
			PlayerPrefs.SetInt("5c", top[2]);
			EndingFrameController.isNewRecord = false;
			Engine.LoadLevel(1);
			Until(() => player.isDeath);
			Assert.Equal(top.Skip(3), new[] { PlayerPrefs.GetInt("5a"), PlayerPrefs.GetInt("5b"), PlayerPrefs.GetInt("5c") });
			// Only a new best sets the badge; a score equal to the best goes second without it.
			Assert.Equal(top == cases[0], EndingFrameController.isNewRecord);
		}
	}

	[Fact]
	public void ResultsSlideInShowTheScoresAndLeadOnToReplayOrTitle()
	{
		// With the first two at 0, a new best shifts them down, giving score, 0, 0 whatever 5c
		// held.
		PlayerPrefs.SetInt("5a", 0);
		PlayerPrefs.SetInt("5b", 0);
		StartRun();
		SinkToResults();
		Engine.Run(1.1f);
		Assert.Equal(Vector3.zero, GameObject.Find("EndingPrefab").transform.position);
		Assert.Equal(player.Score + "m", GameObject.Find("endingScore").GetComponent<tk2dTextMesh>().text);
		Assert.Equal(player.Score + "m\n0m\n0m", GameObject.Find("endingtopScore").GetComponent<tk2dTextMesh>().text);
		Assert.NotNull(GameObject.Find("newrecord"));
		Engine.Tap("ending_ReplayButton");
		Assert.False(EndingFrameController.isNewRecord);
		SinkToResults();
		Engine.Frame();
		Assert.Null(GameObject.Find("newrecord"));
		Engine.Tap("BackTitleButton_ending");
		Assert.NotNull(GameObject.Find("Title"));
	}

	[Fact]
	public void PauseStopsTimeAndTapsUntilContinue()
	{
		StartRun();
		Engine.Tap("PauseButton");
		Assert.False(Answers("PauseButton"));
		// With timeScale 0, deltaTime is 0, so the engine skips physics and the runner cannot
		// move; the tap leaves the run alive.
		Vector3 stopped = Runner.transform.position;
		Engine.Tap(Vector3.zero);
		Engine.Run(1);
		Assert.Equal(stopped, Runner.transform.position);
		Assert.False(player.isDeath);
		Engine.Tap("BackgameButton");
		Assert.Equal(1, Time.timeScale);
		Assert.True(Answers("PauseButton"));
		Assert.Null(GameObject.Find("PausePrefab"));
		Engine.Frame();
		Assert.NotEqual(stopped, Runner.transform.position);
	}

	[Fact]
	public void BackToTitleFromPauseLeavesTheNextRunAbleToEnd()
	{
		StartRun();
		Engine.Tap("PauseButton");
		Engine.Tap("BacktitleButton");
		// Time.timeScale is static and outlives the level load; left at 0, the next run would
		// never move.
		Assert.Equal(1, Time.timeScale);
		StartRun();
		SinkToResults();
	}

	[Fact]
	public void EscapeQuitsOnlyWhenPressedTwiceWithinAFifthOfASecond()
	{
		// Escape presses 0.3 seconds apart (18 frames) do not quit; the third, 0.1 seconds (6
		// frames) after the second, does.
		Engine.Escape();
		Engine.Run(0.3f);
		Engine.Escape();
		Assert.False(Application.hasQuit);
		Engine.Run(0.1f);
		Engine.Escape();
		Assert.True(Application.hasQuit);
	}

	[Fact]
	public void EachSceneSwitchesTheLoopingMusicAndButtonsClickOnce()
	{
		Assert.True(Music.loop);
		Assert.Equal("sound: buttonMusicEffect\n", Output(() => Engine.Tap("StartButton")));
		Assert.Equal("music: inGameBackMusic\n", Output(() => Engine.Tap(Vector3.zero)));
		PlayerPrefs.SetInt("soundEffectState", 1);
		// 1 is turnOff, so the run's end writes no sound line, only its print and the results
		// music.
		Assert.Equal("deep die\nmusic: resultBackMusic\n", Output(SinkToResults));
		Assert.Equal("music: titleBackMusic\nturnOn\nmusic: backTitleMusic\n", Output(() => { Engine.Tap("BackTitleButton_ending"); Engine.Frame(); }));
	}
}
