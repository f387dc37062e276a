/*
 * Forwards incentive requests from Unity to an Android Java bridge class. Each public method looks
 * up Unity's current activity, loads the bridge class and posts a static call onto the activity's
 * UI thread. The activity is passed along with the zone id where the method takes one.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Runtime.InteropServices;

public class DradevexIncentSDK : MonoBehaviour
{

	/// <summary>
	/// Screen position codes 0 through 6, ordered top row, center, bottom row.
	/// </summary>
	public	static int TopLeft 		= 0;
	public	static int TopCenter 	= 1;
	public	static int TopRight 	= 2;
	public	static int Centered 	= 3;
	public	static int BottomLeft 	= 4;
	public	static int BottomCenter = 5;
	public	static int BottomRight	= 6;

	/// <summary>
	/// "__Internal" binds these to native code linked into the player itself rather than a separate
	/// library.
	/// </summary>
	[DllImport("__Internal")]
	private static extern void LoadRequest (string zoneId);
	
	[DllImport("__Internal")]
	private static extern void ReclaimRewards();
	
	[DllImport("__Internal")]
	private static extern void HasPendingRewards();


	public static void requestIncentWithId(String zoneID)
	{
		AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaClass gate = new AndroidJavaClass("com.dradevex.adsmobusi.DradevexUnityIncentBridge");
		// The lambda captures gate, currentActivity and zoneID, so the bridge call runs later on
		// the UI thread, possibly after this method returns.
		currentActivity.Call("runOnUiThread", new AndroidJavaRunnable(()
			=> { 
				gate.CallStatic("LoadRequest", currentActivity,zoneID);    
			}));
	}	

	public static void reclaimRewards(String zoneID)
	{
		AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaClass gate = new AndroidJavaClass("com.dradevex.adsmobusi.DradevexUnityIncentBridge");
		currentActivity.Call("runOnUiThread", new AndroidJavaRunnable(()
			=> { 
				gate.CallStatic("ReclaimRewards", currentActivity,zoneID);    
			}));
	}

	/// <summary>
	/// Unlike the other two methods, this one passes only the activity to the bridge.
	/// </summary>
	public static void hasPendingRewards()
	{
		AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaClass gate = new AndroidJavaClass("com.dradevex.adsmobusi.DradevexUnityIncentBridge");
		currentActivity.Call("runOnUiThread", new AndroidJavaRunnable(()
			=> {
				gate.CallStatic("HasPendingRewards",currentActivity);
			}));
	}

}
