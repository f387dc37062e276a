/*
 * Draws text labels with Unity's immediate-mode GUI based on Global.state. While playing, it shows
 * each player's coins and next-item price. At game over in two-player mode, it shows the win
 * tally. Label anchors are world points converted to screen coordinates once in Start, so later
 * camera movement does not move the labels.
 */
using UnityEngine;

public class ManagerOnGui : MonoBehaviour {

	public ModeSelection gameState;
	private Vector3 posCoins1;
	private Vector3 posCoins2;
	private Vector3 posNextItemCoins1;
	private Vector3 posNextItemCoins2;
	private Vector3 posScore;
	public Player1Controller player1;
	public Player2Controller player2;
	
	public GUIStyle style;
	public GUIStyle styleWin1;
	public GUIStyle styleWin2;
	
	// Use this for initialization
	void Start () {
		// WorldToScreenPoint measures y from the bottom of the screen, while GUI rects measure
		// from the top. That is why each label uses Screen.height minus y.
		posCoins1 = Camera.main.WorldToScreenPoint(new Vector3(-6, 2.7F, 1));
		posCoins2 = Camera.main.WorldToScreenPoint(new Vector3(6, 2.7F, 1));
		posNextItemCoins1 = Camera.main.WorldToScreenPoint(new Vector3(-4.16F, 3.42F, 1));
		posNextItemCoins2 = Camera.main.WorldToScreenPoint(new Vector3(3.9F, 3.42F, 1));
		posScore = Camera.main.WorldToScreenPoint(new Vector3(0, 3F, 1));
	}
	
	void OnGUI () {
		switch(Global.state) {
			case Constants.STATE_PLAYING: 
				GUI.Label(new Rect(posCoins1.x, Screen.height - posCoins1.y, 50, 50), player1.coins + "  coins", style);
				GUI.Label(new Rect(posCoins2.x, Screen.height - posCoins2.y, 50, 50), player2.coins + "  coins", style);
				// A nextItemCoins of zero is reset to COINS_GOT_STAIN here, so drawing also writes
				// back into player state.
				if(player1.nextItemCoins == 0) {
					player1.nextItemCoins = Constants.COINS_GOT_STAIN;
				}
				if(player2.nextItemCoins == 0) {
					player2.nextItemCoins = Constants.COINS_GOT_STAIN;
				}
				// The price line is drawn only while that player has fewer coins than
				// COINS_GOT_MISSILE.
				if(player1.coins < Constants.COINS_GOT_MISSILE) {
					GUI.Label(new Rect(posNextItemCoins1.x, Screen.height - posNextItemCoins1.y, 50, 50), "=" + player1.nextItemCoins + "  coins", style);
				}
				if(player2.coins < Constants.COINS_GOT_MISSILE) {
					GUI.Label(new Rect(posNextItemCoins2.x, Screen.height - posNextItemCoins2.y, 50, 50), "=" + player2.nextItemCoins + "  coins", style);
				}
				break;
			case Constants.STATE_GAME_OVER:
				if(Global.gameMode.Equals(Constants.TWO_PLAYER_MODE)) {
					// The banner style follows the survivor: player 1 at or below zero health uses
					// styleWin2. If neither is, no score is drawn.
					if(player1.health <= 0) {
						GUI.Label(new Rect(0, Screen.height - posScore.y, Screen.width, 100), Global.player1Wins + " - " + Global.player2Wins, styleWin2);						
					} else if(player2.health <= 0) {
						GUI.Label(new Rect(0, Screen.height - posScore.y, Screen.width, 100), Global.player1Wins + " - " + Global.player2Wins, styleWin1);
					}
				}
				break;
		}
	}

}
