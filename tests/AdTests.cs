/*
 * Checks IntegrationManager's ad calls against the stub networks by what they print, what the
 * rewarded and purchase handlers report, and what the canvas shows. Each test starts a session
 * through the inherited Start, optionally with a lambda that sets the manager's values, then calls
 * show methods or placements. Viewer behaviour comes from the stubs' static settings
 * Advertisement.viewerResult and Chartboost.viewerSkips. The saved PlayerPrefs keys
 * FirstSessionCompleted and RemoveAds decide whether ads appear at all.
 */
using System.Linq;
using ChartboostSDK;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class AdTests : Session
{
	/// <summary>
	/// Each row pairs a placement method with the networks it tries, first choice first;
	/// EachPlacementTriesTheNetworksInItsOrder takes the networks away from the front one at a
	/// time.
	/// </summary>
	public static TheoryData<string, string> Placements = new TheoryData<string, string>
	{
		{ "OnLoadingScreen", "AdMob,Unity Ads,Chartboost" },
		{ "OnGamePause", "Unity Ads,Chartboost,AdMob" },
		{ "OnGameFailed", "Chartboost,Unity Ads,AdMob" },
		{ "OnGameCompleted", "Unity Ads,Chartboost,AdMob" },
		{ "OnExitScreen", "Chartboost,Unity Ads" },
		{ "OnReplayButton", "AdMob,Unity Ads,Chartboost" },
		{ "OnHomeButton", "AdMob,Unity Ads,Chartboost" },
		{ "OnSettingScreen", "Chartboost,Unity Ads" },
		{ "OnMoreGames", "Chartboost,Unity Ads" }
	};

	void Show(string placement)
	{
		// Placements are public methods without parameters, called by name so that the table
		// drives them.
		typeof(IntegrationManager).GetMethod(placement).Invoke(manager, null);
	}

	[Fact]
	public void TheBannerShowsAndHides()
	{
		Start();

		manager.ShowBanner();
		manager.HideBanner();
		manager.ShowBanner();
		manager.HideBannerForcefully();
		manager.HideBannerForcefully();

		// The second forced hide adds no line, so only four lines are expected, all for banner 1.
		Assert.Equal("AdMob: banner 1 shown\nAdMob: banner 1 hidden\nAdMob: banner 1 shown\nAdMob: banner 1 hidden\n", Printed());
	}

	[Fact]
	public void AClosedInterstitialLoadsTheNext()
	{
		Start();

		manager.ShowAdmobInterstetials();
		manager.ShowAdmobInterstetials();

		// The stub shows an interstitial only once one has loaded, so the second line needs a new
		// load after the first close.
		Assert.Equal("AdMob: interstitial shown\nAdMob: interstitial shown\n", Printed());
	}

	[Fact]
	public void UnityAdsShowsASkippableVideoOnceStarted()
	{
		Start();

		manager.ShowUnity_SkipableVideo();

		Assert.True(manager.hasUnityAds_RewardedVideo());
		Assert.Equal("Unity Ads: video shown\n", Printed());
	}

	[Fact]
	public void AnEmptyUnityAdsGameIdLogsAnErrorAndStartsNothing()
	{
		// The output Start returns carries the Unity Ads error, and the rewarded-video check then
		// stays false.
		Assert.Contains("Error: Failed to initialize Unity Ads. Game ID is null or empty.", Start(m => m.UnityAdsIDs = ""));
		Assert.False(manager.hasUnityAds_RewardedVideo());
	}

	[Theory]
	[InlineData(ShowResult.Finished, "Completed", "Bonus Reward | You have completed the video, collect your reward")]
	[InlineData(ShowResult.Skipped, "Skipped", "Video Skipped | You have skipped the video, try again (Unity) ")]
	[InlineData(ShowResult.Failed, "Failed", "Video Failed | Check you internet connection (Unity)")]
	public void AUnityRewardedVideoReportsWhatTheViewerDid(ShowResult viewer, string result, string dialog)
	{
		Start();
		// This is set after Start, because the quitting handler resets viewerResult to Finished.
		Advertisement.viewerResult = viewer;

		manager.ShowRewardedVideo(RewardType.Lives, 3);
		manager.ShowUnityAds_RewardedVideo(RewardType.Coins, 50);
		manager.ShowUnityAds_RewardedVideo();

		string reported = "Rewarded video: " + result;
		// The last call takes no arguments yet reports Coins 50, the reward given by the call
		// before it.
		Assert.Equal(new[] { reported + " Lives 3", reported + " Coins 50", reported + " Coins 50" }, Reported());
		Assert.Contains("MyPopup: " + dialog, Canvas());
	}

	[Fact]
	public void PlacementsShowNoAdInThePlayersFirstSession()
	{
		Start();
		manager.OnGamePause();
		Assert.Equal("", Printed());

		// A second Start is a new session, and now OnGamePause shows Unity Ads, first in its
		// order.
		Start();
		manager.OnGamePause();
		Assert.Equal("Unity Ads: video shown\n", Printed());
	}

	[Theory]
	[MemberData(nameof(Placements))]
	public void EachPlacementTriesTheNetworksInItsOrder(string placement, string order)
	{
		// Marking the first session as done lets the placements show ads.
		PlayerPrefs.SetString("FirstSessionCompleted", "true");
		string[] networks = order.Split(',');
		// For OnExitScreen, "Chartboost,Unity Ads", pass 0 sets up both networks and expects
		// Chartboost; pass 1 sets up only Unity Ads and expects "Unity Ads:".
		for (int i = 0; i < networks.Length; i++)
		{
			string[] available = networks.Skip(i).ToArray();
			Start(m =>
			{
				// An empty id leaves a network with nothing to show: Chartboost caches nothing
				// without an app id, and an empty Unity Ads game id fails to initialize.
				m._googleMobileAdsAndroid.AdmobInterstetialID = available.Contains("AdMob") ? "admob-unit" : "";
				m.UnityAdsIDs = available.Contains("Unity Ads") ? "1234567" : "";
				m.AppID = available.Contains("Chartboost") ? "app-id" : "";
			});

			Show(placement);

			// Only the first printed line counts, and its prefix names the stub network that
			// showed.
			Assert.StartsWith(networks[i] + ":", Printed());
		}
	}

	[Fact]
	public void NoAdsAndNoRemoveAdsPopUpOnceAdsAreRemoved()
	{
		PlayerPrefs.SetString("RemoveAds", "true");
		PlayerPrefs.SetString("FirstSessionCompleted", "true");
		Start();

		manager.ShowBanner();
		manager.ShowAdmobInterstetials();
		manager.ShowChartBoost_Interstitial();
		manager.ShowUnity_SkipableVideo();
		foreach (object[] row in Placements)
			Show((string)row[0]);
		manager.ShowRemoveAdsPopUp();

		// Of all these calls, only the remove-ads pop-up request prints, and it prints this
		// message.
		Assert.Equal("Remove Ads has been purchased, No need to show this pop up any more\n", Printed());
		Assert.DoesNotContain("Want to remove ads?", Canvas());
	}

	[Fact]
	public void ChartboostShowsInterstitialsAndRewardedVideos()
	{
		Start();

		manager.ShowChartBoost_Interstitial();
		// The second show prints too, which needs the location cached again or auto-caching on,
		// since Played otherwise drops it after the first show.
		manager.ShowChartBoost_Interstitial();
		manager.ShowChartBoost_RewardedVideo();

		string printed = Printed();
		Assert.StartsWith("Chartboost: interstitial shown at Default\nChartboost: interstitial shown at Default\nChartboost: rewarded video shown at Default\n", printed);
		// The call without arguments reports Coins 0.
		Assert.Contains("Rewarded video: Completed Coins 0\n", printed);
	}

	[Theory]
	[InlineData("example-app-id", false, "Completed")]
	[InlineData("example-app-id", true, "Skipped")]
	[InlineData("", false, "Failed")]
	public void AChartboostRewardedVideoReportsWhatTheViewerDid(string appId, bool skips, string result)
	{
		Start(m => m.AppID = appId);
		// This first video plays before viewerSkips is set; only the second call, for Lives 2, is
		// expected in the report. With an empty app id nothing is cached, so the video fails to
		// load and reports Failed.
		manager.ShowChartBoost_RewardedVideo(RewardType.Coins, 1);
		Chartboost.viewerSkips = skips;
		Printed();

		manager.ShowChartBoost_RewardedVideo(RewardType.Lives, 2);

		Assert.Equal(new[] { "Rewarded video: " + result + " Lives 2" }, Reported());
	}
}
