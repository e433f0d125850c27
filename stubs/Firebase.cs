// Stand-in for Android Native's Firebase analytics (SA.AndroidNative.Firebase): prints the events it would send.
using UnityEngine;

namespace SA.AndroidNative.Firebase
{
	public static class FireBaseAnalytics
	{
		static bool started;
		static bool enabled;

		static FireBaseAnalytics()
		{
			Application.quitting += delegate { started = enabled = false; };
		}

		public static void Init()
		{
			started = true;
		}

		public static void SetEnabled(bool value)
		{
			enabled = value;
		}

		public static void SetMinimumSessionDuration(long milliseconds)
		{
			// No sessions are kept here.
		}

		public static void SetSessionTimeoutDuration(long milliseconds)
		{
		}

		public static void LogEvent(string name)
		{
			if (started && enabled)
				Debug.Log("Firebase: event " + name);
		}
	}
}
