using UnityEngine;

public class RockSpawner : MonoBehaviour {
	public GameObject rock;
	public float rockSpeed;
	public float scatterAngle; //degrees between the fanned out scatter shots
	private GameController gameController;
	private float nextThrow;
	private bool paused;

	// Use this for initialization
	void Start () {
		GameObject gameControllerObject = GameObject.FindGameObjectWithTag ("GameController");
		if(gameControllerObject != null){
			gameController = gameControllerObject.GetComponent<GameController>();
		}
		if(gameController == null){
			Debug.Log("Cannot find 'GameController' script");
		}
	}

	// Update is called once per frame
	void Update () {
		//tap or hold the screen to throw at that point of the field
		if (!paused && Input.GetMouseButton (0) && Time.time > nextThrow) {
			nextThrow = Time.time + gameController.GetPlayerAttackSpeed ();
			Vector3 screenPoint = new Vector3 (Input.mousePosition.x, Input.mousePosition.y, Camera.main.transform.position.y - transform.position.y);
			Vector3 aim = (Camera.main.ScreenToWorldPoint (screenPoint) - transform.position).normalized;
			ThrowRock (aim);
			//scatter shot: extra rocks fanned out to both sides of the aim
			for (int i = 1; i <= gameController.GetScatterShotLvl (); i++) {
				float angle = scatterAngle * ((i + 1) / 2) * (i % 2 == 0 ? -1 : 1);
				ThrowRock (Quaternion.Euler (0, angle, 0) * aim);
			}
		}
	}

	void ThrowRock (Vector3 aim) {
		GameObject newRock = Instantiate (rock, transform.position, Quaternion.identity) as GameObject;
		newRock.SendMessage ("SetDamage", gameController.GetPlayerDamage ());
		newRock.rigidbody.velocity = aim * rockSpeed;
	}

	void Pause () {
		paused = true;
	}

	void Unpause () {
		paused = false;
	}
}
