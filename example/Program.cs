// Plays the game's scenes on the stand-in engine as Unity's player would: it lays a scene out, runs
// the frames and feeds them the input typed on standard input, a command a line.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

static class Program
{
	const string Commands = "click NAME, touch NAME, key K, wait SECONDS, focus, pause, send OBJECT METHOD [ARG], look, quit";

	static void Main(string[] args)
	{
		Engine.Output = Console.WriteLine;
		Scenes.Register();
		// Scene 0 by default; a scene's name plays that scene first, as the editor plays an open scene.
		string first = args.Length > 0 ? args[0] : "SiteLock";
		if (!Engine.Play(first)) {
			Console.WriteLine("no scene named " + first);
			return;
		}
		Engine.Step();
		Look();
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null) {
			string[] words = line.Trim().Split(' ', 4, StringSplitOptions.RemoveEmptyEntries);
			string rest = words.Length > 1 ? line.Trim().Substring(words[0].Length).Trim() : "";
			float seconds;
			switch (words.Length == 0 ? "" : words[0]) {
			case "":
				break;
			case "click":
				if (!Engine.Click(rest)) Console.WriteLine("nothing named " + rest + " on the screen");
				break;
			case "touch":
				if (!Engine.Touch(rest)) Console.WriteLine("nothing named " + rest + " on the screen");
				break;
			case "key":
				Engine.Key(rest);
				break;
			case "wait":
				if (float.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) Engine.Wait(seconds);
				else Console.WriteLine("wait takes seconds: " + line);
				break;
			case "focus":
				Engine.Broadcast("OnApplicationFocus", true);
				break;
			case "pause":
				Engine.Broadcast("OnApplicationPause", true);
				break;
			case "send":
				GameObject target = words.Length > 2 ? GameObject.Find(words[1]) : null;
				if (target == null) Console.WriteLine("send takes an object on the screen and a method: " + line);
				else target.SendMessage(words[2], words.Length > 3 ? words[3] : null);
				break;
			case "look":
				Look();
				break;
			case "quit":
				return;
			default:
				Console.WriteLine("unknown command: " + line + " (commands: " + Commands + ")");
				break;
			}
		}
	}

	// The screen as text: the labels drawn, each object in sight with its art and place, the UI
	// images and texts shown, the sliders, and the sounds that play.
	static void Look()
	{
		foreach (string label in Engine.Labels) Console.WriteLine("text: " + label);
		foreach (GameObject o in Engine.Objects.Where(Engine.Seen)) {
			Renderer renderer = o.GetComponent<Renderer>();
			SpriteRenderer sprite = renderer as SpriteRenderer;
			UnityEngine.Object art = sprite != null && sprite.sprite != null ? sprite.sprite : renderer == null ? null : renderer.material.mainTexture;
			if (art != null && renderer.enabled) Console.WriteLine(o.name + ": " + art.name + " at " + o.transform.position);
			Behaviour ui = o.GetComponent<Image>() as Behaviour ?? o.GetComponent<Text>();
			if (ui != null && ui.enabled) Console.WriteLine(o.name + ": " + ui.GetType().Name.ToLowerInvariant() + " at " + o.transform.position);
			Slider slider = o.GetComponent<Slider>();
			if (slider != null) Console.WriteLine(o.name + ": " + slider.value + " of " + slider.maxValue);
			foreach (AudioSource source in o.GetComponents<AudioSource>().Where(s => s.isPlaying)) Console.WriteLine("playing " + source.clip.name);
		}
	}
}
