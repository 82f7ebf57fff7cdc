using System.Linq;
using UnityEngine;
using Xunit;

public class HeroTests : Play {
	public HeroTests () : base (1) {
	}

	[Fact]
	public void HoldingTheScreenOnAnEnemyKillsIt () {
		Tap (160, 240);
		Wait (6);
		GameObject enemy = Game.GetAllEnemies ().First ();
		Vector2 at = OnScreen (enemy);
		Engine.Press (at.x, at.y);
		Wait (3);
		Engine.Release ();
		System.Console.Error.WriteLine (console.ToString ());
		Assert.DoesNotContain (enemy, Game.GetAllEnemies ());
		Assert.Equal (10, Game.getScore ());
		AssertNoErrors ();
	}
}
