using UnityEngine;

/// <summary>
/// Destroys every TargetRock-tagged object whose collider enters this trigger.
/// </summary>
public class DestroyTargetRock : MonoBehaviour {
	void OnTriggerEnter(Collider other) 
	{
		if (other.tag == "TargetRock")
		{
			Destroy(other.gameObject);
		}
	}

}
