/*
 * Checks the numbers behind level 1's rules through GameController's own methods: upgrade costs
 * and refusals, the minion cap, damage reduction, health purchases, the wave mix and enemy growth,
 * the timing of repair, fortify and fishery gold, the hero's throws and scatter, the hit flash,
 * and enemy damage doubling. Most tests call the controller or send it messages, then step 0.02 s
 * frames and read the results. A few tap the GUI to get past the shop or the start overlay.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// the rules the game rests on
public class RuleTests : Play {
	public RuleTests () : base (1) {
	}

	[Fact]
	public void EachUpgradeCostsMoreEachLevelAndIsRefusedWhenShortOrOver () {
		GameController game = Game;
		// Scatter level is halved because each purchase raises GetScatterShotLvl by two.
		// RockSpawner then adds rocks at angle +1 and -1 times scatterAngle: for i = 1 the sign is
		// +, for i = 2 it is -.
		var upgrades = new (Func<bool> buy, Func<int> cost, Func<int> level, int[] costs) [] {
			(game.UpgradeHeroAS, game.getHeroASCost, game.getHeroASLv, new[] { 100, 150, 210 }),
			(game.UpgradeHeroAD, game.getHeroADCost, game.getHeroADLv, new[] { 100, 150, 210 }),
			(game.UpgradeMinionAS, game.getMinionASCost, game.getMinionASLv, new[] { 100, 150, 210 }),
			(game.UpgradeMinionAD, game.getMinionADCost, game.getMinionADLv, new[] { 100, 150, 210 }),
			(game.UpgradeFishery, game.getFishingCost, game.getFishingLv, new[] { 100, 200, 325 }),
			(game.UpgradeWorkshop, game.getWorkshopCost, game.getWorkshopLv, new[] { 100, 200, 310 }),
			(game.UpgradeEnemyGold, game.getEnemyGoldCost, game.getEnemyGoldLv, new[] { 100, 150, 200 }),
			(game.reduceDamage, game.getDamageReduceCost, game.getDamageReduceLv, new[] { 100, 200, 310 }),
			(game.CreatePenguinThrower, game.getMinionCost, game.getMinionLv, new[] { 100, 220, 580 }),
			(game.scatterShot, game.getScatterShotCost, () => game.GetScatterShotLvl () / 2, new[] { 3000, 5000, 7000 }),
		};
		// One gold short of the first cost is refused. With exactly the first two costs in hand,
		// two buys succeed and leave 0 gold, level 2 and the third cost quoted. For example, hero
		// attack speed: 99 is refused, then 99 + 1 + 150 = 250 pays 100 and 150.
		foreach (var upgrade in upgrades) {
			game.SendMessage ("AddToGold", upgrade.costs[0] - 1);
			Assert.False (upgrade.buy ());
			game.SendMessage ("AddToGold", 1 + upgrade.costs[1]);
			Assert.True (upgrade.buy ());
			Assert.True (upgrade.buy ());
			Assert.Equal ((0, 2, upgrade.costs[2]), (game.getGold (), upgrade.level (), upgrade.cost ()));
		}
		// Two levels multiply each attack speed by 0.81 and each damage by 1.21, from bases 0.8 s,
		// 5, 3 s and 5.
		Assert.Equal (0.8f * 0.81f, game.GetPlayerAttackSpeed (), 4);
		Assert.Equal (5f * 1.21f, game.GetPlayerDamage (), 4);
		Assert.Equal (3f * 0.81f, game.GetThrowerAttackSpeed (), 4);
		Assert.Equal (5f * 1.21f, game.GetThrowerDamage (), 4);
		// After the fort falls, every purchase is refused even with 100000 gold, and the gold
		// stays untouched.
		game.SendMessage ("AddToGold", 100000);
		game.SendMessage ("TakeDamage", 1000f);
		Assert.All (upgrades, upgrade => Assert.False (upgrade.buy ()));
		Assert.False (game.BuyHealth ());
		Assert.Equal (100000, game.getGold ());
	}

	[Fact]
	public void NoMoreThanSixMinionsAtTheirPositions () {
		Game.SendMessage ("AddToGold", 100000);
		// Buying until refused stops at six minions, which stand at throwerPositions in the same
		// order.
		while (Game.CreatePenguinThrower ()) {
		}
		Assert.Equal (6, Game.getMinionLv ());
		Assert.Equal (Game.throwerPositions, Engine.Objects.Where (o => o.name == "penguinThrower(Clone)").Select (o => o.transform.position));
	}

	[Fact]
	public void DamageLessTheReductionIsAtLeastOneAndZeroEndsTheGame () {
		// 300 gold pays exactly for two reduction levels (100 + 200). After that a 5.7 hit costs
		// 3, while 2 and 0.5 each still cost 1.
		Game.SendMessage ("AddToGold", 300);
		Game.reduceDamage ();
		Game.reduceDamage ();
		var taken = new List<int> ();
		foreach (float damage in new[] { 5.7f, 2f, 0.5f }) {
			int before = Game.getFortHealth ();
			Game.SendMessage ("TakeDamage", damage);
			taken.Add (before - Game.getFortHealth ());
		}
		Assert.Equal (new[] { 3, 1, 1 }, taken);
		Assert.False (Game.isOver ());
		// 500 damage drives health to 0, not below it, and ends the game.
		Game.SendMessage ("TakeDamage", 500f);
		Assert.Equal (0, Game.getFortHealth ());
		Assert.True (Game.isOver ());
	}

	[Fact]
	public void HealthIsBoughtUpToTheMaximumOnly () {
		Game.SendMessage ("AddToGold", 75);
		// At full health the purchase is refused. After 14 damage (136), two buys bring 146, then
		// 150 capped at the maximum, and together they spend 50 of the 75 gold.
		Assert.False (Game.BuyHealth ());
		Game.SendMessage ("TakeDamage", 14f);
		Assert.True (Game.BuyHealth ());
		Assert.Equal (146, Game.getFortHealth ());
		Assert.True (Game.BuyHealth ());
		Assert.Equal (150, Game.getFortHealth ());
		Assert.Equal (25, Game.getGold ());
	}

	[Fact]
	public void TheWaveDecidesTheEnemyMixAndEnemiesGrowStronger () {
		//the shop opens by itself only once: buy there first, so that it does not stop the waves
		Game.SendMessage ("AddToGold", 100);
		Engine.Step ();
		Tap (200, 110);
		Tap (250, 170);
		Tap (160, 440);
		Tap (10, 200);
		// Only waves 1 to 15 are kept, because the wave-16 tag appears once the loop sees wave 16.
		// The Time.time cap of 3000 bounds the run.
		var spawned = KillWavesUntil (16).Where (s => s.wave < 16).ToList ();
		string[] types = { "snowmanSmall", "yetiSmall", "enemyPenguin", "snowmanBomber", "wolf" };
		int[] firstWave = { 1, 2, 5, 9, 14 };
		for (int wave = 1; wave < 16; wave++) {
			var mix = spawned.Where (s => s.wave == wave).Select (s => Array.IndexOf (types, s.type)).ToList ();
			int wolves = mix.Count (t => t == 4);
			// Each wave brings wave + 7 enemies when three wolves count as one, so wolves come in
			// threes. For example, wave 14 with 3 wolves has 23 spawns: 21 + 3 / 3 * 2.
			Assert.Equal (wave + 7, mix.Count - wolves / 3 * 2);
			Assert.Equal (0, wolves % 3);
			// No type appears before its first wave, taken from firstWave by its index in types.
			Assert.All (mix, t => Assert.True (t >= 0 && firstWave[t] <= wave));
		}
		Assert.Contains (spawned, s => s.type == "wolf");
		Assert.Equal (1.08f * 1.08f, Game.GetEnemyBaseIncrease (), 4);
	}

	[Fact]
	public void AResumeBeforeTheFirstTapLeavesOneGoldLoop () {
		Game.SendMessage ("AddToGold", 100);
		Game.UpgradeFishery ();
		// The fishery is bought, then the gear menu is opened and resumed at (160, 320) before the
		// first tap. Five seconds then pay 5 gold, one payment, not two.
		Tap (300, 20);
		Tap (160, 320);
		Assert.Equal (1, Game.getWaveNum ());
		int gold = Game.getGold ();
		Wait (5);
		Assert.Equal (gold + 5, Game.getGold ());
	}

	[Fact]
	public void RepairIsOneASecondAndFortifyWaitsFiveSecondsAtFull () {
		Game.SendMessage ("AddToGold", 100);
		Game.UpgradeWorkshop ();
		Game.SendMessage ("TakeDamage", 2f);
		var health = new List<(float time, int health, int max)> ();
		// 1100 frames (22 s) are logged whenever health changes. The first repair comes at 5 s and
		// the next 1 s later, then health and maximum rise together every 5 s.
		for (int i = 0; i < 1100; i++) {
			Engine.Step ();
			if (health.Count == 0 || health.Last ().health != Game.getFortHealth ()) {
				health.Add ((Time.time, Game.getFortHealth (), Game.getMaxFortHealth ()));
			}
		}
		Assert.Equal (new[] { (149, 150), (150, 150), (151, 151), (152, 152), (153, 153) }, health.Skip (1).Select (h => (h.health, h.max)));
		Assert.Equal (5, health[1].time, 1);
		Assert.Equal (new[] { 1f, 5f, 5f, 5f }, health.Skip (2).Select ((h, i) => (float)Math.Round (h.time - health[i + 1].time, 1)));
	}

	[Fact]
	public void APauseCarriesTheRepairTimerOver () {
		Game.SendMessage ("AddToGold", 100);
		Game.UpgradeWorkshop ();
		Game.SendMessage ("TakeDamage", 5f);
		// Repair has reached 146 by 5.1 s. Thirty paused seconds change nothing, and after
		// resuming the next point comes between 0.8 and 1 s.
		Wait (5.1f);
		Assert.Equal (146, Game.getFortHealth ());
		Game.PauseGame ();
		Wait (30);
		Assert.Equal (146, Game.getFortHealth ());
		Game.UnpauseGame ();
		Wait (0.8f);
		Assert.Equal (146, Game.getFortHealth ());
		Wait (0.2f);
		Assert.Equal (147, Game.getFortHealth ());
	}

	[Fact]
	public void TheHeroThrowsAtItsSpeedScattersAndRocksLeaveTheField () {
		// With a 0.8 s attack speed, holding for 3.9 s throws at about 0, 0.8, 1.6, 2.4 and 3.2 s,
		// which makes 5 rocks. Once released, the rocks leave the field within 3 s.
		Engine.Press (160, 300);
		Assert.Equal (5, RocksThrownIn (3.9f));
		Engine.Release ();
		Wait (3);
		Assert.Equal (0, Count ("Rock"));
		Game.SendMessage ("AddToGold", 3000);
		// One scatter purchase gives 1 + 2 rocks for the single throw in half a second.
		Game.scatterShot ();
		Engine.Press (160, 300);
		Assert.Equal (3, RocksThrownIn (0.5f));
	}

	[Fact]
	public void ARockMakesTheEnemyFlash () {
		GameObject yeti = Spawn (5, 55, 200);
		Engine.Step ();
		Vector2 at = OnScreen (yeti);
		Engine.Press (at.x, at.y);
		Engine.Step ();
		Engine.Release ();
		Material body = yeti.transform.FindChild ("body").gameObject.renderer.material;
		// Up to 50 frames are allowed for the rock to reach the yeti. The hit texture then gives
		// way to the normal one within 0.2 s.
		for (int i = 0; i < 50 && body.mainTexture.name != "hitTexture"; i++) {
			Engine.Step ();
		}
		Assert.Equal ("hitTexture", body.mainTexture.name);
		Wait (0.2f);
		Assert.Equal ("normalTexture", body.mainTexture.name);
	}

	[Fact]
	public void EnemyDamageDoublesEveryTenAttacks () {
		// A wolf hits for 2 ten times, then 4. It is killed before the penguin comes, so only one
		// attacker lowers health, and the penguin hits 5 ten times, then 10.
		GameObject wolf = Spawn (4, 55, 161);
		Assert.Equal (Enumerable.Repeat (2, 10).Concat (new[] { 4, 4 }), HealthDrops (12));
		wolf.SendMessage ("TakeDamage", 100f);
		Spawn (2, 20, 231);
		Assert.Equal (Enumerable.Repeat (5, 10).Concat (new[] { 10 }), HealthDrops (11));
	}

	/// <summary>
	/// Steps frames and records each change in fort health as a positive drop, until count drops
	/// are collected.
	/// </summary>
	static List<int> HealthDrops (int count) {
		var drops = new List<int> ();
		for (int health = Game.getFortHealth (); drops.Count < count; health = Game.getFortHealth ()) {
			Engine.Step ();
			if (Game.getFortHealth () != health) {
				drops.Add (health - Game.getFortHealth ());
			}
		}
		return drops;
	}
}
