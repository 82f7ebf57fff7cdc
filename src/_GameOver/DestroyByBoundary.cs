/*
 * Destroys any object whose collider leaves this trigger.
 */
using UnityEngine;

public class DestroyByBoundary : MonoBehaviour {
	void OnTriggerExit(Collider other)
	{
		Destroy(other.gameObject);
	}
}
