// Stand-in for the Unity engine: the device's Java side and the game services. Nothing on a device
// is reached: each call goes to the host's log, and nothing is answered that a device would compute.
using System;
using System.Linq;

namespace UnityEngine
{
	public delegate void AndroidJavaRunnable();

	public class AndroidJavaObject
	{
		readonly string className;

		public AndroidJavaObject(string className, params object[] args) : this(className) {
			Log("new " + className, args);
		}

		internal AndroidJavaObject(string className) { this.className = className; }

		static void Log(string call, object[] args) {
			Debug.Log("Android: " + call + "(" + string.Join(", ", args.Select(a => a is string ? "\"" + a + "\"" : a)) + ")");
		}

		public void Call(string methodName, params object[] args) {
			Log(className + "." + methodName, args);
			// The activity runs what is handed to its UI thread at once.
			if (methodName == "runOnUiThread") ((AndroidJavaRunnable)args[0])();
		}

		public void CallStatic(string methodName, params object[] args) { Log(className + "." + methodName, args); }

		// The static fields that the scripts read are the activity's: currentActivity.
		public T GetStatic<T>(string fieldName) { return (T)(object)new AndroidJavaObject(fieldName); }

		public override string ToString() { return className; }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}

	public class LocalUser
	{
		public void Authenticate(Action<bool> callback) {
			Debug.Log("Social: Authenticate");
			callback(true);
		}
	}

	public static class Social
	{
		public static LocalUser localUser { get; } = new LocalUser();

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback) {
			Debug.Log("Social: ReportProgress(" + achievementID + ", " + progress + ")");
			callback(true);
		}
	}
}
