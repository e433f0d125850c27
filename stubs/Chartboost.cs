// Stand-in for the Chartboost SDK (ChartboostSDK): no ad network, the viewer is one setting.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ChartboostSDK
{
	public class CBLocation
	{
		public static readonly CBLocation Default = new CBLocation("Default");
		string name;

		CBLocation(string name)
		{
			this.name = name;
		}

		public override string ToString()
		{
			return name;
		}
	}

	public enum CBImpressionError
	{
		NoAdFound
	}

	public static class Chartboost
	{
		// What the viewer does with a rewarded video: watches it to the end unless a test says otherwise.
		public static bool viewerSkips;
		// The reward set for a location on the dashboard.
		public static int dashboardReward = 1;

		static bool created;
		static bool autoCache;
		static HashSet<CBLocation> interstitials = new HashSet<CBLocation>();
		static HashSet<CBLocation> rewardedVideos = new HashSet<CBLocation>();

		public static event Action<CBLocation> didCloseInterstitial;
		public static event Action<CBLocation, int> didCompleteRewardedVideo;
		public static event Action<CBLocation> didDismissRewardedVideo;
		public static event Action<CBLocation> didCloseRewardedVideo;
		public static event Action<CBLocation, CBImpressionError> didFailToLoadRewardedVideo;

		static Chartboost()
		{
			Application.quitting += delegate
			{
				created = viewerSkips = false;
				interstitials.Clear();
				rewardedVideos.Clear();
				didCloseInterstitial = didDismissRewardedVideo = didCloseRewardedVideo = null;
				didCompleteRewardedVideo = null;
				didFailToLoadRewardedVideo = null;
			};
		}

		public static void CreateWithAppId(string appId, string appSignature)
		{
			created = !string.IsNullOrEmpty(appId) && !string.IsNullOrEmpty(appSignature);
		}

		public static void setAutoCacheAds(bool autoCacheAds)
		{
			autoCache = autoCacheAds;
		}

		public static void cacheInterstitial(CBLocation location)
		{
			if (created)
				interstitials.Add(location);
		}

		public static void cacheRewardedVideo(CBLocation location)
		{
			if (created)
				rewardedVideos.Add(location);
		}

		public static bool hasInterstitial(CBLocation location)
		{
			return interstitials.Contains(location);
		}

		public static bool hasRewardedVideo(CBLocation location)
		{
			return rewardedVideos.Contains(location);
		}

		public static void showInterstitial(CBLocation location)
		{
			// Here the interstitial opens and closes within this call; with the real SDK,
			// didCloseInterstitial comes only when the viewer closes the ad.
			if (!Played(interstitials, location, "interstitial"))
				return;
			didCloseInterstitial?.Invoke(location);
		}

		public static void showRewardedVideo(CBLocation location)
		{
			if (!Played(rewardedVideos, location, "rewarded video"))
			{
				didFailToLoadRewardedVideo?.Invoke(location, CBImpressionError.NoAdFound);
				return;
			}
			// Watched to the end, it completes; either way the viewer dismisses it, and it closes.
			if (!viewerSkips)
				didCompleteRewardedVideo?.Invoke(location, dashboardReward);
			// Completion, dismissal and closing all fire inside showRewardedVideo here; the real
			// SDK reports them after the video has played.
			didDismissRewardedVideo?.Invoke(location);
			didCloseRewardedVideo?.Invoke(location);
		}

		static bool Played(HashSet<CBLocation> cached, CBLocation location, string kind)
		{
			if (!cached.Contains(location))
				return false;
			Debug.Log("Chartboost: " + kind + " shown at " + location);
			if (!autoCache)
				cached.Remove(location);
			return true;
		}
	}
}
