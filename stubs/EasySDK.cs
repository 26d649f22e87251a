// Stand-in for the phone's share and exit SDK, which cannot be had here: the share sheet is
// standard output, and exit goes through Application.Quit. Not the SDK's code.
using UnityEngine;

public static class EasySDK {
	public static void CallShare(string text, string title)
	{
		System.Console.WriteLine("share: " + title + ": " + text);
	}

	public static void CallExit()
	{
		Application.Quit();
	}
}
