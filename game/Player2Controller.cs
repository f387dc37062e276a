/*
 * Drives the second player's character. It holds the body at a fixed x, tracks whether it is
 * grounded, and applies jumps. It also handles trigger contacts with boxes, pickups and meteors by
 * changing health, shield and coins. Begins removes any old character and calls SetAnimator, which
 * spawns the chosen prefab under AnimationObject and resets health, coins, shield and the held
 * weapon. SetAnimator then animates the health bar up through repeated FillSlider calls. The bar
 * value counts in units of healthSlice, so IncrementLife, subtractLife and FillSlider all move it
 * in multiples of one health point's width.
 */
using UnityEngine;
using UnityEngine.UI;

public class Player2Controller : MonoBehaviour {
    public GameObject PlayerChooser;
    public LayerMask whatIsGround;
    public Animator animPlanet;
    /// <summary>
    /// X position that Update restores every frame, so only vertical motion from jumps and gravity
    /// survives.
    /// </summary>
    public float posInitial;
    /// <summary>
    /// SetAnimator overwrites health with maxHealth when a round starts.
    /// </summary>
    public int health = 8;
    public int maxHealth = 8;
    /// <summary>
    /// Float count of held coins; ReleaseCoins decrements it one by one and stops at zero.
    /// </summary>
    public float coins;
    public float nextItemCoins = Constants.COINS_GOT_STAIN;
    /// <summary>
    /// Remaining hits the shield absorbs; damage paths spend one of these before any health is
    /// lost.
    /// </summary>
    public float shield;
    /// <summary>
    /// Weapon currently held; Player2IA reads it to decide whether to fire, and SetAnimator resets
    /// it to PLAYER_NO_WEAPON.
    /// </summary>
    public int objectRival = Constants.PLAYER_NO_WEAPON;

    /// <summary>
    /// Jump proceeds only while this is below 1, and Update sets it back to 0 on any frame in which
    /// grounded is true.
    /// </summary>
    float doubleJump;
    /// <summary>
    /// Radius of the circle tested at GroundCheck against the whatIsGround layers.
    /// </summary>
    float groundedRadius = 0.1f;

    Transform groundCheck;
    public bool grounded;

    Transform animationObject;

    public Slider healthBarSlider;
    /// <summary>
    /// Slider units per health point, taken from the fill rect width in Start; e.g. a width of 20
    /// with maxHealth 8 gives a slider maxValue of 160.
    /// </summary>
    float healthSlice;
    /// <summary>
    /// Slider units FillSlider adds per 0.05 s step; with a maxValue of 160 the bar fills in four
    /// steps.
    /// </summary>
    float healthAnimationIncrement = 50f;

    public GameObject shieldObject;

    /// <summary>
    /// Start takes the Animator under AnimationObject, and SetAnimator replaces it with the new
    /// prefab's.
    /// </summary>
    Animator anim;

    void Start() {
        groundCheck = this.gameObject.transform.Find("GroundCheck");

        animationObject = this.gameObject.transform.FindChild("AnimationObject");
        anim = animationObject.GetComponentInChildren<Animator>();

        // SetAnimator multiplies this width by maxHealth for the slider's maxValue, and the health
        // methods step by it.
        healthSlice = healthBarSlider.fillRect.rect.width;

        // The bar starts empty; FillSlider animates it up after SetAnimator.
        healthBarSlider.value = 0;
    }

    void FixedUpdate() {
        // The ground test runs in the physics step, and Update, Jump and OnTriggerEnter2D read the
        // cached result.
        grounded = Physics2D.OverlapCircle(groundCheck.position, groundedRadius, whatIsGround);

        // anim can be null when no Animator is found, so the parameters are set only when one is
        // present.
        if (anim != null) {
            anim.SetFloat("vSpeed", rigidbody2D.velocity.y);
            anim.SetBool("Grounded", grounded);
        }
    }

    void Update() {
        // Any horizontal drift from collisions or forces is discarded by restoring posInitial
        // while keeping y and z.
        if (this.transform.position.x != posInitial) {
            this.transform.position = new Vector3(posInitial,
                                                  this.transform.position.y,
                                                  this.transform.position.z);
        }

        if (Global.state.Equals(Constants.STATE_PLAYING)) {
            if (grounded) {
                doubleJump = 0;
            }

            // Spins the shield sprite clockwise at 50 degrees per second, only while playing.
            shieldObject.transform.Rotate(Vector3.forward * Time.deltaTime * (-50));
        }
    }

    public void Jump() {
        // A jump is refused once doubleJump has reached 1, or while the planet animator's base
        // layer is in the EarthQuake state.
        if (doubleJump < 1) {
            if (!animPlanet.GetCurrentAnimatorStateInfo(0).IsName("Base_Layer.EarthQuake")) {
                ManagerAudio.instance.PlayEffectPlayerTwo(Constants.AUDIO_JUMP_POSITION);

                // Velocity is zeroed before the push, so every jump starts from rest and each 600
                // impulse gives the same lift even while falling.
                rigidbody2D.velocity = Vector3.zero;

                doubleJump++;

                // With velocity just zeroed, y is 0 here, so an airborne jump takes the second
                // branch and a grounded one the third; both add 600 upward.
                if (rigidbody2D.velocity.y > 0 && !grounded) {
                    rigidbody2D.AddForce(new Vector2(0, 600));
                }
                else if (rigidbody2D.velocity.y < 2 && !grounded) {
                    rigidbody2D.AddForce(new Vector2(0, 600));
                }
                else if (grounded) {
                    rigidbody2D.AddForce(new Vector2(0, 600));
                }
            }
        }
    }

    void OnTriggerEnter2D(Collider2D col) {
        switch (col.gameObject.tag) {
        case "Badrrel":

            // Touching a barrel while airborne plays Fall after a jump, or FallLess if no jump has
            // been made since the last grounded frame. Touching it on the ground plays nothing.
            if (!grounded && doubleJump != 0) {
                col.gameObject.GetComponent<Animator>().SetTrigger("Fall");
            }
            else if (!grounded && doubleJump == 0) {
                col.gameObject.GetComponent<Animator>().SetTrigger("FallLess");
            }

            break;
        case "Box":
            // The contact counts as a hit only when the player's y is below the box's top (its y
            // plus half its collider height), so touching it from above neither damages the player
            // nor breaks the box.
            if (transform.position.y < col.transform.position.y + col.collider2D.bounds.size.y / 2) {
                ManagerAudio.instance.PlayEffectPlayerTwo(Constants.AUDIO_BOX_POSITION);

                // A remaining shield absorbs the hit; with no shield the box deals DAMAGE_BOX.
                if (shield > 0) {
                    shield--;
                }
                else if (shield == 0) {
                    subtractLife(Constants.DAMAGE_BOX);
                }

                // Clears the shield sprite and sound after every box hit.
                RemoveShield();

                string spriteName = string.Empty;

                // The sprite name from the last child's renderer picks the explosion; a box
                // without children falls back to its own SpriteRenderer.
                foreach (Transform child in col.gameObject.transform) {
                    spriteName = child.GetComponentInChildren<SpriteRenderer>().sprite.name;
                }

                if (spriteName.Length == 0) {
                    spriteName = col.gameObject.transform.GetComponent<SpriteRenderer>().sprite.name;
                }

                // Each box type adds its own explosion.
                switch (spriteName) {
                // Explosions spawn 0.2 to the right of the box at z -1. An unrecognised sprite
                // name spawns none, but the box is still destroyed.
                case "box1":
                    Instantiate(Resources.Load("PrefabsObstacle/ExplosionMuro"),
                                new Vector3(col.gameObject.transform.position.x + 0.2f,
                                            col.gameObject.transform.position.y, -1),
                                Quaternion.identity);
                    break;
                case "box2":
                    Instantiate(Resources.Load("PrefabsObstacle/ExplosionBox2"),
                                new Vector3(col.gameObject.transform.position.x + 0.2f,
                                            col.gameObject.transform.position.y, -1),
                                Quaternion.identity);
                    break;
                case "box3":
                    Instantiate(Resources.Load("PrefabsObstacle/ExplosionBox3"),
                                new Vector3(col.gameObject.transform.position.x + 0.2f,
                                            col.gameObject.transform.position.y, -1),
                                Quaternion.identity);
                    break;
                case "box4":
                    Instantiate(Resources.Load("PrefabsObstacle/ExplosionBox4"),
                                new Vector3(col.gameObject.transform.position.x + 0.2f,
                                            col.gameObject.transform.position.y, -1),
                                Quaternion.identity);
                    break;
                case "box5":
                    Instantiate(Resources.Load("PrefabsObstacle/ExplosionBox5"),
                                new Vector3(col.gameObject.transform.position.x + 0.2f,
                                            col.gameObject.transform.position.y, -1),
                                Quaternion.identity);
                    break;
                }

                Destroy(col.gameObject);
            }
            break;
        case "Coin":
            ManagerAudio.instance.PlayEffectPlayerTwo(Constants.AUDIO_COIN_POSITION);
            // Each coin pickup adds one coin.
            coins++;
            Destroy(col.gameObject);
            break;
        case "ItemBox":
            // Item boxes are only removed here.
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
            // Unlike a plain box, a spiked box is destroyed on any contact. Without a shield it
            // also drops COINS_LOSED coins.
            Destroy(col.gameObject);

            if (shield > 0) {
                shield--;
            }
            else if (shield == 0) {
                subtractLife(Constants.DAMAGE_BOX);
                ReleaseCoins(Constants.COINS_LOSED);
            }

            RemoveShield();
            break;
        case "meteoro":
            // A meteor needs no height check. It takes half of maxHealth by integer division (4 of
            // 8), drops every held coin and spawns an explosion at y 1.65 below the player's x.
            subtractLife(maxHealth / 2);
            RemoveShield();
            ReleaseCoins((int)coins);
            Instantiate(Resources.Load("PrefabItems/Explosion"), new Vector3(this.transform.position.x, 1.65f, this.transform.position.z), Quaternion.identity);
            ManagerAudio.instance.PlayExplosionSoundPlayerTwo();
            Destroy(col.gameObject);
            break;
        }
    }

    public void IncrementLife() {
        // Health rises by one, capped at maxHealth. The slider is then set from health as a whole
        // value, not stepped.
        health++;

        if (health > maxHealth) {
            health = maxHealth;
        }

        healthBarSlider.value = health * healthSlice;
    }

    /// <summary>
    /// With a shield up, one shield hit is spent and no health is lost, whatever the amount;
    /// otherwise health drops by amount.
    /// </summary>
    public void subtractLife(int amount) {
        if (shield > 0) {
            shield--;
            RemoveShield();
        }
        else if (shield == 0) {
            for (int i = 0; i < amount; i++) {
                health--;

                // Health drops for every point. The hurt trigger and the one-slice bar decrease
                // happen only for points lost while layer 1 is not in Hurt.Hurt.
                if (!anim.GetCurrentAnimatorStateInfo(1).IsName("Hurt.Hurt")) {
                    anim.SetTrigger("hurt");

                    healthBarSlider.value -= healthSlice;
                }
            }
        }
    }

    /// <summary>
    /// Starts a round: destroys the previous character under AnimationObject, then spawns the
    /// player-two choice in two-player mode or the CPU enemy index in one-player mode.
    /// </summary>
    public void Begins() {
        foreach (Transform child in animationObject) {
            Destroy(child.gameObject);
        }

        if (Global.gameMode.Equals(Constants.TWO_PLAYER_MODE)) {
            SetAnimator(Global.playerTwoSelection);
        }
        else if (Global.gameMode.Equals(Constants.ONE_PLAYER_MODE)) {
            SetAnimator(Global.enemy);
        }
    }

    /// <summary>
    /// prefab is an index from 1 to 6 selecting a resource under Players; any other value spawns
    /// nothing and leaves anim as it was.
    /// </summary>
    void SetAnimator(int prefab) {
        if (Global.gameMode == Constants.ONE_PLAYER_MODE) {
            // In one-player mode the chooser's animator receives the enemy index, and the AI loop
            // starts; Control then reschedules itself every 0.1 s.
            this.PlayerChooser.GetComponent<Animator>().SetFloat("NumPlayer2", prefab);
            this.GetComponent<Player2IA>().Control();
        }

        switch (prefab) {
        case 1:
            GameObject primero = (GameObject)Instantiate(Resources.Load<GameObject>("Players/ApolloWhite"),
                                                         new Vector3(0f, 0f, 0f), Quaternion.identity);
            // Each prefab is parented to AnimationObject at local origin and unit scale so it
            // follows the player body.
            primero.transform.parent = animationObject;
            primero.transform.localPosition = new Vector3(0f, 0f, 0f);
            primero.transform.localScale = new Vector3(1f, 1f, 1f);
            anim = primero.GetComponent<Animator>();
            break;
        case 2:
            GameObject segundo = (GameObject)Instantiate(Resources.Load<GameObject>("Players/ApolloCamouflage"),
                                                         new Vector3(0f, 0f, 0f), Quaternion.identity);
            segundo.transform.parent = animationObject;
            segundo.transform.localPosition = new Vector3(0f, 0f, 0f);
            segundo.transform.localScale = new Vector3(1f, 1f, 1f);
            anim = segundo.GetComponent<Animator>();
            break;
        case 3:
            GameObject tercero = (GameObject)Instantiate(Resources.Load<GameObject>("Players/ApolloOrange"),
                                                         new Vector3(0f, 0f, 0f), Quaternion.identity);
            tercero.transform.parent = animationObject;
            tercero.transform.localPosition = new Vector3(0f, 0f, 0f);
            tercero.transform.localScale = new Vector3(1f, 1f, 1f);
            anim = tercero.GetComponent<Animator>();
            break;
        case 4:
            GameObject cuarto = (GameObject)Instantiate(Resources.Load<GameObject>("Players/MiniALien"),
                                                        new Vector3(0f, 0f, 0f), Quaternion.identity);
            cuarto.transform.parent = animationObject;
            cuarto.transform.localPosition = new Vector3(0f, 0f, 0f);
            cuarto.transform.localScale = new Vector3(1f, 1f, 1f);
            anim = cuarto.GetComponent<Animator>();
            break;
        case 5:
            GameObject quinto = (GameObject)Instantiate(Resources.Load<GameObject>("Players/Alien"),
                                                        new Vector3(0f, 0f, 0f), Quaternion.identity);
            quinto.transform.parent = animationObject;
            quinto.transform.localPosition = new Vector3(0f, 0f, 0f);
            quinto.transform.localScale = new Vector3(1f, 1f, 1f);
            anim = quinto.GetComponent<Animator>();
            break;

        case 6:
            GameObject sexto = (GameObject)Instantiate(Resources.Load<GameObject>("Players/Robot"),
                                                       new Vector3(0f, 0f, 0f), Quaternion.identity);
            sexto.transform.parent = animationObject;
            sexto.transform.localPosition = new Vector3(0f, 0f, 0f);
            sexto.transform.localScale = new Vector3(1f, 1f, 1f);
            anim = sexto.GetComponent<Animator>();
            break;
        }

        if (Global.gameMode.Equals(Constants.ONE_PLAYER_MODE)) {
            maxHealth = Constants.CPU_PLAYER_HEALTH;
        } else {
            maxHealth = 8;
        }

        coins = 0;
        shield = 0;

        // Hides the shield sprite directly; unlike RemoveShield, this stops no shield sound.
        foreach (Transform child in this.gameObject.transform) {
            if (child.name.Equals("shield")) {
                child.GetComponent<SpriteRenderer>().sprite = null;
            }
        }

        objectRival = Constants.PLAYER_NO_WEAPON;
        health = maxHealth;

        // maxValue is sized so that full health fills the bar. FillSlider begins one second later
        // and grows the value toward it.
        healthBarSlider.maxValue = healthSlice * maxHealth;
        Invoke("FillSlider", 1f);
    }

    /// <summary>
    /// Adds 50 every 0.05 s until the value reaches maxValue. If the state is not playing at any
    /// step, the bar is emptied instead and the loop ends.
    /// </summary>
    void FillSlider() {
        if (Global.state.Equals(Constants.STATE_PLAYING)) {
            if (healthBarSlider.value < healthBarSlider.maxValue) {
                healthBarSlider.value += healthAnimationIncrement;
                Invoke("FillSlider", 0.05f);
            }
        }
        else {
            ClearSlider();
        }
    }

    public void ClearSlider() {
        healthBarSlider.value = 0f;
    }

    /// <summary>
    /// Shows the shield sprite on the child named shield and plays the shield sound. It sets hits
    /// to ITEM_SHIELD_HITS, replacing any hits that remain instead of adding to them.
    /// </summary>
    void SetShield() {
        foreach (Transform child in this.gameObject.transform) {
            if (child.name.Equals("shield")) {
                child.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Images/escudo");
            }
        }

        ManagerAudio.instance.PlayShieldSoundPlayerTwo();
        shield = Constants.ITEM_SHIELD_HITS;
    }

    /// <summary>
    /// Changes only visuals and sound; callers manage the shield counter.
    /// </summary>
    void RemoveShield() {
        foreach (Transform child in this.gameObject.transform) {
            if (child.name.Equals("shield")) {
                child.GetComponent<SpriteRenderer>().sprite = null;
            }
        }

        ManagerAudio.instance.StopShieldSoundPlayerTwo();
    }

    /// <summary>
    /// Drops up to amount coins as physics bodies pushed left and up, stopping when coins reaches
    /// zero; e.g. with 3 coins and amount 5, three coins fly out. The sound plays even when no
    /// coins are held.
    /// </summary>
    public void ReleaseCoins(int amount) {
        ManagerAudio.instance.PlayEffectPlayerTwo(Constants.AUDIO_LOSECOINS_POSITION);

        if (coins > 0) {
            for (int i = 0; i < amount; i++) {
                coins--;
                GameObject body = (GameObject)Instantiate(Resources.Load("PrefabsObstacle/CoinBody"), this.transform.position, Quaternion.identity);
                body.rigidbody2D.AddForce(new Vector2(Random.Range(-100, -300), Random.Range(100, 300)));

                if (coins == 0) {
                    break;
                }
            }
        }
    }
}
