// Stand-in for iTween, which cannot be had here: a straight move over game time. Not iTween's code.
using UnityEngine;

public class iTween : MonoBehaviour {
	private Vector3 from;
	private Vector3 to;
	private float seconds;
	private float elapsed;

	/// <summary>Moves the object to the point over that many seconds of game time.</summary>
	public static void MoveTo(GameObject target, Vector3 position, float time)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.from = target.transform.position;
		tween.to = position;
		tween.seconds = time;
	}

	private void Update()
	{
		elapsed = System.Math.Min(elapsed + Time.deltaTime, seconds);
		transform.position = from + (to - from) * (elapsed / seconds);
	}
}
