/*
 * Sets the main camera's orthographic size, and for smaller ratios this object's z, from the
 * screen's height-to-width ratio once in Awake.
 */
using UnityEngine;

public class CameraDistance : MonoBehaviour {

	// Use this for initialization
	void Awake () {
		//4/3 = 1.33
		//16/10 = 1.6
		//16/9 = 1.77
		//3/2 = 1.5
		//5/4 = 1.25

		double resolutionRatio = (double)Screen.height / Screen.width;

		// The ratio is height over width, so a 1080-wide by 1920-tall screen gives 1.78 and
		// selects 97.
		if (resolutionRatio > 1.7)
			Camera.main.orthographicSize = 97.0f; //16:9 resolution
		else if (resolutionRatio > 1.35)
		{
			Camera.main.orthographicSize = 83.0f;
			this.transform.position = new Vector3(this.transform.position.x, this.transform.position.y, 210.0f);
		}
		else
		{
			Camera.main.orthographicSize = 72.0f;
			this.transform.position = new Vector3(this.transform.position.x, this.transform.position.y, 205.0f);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

}
