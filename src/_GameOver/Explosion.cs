/*
 * Tilts the spawned explosion -60 degrees about its x axis once at Start.
 */
using UnityEngine;

public class Explosion : MonoBehaviour {
	void Start () {
		transform.Rotate (-60f, 0f, 0f);
	}

	void Update () {
	}
}
