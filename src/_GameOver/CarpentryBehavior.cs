/*
 * Finds the GameController at Start and sends it UpgradeWorkshop whenever Selected is called.
 */
using UnityEngine;

public class CarpentryBehavior : MonoBehaviour {
	private GameController gameController;

	// Use this for initialization
	void Start () {
		GameObject gameControllerObject = GameObject.FindGameObjectWithTag("GameController");
		if (gameControllerObject != null) {
			gameController = gameControllerObject.GetComponent<GameController>();
		}
		if (gameController == null) {
			Debug.Log("Cannot find 'GameController' script");
		}
	}

	/// <summary>
	/// Uses the reference found in Start, so it must run after Start.
	/// </summary>
	public void Selected () {
		gameController.SendMessage ("UpgradeWorkshop");
	}
}
