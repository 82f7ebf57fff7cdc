/*
 * Plays level 0, the title, and level 2, the model viewer. On the title, the penguin's rocks reach
 * the target and a new one follows. In the viewer, each button makes its animation the yeti's only
 * playing state.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// level 0, the title
public class TitleTests : Play {
	public TitleTests () : base (0) {
	}

	[Fact]
	public void ThePenguinsRocksReachTheTargetAndGo () {
		// There is no target rock before 1.9 s and one by 2.1 s, thrown by RightThrow. It passes z
		// 240, is gone by 3.7 s, and a new one comes within a second.
		Wait (1.9f);
		Assert.Equal (0, Count ("TargetRock"));
		Wait (0.2f);
		GameObject rock = Engine.Objects.Single (o => o.tag == "TargetRock");
		Assert.Contains (Find ("titlePenguin").animation.Cast<AnimationState> (), s => s.name == "RightThrow");
		Wait (1.2f);
		Assert.True (rock.transform.position.z > 240);
		Wait (0.4f);
		Assert.False (rock);
		Wait (1);
		Assert.Equal (1, Count ("TargetRock"));
		Assert.True (Shows ("soundOnTexture"));
	}
}

// level 2, the model viewer
public class ViewerTests : Play {
	public ViewerTests () : base (2) {
	}

	[Fact]
	public void EachButtonCrossFadesTheYetiToItsAnimation () {
		string[] names = { "Idle", "Idle2", "Idle3", "Walk", "Run", "AttackI", "AttackII", "Roar", "TakeAttack", "Dead" };
		Assert.Equal (names, Engine.screen.Where (i => i.kind == "Button").Select (i => i.text));
		foreach (string name in names) {
			Rect button = Drawn (name).rect;
			Tap (button.x + button.width / 2, button.y + button.height / 2);
			// Only the tapped name stays enabled, because Animation.Begin clears every other
			// state.
			Assert.Equal (new[] { name }, Find ("Yeti").animation.Cast<AnimationState> ().Where (s => s.enabled).Select (s => s.name));
		}
	}
}
