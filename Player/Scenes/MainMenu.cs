// The MainMenu scene as bare objects: the names its scripts find, the inspector fields they use and the
// components they get.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static SceneKit;

public static partial class Scenes
{
	/// <summary>
	/// Adds a Text to a new child made by Obj and returns the Text, not the GameObject, so callers
	/// can assign it straight to the Text fields of the controllers, as the Weapon_Ammo and
	/// Current/Required fields below are. With no text argument it starts empty.
	/// </summary>
	static Text TextObj(string name, GameObject parent, string text = "")
	{
		Text t = Obj(name, parent).AddComponent<Text>();
		t.text = text;
		return t;
	}

	/// <summary>
	/// Each browser weapon is tagged with the same tag as its choose-screen entry: "AK47" gets
	/// "Assault_ak47", like CHW_AK47. The call returns whatever the Tagged/Inactive chain returns,
	/// and that is what goes into the phase arrays.
	/// </summary>
	static GameObject Weapon(string name, string tag, GameObject parent) => Obj(name, parent).Tagged(tag).Inactive();

	/// <summary>The objects every scene with a HUD has: coroutines, click sound, analytics, ads.</summary>
	static GoogleAnalyticsV3 Services()
	{
		// All four service objects sit at the scene root (null parent). Only the analytics
		// component is returned, because the caller hands it on to a button script's abc field.
		Obj("StaticCoroutine", null, typeof(StaticCoroutine));
		Obj("ButtonClickSound", null, typeof(AudioSource), typeof(ButtonClickSound));
		Obj("AdMobManager", null, typeof(AdMobManager));
		return Obj("GAv3", null, typeof(GoogleAnalyticsV3)).GetComponent<GoogleAnalyticsV3>();
	}

	static void MainMenu()
	{
		// Tagged MainCamera so that scripts looking up the main camera by tag find this one.
		Obj("Main Camera", null, typeof(Camera), typeof(Screenie), typeof(CaptureSS)).Tagged("MainCamera");
		GoogleAnalyticsV3 analytics = Services();

		GameObject mainCanvas = CanvasObj("MainMenuCanvas", true);
		TextObj("SkullsText", mainCanvas);
		TextObj("MainGoldText", mainCanvas);
		TextObj("MainGemsText", mainCanvas);

		GameObject settings = CanvasObj("SettingsCanvas", false);
		GameObject slider = Obj("SensitivitySlider", settings, typeof(Slider));
		GameObject shake = Obj("ShakeToReloadToggle", settings, typeof(Toggle));
		// The shake-to-reload toggle starts off; the listener is added only at the end of
		// MainMenu, so nothing is notified by this assignment.
		shake.GetComponent<Toggle>().isOn = false;

		GameObject loading = CanvasObj("LoadingCanvas", false);
		// The loading bar starts empty (fill 0 of 1).
		Obj("L_FgImage", loading, typeof(Image)).GetComponent<Image>().fillAmount = 0;

		GameObject phases = CanvasObj("PhasesCanvas", false);
		// i runs 1 to 4, giving Phase1Panel to Phase4Panel, each with its lock and play buttons as
		// children. Phase{i}Panel_Sec is a sibling under the canvas, not a child of the panel.
		for (int i = 1; i <= 4; i++)
		{
			GameObject panel = Obj("Phase" + i + "Panel", phases, typeof(Animator));
			Obj("Phase" + i + "LockButton", panel);
			Obj("Phase" + i + "PlayButton", panel);
			Obj("Phase" + i + "Panel_Sec", phases);
		}
		Obj("PhasesController", null, typeof(PhasesController));

		// The choose screen: one entry a weapon, tagged with its name; the "none" marker last in each slot.
		GameObject choose = Obj("ChooseWeaponsCanvas");
		// Twelve entries in three slots: five primary (four guns, then CHW_PNONE), three secondary
		// and four special. The tag "None" appears three times, so a lookup by that tag can match
		// any of the three markers.
		foreach (var (name, tag) in new[] { ("CHW_MACHINEGUN", "MachineGun_1"), ("CHW_AK47", "Assault_ak47"), ("CHW_PUMPACTION", "ShotGun"),
			("CHW_M4A1", "M4A1"), ("CHW_PNONE", "None"), ("CHW_9mmPISTOL", "Pistol_9mm"), ("CHW_DEAGLE", "Deagle"), ("CHW_SNONE", "None"),
			("CHW_HE_GRENADE", "HE_Grenade"), ("CHW_SMOKEGRENADE", "SmokeGrenade"), ("CHW_ROCKETLAUNCHER", "RocketLauncher"), ("CHW_SPNONE", "None") })
			Obj(name, choose).Tagged(tag);

		// The weapon browser
		GameObject browser = Obj("3DWeaponsCanvas");
		// AllGuns has a null parent, so the 3D weapons hang off the scene root rather than the
		// browser canvas.
		GameObject allGuns = Obj("AllGuns", null, typeof(Animator));
		GameObject requirements = Obj("RequirementsPanel", browser);
		// Each requirement portion later gets a current/required text pair: skulls get
		// CurrentSText and RequiredSText, gold gets the G pair and gems the Ge pair.
		GameObject skulls = Obj("Skulls_RPortion", requirements), gold = Obj("Gold_RPortion", requirements), gems = Obj("Gems_RPortion", requirements);
		GameObject confirm = Obj("ConfirmPurchasePanel", browser, typeof(Animation));
		// The confirm panel's portions carry only the required amounts (BRequiredGText,
		// BRequiredGeText), with no current value.
		GameObject goldB = Obj("Gold_BRPortion", confirm), gemsB = Obj("Gems_BRPortion", confirm);
		GameObject ammo = Obj("AmmoPanel", browser);
		// Each ammo parent later receives exactly one text: bullets, grenades or magazines.
		GameObject ammoParent = Obj("Weapon_Ammo_Parent", ammo), grenadeParent = Obj("Weapon_Grenade_Ammo_Parent", ammo), magazinesParent = Obj("Weapon_Magazines_Parent", ammo);
		Obj("ConfirmationErrorPanel", browser, typeof(Animator), typeof(AudioSource));
		GameObject buyAmmo = Obj("BuyAmmoPanel", browser, typeof(Animation), typeof(AudioSource));
		TextObj("BuyAmmoGoldText", buyAmmo);
		Obj("BuyAmmoMagazineImage", buyAmmo);
		Obj("BuyAmmoGrenadeImage", buyAmmo);
		TextObj("BuyAmmoTitleText", buyAmmo);
		TextObj("BuyAmmoTotalGoldText", buyAmmo);
		Obj("3DBackgroundPanel", browser);
		// The controller's inspector fields are filled in by hand here, so every object it uses
		// must be created before the assignment that needs it.
		_3DWeaponsController w = Obj("3DWeaponsController", null, typeof(_3DWeaponsController)).GetComponent<_3DWeaponsController>();
		w.MainCanvas = mainCanvas;
		w.WeaponsChooseCanvas = choose;
		w.AllGunsOB = allGuns;
		// Five phase-1 weapons and four phase-2 weapons; together their nine tags are exactly the
		// nine non-None tags of the choose screen.
		w.Phase1_Weapons = new[] { Weapon("9mm Pistol", "Pistol_9mm", allGuns), Weapon("AK47", "Assault_ak47", allGuns), Weapon("Pump Action", "ShotGun", allGuns),
			Weapon("Machine Gun", "MachineGun_1", allGuns), Weapon("HE Grenade", "HE_Grenade", allGuns) };
		w.Phase2_Weapons = new[] { Weapon("Deagle", "Deagle", allGuns), Weapon("M4A1", "M4A1", allGuns), Weapon("Rocket Launcher", "RocketLauncher", allGuns),
			Weapon("Smoke Grenade", "SmokeGrenade", allGuns) };
		w.WeaponNameText = TextObj("WeaponNameText", browser);
		w.LockImage_weapon = Obj("LockImage_weapon", browser);
		w.Weapon_DamageBar = Obj("Weapon_DamageBar", browser, typeof(Image));
		w.Weapon_AttackBar = Obj("Weapon_AttackBar", browser, typeof(Image));
		w.Weapon_AmmoBar = Obj("Weapon_AmmoBar", browser, typeof(Image));
		w.Weapon_Ammo_Parent = ammoParent;
		w.Weapon_Grenade_Ammo_Parent = grenadeParent;
		w.Weapon_Magazines_Parent = magazinesParent;
		w.Weapon_Ammo = TextObj("Weapon_Ammo", ammoParent);
		w.Weapon_Grenade_Ammo = TextObj("Weapon_Grenade_Ammo", grenadeParent);
		w.Weapon_Magazines = TextObj("Weapon_Magazines", magazinesParent);
		w.UseWeaponButton = Obj("UseWeaponButton", browser);
		w.UnlockWeaponButton = Obj("UnlockWeaponButton", browser);
		w.BuyWeaponButton = Obj("BuyWeaponButton", browser, typeof(AudioSource));
		w.AmmoPanel = ammo;
		w.RequirementsPanel = requirements;
		w.Skulls_RPortion = skulls; w.Gold_RPortion = gold; w.Gems_RPortion = gems;
		w.CurrentSText = TextObj("CurrentSText", skulls); w.RequiredSText = TextObj("RequiredSText", skulls);
		w.CurrentGText = TextObj("CurrentGText", gold); w.RequiredGText = TextObj("RequiredGText", gold);
		w.CurrentGeText = TextObj("CurrentGeText", gems); w.RequiredGeText = TextObj("RequiredGeText", gems);
		w.ComingSoon_splash = Obj("ComingSoon_splash", browser);
		// TickMarkPanel is handed to the controller after the Inactive call in the chain.
		w.TickMarkPanel = Obj("TickMarkPanel", browser).Inactive();
		w.ConfirmPurchasePanel = confirm;
		w.Gold_BRPortion = goldB; w.Gems_BRPortion = gemsB;
		w.BRequiredGText = TextObj("BRequiredGText", goldB);
		w.BRequiredGeText = TextObj("BRequiredGeText", gemsB);
		w.BWeaponNameText = TextObj("BWeaponNameText", confirm);

		// The shop, the purchase status and the store
		GameObject shop = CanvasObj("StoreCanvas", false);
		// StorePanelReal is nested inside StorePanel, and each has its own Animator; only the
		// outer panel is given to ButtonFunctions as ShopePanel.
		GameObject shopPanel = Obj("StorePanel", shop, typeof(Animator));
		Obj("StorePanelReal", shopPanel, typeof(Animator));
		// The same status canvas, sound and Purchaser setup is built by Phase1 as well.
		StatusAndStore();

		// Facebook
		GameObject facebook = CanvasObj("FacebookCanvas", false, null, typeof(FaceBookStuff), typeof(FacebookScreenRequestPanelCreator), typeof(FacebookScreenSendPanelCreator));
		Obj("InboxPanel", facebook);
		Obj("GameFriendsListCheckboxPanel", facebook);
		Obj("AllFriendsListCheckboxPanel", facebook);
		// The friend search box: its text goes to the handler as it is typed.
		Obj("SearchInputField", facebook, typeof(FacebookRequestController));
		GameObject prompt = CanvasObj("PromptLoginCanvas", false);
		// The reward panel is made under the login prompt canvas and given to ButtonFunctions
		// after the Inactive call.
		GameObject reward = Obj("Reward1Panel", prompt, typeof(Animator)).Inactive();

		// Wired like the weapons controller: the canvases built above, the analytics object from
		// Services and the two settings controls.
		ButtonFunctions b = Obj("ButtonFunctions", null, typeof(ButtonFunctions)).GetComponent<ButtonFunctions>();
		b.SensitivitySlider = slider;
		b.BuyWeaponsCanvas = browser;
		b.ChooseWeaponsCanvas = choose;
		b.FacebookCanvas = facebook;
		b.Shop = shop;
		b.ShopePanel = shopPanel;
		b.Reward1Panel = reward;
		b.abc = analytics;
		b.ShakeToReloadToggle = shake;
		// The slider and the toggle call their handlers as the inspector wires them.
		slider.GetComponent<Slider>().onValueChanged.AddListener(v => b.SetSensitivity());
		shake.GetComponent<Toggle>().onValueChanged.AddListener(v => b.shakeToReload());
	}

	/// <summary>The purchase status canvas, the IAP sound and Purchaser with the ids the store buttons pass.</summary>
	static void StatusAndStore()
	{
		GameObject status = CanvasObj("IAPPurchaseStatusCanvas", false);
		Obj("IAPPurchaseStatusPanel", status, typeof(Animation));
		TextObj("IAPPurchaseStatusText", status);
		Obj("IAP", null, typeof(AudioSource));
		// Purchaser gets its inspector arrays from StoreIds, which reads the string constants with
		// at least three dots from the named handler methods.
		Purchaser p = Obj("Purchaser", null, typeof(Purchaser)).GetComponent<Purchaser>();
		// In the order ProcessPurchase reads them.
		p.ProductIDs = StoreIds(typeof(ButtonFunctions), "IAP_Bag_Gold", "IAP_Bucket_Gold", "IAP_Barrel_Gold", "IAP_Handful_Gems", "IAP_Pile_Gems", "IAP_Mountain_Gems");
		// The non-consumable ids come from _3DWeaponsController.unlockButton first, then
		// ButtonFunctions.IAP_RemoveAds; Concat keeps that order.
		p.ProductIDsNonConsumable = StoreIds(typeof(_3DWeaponsController), "unlockButton").Concat(StoreIds(typeof(ButtonFunctions), "IAP_RemoveAds")).ToArray();
	}
}
