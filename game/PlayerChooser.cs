/*
 * Lets each player cycle a character number from 1 to 6 with two selector arrows while at home.
 * The numbers go to Global.playerOneSelection and playerTwoSelection, which ModeSelection checks
 * before a match, and to animator floats that drive the displayed character and planet. After each
 * change both lock icons are refreshed against the saved level. The pressed arrow is scaled back
 * up 0.3 s later.
 */
using UnityEngine;
using System;

public class PlayerChooser : MonoBehaviour
{
	// A simple script that control all the Player Chooser Mechanics

	public Transform PChooser2, PlanetSprites;
	public Transform s1D, s1I, s2D, s2I;
	/// <summary>
	/// Local copies of the selections, kept equal to the Global values; Start sets both to 1 to
	/// match.
	/// </summary>
	private int NP1 = 1;
	private int NP2 = 1;
	private Animator animP1, animP2, animPlanets;
	private SpriteRenderer render1, render2;
	public SpriteRenderer lockStateRender1, lockStateRender2;

	void Start ()
	{
		animP1 = transform.GetComponent<Animator> ();
		animP2 = PChooser2.GetComponent<Animator> ();
		animPlanets = PlanetSprites.GetComponent<Animator>();

		Global.playerOneSelection = 1;
		Global.playerTwoSelection = 1;
	}
	

	void Update ()
	{
		if (Global.state.Equals (Constants.STATE_HOME) && Input.GetMouseButtonDown (0)) {
			RaycastHit hit = new RaycastHit ();
			bool isCollider = Physics.Raycast (Camera.main.ScreenPointToRay (Input.mousePosition), out hit);
			if (isCollider) {
				switch (hit.transform.gameObject.name) {
				case "1Pselector1":
					// Invoke runs later, so scheduling it before the shrink on the next line still
					// restores the scale afterwards.
					Invoke ("NormalState", 0.3f);
					hit.transform.localScale = new Vector3 (0.7f, 0.7f, 1f);
					NP1 = GetNumber (1, NP1);
						animP1.SetFloat ("NumPlayer", NP1);
						animPlanets.SetFloat ("NumPlayer1",NP1);
					Global.playerOneSelection = NP1;
					// Refreshes both lock icons, not only this player's, because each call reads
					// both Global selections.
					CheckLockState();
					break;
				case "1Pselector2":
					hit.transform.localScale = new Vector3 (0.7f, 0.7f, 1f);
					Invoke ("NormalState", 0.3f);
					NP1 = GetNumber (-1, NP1);
						animP1.SetFloat ("NumPlayer", NP1);
						animPlanets.SetFloat ("NumPlayer1",NP1);
					Global.playerOneSelection = NP1;
					CheckLockState();
					break;
				case "2Pselector1":
					hit.transform.localScale = new Vector3 (0.7f, 0.7f, 1f);
					Invoke ("NormalState", 0.3f);
					NP2 = GetNumber (1, NP2);
						animP2.SetFloat ("NumPlayer2", NP2);
						animPlanets.SetFloat ("NumPlayer2",NP2);
					Global.playerTwoSelection = NP2;
					CheckLockState();
					break;
				case "2Pselector2":
					hit.transform.localScale = new Vector3 (0.7f, 0.7f, 1f);
					Invoke ("NormalState", 0.3f);
					NP2 = GetNumber (-1, NP2);
						animP2.SetFloat ("NumPlayer2", NP2);
						animPlanets.SetFloat ("NumPlayer2",NP2);
					Global.playerTwoSelection = NP2;
					CheckLockState();
					break;
				default:
					break;
				}
			}
		}
	}

	private void CheckLockState(){
		// A lock sprite shows when a selection is above the saved level (default 1), and null
		// removes the icon. For example, level 3 locks selections 4 to 6.
		if (PlayerPrefs.GetInt(Constants.PREF_CURRENT_LEVEL, 1) < Global.playerTwoSelection) {
			lockStateRender2.sprite = Resources.Load<Sprite> ("Images/lock");
		} else {
			lockStateRender2.sprite = null;
		}
		
		if (PlayerPrefs.GetInt(Constants.PREF_CURRENT_LEVEL, 1) < Global.playerOneSelection) {
			lockStateRender1.sprite = Resources.Load<Sprite> ("Images/lock");
		} else {
			lockStateRender1.sprite = null;
		}
	}

	private void NormalState ()
	{
		// Resets all four arrows at once, whichever one was pressed.
		s1D.localScale = new Vector3 (1f, 1f, 1f);
		s1I.localScale = new Vector3 (1f, 1f, 1f);
		s2D.localScale = new Vector3 (1f, 1f, 1f);
		s2I.localScale = new Vector3 (1f, 1f, 1f);
	}

	/// <summary>
	/// Steps actual by next and wraps within 1 to 6: 6 + 1 gives 1, 1 - 1 gives 6 and 3 + 1 gives
	/// 4.
	/// </summary>
	private int GetNumber (int next, int actual)
	{
		if (actual + next > 6) {
			return 1;
		} else if (actual + next < 1) {
			return 6;
		}
		return actual + next;
	}
}
