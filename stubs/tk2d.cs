// Stand-in for 2D Toolkit (tk2d), which cannot be had here: its UI buttons, text and sprites keep
// what they would show, so that it can be read. Not tk2d's code.
using UnityEngine;

/// <summary>
/// A button: OnClick fires when a press and its release both land on its collider while it is
/// enabled and active; it then also sends its message to the target, if one is set.
/// </summary>
public class tk2dUIItem : MonoBehaviour {
	public event System.Action OnClick;
	public GameObject sendMessageTarget;
	public string SendMessageOnClickMethodName;

	internal void Click()
	{
		if(OnClick != null)
		{
			OnClick();
		}
		if(sendMessageTarget != null)
		{
			sendMessageTarget.SendMessage(SendMessageOnClickMethodName);
		}
	}
}

/// <summary>
/// The scene's input pass for tk2dUIItem; the scenes place it first, so it runs before the other
/// scripts' Update.
/// </summary>
public class tk2dUIManager : MonoBehaviour {
	private tk2dUIItem pressed;

	private void Update()
	{
		if(Input.GetMouseButtonDown(0))
		{
			pressed = ItemAtMouse();
		}
		if(Input.GetMouseButtonUp(0))
		{
			if(pressed != null && ItemAtMouse() == pressed)
			{
				pressed.Click();
			}
			pressed = null;
		}
	}

	private static tk2dUIItem ItemAtMouse()
	{
		Vector3 point = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		tk2dUIItem top = null;
		foreach(GameObject item in Engine.objects)
		{
			tk2dUIItem button = item.GetComponent<tk2dUIItem>();
			if(button != null && button.enabled && item.activeInHierarchy && item.GetComponent<Collider2D>().Contains(point))
			{
				top = button;
			}
		}
		return top;
	}
}

public class tk2dTextMesh : MonoBehaviour {
	public string text;
}

public class tk2dBaseSprite : MonoBehaviour {
	public string spriteName;
	public void SetSprite(string name) { spriteName = name; }
}

public class tk2dSprite : tk2dBaseSprite {
}

public class tk2dSlicedSprite : tk2dBaseSprite {
}

public class tk2dSpriteAnimator : MonoBehaviour {
	public string clipName;
	public void Play(string name) { clipName = name; }
}
