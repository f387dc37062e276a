using UnityEngine;

public class Splash : MonoBehaviour 
{
	/// <summary>
	/// The Flurry login runs in Awake, before the 3 s wait that ends in loading Game.
	/// </summary>
	void Awake()
	{
		FlurryManager.LoginFlurry();
	}

	// Use this for initialization
	void Start () 
	{		
		Invoke ("LoadScene",3f);
	}

	// Load principal scene
	void LoadScene()
	{
		Application.LoadLevel("Game");
	}
}
