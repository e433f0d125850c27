/*
 * Checks what one start of play sets up: the RemoveAds preference, each ad and billing service,
 * the single manager instance, and the canvas handling across scene loads.
 */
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
		Assert.True(manager.isConnectedInapp());
		Assert.Equal("ca-app-pub-0000000000000000/2222222222", GoogleMobileAdSettings.Instance.Android_InterstisialsUnitId);
	}

	[Fact]
	public void ASecondManagerIsDestroyedWhileTheFirstStays()
	{
		Start();

		IntegrationManager second = new GameObject("IntegrationManager").AddComponent<IntegrationManager>();

		// Unity's overloaded == reports a destroyed object as null, so this passes once the second
		// component has been destroyed.
		Assert.True(second == null);
		Assert.Same(manager, IntegrationManager.Instance);
	}

	[Fact]
	public void LoadSceneShowsLoadingAndTakesTheNewScenesCanvas()
	{
		Start();
		GameObject canvas = manager.GetCanvas();
		// Clearing the canvas first shows that loading a scene sets it back to the same object.
		manager.SetCanvas(null);

		manager.LoadScene("Menu");
		manager.LoadScene(2);

		Assert.Equal("Loaded scene Menu\nLoaded scene #2\n", Printed());
		Assert.Same(canvas, manager.GetCanvas());
		Assert.EndsWith("  Loading(Clone)\n  Loading(Clone)\n", Canvas());
	}
}
