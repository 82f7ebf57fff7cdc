// Stands in for the Unity engine: time, randomness, the console, the web page, the screen, input and the GUI.
using System;
using System.Globalization;
using System.Linq;

namespace UnityEngine {
	public static class Time {
		public static float deltaTime { get { return 0.02f; } }
		public static float time { get { return Engine.frame * deltaTime; } }
	}

	public static class Random {
		internal static System.Random generator = new System.Random ();

		// max is exclusive
		public static int Range (int min, int max) { return max <= min ? min : generator.Next (min, max); }
		public static float Range (float min, float max) { return min + (float)generator.NextDouble () * (max - min); }
	}

	public static class Debug {
		public static void Log (object message) { Console.WriteLine (message); }
		public static void LogError (object message) { Console.WriteLine ("Error: " + message); }
	}

	public static class Application {
		public static void LoadLevel (int index) { Engine.pendingLevel = index; }

		// stands in for the Kongregate page too: prints the call as the web page would receive it
		public static void ExternalCall (string functionName, params object[] args) {
			Console.WriteLine (functionName + "(" + string.Join (",", args.Select (a => a is string ? "\"" + a + "\"" : Convert.ToString (a, CultureInfo.InvariantCulture))) + ")");
		}
	}

	public static class Screen {
		public static int width { get { return 320; } }
		public static int height { get { return 480; } }
	}

	// the host presses and releases the mouse at a GUI point (top-left origin)
	public static class Input {
		public static bool GetMouseButtonDown (int button) { return button == 0 && Engine.pressBegan; }
		public static bool GetMouseButton (int button) { return button == 0 && Engine.held; }
		public static Vector3 mousePosition { get { return new Vector3 (Engine.point.x, Screen.height - Engine.point.y, 0); } }
		public static int touchCount { get { return 0; } }
	}

	public class WaitForSeconds {
		internal readonly float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}

	public class GUIStyleState {
		public Color textColor;
	}

	public class GUIStyle {
		public string name;
		public int fontSize;
		public GUIStyleState normal = new GUIStyleState ();

		public GUIStyle () {
		}

		public GUIStyle (GUIStyle other) {
			name = other.name;
			fontSize = other.fontSize;
			normal.textColor = other.normal.textColor;
		}
	}

	// every call is recorded in Engine.screen; a press that began this frame inside a button's rect clicks the first button there
	public static class GUI {
		static readonly GUIStyle button = new GUIStyle { name = "button" };
		static readonly GUIStyle label = new GUIStyle { name = "label" };
		static readonly GUIStyle box = new GUIStyle { name = "box" };

		public static bool Button (Rect position, string text) { return Button (position, text, button); }
		public static bool Button (Rect position, string text, GUIStyle style) { return Engine.Draw ("Button", position, text, null, style); }
		public static bool Button (Rect position, Texture image, GUIStyle style) { return Engine.Draw ("Button", position, null, image, style); }
		public static void Label (Rect position, string text, GUIStyle style) { Engine.Draw ("Label", position, text, null, style); }
		public static void Label (Rect position, Texture image) { Label (position, image, label); }
		public static void Label (Rect position, Texture image, GUIStyle style) { Engine.Draw ("Label", position, null, image, style); }
		public static void Box (Rect position, string text) { Engine.Draw ("Box", position, text, null, box); }
		public static void DrawTexture (Rect position, Texture image) { Engine.Draw ("DrawTexture", position, null, image, null); }
	}
}
