/*
 * Draws the in-game pause menu every GUI pass using Unity's immediate-mode GUI, on top of the
 * running game. A gear button opens the menu and pauses play through the GameController found by
 * tag in Start. The open menu switches between a default page, two confirmation pages that load
 * scene 0 or 1, and a three-page help viewer, all driven by a set of booleans. Resume clears those
 * flags and unpauses through the controller. Every rectangle is a fraction of Screen.width and
 * Screen.height, so the layout scales with resolution.
 */
using UnityEngine;

public class GameGUI : MonoBehaviour {

	/// <summary>
	/// menuStatus is true while the menu is open. message is true while a sub-page replaces the
	/// default buttons, and mainMenu, restart or helpMsg picks which sub-page that is.
	/// </summary>
	private bool menuStatus =false;
	private bool message = false;
	private bool helpMsg = false;
	private bool mainMenu = false;
	private bool restart = false;

	private GameController gameController;
	public GUIStyle MainSelect;
	public GUIStyle MainButton;

	public GUIStyle menuTextStyle;
	public Texture menuGear;
	public AudioSource clickSound;

	/// <summary>
	/// Vertical position of the Resume button. The page being drawn rewrites it each pass so the
	/// button sits below that page's content.
	/// </summary>
	private float resumePosY = Screen.height/48f*29;
	/// <summary>
	/// Current help page, 1 to 3 while help shows; dropping below 1 closes help.
	/// </summary>
	private int howToPage;
	public Texture backArrow;
	public Texture frontArrow;
	public Texture battleField;
	public Texture healthBar;
	public Texture coins;
	public Texture upgrades;
	public GUIStyle howToStyle;
	public GUIStyle headerStyle;
	public GUIStyle howToButtonStyle;

	// Use this for initialization
	void Start () {

		GameObject gameControllerObject = GameObject.FindGameObjectWithTag ("GameController");
		if (gameControllerObject != null) {
			this.gameController = gameControllerObject.GetComponent<GameController>();
		}
		if (gameController == null) {
			Debug.Log ("Cannot find 'GameController' script");
		}
	}

	/// <summary>
	/// Font sizes are recomputed on every call so text follows the screen width. For example, a
	/// 640-pixel-wide screen gives buttons 32 and menu text 29, because integer division truncates
	/// 640/22.
	/// </summary>
	void OnGUI () {
		MainButton.fontSize=Screen.width/20;
		menuTextStyle.fontSize=Screen.width/22;

		//only while the game runs or the menu is open
		if(!gameController.isGamePaused() || menuStatus){
			
			// The enclosing check hides all of this GUI when the game was paused by something
			// other than this menu, such as GameController.GameOver calling PauseGame, because
			// menuStatus is still false then.
			if (!menuStatus) { //if menu not open show gear button
			
				// The gear uses a 320x480 reference layout. On a 640x960 screen it sits at x 566,
				// is 74 pixels wide and 90 pixels tall, flush with the top-right corner.
				if (GUI.Button(new Rect ((float)Screen.width/320*283, 0, (float)Screen.width/320*37, (float)Screen.height/480*45), string.Empty, MainSelect)) { //menu button
					this.menuStatus = true;
					// PauseGame stops the spawn and gold coroutines and pauses enemies and
					// throwers. From then on only menuStatus keeps this GUI visible.
					gameController.SendMessage ("PauseGame");
				}	
			} else { //show menu interface

				//this is just to kick the resolution out of IE
				GUI.Box (new Rect (0, 0, Screen.width, Screen.height), string.Empty);
				GUI.Box (new Rect (0, 0, Screen.width, Screen.height), string.Empty);
				GUI.Box (new Rect (0, 0, Screen.width, Screen.height), string.Empty);

				if(!message){//default menu
									
					// The three default buttons start at 8/48, 13/48 and 18/48 of the height and
					// are each 4/48 tall, so Help ends at 22/48. Resume at 30/48 leaves a gap
					// below it.
					resumePosY = Screen.height/48f*30;//[posY]=[box height (coordinate, not pixels)]

					if (GUI.Button (new Rect(Screen.width/4,Screen.height/48f*8,Screen.width/2,Screen.height/12), "Main Menu", MainButton)) {//main menu button
					
						message = true;//confirmation screen
						mainMenu=true;
						clickSound.Play();	
					}
					if (GUI.Button (new Rect(Screen.width/4,Screen.height/48f*13,Screen.width/2,Screen.height/12), "New Game", MainButton)) {//new game button
											
						message = true;//confirmation screen
						restart=true;
						clickSound.Play ();

					}	
					if (GUI.Button (new Rect(Screen.width/4,Screen.height/48f*18,Screen.width/2,Screen.height/12), "Help", MainButton)) {//help button
						
						howToPage=1;
						message=true;
						this.helpMsg=true;
						clickSound.Play ();
						
					}
				} else if(mainMenu){

					GUI.Label (new Rect(Screen.width/4,Screen.height/48f*6,Screen.width/2,Screen.height/48f*5), "Are you sure? Your current game will end", menuTextStyle);

					if (GUI.Button (new Rect(Screen.width/4,Screen.height/48f*13,Screen.width/2,Screen.height/12), "YES", MainButton)) {//yes button
							
						clickSound.Play();
						// Loading scene 0 discards this scene, so the game is not unpaused first.
						Application.LoadLevel (0);

					}
					if (GUI.Button (new Rect(Screen.width/4,Screen.height/48f*18,Screen.width/2,Screen.height/12), "NO", MainButton)) {//no button
							
						clickSound.Play();
						mainMenu=false;
						message=false;

					}
				} else if(restart){
					GUI.Label (new Rect(Screen.width/4,Screen.height/48f*6,Screen.width/2,Screen.height/48f*5), "Are you sure? Your current game will end", menuTextStyle);

					if (GUI.Button (new Rect(Screen.width/4,Screen.height/48f*13,Screen.width/2,Screen.height/12), "YES", MainButton)) {//yes button

						clickSound.Play ();
						// The scene at build index 1 is loaded fresh, discarding the paused
						// controller state.
						Application.LoadLevel (1);
					}
					if (GUI.Button (new Rect(Screen.width/4,Screen.height/48f*18,Screen.width/2,Screen.height/12), "NO", MainButton)) {//no button
						clickSound.Play ();
						restart=false;
						message=false;
					}
				} else if(helpMsg){
					
					// DisplayHowTo can close help, but resumePosY is then set to 40/48 for this
					// pass. The next pass draws the default page, which moves it back to 30/48.
					DisplayHowTo();
					this.resumePosY = Screen.height/48f*40;
					
				}
				// Resume is drawn on every menu page, including the confirmation and help pages.
				if (GUI.Button (new Rect (Screen.width/4,resumePosY,Screen.width/2,Screen.height/12), "Resume", MainButton)) {//resume game button
					gameMenuReset ();
				}	

			}//menu display

		}//if gamestate paused
	}	
	

	/// <summary>
	/// All flags are cleared so the next time the menu opens it starts on the default page.
	/// UnpauseGame restarts the coroutines and shifts the heal and fortify timers forward by the
	/// paused time.
	/// </summary>
	void gameMenuReset (){
		this.howToPage=0;
		this.menuStatus = false;
		this.message=false;
		this.helpMsg=false;
		this.mainMenu=false;
		this.restart=false;
		this.resumePosY = Screen.height/48f*25;
		gameController.SendMessage ("UnpauseGame");
	}
	private void DisplayHowTo(){
		headerStyle.fontSize=Screen.width/12;
		if(howToPage<1){
			this.resumePosY = Screen.height/48f*25;
			helpMsg=false;
			message=false;
			return;
		}else if(GUI.Button (new Rect(Screen.width/30,Screen.height/480f*10,Screen.width/5,Screen.height/12),backArrow,howToButtonStyle)){
			this.howToPage--;
		}
		// The forward arrow is hidden on page 3, so the page count never exceeds 3.
		if(howToPage<3 && GUI.Button (new Rect( Screen.width - Screen.width/5 - Screen.width/30,Screen.height/480f*10,Screen.width/5,Screen.height/12),frontArrow,howToButtonStyle)){
			this.howToPage++;
		}
		GUI.Label (new Rect(Screen.width/3,Screen.height/48,Screen.width/3,Screen.height/12), howToPage.ToString()+" of 3", headerStyle);
		if(this.howToPage==1){
			howToStyle.fontSize=Screen.width/22;
			GUI.Label (new Rect(Screen.width/10,Screen.height/8,Screen.width/5*4,Screen.height/48f*25), "Your snow fort is under attack! You must defend yourself against waves of snowmen and monsters.\n\n To have your hero penguin fire at an enemy, tap on the screen where you want to attack." , howToStyle);
			GUI.Label (new Rect(Screen.width/5,Screen.height/2,Screen.width/5*3,Screen.height/2),battleField , howToStyle);
		} else if(this.howToPage==2){
			howToStyle.fontSize=Screen.width/25;
			GUI.Label (new Rect(Screen.width/4,Screen.height/8,Screen.width/2,Screen.height/10),healthBar , howToStyle);
			GUI.Label (new Rect(Screen.width/10,Screen.height/5,Screen.width/5*4,Screen.height/10), "Pay attention to your fort health! When the health bar reaches zero the game will end." , howToStyle);
			GUI.Label (new Rect(Screen.width/20,Screen.height/3,Screen.width/10,Screen.height/10),coins , howToStyle);
			GUI.Label (new Rect(Screen.width/6,Screen.height/3,Screen.width/3*2,Screen.height/10), "You gain gold with each monster you defeat. Different monsters that attack will give different amounts of gold." , howToStyle);
			GUI.Label (new Rect(Screen.width/4,Screen.height/40f*21,Screen.width/2,Screen.height/10),upgrades , howToStyle);
			GUI.Label (new Rect(Screen.width/10,Screen.height/20*13,Screen.width/5*4,Screen.height/10), "Spend your gold on upgrades. Youcan upgrade your Hero, recruit defender minions, build an economy, and fortify your defenses." , howToStyle);

		} else if(this.howToPage==3){
			howToStyle.fontSize=Screen.width/20;
			GUI.Label (new Rect(Screen.width/4,Screen.height/10,Screen.width/2,Screen.height/15), "Tips" , headerStyle);
			GUI.Label (new Rect(Screen.width/10,Screen.height/5,Screen.width/5*4,Screen.height/48f*25), "-Upgrading your income early will grant you more gold for future upgrades. \n\n-Buying health upgrades early will increase max health before harder waves come. \n\n-Pressing down on the screen will have Hero Penguin fire at max speed.\n\n" , howToStyle);

		}
	}
}
