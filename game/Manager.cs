/*
 * Runs a two-player round. Start caches scene objects by name, starts an Android plugin and signs
 * in to the game service. Update then handles one of two phases: while localState is fighting it
 * reads touch and key input and maps coins to items; otherwise it cleans up the finished round,
 * shows the winner and lifts both players back to y 6.99 until fighting resumes. Firing an item
 * goes through playerItemSelected to the useItem methods, which spawn prefabs, stop a planet or
 * delay damage with Invoke or a coroutine. setGameOver runs once when a health reaches zero and
 * sets localState to the winner.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Manager : MonoBehaviour
{

	public BarrelP1 barrel1;
	public BarrelP2 barrel2;
	public Player1Controller player1;
	public Player2Controller player2;
	/// <summary>
	/// Only three values are tested: PLAYERS_FIGHTING, PLAYER_1_WON and PLAYER_2_WON. Any value
	/// other than fighting sends Update into the end-of-round branch.
	/// </summary>
	public int localState;
	private GameObject item1, item2;
	/// <summary>
	/// renderItem holds the fire button (pressed and released sprites), renderSpriteItem the item a
	/// player can fire now, and renderNextItem the item their coins lead to next.
	/// </summary>
	private SpriteRenderer renderItem1, renderItem2, renderSpriteItem1, renderSpriteItem2, renderNextItem1, renderNextItem2;
	private string textPlayer1;
	private Animator animItem1, animItem2;
	private GameObject Player1, Player2;
	/// <summary>
	/// Both are set once in Start and drive the lift in Update, whose Lerp fraction is (Time.time -
	/// startTime) / duration.
	/// </summary>
	private float startTime, duration; 
	private GameServicesScript gameService;
	private SpriteRenderer buttonJumpP1, buttonJumpP2;
	private AndroidJavaClass unityPlayer; 
	private AndroidJavaObject activity,testObject;

	// Use this for initialization
	void Start ()
	{
		string key = "YOUR_PUSH_APP_KEY";

		// Creates the native plugin object with the current Android activity through Unity's Java
		// bridge, then calls its init with the key and a registration address.
		AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer"); 
		AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject> ("currentActivity"); 
		AndroidJavaObject testObject = new AndroidJavaObject("com.dradevex.gcmunityplugin.GCMDradevex",currentActivity);
				testObject.Call ("init", key,"http://rtb16.impresionesweb.com/apps/push/keepRegistration.php");

		item1 = GameObject.Find ("Item1");
		item2 = GameObject.Find ("Item2");
		
		// FindChild searches only direct children by name. If a child is missing, GetComponent on
		// the null result throws and the rest of Start is skipped.
		renderItem1 = item1.transform.FindChild ("item1").GetComponent<SpriteRenderer> ();
		renderItem2 = item2.transform.FindChild ("item2").GetComponent<SpriteRenderer> ();
		renderSpriteItem1 = item1.transform.FindChild ("SpriteItem").GetComponent<SpriteRenderer> ();
		renderSpriteItem2 = item2.transform.FindChild ("SpriteItem").GetComponent<SpriteRenderer> ();
		renderNextItem1 = item1.transform.FindChild ("NextItem1").GetComponent<SpriteRenderer> ();
		renderNextItem2 = item2.transform.FindChild ("NextItem2").GetComponent<SpriteRenderer> ();
		animItem1 = GameObject.Find ("Item1").GetComponent<Animator> ();
		animItem2 = GameObject.Find ("Item2").GetComponent<Animator> ();
		

		Player1 = GameObject.Find ("Player1");
		Player2 = GameObject.Find ("Player2");

		buttonJumpP1 = GameObject.Find ("ButtonJumpP1").GetComponent<SpriteRenderer> ();
		buttonJumpP2 = GameObject.Find ("ButtonJumpP2").GetComponent<SpriteRenderer> ();

		// With duration 200 the lift fraction is 0.05 at 10 seconds after Start and 0.1 at 20
		// seconds, so the lift speeds up the longer the scene runs.
		startTime = Time.time;
		duration = 200.0f;



		// GameServicesScript must sit on this same GameObject. Both achievement methods call it,
		// so login happens here first.
		gameService = this.gameObject.GetComponent<GameServicesScript> ();
		gameService.login ();
	}

	private void SetSpriteItem1 ()
	{
		playerItemSelected (1);
	}

	private void SetSpriteItem2 ()
	{
		playerItemSelected (2);
	}

	// Update is called once per frame
	void Update ()
	{
		// setGameOver changes Global.state, so this check triggers it only once per round.
		if (Global.state.Equals (Constants.STATE_PLAYING)) {
			if (player1.health <= 0 || player2.health <= 0) {
				setGameOver ();
			}
		}
		if (localState == Constants.PLAYERS_FIGHTING) {
			manageControls ();
			CheckCoins ();
		} else {
			// The cleanup needs Player1's gravityScale to be at least 4 and sets it to 0 itself.
			// It therefore runs on one frame; later frames skip it and only the lift below
			// continues.
			if (Player1.rigidbody2D.gravityScale >= 4.0f) {
				player1.ClearSlider ();
				player2.ClearSlider ();
				Player1.rigidbody2D.velocity = Vector3.zero;
				Player2.rigidbody2D.velocity = Vector3.zero;
				Player1.rigidbody2D.gravityScale = 0.0f;
				Player2.rigidbody2D.gravityScale = 0.0f;
				barrel1.removeAll ();
				barrel2.removeAll ();
				animItem1.SetTrigger ("Out");
				animItem2.SetTrigger ("Out");
				// The else branch takes PLAYER_2_WON and any other non-fighting value.
				if (localState == Constants.PLAYER_1_WON) {
					GameObject.Find ("PortraitPlayer1").GetComponent<Animator> ().SetTrigger ("Player1Win");
					GameObject.Find ("Player1Wins").GetComponent<Animator> ().SetTrigger ("Visible");
					GameObject.Find ("PortraitPlayer1").GetComponent<Animator> ().ResetTrigger ("Player1WinHide");

				} else {
					GameObject.Find ("PortraitPlayer2").GetComponent<Animator> ().SetTrigger ("Player2Win");
					GameObject.Find ("Player2Wins").GetComponent<Animator> ().SetTrigger ("Visible");
					GameObject.Find ("PortraitPlayer2").GetComponent<Animator> ().ResetTrigger ("Player2WinHide");
				}
				GameObject.Find ("ButtonMap").GetComponent<Animator> ().SetTrigger ("Visible");
				GameObject.Find ("ButtonReplay").GetComponent<Animator> ().SetTrigger ("Visible");

				// Every object tagged "stain" is destroyed here, so no paint stays on screen into
				// the next round.
				GameObject[] stains = GameObject.FindGameObjectsWithTag ("stain");
				foreach (GameObject stain in stains) {
					Destroy (stain);
				}
			}
			// Only Player1's height is tested. Once it passes 6, both players snap to 6.99 and
			// input is read again from the next frame.
			if(Player1.transform.position.y > 6.0f){
				localState = Constants.PLAYERS_FIGHTING;
				Player1.transform.position = new Vector3 (Player1.transform.position.x,6.99f,-3);
				Player2.transform.position = new Vector3 (Player2.transform.position.x,6.99f,-3);
			}
			// Each frame the Lerp moves the fraction share of the remaining gap from the current
			// position, with x kept and z fixed at -3. For example, 20 seconds in it covers a
			// tenth of the gap per frame.
			Player1.transform.position = Vector3.Lerp (Player1.transform.position, new Vector3 (Player1.transform.position.x,6.99f,-3), (Time.time - startTime) / duration);
			Player2.transform.position = Vector3.Lerp (Player2.transform.position, new Vector3 (Player2.transform.position.x,6.99f,-3), (Time.time - startTime) / duration);
		}
	}

	/// <summary>
	/// Runs every fighting frame and assumes ascending thresholds: stain, ice, quake, missile. For
	/// example, coins between COINS_GOT_ICE and COINS_GOT_QUAKE hold ice, show the quake icon as
	/// next and set nextItemCoins to COINS_GOT_QUAKE. This rewrites objectRival from the coin
	/// count, so the NO_WEAPON set after firing lasts only until the next frame.
	/// </summary>
	private void CheckCoins ()
	{
		//*****************
		//***PLAYER 1******
		//*****************
		if (player1.coins < Constants.COINS_GOT_STAIN) {
			player1.objectRival = Constants.PLAYER_NO_WEAPON;
			renderSpriteItem1.sprite = null;
			renderNextItem1.sprite = Resources.Load<Sprite> ("Images/pintura");
			player1.nextItemCoins = Constants.COINS_GOT_STAIN;
		} else if (player1.coins >= Constants.COINS_GOT_STAIN && player1.coins < Constants.COINS_GOT_ICE) {
			player1.objectRival = Constants.PLAYER_WEAPON_STAIN;
			renderSpriteItem1.sprite = Resources.Load<Sprite> ("Images/pintura");
			renderNextItem1.sprite = Resources.Load<Sprite> ("Images/ice_icon");
			player1.nextItemCoins = Constants.COINS_GOT_ICE;

		} else if (player1.coins >= Constants.COINS_GOT_ICE && player1.coins < Constants.COINS_GOT_QUAKE) {
			player1.objectRival = Constants.PLAYER_WEAPON_ICE;
			renderSpriteItem1.sprite = Resources.Load<Sprite> ("Images/ice_icon");
			renderNextItem1.sprite = Resources.Load<Sprite> ("Images/terremoto");
			player1.nextItemCoins = Constants.COINS_GOT_QUAKE;
		} else if (player1.coins >= Constants.COINS_GOT_QUAKE && player1.coins < Constants.COINS_GOT_MISSILE) {
			player1.objectRival = Constants.PLAYER_WEAPON_EARTHQUAKE;
			renderSpriteItem1.sprite = Resources.Load<Sprite> ("Images/terremoto");
			renderNextItem1.sprite = Resources.Load<Sprite> ("Images/cohete");
			player1.nextItemCoins = Constants.COINS_GOT_MISSILE;
		} else if (player1.coins >= Constants.COINS_GOT_MISSILE) {
			player1.objectRival = Constants.PLAYER_WEAPON_MISSILE;
			renderSpriteItem1.sprite = Resources.Load<Sprite> ("Images/cohete");
			renderNextItem1.sprite = null;

			// Missile is the top tier, so there is no next icon and nextItemCoins is 0.
			player1.nextItemCoins = 0.0f;
		}
		//*****************
		//***PLAYER 2******
		//*****************
		if (player2.coins < Constants.COINS_GOT_STAIN) {
			player2.objectRival = Constants.PLAYER_NO_WEAPON;
			renderSpriteItem2.sprite = null;
			renderNextItem2.sprite = Resources.Load<Sprite> ("Images/pintura");
			player2.nextItemCoins = Constants.COINS_GOT_STAIN;
		} else if (player2.coins >= Constants.COINS_GOT_STAIN && player2.coins < Constants.COINS_GOT_ICE) {
			player2.objectRival = Constants.PLAYER_WEAPON_STAIN;
			renderSpriteItem2.sprite = Resources.Load<Sprite> ("Images/pintura");
			renderNextItem2.sprite = Resources.Load<Sprite> ("Images/ice_icon");
			player2.nextItemCoins = Constants.COINS_GOT_ICE;
			
		} else if (player2.coins >= Constants.COINS_GOT_ICE && player2.coins < Constants.COINS_GOT_QUAKE) {
			player2.objectRival = Constants.PLAYER_WEAPON_ICE;
			renderSpriteItem2.sprite = Resources.Load<Sprite> ("Images/ice_icon");
			renderNextItem2.sprite = Resources.Load<Sprite> ("Images/terremoto");
			player2.nextItemCoins = Constants.COINS_GOT_QUAKE;
		} else if (player2.coins >= Constants.COINS_GOT_QUAKE && player2.coins < Constants.COINS_GOT_MISSILE) {
			player2.objectRival = Constants.PLAYER_WEAPON_EARTHQUAKE;
			renderSpriteItem2.sprite = Resources.Load<Sprite> ("Images/terremoto");
			renderNextItem2.sprite = Resources.Load<Sprite> ("Images/cohete");
			player2.nextItemCoins = Constants.COINS_GOT_MISSILE;
		} else if (player2.coins >= Constants.COINS_GOT_MISSILE) {
			player2.objectRival = Constants.PLAYER_WEAPON_MISSILE;
			renderSpriteItem2.sprite = Resources.Load<Sprite> ("Images/cohete");
			renderNextItem2.sprite = null;
			player2.nextItemCoins = 0.0f;
		}

	}

	private void manageControls ()
	{
		// Input is ignored outside the playing state and while time is paused (timeScale 0).
		if (Global.state.Equals (Constants.STATE_PLAYING)&&Time.timeScale>0.0F) {
			//Check every touch that is touching the device screen

			foreach (Touch touch in Input.touches) {
				// Only the Began phase counts, so a finger held on a button fires once, not every
				// frame.
				if(touch.phase==TouchPhase.Began){
					RaycastHit hit = new RaycastHit ();
					// Physics.Raycast is the 3D raycast, so each target must have a 3D collider
					// and the name matched below.
					bool result = Physics.Raycast (Camera.main.ScreenPointToRay (touch.position), out hit);
					//Enter into this if when touch any object into Scene
					if (result) {
						switch (hit.transform.gameObject.name) {
						case "Barrel1":
							//Player jump
							playerJump (1);
							break;
						case "item1":
							
							playerItemSelected (1);
							
							
							break;
						case "Barrel2":
							// In one-player mode, player 2's touch targets and keys do nothing.
							if (Global.gameMode.Equals (Constants.TWO_PLAYER_MODE)) {
								playerJump (2);
							}
							break;
						case "item2":
							if (Global.gameMode.Equals (Constants.TWO_PLAYER_MODE)) {
								playerItemSelected (2);
							}
							break;
						default:
							break;
						}
					}
				}
			}

			// The keyboard keys trigger the same jump and item actions as the touch targets.
			if (Input.GetKeyDown (Constants.DEFAULT_P1_KEY_JUMP)) {
				// execute the barrel anim
				playerJump (1);
			}
			if (Input.GetKeyDown (Constants.DEFAULT_P1_KEY_SHOT)) {
				// execute the set active own the object based in coins
				playerItemSelected (1);
			}
			if (Input.GetKeyDown (Constants.DEFAULT_P2_KEY_JUMP) && Global.gameMode.Equals (Constants.TWO_PLAYER_MODE)) {
				// execute the barrel anim
				playerJump (2);
			}
			if (Input.GetKeyDown (Constants.DEFAULT_P2_KEY_SHOT) && Global.gameMode.Equals (Constants.TWO_PLAYER_MODE)) {
				// execute the set active own the object based in coins
				playerItemSelected (2);
			}
		}
	}

	//This methods is used to set the rotation to the barrel before add the force on the Player
	private void playerJump (int whatPlayer)
	{
		if (whatPlayer == 1) {
			ManagerAudio.instance.PlayEffectPlayerOne (Constants.AUDIO_COIN_POSITION);
			buttonJumpP1.sprite = Resources.Load<Sprite> ("Images/btn_jump2");
			this.Invoke ("ResetJumpButtonP1",0.1f);
			player1.Jump ();
		} else {
			ManagerAudio.instance.PlayEffectPlayerTwo (Constants.AUDIO_COIN_POSITION);
			buttonJumpP2.sprite = Resources.Load<Sprite> ("Images/btn_jump2");
			this.Invoke ("ResetJumpButtonP2",0.1f);
			player2.Jump ();
		}
	}
	private void ResetJumpButtonP1(){
		buttonJumpP1.sprite = Resources.Load<Sprite> ("Images/btn_jump1");
	}
	private void ResetJumpButtonP2(){
		buttonJumpP2.sprite = Resources.Load<Sprite> ("Images/btn_jump1");
	}
	/// <summary>
	/// Called by Invoke from playerItemSelected after ITEM_CHANGE_TIME to show the released fire
	/// button again.
	/// </summary>
	private void ResetShootButtonP1 ()
	{
		renderItem1.GetComponent<SpriteRenderer> ().sprite = Resources.Load<Sprite> ("Images/player_item1");
	}
	private void ResetShootButtonP2 ()
	{
		renderItem2.GetComponent<SpriteRenderer> ().sprite = Resources.Load<Sprite> ("Images/player_item1");
	}
	//This method is used to active the item that the player has on his trigger in order to affect the rival in his actions
	public void playerItemSelected (int whatPlayer)
	{
		// Acts only when a weapon is held; with NO_WEAPON the press does nothing.
		if (whatPlayer == 1) {
			if (player1.objectRival == Constants.PLAYER_WEAPON_MISSILE 
				|| player1.objectRival == Constants.PLAYER_WEAPON_STAIN 
				|| player1.objectRival == Constants.PLAYER_WEAPON_EARTHQUAKE 
				|| player1.objectRival == Constants.PLAYER_WEAPON_ICE) {
				renderItem1.GetComponent<SpriteRenderer> ().sprite = Resources.Load<Sprite> ("Images/player_item2");
				this.Invoke ("ResetShootButtonP1",Constants.ITEM_CHANGE_TIME);
				switch (player1.objectRival) {
				case Constants.PLAYER_WEAPON_MISSILE: 
					useItemMissileP1 ();
					break;
				case Constants.PLAYER_WEAPON_STAIN: 
					useItemStain (1);
					break;
				case Constants.PLAYER_WEAPON_EARTHQUAKE: 
					useItemEarthQuake (1);
					break;
				case Constants.PLAYER_WEAPON_ICE: 
					useItemIce (1);
					break;
				}
				// Coins reset to 0 after any item. Quake, ice and missile then refund to 19 with
				// the stain threshold as the next goal, while stain leaves 0. Which icon
				// CheckCoins shows next depends on where 19 falls among the thresholds.
				player1.coins = 0.0f;
				player1.nextItemCoins = 0.0f;
				
				if (player1.objectRival.Equals (Constants.PLAYER_WEAPON_EARTHQUAKE) || player1.objectRival.Equals (Constants.PLAYER_WEAPON_ICE) || player1.objectRival.Equals (Constants.PLAYER_WEAPON_MISSILE)) {
					player1.coins = 19.0f;
					player1.nextItemCoins = Constants.COINS_GOT_STAIN;
				}
				
				// The use is counted while objectRival still holds the fired item, because the
				// stored count is keyed by that item value.
				checkItemsAchivements(player1.objectRival);
				// Clearing here means a second press in the same frame does nothing until
				// CheckCoins runs again.
				player1.objectRival = Constants.PLAYER_NO_WEAPON;
			}
		} else {
			if (player2.objectRival == Constants.PLAYER_WEAPON_MISSILE 
				|| player2.objectRival == Constants.PLAYER_WEAPON_STAIN 
				|| player2.objectRival == Constants.PLAYER_WEAPON_EARTHQUAKE 
				|| player2.objectRival == Constants.PLAYER_WEAPON_ICE) {
				renderItem2.GetComponent<SpriteRenderer> ().sprite = Resources.Load<Sprite> ("Images/player_item2");
				this.Invoke ("ResetShootButtonP2",Constants.ITEM_CHANGE_TIME);
				switch (player2.objectRival) {
				case Constants.PLAYER_WEAPON_MISSILE: 
					useItemMissileP2 ();
					break;
				case Constants.PLAYER_WEAPON_STAIN: 
					useItemStain (2);
					break;
				case Constants.PLAYER_WEAPON_EARTHQUAKE: 
					useItemEarthQuake (2);
					break;
				case Constants.PLAYER_WEAPON_ICE: 
					useItemIce (2);
					break;
				}
				player2.coins = 0.0f;
				player2.nextItemCoins = 0.0f;
				
				if (player2.objectRival.Equals (Constants.PLAYER_WEAPON_EARTHQUAKE) || player2.objectRival.Equals (Constants.PLAYER_WEAPON_ICE) || player2.objectRival.Equals (Constants.PLAYER_WEAPON_MISSILE)) {
					player2.coins = 19.0f;
					player2.nextItemCoins = Constants.COINS_GOT_STAIN;
				}
				
				player2.objectRival = Constants.PLAYER_NO_WEAPON;
			}
		}
	}

	//This method enable the Ice item when is selected by the player
	private void useItemIce (int whatPlayer)
	{
		// Player 1's ice lands at x 3.5 on the rival's side and stops barrel2. Six seconds later
		// PlanetNormalSpeed2 restarts it. Player 2's ice is mirrored to x -3.5 with scale -1.
		if (whatPlayer == 1) {
			ManagerAudio.instance.PlayIceSoundPlayerTwo();
			Instantiate (Resources.Load ("PrefabItems/Ice 1"), new Vector3 (3.5F, 0.0F, -1.0F), Quaternion.identity);
			barrel2.StopPlanet ();
			this.Invoke ("PlanetNormalSpeed2",6.0F);
		} else {
			ManagerAudio.instance.PlayIceSoundPlayerOne();
			GameObject ice = (GameObject)Instantiate (Resources.Load ("PrefabItems/Ice 1"), new Vector3 (-3.5F, 0.0F, -1.0F), Quaternion.identity);
			ice.transform.localScale = new Vector3(-1,1,1);
			barrel1.StopPlanet ();
			this.Invoke ("PlanetNormalSpeed1",6.0F);
		}
	}
	//This method "erase" the Ice item in order to allow the player bounce just like always time
	private void PlanetNormalSpeed1 ()
	{
		// The ice damage lands only when the freeze ends. This is called by name through Invoke
		// from useItemIce.
		ManagerAudio.instance.StopIceSoundPlayerOne();
		barrel1.MovePlanet ();
		player1.subtractLife(Constants.DAMAGE_ICE);	
	}
	//This method "erase" the Ice item in order to allow the player bounce just like always time
	private void PlanetNormalSpeed2 ()
	{
		ManagerAudio.instance.StopIceSoundPlayerTwo();
		barrel2.MovePlanet ();
		player2.subtractLife(Constants.DAMAGE_ICE);	
	}
	//This method is an effect item in order to affect player hit points
	private void useItemMissileP1 ()
	{
		// Only spawns the prefab, at (-4.6, 4) turned 65 degrees, and only while playing. No
		// damage is applied in this class.
		if (Global.state.Equals (Constants.STATE_PLAYING)) {
		
			GameObject meteorito = (GameObject)Instantiate (Resources.Load ("PrefabItems/Meteorito"), new Vector3 (-4.6F, 4.0F, -1.0F), Quaternion.identity);
			meteorito.transform.Rotate (0.0f, 0.0f, 65.0f, Space.Self);
		}
	}

	private void useItemMissileP2 ()
	{
		if (Global.state.Equals (Constants.STATE_PLAYING)) {
		
			GameObject meteorito = (GameObject)Instantiate (Resources.Load ("PrefabItems/MeteoritoLeft"), new Vector3 (4.6F, 4.0F, -1.0F), Quaternion.identity);
			// 295 degrees equals -65, mirroring player 1's missile from x 4.6.
			meteorito.transform.Rotate (0.0f, 0.0f, 295.0f, Space.Self);
		}
	}

	//This method enable the Earthquake item and generate an animation in the associated barrel
	private void useItemEarthQuake (int whatPlayer)
	{
		if (whatPlayer == 1) {
			ManagerAudio.instance.PlayEarthquakeSoundPlayerOne();
			// The rival drops all its coins; the cast truncates them, so 23.7 coins become 23. The
			// barrel shakes, and damage follows 3 seconds later.
			player2.ReleaseCoins ((int)player2.coins);
			barrel2.GetComponent<Animator> ().SetTrigger ("Earthquake");
			StartCoroutine (DamagePlayer (3.0f, 2, Constants.DAMAGE_EARTHQUAKE));
		} else {
			ManagerAudio.instance.PlayEarthquakeSoundPlayerTwo();
			player1.ReleaseCoins ((int)player1.coins);
			barrel1.GetComponent<Animator> ().SetTrigger ("Earthquake");

			StartCoroutine (DamagePlayer (3.0f, 1, Constants.DAMAGE_EARTHQUAKE));
		}
	}
	//This method enable the Stain item to affect the rival
	private void useItemStain (int whatPlayer)
	{
		if (whatPlayer == 1) {
			// Player 1's stain is flipped with scale -1 onto the rival's side at x 3.5. The damage
			// comes 1 second later.
			GameObject Stain = (GameObject)Instantiate (Resources.Load ("PrefabItems/Stain"), new Vector3 (3.5F, 0.0F, -1.0F), Quaternion.identity);
			Stain.transform.localScale = new Vector3(-1,1,1);
			StartCoroutine (DamagePlayer (1.0f, 2, Constants.DAMAGE_STAIN));
		} else {
			Instantiate (Resources.Load ("PrefabItems/Stain"), new Vector3 (-3.5F, 0.0F, -1.0F), Quaternion.identity);
			StartCoroutine (DamagePlayer (1.0f, 1, Constants.DAMAGE_STAIN));
		}
	}

	//This code produce the delay that the player take in order to take damage in the life points
	IEnumerator DamagePlayer (float time, int player, int damage)
	{
		Debug.Log ("damageplayer");
		// The wait runs as a coroutine on this component. A player number other than 1 or 2 causes
		// no damage.
		yield return new WaitForSeconds (time);

		if (player == 1) {
			player1.subtractLife (damage);
		} else if (player == 2) {
			player2.subtractLife (damage);
		}
	}

	private void showInter(){
		// Called by Invoke two seconds after setGameOver.
		Ads.instance.ShowInterstital ();
	}

	//This method change al game variables and rules based on the game play status and game mode
	private void setGameOver ()
	{
		Ads.instance.HideBanner ();
		FlurryManager.sendFlurryevent ("Pantalla_Resultados");
		// The state changes first, so the check in Update stops calling this method.
		Global.state = Constants.STATE_GAME_OVER;
		ManagerAudio.instance.StopAllSounds ();
		ManagerAudio.instance.PlayEffectPlayerOne (Constants.AUDIO_GOVEREFFECT_POSITION);
		ManagerAudio.instance.PlayMusic (Constants.MUSIC_MENU);
		this.Invoke ("showInter",2.0f);
		barrel1.removeAll ();
		barrel2.removeAll ();
		// Player 1 is checked first, so if both healths reach zero on the same frame, player 2 is
		// credited with the win.
		if (player1.health <= 0) {
			localState = Constants.PLAYER_2_WON;
			Global.player2Wins++;

		} else if (player2.health <= 0) {
			localState = Constants.PLAYER_1_WON;
			Global.player1Wins++;
			// Progress is saved only when player 1 wins in one-player mode against an enemy at or
			// above the stored level, which defaults to 1. For example, beating enemy 3 with level
			// 3 stored unlocks level 3's achievement and stores 4, while replaying enemy 2 changes
			// nothing.
			int currentLevel = PlayerPrefs.GetInt (Constants.PREF_CURRENT_LEVEL, 1);
			if (Global.gameMode.Equals (Constants.ONE_PLAYER_MODE)) {
				if(Global.enemy >= currentLevel){
					chechAchievements(currentLevel);
					PlayerPrefs.SetInt (Constants.PREF_CURRENT_LEVEL, currentLevel +1);
				}
			}
		}
	}

	//This line allow the game begins the player movements made in the old reboot game version
	public void BattleBegins ()
	{
		// Clears the held-item icons left from a previous round and starts both players and
		// barrels. setGameOver hides the banner shown here.
		renderSpriteItem1.sprite = null;
		renderSpriteItem2.sprite = null;
		player1.Begins ();
		player2.Begins ();
		barrel1.Begins ();
		barrel2.Begins ();
		Ads.instance.ShowBanner ();
	}

	void OnApplicationFocus(bool focusStatus)
	{
		
		// Each time the app regains focus, it asks the rewards SDK to reclaim rewards.
		if (focusStatus == true) {
			// Game focus, get ads initial value.
			DradevexIncentSDK.reclaimRewards("YOUR_REWARDS_APP_ID"); 
		}
		
	}

	private void chechAchievements(int level){
		// Only levels 1 to 6 map to an achievement; any other level unlocks nothing.
		switch (level) {
		case 1:
			gameService.unlockAchieve("YOUR_ACHIEVEMENT_ID_LEVEL_1");
			break;
		case 2:
			gameService.unlockAchieve("YOUR_ACHIEVEMENT_ID_LEVEL_2");
			break;
		case 3:
			gameService.unlockAchieve("YOUR_ACHIEVEMENT_ID_LEVEL_3");
			break;
		case 4:
			gameService.unlockAchieve("YOUR_ACHIEVEMENT_ID_LEVEL_4");
			break;
		case 5:
			gameService.unlockAchieve("YOUR_ACHIEVEMENT_ID_LEVEL_5");
			break;
		case 6:
			gameService.unlockAchieve("YOUR_ACHIEVEMENT_ID_LEVEL_6");
			break;
		}
	}

	//Achievements for using an item 20 times
	private void checkItemsAchivements(int item){
		string idAchive= string.Empty;
		switch (item) {
		case Constants.PLAYER_WEAPON_STAIN:
			idAchive = "YOUR_ACHIEVEMENT_ID_PAINT";
			break;
		case Constants.PLAYER_WEAPON_ICE:
			idAchive = "YOUR_ACHIEVEMENT_ID_ICE";
			break;
		case Constants.PLAYER_WEAPON_EARTHQUAKE:
			idAchive = "YOUR_ACHIEVEMENT_ID_EARTHQUAKE";
			break;
		case Constants.PLAYER_WEAPON_MISSILE:
			idAchive = "YOUR_ACHIEVEMENT_ID_MISSILE";
			break;
			
		}
		// Each item keeps its own count under "PREFS_ACHIEVE_" plus the item value. Uses 1 to 19
		// raise the count from 0 to 19. The 20th use sees 19 and unlocks, and because the count
		// then stays at 19, every later use calls unlock again.
		int currentAchive = PlayerPrefs.GetInt ("PREFS_ACHIEVE_"+item,0);
		if (currentAchive < 19) {
			PlayerPrefs.SetInt ("PREFS_ACHIEVE_"+item,currentAchive +1);
		}else if(currentAchive == 19){
			gameService.unlockAchieve(idAchive);	
		}

	}


}
