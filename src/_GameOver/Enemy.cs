/*
 * Holds an enemy's health, scaled at Start by the controller's enemy increase, and draws a health
 * bar above the enemy while it lives. TakeDamage subtracts damage. The first time health reaches
 * zero or less, it tells the GameController to remove the enemy and add score and gold, then sends
 * Killed to its own object's components.
 */
using UnityEngine;

public class Enemy : MonoBehaviour {
	public float baseHealth;
	public GUIStyle healthStyle;
	public GUIStyle maxHealthStyle;
	public int scoreWorth;
	public int goldWorth;

	private GameController gameController;
	private float health;
	private float maxHealth;
	private int healthHeight = 10;
	
	public void TakeDamage ( float damage ) {
		// Ignoring hits after death keeps rewards from being granted twice.
		if (health <= 0) {
			return; //already killed
		}
		health -= damage;

		if (health <= 0) {
			gameController.SendMessage("DestroyEnemy", gameObject);
			gameController.SendMessage("AddToScore", scoreWorth);
			gameController.SendMessage("AddToGold", goldWorth);
			gameObject.SendMessage ("Killed");
		}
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
		
		
		health = baseHealth*gameController.GetEnemyBaseIncrease();
		maxHealth = health;
		
		// The tag on the child named EnemyType picks healthHeight. The bar sits
		// Screen.height/healthHeight above the object, so at height 600 a value of 15 gives 40
		// pixels and 11 gives 54.
		if (transform.FindChild ("EnemyType").tag == "snowmanSmall") {
			healthHeight = 15;
		} else if (transform.FindChild ("EnemyType").tag == "snowmanBig") {
			healthHeight = 11;
		} else if (transform.FindChild ("EnemyType").tag == "snowmanBomber") {
			healthHeight = 13;
		} else if (transform.FindChild ("EnemyType").tag == "yetiSmall") {
			healthHeight = 16;
		} else if (transform.FindChild ("EnemyType").tag == "yetiBig") {
			healthHeight = 13;
		} else if (transform.FindChild ("EnemyType").tag == "enemyPenguin") {
			healthHeight = 13;
		} else if (transform.FindChild ("EnemyType").tag == "wolf") {
			healthHeight = 13;
		}
	}
	
	void OnGUI () {
		if (health > 0) {
			Vector3 pos = Camera.main.WorldToScreenPoint(transform.position);
			// GUI y runs top-down, hence Screen.height - pos.y. The outline is one pixel larger on
			// each side, and the fill width scales by health/maxHealth, so at 800 wide and half
			// health it is 80 * 0.5 = 40 pixels.
			GUI.Label (new Rect(pos.x - Screen.width/20 - 1, Screen.height - pos.y - Screen.height/healthHeight - 1, Screen.width/10 + 2, Screen.height/150 + 2), string.Empty, maxHealthStyle);
			GUI.Label (new Rect(pos.x - Screen.width/20, Screen.height - pos.y - Screen.height/healthHeight, Screen.width/10 * health/maxHealth, Screen.height/150), string.Empty, healthStyle);
		}
	}

}
