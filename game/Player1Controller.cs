/*
 * Controls the first player's character during a round. It holds the character at a fixed x,
 * tracks ground contact for jumping and the animator, and reacts to trigger contacts by tag with
 * damage, shield hits, coins and pickups. Health is kept both as an integer and as a slider, where
 * each health point is one healthSlice wide. Start must run before Begins, because Begins uses the
 * animation child and slice width that Start caches. Begins then resets the round and starts a
 * timed fill of the health bar.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class Player1Controller : MonoBehaviour {
	
	
	public GameObject PlayerChooser;
	public LayerMask whatIsGround; 
	public Animator anim;
	/// <summary>
	/// Health counts whole points; subtractLife takes one per point of damage, and IncrementLife
	/// caps it at maxHealth.
	/// </summary>
	public int health=8; 
	public int maxHealth=8;
	public float coins;
	/// <summary>
	/// Counts remaining shield hits: SetShield loads it, and each absorbed hit takes one away.
	/// </summary>
	public float shield;
	/// <summary>
	/// Update pins transform.position.x to this value every frame, so the character only moves
	/// vertically.
	/// </summary>
	public float posInitial;
	public float nextItemCoins = Constants.COINS_GOT_STAIN;
	public int objectRival=Constants.PLAYER_NO_WEAPON;
	/// <summary>
	/// Counts jumps since the character was last grounded; Jump refuses while it is 1 or more, and
	/// Update resets it to 0 while grounded during play.
	/// </summary>
	private float doubleJump; 
	private Transform groundCheck;              
	private float groundedRadius = 0.1f;        
	private bool grounded;
	private Transform animationObject;
	public Slider healthBarSlider;
	/// <summary>
	/// Width in pixels of the slider's fill rect at Start, used as the slider length of one health
	/// point.
	/// </summary>
	private float healthSlice;
	/// <summary>
	/// Slider units added per FillSlider step.
	/// </summary>
	private float healthAnimationIncrement=50f;
	public GameObject shieldObject;
	public Animator animPlanet;


	void Start () {
		groundCheck = transform.Find("GroundCheck");
		animationObject = transform.FindChild("AnimationObject");
		anim = animationObject.GetComponentInChildren<Animator>();
		// Caching the width before the value is zeroed keeps the full-bar width as the unit for
		// every later slider change.
		healthSlice = healthBarSlider.fillRect.rect.width;
		healthBarSlider.value = 0;
	}
		
	void FixedUpdate () {
		// Grounded is true when any collider on the whatIsGround layers overlaps a 0.1-radius
		// circle at the GroundCheck child.
		grounded = Physics2D.OverlapCircle(groundCheck.position, groundedRadius,whatIsGround);
		if(anim != null){
			anim.SetFloat ("vSpeed", rigidbody2D.velocity.y);
			anim.SetBool("Grounded", grounded);
		}
	}

	
	void Update () {
		
		// Any push from physics along x is undone each frame by snapping back to posInitial.
		if(transform.position.x != posInitial){
			transform.position = new Vector3(posInitial, transform.position.y, transform.position.z);
		}
		
		if(Global.state.Equals(Constants.STATE_PLAYING)){
			if(grounded){
				doubleJump = 0;
			}
			// The shield sprite turns 50 degrees per second, and only during play.
			shieldObject.transform.Rotate(Vector3.forward * Time.deltaTime * 50);

		}
		
	}	
	
	public void Jump(){
		if(doubleJump < 1){
			// No jump starts while the planet animator is in its EarthQuake state.
			if(!animPlanet.GetCurrentAnimatorStateInfo(0).IsName("Base_Layer.EarthQuake")){
				ManagerAudio.instance.PlayEffectPlayerOne(Constants.AUDIO_JUMP_POSITION);
				doubleJump++;
				// Velocity is zeroed before the force, so every jump gets the same 600-unit upward
				// impulse no matter how fast the character was falling. With y now 0, an airborne
				// character takes the second branch and a grounded one takes the third.
				rigidbody2D.velocity = Vector3.zero;
				if(rigidbody2D.velocity.y > 0 && !grounded){
					rigidbody2D.AddForce(new Vector2(0, 600));
				}else if(rigidbody2D.velocity.y < 2 && !grounded){
					rigidbody2D.AddForce(new Vector2(0, 600));
				}else if(grounded){
					rigidbody2D.AddForce(new Vector2(0, 600));
				}
			}
		}
	}
	
	void OnTriggerEnter2D(Collider2D col){
		switch (col.gameObject.tag) {
			case "Badrrel":
				// A barrel falls with FallLess when touched in the air before any jump, and with
				// Fall after a jump; a grounded touch triggers neither.
				if(!grounded && doubleJump == 0){
					col.gameObject.GetComponent<Animator>().SetTrigger("FallLess");
				}else if(!grounded && doubleJump != 0){
					col.gameObject.GetComponent<Animator>().SetTrigger ("Fall");
				}
				break;
			case "Box":
				
				// The box counts as a hit only when the player is below its top edge. For a box
				// centred at y 1 with height 0.8, that edge is 1.4.
				if(transform.position.y < col.transform.position.y + col.collider2D.bounds.size.y / 2){
					ManagerAudio.instance.PlayEffectPlayerOne(Constants.AUDIO_BOX_POSITION);
					if(shield > 0){
						shield--;						
					}else if(shield == 0){
						subtractLife(Constants.DAMAGE_BOX);
					}
					RemoveShield ();
					string boxType = string.Empty;
					// The last child's sprite name wins; a box with no children keeps the empty
					// string and falls back to its own sprite name below.
					foreach (Transform child in col.gameObject.transform) {
						boxType = child.GetComponentInChildren<SpriteRenderer>().sprite.name;
					}
					
					if(boxType.Length == 0){
						boxType = col.gameObject.transform.GetComponent<SpriteRenderer>().sprite.name;
					}
					
					switch (boxType) {
						case "box1":
							// Each explosion is placed 0.2 to the right of the box at z -1; a
							// sprite name not listed here spawns nothing, but the box is still
							// destroyed.
							Instantiate(Resources.Load("PrefabsObstacle/ExplosionMuro"), new Vector3(col.gameObject.transform.position.x + 0.2f, col.gameObject.transform.position.y, -1), Quaternion.identity);
							break;
						case "box2":
							Instantiate(Resources.Load("PrefabsObstacle/ExplosionBox2"), new Vector3(col.gameObject.transform.position.x + 0.2f, col.gameObject.transform.position.y, -1), Quaternion.identity);
							break;
						case "box3":
							Instantiate(Resources.Load("PrefabsObstacle/ExplosionBox3"), new Vector3(col.gameObject.transform.position.x + 0.2f, col.gameObject.transform.position.y, -1), Quaternion.identity);
							break;
						case "box4":
							Instantiate(Resources.Load("PrefabsObstacle/ExplosionBox4"), new Vector3(col.gameObject.transform.position.x + 0.2f, col.gameObject.transform.position.y, -1), Quaternion.identity);
							break;
						case "box5":
							Instantiate(Resources.Load("PrefabsObstacle/ExplosionBox5"), new Vector3(col.gameObject.transform.position.x + 0.2f, col.gameObject.transform.position.y, -1), Quaternion.identity);
							break;
						default:
							break;
					}
					
					Destroy(col.gameObject);
				}
				break;
			case "Coin":
				ManagerAudio.instance.PlayEffectPlayerOne(Constants.AUDIO_COIN_POSITION);
				coins++;
				Destroy (col.gameObject);
				break;
			case "ItemBox":
				Destroy(col.gameObject);
				break;
			case "Health":
				Destroy(col.gameObject);
				IncrementLife();
				break;
			case "Shield":
				Destroy(col.gameObject);
				SetShield();
				break;
			case "PikeBox":
				Destroy(col.gameObject);
				if(shield > 0){
					shield--;					
				}else if(shield == 0){
					subtractLife(Constants.DAMAGE_BOX);
					ReleaseCoins(Constants.COINS_LOSED);
				}	
				RemoveShield();
				break;
			case "meteoro":
				// Integer division halves maxHealth rounding down, so 8 gives 4 and 7 gives 3. All
				// coins are then released.
				subtractLife(maxHealth/2);
				RemoveShield();
				ReleaseCoins((int)coins);
				Instantiate(Resources.Load("PrefabItems/Explosion"),new Vector3(transform.position.x, 1.65f, transform.position.z), Quaternion.identity);
				ManagerAudio.instance.PlayExplosionSoundPlayerOne();
				Destroy(col.gameObject);
				break;
		}
	}
	public void IncrementLife(){
		health += Constants.PLUS_LIFE;
		if(health > maxHealth){
			health = maxHealth;
		}
		// The slider grows by the full bonus even when health was capped; the Slider itself keeps
		// its value within maxValue.
		healthBarSlider.value += Constants.PLUS_LIFE * healthSlice;
	}
	
	public void subtractLife(int amount){
		// An active shield absorbs the whole hit, whatever the amount, and costs one shield point.
		if(shield > 0){
			shield--;
			RemoveShield();
		}else if(shield == 0){
			for (int i = 0; i < amount; i++) {
				health--;
				// Health drops once per point, but the bar drops one slice only when the Hurt
				// state is not already playing on animator layer 1.
				if(!anim.GetCurrentAnimatorStateInfo(1).IsName("Hurt.Hurt")){
					anim.SetTrigger("hurt");
					healthBarSlider.value -= healthSlice;
				}
			}
		}
	}
	
	/// <summary>
	/// Resets the player for a new round: it swaps in the chosen character model and sets maxHealth
	/// from the enemy number in single-player mode, or to 8 in two-player mode.
	/// </summary>
	public void Begins(){
		//CHARACTER ANIMATIONS
		foreach (Transform child in animationObject) {
			// Destroy takes effect at the end of the frame, so the old model is still present
			// while the new one is added.
			Destroy(child.gameObject);
		}
		

		// Selections 1 to 6 each instantiate a model under animationObject at its local origin
		// with unit scale, and anim is pointed at that model's Animator.
		switch (Global.playerOneSelection) {
			case 1:
				GameObject objectPlayer1 = (GameObject) Instantiate (Resources.Load<GameObject>("Players/ApolloWhite"), new Vector3(0, 0, 0), Quaternion.identity);				
				objectPlayer1.transform.parent = animationObject;
				objectPlayer1.transform.localPosition = new Vector3(0, 0, 0);
				objectPlayer1.transform.localScale = new Vector3(1,1,1);
				anim = objectPlayer1.GetComponent<Animator>();
				break;
			case 2:
				GameObject objectPlayer2 = (GameObject) Instantiate (Resources.Load<GameObject>("Players/ApolloCamouflage"), new Vector3(0, 0, 0), Quaternion.identity);				
				objectPlayer2.transform.parent = animationObject;
				objectPlayer2.transform.localPosition = new Vector3(0, 0, 0);
				objectPlayer2.transform.localScale = new Vector3(1,1,1);
				anim = objectPlayer2.GetComponent<Animator>();
				break;
			case 3:
				GameObject objectPlayer3 = (GameObject) Instantiate (Resources.Load<GameObject>("Players/ApolloOrange"), new Vector3(0, 0, 0), Quaternion.identity);				
				objectPlayer3.transform.parent = animationObject;
				objectPlayer3.transform.localPosition = new Vector3(0, 0, 0);
				objectPlayer3.transform.localScale = new Vector3(1,1,1);
				anim = objectPlayer3.GetComponent<Animator>();
				break;
			case 4:
				GameObject objectPlayer4 = (GameObject) Instantiate (Resources.Load<GameObject>("Players/MiniALien"), new Vector3(0, 0, 0), Quaternion.identity);				
				objectPlayer4.transform.parent = animationObject;
				objectPlayer4.transform.localPosition = new Vector3(0, 0, 0);
				objectPlayer4.transform.localScale = new Vector3(1,1,1);
				anim = objectPlayer4.GetComponent<Animator>();
				break;
			case 5:
				GameObject objectPlayer5 = (GameObject) Instantiate (Resources.Load<GameObject>("Players/Alien"), new Vector3(0, 0, 0), Quaternion.identity);				
				objectPlayer5.transform.parent = animationObject;
				objectPlayer5.transform.localPosition = new Vector3(0, 0, 0);
				objectPlayer5.transform.localScale = new Vector3(1,1,1);
				anim = objectPlayer5.GetComponent<Animator>();
				break;
			case 6:
				GameObject objectPlayer6 = (GameObject) Instantiate (Resources.Load<GameObject>("Players/Robot"), new Vector3(0, 0, 0), Quaternion.identity);				
				objectPlayer6.transform.parent = animationObject;
				objectPlayer6.transform.localPosition = new Vector3(0, 0, 0);
				objectPlayer6.transform.localScale = new Vector3(1,1,1);
				anim = objectPlayer6.GetComponent<Animator>();
				break;
		}
	
		if(Global.gameMode.Equals(Constants.ONE_PLAYER_MODE)){
			// Enemies 3 and 4 use the medium value, 5 hard, 6 extreme, and every other number
			// easy.
			switch (Global.enemy){
				case 3:
				case 4:
					maxHealth = Constants.DIFFICULT_MEDIUM;
					break;
				case 5:
					maxHealth = Constants.DIFFICULT_HARD;
					break;
				case 6:
					maxHealth = Constants.DIFFICULT_EXTREME;
					break;
				default:
					maxHealth = Constants.DIFFICULT_EASY;
					break;
			}
		} else {
			maxHealth = 8;
		}
		coins = 0;
		shield = 0;
		foreach (Transform child in transform) {
			if(child.name.Equals("shield")){
				child.GetComponent<SpriteRenderer>().sprite = null;
			}
		}
		
		objectRival = Constants.PLAYER_NO_WEAPON;
		health = maxHealth;
		// Making maxValue slice times maxHealth gives each health point one slice; with a 20-pixel
		// slice and 8 health, the bar spans 160.
		healthBarSlider.maxValue = healthSlice * maxHealth;
		// After one second FillSlider starts raising the bar from its current value; Invoke finds
		// it by name.
		Invoke ("FillSlider", 1F);
	}
	
	private void FillSlider(){
		if(Global.state.Equals(Constants.STATE_PLAYING)){
			// The method calls itself every 0.05 seconds until the bar is full. With maxValue 160
			// it takes four steps of 50, and the last step is held at 160 by the slider.
			if(healthBarSlider.value < healthBarSlider.maxValue){
				healthBarSlider.value += healthAnimationIncrement;
				Invoke ("FillSlider", .05F);
			}
		}else{
			// Leaving play at any point stops the fill and empties the bar.
			ClearSlider();
		}

	}
	
	public void ClearSlider(){
		healthBarSlider.value = 0;
	}
	
	private void SetShield(){
		// Every direct child named shield gets the shield image, and the count is reset to the
		// full number of hits, not added to the existing count.
		foreach (Transform child in transform) {
			if(child.name.Equals("shield")){
				child.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite> ("Images/escudo");
			}
		}
		ManagerAudio.instance.PlayShieldSoundPlayerOne();
		shield = Constants.ITEM_SHIELD_HITS;
	}
	
	/// <summary>
	/// Hides the shield sprite and stops its sound but leaves the shield count unchanged; callers
	/// adjust the count themselves.
	/// </summary>
	private void RemoveShield(){
		foreach (Transform child in transform) {
			if(child.name.Equals("shield")){
				child.GetComponent<SpriteRenderer>().sprite = null;
			}
		}
		ManagerAudio.instance.StopShieldSoundPlayerOne();
	}

	public void ReleaseCoins(int amount){
		// The loss sound plays even when there are no coins to drop.
		ManagerAudio.instance.PlayEffectPlayerOne(Constants.AUDIO_LOSECOINS_POSITION);
		if(coins >0)
			for(int f=0; f<amount;f++){
				coins--;
				GameObject bodyCoin = (GameObject)Instantiate(Resources.Load("PrefabsObstacle/CoinBody"), transform.position, Quaternion.identity);
				// The integer Random.Range excludes its upper bound, so each push is 100 to 299 on
				// both axes, always up and to the right.
				bodyCoin.rigidbody2D.AddForce(new Vector2(UnityEngine.Random.Range(100,300),UnityEngine.Random.Range(100,300)));
				if(coins == 0)
					break;
			}
	}
	
}
