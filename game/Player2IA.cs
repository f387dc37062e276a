/*
 * Plays player two in one-player mode by polling every 0.1 s. Control scans the children of
 * Barrel2, plus meteor and stain objects left of the player, and jumps or double-jumps when one is
 * still beyond an x threshold. It also randomly fires the held weapon through Manager. The
 * thresholds come from setIAAnticipation for the current barrel speed. Per-enemy tables set the
 * attack odds and the clumsiness, which is the chance that a jump is skipped. A stain or ice at x
 * 3.5 disables the AI for a few seconds until EnableIA restores it.
 */
using UnityEngine;

public class Player2IA : MonoBehaviour {
    public Player2Controller controller;
    public Manager manager;

    /// <summary>
    /// An object triggers a jump while left of the player and still at an x greater than
    /// anticipationX, or anticipationMissileX for meteors. Barrel objects with y at or below
    /// anticipationY are ignored.
    /// </summary>
    float anticipationX;
    float anticipationMissileX;
    float anticipationY;

    GameObject barrel2;
    BarrelP2 barrelP2;

    /// <summary>
    /// Attack odds for the current enemy, indexed stain, ice, earthquake, missile. An entry of 1000
    /// makes Random.Range(1, 1001) hit 500 about once in 1000 passes, roughly every 100 s.
    /// </summary>
    int[] ia_attack;
    int[]IA_ATTACK_LEVEL1 = new int[] {100, 100, 1000, 1000};
    int[] IA_ATTACK_LEVEL2 = new int[] {100, 50, 1000, 1000};
    int[] IA_ATTACK_LEVEL3 = new int[] {300, 300, 100, 100};
    int[] IA_ATTACK_LEVEL4 = new int[] {1000, 100, 10, 10};
    int[] IA_ATTACK_LEVEL5 = new int[] {300, 1000, 100, 5};
    int[] IA_ATTACK_LEVEL6 = new int[] {1000, 1000, 50, 5};
    /// <summary>
    /// Per-enemy value n for GetClumsiness, indexed by Global.enemy - 1; a jump is skipped with
    /// chance 1 in n. defaultClumsiness holds the values EnableIA restores.
    /// </summary>
    int[] clumsiness = new int[] {2, 2, 4, 4, 16, 24};
    int[] defaultClumsiness = new int[] {2, 2, 4, 4, 16, 24};

    bool disabled;

    void Start() {
        // Barrel2 must exist in the scene; its BarrelP2 speed selects the thresholds and its
        // children are the obstacles scanned.
        barrel2 = GameObject.Find("Barrel2");
        barrelP2 = barrel2.GetComponent<BarrelP2>();
    }

    /// <summary>
    /// Base thresholds are 4.7, 2.7 and -1. FAST_SPEED ends with anticipationX 4.4, NORMAL_SPEED
    /// with 4.7, and anticipationY ends at -1 in both. Global.enemy 1 to 6 selects ia_attack; any
    /// other value leaves it unchanged.
    /// </summary>
    public void setIAAnticipation(int speed) {
        anticipationX = 4.7f;
        anticipationMissileX = 2.7f;

        anticipationY = -1;

        switch (speed) {
        case Constants.FAST_SPEED:
            anticipationX = 4.3f;
            anticipationY = -6f;

            anticipationX = 4.4f;
            anticipationY = -1;
            break;
        case Constants.NORMAL_SPEED:
            anticipationX = 4.9f;
            anticipationY = -6f;

            anticipationX = 4.7f;
            anticipationY = -1;
            break;
        }

        switch (Global.enemy) {
        case 1:
            ia_attack = IA_ATTACK_LEVEL1;
            break;
        case 2:
            ia_attack = IA_ATTACK_LEVEL2;
            break;
        case 3:
            ia_attack = IA_ATTACK_LEVEL3;
            break;
        case 4:
            ia_attack = IA_ATTACK_LEVEL4;
            break;
        case 5:
            ia_attack = IA_ATTACK_LEVEL5;
            break;
        case 6:
            ia_attack = IA_ATTACK_LEVEL6;
            break;
        }
    }

    public void Control() {
        if (!disabled) {
            // Thresholds are recomputed on every pass from the current barrel speed.
            setIAAnticipation((int)barrelP2.speed);

            foreach (Transform child in barrel2.transform) {
                if (child.transform.position.x < this.transform.position.x) {
                    if (child.transform.position.y > anticipationY) {

                        // Obstacles are matched by clone name. Small, long and coin boxes get a
                        // single grounded jump, while tall boxes, spikes and pickups get a double
                        // jump. ItemBox, UpDownBox and UpBoxCoins are ignored.
                        switch (child.transform.name) {
                        case "SmallBox(Clone)":
                            if (child.position.x > anticipationX) {
                                Jump();
                            }
                            break;
                        case "LongBox(Clone)":
                            if (child.position.x > anticipationX) {
                                Jump();
                            }
                            break;
                        case "BigBox(Clone)":
                            if (child.position.x > anticipationX) {
                                DoubleJump();
                            }
                            break;
                        case "BoxCoins(Clone)":
                            if(child.position.x > anticipationX) {
                                Jump();
                            }
                            break;
                        case "ItemBox(Clone)":
                            break;

                        case "UpDownBox(Clone)":
                            break;

                        case "UpBoxCoins(Clone)":
                            break;

                        case "towerbox(Clone)":
                            if (child.position.x > anticipationX) {
                                DoubleJump();
                            }
                            break;
                        case "coinx4up(Clone)":
                            if(child.position.x > anticipationX) {
                                DoubleJump();
                            }
                            break;
                        case "PikeBoxUp(Clone)":
                            if (child.position.x > anticipationX) {
                                DoubleJump();
                            }
                            break;
                        case "PkieBox(Clone)":
                            if (child.position.x > anticipationX) {
                                DoubleJump();
                            }
                            break;
                        case "Health(Clone)":
                            if (child.position.x > anticipationX) {
                                DoubleJump();
                            }
                            break;
                        case "Shield(Clone)":
                            if (child.position.x > anticipationX) {
                                DoubleJump();
                            }
                            break;
                        }
                    }
                }
            }

            foreach (GameObject obj in GameObject.FindGameObjectsWithTag("meteoro")) {
                if (obj.transform.position.x < this.transform.position.x) {
                    switch (obj.transform.name) {
                    case "Meteorito(Clone)":
                        // A meteor gets a double jump whose second press comes 0.2 s later.
                        if (obj.transform.position.x > anticipationMissileX) {
                            DoubleJumpLater();
                        }
                        break;
                    }
                }
            }

            foreach (GameObject obj in GameObject.FindGameObjectsWithTag("stain")) {
                if (obj.transform.position.x < this.transform.position.x) {
                    switch (obj.transform.name) {
                    case "Stain(Clone)":
                        // Only an object exactly at x 3.5 disables the AI: 3.5 s for a stain, 5.5
                        // s for ice. Clumsiness is divided by 4 meanwhile, e.g. 16 becomes 4.
                        if (obj.transform.position.x == 3.5f) {
                            disabled = true;
                            clumsiness[Global.enemy - 1] = clumsiness[Global.enemy - 1] / 4;
                            Invoke("EnableIA", 3.5f);
                        }
                        break;
                    case "Ice 1(Clone)":
                        if (obj.transform.position.x == 3.5f) {
                            disabled = true;
                            clumsiness[Global.enemy - 1] = clumsiness[Global.enemy - 1] / 4;
                            Invoke("EnableIA", 5.5f);
                        }
                        break;
                    }
                }
            }

            // Fires via playerItemSelected(2) when a roll from 1 to n equals n/2, where n is the
            // ia_attack entry for the held weapon.
            switch (this.controller.objectRival) {
            case Constants.PLAYER_WEAPON_STAIN:
                if (Random.Range(1, ia_attack[0] + 1) == ia_attack[0] / 2) {
                    manager.playerItemSelected(2);
                }
                break;
            case Constants.PLAYER_WEAPON_ICE:
                if (Random.Range(1, ia_attack[1] + 1) == ia_attack[1] / 2) {
                    manager.playerItemSelected(2);
                }
                break;
            case Constants.PLAYER_WEAPON_EARTHQUAKE:
                if (Random.Range(1, ia_attack[2] + 1) == ia_attack[2] / 2) {
                    manager.playerItemSelected(2);
                }
                break;
            case Constants.PLAYER_WEAPON_MISSILE:
                if (Random.Range(1, ia_attack[3] + 1) == ia_attack[3] / 2) {
                    manager.playerItemSelected(2);
                }
                break;
            }
        }

        // Rescheduling happens even while disabled, so the loop stops only when the state leaves
        // playing or the mode changes.
        if (Global.state.Equals(Constants.STATE_PLAYING) && Global.gameMode.Equals(Constants.ONE_PLAYER_MODE)) {
            Invoke("Control", 0.1f);
        }
    }

    /// <summary>
    /// Restores the enemy's clumsiness from defaultClumsiness and re-enables scanning.
    /// </summary>
    void EnableIA() {
        clumsiness[Global.enemy - 1] = defaultClumsiness[Global.enemy - 1];
        disabled = false;
    }

    void Jump() {
        // A single jump happens only from the ground and only if the clumsiness roll passes.
        if (controller.grounded && !GetClumsiness()) {
            controller.Jump();
        }
    }

    void DoubleJump() {
        // The first press always happens; the second, 0.05 s later through Jump, needs the player
        // grounded and a passing clumsiness roll.
        controller.Jump();

        if (!GetClumsiness()) {
            Invoke("Jump", 0.05f);
        }
    }

    void DoubleJumpLater() {
        // The first press skips the clumsiness roll, and the second, 0.2 s later, is subject to
        // Jump's checks.
        controller.Jump();
        Invoke("Jump", 0.2f);
    }

    bool GetClumsiness() {
        // Random.Range(0, n) yields 0 to n-1 and only n/2 matches, so the result is true with
        // chance 1 in n; e.g. n 4 matches on 2 with chance 1/4.
        if (Random.Range(0, clumsiness[Global.enemy - 1]) == clumsiness[Global.enemy - 1] / 2) {
            return true;
        }

        return false;
    }
}
