// The start: does the engine's part for the game's scripts. It loads level 0, then reads one
// command a line until the input ends or the game quits:
//   tap NAME | tap X Y | press X Y | release | esc | wait SECONDS | look
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program {
	public static void Main()
	{
		Engine.LoadLevel(0);
		Engine.Frame();
		string line;
		while(!Application.hasQuit && (line = Console.ReadLine()) != null)
		{
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			Func<int, float> number = i => float.Parse(words[i], CultureInfo.InvariantCulture);
			switch(words.FirstOrDefault())
			{
				case "tap":
					if(words.Length == 2) Engine.Tap(words[1]);
					else Engine.Tap(new Vector3(number(1), number(2)));
					break;
				case "press": Engine.Press(new Vector3(number(1), number(2))); break;
				case "release": Engine.Release(); break;
				case "esc": Engine.Escape(); break;
				case "wait": Engine.Run(number(1)); break;
				case "look": Look(); break;
			}
		}
	}

	/// <summary>Every active object with its position and what it shows.</summary>
	private static void Look()
	{
		foreach(GameObject shown in Engine.objects.Where(o => o.activeInHierarchy))
		{
			tk2dTextMesh text = shown.GetComponent<tk2dTextMesh>();
			tk2dBaseSprite sprite = shown.GetComponent<tk2dBaseSprite>();
			tk2dSpriteAnimator animation = shown.GetComponent<tk2dSpriteAnimator>();
			tk2dUIItem button = shown.GetComponent<tk2dUIItem>();
			AudioSource music = shown.GetComponent<AudioSource>();
			Console.WriteLine("  " + shown.name + " " + shown.transform.position
				+ (text == null ? "" : " text \"" + text.text + "\"")
				+ (sprite == null ? "" : " sprite " + sprite.spriteName)
				+ (animation == null ? "" : " animation " + animation.clipName)
				+ (button == null || button.enabled ? "" : " (not answering)")
				+ (music == null || music.clip == null ? "" : " music " + music.clip.name + (music.mute ? " (muted)" : "")));
		}
	}
}
