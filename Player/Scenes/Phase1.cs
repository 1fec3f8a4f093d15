// The Phase1 scene as bare objects: the names its scripts find, the inspector fields they use and the
// components they get; the player at the origin facing +z, the zombies coming from +z. And the prefabs the
// Phase 1 scripts load.
using System;
using UnityEngine;
using UnityEngine.UI;
using static SceneKit;

public static partial class Scenes
{
	static void Phase1()
	{
		GoogleAnalyticsV3 analytics = Services();
		StatusAndStore();

		// The pickup the player stands on: a zombie touching its front (climb) collider climbs it. ForZombie is
		// where zombies head; Zombie plays its five sounds (0-2 death cries, 3 hit, 4 game over).
		GameObject pickup = Obj("PickUp_Base", null, typeof(Rigidbody)).Sphere(3f);
		pickup.GetComponent<Rigidbody>().isKinematic = true;
		Obj("ClimbCollider", pickup).At(0, 0, 3).Tagged("ClimbCollider").Sphere(2f);
		GameObject forZombie = Obj("ForZombie", null, typeof(AudioSource), typeof(AudioSource), typeof(AudioSource), typeof(AudioSource),
			typeof(AudioSource)).Tagged("ZombieCollider").Sphere(0.5f);
		Obj("GraveYard").At(-40, 0, 40);
		Obj("InstantiateZombies", null, typeof(AudioSource), typeof(InstantiateZombies)).At(0, 0, 25);

		// The player, its camera and the five guns in view (Guns[0..4] in GlobalConstants.Weapons' order).
		GameObject player = Obj("Player", null, typeof(MouseLooker));
		GameObject mainCamera = Obj("Main Camera", player, typeof(Camera), typeof(CameraSwipeLook)).Tagged("MainCamera");
		var guns = new GameObject[5];
		var particles = new GameObject[5];
		for (int i = 0; i < 5; i++)
		{
			string tag = GlobalConstants.Weapons[i];
			guns[i] = Obj(tag, mainCamera, typeof(Animator), typeof(Animation), typeof(AudioSource), typeof(AudioSource)).Tagged(tag).At(0.3f, -0.3f, 0.6f);
			if (i < 4) particles[i] = Obj(tag + "_Particles", guns[i]);
			if (i > 0) guns[i].Inactive();
		}
		GameObject inHandGrenade = Obj("InHandGrenade", guns[4]);
		SwitchWeapon sw = Obj("SwitchWeapon", null, typeof(AudioSource), typeof(SwitchWeapon)).GetComponent<SwitchWeapon>();
		Array.Copy(guns, sw.Guns, 5);
		sw._9mmbulletsParticles = particles[0];
		sw.AK47bulletsParticles = particles[1];
		sw.ShotGunbulletsParticles = particles[2];
		sw.MachineGunbulletsParticles = particles[3];
		GameObject panCamera = Obj("PanCamera", null, typeof(Camera)).At(0, 15, -30);

		// The HUD and the prompts
		GameObject hud = CanvasObj("MainCanvas", true, null, typeof(AudioSource));
		Obj("ReloadButton", hud, typeof(Button), typeof(Animation), typeof(AudioSource));
		Obj("SwitchWeaponButton", hud, typeof(Button), typeof(Animation));
		TextObj("MagazineText", hud);
		TextObj("AmmoGrenadeText", hud);
		GameObject dim = Obj("ConfirmationErrorPanelDiming", hud, typeof(Animator), typeof(AudioSource));
		TextObj("ErrorText", dim);
		GameObject reloadPopup = CanvasObj("ReloadPopupCanvas", false);
		GameObject switchPopup = CanvasObj("SwitchWeaponPopupCanvas", false);
		GameObject wave = CanvasObj("WaveCanvas", false);
		TextObj("WaveText", Obj("WavePanel", wave));
		GameObject bubble = CanvasObj("BubbleMessageCanvas", true);
		TextObj("BubbleText", bubble);

		// Pause, game over, the empty-ammo buy window and the 3-2-1
		GameObject pause = CanvasObj("PauseCanvas", false);
		GameObject slider = Obj("SensitivitySlider", pause, typeof(Slider));
		Obj("FacebookConfirmationPanel", pause, typeof(Animator));
		GameObject over = CanvasObj("GameOverCanvas", false);
		TextObj("UrSkulls", over);
		TextObj("UrGold", over);
		TextObj("UrGems", over);
		GameObject empty = CanvasObj("AmmoEmptyCanvas", false);
		GameObject emptyPanel = Obj("AmmoEmptyPanel", empty, typeof(Animator));
		Obj("RedBuyImage", emptyPanel, typeof(Image));
		Obj("AmmoEmptyBuyButton", emptyPanel, typeof(Button), typeof(Animator));
		GameObject select = Obj("SelectWeaponPanel", empty, typeof(Animator));
		foreach (string slot in new[] { "Primary", "Secondary", "Special" })
			Obj("SelectWeapon" + slot + "Button", select, typeof(Button));
		GameObject buyAmmo = Obj("BuyAmmoPanel", empty, typeof(Animator), typeof(AudioSource));
		TextObj("BuyAmmoGoldText", buyAmmo);
		Obj("BuyAmmoMagazineImage", buyAmmo);
		Obj("BuyAmmoGrenadeImage", buyAmmo);
		TextObj("BuyAmmoTitleText", buyAmmo);
		TextObj("BuyAmmoTotalGoldText", buyAmmo);
		Obj("ConfirmationErrorPanel", empty, typeof(Animator), typeof(AudioSource));
		GameObject timer = CanvasObj("TimerCanvas", false);
		foreach (string n in new[] { "_3Text", "_2Text", "_1Text" })
			TextObj(n, timer);

		// The in-game shop and the loading bar (Facebook goes back to the menu, the fifth ghost on to Phase1_End)
		GameObject shop = CanvasObj("StoreCanvas", false);
		Obj("StorePanelReal", Obj("StorePanel", shop, typeof(Animator)), typeof(Animator));
		GameObject loading = CanvasObj("LoadingCanvas", false);
		Obj("L_FgImage", loading, typeof(Image)).GetComponent<Image>().fillAmount = 0;

		Obj("Flare", null, typeof(MeshRenderer), typeof(FlareLookAt)).At(10, 5, 40);

		ButtonsScript b = Obj("ButtonsScript", null, typeof(ButtonsScript)).GetComponent<ButtonsScript>();
		b.Player = player;
		b.abc = analytics;
		slider.GetComponent<Slider>().onValueChanged.AddListener(v => b.SetSensitivity());

		RayCastShooting r = Obj("RayCastShooting", null, typeof(RayCastShooting)).GetComponent<RayCastShooting>();
		r.MachineGun = guns[3];
		r.inHandGrenade = inHandGrenade;
		r.forZombieCollider = forZombie;
		r.ReloadPopupCanvas = reloadPopup;
		r.SwitchWeaponPopupCanvas = switchPopup;

		IntroPan pan = panCamera.AddComponent<IntroPan>();
		pan.MainCamera = mainCamera;
		pan.MainCanvas = hud;

		// Last: its Start hides the main camera for the pan, after the others found it.
		BubbleMessageController bc = Obj("BubbleMessageController", null, typeof(BubbleMessageController)).GetComponent<BubbleMessageController>();
		bc.MainCamera = mainCamera;
		bc.PanCamera = panCamera;
	}

	static void Phase1Prefabs()
	{
		Engine.RegisterPrefab("BloodSplat", () =>
		{
			GameObject g = Obj("BloodSplat");
			Obj("BloodSplatFade", g, typeof(MeshRenderer), typeof(Disappear));
			return g;
		});
		Engine.RegisterPrefab("HE_Grenade", () =>
		{
			GameObject g = Obj("HE_Grenade", null, typeof(Rigidbody), typeof(HE_GrenadeFuse)).Sphere(0.2f);
			g.GetComponent<Rigidbody>().mass = 3; // thrown at 1500 N: about 8 units a second
			return g;
		});
		Engine.RegisterPrefab("Explosion", () => Obj("Explosion", null, typeof(AudioSource), typeof(Explosion)));
		foreach (string name in new[] { "Ammo3DText", "Gold3DText", "Gem3DText" })
			Engine.RegisterPrefab(name, () => Obj(name, null, typeof(TextMesh)));
	}
}
