/*
 * Walks an enemy toward negative z in fixed steps until it reaches maxZPosition. After attackRate
 * seconds it deals damage to the GameController once, reports its own removal, spawns an explosion
 * and destroys itself. The mode string drives this, and the "killed" and "stop" modes do nothing
 * in FixedUpdate.
 */
using UnityEngine;

public class BomberMovement : MonoBehaviour {
	private string mode = "moving";
	public float speed;
	public float attackRate;
	public float baseDamage;
	public int maxZPosition;
	public GameObject explosion;

	private GameController gameController;
	private float nextAttack;
	private bool paused = false;
	private float damage;

	// Use this for initialization
	void Start () {
		GameObject gameControllerObject = GameObject.FindGameObjectWithTag("GameController");
		if (gameControllerObject != null) {
			gameController = gameControllerObject.GetComponent<GameController>();
		}
		if (gameController == null) {
			Debug.Log("Cannot find 'GameController' script");
		}
		
		// The integer Random.Range excludes its maximum, so this adds 0.00 to 0.09 per step.
		speed += Random.Range(0, 10) / 100.0f;
		damage = baseDamage*gameController.GetEnemyBaseIncrease();

		transform.Rotate (-30f, 0f, 0f);
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		if (paused) {
			return;
		}

		if (mode == "moving") {
			if (transform.position.z <= maxZPosition) {
				mode = "attacking";
				// There is only one attack: when it fires, the object is destroyed.
				nextAttack = Time.time + attackRate;
			}
		}

		if (mode == "moving") {
			transform.Translate (-transform.forward * speed);
		} else if (mode == "attacking") {
			if (Time.time > nextAttack) {
				gameController.SendMessage ("TakeDamage", damage);
				gameController.SendMessage ("DestroyEnemy", gameObject);
				Instantiate (explosion, transform.position, transform.rotation);
				Destroy (gameObject);
			}			
		}
	}

	void Killed() {
		mode = "killed";
		Instantiate (explosion, transform.position, transform.rotation);
		Destroy (gameObject);
	}

	void GameOver() {
		mode = "stop";
	}
	
	void Pause() {
		paused = true;
	}
	
	void Unpause() {
		paused = false;
	}
}
