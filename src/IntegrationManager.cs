/*
 * Connects the game to ad networks (AdMob through UM_AdManager, Unity Ads and Chartboost), to
 * Firebase and Unity analytics, to in-app billing through UM_InAppPurchaseManager, and to social
 * sharing, and shows dialog popups. Start initializes each service whose inspector toggle is set.
 * Game code then calls the screen-event methods such as OnGamePause, which check the "RemoveAds"
 * and "FirstSessionCompleted" PlayerPrefs strings and try the ad networks in an order set per
 * method. Rewarded-video outcomes from Unity Ads and Chartboost all arrive on
 * OnRewardedVideoCallBack, along with the reward type and value stored in fields when the video
 * was requested. Dialogs are built from the DialogBox prefab and parented to CanvasObj, which is
 * reassigned after each scene load.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using System.Collections.Generic;
using ChartboostSDK;


public class IntegrationManager : MonoBehaviour
{

	/// <summary>
	/// Gates the status popups for rewarded videos, billing connection and purchases;
	/// ShowRateUsPopUp, ShowRemoveAdsPopUp and ShowPopUp create their dialogs whether or not it is
	/// set.
	/// </summary>
	public bool ShowDialog;
	public bool ShowLoading;
	public bool ShowFounder;
	/// <summary>
	/// Parent for every instantiated dialog and loading prefab; it can be set in the inspector,
	/// through SetCanvas, or by OnLevelWasLoaded.
	/// </summary>
	public GameObject CanvasObj;

	/// <summary>
	/// Last rewarded-video outcome; it is written just before each OnRewardedVideoCallBack
	/// invocation, so it only reflects the most recent video.
	/// </summary>
	RewardVideoResults rewardVideoResults;
	/// <summary>
	/// Remembered from the rewarded-video request, together with _value, so the later asynchronous
	/// result can report what was asked for; the parameterless show overloads reuse whatever an
	/// earlier call stored.
	/// </summary>
	RewardType rewardType;

#region "Variables"
	protected static IntegrationManager _instance = null;

	/// <summary>
	/// Finds the first IntegrationManager in the loaded scenes on first access and caches it; it
	/// yields null while no instance exists.
	/// </summary>
	public static IntegrationManager Instance {
		get {
			if (_instance == null)
				_instance = FindObjectOfType(typeof(IntegrationManager)) as IntegrationManager;
			return _instance;
		}
	}
	[HideInInspector] public bool hasServices = false;
	public bool debugMode;
	public bool hasUnityAds;
	public bool hasGoogleMobileAds;
	public bool hasChartboostAds;
	bool hasLocalNotification = false;
	public bool hasAnalytics;
	public bool hasInappPurchases;

	/// <summary>
	/// Static, so it is shared by all instances: the first instance to wake marks it and survives
	/// scene loads, and any instance that wakes after that destroys its own GameObject.
	/// </summary>
	static bool ObjCreated = false;

// Admob 
	bool isInterstitialsAvailable = false;

#endregion


#region "GameObjects for Dialogs"

	public void SetCanvas(GameObject _parent)
	{
		CanvasObj = _parent;
	}

	public GameObject GetCanvas()
	{
		return CanvasObj;
	}

	public GameObject DialogBox;
	public GameObject Loading;

	/// <summary>
	/// Instantiates the Loading prefab, hands the scene name to its Loading_ component, then
	/// parents it under the canvas with worldPositionStays false so it takes the canvas's local
	/// layout; the prefab must carry a Loading_ component.
	/// </summary>
	public void LoadScene(string sceneName)
	{
		GameObject pb = Instantiate(Loading) as GameObject;
		pb.GetComponent<Loading_>().LoadScene(sceneName);
		pb.transform.SetParent(GetCanvas().transform, false);

	}

	/// <summary>
	/// Same steps as the name-based overload, addressing the scene by build index.
	/// </summary>
	public void LoadScene(int sceneIndex)
	{
		GameObject pb = Instantiate(Loading) as GameObject;
		pb.GetComponent<Loading_>().LoadScene(sceneIndex);
		pb.transform.SetParent(GetCanvas().transform, false);
	}

	#endregion

#region "AdMob Settings"

	/// <summary>
	/// Serializable so Unity shows it in the inspector; StartAdmob copies these two IDs into the
	/// Android, iOS or Windows settings slots, whichever _Platform selects.
	/// </summary>
	[System.Serializable]
	public class GoogleMobileAdsAndroid
	{
		[Tooltip("Please enter the Banner ads ID ~AldeVia")]
		public string AdmobBannerID = string.Empty;
		[Space(10)]
		[Tooltip("Please enter the Admob interstitial ads ID ~AldeVia")]
		public string AdmobInterstetialID = string.Empty;
	}

	public enum Platform
	{
		Android,
		iOS,
		Windows
	};

	[Header("	***Google Ads Settings***")]
	public GoogleMobileAdsAndroid _googleMobileAdsAndroid;
	/// <summary>
	/// Selects which GoogleMobileAdSettings slots StartAdmob fills; a value outside the three
	/// branches leaves the settings untouched.
	/// </summary>
	public Platform _Platform;

	#endregion

#region "UnityAds Variables"
	[Header("	***Unity Ads Settings***")]
	[Space(10)]
	public bool UnityTestAds;
	[Tooltip("Please enter the Unity ID according to your plateform ~AldeVia")]
	public string UnityAdsIDs = string.Empty;

	int _value;
	/// <summary>
	/// Placement used for both the readiness check and the show call of rewarded videos, so the two
	/// always refer to the same placement.
	/// </summary>
	string UnityAds_zoneID = "rewardedVideo";

	bool ageGate = false;

	/// <summary>
	/// Newest-first record of Chartboost callback messages, kept at no more than 20 entries by
	/// AddLog.
	/// </summary>
	List<string> delegateHistory = new List<string>();

	#endregion

#region "Sharing Variables"
	[Header("	***Social Sharing Settings***")]
	[Space(10)]
	public bool CanShare = true;

	public Texture2D ShareTexture;
	public typeOfSharing ShareType;
	[TextArea]
	public string Description;
	#endregion

#region "Chartboost variables"

	[Header("	***Chartboost***")]
	[Space(10)]
	[Tooltip("Please Enter App ID & App Signature ~AldeVia")]
	public string AppID = string.Empty;
	public string AppSignature = string.Empty;
	/// <summary>
	/// Passed to Chartboost.setAutoCacheAds in StartChartboost.
	/// </summary>
	bool autocache = true;
	/// <summary>
	/// Set when Chartboost reports a completed rewarded video, and read and cleared on dismissal,
	/// so a dismissal that follows a completion does not also report Skipped.
	/// </summary>
	bool rewardedVideoCompleted = false;
	#endregion

#region "Event Delegates"

	public event OnRewardedVideo OnRewardedVideoCallBack;

	/// <summary>
	/// Receives the outcome plus the reward type and value that were stored when the video was
	/// requested.
	/// </summary>
	public delegate void OnRewardedVideo (RewardVideoResults _result, RewardType _rewardType, int _valueOfReward);


	/// <summary>
	/// Raised after every finished purchase flow, on success and on failure, with the product id
	/// from the result.
	/// </summary>
	public event OnInappItemPurchase OnItemPurchased;

	public delegate void OnInappItemPurchase(bool _result, string _productID);

	#endregion
	


#region "Monetization Defaults Functions"

	/// <summary>
	/// Pairs with the static ObjCreated flag so one manager survives scene changes and duplicates
	/// placed in later scenes remove themselves.
	/// </summary>
	void Awake()
	{
		if(ObjCreated == false)
		{
			DontDestroyOnLoad(gameObject);
			ObjCreated = true;
		}
		else
		{
			Destroy(gameObject);
		}

	}

	void OnLevelWasLoaded()
	{
		// Picks the first Canvas found in the newly loaded scene, so every scene loaded while this
		// object lives needs a Canvas for dialogs to have a parent.
		SetCanvas( FindObjectOfType<Canvas>().gameObject);

	}
	// Use this for initialization
	void Start ()
	{	
		// Seeds the flag on first run; the purchase handler later sets it to "true", which stops
		// banners, interstitials and skippable videos.
		if(!PlayerPrefs.HasKey("RemoveAds"))
			PlayerPrefs.SetString("RemoveAds","false");

		#region "Unity Ads Start"

		// Analytics starts before the ad and billing services, following the Firebase note in
		// StartGoogleAnalytics that it should be initialized first.
		if (hasAnalytics)
		{
			StartGoogleAnalytics();
		}

		if(hasGoogleMobileAds)
		{
			StartAdmob();
		}


		if (hasUnityAds) 
		{
			StartUnityAds ();
		} 

		if (hasChartboostAds)
		{
			StartChartboost();
		}

		if (hasInappPurchases)
		{
			// The handler is attached before Connect so OnConnectFinished receives the result even
			// if it is reported during the call.
			UM_InAppPurchaseManager.Client.OnBillingConnectFinishedAction += OnConnectFinished;
			UM_InAppPurchaseManager.Client.Connect();
		}
		#endregion
	}

	void OnApplicationQuit()
	{
		// The screen-event methods show nothing until this key reads "true", so the first session
		// never gets those interstitials.
		PlayerPrefs.SetString("FirstSessionCompleted","true");
	}
#endregion
	#region "Admob Implementation"

	/// <summary>
	/// Writes the unit IDs for the selected platform, resets UM_AdManager actions, initializes,
	/// subscribes to interstitial load and close, requests the first interstitial, and creates a
	/// smart banner anchored at lower center. Closing an interstitial requests the next one, and
	/// loading one sets isInterstitialsAvailable, which the screen-event methods check.
	/// </summary>
	public void StartAdmob()
	{
		if(Platform.Android == _Platform)
		{
			GoogleMobileAdSettings.Instance.Android_BannersUnitId = _googleMobileAdsAndroid.AdmobBannerID;
			GoogleMobileAdSettings.Instance.Android_InterstisialsUnitId  = _googleMobileAdsAndroid.AdmobInterstetialID;
		}
		else if (Platform.iOS == _Platform)
		{
			GoogleMobileAdSettings.Instance.IOS_BannersUnitId = _googleMobileAdsAndroid.AdmobBannerID;
			GoogleMobileAdSettings.Instance.IOS_InterstisialsUnitId  = _googleMobileAdsAndroid.AdmobInterstetialID;
		}
		else if (Platform.Windows == _Platform)
		{
			GoogleMobileAdSettings.Instance.WP8_BannersUnitId = _googleMobileAdsAndroid.AdmobBannerID;
			GoogleMobileAdSettings.Instance.WP8_InterstisialsUnitId  = _googleMobileAdsAndroid.AdmobInterstetialID;
		}



		UM_AdManager.ResetActions();

		
		UM_AdManager.Init ();
		UM_AdManager.StartInterstitialAd ();
		UM_AdManager.OnInterstitialClosed += InterstitialsClosed;
		UM_AdManager.OnInterstitialLoaded += InterstitialsLoaded;


		UM_AdManager.LoadInterstitialAd ();


		// The returned id is the handle that ShowBanner, HideBanner and IsBannerOnScreen pass back
		// to UM_AdManager.
		Banner = UM_AdManager.CreateAdBanner(TextAnchor.LowerCenter, GADBannerSize.SMART_BANNER);
	}
	/// <summary>
	/// Do not use HideBanner() off and on on admob banners because admob internally take time to re-show banners when they off and on
	/// </summary>

int Banner;
	public void ShowBanner()
	{
		// Returns without showing once "RemoveAds" reads "true"; HideBanner has no such check.
		if(PlayerPrefs.GetString("RemoveAds").Equals("true"))
			return;
		
		UM_AdManager.ShowBanner(Banner);
	}

	public void HideBanner()
	{
		UM_AdManager.HideBanner(Banner);
	}

	bool IsBannerOnScreen()
	{
		return UM_AdManager.IsBannerOnScreen(Banner);
	}

	public void HideBannerForcefully()
	{
		// Keeps calling HideBanner until the manager reports the banner off screen, holding the
		// current frame until then.
		while(IsBannerOnScreen())
		{
			UM_AdManager.HideBanner(Banner);
		}
	}



	void InterstitialsLoaded()
	{
		// Marks an AdMob interstitial as loaded so the screen-event methods can choose AdMob.
		isInterstitialsAvailable = true;
	}

	void InterstitialsClosed()
	{
		// Requests a new interstitial after each close, which leads back to InterstitialsLoaded
		// setting the flag again.
		UM_AdManager.LoadInterstitialAd ();	
	}

	public void ShowAdmobInterstetials()
	{
		if(PlayerPrefs.GetString("RemoveAds").Equals("true"))
			return;
		
		// Cleared before showing so the screen-event methods skip AdMob until the next
		// interstitial reports loaded.
		isInterstitialsAvailable = false;
		UM_AdManager.ShowInterstitialAd ();
	}


	#endregion
	#region "UnityAds"

	/// <summary>
	/// Returns early in three cases: empty game ID, unsupported platform, or already initialized.
	/// Otherwise it initializes, passing the test-mode argument only when UnityTestAds is set.
	/// </summary>
	void StartUnityAds()
	{
		string gameId = UnityAdsIDs;

		if (string.IsNullOrEmpty(gameId))
		{
			Debug.LogError("Failed to initialize Unity Ads. Game ID is null or empty.");
			return;
		}



		if (Advertisement.isSupported == false)
		{
			Debug.LogWarning("Unable to initialize Unity Ads. Platform not supported.");
			return;
		}

		if (Advertisement.isInitialized == true)
		{
			Debug.Log("Unity Ads is already initialized.");
			return;
		}

		Debug.Log(string.Format("Initialize Unity Ads using Game ID {0} with Test Mode {1}.", gameId, UnityTestAds ? "enabled" : "disabled"));
		if(UnityTestAds)
		{
			Advertisement.Initialize (gameId,UnityTestAds);
		}
		else
		{
			Advertisement.Initialize(gameId);
		}
	}



	bool hasUnityAds_SkippableVideo()
	{
		// Readiness of the default placement; the screen-event methods treat this as the skippable
		// video.
		return Advertisement.IsReady();
		
	}

	public bool hasUnityAds_RewardedVideo()
	{
		return Advertisement.IsReady (UnityAds_zoneID);
		
	}


	public void ShowUnity_SkipableVideo()
	{
		// Shows the default placement only when it is ready and ads are not removed; no result
		// callback is attached, so OnRewardedVideoCallBack is not raised.
		if(PlayerPrefs.GetString("RemoveAds").Equals("true"))
			return;
		
		if (Advertisement.IsReady())
		{
			Advertisement.Show();
		}
	}


	public void ShowUnityAds_RewardedVideo ( RewardType _rewardType, int valueOfReward)
	{

		// Reward type and value are stored only when the placement is ready; when it is not,
		// nothing is shown and no callback fires.
		if (Advertisement.IsReady(UnityAds_zoneID))
		{
			_value =valueOfReward;
			rewardType = _rewardType;
			ShowOptions options = new ShowOptions();
			options.resultCallback = HandleShowResult;
			
			Advertisement.Show (UnityAds_zoneID , options);
		}
	}
	public void ShowUnityAds_RewardedVideo ()
	{
		
		// Attaches the same result handler but leaves rewardType and _value as an earlier request
		// left them.
		if (Advertisement.IsReady(UnityAds_zoneID))
		{
			ShowOptions options = new ShowOptions();
			options.resultCallback = HandleShowResult;
			
			Advertisement.Show (UnityAds_zoneID , options);
		}
	}
	
	/// <summary>
	/// Below function will call on rewarded video is complete
	/// </summary>
	/// <param name="result">Result.</param>
	void HandleShowResult (ShowResult result)
	{
			// Maps the Unity Ads result to RewardVideoResults, optionally shows a dialog, then
			// raises the callback once after the switch. For example, ShowRewardedVideo(type, 50)
			// followed by a watched video reports Completed, type and 50.
			switch (result)
			{
			case ShowResult.Finished:
				Debug.LogWarning ("Video was completed.");
				rewardVideoResults = RewardVideoResults.Completed;
				if(ShowDialog)
				{

					GameObject pb = Instantiate(DialogBox) as GameObject;
				
					pb.name = "MyPopup";
					// worldPositionStays false makes the popup take canvas-local placement instead
					// of keeping its prefab position in world space.
					pb.transform.SetParent(CanvasObj.transform, false);
					pb.GetComponent<DialogBox>().SetPopUpDetails("Bonus Reward", "Bonus Reward", "Ok","You have completed the video, collect your reward");
				}
					break;
				
			case ShowResult.Skipped:
				Debug.LogWarning ("Video was skipped.");
				rewardVideoResults = RewardVideoResults.Skipped;
				if(ShowDialog)
				{
					GameObject pb = Instantiate(DialogBox) as GameObject;
					pb.name = "MyPopup";
					pb.transform.SetParent(CanvasObj.transform, false);
					pb.GetComponent<DialogBox>().SetPopUpDetails("Video Skipped", "Video Skipped", "OK","You have skipped the video, try again (Unity) ");

				}
			break;
			case ShowResult.Failed:
				Debug.LogError ("Video failed to show.");
				rewardVideoResults = RewardVideoResults.Failed;
				if(ShowDialog)
				{

					GameObject pb = Instantiate(DialogBox) as GameObject;
					pb.name = "MyPopup";
					pb.transform.SetParent(CanvasObj.transform, false);
					pb.GetComponent<DialogBox>().SetPopUpDetails("Video Failed", "Video Failed", "ok","Check you internet connection (Unity)");

				}
			
			break;
			}

			if (OnRewardedVideoCallBack != null)
			{
				// Raised for every outcome, including Skipped and Failed, so subscribers must
				// check the result before granting a reward.
				OnRewardedVideoCallBack.Invoke(rewardVideoResults, rewardType, _value);
			}
	}


	#endregion
#region "Rewarded Videos Implementations"

	public void ShowRewardedVideo(RewardType _rewardType, int _valueOfReward)
	{
		// Uses Unity Ads only; when that placement is not ready, the call does nothing and raises
		// no callback.
		if(hasUnityAds_RewardedVideo())
		{
			ShowUnityAds_RewardedVideo(_rewardType,_valueOfReward);

		}
	}

#endregion

#region "Admob Advertisement Controlling Fucntions"

	//Show interstetials while loading the game into the level
	public void OnLoadingScreen()
	{
		// Order tried: AdMob interstitial, then Unity Ads default placement, then Chartboost; only
		// the first available one is shown.
		if(PlayerPrefs.GetString("RemoveAds").Equals("true"))
			return;
		
		// The "false" default makes a missing key count as a first session, so nothing is shown
		// before OnApplicationQuit has stored "true".
		if(PlayerPrefs.GetString("FirstSessionCompleted","false")=="false")
			return;


		if(isInterstitialsAvailable)
		{
			ShowAdmobInterstetials();
		}
		else if (hasUnityAds_SkippableVideo())
		{
			// Shown directly, without a result handler, so it does not raise
			// OnRewardedVideoCallBack.
			Advertisement.Show();
		}
		else if (Chartboost.hasInterstitial(CBLocation.Default))
		{
			Chartboost.showInterstitial(CBLocation.Default);
		}
		

	}




	//Show interstetials or bonus videos while pausing the game

	public void OnGamePause()
	{
		// Order tried: Unity Ads, then Chartboost, then AdMob, after the same two PlayerPrefs
		// checks.
		if(PlayerPrefs.GetString("RemoveAds").Equals("true"))
			return;
		
		if(PlayerPrefs.GetString("FirstSessionCompleted","false")=="false")
			return;


		if (hasUnityAds_SkippableVideo())
		{
			Advertisement.Show();
		}
		else if (Chartboost.hasInterstitial(CBLocation.Default))
		{
			Chartboost.showInterstitial(CBLocation.Default);
		}
		else if(isInterstitialsAvailable)
		{
			ShowAdmobInterstetials();
		}
		
	}

	//Show interstetials when level is failed

	public void OnGameFailed()
	{
		// Order tried: Chartboost, then Unity Ads, then AdMob.
		if(PlayerPrefs.GetString("RemoveAds").Equals("true"))
			return;
		
		if(PlayerPrefs.GetString("FirstSessionCompleted","false")=="false")
			return;


		if (Chartboost.hasInterstitial(CBLocation.Default))
		{
			Chartboost.showInterstitial(CBLocation.Default);
		}
		else if (hasUnityAds_SkippableVideo())
		{
			Advertisement.Show();
		}
	
		else if(isInterstitialsAvailable)
		{
			ShowAdmobInterstetials();
		}
		
	}

	//Show interstetials onGame Complete

	public void OnGameCompleted()
	{
		// Order tried: Unity Ads, then Chartboost, then AdMob.
		if(PlayerPrefs.GetString("RemoveAds").Equals("true"))
			return;
		
		if(PlayerPrefs.GetString("FirstSessionCompleted","false")=="false")
			return;

		if (hasUnityAds_SkippableVideo())
		{
			Advertisement.Show();
		}
		

		else if (Chartboost.hasInterstitial(CBLocation.Default))
		{
			Chartboost.showInterstitial(CBLocation.Default);
		}
		else if(isInterstitialsAvailable)
		{
			ShowAdmobInterstetials();
		}
		
	}

	//Show interstetials while Exiting to home screen

	public void OnExitScreen()
	{
		// Only Chartboost, then Unity Ads, are tried; AdMob is never shown from this method.
		if(PlayerPrefs.GetString("RemoveAds").Equals("true"))
			return;
		
				
		if(PlayerPrefs.GetString("FirstSessionCompleted","false")=="false")
			return;

		if (Chartboost.hasInterstitial(CBLocation.Default))
		{
			Chartboost.showInterstitial(CBLocation.Default);
		}
		else if (hasUnityAds_SkippableVideo())
		{
			Advertisement.Show();
		}
		
	}
	
	//Show interstetials while replaying the level

	public void OnReplayButton()
	{
		// Order tried: AdMob, then Unity Ads, then Chartboost.
		if(PlayerPrefs.GetString("RemoveAds").Equals("true"))
			return;
		
		if(PlayerPrefs.GetString("FirstSessionCompleted","false")=="false")
			return;
		
		
		if(isInterstitialsAvailable)
		{
			ShowAdmobInterstetials();
		}

		else if (hasUnityAds_SkippableVideo())
		{
			Advertisement.Show();
		}
		else if (Chartboost.hasInterstitial(CBLocation.Default))
		{
			Chartboost.showInterstitial(CBLocation.Default);
		}
		
	}

	//Show interstetials while going to home screen

	public void OnHomeButton()
	{
		// Order tried: AdMob, then Unity Ads, then Chartboost, the same as the replay and
		// loading-screen methods.
		if(PlayerPrefs.GetString("RemoveAds").Equals("true"))
			return;
		
		if(PlayerPrefs.GetString("FirstSessionCompleted","false")=="false")
			return;
		
		
		if(isInterstitialsAvailable)
		{
			ShowAdmobInterstetials();
		}
		else if (hasUnityAds_SkippableVideo())
		{
			Advertisement.Show();
		}
		 
		else if (Chartboost.hasInterstitial(CBLocation.Default))
		{
			Chartboost.showInterstitial(CBLocation.Default);
		}
		
	}

	//Show interstetials while showing settings screen

	public void OnSettingScreen()
	{
		// Only Chartboost, then Unity Ads, are tried.
		if(PlayerPrefs.GetString("RemoveAds").Equals("true"))
			return;
		
		if(PlayerPrefs.GetString("FirstSessionCompleted","false")=="false")
			return;
		
		if (Chartboost.hasInterstitial(CBLocation.Default))
		{
			Chartboost.showInterstitial(CBLocation.Default);
		}
		else if (hasUnityAds_SkippableVideo())
		{
			Advertisement.Show();
		}
		
	}

	//Show interstetials while showing more games

	public void OnMoreGames()
	{
		// Only Chartboost, then Unity Ads, are tried.
		if(PlayerPrefs.GetString("RemoveAds").Equals("true"))
			return;
		
		if(PlayerPrefs.GetString("FirstSessionCompleted","false")=="false")
			return;
		
		
		if (Chartboost.hasInterstitial(CBLocation.Default))
		{
			Chartboost.showInterstitial(CBLocation.Default);
		}
		else if (hasUnityAds_SkippableVideo())
		{
			Advertisement.Show();
		}
		
	}


	#endregion

#region  "Google Analytics Implementation"
	/// <summary>
	/// Configures Firebase Analytics through the Android native wrapper; the values set here give a
	/// 10-second minimum session and a 30-minute session timeout.
	/// </summary>
	public void StartGoogleAnalytics()
	{
		// Initialize Firebase Analytics
        // Firebase analytics should be first that was initialized or at least it should not be initialized inside of our callback functions
        // In general all Firebase methods must be executed on the UI thread
        SA.AndroidNative.Firebase.FireBaseAnalytics.Init();

        // Forcefuly setting enabled flag
        SA.AndroidNative.Firebase.FireBaseAnalytics.SetEnabled(true);

        // Forcefuly setting custom session duration in milliseconds for testing purpurses
        SA.AndroidNative.Firebase.FireBaseAnalytics.SetMinimumSessionDuration(10 * 1000);

        // Forcefuly setting  custom session timeout duration in milliseconds for testing purpurses
        SA.AndroidNative.Firebase.FireBaseAnalytics.SetSessionTimeoutDuration(30 * 60 * 1000);
	}
	
	/// <summary>
	/// This function will update google analytics with the event string
	/// </summary>
	/// <param name="ScreenName"></param>
	public void UpdateAnalytics(string ScreenName)
	{

        // Sends the name to Firebase Analytics as an event, while SetEvent and SetEventWithParam
        // send Unity Analytics custom events, so the two go to different back ends.
        SA.AndroidNative.Firebase.FireBaseAnalytics.LogEvent(ScreenName);
		
	}

	public void SetEvent(string EventName)
	{
		
		
		UnityEngine.Analytics.Analytics.CustomEvent(EventName);
		
	}

	public void SetEventWithParam(string EventName, IDictionary<string , object> EventData)
	{


		// The dictionary supplies the event's parameters alongside its name.
		UnityEngine.Analytics.Analytics.CustomEvent(EventName, EventData);
		
	}

	#endregion

#region "Inapp Purchase Implementation"

	public bool isConnectedInapp()
	{
		return UM_InAppPurchaseManager.Client.IsConnected;
	}
	/// <summary>
	/// Only reports the connection result through a dialog when ShowDialog is set; it changes no
	/// state here.
	/// </summary>
	void OnConnectFinished(UM_BillingConnectionResult result)
	{
		if(result.isSuccess == true)
		{
			if(ShowDialog)
			{
				GameObject pb = Instantiate(DialogBox) as GameObject;
				pb.name = "MyPopup";
				pb.transform.SetParent(CanvasObj.transform, false);
				
				pb.GetComponent<DialogBox>().SetPopUpDetails("Billing Initiated Success", "Billing Initiated Success", "OK","Successful to purchased (inapp)");

			}


		}
		else
		{
			if(ShowDialog)
			{
				GameObject pb = Instantiate(DialogBox) as GameObject;
				pb.name = "MyPopup";
				pb.transform.SetParent(CanvasObj.transform, false);

				pb.GetComponent<DialogBox>().SetPopUpDetails("Billing Initiated Failed", "Billing Initiated Failed", "OK","Failed to purchased (inapp)");
			}
		}
	}

	void OnPurchaseFlowFinishedAction (UM_PurchaseResult result)
	{
		// Each purchase call attaches this handler, and it detaches itself first, so one
		// attachment handles one purchase result.
		UM_InAppPurchaseManager.Client.OnPurchaseFinished -= OnPurchaseFlowFinishedAction;

		// Only the "REMOVE_ADS" product flips the RemoveAds flag that every ad path checks.
		if(result.isSuccess == true && result.product.id == "REMOVE_ADS")
			PlayerPrefs.SetString("RemoveAds","true");
	
		if(result.isSuccess == true && ShowDialog)
		{
			GameObject pb = Instantiate(DialogBox) as GameObject;
			pb.name = "MyPopup";
			pb.transform.SetParent(CanvasObj.transform, false);
			string Message = "InApps Successful Purchase_" + result.product.id;
			pb.GetComponent<DialogBox>().SetPopUpDetails("Purchase Successful", "Purchase Successful", "OK",Message);
		}

		if (OnItemPurchased != null)
		{
			// Raised on failure too, with isSuccess false.
			OnItemPurchased.Invoke(result.isSuccess, result.product.id);
		}

	}
	
	public void TestPurchase()
	{
		// Purchases the fixed product id through the same handler flow as real purchases.
		if(UM_InAppPurchaseManager.Client.IsConnected == true)
		{
			UM_InAppPurchaseManager.Client.OnPurchaseFinished += OnPurchaseFlowFinishedAction;
			UM_InAppPurchaseManager.Client.Purchase("android.test.Purchased");
		}
		else
		{
			if(ShowDialog)
			{
				GameObject pb = Instantiate(DialogBox) as GameObject;
				pb.name = "MyPopup";
				pb.transform.SetParent(CanvasObj.transform, false);
				string Message = "Inapp manager not initiated (Inapp)";
				pb.GetComponent<DialogBox>().SetPopUpDetails("Error", "Error", "ok",Message);
			}
		}
	}


	/// <summary>
	/// Will make a non-consumable item purchase
	/// Once purchased, it will be accessible till the product is removed from the market or the app is uninstalled.
	/// </summary>
	public void Purchase_NonConsumable (string InAppID)
	{
		if(UM_InAppPurchaseManager.Client.IsConnected == true)
		{
			// An already-owned product gets a dialog and no purchase attempt, so OnItemPurchased
			// is not raised in that case.
			if(UM_InAppPurchaseManager.Client.IsProductPurchased(InAppID) == true)
			{
				if(ShowDialog)
				{
					GameObject pb = Instantiate(DialogBox) as GameObject;
					pb.name = "MyPopup";
					pb.transform.SetParent(CanvasObj.transform, false);
					string Message = "You have already purchased this product: " + InAppID +" (Inapp)";
					pb.GetComponent<DialogBox>().SetPopUpDetails("Already purchased", "Already purchased..!", "Ok",Message);
					
				}
			}
			else
			{
				UM_InAppPurchaseManager.Client.OnPurchaseFinished += OnPurchaseFlowFinishedAction;
				UM_InAppPurchaseManager.Client.Purchase(InAppID);
			}
		}
		else
		{
			if(ShowDialog)
			{
				GameObject pb = Instantiate(DialogBox) as GameObject;
				pb.name = "MyPopup";
				pb.transform.SetParent(CanvasObj.transform, false);
				string Message = "Inapp manager not initiated (Inapp)";
				pb.GetComponent<DialogBox>().SetPopUpDetails("Error", "Error", "Ok",Message);
			}
		}
	}


	public void Purchase_Consumable (string InAppID)
	{
		if(UM_InAppPurchaseManager.Client.IsConnected == true)
		{
			// No ownership check, unlike Purchase_NonConsumable, so the same id can be bought
			// repeatedly.
			UM_InAppPurchaseManager.Client.OnPurchaseFinished += OnPurchaseFlowFinishedAction;
			UM_InAppPurchaseManager.Client.Purchase(InAppID);
		}
		else
		{
			if(ShowDialog)
			{
				GameObject pb = Instantiate(DialogBox) as GameObject;
				pb.name = "MyPopup";
				pb.transform.SetParent(CanvasObj.transform, false);
				string Message = "Inapp manager not initiated (Inapp)";
				pb.GetComponent<DialogBox>().SetPopUpDetails("Error", "Error", "ok",Message);
			}
		}
	}

	/// <summary>
	/// Returns the localized values according to the your publisher account.
	/// </summary>
	public string getLocalizePrice(string ProductID)
	{		
		
		// Reads through AndroidInAppPurchaseManager's inventory, not the UM client used elsewhere,
		// so the product's details must already be in that inventory.
		return AndroidInAppPurchaseManager.Client.Inventory.GetProductDetails(ProductID).LocalizedPrice;
	}
	
#endregion
	
	#region "Chartboost"

	/// <summary>
	/// Caches an interstitial and a rewarded video at the default location and subscribes the
	/// handlers. Closing an interstitial caches the next one, and completing a rewarded video
	/// caches the next one.
	/// </summary>
	void StartChartboost()
	{
		Chartboost.CreateWithAppId(AppID, AppSignature);
		Chartboost.setAutoCacheAds(autocache);
		Chartboost.cacheInterstitial(CBLocation.Default);
		Chartboost.cacheRewardedVideo (CBLocation.Default);

		Chartboost.didCloseInterstitial += ClosedChartboostInterstitials;
		Chartboost.didCompleteRewardedVideo += didCompleteRewardedVideo;
		Chartboost.didDismissRewardedVideo += didDismissRewardedVideo;
		Chartboost.didFailToLoadRewardedVideo += didFailToLoadRewardedVideo;
		Chartboost.didCloseRewardedVideo += didCloseRewardedVideo;
		
	}

	public void ShowChartBoost_Interstitial()
	{
		// Checks RemoveAds but not whether an interstitial is cached.
		if(PlayerPrefs.GetString("RemoveAds").Equals("true"))
			return;
		
		Chartboost.showInterstitial (CBLocation.Default);

	}

	bool hasChartBoostAds_RewardedVideo()
	{
		return Chartboost.hasRewardedVideo(CBLocation.Default);

	}

	public void ShowChartBoost_RewardedVideo()
	{
		// Leaves rewardType and _value as a previous request stored them, so the callbacks report
		// those values.
		Chartboost.showRewardedVideo(CBLocation.Default);
	}

	public void ShowChartBoost_RewardedVideo(RewardType _rewardType, int valueOfReward)
	{
		// Stored before showing so the completion, dismissal and failure handlers can report them.
		_value =valueOfReward;
		rewardType = _rewardType;
		Chartboost.showRewardedVideo(CBLocation.Default);
	}

	void ClosedChartboostInterstitials(CBLocation location)
	{
		// Re-caches after each close so the next hasInterstitial check can succeed.
		Chartboost.cacheInterstitial(CBLocation.Default);
	}



	void didFailToLoadRewardedVideo(CBLocation location, CBImpressionError error)
	{
		AddLog(string.Format("didFailToLoadRewardedVideo: {0} at location {1}", error, location));

		// The Failed result is recorded and reported only when a subscriber exists.
		if(OnRewardedVideoCallBack != null)
		{
			
			rewardVideoResults = RewardVideoResults.Failed;
			OnRewardedVideoCallBack.Invoke(rewardVideoResults, rewardType , _value);
		}
	}
	
	
	void didDismissRewardedVideo(CBLocation location)
	{
		AddLog("didDismissRewardedVideo: " + location);

		// Reports Skipped only when no completion came first; for example, complete then dismiss
		// gives one Completed callback, while dismiss alone gives one Skipped.
		if(OnRewardedVideoCallBack != null && !rewardedVideoCompleted)
		{
			rewardVideoResults = RewardVideoResults.Skipped;
			OnRewardedVideoCallBack.Invoke(rewardVideoResults, rewardType , _value);
		}
		// Reset for every dismissal so the next video starts without a completion recorded.
		rewardedVideoCompleted = false;
	}
	
	
	void didCloseRewardedVideo(CBLocation location)
	{
		AddLog("didCloseRewardedVideo: " + location);
	}
	void didCompleteRewardedVideo(CBLocation location, int reward)
	{
		Chartboost.cacheRewardedVideo (CBLocation.Default);
		AddLog(string.Format("didCompleteRewardedVideo: reward {0} at location {1}", reward, location));
		// Set before the callback, so the following dismissal does not report Skipped.
		rewardedVideoCompleted = true;
		if(OnRewardedVideoCallBack != null)
		{
			rewardVideoResults = RewardVideoResults.Completed;
			OnRewardedVideoCallBack.Invoke(rewardVideoResults, rewardType, _value);
		}
	}
	
	/// <summary>
	/// Inserts at the front and trims the tail; for example, adding a 21st entry makes the count
	/// 21, and RemoveRange(20, 1) drops the oldest.
	/// </summary>
	void AddLog(string text)
	{
		Debug.Log(text);
		delegateHistory.Insert(0, text + "\n");
		int historyCount = delegateHistory.Count;
		if(historyCount > 20)
		{
			delegateHistory.RemoveRange(20, historyCount - 20);
		}
		
	}
	#endregion
	#region "Social Sharing"
	/// <summary>
	/// Chosen in the inspector through ShareType and dispatched by Share.
	/// </summary>
	public enum typeOfSharing
	{
		Native_Text,
		Native_ScreenShot,
		Facebook_Text,
		Facebook_ScreenShot,
		Facebook_Texture,
		WhatsApp,
		Twitter_text,
		Twitter_ScreenShot
	};
	
	/// <summary>
	/// Dispatches on ShareType only when CanShare is set; the Share_* methods below call the same
	/// branches directly without checking CanShare. Native_Text uses Application.productName as the
	/// title.
	/// </summary>
	public void Share()
	{

		#region "Social Plugins"
		if(CanShare)
		{

			if(ShareType == typeOfSharing.Facebook_Text)
			{
				UM_ShareUtility.FacebookShare( Description );
			}
			else if (ShareType == typeOfSharing.Facebook_ScreenShot)
			{
				StartCoroutine(PostFBScreenshot());
			}
			else if (ShareType == typeOfSharing.Facebook_Texture)
			{
				UM_ShareUtility.FacebookShare(Description, ShareTexture);
			}
			else if (ShareType == typeOfSharing.Native_Text)
			{
				UM_ShareUtility.ShareMedia (Application.productName, Description);
			}
			else if (ShareType == typeOfSharing.Native_ScreenShot)
			{
				StartCoroutine(PostScreenshot());
			}
			else if (ShareType == typeOfSharing.Twitter_text)
			{

				UM_ShareUtility.TwitterShare( Description );

			}
			else if (ShareType == typeOfSharing.Twitter_ScreenShot)
			{

				StartCoroutine(PostTwitterScreenshot());

			}
			else if (ShareType == typeOfSharing.WhatsApp)
			{
					UM_ShareUtility.WhatsappShare(Description, ShareTexture);
			}
		}
		#endregion
	}

	public void Share_Facebook_Text()
	{
		UM_ShareUtility.FacebookShare( Description );
	}

	public void Share_Facebook_ScreenShot()
	{
		StartCoroutine(PostFBScreenshot());
	}

	public void Share_Facebook_Texture()
	{
		UM_ShareUtility.FacebookShare(Description, ShareTexture);
	}

	public void Share_Native_Text()
	{
		UM_ShareUtility.ShareMedia (Application.productName, Description);
	}

	public void Share_Native_ScreenShot()
	{
		StartCoroutine(PostScreenshot());
	}

	public void Share_Twitter_text()
	{
		
		UM_ShareUtility.TwitterShare( Description );
		
		
	}
	
	public void Share_Twitter_ScreenShot()
	{
		
		StartCoroutine(PostTwitterScreenshot());
		
		
	}

	public void Share_WhatsApp_Texture()
	{
		UM_ShareUtility.WhatsappShare(Description, ShareTexture);
	}

	
	IEnumerator PostScreenshot() 
	{
		// Waits for the end of the frame so rendering has finished before ReadPixels copies the
		// screen.
		yield return new WaitForEndOfFrame();
		var width = Screen.width;
		var height = Screen.height;
		// Full-screen RGB24 texture without mipmaps; Apply uploads the read pixels before the
		// texture is passed on.
		var tex = new Texture2D(width, height, TextureFormat.RGB24, false);
		// Read screen contents into the texture
		tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
		tex.Apply();
		
		UM_ShareUtility.ShareMedia (Application.productName, Description , tex );
		// The texture is destroyed as soon as the share call returns.
		Destroy(tex);
		
	}
	
	IEnumerator PostTwitterScreenshot() 
	{
		// Same capture steps as PostScreenshot, sending the texture to Twitter sharing.
		yield return new WaitForEndOfFrame();
		var width = Screen.width;
		var height = Screen.height;
		var tex = new Texture2D(width, height, TextureFormat.RGB24, false);
		// Read screen contents into the texture
		tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
		tex.Apply();
		
		UM_ShareUtility.TwitterShare(Description , tex );
		Destroy(tex);
		
	}
	
	IEnumerator PostFBScreenshot() 
	{
		// Same capture steps as PostScreenshot, sending the texture to Facebook sharing.
		yield return new WaitForEndOfFrame();
		var width = Screen.width;
		var height = Screen.height;
		var tex = new Texture2D(width, height, TextureFormat.RGB24, false);
		// Read screen contents into the texture
		tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
		tex.Apply();
		
		UM_ShareUtility.FacebookShare(Description , tex );
		Destroy(tex);
	}
#endregion

	public void ShowRateUsPopUp()
	{
		
		// Skips the popup once the "RateUsClicked" preference reads "true".
		if (PlayerPrefs.GetString("RateUsClicked").Equals ("true"))
		{
			Debug.Log("User has rated this app, No need to show this pop up any more");
			return;
		}
		
		// Instantiated at the origin, then parented with worldPositionStays false so it takes
		// canvas-local placement.
		GameObject popUp = Instantiate(DialogBox, Vector3.zero, Quaternion.identity) as GameObject;
		
		popUp.GetComponent<DialogBox> ().SetPopUpDetails ("RateUsPopUp", "Will you Rate Us?", "Yes", "No", "You might have liked our game, tap on YES and give us a review.");
		
		popUp.transform.SetParent(CanvasObj.transform, false);
		
	}
	
	public void ShowRemoveAdsPopUp()
	{
		
		// Not shown once the REMOVE_ADS purchase has set the flag.
		if (PlayerPrefs.GetString("RemoveAds").Equals ("true"))
		{
			Debug.Log("Remove Ads has been purchased, No need to show this pop up any more");
			return;
		}
		
		GameObject popUp = Instantiate(DialogBox, Vector3.zero, Quaternion.identity) as GameObject;
		
		popUp.GetComponent<DialogBox> ().SetPopUpDetails ("RemoveAdsPopUp", "Want to remove ads?", "Yes", "No", "Tap on YES and purchase REMOVE_ADS bundle to make your game free from ads.");
		
		popUp.transform.SetParent(CanvasObj.transform, false);
		
	}
	
	/// <summary>
	/// Picks the DialogBox overload from the optional arguments: ("A","H","OK") uses the
	/// three-argument form, ("A","H","OK","","text") the four-argument form, and any non-empty
	/// negative text the five-argument form, even with an empty instruction.
	/// </summary>
	public void ShowPopUp(string popUpName, string heading, string positiveButtonText, string negativeButtonText="", string instruction="")
	{
		
		GameObject popUp = Instantiate(DialogBox, Vector3.zero, Quaternion.identity) as GameObject;
		
		if(negativeButtonText == string.Empty && instruction != string.Empty)
		{
			popUp.GetComponent<DialogBox> ().SetPopUpDetails (popUpName, heading, positiveButtonText,instruction);
			
		}
		else if (negativeButtonText == string.Empty)
		{
			popUp.GetComponent<DialogBox> ().SetPopUpDetails (popUpName, heading, positiveButtonText);
			
		}
		else
		popUp.GetComponent<DialogBox> ().SetPopUpDetails (popUpName, heading, positiveButtonText, negativeButtonText, instruction);
		
		popUp.transform.SetParent(CanvasObj.transform, false);
		
	}



}
