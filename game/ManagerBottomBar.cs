/*
 * Drives the bottom bar buttons from the shared Global.state each frame and turns mouse taps into
 * actions. Update casts a ray from the main camera and switches on the name of the object it hits.
 * Start loads the saved sound and music settings into Global and finds scene objects by name, so
 * those objects must exist when the scene starts. Taps toggle the stored audio settings, pause or
 * resume by changing Time.timeScale, hide the results screen before going back to the map or
 * replaying through ModeSelection, and open the dialog through askForIncent. On Android, the Back
 * key and the app being paused stop a running game the same way the pause button does.
 */
using UnityEngine;
using UnityEngine.UI;

public class ManagerBottomBar : MonoBehaviour {

	/// <summary>
	/// Its sprite is swapped between the on and off images when the matching setting is toggled.
	/// </summary>
	public SpriteRenderer renderSound;
	public SpriteRenderer renderMusic;
	
	private GameObject buttonPause;
	private GameObject buttonMusic;
	private GameObject buttonSound;
	private Animator barrel1anim;
	private Animator barrel2anim;
	private GameObject portrait1player;
	private GameObject portrait2player;
	private GameObject player1wins;
	private GameObject player2wins;
	private GameObject buttonMap;
	private GameObject buttonReplay;
	private GameObject buttonUnlock;
	private GameObject buttonShare;
	private GameObject buttonJumpP1;
	private GameObject buttonJumpP2;
	private ModeSelection modeSelection;
	
	/// <summary>
	/// These dialog parts are shown and hidden as one group by askForIncent, together with the
	/// canvas sort order.
	/// </summary>
	public Canvas canvas;
	public Image dialog;
	public Text question;
	public Text answerYes;
	public Text answerNo;
	public Image dialogBackground;
		
	/// <summary>
	/// Assigned only when the share button is tapped, and used to reach the current Android
	/// activity.
	/// </summary>
	private AndroidJavaClass unityPlayer;
	private AndroidJavaObject activity;
	
	
	void Start () {
		
		// With a default of "ON", sound and music start enabled on first run. The toggle code
		// below keeps these Global copies in step with the saved preferences.
		Global.soundState = PlayerPrefs.GetString(Constants.PREF_SOUND, "ON");
		Global.musicState = PlayerPrefs.GetString(Constants.PREF_MUSIC, "ON");
		// Each lookup runs only once, here. If any named object is missing, the later calls on it
		// in Update hit a null reference.
		barrel1anim = GameObject.Find("Barrel1").GetComponent<Animator>();
		barrel2anim = GameObject.Find("Barrel2").GetComponent<Animator>();
		portrait1player = GameObject.Find("PortraitPlayer1");
		portrait2player = GameObject.Find("PortraitPlayer2");
		player1wins = GameObject.Find("Player1Wins");
		player2wins = GameObject.Find("Player2Wins");
		buttonMap = GameObject.Find("ButtonMap");
		buttonReplay = GameObject.Find("ButtonReplay");
		modeSelection = GameObject.Find("Menu").GetComponent<ModeSelection>();
		buttonUnlock = GameObject.Find("ButtonUnlock");
		buttonShare = GameObject.Find("ButtonShare");
		
		buttonPause = GameObject.Find("Pause");
		buttonMusic = GameObject.Find("Music");
		buttonSound = GameObject.Find("Sound");
		buttonJumpP1 = GameObject.Find("ButtonJumpP1");
		buttonJumpP2 = GameObject.Find("ButtonJumpP2");
	}
	
	void Update () {
		
		// Visibility is worked out again every frame from Global.state, so other scripts only need
		// to change the state. Unlock shows only on the home screen while the saved level is below
		// 6, with a default of 1. For example, level 5 shows the button and level 6 hides it.
		buttonUnlock.SetActive(Global.state.Equals(Constants.STATE_HOME) && PlayerPrefs.GetInt(Constants.PREF_CURRENT_LEVEL, 1) < 6);
		buttonShare.SetActive(Global.state.Equals(Constants.STATE_GAME_OVER));
		
		// Pause and jump buttons appear only while playing, and the audio toggles appear only when
		// not playing. The second jump button also needs two-player mode.
		buttonPause.SetActive(Global.state.Equals(Constants.STATE_PLAYING));
		buttonMusic.SetActive(!Global.state.Equals(Constants.STATE_PLAYING));
		buttonSound.SetActive(!Global.state.Equals(Constants.STATE_PLAYING));
		buttonJumpP1.SetActive(Global.state.Equals(Constants.STATE_PLAYING));
		buttonJumpP2.SetActive(Global.state.Equals(Constants.STATE_PLAYING) && Global.gameMode.Equals(Constants.TWO_PLAYER_MODE));

        // This is a 3D physics raycast, so only objects with 3D colliders can be tapped.
        if (Input.GetMouseButtonDown(0)) {
            RaycastHit hit = new RaycastHit();
            if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit)) {
                switch(hit.transform.gameObject.name) {
	                case "Sound":
	                	// The saved preference, not Global.soundState, decides which way the
	                	// toggle goes. Both are updated together, and then the audio manager is
	                	// asked to check its state again.
	                	if(PlayerPrefs.GetString(Constants.PREF_SOUND, "ON") == "ON") {
	                		PlayerPrefs.SetString(Constants.PREF_SOUND, "OFF");
	                		renderSound.sprite = Resources.Load<Sprite>("Images/sonido_off");
	                		Global.soundState = "OFF";
	                	} else {
	                		PlayerPrefs.SetString(Constants.PREF_SOUND, "ON");
	                		renderSound.sprite = Resources.Load<Sprite>("Images/sonido_on");
	                		Global.soundState = "ON";
	                	}
						ManagerAudio.instance.CheckSoundStatus();
	                	break;
	                case "Music":
		                if(PlayerPrefs.GetString(Constants.PREF_MUSIC, "ON") == "ON") {
	                		PlayerPrefs.SetString(Constants.PREF_MUSIC, "OFF");
	                		renderMusic.sprite = Resources.Load<Sprite>("Images/musica_off");
	                		Global.musicState = "OFF";
	                	} else {
	                		PlayerPrefs.SetString(Constants.PREF_MUSIC, "ON");
	                		renderMusic.sprite = Resources.Load<Sprite>("Images/musica_on");
	                		Global.musicState = "ON";
	                	}
                    	ManagerAudio.instance.CheckSoundStatus();
                    	break;
                    case "Pause":
	                	// timeScale doubles as the paused flag: 1 means running, and 0 means
	                	// paused with the menu clone on screen. Pausing swaps the icon to a back
	                	// image, flipped by a negative x scale. Resuming restores the icon and
	                	// destroys the menu found by its clone name.
	                	if(Time.timeScale == 1) {
		                	Time.timeScale = 0;
							Instantiate(Resources.Load("PrefabItems/MenuGame"), new Vector3(0, -1, -1), Quaternion.identity);
							hit.transform.gameObject.transform.GetComponent<SpriteRenderer>().sprite  = Resources.Load<Sprite>("Images/back");
							hit.transform.gameObject.transform.localScale = new Vector3(-0.8F, 0.8F, 1);
	                	} else if(Time.timeScale == 0) {
		                	Time.timeScale = 1;
							hit.transform.gameObject.transform.GetComponent<SpriteRenderer>().sprite  = Resources.Load<Sprite>("Images/pause_boton");
							hit.transform.gameObject.transform.localScale = new Vector3(0.8F, 0.8F, 1);
		                	Destroy(GameObject.Find("MenuGame(Clone)"));
	                	}
                    	break;
                    // Goes back to home. It restores time, plays the barrel "Out" animations and
                    // hides the winner's portrait, the winner's banner and both result buttons.
                    // Then it runs the current mode's selection again.
                    case "ButtonMap":
                    	Global.state = Constants.STATE_HOME;
                    	Time.timeScale = 1;
                    	barrel1anim.SetTrigger("Out");
                    	barrel2anim.SetTrigger("Out");
                    	// The winning portrait is found by sitting at y == 0. Any other position
                    	// is treated as a player 2 win.
                    	if(portrait1player.transform.position.y == 0) {
                    		portrait1player.GetComponent<Animator>().SetTrigger("Player1WinHide");
                    		player1wins.GetComponent<Animator>().SetTrigger("Invisible");
                    	} else {
                    		portrait2player.GetComponent<Animator>().SetTrigger("Player2WinHide");
                    		player2wins.GetComponent<Animator>().SetTrigger("Invisible");
                    	}
                    	buttonMap.GetComponent<Animator>().SetTrigger("Invisible");
                    	buttonReplay.GetComponent<Animator>().SetTrigger("Invisible");
                    	
                    	if(Global.gameMode.Equals(Constants.ONE_PLAYER_MODE)) {
 							modeSelection.OnePlayerMode();                    		
                    	} else if(Global.gameMode.Equals(Constants.TWO_PLAYER_MODE)) {
                    		modeSelection.TwoPlayerMode();
                    	}
                    	break;
                    // Does the same hiding as ButtonMap, but leaves Global.state unchanged and
                    // asks ModeSelection to replay.
                    case "ButtonReplay":
                    	if(portrait1player.transform.position.y == 0) {
                    		portrait1player.GetComponent<Animator>().SetTrigger("Player1WinHide");
                    		player1wins.GetComponent<Animator>().SetTrigger("Invisible");
                    	} else {
                    		portrait2player.GetComponent<Animator>().SetTrigger("Player2WinHide");
                    		player2wins.GetComponent<Animator>().SetTrigger("Invisible");
                    	}
                    	buttonMap.GetComponent<Animator>().SetTrigger("Invisible");
                    	buttonReplay.GetComponent<Animator>().SetTrigger("Invisible");
                    	modeSelection.Replay();
                    	break;
                    // Only the pause icon is restored here, to its unpaused sprite and scale.
                    case "continue_button":
						buttonPause.transform.GetComponent<SpriteRenderer>().sprite  = Resources.Load<Sprite>("Images/pause_boton");
						buttonPause.transform.localScale = new Vector3(0.8F, 0.8F, 1);
						break;
                    case "home_button":
						buttonPause.transform.GetComponent<SpriteRenderer>().sprite  = Resources.Load<Sprite>("Images/pause_boton");
						buttonPause.transform.localScale = new Vector3(0.8F, 0.8F, 1);
                    	break;
                    case "ButtonUnlock":
                    	if(Global.state.Equals(Constants.STATE_HOME)) {
							askForIncent(true);
                    	}
                    	break;
                    // Yes acts only while the dialog image is enabled, so a tap while the dialog
                    // is hidden does nothing. The dialog is closed before the incentive request is
                    // sent.
                    case "ButtonIncentYes":
                    	if(dialog.GetComponent<Image>().enabled) {
							askForIncent(false);
							DradevexIncentSDK.requestIncentWithId("YOUR_INCENT_ID");
                    	}
                    	break;
                    case "ButtonIncentNo":
						askForIncent(false);
                    	break;
                    // The share call is posted to the Android UI thread with runOnUiThread. It
                    // passes the activity and the share texts to a Java class's static share
                    // method.
                    case "ButtonShare":
		                unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
						activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
						AndroidJavaClass parentClass = new AndroidJavaClass("com.dradevex.sharepluginunity.SharePluginUnity");
						activity.Call("runOnUiThread", new AndroidJavaRunnable(() => { 
						    parentClass.CallStatic("share", activity, "Share with your friends", "Planet Rider for Android", "Download the app and challenge your friends \nhttps://play.google.com/store/apps/details?id=com.dradevex.planetrider");
						}));
                    	break;
                    default: break;
                }
            }
        }
        // During an unpaused game, Back pauses it the same way the pause button does. In any other
        // case, including an already paused game, Back quits the app.
        if(Application.platform == RuntimePlatform.Android) {
	        if(Input.GetKeyDown(KeyCode.Escape)) {
		        if(Global.state.Equals(Constants.STATE_PLAYING) && Time.timeScale != 0) {
		        	Time.timeScale = 0;
					Instantiate(Resources.Load("PrefabItems/MenuGame"), new Vector3(0, -1, -1), Quaternion.identity);
					buttonPause.transform.GetComponent<SpriteRenderer>().sprite  = Resources.Load<Sprite>("Images/back");
					buttonPause.transform.localScale = new Vector3(-0.8F, 0.8F, 1);
		        } else {
		        	Application.Quit();
		        }
		        return;
	        }
        }
	}
	
	/// <summary>
	/// Passing true shows the dialog and false hides it. The state switches to STATE_INCENT, or
	/// back to STATE_HOME, and a sort order of 10 versus 0 raises the canvas above other content.
	/// Hiding always returns to home, whatever the state was before.
	/// </summary>
	private void askForIncent(bool state) {
		Global.state = state ? Constants.STATE_INCENT : Constants.STATE_HOME;
		canvas.GetComponent<Canvas>().sortingOrder = state ? 10 : 0;
		dialog.GetComponent<Image>().enabled = state;
		dialogBackground.GetComponent<Image>().enabled = state;
		question.enabled = state;
		answerYes.enabled = state;
		answerNo.enabled = state;
	}

	/// <summary>
	/// Unity calls this when the app is paused or resumed. Only a pause during unpaused play opens
	/// the menu, repeating the pause-button steps, so the game is still paused when the app comes
	/// back.
	/// </summary>
	private void OnApplicationPause(bool pauseStatus) {
        if (Time.timeScale != 0 && pauseStatus && Global.state.Equals(Constants.STATE_PLAYING)) {
        	Time.timeScale = 0;
			Instantiate(Resources.Load("PrefabItems/MenuGame"), new Vector3(0, -1, -1), Quaternion.identity);
			buttonPause.transform.GetComponent<SpriteRenderer>().sprite  = Resources.Load<Sprite>("Images/back");
			buttonPause.transform.localScale = new Vector3(-0.8F, 0.8F, 1);
        }
    }
}
