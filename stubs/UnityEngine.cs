// Stand-in for the Unity engine, which cannot be had here: only the members the game's scripts call,
// and a plain frame loop (Engine) that runs them. Not Unity's code; positions are pixels.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public string name;

		public static void Destroy(Object obj)
		{
			// Only a GameObject can be passed here; Unity also destroys a single component, which
			// this cast rejects with InvalidCastException.
			Engine.destroyed.Add((GameObject)obj);
		}

		/// <summary>Builds the prefab named like the original anew, at the given position.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// Unlike Unity, which copies the given object and appends (Clone) to the copy's name,
			// this rebuilds the prefab from Scenes by name, keeps that name and ignores the
			// rotation.
			GameObject clone = Engine.Build(() => Scenes.Prefab(original.name), true)[0];
			clone.transform.position = position;
			return clone;
		}

		public static void DontDestroyOnLoad(Object target)
		{
			((GameObject)target).kept = true;
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		internal bool started;

		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }

		public T GetComponentInChildren<T>() where T : Component
		{
			return GetComponent<T>() ?? Engine.objects.Where(o => o.transform.parent == transform)
				.Select(o => o.transform.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
		}

		internal object Call(string methodName, params object[] args)
		{
			MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return method == null ? null : method.Invoke(this, args);
		}
	}

	public class Behaviour : Component {
		/// <summary>
		/// A plain field in this stub: setting it calls no OnEnable or OnDisable, as Unity would.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		public static void print(object message) { System.Console.WriteLine(message); }

		/// <summary>Runs the coroutine up to its first yield, and on from the frame loop.</summary>
		public void StartCoroutine(string methodName)
		{
			Engine.Step(new Engine.Routine { owner = this, steps = (IEnumerator)Call(methodName) });
		}
	}

	public class Transform : Component {
		public Transform parent;
		private Vector3 localPosition;

		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public void Translate(Vector3 translation) { position += translation; }
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public bool activeSelf = true;
		public readonly Transform transform;
		internal bool kept;
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			Engine.objects.Add(this);
		}

		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public static GameObject Find(string name)
		{
			return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		}

		/// <summary>
		/// Only sets the flag; Unity also runs OnEnable or OnDisable on the object's components,
		/// and this does not.
		/// </summary>
		public void SetActive(bool value) { activeSelf = value; }

		public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }

		/// <summary>Wakes the component at once unless a level or prefab is still being built.</summary>
		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add(component);
			if(!Engine.building)
			{
				Engine.Wake(component);
			}
			return component;
		}

		public void SendMessage(string methodName, params object[] args)
		{
			foreach(Component component in components.ToList())
			{
				component.Call(methodName, args);
			}
		}
	}

	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
		public static readonly Vector3 zero = new Vector3(0, 0), left = new Vector3(-1, 0), right = new Vector3(1, 0);
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y); }
		public override string ToString() { return "(" + x.ToString("0.#") + ", " + y.ToString("0.#") + ")"; }
	}

	public struct Quaternion {
		public static readonly Quaternion identity = new Quaternion();
	}

	public static class Time {
		public static float timeScale = 1;
		public static float deltaTime;
		public static float time;
	}

	public enum KeyCode { Escape }

	public static class Input {
		internal static bool down, up, held, escape;
		public static Vector3 mousePosition;
		/// <summary>
		/// The button and key arguments are ignored, so every button index and key reads the same
		/// state, unlike Unity.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return down; }
		public static bool GetMouseButtonUp(int button) { return up; }
		public static bool GetMouseButton(int button) { return held; }
		public static bool GetKeyDown(KeyCode key) { return escape; }
	}

	/// <summary>The screen is 640×1136 pixels with the world origin at its centre.</summary>
	public class Camera {
		public static readonly Camera main = new Camera();
		public Vector3 ScreenToWorldPoint(Vector3 position) { return position - new Vector3(320, 568); }
	}

	public static class Application {
		public static bool hasQuit;
		public static void LoadLevel(int index) { Engine.nextLevel = index; }
		public static void Quit() { hasQuit = true; }
	}

	public static class Resources {
		/// <summary>The prefab is built outside the scene, so it only serves as a template.</summary>
		public static Object Load(string path)
		{
			return Engine.Build(() => Scenes.Prefab(path), false)[0];
		}
	}

	/// <summary>Kept in a file, so saved values survive a restart.</summary>
	public static class PlayerPrefs {
		private const string File = "PlayerPrefs.txt";
		private static Dictionary<string, int> values;

		/// <summary>Read from the file on first use.</summary>
		private static Dictionary<string, int> Values
		{
			get
			{
				if(values == null)
				{
					values = System.IO.File.Exists(File) ? System.IO.File.ReadAllLines(File).Select(l => l.Split('='))
						.ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();
				}
				return values;
			}
		}

		public static int GetInt(string key)
		{
			int value;
			return Values.TryGetValue(key, out value) ? value : 0;
		}

		public static void SetInt(string key, int value)
		{
			Values[key] = value;
			// Writes the whole file on every set; Unity keeps changes in memory until
			// PlayerPrefs.Save or quitting.
			System.IO.File.WriteAllLines(File, values.Select(p => p.Key + "=" + p.Value));
		}
	}

	public static class Random {
		private static readonly System.Random random = new System.Random();
		/// <summary>
		/// NextDouble is below 1, so max itself is never returned; Unity's float Range can return
		/// it.
		/// </summary>
		public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
	}

	public class Rigidbody2D : Component {
		public Vector2 velocity;
		public float gravityScale = 1;
	}

	/// <summary>A box of the given size centred on its object.</summary>
	public class Collider2D : Behaviour {
		public Vector2 size;
		public bool isTrigger;

		public bool Contains(Vector3 point)
		{
			Vector3 d = point - transform.position;
			return System.Math.Abs(d.x) <= size.x / 2 && System.Math.Abs(d.y) <= size.y / 2;
		}

		internal bool Overlaps(Collider2D other)
		{
			Vector3 d = other.transform.position - transform.position;
			return System.Math.Abs(d.x) < (size.x + other.size.x) / 2 && System.Math.Abs(d.y) < (size.y + other.size.y) / 2;
		}
	}

	public class AudioClip : Object {
	}

	/// <summary>Plays nothing: it keeps the music it holds and writes each clip it starts.</summary>
	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool loop, mute;

		public void Play() { System.Console.WriteLine("music: " + clip.name); }
		public void PlayOneShot(AudioClip oneShot) { System.Console.WriteLine("sound: " + oneShot.name); }
	}

	public class WaitForSeconds {
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>
	/// The engine's frame loop, and the taps, Escape and waits that the start and the tests drive it with.
	/// </summary>
	public static class Engine {
		public const float FrameTime = 1f / 60;
		public static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<GameObject> destroyed = new List<GameObject>();
		internal static int nextLevel = -1;
		internal static bool building;
		private static readonly List<Routine> routines = new List<Routine>();

		internal class Routine {
			public MonoBehaviour owner;
			public IEnumerator steps;
			public float resumeAt;
		}

		/// <summary>Builds objects, then wakes them once all exist, or leaves them out of the scene.</summary>
		internal static List<GameObject> Build(System.Action make, bool inScene)
		{
			int first = objects.Count;
			building = true;
			make();
			building = false;
			List<GameObject> made = objects.GetRange(first, objects.Count - first);
			if(!inScene)
			{
				objects.RemoveRange(first, made.Count);
				return made;
			}
			foreach(Component component in made.Where(o => o.activeInHierarchy).SelectMany(o => o.components))
			{
				Wake(component);
			}
			return made;
		}

		internal static void Wake(Component component)
		{
			component.Call("Awake");
			component.Call("OnEnable");
		}

		internal static void Step(Routine routine)
		{
			if(routine.steps.MoveNext())
			{
				WaitForSeconds wait = routine.steps.Current as WaitForSeconds;
				routine.resumeAt = Time.time + (wait == null ? 0 : wait.seconds);
				routines.Add(routine);
			}
		}

		public static void LoadLevel(int index)
		{
			foreach(GameObject gone in objects.Where(o => !o.kept).ToList())
			{
				End(gone);
			}
			Build(() => Scenes.Level(index), true);
		}

		private static void End(GameObject gone)
		{
			if(!objects.Contains(gone))
			{
				return;
			}
			// Only OnDisable is called on the way out; Unity would also call OnDestroy.
			foreach(Behaviour behaviour in gone.components.OfType<Behaviour>().Where(b => b.enabled && gone.activeInHierarchy))
			{
				behaviour.Call("OnDisable");
			}
			foreach(GameObject child in objects.Where(o => o.transform.parent == gone.transform).ToList())
			{
				End(child);
			}
			objects.Remove(gone);
			routines.RemoveAll(r => r.owner.gameObject == gone);
		}

		/// <summary>One frame: physics, Start and Update, coroutines, then destroys and a level load.</summary>
		public static void Frame()
		{
			// Each frame is a fixed 1/60 second scaled by timeScale, where Unity measures the real
			// frame time.
			Time.deltaTime = FrameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			if(Time.deltaTime > 0)
			{
				Physics();
			}
			foreach(MonoBehaviour behaviour in objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList())
			{
				if(!behaviour.enabled || !behaviour.gameObject.activeInHierarchy)
				{
					continue;
				}
				if(!behaviour.started)
				{
					behaviour.started = true;
					behaviour.Call("Start");
				}
				behaviour.Call("Update");
			}
			foreach(Routine routine in routines.ToList().Where(r => r.resumeAt <= Time.time))
			{
				routines.Remove(routine);
				Step(routine);
			}
			foreach(GameObject gone in destroyed)
			{
				End(gone);
			}
			destroyed.Clear();
			if(nextLevel >= 0)
			{
				LoadLevel(nextLevel);
				nextLevel = -1;
			}
			Input.down = Input.up = Input.escape = false;
		}

		/// <summary>Bodies fall by gravityScale × 9.81 and move; a body touching a trigger hears of it.</summary>
		private static void Physics()
		{
			List<Collider2D> triggers = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Collider2D>()).Where(c => c.isTrigger).ToList();
			foreach(Rigidbody2D body in objects.Select(o => o.GetComponent<Rigidbody2D>()).Where(b => b != null && b.gameObject.activeInHierarchy))
			{
				body.velocity.y -= body.gravityScale * 9.81f * Time.deltaTime;
				body.transform.position += (Vector3)body.velocity * Time.deltaTime;
				Collider2D own = body.GetComponent<Collider2D>();
				foreach(Collider2D trigger in triggers)
				{
					if(trigger != own && own.Overlaps(trigger))
					{
						// Only the moving body hears of the overlap; Unity also sends the trigger
						// message to the trigger's own object.
						body.gameObject.SendMessage("OnTriggerStay2D", trigger);
					}
				}
			}
		}

		public static void Press(Vector3 worldPoint)
		{
			Input.mousePosition = worldPoint - Camera.main.ScreenToWorldPoint(Vector3.zero);
			Input.down = Input.held = true;
			Frame();
		}

		public static void Release()
		{
			Input.held = false;
			Input.up = true;
			Frame();
		}

		public static void Tap(Vector3 worldPoint)
		{
			Press(worldPoint);
			Release();
		}

		public static void Tap(string objectName)
		{
			Tap(GameObject.Find(objectName).transform.position);
		}

		public static void Escape()
		{
			Input.escape = true;
			Frame();
		}

		public static void Run(float seconds)
		{
			for(int frame = 0; frame < (int)System.Math.Round(seconds / FrameTime); frame++)
			{
				Frame();
			}
		}
	}
}
