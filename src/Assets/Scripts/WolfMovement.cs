/*
 * An enemy that moves along its negative forward direction until its z reaches maxZPosition, then
 * damages the fort through GameController at a fixed interval. Its damage doubles every 10
 * attacks. Killed, GameOver, Pause and Unpause have no callers in this class; Unity's SendMessage
 * can reach private methods by name.
 */
using UnityEngine;

public class WolfMovement : MonoBehaviour
{
	public float speed;
	public float attackRate;
	public float baseDamage;
	public int maxZPosition;
	public AudioSource destroySound;
	private GameController gameController;
	private float nextAttack;
	private bool paused;
	private float timeToDestroy;
	private float damage;
	private string mode = "moving";
	private int numAttacks;
	/// <summary>
	/// Damage multiplier; it doubles after every 10th attack.
	/// </summary>
	private int timeDamagePower = 1;

	void Start ()
	{
		GameObject gameControllerObject = GameObject.FindGameObjectWithTag ("GameController");
		if (gameControllerObject != null) {
			gameController = gameControllerObject.GetComponent<GameController>();
		}
		if (gameController == null) {
			Debug.Log ("Cannot find 'GameController' script");
		}
		// Random.Range with ints excludes the upper bound, so the speed changes by between -0.05
		// and +0.09.
		speed = speed + Random.Range (-5, 10) / 100.0f;
		transform.position = new Vector3 (transform.position.x, 15.0f, transform.position.z);
		damage = baseDamage * gameController.GetEnemyBaseIncrease();
		transform.Rotate(-45.0f, 0.0f, 0.0f);
		animation.Play("CanineRun");
	}

	void FixedUpdate ()
	{
		// A value of 0 means no destruction has been scheduled; Killed sets it.
		if (timeToDestroy != 0.0f && timeToDestroy < Time.time) {
			Destroy (gameObject);
		}
		if (paused) {
			// Pausing freezes the animations and skips all movement and attacks.
			foreach (AnimationState state in animation) {
				state.speed = 0.0f;
			}
		} else {
			if (mode == "moving") {
				if (transform.position.z <= maxZPosition) {
					mode = "attacking";
					nextAttack = Time.time + attackRate;
					animation.Play("CanineIdle");
				}
			}
			if (mode == "moving") {
				transform.Translate(-transform.forward * speed);
			} else if (mode == "attacking" && Time.time > nextAttack) {
				animation.Play("CanineAttack");
				gameController.SendMessage ("TakeDamage", damage * timeDamagePower);
				numAttacks++;
				// For example, attacks 1 to 10 deal damage × 1, 11 to 20 deal × 2, and 21 to 30
				// deal × 4.
				if (numAttacks % 10 == 0) {
					timeDamagePower *= 2;
				}
				nextAttack = Time.time + attackRate;
			}
		}
	}
	private void Killed(){
		// Once mode is "killed", neither the moving nor the attacking branch runs.
		mode = "killed";
		transform.position = new Vector3(transform.position.x, transform.position.y + 10.0f, transform.position.z);
		animation.Play("CanineDying");
		// The 0.6 second delay gives the dying animation time to play before FixedUpdate destroys
		// the object.
		timeToDestroy = Time.time + .6f;
		destroySound.Play();
	}
	private void GameOver(){
		animation.Play("CanineIdle");
		mode = "stop";
	}
	private void Pause(){
		paused = true;
	}
	private void Unpause(){
		paused = false;
		foreach (AnimationState state in animation) {
			state.speed = 1.0f;
		}
	}
}
