/*
 * Each frame, moves the rock straight toward the object tagged "Target" at 50 units per second.
 */
using UnityEngine;

public class TargetRockMovement : MonoBehaviour {
	private GameObject target;	
	// Use this for initialization
	void Start () {
		target = GameObject.FindGameObjectWithTag ("Target");
	}
	
	void FixedUpdate () {
		transform.position = Vector3.MoveTowards(transform.position, target.transform.position, Time.deltaTime * 50);
	}
}
