// Stand-in for Unity Ads (UnityEngine.Advertisements): no ad network, the viewer is one setting.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult
	{
		Failed,
		Skipped,
		Finished
	}

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		// What the viewer does with a video: watches it to the end unless a test says otherwise.
		public static ShowResult viewerResult = ShowResult.Finished;

		static Advertisement()
		{
			Application.quitting += delegate
			{
				isInitialized = false;
				viewerResult = ShowResult.Finished;
			};
		}

		public static bool isSupported
		{
			get { return true; }
		}

		public static bool isInitialized { get; private set; }

		public static void Initialize(string gameId)
		{
			Initialize(gameId, false);
		}

		public static void Initialize(string gameId, bool testMode)
		{
			isInitialized = true;
		}

		public static bool IsReady()
		{
			return isInitialized;
		}

		public static bool IsReady(string placementId)
		{
			return isInitialized;
		}

		public static void Show()
		{
			Debug.Log("Unity Ads: video shown");
		}

		public static void Show(string placementId, ShowOptions options)
		{
			Debug.Log("Unity Ads: " + placementId + " shown, " + viewerResult);
			options.resultCallback(viewerResult);
		}
	}
}
