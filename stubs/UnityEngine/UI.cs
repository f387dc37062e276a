// Stand-in for the Unity engine: the UI components that the scripts set, and the scene-management
// namespace that their using directives name.
using System;

namespace UnityEngine.UI
{
	public class Slider : Behaviour
	{
		float current;
		public float minValue, maxValue = 1;
		public RectTransform fillRect;
		public float value { get { return current; } set { current = Math.Clamp(value, minValue, maxValue); } }
	}

	public class Image : Behaviour { }

	public class Text : Behaviour { }
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager { }
}
