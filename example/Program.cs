// The example host, standing in for the Unity player: loads a level (default 1) and plays it from standard input.
// Commands, one a line (GUI points, top-left origin, 320 x 480): tap X Y, press X Y, release, wait S, look, quit.
using System;
using System.Collections;
using System.Globalization;
using UnityEngine;

public static class Program {
	public static void Main (string[] args) {
		Levels.Register ();
		Engine.LoadLevel (args.Length > 0 ? int.Parse (args[0]) : 1);
		Engine.Step ();
		string line;
		while ((line = Console.ReadLine ()) != null) {
			string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) {
				continue;
			}
			switch (words[0]) {
			case "tap":
				Engine.Press (Number (words[1]), Number (words[2]));
				Engine.Step ();
				Engine.Release ();
				Engine.Step ();
				break;
			case "press":
				Engine.Press (Number (words[1]), Number (words[2]));
				Engine.Step ();
				break;
			case "release":
				Engine.Release ();
				Engine.Step ();
				break;
			case "wait":
				Engine.Run (Number (words[1]));
				break;
			case "look":
				Look ();
				break;
			case "quit":
				return;
			default:
				Console.WriteLine ("commands: tap X Y, press X Y, release, wait S, look, quit");
				break;
			}
		}
	}

	static float Number (string word) { return float.Parse (word, CultureInfo.InvariantCulture); }

	// what the last frame drew, then where each thing on the field stands on the screen and what it plays
	static void Look () {
		foreach (GuiItem item in Engine.screen) {
			Console.WriteLine (item);
		}
		foreach (GameObject o in Engine.Objects) {
			if (o.animation == null && o.GetComponent<BoxCollider> () == null) {
				continue;
			}
			string line = o.name;
			if (Camera.main != null) {
				Vector3 at = Camera.main.WorldToScreenPoint (o.transform.position);
				line += string.Format (CultureInfo.InvariantCulture, " at {0:0} {1:0}", at.x, Screen.height - at.y);
			}
			foreach (AnimationState state in o.animation ?? (IEnumerable)new AnimationState[0]) {
				line += state.enabled ? " plays " + state.name : "";
			}
			Console.WriteLine (line);
		}
	}
}
