/*
 * Drives one snowman enemy through a string-valued mode. It walks toward the fort until its z
 * position reaches maxZPosition, then damages the GameController on a timer. Other objects switch
 * it to killed or stopped, or freeze it, by sending the Killed, GameOver, Pause and Unpause
 * messages.
 */
using UnityEngine;

public class SnowmanMovement : MonoBehaviour {
	public float speed;
	public float attackRate;
	public float baseDamage;
	public int maxZPosition;
	public AudioSource destroySound;
	private GameController gameController;
	private float nextAttack;
	private bool paused;
	private string mode = "moving";
	private float timeToDestroy;
	private float damage;
	private int timeDamagePower = 1;
	private float numAttacks;

	// Use this for initialization
	void Start () {
		GameObject gameControllerObject = GameObject.FindGameObjectWithTag ("GameController");
		if(gameControllerObject != null){
			gameController = gameControllerObject.GetComponent<GameController>();
		}
		if(gameController == null){
			Debug.Log("Cannot find 'GameController' script");
		}		
		
		// The integer Random.Range excludes its upper bound, so each snowman's speed shifts by
		// between -0.03 and +0.11.
		speed += Random.Range(-3, 12) / 100f;
		damage = baseDamage * gameController.GetEnemyBaseIncrease();		
		transform.Rotate (330, 0, 0);
		animation.Play ( "Walk" );
	}

	// Fixed Update
	void FixedUpdate () {
		// A zero timeToDestroy means no removal is scheduled; Killed sets it two seconds ahead so
		// the destroy animation can play first.
		if(timeToDestroy != 0 && timeToDestroy < Time.time){
			Destroy (gameObject);
		}

		if(paused){
			// Setting every animation state's speed to 0 freezes the current pose, and Unpause
			// restores speed 1.
			foreach (AnimationState state in animation) {
				state.speed = 0;
			}
			return;
		}
		if(mode == "moving"){
			if(transform.position.z <= maxZPosition){
				mode = "attacking";
				nextAttack = Time.time + attackRate;
				animation.Play ("Idle");
			}
		}
		if(mode == "moving"){
			transform.Translate(-transform.forward * speed);
		} else if (mode == "attacking"){
			if(Time.time > nextAttack){
				animation.Play ("Attack");
				gameController.SendMessage("TakeDamage", damage * timeDamagePower );
				nextAttack = Time.time + attackRate;
				numAttacks++;
				// Power doubles after each tenth attack, so attacks 1–10 deal damage×1, attacks
				// 11–20 deal ×2, and attacks 21–30 deal ×4.
				if(numAttacks % 10 == 0){
					timeDamagePower *= 2;
				}
			}
		}
	}
	
	void Killed () {
		mode = "killed";
		transform.position = new Vector3(transform.position.x, transform.position.y + 10, transform.position.z);
		animation.Play ("Destroy");
		timeToDestroy = Time.time + 2;
		destroySound.Play ();
	}

	void GameOver (){
		animation.Play ( "Idle" );
		mode = "stop";
	}
	
	void Pause () {
		paused = true;
	}
	
	void Unpause () {
		paused = false;
		foreach (AnimationState state in animation) {
			state.speed = 1;
		}
	}
}
