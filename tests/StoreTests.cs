/*
 * Checks analytics calls and in-app purchases: what the game's purchase callbacks report, which
 * dialogs appear, and the RemoveAds preference. Products passed to
 * UM_InAppPurchaseManager.Client.MarkPaid are the ones whose purchase is expected to report True.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class StoreTests : Session
{
	[Fact]
	public void AnalyticsSendsScreensAndEvents()
	{
		Start();

		manager.UpdateAnalytics("Menu");
		manager.SetEvent("LevelWon");
		manager.SetEventWithParam("Score", new Dictionary<string, object> { { "points", 120 } });

		Assert.Equal("Firebase: event Menu\nAnalytics: event LevelWon\nAnalytics: event Score (points=120)\n", Printed());
	}

	[Fact]
	public void PurchasesReportToTheGameAndAPaidOneShowsADialog()
	{
		Start();
		UM_InAppPurchaseManager.Client.MarkPaid("COINS_1000");

		manager.Purchase_Consumable("COINS_1000");
		manager.TestPurchase();
		manager.Purchase_NonConsumable("REMOVE_ADS");

		// Only COINS_1000 was marked paid, so it alone reports True; the test product and
		// REMOVE_ADS report False.
		Assert.Equal(new[] { "Item purchased: True COINS_1000", "Item purchased: False android.test.Purchased", "Item purchased: False REMOVE_ADS" }, Reported());
		// Just these two dialogs are expected; the two False purchases add none.
		Assert.Equal("  MyPopup: Billing Initiated Success | Successful to purchased (inapp) | [OK]\n"
			+ "  MyPopup: Purchase Successful | InApps Successful Purchase_COINS_1000 | [OK]\n", Canvas());
		Assert.Equal("false", PlayerPrefs.GetString("RemoveAds"));
	}

	[Fact]
	public void PurchasesWithoutBillingShowTheErrorDialog()
	{
		Start(m => m.hasInappPurchases = false);

		manager.Purchase_Consumable("COINS_1000");
		manager.Purchase_NonConsumable("REMOVE_ADS");
		manager.TestPurchase();

		Assert.False(manager.isConnectedInapp());
		// Splitting on the message yields one more piece than it has occurrences, so 4 means the
		// error dialog appeared three times, once per call.
		Assert.Equal(4, Canvas().Split("Error | Inapp manager not initiated (Inapp)").Length);
		Assert.Empty(Reported());
	}

	[Fact]
	public void AnOwnedNonConsumableIsNotBoughtAgain()
	{
		Start();
		UM_InAppPurchaseManager.Client.MarkPaid("REMOVE_ADS");

		manager.Purchase_NonConsumable("REMOVE_ADS");
		manager.Purchase_NonConsumable("REMOVE_ADS");

		// REMOVE_ADS is bought twice, but one report is expected; the second attempt shows the
		// already-purchased dialog instead.
		Assert.Single(Reported());
		Assert.EndsWith("MyPopup: Already purchased..! | You have already purchased this product: REMOVE_ADS (Inapp) | [Ok]\n", Canvas());
	}

	[Fact]
	public void ThePriceIsTheStoresLocalizedPrice()
	{
		Start();

		Assert.Equal("$1.99", manager.getLocalizePrice("REMOVE_ADS"));
	}

	[Fact]
	public void TheRemoveAdsPopUpBuysRemoveAdsAndThenNoAdsShow()
	{
		Start();
		UM_InAppPurchaseManager.Client.MarkPaid("REMOVE_ADS");

		manager.ShowRemoveAdsPopUp();
		Assert.EndsWith("Want to remove ads? | Tap on YES and purchase REMOVE_ADS bundle to make your game free from ads. | [Yes] [No]\n", Canvas());
		Host.Press(manager, "OnPositiveButton");

		Assert.Equal(new[] { "Item purchased: True REMOVE_ADS" }, Reported());
		// This paid REMOVE_ADS purchase sets the preference to "true", unlike the unpaid one in
		// the earlier purchase test, which leaves "false".
		Assert.Equal("true", PlayerPrefs.GetString("RemoveAds"));
		Assert.EndsWith("MyPopup: Purchase Successful | InApps Successful Purchase_REMOVE_ADS | [OK]\n", Canvas());
		manager.ShowBanner();
		manager.ShowRemoveAdsPopUp();
		// ShowBanner prints nothing here, and the second pop-up request prints only this line.
		Assert.Equal("Remove Ads has been purchased, No need to show this pop up any more\n", Printed());
	}
}
