using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class DradevexIncentListenerScript : MonoBehaviour
{

	void Start()
	{
	}

	void incentReceive(string zoneId){
		
	
	}

	void failReceivingIncent(string zoneId){
		
	
	}
	
	void rewardsReceived(string data){
		// An unset level reads as 1, as everywhere else, so the first payout saves level 2.
		int lv = PlayerPrefs.GetInt (Constants.PREF_CURRENT_LEVEL, 1);
		PlayerPrefs.SetInt(Constants.PREF_CURRENT_LEVEL, lv + 1);
		// Needs an active object named Menu, or this throws.
		GameObject.Find ("Menu").GetComponent<Mode1PlayerMenuControl> ().FlagsIn ();
	}

	void hasPendingRewards(string result){
		
	
	}

}
