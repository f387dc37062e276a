using UnityEngine;

/// <summary>
/// Sign-in to the game services and the achievements, through Unity's Social API.
/// </summary>
public class GameServicesScript : MonoBehaviour
{
	public void login ()
	{
		Social.localUser.Authenticate ((bool success) => {
			Debug.Log ("Game services login: " + success);
		});
	}

	// An achievement is unlocked by reporting it at 100 percent.
	public void unlockAchieve (string id)
	{
		Social.ReportProgress (id, 100.0, (bool success) => {
			Debug.Log ("Achievement " + id + " reported: " + success);
		});
	}
}
