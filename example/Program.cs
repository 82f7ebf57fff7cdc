// The example host, standing in for the Unity player: loads a level (default 1) and plays it from standard input.
// Commands, one a line (GUI points, top-left origin, 320 x 480): tap X Y, press X Y, release, wait S, look, quit.
using System;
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

	// what the last frame drew, then what each animated model plays
	static void Look () {
		foreach (GuiItem item in Engine.screen) {
			Console.WriteLine (item);
		}
		foreach (GameObject o in Engine.Objects) {
			foreach (AnimationState state in o.animation ?? new Animation ()) {
				if (state.enabled) {
					Console.WriteLine (o.name + " " + o.transform.position + " plays " + state.name);
				}
			}
		}
	}
}
