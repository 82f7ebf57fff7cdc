/*
 * Plays level 1 through the Play helpers and checks what the player sees and what GameController
 * reports: the start overlay, waves, enemy attacks, kills and their pay, the HUD, the shop,
 * minions, the workshop and fishery, the gear menu, the fort's fall, the sound button and the
 * camera. The Play constructor gives each test a reset engine and a freshly loaded level. Each
 * frame is 0.02 s of Time.time. Console output is captured, so web page calls and logged errors
 * can be searched in it.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// level 1, the game
public class GameTests : Play {
	public GameTests () : base (1) {
	}

	[Fact]
	public void TheOverlayWaitsForATapThenStartsWaveOne () {
		// Five seconds with no tap keep the overlay up and bring no enemy, so the waves wait for
		// the first tap.
		Wait (5);
		Assert.True (Shows ("Tap Anywhere \nto start"));
		Assert.Empty (Game.GetAllEnemies ());
		// A tap on the field clears the overlay, and one second later wave one shows its banner
		// and its first enemy.
		Tap (10, 200);
		Assert.False (Shows ("Tap Anywhere \nto start"));
		Wait (1);
		Assert.True (Shows ("Wave\n1"));
		Assert.Single (Game.GetAllEnemies ());
		AssertNoErrors ();
	}

	[Fact]
	public void AClearedWaveBringsTheNextAndSubmitsIt () {
		Tap (10, 200);
		// KillWavesUntil kills each enemy the frame after it appears, so wave one's eight spawns
		// all die and wave two begins.
		Assert.Equal (8, KillWavesUntil (2).Count (s => s.wave == 1));
		// Reaching wave two sends the new maximum wave to the page through
		// Application.ExternalCall, which prints the call to the captured console.
		Assert.Contains ("kongregate.stats.submit(\"max_wave\",2)", console.ToString ());
		Wait (0.5f);
		Assert.True (Shows ("Wave\n2"));
		Assert.Single (Game.GetAllEnemies ());
	}

	[Fact]
	public void WalkersThrowersAndBombersHurtTheFort () {
		GameObject snowman = Spawn (0, 30, 170);
		Wait (3.5f);
		// Rounded to whole units, the walker spawned at z 170 has stopped at z 160, and the fort
		// is down from 150 to 145.
		Assert.Equal (160, snowman.transform.position.z, 0);
		Assert.Equal (145, Game.getFortHealth ());
		// Each attacker is killed before the next is spawned, so every loss of fort health belongs
		// to one enemy.
		snowman.SendMessage ("TakeDamage", 100f);
		GameObject penguin = Spawn (2, 55, 232);
		// The penguin's snowball appears between 2.9 and 3.4 s after spawning. Within 2 more
		// seconds it hits for 5 (145 to 140) and leaves an explosion.
		Wait (2.9f);
		Assert.Equal (0, Engine.Objects.Count (o => o.name == "snowball(Clone)"));
		Wait (0.5f);
		Assert.Equal (1, Engine.Objects.Count (o => o.name == "snowball(Clone)"));
		Wait (2);
		Assert.Equal (140, Game.getFortHealth ());
		Assert.Equal (0, Engine.Objects.Count (o => o.name == "snowball(Clone)"));
		Assert.Equal (1, Engine.Objects.Count (o => o.name == "explosion(Clone)"));
		penguin.SendMessage ("TakeDamage", 100f);
		GameObject bomber = Spawn (3, 80, 165);
		// The bomber at z 165 is gone within 1.5 s and has cost 15 (140 to 125), and its explosion
		// is gone a second later.
		Wait (1.5f);
		Assert.False (bomber);
		Assert.Equal (125, Game.getFortHealth ());
		Wait (1);
		Assert.Equal (0, Engine.Objects.Count (o => o.name == "explosion(Clone)"));
		// None of the messages sent during these attacks may go without a receiver.
		Assert.DoesNotContain ("has no receiver", console.ToString ());
	}

	[Fact]
	public void HoldingTheScreenOnAnEnemyKillsIt () {
		// A tap at the centre starts the game, and after six seconds the first enemy is on the
		// field.
		Tap (160, 240);
		Wait (6);
		GameObject enemy = Game.GetAllEnemies ().First ();
		Vector2 at = OnScreen (enemy);
		// Holding the press on the enemy's screen point makes RockSpawner throw at it again each
		// time the attack speed allows, for three seconds.
		Engine.Press (at.x, at.y);
		Wait (3);
		Engine.Release ();
		Assert.DoesNotContain (enemy, Game.GetAllEnemies ());
		Assert.Equal (10, Game.getScore ());
		Assert.Equal (10, Game.getGold ());
		AssertNoErrors ();
	}

	[Fact]
	public void AKilledEnemyPaysScoreAndGoldAndGoes () {
		Tap (10, 200);
		// Buying the enemy gold upgrade with these 100 gold raises the pay for a kill from 10 to
		// 11 gold.
		Game.SendMessage ("AddToGold", 100);
		Game.UpgradeEnemyGold ();
		Wait (1);
		GameObject enemy = Game.GetAllEnemies ().Single ();
		// The bar starts 32 wide and 5 damage takes 16 off, so this enemy has 10 health and the
		// second hit kills it.
		Assert.Equal (32, HealthBar (enemy), 1);
		enemy.SendMessage ("TakeDamage", 5f);
		// The bar is only redrawn in the next frame, so one step comes before it is read again.
		Engine.Step ();
		Assert.Equal (16, HealthBar (enemy), 1);
		enemy.SendMessage ("TakeDamage", 5f);
		Assert.Empty (Game.GetAllEnemies ());
		Assert.Equal (10, Game.getScore ());
		Assert.Equal (11, Game.getGold ());
		Assert.Contains ("kongregate.stats.submit(\"high_score\",10)", console.ToString ());
		// A hit on the already dead enemy pays nothing more.
		enemy.SendMessage ("TakeDamage", 5f);
		Assert.Equal ((10, 11), (Game.getScore (), Game.getGold ()));
		// The body stays with its Destroy animation playing for about two seconds: still there at
		// 1.9 s, destroyed by 2.1 s.
		Wait (1.9f);
		Assert.True (enemy);
		Assert.Contains (enemy.animation.Cast<AnimationState> (), s => s.name == "Destroy" && s.enabled);
		Wait (0.2f);
		Assert.False (enemy);
		//the boss regains no health once dead, and a dead boss pays once
		GameObject boss = Spawn (6, 55, 280);
		Engine.Step ();
		boss.SendMessage ("TakeDamage", 100f);
		Wait (1.5f);
		boss.SendMessage ("TakeDamage", 5f);
		// The boss adds 60 score and 61 gold to the earlier 10 and 11, and the later 5 damage adds
		// nothing.
		Assert.Equal ((70, 72), (Game.getScore (), Game.getGold ()));
	}

	[Fact]
	public void TheHudShowsHealthGoldAndScoreAndFlashesWhenLow () {
		// Gold and score sent by message appear on the next frame, each in its own style, and
		// health reads 150/150 in white.
		Game.SendMessage ("AddToGold", 50);
		Game.SendMessage ("AddToScore", 30);
		Engine.Step ();
		Assert.Equal (Color.white, Drawn ("150/150").color);
		Assert.Equal ("goldStyle", Drawn ("50").style);
		Assert.Equal ("scoreStyle", Drawn ("30").style);
		// At 50 of 150 health the text is still white. At 49 it is drawn tinted, with full red and
		// lower, equal green and blue.
		Game.SendMessage ("TakeDamage", 100f);
		Wait (0.2f);
		Assert.Equal (Color.white, Drawn ("50/150").color);
		Game.SendMessage ("TakeDamage", 1f);
		Wait (0.2f);
		Color flash = Drawn ("49/150").color;
		Assert.True (flash.r == 1 && flash.g < 1 && flash.g == flash.b);
	}

	[Fact]
	public void TheShopOpensAtAHundredGoldSellsAndReopens () {
		// Reaching 100 gold opens the shop by itself on the next frame and pauses the game.
		Game.SendMessage ("AddToGold", 100);
		Engine.Step ();
		Assert.True (Game.isGamePaused ());
		Assert.True (Shows ("UPGRADE YOUR:"));
		// The hero tab's first purchase spends all 100 gold, so the gold reads 0 in green. A
		// second try with no gold keeps level 1 and turns the 0 red.
		Tap (200, 110);
		Assert.True (Shows ("HERO UPGRADES"));
		Tap (250, 170);
		Assert.Equal (1, Game.getHeroASLv ());
		Assert.Equal (Color.green, Drawn ("0").color);
		Tap (250, 170);
		Assert.Equal (1, Game.getHeroASLv ());
		Assert.Equal (Color.red, Drawn ("0").color);
		// (40, 60) goes back, and (200, 185) opens the minion tab, where buying before any minion
		// exists draws a warning.
		Tap (40, 60);
		Tap (200, 185);
		Assert.True (Shows ("MINION UPGRADES"));
		Tap (250, 260);
		Assert.True (Drawn ("recruit a defender first!").color.a > 1);
		// (160, 440) closes the shop and resumes the game, and (300, 70) opens the shop again by
		// hand.
		Tap (160, 440);
		Assert.False (Game.isGamePaused ());
		Assert.False (Shows ("MINION UPGRADES"));
		Tap (300, 70);
		Assert.True (Game.isGamePaused ());
		Assert.True (Shows ("UPGRADE YOUR:"));
	}

	[Fact]
	public void ARecruitedMinionKillsEnemiesUntilPausedOrOver () {
		Tap (10, 200);
		Game.SendMessage ("AddToGold", 100);
		Game.CreatePenguinThrower ();
		Assert.Equal (new Vector3 (10, 10, 150), Find ("penguinThrower(Clone)").transform.position);
		Wait (20);
		Assert.True (Game.getScore () > 0);
		// No press is held, so every rock counted comes from the minion: none while paused, some
		// after resuming, and none once 1000 damage ends the game.
		Game.PauseGame ();
		Assert.Equal (0, RocksThrownIn (10));
		Game.UnpauseGame ();
		Assert.True (RocksThrownIn (10) > 0);
		Game.SendMessage ("TakeDamage", 1000f);
		Assert.Equal (0, RocksThrownIn (10));
		Assert.DoesNotContain ("has no receiver", console.ToString ());
	}

	[Fact]
	public void TheWorkshopRepairsAndFortifiesAndTheFisheryPays () {
		Tap (10, 200);
		Game.SendMessage ("AddToGold", 200);
		// The 200 gold pay for both buildings. Within 8 s the 3 damage is repaired with the
		// maximum still 150, and five seconds at full health then raise both to 151 while the
		// fishery pays 5.
		Game.UpgradeWorkshop ();
		Game.UpgradeFishery ();
		Game.SendMessage ("TakeDamage", 3f);
		Wait (8);
		Assert.Equal (150, Game.getFortHealth ());
		Assert.Equal (150, Game.getMaxFortHealth ());
		int gold = Game.getGold ();
		Wait (5);
		Assert.Equal (151, Game.getMaxFortHealth ());
		Assert.Equal (151, Game.getFortHealth ());
		Assert.Equal (gold + 5, Game.getGold ());
	}

	[Fact]
	public void TheGearMenuPausesAsksAndHelps () {
		Tap (10, 200);
		// (300, 20) opens the gear menu and pauses. (160, 200) opens help at page 1 of 3, (270,
		// 30) pages forward, (40, 30) pages back, and (160, 420) closes and resumes.
		Tap (300, 20);
		Assert.True (Game.isGamePaused ());
		Tap (160, 200);
		Assert.True (Shows ("1 of 3"));
		Tap (270, 30);
		Tap (270, 30);
		Assert.True (Shows ("3 of 3"));
		Assert.True (Shows ("Tips"));
		Tap (40, 30);
		Assert.True (Shows ("2 of 3"));
		Tap (160, 420);
		Assert.False (Game.isGamePaused ());
		Tap (300, 20);
		Tap (160, 100);
		Assert.True (Shows ("Are you sure? Your current game will end"));
		Tap (160, 200);
		Assert.True (Shows ("Main Menu"));
		Tap (160, 150);
		GameController before = Game;
		// The second tap at (160, 150) from the main menu replaces the GameController with a new
		// one and brings back the start overlay.
		Tap (160, 150);
		Assert.NotSame (before, Game);
		Assert.True (Shows ("Tap Anywhere \nto start"));
		// Quitting the new game and tapping (160, 150) leaves no GameController but an object
		// tagged Target.
		Tap (300, 20);
		Tap (160, 100);
		Tap (160, 150);
		Assert.Null (GameObject.FindGameObjectWithTag ("GameController"));
		Assert.NotNull (GameObject.FindGameObjectWithTag ("Target"));
	}

	[Fact]
	public void AFallenFortEndsTheGame () {
		Tap (10, 200);
		Wait (1);
		GameObject enemy = Game.GetAllEnemies ().Single ();
		// 1000 damage ends the game by the next frame: over and paused, the main penguin gone, and
		// wave 1 submitted. Enemies then stay frozen where they stood.
		Game.SendMessage ("TakeDamage", 1000f);
		Engine.Step ();
		Assert.True (Game.isOver ());
		Assert.True (Game.isGamePaused ());
		Assert.False (Game.mainPenguin);
		Assert.Contains ("kongregate.stats.submit(\"max_wave\",1)", console.ToString ());
		Vector3 stopped = enemy.transform.position;
		Wait (5);
		Assert.Equal (stopped, enemy.transform.position);
		Assert.Single (Game.GetAllEnemies ());
		Assert.Equal (0, Game.getFortHealth ());
	}

	[Fact]
	public void TheSoundButtonMutesAndSurvivesLoads () {
		// (17, 459) is the sound button. It toggles AudioListener.volume between 0 and 1 and shows
		// the matching texture.
		Tap (17, 459);
		Assert.Equal (0, AudioListener.volume);
		Assert.True (Shows ("muteTexture"));
		Tap (17, 459);
		Assert.Equal (1, AudioListener.volume);
		Tap (17, 459);
		// Muted again, then level 0 is loaded during the wait: there is still exactly one
		// SoundMute object, and the mute holds.
		Application.LoadLevel (0);
		Wait (0.1f);
		Assert.Single (Engine.Objects, o => o.GetComponent<SoundMute> () != null);
		Assert.True (Shows ("muteTexture"));
		Assert.Equal (0, AudioListener.volume);
	}

	[Fact]
	public void TheCameraFitsTheScreensRatio () {
		// For the 320 x 480 screen the camera's orthographic size is 83 and it stands at z 210.
		Assert.Equal (83, Camera.main.orthographicSize);
		Assert.Equal (210, Camera.main.transform.position.z);
	}

	[Fact]
	public void TheCarpentryUpgradesTheWorkshop () {
		CarpentryBehavior carpentry = Find ("carpentry").GetComponent<CarpentryBehavior> ();
		// Selecting the carpentry with no gold does nothing, and with 100 gold it buys workshop
		// level 1 and spends all of it.
		carpentry.Selected ();
		Assert.Equal (0, Game.getWorkshopLv ());
		Game.SendMessage ("AddToGold", 100);
		carpentry.Selected ();
		Assert.Equal (1, Game.getWorkshopLv ());
		Assert.Equal (0, Game.getGold ());
		AssertNoErrors ();
	}
}
