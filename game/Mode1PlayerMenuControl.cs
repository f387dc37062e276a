/*
 * Shows single-player progress on six planet markers in a menu. A delayed call reads the saved
 * level and gives each planet a conquered, lock or empty sprite. It clears every marker instead
 * when the game is playing or not in one-player mode. PutPlanetFlags starts the one-second delay,
 * FlagsIn chooses the sprites, and QuitPlanetFlags blanks all six, so the three methods share only
 * the planet references set in the Inspector.
 */
using UnityEngine;

public class Mode1PlayerMenuControl : MonoBehaviour {
	
	/// <summary>
	/// The six planets are assigned in the Inspector; FlagsIn and QuitPlanetFlags dereference every
	/// one of them, so all six must be set before either method runs.
	/// </summary>
	public GameObject planet1;
	public GameObject planet2;
	public GameObject planet3;
	public GameObject planet4;
	public GameObject planet5;
	public GameObject planet6;
	
	public void PutPlanetFlags(){
		// Invoke looks FlagsIn up by its name string one second later, so renaming that method
		// makes this call do nothing without any compile error.
		Invoke ("FlagsIn", 1.0f);
	}
	
	public void FlagsIn(){
		
		// Flags appear only outside play and only in one-player mode; every other combination goes
		// to QuitPlanetFlags, so markers left from an earlier visit are removed.
		if(Global.state != Constants.STATE_PLAYING && Global.gameMode.Equals(Constants.ONE_PLAYER_MODE)){
			// When the preference has never been saved, GetInt returns 1, which falls through to
			// the default branch: the first planet is open and the rest are locked.
			int currentLevel = PlayerPrefs.GetInt(Constants.PREF_CURRENT_LEVEL,1);
			// Planets below the current level get the conquered sprite, the planet equal to it
			// gets no sprite, and later planets get the lock. For level 3, planets 1 and 2 are
			// conquered, planet 3 is bare and planets 4 to 6 are locked.
			switch (currentLevel) {
			// Default covers level 1 and also every value outside 2 to 8, such as 0 or 9, which
			// all show the level-1 layout.
			default:
				planet1.transform.GetComponentInChildren<SpriteRenderer>().sprite = null;
				planet2.transform.GetComponentInChildren<SpriteRenderer>().sprite = Resources.Load<Sprite> ("Images/lock");
				planet3.transform.GetComponentInChildren<SpriteRenderer>().sprite = Resources.Load<Sprite> ("Images/lock");
				planet4.transform.GetComponentInChildren<SpriteRenderer>().sprite = Resources.Load<Sprite> ("Images/lock");
				planet5.transform.GetComponentInChildren<SpriteRenderer>().sprite = Resources.Load<Sprite> ("Images/lock");
				planet6.transform.GetComponentInChildren<SpriteRenderer>().sprite = Resources.Load<Sprite> ("Images/lock");
				break;
			
			case 2:
				// Cases 2 to 6 read the SpriteRenderer on the planet object itself, while the
				// default, 7 and 8 branches use GetComponentInChildren, which checks the object
				// first and then its children.
				planet1.transform.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite> ("Images/conquered");
				planet2.transform.GetComponent<SpriteRenderer>().sprite = null;
				planet3.transform.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite> ("Images/lock");
				planet4.transform.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite> ("Images/lock");
				planet5.transform.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite> ("Images/lock");
				planet6.transform.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite> ("Images/lock");
				break;
			
			case 3:

				planet1.transform.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite> ("Images/conquered");
				planet2.transform.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite> ("Images/conquered");
				planet3.transform.GetComponent<SpriteRenderer>().sprite = null;
				planet4.transform.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite> ("Images/lock");
				planet5.transform.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite> ("Images/lock");
				planet6.transform.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite> ("Images/lock");
				break;
			case 4:

				planet1.transform.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite> ("Images/conquered");
				planet2.transform.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite> ("Images/conquered");
				planet3.transform.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite> ("Images/conquered");
				planet4.transform.GetComponent<SpriteRenderer>().sprite = null;
				planet5.transform.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite> ("Images/lock");
				planet6.transform.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite> ("Images/lock");
				break;
			case 5:

				planet1.transform.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite> ("Images/conquered");
				planet2.transform.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite> ("Images/conquered");
				planet3.transform.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite> ("Images/conquered");
				planet4.transform.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite> ("Images/conquered");
				planet5.transform.GetComponent<SpriteRenderer>().sprite = null;
				planet6.transform.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite> ("Images/lock");
				break;
			
			case 6:
				
				planet1.transform.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite> ("Images/conquered");
				planet2.transform.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite> ("Images/conquered");
				planet3.transform.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite> ("Images/conquered");
				planet4.transform.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite> ("Images/conquered");
				planet5.transform.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite> ("Images/conquered");
				planet6.transform.GetComponent<SpriteRenderer>().sprite = null;
				break;
			
			case 7:
				
				// Levels 7 and 8 mark all six planets conquered, so no planet is left bare.
				planet1.transform.GetComponentInChildren<SpriteRenderer>().sprite = Resources.Load<Sprite> ("Images/conquered");
				planet2.transform.GetComponentInChildren<SpriteRenderer>().sprite = Resources.Load<Sprite> ("Images/conquered");
				planet3.transform.GetComponentInChildren<SpriteRenderer>().sprite = Resources.Load<Sprite> ("Images/conquered");
				planet4.transform.GetComponentInChildren<SpriteRenderer>().sprite = Resources.Load<Sprite> ("Images/conquered");
				planet5.transform.GetComponentInChildren<SpriteRenderer>().sprite = Resources.Load<Sprite> ("Images/conquered");
				planet6.transform.GetComponentInChildren<SpriteRenderer>().sprite = Resources.Load<Sprite> ("Images/conquered");
				break;
			
			case 8:
				
				planet1.transform.GetComponentInChildren<SpriteRenderer>().sprite = Resources.Load<Sprite> ("Images/conquered");
				planet2.transform.GetComponentInChildren<SpriteRenderer>().sprite = Resources.Load<Sprite> ("Images/conquered");
				planet3.transform.GetComponentInChildren<SpriteRenderer>().sprite = Resources.Load<Sprite> ("Images/conquered");
				planet4.transform.GetComponentInChildren<SpriteRenderer>().sprite = Resources.Load<Sprite> ("Images/conquered");
				planet5.transform.GetComponentInChildren<SpriteRenderer>().sprite = Resources.Load<Sprite> ("Images/conquered");
				planet6.transform.GetComponentInChildren<SpriteRenderer>().sprite = Resources.Load<Sprite> ("Images/conquered");
				break;
			}
			
		
		}else{
			QuitPlanetFlags();
		}

	
	}
	
	public void QuitPlanetFlags(){
		
		// Setting the sprite to null hides each marker but keeps its renderer, so a later FlagsIn
		// call can assign a sprite again.
		planet1.transform.GetComponentInChildren<SpriteRenderer>().sprite = null;
		planet2.transform.GetComponentInChildren<SpriteRenderer>().sprite = null;
		planet3.transform.GetComponentInChildren<SpriteRenderer>().sprite = null;
		planet4.transform.GetComponentInChildren<SpriteRenderer>().sprite = null;
		planet5.transform.GetComponentInChildren<SpriteRenderer>().sprite = null;
		planet6.transform.GetComponentInChildren<SpriteRenderer>().sprite = null;
		
	}
	
}
