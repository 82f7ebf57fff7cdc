using UnityEngine;

public class BombFlashing : MonoBehaviour {
	public Texture bombBlue;
	public Texture bombRed;

	int tickTick = 0;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		bombFlashing ();
	}

	void bombFlashing() {
		tickTick++;

		// Sixteen-frame cycle: frames 8 to 15 show red and 0 to 7 blue, so each colour lasts eight
		// frames.
		if (tickTick%16 >= 8) {
			renderer.material.mainTexture = bombRed;
		} 
		else {
			renderer.material.mainTexture = bombBlue;
		}
	}
}
