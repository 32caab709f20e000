// Example host: does the part of Unity's player that the scripts need, in the engine stand-in
// (stubs/). It builds each scene as its scene file would, runs frames of 0.1 s, takes one action a
// line from standard input and prints the screen after each.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Runs the game through Engine one frame at a time. The constructor and frame build each requested
/// scene and fill the scene script's public fields by reflection. act turns one text action into
/// input and frames, and screen reads the objects and fields back as text.
/// </summary>
public class host {
	const float step = 0.1f;
	/// <summary>
	/// Lengths of the array fields, looked up by field name; a public array field missing here
	/// makes frame throw KeyNotFoundException.
	/// </summary>
	static Dictionary<string, int> arraysizes = new Dictionary<string, int> { {"arrowimg", 5}, {"patternviewbtn", 4}, {"username", 5}, {"playbtn", 4} };
	public MonoBehaviour script;

	static void Main (string[] args) {
		// Only "--seed N" given as the first two arguments sets the seed; otherwise the tick count
		// seeds it and runs differ.
		int seed = args.Length > 1 && args[0] == "--seed" ? int.Parse(args[1]) : Environment.TickCount;
		host game = new host(seed);
		Console.WriteLine(game.screen());
		string line;
		while ((line = Console.ReadLine()) != null) {
			if (line.Trim() == "") {
				continue;
			}
			Console.WriteLine();
			try {
				Console.WriteLine(game.act(line));
			} catch (Exception e) {
				Console.WriteLine("error: " + e.Message);
			}
		}
	}

	/// <summary>A new run: an empty engine, Random seeded, and the menu's scene.</summary>
	public host (int seed) {
		Engine.Reset();
		// Engine.Reset leaves this static alone. Clearing it lets menu's Start find and keep this
		// run's bgsound, rather than an object that Reset has dropped.
		menu.bgsound = null;
		UnityEngine.Random.InitState(seed);
		// LoadScene only records the request: frame builds the scene, and the new script's Start
		// runs on the following frame.
		SceneManager.LoadScene("menuscreen");
		frame();
	}

	void frame () {
		Engine.Frame(step);
		string scene = Engine.Load();
		if (scene == null) {
			return;
		}
		GameObject camera = new GameObject("Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		if (scene == "menuscreen") {
			new GameObject("bgsound").AddComponent<AudioSource>();
		} else {
			new GameObject("bg").AddComponent<SpriteRenderer>().sprite = new Sprite { name = "bg" };
			foreach (string sound in new[] {"btnsound", "winsound", "shortsound", "longsound"}) {
				new GameObject(sound).AddComponent<AudioSource>();
			}
			// Card names are rank then suit letter, "2s" up to "14c": 52 face-down cards tagged
			// notopentag, each a 1.5 by 2 tap target.
			foreach (char suit in "shdc") {
				for (int rank = 2; rank <= 14; rank++) {
					GameObject card = new GameObject(rank.ToString() + suit);
					card.tag = "notopentag";
					card.AddComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("back_card");
					card.AddComponent<BoxCollider2D>().size = new Vector2(1.5f, 2f);
				}
			}
		}
		Type type = scene == "menuscreen" ? typeof(menu) : scene == "single" ? typeof(single) : typeof(play);
		script = (MonoBehaviour)new GameObject(scene).AddComponent(type);
		// Only fields declared on the script type itself are filled; array elements are named by
		// field and index, e.g. playbtn0 to playbtn3.
		foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)) {
			if (field.FieldType.IsArray) {
				Array items = Array.CreateInstance(field.FieldType.GetElementType(), arraysizes[field.Name]);
				for (int i = 0; i < items.Length; i++) {
					items.SetValue(make(field.FieldType.GetElementType(), field.Name + i), i);
				}
				field.SetValue(script, items);
			} else {
				field.SetValue(script, make(field.FieldType, field.Name));
			}
		}
	}

	/// <summary>
	/// A component field gets a new active object of its name, and a Button also gets an Image so
	/// screen can read its sprite. A GameObject field starts inactive, and counttext also carries a
	/// Text.
	/// </summary>
	static object make (Type type, string name) {
		if (type == typeof(Sprite)) {
			return new Sprite { name = name };
		}
		GameObject item = new GameObject(name);
		if (type != typeof(GameObject)) {
			if (type == typeof(Button)) {
				item.AddComponent<Image>();
			}
			return item.AddComponent(type);
		}
		if (name == "counttext") {
			item.AddComponent<Text>();
		}
		item.SetActive(false);
		return item;
	}

	/// <summary>
	/// An unknown name makes GetField return null, so this throws NullReferenceException, which
	/// Main prints as an error.
	/// </summary>
	object field (string name, string index) {
		object value = script.GetType().GetField(name).GetValue(script);
		return index == null ? value : ((Array)value).GetValue(int.Parse(index));
	}

	/// <summary>
	/// With the 1920 by 1080 screen and the camera at the origin, world (0, 0) gives viewport (0.5,
	/// 0.5) and screen (960, 540).
	/// </summary>
	Vector3 screenpoint (Vector3 world) {
		return Camera.main.ViewportToScreenPoint(Camera.main.WorldToViewportPoint(world));
	}

	/// <summary>Runs one action, then one more frame, and returns the screen.</summary>
	public string act (string line) {
		string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// type needs an index word; the rest of the line, rejoined with single spaces, becomes the
		// text.
		if (words[0] == "type") {
			((InputField)field(words[1], words[2])).text = string.Join(" ", words.Skip(3));
		} else if (words[0] == "click") {
			((Button)field(words[1], words.ElementAtOrDefault(2))).onClick.Invoke();
			// This frame loads any scene the listener asked for, so the closing frame runs the new
			// script's Start before the screen is read.
			frame();
		} else if (words[0] == "tap") {
			// "deck" is viewport (0.9, 0.63), screen (1728, 680.4); any other word must name an
			// active object or this throws.
			Input.mousePosition = words[1] == "deck" ? Camera.main.ViewportToScreenPoint(new Vector3(0.9f, 0.63f, 0f)) : screenpoint(GameObject.Find(words[1]).transform.position);
			// Engine.Frame clears mousedown and mouseup after each frame, so this gives one
			// pressed frame and then one released frame.
			Input.mousedown = Input.mouseheld = true;
			frame();
			Input.mouseheld = false;
			Input.mouseup = true;
			frame();
		} else if (words[0] == "drag") {
			Vector3 start = screenpoint(GameObject.Find(words[1]).transform.position);
			// Holds half a second, moves in ten steps, then rests two frames before letting go.
			Vector3 end = Camera.main.ViewportToScreenPoint(new Vector3(float.Parse(words[2]), words.Length > 3 ? float.Parse(words[3]) : start.y / Screen.height, 0f));
			Input.mousePosition = start;
			Input.mousedown = Input.mouseheld = true;
			for (int i = 0; i < 6; i++) {
				frame();
			}
			for (int i = 1; i <= 12; i++) {
				// Min(i, 10) / 10 reaches the end at step 10 and holds it for steps 11 and 12;
				// step 3 is 30% of the way.
				Input.mousePosition = new Vector3(start.x + (end.x - start.x) * Math.Min(i, 10) / 10, start.y + (end.y - start.y) * Math.Min(i, 10) / 10, 0f);
				frame();
			}
			Input.mouseheld = false;
			Input.mouseup = true;
			frame();
		} else if (words[0] == "key" && words[1] == "escape") {
			Input.keydown = KeyCode.Escape;
			frame();
		} else if (words[0] == "wait") {
			// Rounds the seconds to whole frames; "wait 0" runs none, leaving only the closing
			// frame.
			for (int i = 0; i < Math.Round(double.Parse(words[1]) / step); i++) {
				frame();
			}
		} else {
			return "unknown action: " + line;
		}
		frame();
		return screen();
	}

	/// <summary>The cards that lie on screen in one hand row, left to right, by their sprites.</summary>
	string row (float low, float high) {
		return string.Join(" ", Enumerable.Range(1, 5).SelectMany(p => GameObject.FindGameObjectsWithTag("player" + p + "tag"))
			.Select(card => (card, place: Camera.main.WorldToViewportPoint(card.transform.position)))
			.Where(c => c.place.x >= 0 && c.place.x <= 1 && c.place.y >= low && c.place.y < high)
			.OrderBy(c => c.place.x).Select(c => c.card.GetComponent<SpriteRenderer>().sprite.name));
	}

	public string screen () {
		// The pile and hand lines appear only while an active card is tagged opentag. top is the
		// first such card created, and deck counts the active notopentag cards.
		List<string> lines = new List<string> { "scene: " + SceneManager.GetActiveScene().name };
		GameObject top = GameObject.FindGameObjectsWithTag("opentag").FirstOrDefault();
		if (top != null) {
			lines.Add("pile: " + top.GetComponent<SpriteRenderer>().sprite.name + "  deck: " + GameObject.FindGameObjectsWithTag("notopentag").Length);
			lines.Add("hand: " + row(0f, 0.23f));
			lines.Add("hand, second row: " + row(0.23f, 0.5f));
		}
		foreach (FieldInfo info in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)) {
			object[] items = info.GetValue(script) is Array array ? array.Cast<object>().ToArray() : new[] { info.GetValue(script) };
			for (int i = 0; i < items.Length; i++) {
				string name = info.Name + (items.Length > 1 ? i.ToString() : "");
				// Printed are active Texts, active GameObjects as "shown:" with any Text on them,
				// and Buttons whose Image has a sprite; InputFields and other fields are skipped.
				if (items[i] is Text text && text.gameObject.activeSelf) {
					lines.Add(name + ": " + text.text);
				} else if (items[i] is GameObject view && view.activeSelf) {
					lines.Add("shown: " + name + (view.GetComponent<Text>() != null ? " " + view.GetComponent<Text>().text : ""));
				} else if (items[i] is Button button && button.GetComponent<Image>().sprite != null) {
					lines.Add(name + ": " + button.GetComponent<Image>().sprite.name);
				}
			}
		}
		return string.Join("\n", lines);
	}
}
