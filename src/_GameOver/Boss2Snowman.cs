/*
 * Walks a boss toward negative z until maxZPosition, then plays Attack and throws a snowball every
 * attackRate seconds, passing each snowball the running attack count. GameOver, Pause and Unpause
 * are forwarded to every projectile still alive. Pausing also freezes the animation and keeps the
 * remaining attack delay. Killed raises the boss, plays Destroy and schedules removal two seconds
 * later.
 */
using UnityEngine;
using System.Collections.Generic;

public class Boss2Snowman : MonoBehaviour {
	public float speed;
	public float attackRate;
	public GameObject snowball;
	public int maxZPosition;
	private string mode = "moving";

	private GameController gameController;
	private float nextAttack;
	private List<GameObject> projectiles;
	private bool paused = false;
	private float pausedTimeTillAttack;
	private float timeToDestroy = 0;
	private int numAttacks = 0;

	/// <summary>
	/// The list is made in Awake so that messages arriving before Start still find it.
	/// </summary>
	void Awake() {
		projectiles = new List<GameObject> ();
	}

	// Use this for initialization
	void Start () {
		GameObject gameControllerObject = GameObject.FindGameObjectWithTag("GameController");
		if (gameControllerObject != null) {
			gameController = gameControllerObject.GetComponent<GameController>();
		}
		if (gameController == null) {
			Debug.Log("Cannot find 'GameController' script");
		}

		// Integers -5 to 12 give a speed change of -0.05 to +0.12.
		speed += Random.Range(-5, 13) / 100.0f;

		transform.Rotate (-45f, 0f, 0f);
		
		animation.Play ("Walk");
	}

	
	// Update is called once per frame
	void FixedUpdate () {
		// A timeToDestroy of 0 means no removal is scheduled.
		if (timeToDestroy != 0 && timeToDestroy < Time.time) {
			Destroy (gameObject);
			return;
		}

		if (paused) {
			foreach (AnimationState state in animation) {
				state.speed = 0;
			}
			return;
		}


		if (mode == "moving") {
			if (transform.position.z <= maxZPosition) {
				mode = "attacking";
				nextAttack = Time.time + attackRate;
				animation.Play ("Idle");
			}
		}


		if (mode == "moving") {
			transform.Translate (-transform.forward * speed);
		} else if (mode == "attacking") {
			if (Time.time > nextAttack) {
				animation.Play("Attack");
				
				// While a ThrowRock state is under 0.85 seconds in, it returns without resetting
				// nextAttack, so the check repeats on the next step.
				foreach (AnimationState state in animation) {
					if (state.name == "ThrowRock" && state.time < .85f) {
						return;
					}
				}
				
				GameObject p = Instantiate(snowball, transform.position, transform.rotation) as GameObject;
				p.SendMessage("SetNumAttacks", numAttacks);
				projectiles.Add(p);
				
				numAttacks += 1;

				nextAttack = Time.time + attackRate;
			}			
		}
	}

	void Killed() {
		mode = "killed";
		transform.position = new Vector3 (transform.position.x, transform.position.y + 10.0f, transform.position.z);
		animation.Play ("Destroy");
		timeToDestroy = Time.time + 2;
	}

	void GameOver() {
		animation.Play ("Idle");
		mode = "stop";
		
		foreach (GameObject p in projectiles)
		{
			// Destroyed projectiles test false and are skipped.
			if (p) {
				p.SendMessage("Stop");
			}
		}
	}

	void Pause() {
		paused = true;

		foreach (GameObject p in projectiles)
		{
			if (p) {
				p.SendMessage("Pause");
			}
		}
		
		// Example: nextAttack 12 paused at 10.5 keeps 1.5, and unpausing at 30 sets nextAttack to
		// 31.5.
		pausedTimeTillAttack = nextAttack - Time.time;
	}
	
	void Unpause() {
		paused = false;

		foreach (AnimationState state in animation) {
			state.speed = 1;
		}
		
		if (projectiles.Count > 0) {
			foreach (GameObject p in projectiles)
			{
				if (p) {
					p.SendMessage("Unpause");
				}
			}
		}
		
		nextAttack = Time.time + pausedTimeTillAttack;
	}
}
