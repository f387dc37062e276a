// Stand-in for the Unity engine: the components that the scripts read and set. Nothing is drawn or
// played; each keeps the state that the scripts and the host read back.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Sprite : Object { }
	public class Texture : Object { }
	// A blank clip, as long as the host says.
	public class AudioClip : Object
	{
		public float length = 1;
	}

	public class Material
	{
		public Texture mainTexture;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();

		internal override Component Copy() {
			Renderer copy = (Renderer)base.Copy();
			copy.material = new Material { mainTexture = material.mainTexture };
			return copy;
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
	}

	public class ParticleSystem : Component
	{
		public float startSize;
	}

	public class Canvas : Behaviour
	{
		public int sortingOrder;
	}

	public class RectTransform : Component
	{
		public Rect rect;
	}

	// A clip plays for its length, unless its source loops it.
	public class AudioSource : Behaviour
	{
		bool playing;
		float started;
		public AudioClip clip;
		public float volume = 1;
		public bool loop;
		public bool isPlaying { get { return playing && clip != null && (loop || Time.time < started + clip.length); } }
		public void Play() { playing = true; started = Time.time; }
		public void Stop() { playing = false; }
	}

	// An orthographic camera looking along z.
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;

		public static Camera main {
			get { return Engine.Objects.Where(o => o.tag == "MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
		}

		float pixelsPerUnit { get { return Screen.height / (2 * orthographicSize); } }

		public Vector3 WorldToScreenPoint(Vector3 p) {
			Vector3 c = transform.position;
			return new Vector3((p.x - c.x) * pixelsPerUnit + Screen.width / 2f, (p.y - c.y) * pixelsPerUnit + Screen.height / 2f, p.z - c.z);
		}

		public Ray ScreenPointToRay(Vector3 p) {
			Vector3 c = transform.position;
			return new Ray(new Vector3((p.x - Screen.width / 2f) / pixelsPerUnit + c.x, (p.y - Screen.height / 2f) / pixelsPerUnit + c.y, c.z), Vector3.forward);
		}
	}

	public struct AnimatorStateInfo
	{
		readonly string state;
		internal AnimatorStateInfo(string state) { this.state = state; }
		public bool IsName(string name) { return name == state; }
	}

	// Parameters are kept as set. A layer's state changes only through the transitions that the
	// scene gives: a trigger leads the layer to a named state, for a time or until another trigger.
	// Without transitions a layer stays in its entry state. A state may rest its object at a place.
	public class Animator : Behaviour
	{
		const string Entry = "Entry";
		readonly List<Tuple<string, int, string, float>> transitions = new List<Tuple<string, int, string, float>>();
		readonly Dictionary<string, Vector3> places = new Dictionary<string, Vector3>();
		Dictionary<string, float> floats = new Dictionary<string, float>();
		Dictionary<string, bool> bools = new Dictionary<string, bool>();
		HashSet<string> triggers = new HashSet<string>();
		Dictionary<int, Tuple<string, float>> layers = new Dictionary<int, Tuple<string, float>>();

		// The host's side: seconds of 0 keep the state until another trigger.
		public Animator AddTransition(string trigger, string state, int layer = 0, float seconds = 0) {
			transitions.Add(Tuple.Create(trigger, layer, state, seconds));
			return this;
		}

		public Animator AddPlace(string state, Vector3 localPosition) {
			places[state] = localPosition;
			return this;
		}

		public void SetTrigger(string name) { triggers.Add(name); }
		public void ResetTrigger(string name) { triggers.Remove(name); }
		public void SetFloat(string name, float value) { floats[name] = value; }
		public float GetFloat(string name) { float v; return floats.TryGetValue(name, out v) ? v : 0; }
		public void SetBool(string name, bool value) { bools[name] = value; }

		// An object whose animator has a state named Visible is seen only in that state, as its
		// animation shows and hides it.
		internal bool hides { get { return transitions.Any(t => t.Item3 == "Visible") && !GetCurrentAnimatorStateInfo(0).IsName("Visible"); } }

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) {
			Tuple<string, float> state;
			return new AnimatorStateInfo(layers.TryGetValue(layerIndex, out state) ? state.Item1 : Entry);
		}

		// Runs once a frame, after the scripts' Update, as the engine's animation step does.
		internal void Tick() {
			foreach (var layer in layers.Where(l => l.Value.Item2 > 0 && l.Value.Item2 <= Time.time).ToList()) layers.Remove(layer.Key);
			foreach (var t in transitions.Where(t => triggers.Contains(t.Item1)).ToList()) {
				triggers.Remove(t.Item1);
				layers[t.Item2] = Tuple.Create(t.Item3, t.Item4 > 0 ? Time.time + t.Item4 : 0);
				Vector3 place;
				if (places.TryGetValue(t.Item3, out place)) transform.localPosition = place;
			}
		}

		internal override Component Copy() {
			Animator copy = (Animator)base.Copy();
			copy.floats = new Dictionary<string, float>(floats);
			copy.bools = new Dictionary<string, bool>(bools);
			copy.triggers = new HashSet<string>(triggers);
			copy.layers = new Dictionary<int, Tuple<string, float>>(layers);
			return copy;
		}
	}
}
