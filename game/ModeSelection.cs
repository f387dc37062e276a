/*
 * Drives the main menu and the move into a match, using Global.state as the switch. Clicks are
 * raycast against 3D colliders and dispatched by the hit object's name: menu names while at home,
 * and the pause buttons while playing. OnePlayerMode and TwoPlayerMode fire animator triggers to
 * show a sub-menu and schedule ResetPlayers to park both players. Playing and Replay turn gravity
 * on and hand off to manager.BattleBegins. A locked choice is one above the saved
 * PREF_CURRENT_LEVEL (default 1). It opens the incentive dialog by moving to STATE_INCENT, which
 * neither click handler reacts to.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class ModeSelection : MonoBehaviour
{
	public Animator animItem1, animItem2, animPlanet1, animPlanet2;
	/// <summary>
	/// Background textures by index: 0 for the home and versus menus, 1 for the one-player menu and
	/// 2 during battle. At least three entries are needed.
	/// </summary>
	public Texture[] textures;
	public GameObject PortraitPlayer1, PortraitPlayer2,TitlesPlayerVSMode,PlanetsVSMode;
	public GameObject Background,Player1,Player2;
	public Manager manager;
	public GameObject back, playButton;
	public Mode1PlayerMenuControl p1ModeControl;
	private Renderer background;
	private GameObject backgroundCredits, backgroundTutorial, buttonTutorial, buttonCredits;
	public Canvas canvas;
	public Image dialog;
	public Text question;
	public Text answerYes;
	public Text answerNo;
	public Image dialogBackground;
	
	void Awake(){
		// Awake runs before any Start or Update, so each load of this scene begins at home with no
		// mode chosen.
		Global.state = Constants.STATE_HOME;
		Global.gameMode = "";
		FlurryManager.sendFlurryevent("Pantalla_Menu");
	}
	// Use this for initialization
	void Start ()
	{

		animItem1 = GameObject.Find ("Item1").GetComponent<Animator> ();
		animItem2 = GameObject.Find ("Item2").GetComponent<Animator> ();
		animPlanet1 = GameObject.Find("Barrel1").GetComponent<Animator> ();
		animPlanet2 = GameObject.Find("Barrel2").GetComponent<Animator> ();
		Player1 = GameObject.Find ("Player1");
		Player2 = GameObject.Find ("Player2");
		background = Background.GetComponent<Renderer>();
		
		backgroundCredits = GameObject.Find ("BackgroundCredits");
		backgroundTutorial = GameObject.Find ("BackgroundTutorial");
		// GameObject.Find skips inactive objects, so the panels are found while still active and
		// only then hidden. The cached references are what the credits case later reopens.
		backgroundCredits.SetActive (false);
		backgroundTutorial.SetActive (false);
		
		buttonTutorial = GameObject.Find ("Tutorial");
		buttonCredits = GameObject.Find ("Credits");
		
		Destroy (GameObject.Find ("ShareMinijuegosPrefab"));
		Destroy (GameObject.Find ("stores"));
	}
	
	// Update is called once per frame
	void Update ()
	{

		// Update in Mode selection
		if (Global.state.Equals (Constants.STATE_HOME) && Input.GetMouseButtonDown (0)) {
			RaycastHit hit = new RaycastHit ();
			// Physics.Raycast only hits 3D colliders, so a menu item needs one to be clickable.
			bool isCollider = Physics.Raycast (Camera.main.ScreenPointToRay (Input.mousePosition), out hit);
			if (isCollider) {
				switch (hit.transform.gameObject.name) {
				case "1playermode":
					FlurryManager.sendFlurryevent("Pantalla_Seleccion_1");
					// The tutorial and credits buttons are hidden while a sub-menu is open so they
					// cannot be hit; the back case restores them.
					buttonTutorial.SetActive(false);
					buttonTutorial.renderer.enabled = false;
					buttonCredits.SetActive(false);
					buttonCredits.renderer.enabled = false;
					ManagerAudio.instance.PlayEffectPlayerOne ((int)ManagerAudio.Effects.Confirm);
					// Shrinks the clicked item as press feedback.
					hit.transform.localScale = new Vector3 (0.7f, 0.7f, 1f);
					OnePlayerMode ();
					break;
				case "vsmode":
					FlurryManager.sendFlurryevent("Pantalla_Seleccion_2");
					ManagerAudio.instance.PlayEffectPlayerOne ((int)ManagerAudio.Effects.Confirm);
					buttonTutorial.SetActive(false);
					buttonTutorial.renderer.enabled = false;
					buttonCredits.SetActive(false);
					buttonCredits.renderer.enabled = false;
					hit.transform.localScale = new Vector3 (0.7f, 0.7f, 1f);
					TwoPlayerMode ();
					break;
				case "back":
					FlurryManager.sendFlurryevent("Pantalla_Menu");
					ManagerAudio.instance.PlayEffectPlayerOne ((int)ManagerAudio.Effects.Confirm);
					buttonTutorial.SetActive(true);
					buttonTutorial.renderer.enabled = true;
					buttonCredits.SetActive(true);
					buttonCredits.renderer.enabled = true;
					// Clearing the mode makes the planet cases ignore clicks until a mode is
					// chosen again.
					Global.gameMode = "";
					hit.transform.localScale = new Vector3 (0.5f, 0.5f, 1f);
					// The current state on animator layer 0 shows which sub-menu is open, so only
					// that menu's exit triggers fire. In any other state, only the buttons and the
					// mode are reset.
					if (gameObject.GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).IsName ("Base_Layer.1playerModeMenu")) {
						gameObject.GetComponent<Animator> ().SetTrigger ("Back1Pmode");
						PortraitPlayer1.GetComponent<Animator> ().SetTrigger ("Back1P");
						back.GetComponent<Animator> ().SetTrigger ("Out");
						background.material.mainTexture = textures[0];
						p1ModeControl.QuitPlanetFlags();
					} else if (gameObject.GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).IsName ("Base_Layer.2playerModeMenu")) {
						gameObject.GetComponent<Animator> ().SetTrigger ("Back2Pmode");
						PortraitPlayer1.GetComponent<Animator>().SetTrigger ("Back2P");
						PortraitPlayer2.GetComponent<Animator>().SetTrigger ("Back");
						back.GetComponent<Animator>().SetTrigger ("Out");
						TitlesPlayerVSMode.GetComponent<Animator>().SetTrigger ("Out");
						PlanetsVSMode.GetComponent<Animator>().SetTrigger ("Out");
						background.material.mainTexture = textures[0];
						playButton.GetComponent<Animator>().SetTrigger ("NoVisible");
					}
					break;
				case "ButtonPlay":
					// Both character selections, set by PlayerChooser, must be unlocked. For
					// example, with saved level 3, selections 2 and 4 block the start and the
					// click does nothing. The win counters are zeroed for the new match.
					if (PlayerPrefs.GetInt(Constants.PREF_CURRENT_LEVEL, 1) >= Global.playerOneSelection && PlayerPrefs.GetInt(Constants.PREF_CURRENT_LEVEL, 1) >= Global.playerTwoSelection  ) {
						ManagerAudio.instance.PlayEffectPlayerOne ((int)ManagerAudio.Effects.Confirm);
						hit.transform.GetComponent<Animator> ().SetTrigger ("NoVisible");
						Playing ();
						Global.player1Wins = 0;
						Global.player2Wins = 0;
					}
					break;
				case "Portada-planeta_1":
					// Planet clicks only count in one-player mode; in versus mode they are
					// ignored.
					if(Global.gameMode.Equals(Constants.ONE_PLAYER_MODE)){
						isLevelAvailable (Constants.PLANET_NAME_MENU1);
						ManagerAudio.instance.PlayEffectPlayerOne ((int)ManagerAudio.Effects.Confirm);
					}
					break;
				case "Portada-planeta_2":
					if(Global.gameMode.Equals(Constants.ONE_PLAYER_MODE)){
						isLevelAvailable (Constants.PLANET_NAME_MENU2);
						ManagerAudio.instance.PlayEffectPlayerOne ((int)ManagerAudio.Effects.Confirm);
					}
					break;
				case "Portada-planeta_3":
					if(Global.gameMode.Equals(Constants.ONE_PLAYER_MODE)){
						isLevelAvailable (Constants.PLANET_NAME_MENU3);
						ManagerAudio.instance.PlayEffectPlayerOne ((int)ManagerAudio.Effects.Confirm);
					}
					break;
				case "Portada-planeta_4":
					if(Global.gameMode.Equals(Constants.ONE_PLAYER_MODE)){
						isLevelAvailable (Constants.PLANET_NAME_MENU4);
						ManagerAudio.instance.PlayEffectPlayerOne ((int)ManagerAudio.Effects.Confirm);
					}
					break;
				case "Portada-planeta_5":
					if(Global.gameMode.Equals(Constants.ONE_PLAYER_MODE)){
						isLevelAvailable (Constants.PLANET_NAME_MENU5);
						ManagerAudio.instance.PlayEffectPlayerOne ((int)ManagerAudio.Effects.Confirm);
					}
					break;
				case "Portada-planeta_6":
					if(Global.gameMode.Equals(Constants.ONE_PLAYER_MODE)){
						isLevelAvailable (Constants.PLANET_NAME_MENU6);
						ManagerAudio.instance.PlayEffectPlayerOne ((int)ManagerAudio.Effects.Confirm);
					}
					break;
				case "Tutorial":
					ManagerAudio.instance.PlayEffectPlayerOne ((int)ManagerAudio.Effects.Confirm);
					FlurryManager.sendFlurryevent("Pantalla_Tutorial");
					// The tutorial is spawned as a prefab at z -3 rather than shown from the
					// cached BackgroundTutorial panel.
					GameObject.Instantiate (Resources.Load ("PrefabItems/Tutorial"), new Vector3 (0, 0, -3f), Quaternion.identity);
					break;
				case "Credits":
					FlurryManager.sendFlurryevent("Pantalla_Credits");
					ManagerAudio.instance.PlayEffectPlayerOne ((int)ManagerAudio.Effects.Confirm);
					backgroundCredits.SetActive (true);
					backgroundCredits.renderer.enabled = true;
					break;
				case "BackgroundTutorial":
					ManagerAudio.instance.PlayEffectPlayerOne ((int)ManagerAudio.Effects.Confirm);
					backgroundTutorial.SetActive (false);
					backgroundTutorial.renderer.enabled = false;
					break;
				case "BackgroundCredits":
					ManagerAudio.instance.PlayEffectPlayerOne ((int)ManagerAudio.Effects.Confirm);
					backgroundCredits.SetActive (false);
					backgroundCredits.renderer.enabled = false;
					break;
				default:
					break;
				}
			}
		}

		// This block is checked after the home block in the same frame. A click that called
		// Playing above is raycast again here, but it hits the same object, which matches neither
		// case below and is ignored.
		if (Global.state.Equals (Constants.STATE_PLAYING) && Input.GetMouseButtonDown (0)) {
			RaycastHit hit = new RaycastHit ();
			bool isCollider = Physics.Raycast (Camera.main.ScreenPointToRay (Input.mousePosition), out hit);
			if (isCollider) {
				switch (hit.transform.gameObject.name) {
				case "continue_button":
					// Restores normal time before removing the clicked button's parent.
					Time.timeScale = 1f;
					Destroy (hit.transform.parent.gameObject);
					break;
				case "home_button":
					Ads.instance.HideBanner();
					// State returns to home first. The sub-menu is then reopened for the mode that
					// was being played, which also schedules ResetPlayers.
					Global.state = Constants.STATE_HOME;
					ManagerAudio.instance.StopAllSounds ();
					ManagerAudio.instance.PlayMusic ((int)ManagerAudio.Audios.Menu);
					Time.timeScale = 1f;
					// Both barrels are emptied and the planet and item animators are sent out, so
					// the arena is cleared when the menu comes back.
					GameObject.Find ("Barrel1").transform.GetComponent<BarrelP1>().removeAll();
					GameObject.Find ("Barrel2").transform.GetComponent<BarrelP2>().removeAll();
					animPlanet1.SetTrigger("Out");
					animPlanet2.SetTrigger("Out");
					animItem1.SetTrigger("Out");
					animItem2.SetTrigger("Out");
					Player1.GetComponent<Player1Controller>().ClearSlider();
                    Player2.GetComponent<Player2Controller>().ClearSlider();
					if(Global.gameMode.Equals(Constants.ONE_PLAYER_MODE)){
						OnePlayerMode();
					}else if(Global.gameMode.Equals(Constants.TWO_PLAYER_MODE)){
						TwoPlayerMode();
					}

					// Every object tagged PauseMenu is removed, then the clicked button's parent,
					// so no pause overlay survives the return home.
					GameObject[] menus = GameObject.FindGameObjectsWithTag ("PauseMenu");
					foreach(GameObject menu in menus){
						Destroy(menu);
					}		

					Destroy (hit.transform.parent.gameObject);
					break;
				default:
					break;
				}
			}
		}
	}

	/// <summary>
	/// Starts a one-player match against choosenPlanet only when both the planet and player one's
	/// character are within the saved level; otherwise it opens the incentive dialog. For example,
	/// with saved level 2, planet 2 with character 1 starts, while planet 3 asks.
	/// </summary>
	private void isLevelAvailable (int choosenPlanet)
	{
		if (PlayerPrefs.GetInt (Constants.PREF_CURRENT_LEVEL, 1) >= choosenPlanet && PlayerPrefs.GetInt (Constants.PREF_CURRENT_LEVEL, 1) >= Global.playerOneSelection) {
			if (Global.gameMode.Equals (Constants.ONE_PLAYER_MODE)) {
				Global.state = Constants.STATE_PLAYING;
				// Global.enemy carries the chosen planet into the battle.
				Global.enemy = choosenPlanet;
				Playing ();
			}
		} else {
			askForIncent (true);
		}
	}

	/// <summary>
	/// Parks both players for the menu: zero velocity, zero gravity and y = 6.99 at z -3, with x
	/// kept. It runs half a second after a mode is chosen.
	/// </summary>
	public void ResetPlayers ()
	{
	
		//Stopping velocities of players
		Player1.rigidbody2D.velocity = Vector3.zero;
		Player2.rigidbody2D.velocity = Vector3.zero;
		//Restarting gravity
		Player1.rigidbody2D.gravityScale = 0f;
		Player2.rigidbody2D.gravityScale = 0f;
		//Restarting the position of players

		Player1.transform.position = new Vector3 (Player1.transform.position.x,6.99f,-3f);
		Player2.transform.position = new Vector3 (Player2.transform.position.x,6.99f,-3f);
        // Both sliders are cleared here as well as on the home button.
        Player1.GetComponent<Player1Controller>().ClearSlider();
        Player2.GetComponent<Player2Controller>().ClearSlider();
	}

	public void OnePlayerMode ()
	{
		// Will be a 1 Player Mode game
		Global.gameMode = Constants.ONE_PLAYER_MODE;
		// Changing the state to show 1 player mode menu
		gameObject.GetComponent<Animator> ().SetTrigger ("1PlayerMode");
		// Movement of the portrait of 2 player mode and enlargement of the 1 player mode portrait
		PortraitPlayer1.GetComponent<Animator>().SetTrigger ("1PlayerMode");
		back.GetComponent<Animator> ().SetTrigger ("In");
		// Texture 1 marks the one-player menu.
		background.material.mainTexture = textures [1];
		p1ModeControl.PutPlanetFlags();
		// Invoke looks ResetPlayers up by name, so renaming the method silently stops the reset.
		Invoke("ResetPlayers",0.5f);
	}

	public void TwoPlayerMode ()
	{
		// Will be a 2 Player Mode game
		Global.gameMode = Constants.TWO_PLAYER_MODE;
		// Changing the state to show 2 player mode menu
		gameObject.GetComponent<Animator> ().SetTrigger ("2PlayerMode");
		// Reduction of the 1 player mode portrait and appearence of the 2 player mode portrait
		PortraitPlayer1.GetComponent<Animator>().SetTrigger ("2PlayerMode");
		PortraitPlayer2.GetComponent<Animator>().SetTrigger ("2PlayerMode");
		back.GetComponent<Animator>().SetTrigger ("In");
		TitlesPlayerVSMode.GetComponent<Animator>().SetTrigger ("In");
		PlanetsVSMode.GetComponent<Animator>().SetTrigger ("In");
		background.material.mainTexture = textures [0];
		playButton.GetComponent<Animator>().SetTrigger ("VsModeSelection");
		Invoke("ResetPlayers",0.5f);
	}
	
	/// <summary>
	/// Enters battle from a sub-menu. It plays the exit triggers of whichever mode's menu is
	/// showing, then brings in the planets and items.
	/// </summary>
	private void Playing ()
	{
		FlurryManager.sendFlurryevent("Pantalla_Juego");
		Ads.instance.LoadInterstitial();
		Global.state = Constants.STATE_PLAYING;
		ManagerAudio.instance.PlayMusic ((int)ManagerAudio.Audios.Battle);
		if (Global.gameMode.Equals (Constants.ONE_PLAYER_MODE)) {

			background.material.mainTexture = textures [2];
			gameObject.GetComponent<Animator> ().SetTrigger ("Playing");
			p1ModeControl.QuitPlanetFlags();
			PortraitPlayer1.GetComponent<Animator>().SetTrigger ("Back1P");
			back.GetComponent<Animator> ().SetTrigger ("Out");
		} else if (Global.gameMode.Equals (Constants.TWO_PLAYER_MODE)) {
			
			background.material.mainTexture = textures [2];
			gameObject.GetComponent<Animator> ().SetTrigger ("Playing");
			PortraitPlayer1.GetComponent<Animator>().SetTrigger ("Back2P");
			PortraitPlayer2.GetComponent<Animator>().SetTrigger ("Back");
			back.GetComponent<Animator>().SetTrigger ("Out");
			TitlesPlayerVSMode.GetComponent<Animator>().SetTrigger ("Out");
			PlanetsVSMode.GetComponent<Animator>().SetTrigger ("Out");
		}
		animPlanet1.SetTrigger ("In");
		animPlanet2.SetTrigger ("In");
		animItem1.SetTrigger ("In");
		animItem2.SetTrigger ("In");
		//Gravedad
		Player1.rigidbody2D.gravityScale = 4f;
		Player2.rigidbody2D.gravityScale = 4f;
		// BattleBegins is called last, after the state, music and a gravity of 4 (replacing the 0
		// set by ResetPlayers) are in place.
		manager.BattleBegins ();

	}




	/// <summary>
	/// Restarts a battle without passing through the menu, so only the items are brought back in.
	/// The planet triggers and portrait exits used by Playing are not repeated.
	/// </summary>
	public void Replay ()
	{
		FlurryManager.sendFlurryevent("Pantalla_Juego");
		Ads.instance.LoadInterstitial();
		Global.state = Constants.STATE_PLAYING;
		ManagerAudio.instance.PlayMusic ((int)ManagerAudio.Audios.Battle);
		if (Global.gameMode.Equals (Constants.ONE_PLAYER_MODE)) {
			
			background.material.mainTexture = textures [2];
		} else if (Global.gameMode.Equals (Constants.TWO_PLAYER_MODE)) {
			
			background.material.mainTexture = textures [2];
		}
		animItem1.SetTrigger ("In");
		animItem2.SetTrigger ("In");
		Player1.rigidbody2D.gravityScale = 4f;
		Player2.rigidbody2D.gravityScale = 4f;
		manager.BattleBegins ();

	}

	/// <summary>
	/// STATE_INCENT matches neither click handler in Update, so menu clicks stop while the dialog
	/// is up. A sortingOrder of 10 raises the canvas above the scene while it is shown; false
	/// restores home and order 0.
	/// </summary>
	private void askForIncent (bool state)
	{
		Global.state = state ? Constants.STATE_INCENT : Constants.STATE_HOME;
		canvas.GetComponent<Canvas> ().sortingOrder = state ? 10 : 0;
		dialog.GetComponent<Image> ().enabled = state;
		dialogBackground.GetComponent<Image> ().enabled = state;
		question.enabled = state;
		answerYes.enabled = state;
		answerNo.enabled = state;
	}
}
