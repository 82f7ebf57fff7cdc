/*
 * Throws a targetRock every attackRate seconds and plays a throw animation each time. Rocks spawn
 * four units ahead on z from the penguin's starting position.
 */
using UnityEngine;

public class TargetPenguinBehavior : MonoBehaviour {

	public float attackRate;
	public GameObject targetRock;
	private float nextAttack;
	private Vector3 spawnPosition;

	// Use this for initialization
	void Start () {
		nextAttack = Time.time + attackRate;
		spawnPosition = new Vector3(transform.position.x, transform.position.y, transform.position.z + 4);
	}
	
	// Update is called once per frame
	void Update () {
		if(Time.time > nextAttack){
			nextAttack = Time.time + attackRate;
			Instantiate (targetRock, spawnPosition, transform.rotation);
			animation.Play ("RightThrow");
		}
	}
}
