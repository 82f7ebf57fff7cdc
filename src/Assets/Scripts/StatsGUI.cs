/*
 * Draws the fort health bar, gold and score from the GameController on each GUI pass, and hides
 * them while the game is paused. When health drops below a third of its maximum, Update pulses the
 * health text between white and red. OnGUI then draws the text in whatever color the shared
 * healthNum style holds.
 */
using UnityEngine;

public class StatsGUI : MonoBehaviour {
	private GameController gameControl;
	private float healthPercent;
	public Texture currentHealthTexture;
	public Texture notHitTexture;
	private Texture healthBarBorderTexture;
	public GUIStyle scoreStyle;
	public GUIStyle goldStyle;
	public GUIStyle healthNum;
	public Texture goldCoinImage;
	public Texture hbSnowTexture;
	private bool hpDanger;
	private bool flashUpDown;
	private double gBcolor = 1;
	
	void Start () {
		GameObject gameControllerObject = GameObject.FindGameObjectWithTag ("GameController");
		if(gameControllerObject != null){
			gameControl = gameControllerObject.GetComponent<GameController>();
		}
		if(gameControl == null){
			Debug.Log("Cannot find 'GameController' script");
		}
		healthBarBorderTexture = notHitTexture;
		healthNum.normal.textColor = Color.white;
		healthNum.fontSize = Screen.width / 27;
	}
	
	void OnGUI(){
		if (!gameControl.isGamePaused ()) {
			HealthBar();
			GoldCount();
			Score ();
		}
	}
	
	void Update () {
		if(checkIfDanger ()){
			hitFlash();
		} else {
			// Leaving danger resets the text to white and the fade value to 1, so the next flash
			// starts from full brightness.
			healthNum.normal.textColor = Color.white;
			gBcolor = 1;
		}
	}
	
	void HealthBar(){
		// Negative health draws none of the bar.
		if(gameControl.getFortHealth() >= 0){
			// The float cast keeps the fraction; for example, 30 of 120 gives 0.25, which fills a
			// bar one eighth of the screen wide.
			healthPercent = (float)gameControl.getFortHealth() / gameControl.getMaxFortHealth();
			// The border and snow overlay sizes are fractions of a fixed reference layout, so they
			// scale with any resolution.
			GUI.DrawTexture(new Rect(Screen.width / 606f * 138, Screen.height / 910f * 6, Screen.width / 606f * 327, Screen.height / 910f * 79), healthBarBorderTexture);
			GUI.DrawTexture(new Rect (Screen.width / 4, Screen.height / 40, healthPercent * Screen.width / 2, Screen.height / 30), currentHealthTexture);
			GUI.Label (new Rect(Screen.width / 4, Screen.height / 40, Screen.width / 2, Screen.height / 30), gameControl.getFortHealth () + "/" + gameControl.getMaxFortHealth (), healthNum);
			GUI.DrawTexture(new Rect(Screen.width / 320f * 71, Screen.height / 160, Screen.width / 606f * 332, Screen.height / 480f * 36), hbSnowTexture);
		}
	}
	
	void GoldCount () {
		goldStyle.fontSize = Screen.height / 40;
		GUI.Label (new Rect(Screen.width / 50, Screen.height / 12, Screen.width / 12, Screen.height / 12), goldCoinImage);
		GUI.Label (new Rect (Screen.width / 9, Screen.height / 11, Screen.width / 6, Screen.height / 26), gameControl.getGold ().ToString(), goldStyle);
	}
	
	void Score(){
		scoreStyle.fontSize = Screen.height / 28;
		GUI.Label (new Rect(Screen.width / 4, Screen.height / 13, Screen.width / 2, Screen.height / 30), gameControl.getScore().ToString(), scoreStyle);
	}
	
	bool checkIfDanger (){
		// Dividing by 3d keeps the fraction; with a maximum of 100 the limit is 33.33, so health
		// 33 counts as danger and 34 does not.
		if( gameControl.getFortHealth() < gameControl.getMaxFortHealth() / 3d ){
			hpDanger = true;
		} else {
			hpDanger = false;
		}
		return hpDanger;
	}
	
	/// <summary>
	/// The green and blue channels move together by 0.02 per frame between about 0 and 1. This
	/// fades the text from white to red and back in roughly 100 frames.
	/// </summary>
	void hitFlash(){
		if(flashUpDown){
			gBcolor += 0.02;
			if(gBcolor > 1){
				flashUpDown = false;
			}
		} else {
			gBcolor -= 0.02;
			if(gBcolor < 0){
				flashUpDown = true;
			}
		}
		healthNum.normal.textColor = new Color (1, (float)gBcolor, (float)gBcolor);
	}
}
