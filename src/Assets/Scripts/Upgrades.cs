/*
 * An upgrade shop drawn with Unity's immediate-mode GUI, which pauses the game while it is open.
 * Update opens it and pauses the game the first time gold reaches 100; after that, a top-right
 * button reopens it whenever the game is running. The flags isClicked and catagorySelected, plus
 * one of four category flags, choose which page OnGUI draws. Each buy button asks GameController
 * to make the purchase and uses the bool it returns to flash the gold text green or red through
 * goldAlert. Resume appears once something has been bought; it clears the page flags and unpauses.
 */
using UnityEngine;

public class Upgrades : MonoBehaviour
{
	/// <summary>
	/// True while the shop is open; the top-right button and ResumeReset both flip it.
	/// </summary>
	private bool isClicked;
	private GameController gameController;
	/// <summary>
	/// Fort health as a fraction of max health, used to scale the width of the health bar.
	/// </summary>
	private float healthPercent;
	public GUIStyle upgradeResumeStyle;
	public GUIStyle catagoryStyle;
	public GUIStyle goldStyle;
	public GUIStyle buttonStyle;
	public GUIStyle textStyle;
	public GUIStyle minionStyle;
	public GUIStyle healthNum;
	public GUIStyle indicatorStyle;
	public GUIStyle upgradesButtonStyle;
	public Texture heroImage;
	public Texture minionImage;
	public Texture snowFortImage;
	public Texture goldImage;
	public Texture backArrowImage;
	public Texture currentHealthTexture;
	public Texture healthBarBorderTexture;
	public Texture upgradeIndicatorArrow;
	public AudioSource clickSound;
	/// <summary>
	/// Counts OnGUI calls since the last goldAlert; after 30 calls, the gold and minion text go
	/// back to white. OnGUI can run more than once per frame, so this counts calls, not frames.
	/// </summary>
	private int refreshClock;
	private bool flashClicked;
	private bool upDown;
	/// <summary>
	/// Set once, when gold first reaches 100; from then on the reopen button is drawn.
	/// </summary>
	private bool firstUpgrade;
	/// <summary>
	/// Set by the first successful purchase and never cleared, so Resume stays available on later
	/// visits.
	/// </summary>
	private bool firstBuy;
	private bool catagorySelected;
	private bool heroSelected;
	private bool minionSelected;
	private bool healthSelected;
	private bool goldSelected;
	/// <summary>
	/// Alpha of the "recruit a defender first!" warning; it is set to 1.5 and Update lowers it by
	/// .01 per frame, so it reaches 0 after 150 frames.
	/// </summary>
	private double minionAlpha;
	private double upgradeResumeColorR = 1.0;
	private double upgradeResumeColorG = .5;
	private double upgradeResumeColorB = .5;
	private float arrowAlpha = 4.0f;	//next to upgrade button once you gain enough gold for first upgrade

	// Use this for initialization
	void Start ()
	{
		GameObject gameControllerObject = GameObject.FindGameObjectWithTag ("GameController");
		if (gameControllerObject != null) {
			gameController = gameControllerObject.GetComponent <GameController>();
		}
		if (gameController == null) {
			Debug.Log ("Cannot find 'GameController' script");
		}
		// Font sizes follow the screen size so text scales with resolution; with integer division,
		// a 640-wide screen gives healthNum 640 / 27 = 23.
		healthNum.normal.textColor = Color.white;
		healthNum.fontSize = Screen.width / 27;
		upgradeResumeStyle.fontSize = Screen.height / 24;
		catagoryStyle.fontSize = Screen.width / 16;
		textStyle.fontSize = Screen.width / 24;
		minionStyle.fontSize = Screen.width / 20;
		buttonStyle.fontSize = Screen.width / 20;
		indicatorStyle.fontSize = Screen.width / 22;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(minionAlpha > 0)
			minionAlpha-=.01;
		// 100g cost for first upgrade
		if (gameController.getGold () >= 100 && !firstUpgrade) {
			firstUpgrade = true;
			isClicked = true;
			gameController.PauseGame ();
		}
	}

	void OnGUI ()
	{
		// Cleared by goldAlert, so a purchase colour lasts about 30 calls.
		refreshClock++;
		if (refreshClock > 30) {
			goldStyle.normal.textColor = Color.white;
			minionStyle.normal.textColor = Color.white;
		}
		// A pause from anywhere other than this shop hides all of this GUI; a pause started by the
		// shop still lets it draw.
		if (!gameController.isGamePaused () || isClicked) {
			//after the first time you have enough gold, top right button can be pressed.
			if (!isClicked && firstUpgrade) {
				// Layout uses a 320x480 reference scaled to the real screen; for example, x = W /
				// 320 * 283 gives 566 on a 640-wide screen.
				if (GUI.Button (new Rect (Screen.width / 320.0f * 283, Screen.height / 10, Screen.width / 320.0f * 37, Screen.height / 480.0f * 45), "", upgradesButtonStyle)) {
					// isClicked is false on this branch, so the toggle opens the shop.
					isClicked = !isClicked;
					gameController.PauseGame ();
				}
				if (arrowAlpha > 0f) {
					indicatorStyle.normal.textColor = new Color (0, 0, 0, arrowAlpha);
					GUI.Label (new Rect (Screen.width / 5, Screen.height / 6, Screen.width / 3 * 2, Screen.height / 4), "Click here when you have enough gold for more upgrades", indicatorStyle);
					GUI.Label (new Rect (Screen.width / 3 * 2, Screen.height / 10, Screen.width / 5, Screen.height / 5), upgradeIndicatorArrow, indicatorStyle);
					// Starting from 4 and dropping .01 per OnGUI call, the hint is drawn for about
					// 400 calls and then never again.
					arrowAlpha -= .01f;
				}
			} 
			//upgrade window first button
			else if (isClicked) {
				// The same full-screen box is drawn three times, one layer on top of another, so
				// any transparency in the box style builds up.
				GUI.Box (new Rect (0, 0, Screen.width, Screen.height), string.Empty);
				GUI.Box (new Rect (0, 0, Screen.width, Screen.height), string.Empty);
				GUI.Box (new Rect (0, 0, Screen.width, Screen.height), string.Empty);
				HealthBar ();
				CurrentGold ();

				//top page of the upgrades (before a catagory is clicked)
				if (!catagorySelected) {
					GUI.Label (new Rect (Screen.width / 22, Screen.height / 480.0f * 45, Screen.width / 320.0f * 150, Screen.height / 12), "UPGRADE YOUR:", catagoryStyle);
					GUI.Label (new Rect (Screen.width / 10, Screen.height / 480.0f * 90, Screen.width / 320.0f * 150, Screen.height / 10), heroImage, catagoryStyle);
					GUI.Label (new Rect (Screen.width / 18, Screen.height / 480.0f * 175, Screen.width / 320.0f * 150, Screen.height / 15), minionImage, catagoryStyle);
					GUI.Label (new Rect (Screen.width / 10, Screen.height / 480.0f * 230, Screen.width / 320.0f * 150, Screen.height / 6), snowFortImage, catagoryStyle);
					GUI.Label (new Rect (Screen.width / 7, Screen.height / 480.0f * 328, Screen.width / 320.0f * 150, Screen.height / 15), goldImage, catagoryStyle);
					if (GUI.Button (new Rect (Screen.width / 9 * 4, Screen.height / 480.0f * 97, Screen.width / 11 * 5, Screen.height / 12), "HERO", buttonStyle)) {
						catagorySelected = true;
						heroSelected = true;
					}
					if (GUI.Button (new Rect (Screen.width / 9 * 4, Screen.height / 480.0f * 172, Screen.width / 11 * 5, Screen.height / 12), "MINIONS", buttonStyle)) {
						catagorySelected = true;
						minionSelected = true;
					}
					if (GUI.Button (new Rect (Screen.width / 9 * 4, Screen.height / 480.0f * 247, Screen.width / 11 * 5, Screen.height / 12), "Health", buttonStyle)) {
						catagorySelected = true;
						healthSelected = true;
					}
					if (GUI.Button (new Rect (Screen.width / 9 * 4, Screen.height / 480.0f * 322, Screen.width / 11 * 5, Screen.height / 12), "INCOME", buttonStyle)) {
						catagorySelected = true;
						goldSelected = true;
					}
				} 
				//catagory has been selected
				else {
					//returnt to previous page of upgrade
					if (GUI.Button (new Rect (Screen.width / 30, Screen.height / 480.0f * 45, Screen.width / 5, Screen.height / 12), backArrowImage, buttonStyle)) {
						backButton ();
					}
					// If more than one flag were set, this order picks the page: hero, then
					// minions, then health, then gold.
					if (heroSelected) {
						HeroUpgrades ();
					} else if (minionSelected) {
						MinionUpgrades ();
					} else if (healthSelected) {
						HealthUpgrades ();
					} else if (goldSelected) {
						GoldUpgrades ();
					}
				}
				//resume button after each upgrade, only appear after at least 1 purchase is made
				if (firstBuy && GUI.Button (new Rect (Screen.width / 4, Screen.height / 8 * 7, Screen.width / 3 * 2, Screen.height / 48 * 5), "R E S U M E", upgradeResumeStyle)) {
					ResumeReset ();
				}
			}
		}
	}
	//used to draw button arrangments that most Upgrades potions use
	private bool CreatePair (float xStart, float yStart, string labelText, string buttonText)
	{
		GUI.Label (new Rect (xStart, yStart, Screen.width / 8.0f * 3, Screen.height / 12), labelText, textStyle);
		return GUI.Button (new Rect (xStart + Screen.width / 8.0f * 4, yStart, Screen.width / 8.0f * 3, Screen.height / 12), buttonText, buttonStyle);
	}

	private void HealthBar ()
	{
		//to prevent glitch
		if (gameController.getFortHealth () >= 0) {
			// The float cast makes this a fraction; for example, 30 / 120 gives 0.25, so the bar
			// below is 0.25 * W / 2 wide. If health is negative, the bar is not drawn at all.
			healthPercent = (float)gameController.getFortHealth () / gameController.getMaxFortHealth ();
		
			GUI.DrawTexture (new Rect (Screen.width / 606.0f * 138, Screen.height / 910.0f * 6, Screen.width / 606.0f * 327, Screen.height / 910.0f * 79), healthBarBorderTexture);
			GUI.DrawTexture (new Rect (Screen.width / 4, Screen.height / 40, healthPercent * Screen.width / 2f, Screen.height / 30), currentHealthTexture);
			GUI.Label (new Rect (Screen.width / 4, Screen.height / 40, Screen.width / 2, Screen.height / 30), gameController.getFortHealth () + "/" + gameController.getMaxFortHealth (), healthNum);
		}
	}
	private void CurrentGold ()
	{
		// The size is set here on every draw, not in Start.
		goldStyle.fontSize = Screen.height / 30;
		GUI.Label (new Rect (Screen.width / 2, Screen.height / 20, Screen.width / 50.0f * 24, Screen.height / 30), "Gold", goldStyle);
		GUI.Label (new Rect (Screen.width / 2, Screen.height / 11, Screen.width / 50.0f * 24, Screen.height / 30), gameController.getGold ().ToString (), goldStyle);
	}
	//flash the gold text red(denied) or green(accepted) when attempting to upgarde and there is not enough gold,
	//this function is to be used everywhere an attempt to upgrade is being made
	private void goldAlert (bool redGreen)
	{
		if (redGreen) {
			goldStyle.normal.textColor = Color.green;
		} else {
			goldStyle.normal.textColor = Color.red;
		}
		refreshClock = 0;
	}

	/// <summary>
	/// Every buy follows the same pattern: play the click, call the GameController upgrade, flash
	/// red if it returns false, otherwise flash green and mark firstBuy.
	/// </summary>
	private void HeroUpgrades ()
	{
		GUI.Label (new Rect (Screen.width / 5, Screen.height / 480.0f * 100, Screen.width / 2, Screen.height / 16), "HERO UPGRADES", catagoryStyle);
		if (CreatePair (Screen.width / 32.0f * 3, Screen.height / 480.0f * 150, "Increase attack\nspeed by 10%\n (Level: " + gameController.getHeroASLv () + ")", gameController.getHeroASCost () + "g")) {
			clickSound.Play ();
			if (!gameController.UpgradeHeroAS ()) {
				goldAlert (false);
			} else {
				goldAlert (true);
				if (!firstBuy) {
					firstBuy = true;	
				}
			}
		}
		if (CreatePair (Screen.width / 32.0f * 3, Screen.height / 480.0f * 240, "Increase Attack\nDamage by 10%\n (Level: " + gameController.getHeroADLv () + ")", gameController.getHeroADCost () + "g")) {
			clickSound.Play ();
			if (!gameController.UpgradeHeroAD ()) {
				goldAlert (false);
			} else {
				goldAlert (true);
				if (!firstBuy) {
					firstBuy = true;	
				}
			}
		}
		GUI.Label (new Rect (Screen.width / 32.0f * 3, Screen.height / 480.0f * 330, Screen.width / 8.0f * 3, Screen.height / 12), "Scatter Shot\n+2 shots/fire\n (Fires: +" + gameController.GetScatterShotLvl () + " shots )", textStyle);
		//since cost increase is Exponential, stop displaying BUY button after the max is reached
		if (gameController.GetScatterShotLvl () < 4) {
			if (GUI.Button (new Rect (Screen.width / 32.0f * 3 + Screen.width / 8.0f * 4, Screen.height / 480.0f * 330, Screen.width / 8.0f * 3, Screen.height / 12), gameController.getScatterShotCost () + "g", buttonStyle)) {
				clickSound.Play ();
				if (!gameController.scatterShot ()) {
					goldAlert (false);
				} else {
					goldAlert (true);
					if (!firstBuy) {
						firstBuy = true;	
					}
				}
			}
		}
	}
	private void MinionUpgrades ()
	{
		// The alpha is read again on every draw, so the warning fades as Update lowers
		// minionAlpha.
		minionStyle.normal.textColor = new Color (1, 0, 0, (float)minionAlpha);
		GUI.Label (new Rect (Screen.width / 4, Screen.height / 480.0f * 390, Screen.width / 2, Screen.height / 16), "recruit a defender first!", minionStyle);
		GUI.Label (new Rect (Screen.width / 6, Screen.height / 480.0f * 100, Screen.width / 2, Screen.height / 16), "MINION UPGRADES", catagoryStyle);
		if (CreatePair (Screen.width / 32.0f * 3, Screen.height / 480.0f * 240, "Increase attack\nspeed by 10%\n (Level: " + gameController.getMinionASLv () + ")", gameController.getMinionASCost () + "g")) {
			clickSound.Play ();
			// Attack-speed and attack-damage upgrades are only tried once there is at least one
			// minion; otherwise the warning is shown and no purchase is attempted.
			if (gameController.getMinionLv () > 0) {
				if (!gameController.UpgradeMinionAS ()) {
					goldAlert (false);
				} else {
					goldAlert (true);
					if (!firstBuy) {
						firstBuy = true;	
					}
				}
			} else {
				// Shows the warning, which then fades out over 150 frames.
				minionAlpha = 1.5;
			}
		}
		if (CreatePair (Screen.width / 32.0f * 3, Screen.height / 480.0f * 330, "Increase Attack\nDamage by 10%\n (Level: " + gameController.getMinionADLv () + ")", gameController.getMinionADCost () + "g")) {
			clickSound.Play ();
			if (gameController.getMinionLv () > 0) {
				if (!gameController.UpgradeMinionAD ()) {
					goldAlert (false);
				} else {
					goldAlert (true);
					if (!firstBuy) {
						firstBuy = true;	
					}
				}
			} else {
				minionAlpha = 1.5;
			}
		}
		// At 6 minions, the recruit button is swapped for a "max" label.
		if (gameController.getMinionLv () < 6) {
			if (CreatePair (Screen.width / 32.0f * 3, Screen.height / 480.0f * 150, "Recruit Defender\nMinion (Max 6)\n (Minions:" + gameController.getMinionLv () + ")", gameController.getMinionCost () + "g")) {
				clickSound.Play ();
				if (!gameController.CreatePenguinThrower ()) {
					goldAlert (false);
				} else {
					goldAlert (true);
					if (!firstBuy) {
						firstBuy = true;	
					}
				}
			}
		} else {
			GUI.Label (new Rect (Screen.width / 32.0f * 3, Screen.height / 480.0f * 150, Screen.width / 8.0f * 3, Screen.height / 12), "Max number of\nDefenders on\nthe field", textStyle);
		}
	}
	private void HealthUpgrades ()
	{
		GUI.Label (new Rect (Screen.width / 4, Screen.height / 480.0f * 100, Screen.width / 2, Screen.height / 16), "Fortify Fort", catagoryStyle);
		if (CreatePair (Screen.width / 32.0f * 3, Screen.height / 480.0f * 150, "Repair +1 Hp/sec\n or +1 Max Hp/5 sec\n (Level: +" + gameController.getWorkshopLv () + "hp/s)", gameController.getWorkshopCost () + "g")) {
			clickSound.Play ();
			if (!gameController.UpgradeWorkshop ()) {
				goldAlert (false);
			} else {
				goldAlert (true);
				if (!firstBuy) {
					firstBuy = true;	
				}
			}
		}
		if (CreatePair (Screen.width / 32.0f * 3, Screen.height / 480.0f * 240, "Reduce enemy\ndamage by 1\n (min dealt 1 damage)\n(Current: " + gameController.getDamageReduceLv () + " dmg)", gameController.getDamageReduceCost () + "g")) {
			clickSound.Play ();
			if (!gameController.reduceDamage ()) {
				goldAlert (false);
			} else {
				goldAlert (true);
				if (!firstBuy) {
					firstBuy = true;	
				}
			}
		}
		// The 25g on this button is fixed text; what is actually charged, and whether the buy is
		// allowed, is up to BuyHealth.
		if (CreatePair (Screen.width / 32.0f * 3, Screen.height / 480.0f * 330, "+ 10 Health\nImmediate use\n(Only Once)", "25g")) {
			clickSound.Play ();
			if (!gameController.BuyHealth ()) {
				goldAlert (false);
			} else {
				goldAlert (true);
				if (!firstBuy) {
					firstBuy = true;	
				}
			}
		}
	}
	private void GoldUpgrades ()
	{
		GUI.Label (new Rect (Screen.width / 5, Screen.height / 480.0f * 100, Screen.width / 2, Screen.height / 16), "GOLD UPGRADES", catagoryStyle);
		if (CreatePair (Screen.width / 32.0f * 3, Screen.height / 480.0f * 175, "Gain Additional\n+1 gold/sec\n(Income: +" + gameController.getFishingLv () + " gold/s)", gameController.getFishingCost () + "g")) {
			clickSound.Play ();
			if (!gameController.UpgradeFishery ()) {
				goldAlert (false);
			} else {
				goldAlert (true);
				if (!firstBuy) {
					firstBuy = true;	
				}
			}
		}
		if (CreatePair (Screen.width / 32.0f * 3, Screen.height / 480.0f * 300, "Defeating Enemy\nGives +1 gold bonus\n(Bonus: +" + gameController.getEnemyGoldLv () + " gold)", gameController.getEnemyGoldCost () + "g")) {
			clickSound.Play ();
			if (!gameController.UpgradeEnemyGold ()) {
				goldAlert (false);
			} else {
				goldAlert (true);
				if (!firstBuy) {
					firstBuy = true;	
				}
			}
		}
	}
	//resume button resetting all to origin (like what the game orginally start as)
	private void ResumeReset ()
	{
		isClicked = !isClicked;
		gameController.UnpauseGame ();
		catagorySelected = false;
		heroSelected = false;
		minionSelected = false;
		healthSelected = false;
		goldSelected = false;
	}

	/// <summary>
	/// Clears the category flags but leaves the shop open and paused, so the next OnGUI call draws
	/// the category page again.
	/// </summary>
	private void backButton ()
	{
		catagorySelected = false;
		heroSelected = false;
		minionSelected = false;
		healthSelected = false;
		goldSelected = false;
	}
}
