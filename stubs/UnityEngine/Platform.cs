// Stand-in for the Unity engine's player services: Input (what the host sets for a frame), Time,
// PlayerPrefs (in memory), Screen, Application (a phone build, not the editor) and Debug.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}

	public struct Touch
	{
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	// The touches hold for one frame; the host sets them before it steps.
	public static class Input
	{
		public static Touch[] touches { get; set; } = new Touch[0];
		public static Vector3 acceleration { get; set; }
		public static bool multiTouchEnabled { get; set; } = true;
	}

	public static class Time
	{
		public static float deltaTime => Host.deltaTime;
		public static float time => (float)Host.now;
	}

	// A key missing, or saved as another type, reads as the default.
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object> ();

		static T Get<T> (string key, T defaultValue)
		{
			return prefs.TryGetValue (key, out var value) && value is T t ? t : defaultValue;
		}

		public static int GetInt (string key, int defaultValue = 0) => Get (key, defaultValue);
		public static float GetFloat (string key, float defaultValue = 0) => Get (key, defaultValue);
		public static string GetString (string key, string defaultValue = "") => Get (key, defaultValue);
		public static void SetInt (string key, int value) => prefs [key] = value;
		public static void SetFloat (string key, float value) => prefs [key] = value;
		public static void SetString (string key, string value) => prefs [key] = value;
		public static bool HasKey (string key) => prefs.ContainsKey (key);
		public static void DeleteAll () => prefs.Clear ();
	}

	public enum ScreenOrientation
	{
		Portrait = 1,
		PortraitUpsideDown = 2,
		LandscapeLeft = 3,
		LandscapeRight = 4,
		AutoRotation = 5
	}

	public static class Screen
	{
		public static bool autorotateToLandscapeRight { get; set; } = true;
		public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Portrait;
	}

	public static class Application
	{
		public static bool isEditor => false;
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			System.Console.WriteLine (message);
		}
	}
}
