/*
 * Throws a copy of the rock prefab at the enemy closest to the fort, with the delay and damage
 * taken from the GameController each time; Pause, Unpause and GameOver messages switch it off and
 * on.
 */
using UnityEngine;

public class PenguinThrower : MonoBehaviour {
	public GameObject rock;
	public float rockSpeed;
	private GameController gameController;
	private float nextAttack;
	private bool paused;
	private bool gameOver;

	// Use this for initialization
	void Start () {
		GameObject gameControllerObject = GameObject.FindGameObjectWithTag ("GameController");
		if(gameControllerObject != null){
			gameController = gameControllerObject.GetComponent<GameController>();
		}
		if(gameController == null){
			Debug.Log("Cannot find 'GameController' script");
		}
		nextAttack = Time.time + gameController.GetThrowerAttackSpeed ();
	}

	// Update is called once per frame
	void Update () {
		if (paused || gameOver || Time.time < nextAttack) {
			return;
		}
		//aim at the enemy nearest the fort
		GameObject target = null;
		foreach (GameObject enemy in gameController.GetAllEnemies ()) {
			// The smallest z is nearest the fort; `enemy &&` skips enemies that are destroyed but
			// still listed.
			if (enemy && (target == null || enemy.transform.position.z < target.transform.position.z)) {
				target = enemy;
			}
		}
		if (target != null) {
			GameObject newRock = Instantiate (rock, transform.position, Quaternion.identity) as GameObject;
			newRock.SendMessage ("SetDamage", gameController.GetThrowerDamage ());
			newRock.rigidbody.velocity = (target.transform.position - transform.position).normalized * rockSpeed;
			// The timer restarts only after a throw, so with no enemies on the field the first one
			// to appear is hit at once.
			nextAttack = Time.time + gameController.GetThrowerAttackSpeed ();
		}
	}

	void Pause () {
		paused = true;
	}

	void Unpause () {
		paused = false;
	}

	void GameOver () {
		gameOver = true;
	}
}
