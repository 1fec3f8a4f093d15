/*
 * Tests the purchase and ad flow through the running game. Each test starts from
 * Launch.FreshInstall, drives the game with script commands through Launch.Run or Launch.Printed,
 * and then checks player prefs, global variables, the status label and logged output. Purchases
 * are completed by calling ProcessPurchase directly, so pressing a store button first reports
 * failure.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class PurchaseTests
{
	/// <summary>
	/// Reads the current text of the purchase status label, found by object name.
	/// </summary>
	static string Status => Launch.Get<Text>("IAPPurchaseStatusText").text;

	/// <summary>The billing stand-in answers unpaid: a paid purchase is delivered here, by the test alone.</summary>
	static void Paid(string id, ProductType type)
	{
		GlobalVariables.purchasingFromStore = true;
		Purchaser.instance.ProcessPurchase(new PurchaseEventArgs(new Product(id, type)));
	}

	[Fact]
	public void TheStoreIsInitialisedOnceWithTheButtonsIds()
	{
		Launch.FreshInstall(null);
		Scenes.Register();
		// Printed returns the log written while the commands run, so the first menu load must log
		// the store setup.
		string first = Launch.Printed("load MainMenu", "frames 1");
		Assert.Contains("Billing: initialised with", first);
		Assert.Equal(6, Purchaser.instance.ProductIDs.Length);
		Assert.Equal(5, Purchaser.instance.ProductIDsNonConsumable.Length);
		// A second menu load must not set the store up again.
		Assert.DoesNotContain("Billing: initialised", Launch.Printed("load MainMenu", "frames 1"));
	}

	/// <summary>
	/// For example, pack 1 must add 120 gold and no gems; after a fresh install the saved totals
	/// equal the pack amounts.
	/// </summary>
	[Theory]
	[InlineData(0, 50, 0)]
	[InlineData(1, 120, 0)]
	[InlineData(2, 300, 0)]
	[InlineData(3, 0, 10)]
	[InlineData(4, 0, 22)]
	[InlineData(5, 0, 50)]
	public void EachPaidPackAddsItsAmountAndSavesIt(int pack, int gold, int gems)
	{
		Launch.FreshInstall();
		Launch.Run("frames 1", "send ButtonFunctions IAP_Bag_Gold");
		Assert.Equal("Purchase Failed !!", Status);
		Paid(Purchaser.instance.ProductIDs[pack], ProductType.Consumable);
		Assert.Equal((gold, gems), (PlayerPrefs.GetInt("GoldGained"), PlayerPrefs.GetInt("GemsGained")));
		Assert.Equal((gold, gems), (GlobalVariables.GoldGained, GlobalVariables.GemsGained));
		Assert.EndsWith("purchased successfully !!", Status);
		// Waiting 1.1 seconds gives the close time to finish before the canvas is checked.
		Launch.Run("send Purchaser closePurchaseStatusCanvas", "wait 1.1");
		Assert.False(Launch.Get<Canvas>("IAPPurchaseStatusCanvas").enabled);
	}

	[Fact]
	public void WeaponUnlocksAddTheWeaponRemoveAdsHidesTheBannerAndUnknownIdsFail()
	{
		Launch.FreshInstall();
		Launch.Run("wait 1");
		string[] weapons = { "Assault_ak47", "ShotGun", "MachineGun_1", "HE_Grenade" };
		for (int i = 0; i < weapons.Length; i++)
		{
			// Non-consumable indexes 0 to 3 map to the weapons in array order, and index 4 sets
			// RemoveAds.
			Paid(Purchaser.instance.ProductIDsNonConsumable[i], ProductType.NonConsumable);
			Assert.Contains(weapons[i], PlayerPrefs.GetString("My_Weapons"));
		}
		Paid(Purchaser.instance.ProductIDsNonConsumable[4], ProductType.NonConsumable);
		Assert.Equal(1, PlayerPrefs.GetInt("RemoveAds"));
		Assert.Contains("banner", Launch.Printed("wait 3.1"));

		Paid("unknown.product.id.here", ProductType.Consumable);
		Assert.Equal("Purchase Failed !!", Status);
		Launch.Relaunch();
		Assert.DoesNotContain("Banner", Launch.Printed("wait 1"));
	}

	[Fact]
	public void RestoringPurchasesIsNotSupportedOnThisPlatform()
	{
		Launch.FreshInstall();
		Assert.Contains("Not supported on this platform", Launch.Printed("frames 1", "send Purchaser RestorePurchases"));
	}

	[Fact]
	public void TheRewardedVideoIsRequestedAtStartAndShownOnceLoadedAndAClosedInterstitialIsFollowedByANewOne()
	{
		Launch.FreshInstall();
		Launch.Run("frames 1");
		Assert.Contains("Showing Rewarded Ad", Launch.Printed("send AdMobManager ShowRewardedAd", "frames 1"));

		Launch.Run("send AdMobManager ShowInterstitialAd", "frames 1");
		// The close handler is called directly with a null sender, as if the player closed the ad.
		AdMobManager.adm.HandleOnAdClosed(null, System.EventArgs.Empty); // the player closes it
		Assert.Contains("Showing Interstitial Ad", Launch.Printed("send AdMobManager ShowInterstitialAd", "frames 1"));
	}
}
