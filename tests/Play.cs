// Drives the example's levels through the engine stand-in the way a player does, and reads what the player gets.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Console.SetOut and the engine's state are shared by every test, so tests never run in parallel
/// </summary>
public abstract class Play : IDisposable {
	readonly TextWriter standardOut = Console.Out;
	protected readonly StringWriter console = new StringWriter ();

	protected Play (int level) {
		// the game writes its stats and errors to the console, and tests read them back from here
		Console.SetOut (console);
		Levels.Register ();
		Engine.Reset ();
		Engine.LoadLevel (level);
		// one frame, so the level's objects are in place before a test acts
		Engine.Step ();
	}

	public void Dispose () { Console.SetOut (standardOut); }

	/// <summary>
	/// looked up on every use, because a new game replaces the controller
	/// </summary>
	protected static GameController Game { get { return GameObject.FindGameObjectWithTag ("GameController").GetComponent<GameController> (); } }

	protected static void Tap (float x, float y) {
		Engine.Press (x, y);
		// the press and the release each get a frame of their own, so every script sees both
		Engine.Step ();
		Engine.Release ();
		Engine.Step ();
	}

	protected static void Wait (float seconds) { Engine.Run (seconds); }

	/// <summary>
	/// matches drawn text or the name of a drawn image
	/// </summary>
	protected static bool Shows (string text) { return Engine.screen.Any (i => i.text == text || i.image == text); }

	protected static GuiItem Drawn (string text) { return Engine.screen.First (i => i.text == text); }

	protected static int Count (string tag) { return Engine.Objects.Count (o => o.tag == tag); }

	// where the object stands on the screen, in GUI points
	protected static Vector2 OnScreen (GameObject o) {
		Vector3 p = Camera.main.WorldToScreenPoint (o.transform.position);
		// GUI y counts down from the top, screen y up from the bottom
		return new Vector2 (p.x, Screen.height - p.y);
	}

	protected static GameObject Spawn (int enemyType, float x, float z) {
		return (GameObject)UnityEngine.Object.Instantiate (Game.enemyTypes[enemyType], new Vector3 (x, 10, z), new Quaternion (0, -180, 0, 0));
	}

	// the GameObject of that name in the scene
	protected static GameObject Find (string name) { return Engine.Objects.First (o => o.name == name); }

	// the width of the health bar drawn nearest the enemy
	protected static float HealthBar (GameObject enemy) {
		Vector2 at = OnScreen (enemy);
		// the bar nearest by x plus y distance
		return Engine.screen.Where (i => i.style == "healthStyle").OrderBy (i => System.Math.Abs (i.rect.x - at.x) + System.Math.Abs (i.rect.y - at.y)).First ().rect.width;
	}

	protected static int RocksThrownIn (float seconds) {
		var seen = new HashSet<GameObject> (Engine.Objects);
		int thrown = 0;
		// as many frames as the seconds span at the engine's fixed step
		for (int i = 0; i < seconds / Time.deltaTime; i++) {
			Engine.Step ();
			// Add is true only for a rock not seen before, so each counts once and earlier ones
			// never count
			thrown += Engine.Objects.Count (o => o.tag == "Rock" && seen.Add (o));
		}
		return thrown;
	}

	// kills each enemy a frame after it comes; the wave and type of each
	protected static List<(int wave, string type)> KillWavesUntil (int wave) {
		var spawned = new List<(int, string)> ();
		var seen = new HashSet<GameObject> ();
		// the time cap ends the loop if the waves stall
		while (Game.getWaveNum () < wave && Time.time < 3000) {
			Engine.Step ();
			// copied first, because killing an enemy changes the list
			foreach (GameObject enemy in Game.GetAllEnemies ().ToArray ()) {
				if (seen.Add (enemy)) {
					spawned.Add ((Game.getWaveNum (), enemy.transform.FindChild ("EnemyType").tag));
				} else {
					// killed only in the frame after it was first seen, with more damage than any
					// enemy has
					enemy.SendMessage ("TakeDamage", 1e6f);
				}
			}
		}
		return spawned;
	}

	protected void AssertNoErrors () { Assert.DoesNotContain ("Error:", console.ToString ()); }
}
