/*
 * Sends the SetDamage value as TakeDamage to Enemy-tagged colliders it enters, then destroys
 * itself.
 */
using UnityEngine;

public class DestroyByContact : MonoBehaviour {
	private float damage;

	void SetDamage(float dmg) {
		damage = dmg;
	}

	void OnTriggerEnter(Collider other) 
	{
		if (other.tag == "Enemy")
		{
			other.SendMessage("TakeDamage", damage);
			Destroy(gameObject); 

		}
	}
}
