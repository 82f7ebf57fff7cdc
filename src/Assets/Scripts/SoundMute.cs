/*
 * A persistent mute toggle that survives scene loads. Its on-screen button flips soundOn, sets the
 * global AudioListener volume to 1 or 0, and swaps the button texture to match.
 */
using UnityEngine;

public class SoundMute : MonoBehaviour {
	public static GameObject Instance;
	private Texture currentImage;
	public GUIStyle soundStyle;
	private bool soundOn = true;
	public Texture soundOnTexture;
	public Texture muteTexture;
	
	void Awake() {
		// A copy created while Instance is already set destroys itself, so the earlier toggle
		// stays the one in use.
		if (Instance) {
			DestroyImmediate (gameObject);
			return;
		}
	}
	// Use this for initialization
	void Start () {
		DontDestroyOnLoad(transform.gameObject);
		Instance = gameObject;
		updateImage ();
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnGUI(){
		// The square button is one fourteenth of the screen height on each side, at the
		// bottom-left corner.
		if(GUI.Button(new Rect(0, Screen.height / 14 * 13, Screen.height / 14, Screen.height / 14), currentImage, soundStyle)){
			soundOn = !soundOn;
			changeSound ();
			updateImage();
		}
	}
	
	public bool getSound(){
		return soundOn;
	}
	
	void updateImage(){
		if(soundOn){
			currentImage = soundOnTexture;
		} else {
			currentImage = muteTexture;
		}
	}
	
	void changeSound(){
		if (soundOn){
			AudioListener.volume = 1f;	
		} else {
			AudioListener.volume = 0f;
		}
	}
}
