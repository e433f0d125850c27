// Stand-in for AdMob through the Ultimate Mobile plugin (GoogleMobileAdSettings, UM_AdManager): no ad network.
// The stand-in device is an Android phone, so the Android unit ids are the ones used.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GoogleMobileAdSettings
{
	public static GoogleMobileAdSettings Instance = new GoogleMobileAdSettings();

	public string Android_BannersUnitId = string.Empty;
	public string Android_InterstisialsUnitId = string.Empty;
	public string IOS_BannersUnitId = string.Empty;
	public string IOS_InterstisialsUnitId = string.Empty;
	public string WP8_BannersUnitId = string.Empty;
	public string WP8_InterstisialsUnitId = string.Empty;
}

public enum GADBannerSize
{
	BANNER,
	SMART_BANNER
}

public static class UM_AdManager
{
	static bool interstitialLoaded;
	static Dictionary<int, bool> bannersOnScreen = new Dictionary<int, bool>();

	public static event Action OnInterstitialLoaded;
	public static event Action OnInterstitialClosed;

	static UM_AdManager()
	{
		Application.quitting += delegate
		{
			ResetActions();
			interstitialLoaded = false;
			bannersOnScreen.Clear();
		};
	}

	public static void ResetActions()
	{
		OnInterstitialLoaded = null;
		OnInterstitialClosed = null;
	}

	public static void Init()
	{
	}

	public static void StartInterstitialAd()
	{
	}

	public static void LoadInterstitialAd()
	{
		if (string.IsNullOrEmpty(GoogleMobileAdSettings.Instance.Android_InterstisialsUnitId))
			return;
		// Here the load finishes within this call and OnInterstitialLoaded fires before it
		// returns; a real AdMob load completes or fails later over the network.
		interstitialLoaded = true;
		OnInterstitialLoaded?.Invoke();
	}

	public static void ShowInterstitialAd()
	{
		if (!interstitialLoaded)
			return;
		interstitialLoaded = false;
		Debug.Log("AdMob: interstitial shown");
		OnInterstitialClosed?.Invoke();
	}

	public static int CreateAdBanner(TextAnchor anchor, GADBannerSize size)
	{
		int id = bannersOnScreen.Count + 1;
		bannersOnScreen[id] = false;
		return id;
	}

	public static void ShowBanner(int id)
	{
		bannersOnScreen[id] = true;
		Debug.Log("AdMob: banner " + id + " shown");
	}

	public static void HideBanner(int id)
	{
		bannersOnScreen[id] = false;
		Debug.Log("AdMob: banner " + id + " hidden");
	}

	public static bool IsBannerOnScreen(int id)
	{
		return bannersOnScreen.TryGetValue(id, out bool onScreen) && onScreen;
	}
}
