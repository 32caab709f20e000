// Stand-in for the Unity engine's UI, event system and scene modules, not the engine: only the
// members that the game's scripts, the example host and the tests call.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI {

	public class Text : Component {
		public string text = "";
		public float preferredHeight { get { return text.Split('\n').Length * 20f; } }
	}

	public class Button : Component {
		public ButtonClickedEvent onClick = new ButtonClickedEvent();

		/// <summary>Invoke presses the button: the listeners run in the order they were added.</summary>
		public class ButtonClickedEvent {
			List<Action> calls = new List<Action>();

			public void AddListener (Action call) { calls.Add(call); }

			public void Invoke () {
				foreach (Action call in calls.ToArray()) {
					call();
				}
			}
		}
	}

	public class Image : Component {
		public Sprite sprite;
		public Color color = new Color(1f, 1f, 1f, 1f);
	}

	public class InputField : Component {
		public string text = "";
	}
}

namespace UnityEngine.EventSystems {

	/// <summary>There are no UI ray casts: the pointer is never over a UI object.</summary>
	public class EventSystem {
		public static EventSystem current = new EventSystem();

		public bool IsPointerOverGameObject () { return false; }
	}
}

namespace UnityEngine.SceneManagement {

	public struct Scene {
		public string name;
	}

	/// <summary>LoadScene asks for a scene; Engine.Load switches to it at the end of the frame.</summary>
	public static class SceneManager {
		internal static string requested, active;

		public static void LoadScene (string sceneName) { requested = sceneName; }
		public static Scene GetActiveScene () { return new Scene { name = active }; }
	}
}
