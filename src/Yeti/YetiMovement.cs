/*
 * Walks a model backward along its local forward axis each physics step until its z position
 * reaches maxZPosition, then throws a snowball every attackRate seconds. The mode string selects
 * this behaviour, and Killed, GameOver, Pause and Unpause change it from outside. Spawned
 * projectiles are kept in a list so that stop, pause and unpause can be passed on to them.
 */
using UnityEngine;
using System.Collections.Generic;

public class YetiMovement : MonoBehaviour 
{
	public float speed;
	public float attackRate;
	public GameObject snowball;
	public AudioSource destroySound;
	public int maxZPosition;
		
	GameController gameController;
	string mode = "moving";
	float nextAttack;
	List<GameObject> projectiles;
	bool paused;
	float pausedTimeTillAttack;
	float timeToDestroy;
	int numAttacks;
	
	void Awake()
	{
		projectiles = new List<GameObject>();
	}
	
	void Start()
	{
		GameObject go = GameObject.FindGameObjectWithTag("GameController");
		if(go != null)
		{
			gameController = go.GetComponent<GameController>();
		}
		if(gameController == null)
		{
			Debug.Log("Cannot find 'GameController' script");
		}
		
		// The integer Random.Range excludes its upper bound, so speed shifts by -0.05 to +0.12.
		speed = speed + Random.Range(-5, 13)/100.0f;
		transform.Rotate(-45, 0, 0);
		animation.Play("Walk");
	}
	
	void FixedUpdate()
	{
		// Zero means no destruction is scheduled. Killed sets this value two seconds ahead.
		if(timeToDestroy != 0 && timeToDestroy < Time.time)
		{
			Destroy(gameObject);
			return;
		}
		
		if(paused)
		{
			// Stop all animations
	        foreach(AnimationState state in animation)
			{
				state.speed = 0.0f;
			}
			return;
		}
		
		if(mode == "moving")
		{
			if(transform.position.z <= maxZPosition)
			{
				mode = "attacking";
				nextAttack = Time.time + attackRate;
				animation.Play("Idle");
			}
		}
		
		if(mode == "moving")
		{
			transform.Translate(-transform.forward * speed); //local forward and go backward		
		}
		else if(mode == "attacking" && Time.time > nextAttack)
		{
			animation.Play("ThrowRock");
			foreach(AnimationState state in animation)
			{
				// Keeps returning until ThrowRock has played for 0.85 seconds, so the projectile
				// spawns late in the throw.
				if(state.name == "ThrowRock" && state.time < 0.85f)
				{
					return;
				}
			}
			GameObject projectile = Instantiate(snowball, transform.position, transform.rotation) as GameObject;
			// Passes the count before it is incremented, so the first projectile receives 0.
			projectile.SendMessage("SetNumAttacks", numAttacks);
			projectiles.Add(projectile);
			numAttacks += 1;
			nextAttack = Time.time + attackRate;
		}
	}
	
	void Killed()
	{
		mode = "killed";
		transform.position = new Vector3(transform.position.x, transform.position.y + 10, transform.position.z);
		animation.Play("Dead");
		timeToDestroy = Time.time + 2;
		destroySound.Play();
	}
	
	void GameOver()
	{
		animation.Play("Idle");
		mode = "stop";
		foreach(GameObject proj in projectiles)
		{
			if(proj)
			{
				proj.SendMessage("Stop");
			}
		}
	}
	
	void Pause()
	{
		paused = true;
		foreach(GameObject proj in projectiles)
		{
			if(proj)
			{
				proj.SendMessage("Pause");
			}
		}
		// Saves the wait that remains. For example, nextAttack 12 at time 10 gives 2, and Unpause
		// at time 30 then sets nextAttack to 32.
		pausedTimeTillAttack = nextAttack - Time.time;
	}
	
	void Unpause()
	{
		paused = false;
        foreach(AnimationState state in animation)
		{
			state.speed = 1.0f;
		}	
		if(projectiles.Count > 0)
		{
			foreach(GameObject proj in projectiles)
			{
				if(proj)
				{
					proj.SendMessage("Unpause");
				}
			}
		}
		nextAttack = Time.time + pausedTimeTillAttack;
	}
}
