/*
 * Swaps body, and body2 if set, to hitTexture when a Rock-tagged trigger enters or enemyHit is
 * called, and restores normalTexture eight frames later.
 */
using UnityEngine;

public class EnemyHit : MonoBehaviour {
	public Texture normalTexture;
	public Texture hitTexture;
	public GameObject body;
	public GameObject body2;

	private bool isHit = false;
	private bool flashStart = false;
	private int hitTimer = 0;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (isHit) {
			if (flashStart == false) {
				body.renderer.material.mainTexture = hitTexture;
				if(body2 != null)
					body2.renderer.material.mainTexture = hitTexture;
				
				flashStart = true;
			}

			hitTimer++;

			// This counts Update frames: hitTimer reaches 8 on the eighth frame. A hit during a
			// flash does not restart the count.
			if (hitTimer > 7) {
				isHit = false;
				flashStart = false;
				hitTimer = 0;
				body.renderer.material.mainTexture = normalTexture;
				
				if(body2 != null)
					body2.renderer.material.mainTexture = normalTexture;
			}
		}
	}

	public void enemyHit() {
		isHit = true;
	}
	
	void OnTriggerEnter(Collider other) {
		if (other.tag == "Rock") {
			enemyHit ();
		}
	}
}
