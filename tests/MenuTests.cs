/*
 * Checks the main menu scene on fresh and saved installs: first-launch defaults and saved values,
 * counters, sign-in, reminders, ads, settings, the phases carousel, scene loading, the weapon
 * choose screen and 3D carousels, weapon and ammo purchases, the store, sharing, Facebook and
 * screenshots. Saved writes PlayerPrefs before a relaunch so the game starts from them. Tests
 * drive the game by command strings, then read texts, active objects, enabled canvases, globals
 * and saved prefs.
 */
using System.IO;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
	/// <summary>
	/// activeInHierarchy: an object under an inactive parent counts as not active.
	/// </summary>
	static bool Active(string name) => Launch.Find(name).activeInHierarchy;
	/// <summary>
	/// Reads the Canvas component's enabled flag, not whether its object is active.
	/// </summary>
	static bool Shown(string canvas) => Launch.Get<Canvas>(canvas).enabled;
	static string Text(string name) => Launch.Get<Text>(name).text;

	/// <summary>A relaunch with these saved values, its first frames run.</summary>
	static void Saved(int skulls, int gold, int gems, string weapons = "Pistol_9mm")
	{
		// A null scene keeps the menu from starting before the prefs below are written.
		Launch.FreshInstall(null);
		PlayerPrefs.SetInt("FirstTimePlay", 1);
		PlayerPrefs.SetString("My_Weapons", weapons);
		PlayerPrefs.SetInt("SkullsGained", skulls);
		PlayerPrefs.SetInt("GoldGained", gold);
		PlayerPrefs.SetInt("GemsGained", gems);
		Launch.Relaunch();
		// Two frames let the menu start, read the prefs and fill its counters.
		Launch.Run("frames 2");
	}

	[Fact]
	public void FirstLaunchGrantsThePistolAndALaterLaunchLoadsWhatWasSaved()
	{
		Launch.FreshInstall();
		Launch.Run("frames 2");
		// A fresh install owns only the pistol and saves that one-item list at once.
		Assert.Equal(new[] { "Pistol_9mm" }, GlobalVariables.My_Weapons);
		Assert.Equal("Pistol_9mm", PlayerPrefs.GetString("My_Weapons"));

		// My_Weapons is comma-separated; after a relaunch it splits into the array in saved order.
		PlayerPrefs.SetString("My_Weapons", "Pistol_9mm,ShotGun");
		PlayerPrefs.SetInt("GoldGained", 120);
		Launch.Relaunch();
		Launch.Run("frames 2");
		Assert.Equal(new[] { "Pistol_9mm", "ShotGun" }, GlobalVariables.My_Weapons);
		Assert.Equal(120, GlobalVariables.GoldGained);
		// In-game slot 0 is the primary slot, so the saved shotgun goes there.
		Assert.Equal("ShotGun", GlobalVariables.My_Weapons_InGame[0]);
	}

	[Fact]
	public void TheCountersShowTheSavedValuesAndFollowThem()
	{
		Saved(7, 42, 3);
		Assert.Equal(("7", "42", "3"), (Text("SkullsText"), Text("MainGoldText"), Text("MainGemsText")));
		// The counters follow the global after start: one frame after gold is set to 50, the text
		// reads 50.
		GlobalVariables.GoldGained = 50;
		Launch.Run("frames 1");
		Assert.Equal("50", Text("MainGoldText"));
	}

	[Fact]
	public void PlayGamesSignsInAndTheLeaderboardShows()
	{
		Launch.FreshInstall();
		Launch.Run("frames 1");
		// One frame after start the menu has signed in, and the Play Games platform is the active
		// Social platform.
		Assert.True(ButtonFunctions.socialLogin);
		Assert.Same(PlayGamesPlatform.Instance, Social.Active);
		Assert.Contains("Play Games: leaderboard", Launch.Printed("send ButtonFunctions _ShowLeaderboard"));
	}

	[Fact]
	public void EachMenuStartLeavesOneDailyReminderAndLogsTheScreen()
	{
		Launch.FreshInstall();
		Assert.Contains("Analytics: screen MainMenu", Launch.Printed("frames 1"));
		// A second menu start must not add a reminder: exactly one is scheduled, repeating every
		// 86400 seconds, one day.
		Launch.Run("load MainMenu", "frames 1");
		Assert.Single(ELANManager.Scheduled);
		Assert.Equal(86400, ELANManager.Scheduled[0].repetition);
	}

	[Fact]
	public void TheBannerComesHalfASecondInUnlessAdsWereRemovedAndGoesWhenAPhaseStarts()
	{
		Launch.FreshInstall();
		// Nothing by 0.4 s and a request by 0.6 s bracket the half-second delay.
		Assert.DoesNotContain("Requesting Banner AD", Launch.Printed("wait 0.4"));
		Assert.Contains("Requesting Banner AD", Launch.Printed("wait 0.2"));
		// Starting a phase hides the banner.
		Assert.Contains("Hiding Banner AD", Launch.Printed("send ButtonFunctions PlayPhase1"));

		// RemoveAds survives the relaunch through PlayerPrefs, and then neither the request nor
		// the hide is printed.
		PlayerPrefs.SetInt("RemoveAds", 1);
		Launch.Relaunch();
		Assert.DoesNotContain("Banner", Launch.Printed("wait 1", "send ButtonFunctions PlayPhase1"));
	}

	[Fact]
	public void SettingsSaveTheSensitivityAndTheShakeToggle()
	{
		Launch.FreshInstall();
		Launch.Run("frames 1", "send ButtonFunctions SettingsOpen");
		Assert.True(Shown("SettingsCanvas"));
		Assert.False(Shown("MainMenuCanvas"));
		// The slider runs 0 to 100 and starts at 50; setting 75 is saved as the fraction 0.75.
		Assert.Equal(50, Launch.Get<Slider>("SensitivitySlider").value);
		Launch.Run("set SensitivitySlider 75", "set ShakeToReloadToggle true", "send ButtonFunctions SettingsBack");
		Assert.Equal(0.75f, PlayerPrefs.GetFloat("Sensitivity"));
		Assert.True(GlobalVariables.EnableShakeToReload);
		// SettingsBack swaps the canvases back.
		Assert.True(Shown("MainMenuCanvas"));
		Assert.False(Shown("SettingsCanvas"));
	}

	[Fact]
	public void ThePhasesCarouselLocksWhatIsNotUnlocked()
	{
		Launch.FreshInstall();
		// rightButton moves the carousel from phase 1 to phase 2.
		Launch.Run("frames 1", "send ButtonFunctions gotoPhasesCanvas", "send PhasesController rightButton");
		Assert.True(Shown("PhasesCanvas"));
		Assert.True(Active("Phase2LockButton"));
		Assert.False(Active("Phase2PlayButton"));
		Assert.False(Active("Phase2Panel_Sec"));
		Assert.True(Active("Phase1Panel")); // until Phase 2's panel is in
		// The move takes about a second; after 1.1 s phase 2's panel is in and phase 1's is gone.
		Launch.Run("wait 1.1");
		Assert.True(Active("Phase2Panel_Sec"));
		Assert.False(Active("Phase1Panel"));

		// The lock is read when the carousel moves, so after unlocking phase 2 the test moves away
		// and back again to see the play button.
		GlobalVariables.PhasesUnlocked = 2;
		Launch.Run("send PhasesController leftButton", "send PhasesController rightButton");
		Assert.True(Active("Phase2PlayButton"));
		Assert.False(Active("Phase2LockButton"));
		Launch.Run("send ButtonFunctions goBackPhasesCanvas");
		Assert.False(Shown("PhasesCanvas"));
	}

	[Fact]
	public void PlayPhaseFillsTheLoadingBarAndSwitchesScene()
	{
		Launch.FreshInstall();
		// The wait lets the menu start before the phase is chosen.
		Launch.Run("wait 1", "send ButtonFunctions PlayPhase2");
		Assert.True(Shown("LoadingCanvas"));
		Launch.Run("wait 1", "frames 2");
		Image bar = Launch.Get<Image>("L_FgImage");
		// Midway the bar is between 0.2 and 0.9 full; four more frames fill it and switch to
		// Phase1_End.
		Assert.InRange(bar.fillAmount, 0.2f, 0.9f);
		Launch.Run("frames 4");
		Assert.Equal(1f, bar.fillAmount);
		Assert.Equal("Phase1_End", Engine.ActiveScene);
	}

	[Fact]
	public void TheChooseScreenShowsEachSlotsWeaponOrTheNoneMarker()
	{
		Launch.FreshInstall();
		// With only the pistol owned, the secondary slot shows the pistol, the primary slot shows
		// the none marker, and the other weapon markers stay hidden.
		Launch.Run("frames 1", "send ButtonFunctions PlayMain");
		Assert.False(Shown("MainMenuCanvas"));
		Assert.True(Active("CHW_9mmPISTOL"));
		Assert.False(Active("CHW_DEAGLE"));
		Assert.True(Active("CHW_PNONE"));
		Assert.False(Active("CHW_AK47"));
		Launch.Run("send ButtonFunctions backChooseWeapons");
		Assert.False(Active("ChooseWeaponsCanvas"));
		Assert.True(Shown("MainMenuCanvas"));
	}

	/// <summary>
	/// moveLeft and moveRight walk the four primary weapons in opposite orders, and both end back
	/// at AK47, the weapon shown first.
	/// </summary>
	[Theory]
	[InlineData("moveLeft", "PUMP ACTION", "MACHINE GUN", "M4A1", "AK47")]
	[InlineData("moveRight", "M4A1", "MACHINE GUN", "PUMP ACTION", "AK47")]
	public void ThePrimaryCarouselGoesRoundInOrderAfterItsAnimation(string move, params string[] names)
	{
		Saved(0, 0, 0);
		Launch.Run("send 3DWeaponsController choosePrimary");
		foreach (string name in names)
		{
			// The move's animation takes between 0.7 and 0.9 s, and the name changes only when it
			// ends, so each step checks both sides of that moment.
			Launch.Run("send 3DWeaponsController " + move, "wait 0.7");
			Assert.NotEqual(name, Text("WeaponNameText"));
			Launch.Run("wait 0.2");
			Assert.Equal(name, Text("WeaponNameText"));
			// Of the four primaries, only M4A1 shows the coming-soon splash.
			Assert.Equal(name == "M4A1", Active("ComingSoon_splash"));
		}
	}

	[Fact]
	public void TheSecondaryAndSpecialCarouselsShowTheComingSoonWeapons()
	{
		Saved(0, 0, 0);
		// One move left from the first secondary shows DEAGLE.
		Launch.Run("send 3DWeaponsController chooseSecondary", "send 3DWeaponsController moveLeft", "wait 0.9");
		Assert.Equal("DEAGLE", Text("WeaponNameText"));
		Launch.Run("send 3DWeaponsController goBackToWeaponsChoose", "send 3DWeaponsController chooseSpecial");
		// The first special weapon's attack bar is 0.2 full.
		Assert.Equal(0.2f, Launch.Get<Image>("Weapon_AttackBar").fillAmount);
		Launch.Run("send 3DWeaponsController moveLeft", "wait 0.9");
		Assert.Equal("ROCKET LAUNCHER", Text("WeaponNameText"));
		Assert.True(Active("ComingSoon_splash"));
	}

	[Fact]
	public void AWeaponIsLockedBelowItsSkullsUnlessOwned()
	{
		// With 19 skulls the first primary, AK47, is locked and needs 20.
		Saved(19, 0, 0);
		Launch.Run("send 3DWeaponsController choosePrimary");
		Assert.True(Active("LockImage_weapon"));
		Assert.True(Active("UnlockWeaponButton"));
		Assert.Equal("20", Text("RequiredSText"));

		// With exactly 20 it can be bought, so the skull bound is inclusive.
		Saved(20, 0, 0);
		Launch.Run("send 3DWeaponsController choosePrimary");
		Assert.False(Active("LockImage_weapon"));
		Assert.True(Active("BuyWeaponButton"));

		// Owning it unlocks it with no skulls and offers Use instead of Buy.
		Saved(0, 0, 0, "Pistol_9mm,Assault_ak47");
		Launch.Run("send 3DWeaponsController choosePrimary");
		Assert.False(Active("LockImage_weapon"));
		Assert.True(Active("UseWeaponButton"));
	}

	[Theory]
	[InlineData("chooseSecondary", 1, "Pistol_9mm")]
	[InlineData("choosePrimary", 0, "Assault_ak47")]
	public void UseEquipsTheShownWeaponIntoTheChosenSlot(string choose, int slot, string weapon)
	{
		Saved(0, 0, 0, "Pistol_9mm,Assault_ak47");
		// Clearing the slot first shows that useButton is what fills it.
		GlobalVariables.My_Weapons_InGame[slot] = null;
		Launch.Run("send ButtonFunctions PlayMain", "send 3DWeaponsController " + choose, "send 3DWeaponsController useButton");
		Assert.Equal(weapon, GlobalVariables.My_Weapons_InGame[slot]);
		// The choose screen returns between the Use tap and 1.1 s later, now showing the new
		// weapon in its slot.
		Assert.False(Active("ChooseWeaponsCanvas"));
		Launch.Run("wait 1.1");
		Assert.True(Active("ChooseWeaponsCanvas"));
		Assert.False(Active("3DWeaponsCanvas"));
		Assert.True(Active(slot == 0 ? "CHW_AK47" : "CHW_9mmPISTOL"));
	}

	[Fact]
	public void BuyingAWeaponTakesItsPriceInItsCurrencyOrShowsTheError()
	{
		// AK47 costs 500 gold, and 1000 gold are enough.
		Saved(100, 1000, 14);
		Launch.Run("send 3DWeaponsController choosePrimary", "send 3DWeaponsController buyButton");
		Assert.Equal("500", Text("BRequiredGText"));
		// A second tap while the popup still shows buys nothing more.
		Launch.Run("send 3DWeaponsController confirmPurchase", "send 3DWeaponsController confirmPurchase", "wait 1");
		// 1000 - 500 = 500 in both the global and the save, so the second confirm bought nothing;
		// the weapon is appended to the saved list.
		Assert.Equal(500, GlobalVariables.GoldGained);
		Assert.Equal(500, PlayerPrefs.GetInt("GoldGained"));
		Assert.Equal("Pistol_9mm,Assault_ak47", PlayerPrefs.GetString("My_Weapons"));
		Assert.True(Active("UseWeaponButton"));

		// Two moves left reach MACHINE GUN, which is priced in gems.
		Launch.Run("send 3DWeaponsController moveLeft", "wait 0.9", "send 3DWeaponsController moveLeft", "wait 0.9");
		Assert.Equal("MACHINE GUN", Text("WeaponNameText"));
		Launch.Run("send 3DWeaponsController buyButton", "send 3DWeaponsController confirmPurchase");
		// With 14 gems the buy fails: the error panel shows and the gems and owned list are
		// unchanged.
		Assert.True(Active("ConfirmationErrorPanel"));
		Assert.Equal(14, GlobalVariables.GemsGained);
		Assert.DoesNotContain("MachineGun_1", GlobalVariables.My_Weapons);

		// With 15 gems the same confirm succeeds and leaves 0, so its price is 15.
		GlobalVariables.GemsGained = 15;
		Launch.Run("send 3DWeaponsController confirmPurchase");
		Assert.Equal(0, GlobalVariables.GemsGained);
		Assert.Equal(0, PlayerPrefs.GetInt("GemsGained"));
		Assert.Contains("MachineGun_1", GlobalVariables.My_Weapons);
		Launch.Run("send 3DWeaponsController cancelPurchase");
		// Cancel closes the popup with its PopDown animation.
		Assert.Equal("PopDown", Launch.Get<Animation>("ConfirmPurchasePanel").state);
	}

	[Fact]
	public void BuyingAmmoAddsAMagazineOrAGrenadeForGold()
	{
		// 45 gold, with the pistol and the grenade owned.
		Saved(100, 45, 0, "Pistol_9mm,HE_Grenade");
		Launch.Run("send 3DWeaponsController chooseSecondary", "send 3DWeaponsController openBuyAmmo", "send 3DWeaponsController buyAmmo");
		// One magazine costs 20: the spare count reaches 4 and gold falls 45 to 25.
		Assert.Equal(4, GlobalVariables.Weapons_Bullets_MagazinesInStart[0]);
		Assert.Equal(25, PlayerPrefs.GetInt("GoldGained"));
		Assert.Equal("4", Text("Weapon_Magazines"));
		Launch.Run("send 3DWeaponsController closeBuyAmmo", "send 3DWeaponsController goBackToWeaponsChoose", "send 3DWeaponsController chooseSpecial",
			"send 3DWeaponsController openBuyAmmo", "send 3DWeaponsController buyAmmo");
		// A grenade costs the remaining 25 and raises the count to 4.
		Assert.Equal(4, GlobalVariables.Weapon_AmmoWeHave[4]);
		Assert.Equal(0, GlobalVariables.GoldGained);
		// At 0 gold the next buy shows the error, and the saved grenade count stays 4.
		Launch.Run("send 3DWeaponsController buyAmmo");
		Assert.True(Active("ConfirmationErrorPanel"));
		Assert.Equal(4, PlayerPrefs.GetInt("Grenades"));
	}

	[Fact]
	public void TheShopOpensAndClosesAndItsButtonsReachTheStore()
	{
		Saved(0, 0, 0);
		Launch.Run("send ButtonFunctions BuyMenu");
		Assert.True(Shown("StoreCanvas"));
		// With no real payment, each button prints that it was not paid, shows the failure text
		// and clears purchasingFromStore.
		foreach (string button in new[] { "IAP_Bag_Gold", "IAP_Bucket_Gold", "IAP_Barrel_Gold", "IAP_Handful_Gems", "IAP_Pile_Gems", "IAP_Mountain_Gems", "IAP_RemoveAds" })
		{
			Assert.Contains("not paid", Launch.Printed("send ButtonFunctions " + button));
			Assert.Equal("Purchase Failed !!", Text("IAPPurchaseStatusText"));
			Assert.False(GlobalVariables.purchasingFromStore);
		}
		// The store closes once its 1.1 s exit has run.
		Launch.Run("send ButtonFunctions exitBuyMenu", "wait 1.1");
		Assert.False(Shown("StoreCanvas"));

		Launch.Run("send 3DWeaponsController choosePrimary");
		// Unlocking a weapon with money goes through the store as unlock_ak47; unpaid, the weapon
		// is not added.
		Assert.Contains("unlock_ak47 not paid", Launch.Printed("send 3DWeaponsController unlockButton"));
		Assert.DoesNotContain("Assault_ak47", GlobalVariables.My_Weapons);
	}

	[Fact]
	public void ShareSendsTheTextThroughAnAndroidIntent()
	{
		Launch.FreshInstall();
		Launch.Run("frames 1", "send ButtonFunctions Share");
		// The share text is read from the extras of the last Android intent the game started.
		Assert.Contains("Lets go kill some zombies!", AndroidJavaObject.LastStartedIntentExtras["android.intent.extra.TEXT"]);
	}

	[Fact]
	public void FacebookOpensItsCanvasOrTheLoginPromptWhenNotLoggedIn()
	{
		Launch.FreshInstall();
		// Logged out, openFacebookCanvas still shows the canvas, but the low-resources entry shows
		// the login prompt and its open animation.
		Launch.Run("frames 1", "send ButtonFunctions openFacebookCanvas");
		Assert.True(Shown("FacebookCanvas"));
		Launch.Run("send ButtonFunctions closeFacebookCanvas", "send ButtonFunctions openFacebook_LowResources");
		Assert.False(Shown("FacebookCanvas"));
		Assert.True(Shown("PromptLoginCanvas"));
		Assert.Equal("PromptLoginOpen", Launch.Get<Animator>("Reward1Panel").state);
	}

	[Fact]
	public void TheSKeyAndTheMenuStartTakeScreenshots()
	{
		// Deleting the file first means the check reads a screenshot written during this test.
		File.Delete("main.png");
		Launch.FreshInstall();
		// The menu's first frame captures MenuScreenshot.png at 1280x720.
		Assert.Contains("MenuScreenshot.png 1280x720", Launch.Printed("frames 1"));
		Launch.Run("key s down", "frames 1", "key s up");
		// Holding S for a frame writes main.png; its first four bytes must match the expected
		// header bytes.
		Assert.Equal(new byte[] { 137, 80, 78, 71 }, File.ReadAllBytes("main.png")[..4]);
	}
}
