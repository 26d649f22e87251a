// Stand-in for the game's scenes (level 0, the title; level 1, the run) and its Resources prefabs
// (PausePrefab, EndingPrefab), which are engine assets not in this source. Built in code with only
// the objects the scripts find by name or are handed, and their components. Art is blank: a sprite
// keeps only its name; clips are AudioClips named after their fields. The screen is 640×1136 pixels
// centred on the world origin.
using UnityEngine;

public static class Scenes {

	public static void Level(int index)
	{
		Make("tk2dUIManager", 0, 0).AddComponent<tk2dUIManager>();
		if(index == 0)
		{
			TitleButtonController title = Add<TitleButtonController>(Make("Title", 0, 0));
			title.helpFrame = Make("HelpFrame", 0, 0);
			title.helpFrame.SetActive(false);
			Button("AudioButton", -200, -450).gameObject.AddComponent<tk2dSlicedSprite>();
			tk2dUIItem share = Button("ShareButton", 200, -450);
			share.gameObject.AddComponent<ShareButton>();
			share.sendMessageTarget = share.gameObject;
			share.SendMessageOnClickMethodName = "Button_share";
			Button("HelpButton", 0, -300);
			Button("StartButton", 0, -150);
		}
		else
		{
			GameObject runner = Make("player", -200, -190);
			runner.AddComponent<Rigidbody2D>().gravityScale = 0;
			runner.AddComponent<Collider2D>().size = new Vector2(2, 2);
			runner.AddComponent<tk2dSpriteAnimator>();
			player body = Add<player>(runner);
			body.waterJump = Hidden(Make("waterJump", -200, -210, runner));
			body.waterJump.AddComponent<tk2dSpriteAnimator>();
			body.waterDie = Hidden(Make("waterDie", -200, -210, runner));
			body.waterDie.AddComponent<tk2dSpriteAnimator>();
			body.effect = Hidden(Make("effect", -200, -120, runner));
			body.effect.AddComponent<tk2dSprite>();
			body.effect.AddComponent<EffectController>();
			body.pauseButton = Button("PauseButton", -270, 520).gameObject;
			Add<PauseButtonController>(body.pauseButton);
			body.ScoreFrame = Make("ScoreFrame", 0, 480);
			body.ScoreFrame.AddComponent<tk2dTextMesh>();
			Layer("back2", 0, 100);
			Layer("back2", 1280, 100);
			Layer("back3", 0, -50);
			Trigger(Layer("sea", 0, -232.5f), 828, 20);
			Trigger(Layer("sea", 828, -232.5f), 828, 20);
			Layer("backstart", 0, -300);
			for(int i = 0; i < 3; i++)
			{
				Layer("cloud", 0, 0);
				Layer("wave", 0, 0);
			}
			// Above the sea trigger an early tap, below it a late one; above -202.5 a tap is in the sky.
			Trigger(Make("early", 0, -212.5f), 1280, 20).tag = "early";
			Trigger(Make("later", 0, -252.75f), 1280, 20.5f).tag = "later";
		}
		Make("Quit", 0, 0).AddComponent<Quit>();
	}

	public static void Prefab(string path)
	{
		if(path == "PausePrefab")
		{
			GameObject root = Make(path, 0, 0);
			Add<PauseFrameController>(root);
			Button("BackgameButton", 0, 80, root);
			Button("BacktitleButton", 0, -80, root);
		}
		else
		{
			// Placed below the screen, so that it slides in to the centre.
			GameObject root = Make(path, 0, -1136);
			EndingFrameController ending = Add<EndingFrameController>(root);
			Button("ending_ReplayButton", -150, -1436, root);
			Button("BackTitleButton_ending", 150, -1436, root);
			ending.endingScore = Make("endingScore", 0, -936, root);
			ending.endingScore.AddComponent<tk2dTextMesh>();
			ending.endingtopScore = Make("endingtopScore", 0, -1136, root);
			ending.endingtopScore.AddComponent<tk2dTextMesh>();
			ending.newrecord = Make("newrecord", 0, -836, root);
		}
	}

	/// <summary>Makes an object at a world point; the first object of a prefab is its root.</summary>
	private static GameObject Make(string name, float x, float y, GameObject parent = null)
	{
		GameObject made = new GameObject(name);
		made.transform.parent = parent == null ? null : parent.transform;
		made.transform.position = new Vector3(x, y);
		return made;
	}

	/// <summary>Adds the script with each of its AudioClip fields set to a clip of that name.</summary>
	private static T Add<T>(GameObject target) where T : Component, new()
	{
		T script = target.AddComponent<T>();
		foreach(System.Reflection.FieldInfo field in typeof(T).GetFields())
		{
			if(field.FieldType == typeof(AudioClip))
			{
				field.SetValue(script, new AudioClip { name = field.Name });
			}
		}
		return script;
	}

	private static tk2dUIItem Button(string name, float x, float y, GameObject parent = null)
	{
		GameObject button = Make(name, x, y, parent);
		button.AddComponent<Collider2D>().size = new Vector2(260, 100);
		return button.AddComponent<tk2dUIItem>();
	}

	private static GameObject Hidden(GameObject target)
	{
		target.SetActive(false);
		return target;
	}

	private static GameObject Layer(string tag, float x, float y)
	{
		GameObject layer = Make(tag, x, y);
		layer.tag = tag;
		layer.AddComponent<backController>();
		return layer;
	}

	private static GameObject Trigger(GameObject target, float width, float height)
	{
		Collider2D trigger = target.AddComponent<Collider2D>();
		trigger.size = new Vector2(width, height);
		trigger.isTrigger = true;
		return target;
	}
}
