// Stand-in for the Unity engine, not the engine: only the members that the game's scripts, the
// example host and the tests call, doing the plain work the scripts rely on. Nothing is drawn and
// no sound is played. Engine is the stand-in's own small frame loop for the host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine {

	public class Object {
		public string name;

		public static void DontDestroyOnLoad (Object target) {
			Engine.kept.Add(target as GameObject ?? ((Component)target).gameObject);
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public Transform transform;
		public bool activeSelf { get; private set; } = true;
		internal List<Component> components = new List<Component>();

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		/// <summary>
		/// In this stub SetActive only sets the flag; Unity also calls OnEnable or OnDisable and
		/// deactivates the object's children.
		/// </summary>
		public void SetActive (bool value) {
			activeSelf = value;
		}

		public Component AddComponent (Type type) {
			Component component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T AddComponent<T> () where T : Component {
			return (T)AddComponent(typeof(T));
		}

		public T GetComponent<T> () where T : Component {
			return components.OfType<T>().FirstOrDefault();
		}

		public static GameObject Find (string name) {
			return Engine.objects.FirstOrDefault(o => o.activeSelf && o.name == name);
		}

		/// <summary>
		/// A tag no object carries gives an empty array here; Unity throws for a tag not defined in
		/// the project.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag (string tag) {
			return Engine.objects.Where(o => o.activeSelf && o.tag == tag).ToArray();
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

		public T GetComponent<T> () where T : Component {
			return gameObject.GetComponent<T>();
		}
	}

	public class Transform : Component {
		public Vector3 position;
		public Vector3 localScale = new Vector3(1, 1, 1);
	}

	public class MonoBehaviour : Component {
		public void StartCoroutine (IEnumerator routine) {
			Engine.Resume(this, routine);
		}
	}

	/// <summary>
	/// The frame loop. Frame runs Start once for each new script, Update on the active ones, then
	/// the coroutines that are due: a WaitForSeconds(t) is due once t seconds of scaled time have
	/// passed since it was yielded, and one yielded while the coroutines run waits for the next
	/// frame. Load switches to the scene that LoadScene asked for.
	/// </summary>
	public static class Engine {
		internal static List<GameObject> objects = new List<GameObject>();
		internal static HashSet<GameObject> kept = new HashSet<GameObject>();
		static HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
		static List<(MonoBehaviour owner, IEnumerator steps, double wake)> waiting = new List<(MonoBehaviour, IEnumerator, double)>();
		static double time;

		public static void Reset () {
			objects.Clear();
			kept.Clear();
			started.Clear();
			waiting.Clear();
			PlayerPrefs.values.Clear();
			Time.timeScale = 1f;
			SceneManager.active = null;
		}

		public static void Frame (float step) {
			Time.deltaTime = step * Time.timeScale;
			time += Time.deltaTime;
			List<MonoBehaviour> scripts = objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
			foreach (MonoBehaviour script in scripts) {
				if (started.Add(script)) {
					Call(script, "Start");
				}
			}
			foreach (MonoBehaviour script in scripts) {
				if (script.gameObject.activeSelf && objects.Contains(script.gameObject)) {
					Call(script, "Update");
				}
			}
			foreach (var routine in waiting.ToList()) {
				if (routine.wake <= time + 1e-6 && waiting.Remove(routine)) {
					Resume(routine.owner, routine.steps);
				}
			}
			Input.mousedown = Input.mouseup = false;
			Input.keydown = KeyCode.None;
		}

		/// <summary>Drops the old scene but what DontDestroyOnLoad kept, and returns the new scene's name, or null.</summary>
		public static string Load () {
			string scene = SceneManager.requested;
			if (scene != null) {
				SceneManager.requested = null;
				SceneManager.active = scene;
				objects.RemoveAll(o => !kept.Contains(o));
				waiting.RemoveAll(r => !objects.Contains(r.owner.gameObject));
			}
			return scene;
		}

		/// <summary>As in Unity, an exception in a script is logged and the frame goes on; a coroutine that throws ends.</summary>
		internal static void Resume (MonoBehaviour owner, IEnumerator steps) {
			try {
				if (steps.MoveNext()) {
					WaitForSeconds wait = steps.Current as WaitForSeconds;
					waiting.Add((owner, steps, time + (wait == null ? 0 : wait.seconds)));
				}
			} catch (Exception e) {
				Debug.Log(e);
			}
		}

		static void Call (MonoBehaviour script, string method) {
			try {
				script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(script, null);
			} catch (TargetInvocationException e) {
				Debug.Log(e.InnerException);
			}
		}
	}

	public class WaitForSeconds {
		public float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}

	public struct Vector2 {
		public float x, y;
		public static Vector2 zero { get { return new Vector2(0, 0); } }

		public Vector2 (float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static implicit operator Vector3 (Vector2 v) { return new Vector3(v.x, v.y, 0); }
		public static implicit operator Vector2 (Vector3 v) { return new Vector2(v.x, v.y); }
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		/// <summary>
		/// Exact comparison here; Unity's == treats vectors within about 1e-5 of each other as
		/// equal.
		/// </summary>
		public static bool operator == (Vector3 a, Vector3 b) { return a.x == b.x && a.y == b.y && a.z == b.z; }
		public static bool operator != (Vector3 a, Vector3 b) { return !(a == b); }
		public override bool Equals (object other) { return other is Vector3 v && this == v; }
		public override int GetHashCode () { return (x, y, z).GetHashCode(); }
		public override string ToString () { return "(" + x + ", " + y + ", " + z + ")"; }
	}

	public struct Color {
		public float r, g, b, a;

		public Color (float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public struct Bounds {
		public Vector3 size;
	}

	public class Sprite : Object {
		/// <summary>
		/// Every sprite here is 1 by 1 unit; in Unity the bounds follow the texture size and pixels
		/// per unit.
		/// </summary>
		public Bounds bounds = new Bounds { size = new Vector3(1, 1, 0) };
	}

	public class SpriteRenderer : Component {
		public Sprite sprite;
	}

	/// <summary>Loads a sprite from Resources/PATH.png beside the program; null where there is none.</summary>
	public static class Resources {
		static Dictionary<string, Sprite> loaded = new Dictionary<string, Sprite>();

		/// <summary>
		/// Here a path loads only when a PNG exists under Resources beside the program, giving an
		/// imageless sprite named after the file, and a miss is cached as null; Unity loads assets
		/// built from the project's Resources folders.
		/// </summary>
		public static T Load<T> (string path) where T : Object {
			if (!loaded.ContainsKey(path)) {
				bool found = File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png"));
				loaded[path] = found ? new Sprite { name = Path.GetFileName(path) } : null;
			}
			return loaded[path] as T;
		}
	}

	/// <summary>An orthographic camera at its object's position.</summary>
	public class Camera : Component {
		public float orthographicSize = 5f;

		public static Camera main {
			get { return GameObject.FindGameObjectsWithTag("MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
		}

		float width { get { return orthographicSize * 2 * Screen.width / Screen.height; } }

		public Vector3 ViewportToWorldPoint (Vector3 p) {
			return new Vector3(transform.position.x + (p.x - 0.5f) * width, transform.position.y + (p.y - 0.5f) * orthographicSize * 2, transform.position.z + p.z);
		}

		public Vector3 WorldToViewportPoint (Vector3 p) {
			return new Vector3((p.x - transform.position.x) / width + 0.5f, (p.y - transform.position.y) / (orthographicSize * 2) + 0.5f, p.z - transform.position.z);
		}

		public Vector3 ScreenToViewportPoint (Vector3 p) {
			return new Vector3(p.x / Screen.width, p.y / Screen.height, p.z);
		}

		public Vector3 ViewportToScreenPoint (Vector3 p) {
			return new Vector3(p.x * Screen.width, p.y * Screen.height, p.z);
		}

		public Vector3 ScreenToWorldPoint (Vector3 p) {
			return ViewportToWorldPoint(ScreenToViewportPoint(p));
		}
	}

	public static class Screen {
		public static int width = 1920, height = 1080;
	}

	public static class Time {
		public static float deltaTime, timeScale = 1f;
	}

	public static class Mathf {
		public static int FloorToInt (float f) { return (int)Math.Floor(f); }
		public static int Min (int a, int b) { return Math.Min(a, b); }
	}

	public static class Random {
		static System.Random generator = new System.Random();

		public static void InitState (int seed) { generator = new System.Random(seed); }
		/// <summary>
		/// Built on System.Random, so a seed gives a different sequence than Unity's generator does
		/// for the same seed.
		/// </summary>
		public static int Range (int min, int max) { return generator.Next(min, max); }
	}

	public enum KeyCode { None, Escape }

	/// <summary>The host sets the pointer and the buttons; down, up and keydown last one frame.</summary>
	public static class Input {
		public static Vector3 mousePosition;
		public static bool mousedown, mouseheld, mouseup;
		public static KeyCode keydown;

		public static bool GetMouseButtonDown (int button) { return button == 0 && mousedown; }
		public static bool GetMouseButton (int button) { return button == 0 && mouseheld; }
		public static bool GetMouseButtonUp (int button) { return button == 0 && mouseup; }
		public static bool GetKeyDown (KeyCode key) { return key == keydown; }
	}

	public class Collider2D : Component {
	}

	public class BoxCollider2D : Collider2D {
		public Vector2 size = new Vector2(1, 1);
	}

	public struct RaycastHit2D {
		public Collider2D collider;
	}

	public static class Physics2D {
		/// <summary>The nearest active box that holds the point; the direction is not used.</summary>
		public static RaycastHit2D Raycast (Vector2 origin, Vector2 direction) {
			// The box size is used as given; in Unity a BoxCollider2D's size is scaled by its
			// object's transform.
			BoxCollider2D hit = Engine.objects.Where(o => o.activeSelf).Select(o => o.GetComponent<BoxCollider2D>())
				.Where(b => b != null && Math.Abs(origin.x - b.transform.position.x) <= b.size.x / 2 && Math.Abs(origin.y - b.transform.position.y) <= b.size.y / 2)
				.OrderBy(b => b.transform.position.z).FirstOrDefault();
			return new RaycastHit2D { collider = hit };
		}
	}

	public static class PlayerPrefs {
		internal static Dictionary<string, object> values = new Dictionary<string, object>();

		/// <summary>
		/// Values live in memory until Engine.Reset; Unity's PlayerPrefs are kept on disk between
		/// runs.
		/// </summary>
		public static int GetInt (string key) { return values.TryGetValue(key, out object v) && v is int i ? i : 0; }
		public static void SetInt (string key, int value) { values[key] = value; }
		public static string GetString (string key) { return values.TryGetValue(key, out object v) && v is string s ? s : ""; }
		public static void SetString (string key, string value) { values[key] = value; }
	}

	public class AudioSource : Component {
		public bool mute;

		public void Play () {
		}
	}

	public class RectTransform : Component {
		public Vector2 sizeDelta;
	}

	public static class Debug {
		public static void Log (object message) { Console.Error.WriteLine(message); }
	}
}
