using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The game played as the host plays it: the scenes laid out by example/, input through the engine.
static class Play
{
	public static void Scene(string name, string url = null)
	{
		Engine.Reset();
		Scenes.Register();
		if (url != null) Application.absoluteURL = url;
		Engine.Play(name);
		Engine.Step();
	}

	// A one-player battle against the planet behind that portrait, once the runners stand on their planets.
	public static void Battle(string portrait = "Portada-planeta_4")
	{
		Engine.Click("1playermode");
		Engine.Wait(1.1f);
		Engine.Click(portrait);
		Engine.Wait(1.5f);
	}

	public static void VsBattle()
	{
		Engine.Click("vsmode");
		Engine.Wait(0.6f);
		Engine.Click("ButtonPlay");
		Engine.Wait(1.5f);
	}

	public static GameObject Find(string name) { return GameObject.Find(name); }
	public static T Get<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }
	public static Player1Controller One { get { return Get<Player1Controller>("Player1"); } }
	public static Player2Controller Two { get { return Get<Player2Controller>("Player2"); } }
	public static string Art(GameObject o) { Sprite s = o.GetComponent<SpriteRenderer>().sprite; return s == null ? null : s.name; }
	public static string Art(string name) { return Art(Find(name)); }
	public static bool In(string name, string state, int layer = 0) { return Get<Animator>(name).GetCurrentAnimatorStateInfo(layer).IsName(state); }
	public static bool Logged(string text) { return Engine.Log.Any(line => line.Contains(text)); }
	public static int Count(string name) { return Engine.Objects.Count(o => o.name == name); }

	// A prefab that the game sends, put at that place and met there in the next frame.
	public static GameObject Meet(string prefab, float x, float y)
	{
		GameObject o = (GameObject)Object.Instantiate(Resources.Load(prefab), new Vector3(x, y, 0), Quaternion.identity);
		Engine.Step();
		return o;
	}
}
