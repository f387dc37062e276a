using UnityEngine;

/// <summary>
/// Analytics through the Android agent: a login at start and one event for each screen shown.
/// </summary>
public class FlurryManager
{
	public static void LoginFlurry ()
	{
		AndroidJavaClass unityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject> ("currentActivity");
		AndroidJavaClass agent = new AndroidJavaClass ("com.flurry.android.FlurryAgent");
		agent.CallStatic ("init", activity, "YOUR_FLURRY_API_KEY");
	}

	public static void sendFlurryevent (string eventName)
	{
		AndroidJavaClass agent = new AndroidJavaClass ("com.flurry.android.FlurryAgent");
		agent.CallStatic ("logEvent", eventName);
	}
}
