/*
 * Shows the instructions until the first click or touch. It then tells the GameController to start
 * the game and removes itself, so the text and the input check both stop.
 */
using UnityEngine;

public class StartGame : MonoBehaviour {
	private GameController gameController;
	public GUIStyle descriptionStyle;
	
	void Start(){

		GameObject gameControllerObject = GameObject.FindGameObjectWithTag ("GameController");
		if(gameControllerObject != null){
			gameController = gameControllerObject.GetComponent<GameController>();
		}
		if(gameController == null){
			Debug.Log("Cannot find 'GameController' script");
		}		

		// The font scales with screen width; for example, a 484-pixel-wide screen gives size 22.
		descriptionStyle.fontSize = Screen.width / 22;
	}
	
	void Update () {

	}
	
	void OnGUI () {
		// Input is read inside OnGUI, and only while isGamePaused is false, so a tap on the pause
		// screen does not start the game.
		if (!gameController.isGamePaused ()) {
			GUI.Label (new Rect (Screen.width / 7 * 2, (Screen.height / 24f) * 8, Screen.width / 7 * 3, Screen.height / 8), "Snowmen are attacking!\n\n-Tap/hold the screen\n to shoot\n\n-gain gold by\ndestroying enemies \n\n-Spend gold on\nupgrades below", descriptionStyle);
			GUI.Label (new Rect (Screen.width / 7 * 2, (Screen.height / 48f) * 31, Screen.width / 7 * 3, Screen.height / 20), "Tap Anywhere \nto start", descriptionStyle);
			if (Input.GetMouseButtonDown (0) || Input.touchCount > 0) {
				gameController.StartGame();
				DestroyImmediate (gameObject);
			}
		}
	}
}
