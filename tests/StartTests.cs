using ChartboostSDK;
using UnityEngine;
using Xunit;

public class StartTests : Session
{
	[Fact]
	public void StartSetsRemoveAdsAndStartsEachService()
	{
		Start();

		Assert.Equal("false", PlayerPrefs.GetString("RemoveAds"));
		Assert.True(manager.hasUnityAds_RewardedVideo());
		Assert.True(Chartboost.hasInterstitial(CBLocation.Default));
		Assert.Equal("ca-app-pub-0000000000000000/2222222222", GoogleMobileAdSettings.Instance.Android_InterstisialsUnitId);
		manager.UpdateAnalytics("Menu");
		Assert.Contains("Firebase: event Menu", Printed());
	}
}
