/*
 * Holds plain static fields with no logic, and none is set here, so strings start as null and ints
 * as zero.
 */
using UnityEngine;

public class Global : MonoBehaviour {
	public static string soundState;
	public static string musicState;
	public static int enemy;
	public static string gameMode;
	
	public static int playerOneSelection;
	public static int playerTwoSelection;
	
	public static string state;
	
	public static int player1Wins;
	public static int player2Wins;
}
