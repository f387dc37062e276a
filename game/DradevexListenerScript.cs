/*
 * A MonoBehaviour whose every method, Start included, has an empty body, so calling any of them
 * changes nothing.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class DradevexListenerScript : MonoBehaviour
{

	void Start ()
	{
	}

	/// <summary>
	/// The type argument is accepted but never read.
	/// </summary>
	void onAdsLoaded(string type)
	{
	}

	void onAdReceiveFailed()
	{
	}

	void onAdScreenClosed()
	{
	}

	void onAdClicked()
	{
	}

	void onAdBannerShowed()
	{
	
	}

	void onAdBannerClicked()
	{
		
	}

	void onAdInterstitialClicked()
	{
	
	}

}
