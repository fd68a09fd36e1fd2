// Stand-in for the phone: Unity's bridge to Android (AndroidJavaClass, AndroidJavaObject). The
// activity does nothing on the device; it records each call ("Vibrate 50") for a caller to see.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		public readonly List<string> calls = new List<string> ();

		public void Call (string methodName, params object[] args)
		{
			calls.Add (methodName + " " + string.Join (" ", args));
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass (string className)
		{
		}

		// The only static asked for is the player's "currentActivity": a new app's activity.
		public T GetStatic<T> (string fieldName) where T : AndroidJavaObject, new()
		{
			return new T ();
		}
	}
}
