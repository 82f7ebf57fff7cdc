/*
 * Shows "Wave N" in the middle of the screen, fading it in and then out, each time
 * GameController's wave number differs from the one last recorded. Update detects the change,
 * OnGUI runs the fade only while the game is not paused, and waveReset records the new wave once
 * the fade ends.
 */
using UnityEngine;

public class WaveCounter : MonoBehaviour
{
	public GUIStyle waveStyle;
	private GameController gameController;
	private int currentWave;
	private bool newWave;
	private bool fadeOut;
	private double fadeValue;

	void Awake ()
	{
		GameObject gameControllerObject = GameObject.FindGameObjectWithTag ("GameController");
		if (gameControllerObject != null) {
			gameController = gameControllerObject.GetComponent <GameController>();
		}
		if (gameController == null) {
			Debug.Log ("Cannot find 'GameController' script");
		}
		// Starting from the current wave means the opening wave does not trigger the label.
		currentWave = gameController.getWaveNum ();
		waveStyle.fontSize = Screen.width / 12;
	}

	void Update ()
	{
		if (gameController.getWaveNum () != currentWave) {
			newWave = true;
		}
	}

	//slowly fade in and out wave number while the game is not paused
	void OnGUI ()
	{
		if (!gameController.isGamePaused () && newWave) {
			waveStyle.normal.textColor = new Color (0, 0, 0, (float)fadeValue);
			GUI.Label (new Rect (Screen.width / 7 * 2, Screen.height / 5, Screen.width / 7 * 3, Screen.height / 4), "Wave\n" + gameController.getWaveNum (), waveStyle);
			if (fadeOut) {
				fadeValue -= .01;
			} else {
				// The fade rises by .03 per call until it passes 2 (about 67 calls), then falls by
				// .01 per call (about 200 calls) until it drops below 0.
				fadeValue += .03;
				if (fadeValue > 2) {
					fadeOut = true;
				}
			}
			if (fadeValue < 0) {
				waveReset ();
			}
		}
	}
	//reset the gloabals for next wave
	private void waveReset ()
	{
		newWave = false;
		fadeOut = false;
		fadeValue = 0;
		currentWave = gameController.getWaveNum ();
	}
}
