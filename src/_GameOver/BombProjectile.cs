/*
 * Moves a projectile toward negative z every frame. When it enters a Player-tagged collider, it
 * sends its damage to the GameController, spawns an explosion and destroys itself. Its damage is
 * baseDamage times the controller's enemy increase times a doubling factor set by SetNumAttacks.
 * Stop and Pause freeze it at the pose recorded when they are called.
 */
using UnityEngine;

public class BombProjectile : MonoBehaviour {
	public float baseDamage;
	public GameObject explosion;

	private float damage;
	private int numAttacks = 0;
	private int speed = 75;
	private int timeDamagePower = 1;

	private GameController gameController;
	private Vector3 stalledPosition;
	private Quaternion stalledRotation;
	private bool stopped = false;
	private bool paused = false;
	
	public void SetNumAttacks(int attacks) {
		numAttacks = attacks;
		
		// Doubles once for every full ten attacks: for example, 25 attacks gives 25/10 = 2
		// doublings, so timeDamagePower becomes 4.
		for (int i = 0; i < numAttacks/10; i++) {
			timeDamagePower *= 2;
		}
		
		damage = damage * timeDamagePower;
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
		
		// Multiplies in timeDamagePower so that a factor set by SetNumAttacks before Start is
		// kept.
		damage = baseDamage*gameController.GetEnemyBaseIncrease () * timeDamagePower;
		Debug.Log (damage);
	}
	
	// Update is called once per frame
	void Update () {
		if (!paused && !stopped) {
			Vector3 vec = new Vector3 (0.0f, 0.0f, 0.625f); //a second

			// Moves 0.625 * speed units per second, which is 46.875 units per second at speed 75.
			transform.position -= vec * speed * Time.deltaTime;
		} else {
			// Pins the recorded pose every frame. Unpause clears only paused, so a stopped
			// projectile stays put.
			transform.position = stalledPosition;
			transform.rotation = stalledRotation;
		}
	}

	void OnTriggerEnter(Collider other) 
	{
		Debug.Log ("enter collider");
		if (other.tag == "Player")
		{
			gameController.SendMessage("TakeDamage", damage);
			Instantiate(explosion, transform.position, transform.rotation);
			Destroy(gameObject); 

		}
	}

	void Killed() {
		Instantiate (explosion, transform.position, transform.rotation);
		Destroy (gameObject);
	}

	void Stop() {
		stopped = true;
		stalledPosition = transform.position;
		stalledRotation = transform.rotation;
	}

	void Pause() {
		paused = true;
		stalledPosition = transform.position;
		stalledRotation = transform.rotation;
	}

	void Unpause() {
		paused = false;
	}
}
