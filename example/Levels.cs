// The host's part of Penguin Fury, standing in for Unity's scenes: builds the three levels from the real
// scripts and plain prefab data. Art and sound are missing: a blank, named Texture and a silent AudioSource
// stand for each.
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Builds each level in code: live objects go straight into the scene, and prefab objects, kept
/// outside it, are what the scripts copy with Instantiate.
/// </summary>
public static class Levels {
	public static void Register () {
		// Clearing first keeps a second Register from adding the levels twice; the order sets the
		// indexes Engine.LoadLevel uses: 0 Title, 1 Game, 2 ModelViewer.
		Engine.levels.Clear ();
		Engine.levels.Add (Title);
		Engine.levels.Add (Game);
		Engine.levels.Add (ModelViewer);
	}

	/// <summary>
	/// With live false the object comes from Engine.Prefab and stays out of the scene: it gets no
	/// Start or Update, no tag lookup finds it, and AddComponent runs no Awake on it.
	/// </summary>
	static GameObject Make (string name, string tag, Vector3 position, bool live = true) {
		GameObject o = live ? new GameObject (name) : Engine.Prefab (name);
		o.tag = tag;
		o.transform.position = position;
		return o;
	}

	static GameObject Child (GameObject parent, string name, string tag, bool live) {
		// The child is made at the parent's position before it is parented, and the parent setter
		// keeps world position, so its local offset starts at zero.
		GameObject child = Make (name, tag, parent.transform.position, live);
		child.transform.parent = parent.transform;
		return child;
	}

	// adds the script and stands a named blank texture and a silent sound in for its missing art
	static T Add<T> (GameObject o) where T : Component, new () {
		T c = o.AddComponent<T> ();
		// Only public fields still null after AddComponent are filled, and each AudioSource field
		// gets its own new AudioSource component. On a live object Awake has already run by then;
		// on a prefab, the copies' Awake sees the filled fields.
		foreach (FieldInfo f in typeof (T).GetFields ().Where (f => f.GetValue (c) == null)) {
			if (f.FieldType == typeof (Texture)) {
				f.SetValue (c, new Texture { name = f.Name });
			} else if (f.FieldType == typeof (AudioSource)) {
				f.SetValue (c, o.AddComponent<AudioSource> ());
			}
		}
		return c;
	}

	static void Box (GameObject o, float x, float y, float z) {
		// The box is centred on the object and the sizes are full widths: two boxes overlap when
		// their centres are closer than half their summed sizes on every axis.
		o.AddComponent<BoxCollider> ().size = new Vector3 (x, y, z);
	}

	// looking straight down on the field: x about 0..110, z about 127..293
	static GameObject MainCamera () {
		// Height 100 and a 90 degree turn about x make the camera look straight down.
		// orthographicSize 83 is half the view height, so on the 480-point screen one unit is 480
		// / 2 / 83 ≈ 2.9 points, the 320 points of width span about 110 units, and z runs 210 ±
		// 83.
		GameObject camera = Make ("Main Camera", "MainCamera", new Vector3 (55, 100, 210));
		camera.transform.rotation = Quaternion.Euler (90, 0, 0);
		camera.AddComponent<Camera> ().orthographicSize = 83;
		return camera;
	}

	static void Title () {
		MainCamera ();
		// targetRock stays out of the scene as a prefab and reaches the thrower through its
		// targetRock field.
		GameObject targetRock = Make ("targetRock", "TargetRock", Vector3.zero, false);
		Box (targetRock, 2, 2, 2);
		targetRock.AddComponent<TargetRockMovement> ();
		GameObject penguin = Make ("titlePenguin", "Untagged", new Vector3 (55, 10, 180));
		penguin.AddComponent<Animation> ();
		TargetPenguinBehavior thrower = penguin.AddComponent<TargetPenguinBehavior> ();
		thrower.attackRate = 2;
		thrower.targetRock = targetRock;
		GameObject target = Make ("target", "Target", new Vector3 (55, 10, 260));
		Box (target, 10, 10, 10);
		target.AddComponent<DestroyTargetRock> ();
		Add<SoundMute> (Make ("SoundMute", "Untagged", Vector3.zero));
	}

	static void Game () {
		GameObject camera = MainCamera ();
		camera.transform.position = new Vector3 (55, 100, 200);
		camera.GetComponent<Camera> ().orthographicSize = 5; //Unity's default, until CameraDistance fits it
		camera.AddComponent<CameraDistance> ();

		// The Rigidbody makes the engine move each rock copy by the velocity its thrower sets, and
		// the box lets copies raise trigger messages.
		GameObject rock = Make ("rock", "Rock", Vector3.zero, false);
		Box (rock, 2, 2, 2);
		rock.AddComponent<Rigidbody> ();
		rock.AddComponent<DestroyByContact> ();
		GameObject explosion = Make ("explosion", "Untagged", Vector3.zero, false);
		explosion.AddComponent<Explosion> ();
		explosion.AddComponent<DestroyByTime> ().lifetime = 0.5f;
		GameObject snowball = Make ("snowball", "Untagged", Vector3.zero, false);
		Box (snowball, 2, 2, 2);
		snowball.AddComponent<Renderer> ();
		BombProjectile projectile = snowball.AddComponent<BombProjectile> ();
		projectile.baseDamage = 5;
		projectile.explosion = explosion;
		Add<BombFlashing> (snowball);
		GameObject minion = Make ("penguinThrower", "Untagged", Vector3.zero, false);
		PenguinThrower minionThrows = minion.AddComponent<PenguinThrower> ();
		minionThrows.rock = rock;
		minionThrows.rockSpeed = 150;

		GameController gameController = Make ("GameController", "GameController", Vector3.zero).AddComponent<GameController> ();
		gameController.waveWait = 3;
		gameController.goldSpawnWait = 1;
		gameController.penguinThrower = minion;
		// Six thrower spots on z 150 at height 10: i = 0..5 gives x = 10, 28, 46, 64, 82, 100.
		gameController.throwerPositions = Enumerable.Range (0, 6).Select (i => new Vector3 (10 + 18 * i, 10, 150)).ToArray ();

		// Melee enemy types get maxZPosition 160; the snowball throwers get 230 to 250.
		GameObject snowman = Enemy ("snowmanSmall", 10, 10, false);
		SnowmanMovement snowmanMoves = Add<SnowmanMovement> (snowman);
		snowmanMoves.speed = 0.15f;
		snowmanMoves.attackRate = 2;
		snowmanMoves.baseDamage = 5;
		snowmanMoves.maxZPosition = 160;
		GameObject yetiSmall = Enemy ("yetiSmall", 15, 15, false);
		YetiAttackerMovement yetiAttacks = Add<YetiAttackerMovement> (yetiSmall);
		yetiAttacks.speed = 0.2f;
		yetiAttacks.attackRate = 1.5f;
		yetiAttacks.baseDamage = 4;
		yetiAttacks.maxZPosition = 160;
		GameObject penguin = Enemy ("enemyPenguin", 10, 15, false);
		EnemyPenguinMovement penguinThrows = Add<EnemyPenguinMovement> (penguin);
		penguinThrows.speed = 0.15f;
		penguinThrows.attackRate = 3;
		penguinThrows.snowball = snowball;
		penguinThrows.maxZPosition = 230;
		GameObject bomber = Enemy ("snowmanBomber", 10, 15, false);
		BomberMovement bomberMoves = bomber.AddComponent<BomberMovement> ();
		bomberMoves.speed = 0.2f;
		bomberMoves.attackRate = 0.5f;
		bomberMoves.baseDamage = 15;
		bomberMoves.maxZPosition = 160;
		bomberMoves.explosion = explosion;
		GameObject wolf = Enemy ("wolf", 8, 5, false);
		WolfMovement wolfMoves = Add<WolfMovement> (wolf);
		wolfMoves.speed = 0.3f;
		wolfMoves.attackRate = 1;
		wolfMoves.baseDamage = 2;
		wolfMoves.maxZPosition = 160;
		GameObject yetiBig = Enemy ("yetiBig", 40, 30, false);
		YetiMovement yetiThrows = Add<YetiMovement> (yetiBig);
		yetiThrows.speed = 0.1f;
		yetiThrows.attackRate = 4;
		yetiThrows.snowball = snowball;
		yetiThrows.maxZPosition = 240;
		GameObject snowmanBig = Enemy ("snowmanBig", 100, 60, true);
		Boss2Snowman bossThrows = snowmanBig.AddComponent<Boss2Snowman> ();
		bossThrows.speed = 0.08f;
		bossThrows.attackRate = 4;
		bossThrows.snowball = snowball;
		bossThrows.maxZPosition = 250;
		gameController.enemyTypes = new[] { snowman, yetiSmall, penguin, bomber, wolf, yetiBig, snowmanBig };

		// The hero stands on the fort's line, z 140. Its rockSpawner child is moved 6 units ahead
		// to z 146, a local offset of (0, 0, 6), since the hero is not rotated.
		GameObject hero = Make ("mainPenguin", "Untagged", new Vector3 (55, 10, 140));
		GameObject spawner = Child (hero, "rockSpawner", "Untagged", true);
		spawner.transform.position = new Vector3 (55, 10, 146);
		RockSpawner heroThrows = spawner.AddComponent<RockSpawner> ();
		heroThrows.rock = rock;
		heroThrows.rockSpeed = 150;
		heroThrows.scatterAngle = 8;
		gameController.mainPenguin = hero;
		gameController.rockSpawner = spawner;

		Add<GameGUI> (Make ("GameGUI", "Untagged", Vector3.zero));
		Add<StatsGUI> (Make ("StatsGUI", "Untagged", Vector3.zero));
		Add<Upgrades> (Make ("Upgrades", "Untagged", Vector3.zero));
		Add<WaveCounter> (Make ("WaveCounter", "Untagged", Vector3.zero));
		Add<StartGame> (Make ("StartGame", "Untagged", Vector3.zero));
		Add<SoundMute> (Make ("SoundMute", "Untagged", Vector3.zero));
		GameObject fort = Make ("fort", "Player", new Vector3 (55, 10, 140));
		// The fort's box spans x -5..115 and z 135..145, the field's full width at the hero's
		// line.
		Box (fort, 120, 20, 10);
		GameObject boundary = Make ("boundary", "Untagged", new Vector3 (55, 10, 215));
		// The boundary box spans x -10..120, y -20..40 and z 85..345.
		Box (boundary, 130, 60, 260);
		boundary.AddComponent<DestroyByBoundary> ();
		Make ("carpentry", "Untagged", new Vector3 (100, 10, 135)).AddComponent<CarpentryBehavior> ();
	}

	// an enemy: tag "Enemy", a low collider, its health bar script, EnemyHit with a body child, a tagged "EnemyType" child
	static GameObject Enemy (string type, float health, int worth, bool boss) {
		GameObject enemy = Make (type, "Enemy", Vector3.zero, false);
		Box (enemy, 8, 10, 8);
		enemy.AddComponent<Animation> ();
		if (boss) {
			EnemyBoss bar = enemy.AddComponent<EnemyBoss> ();
			bar.baseHealth = health;
			bar.hpRegen = 2;
			bar.scoreWorth = bar.goldWorth = worth;
		} else {
			Enemy bar = enemy.AddComponent<Enemy> ();
			bar.baseHealth = health;
			bar.scoreWorth = bar.goldWorth = worth;
		}
		// Both children are made non-live, like their parent, so Instantiate copies them along
		// with it. EnemyType carries the enemy's type name as its tag.
		GameObject body = Child (enemy, "body", "Untagged", false);
		Child (enemy, "EnemyType", type, false);
		EnemyHit hit = Add<EnemyHit> (enemy);
		hit.body = body;
		body.AddComponent<Renderer> ().material.mainTexture = hit.normalTexture;
		return enemy;
	}

	static void ModelViewer () {
		GameObject yeti = Make ("Yeti", "Untagged", Vector3.zero);
		yeti.AddComponent<Animation> ();
		ScriptTestAnimation viewer = Make ("viewer", "Untagged", Vector3.zero).AddComponent<ScriptTestAnimation> ();
		viewer.baseModel = yeti;
		// The clips carry only names. Below, pixelOffset has 11 entries: the button size, then for
		// i = 0..9, x 0.02 for even i and 0.68 for odd, and y 0.1 + (i / 2) · 0.1 by integer
		// division. So i = 3 sits at (0.68, 0.2), and the rows run from 0.1 to 0.5.
		viewer.anim = new[] { "Idle", "Idle2", "Idle3", "Walk", "Run", "AttackI", "AttackII", "Roar", "TakeAttack", "Dead" }
			.Select (n => new AnimationClip { name = n }).ToArray ();
		//[0] is the button size, then each button's place, two columns
		viewer.pixelOffset = new[] { new Vector2 (0.3f, 0.07f) }
			.Concat (Enumerable.Range (0, 10).Select (i => new Vector2 (i % 2 == 0 ? 0.02f : 0.68f, 0.1f + i / 2 * 0.1f))).ToArray ();
	}
}
