/*
 * Plays Phase 1 from the menu and checks the round: the intro bubble and camera pan, waves and
 * ghosts, each gun's shots, reloads, switching, grenades, the ammo-empty buy window, game over,
 * pause, the in-game shop and Facebook, look controls, effects, fire rate and kill rewards. Enter
 * writes an install's weapons, magazines and gold, then relaunches into the Phase1 scene. Round
 * also skips the intro and pan, and can remove the spawner so only zombies placed by Ahead come.
 * Tests fire with Shot or commands, advance frames or seconds, and read globals, prefs, texts,
 * animator states and sound play counts.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class Phase1Tests
{
	static bool Shown(string canvas) => Launch.Get<Canvas>(canvas).enabled;
	static string Text(string name) => Launch.Get<Text>(name).text;
	static string Anim(string name) => Launch.Get<Animator>(name).state;
	/// <summary>
	/// Counts plays of the i-th AudioSource, so objects with several sources are told apart by
	/// index; index 1 of a gun counts its shots.
	/// </summary>
	static int Plays(string name, int i = 0) => Launch.Find(name).GetComponents<AudioSource>()[i].plays;
	/// <summary>
	/// Loaded rounds per weapon in GlobalConstants.Weapons order: 0 pistol, 1 AK47, 2 shotgun, 3
	/// machine gun, 4 grenade.
	/// </summary>
	static int[] Rounds => GlobalVariables.Weapon_AmmoWeHave;
	static string Weapon => GlobalVariables.ActiveWeapon.tag;

	static void RunUntil(System.Func<bool> done, float seconds)
	{
		// Runs one frame at a time, counting 60 frames a second: 2 seconds allows 120 frames. It
		// stops once done holds and fails if it never does.
		for (int f = 0; f < seconds * 60 && !done(); f++) Launch.Run("frames 1");
		Assert.True(done());
	}

	/// <summary>The menu's Play Phase 1 on an install with these weapons, spare magazines and gold.</summary>
	static void Enter(string weapons, int magazines, int gold, bool introSeen)
	{
		// A null scene keeps the menu from starting before the prefs are written.
		Launch.FreshInstall(null);
		PlayerPrefs.SetInt("FirstTimePlay", 1);
		PlayerPrefs.SetString("My_Weapons", weapons);
		PlayerPrefs.SetInt("GoldGained", gold);
		// Every weapon gets the same spare magazine count.
		foreach (string w in GlobalConstants.Weapons) PlayerPrefs.SetInt("Magazines_" + w, magazines);
		// Without this flag, the intro bubble shows first, as G1 checks.
		if (introSeen) PlayerPrefs.SetInt("ShowBubbleMessage", 1);
		Launch.Relaunch();
		// The wait lets the menu start before Play Phase 1.
		Launch.Run("wait 1", "send ButtonFunctions PlayPhase1");
		// Loading takes up to 2 s; one more frame runs the scene's first frame.
		RunUntil(() => Engine.ActiveScene == "Phase1", 2);
		Launch.Run("frames 1");
	}

	/// <summary>A round a second into play after the pan; unless spawning, only the zombies a test places come.</summary>
	static void Round(string weapons = "Pistol_9mm", int magazines = 3, int gold = 0, bool spawn = false)
	{
		Enter(weapons, magazines, gold, true);
		// Removing the InstantiateZombies component before play starts keeps waves out.
		if (!spawn) Object.Destroy(Launch.Get<InstantiateZombies>("InstantiateZombies"));
		// 5.6 s covers the pan, which G1 sees end between 5.4 s and eight frames later; play must
		// then be unpaused.
		Launch.Run("wait 5.6");
		Assert.False(GlobalVariables.Pause);
		Launch.Run("wait 1");
	}

	/// <summary>A zombie straight ahead, walking at the player along the aim.</summary>
	static Zombie Ahead(string kind = "Zombie1", float z = 15, float x = 0)
	{
		// Spawns the Resources prefab at (x, 0, z) and lists it on the field as the game's own
		// spawns are; one frame runs its start.
		var g = Object.Instantiate((GameObject)Resources.Load(kind), new Vector3(x, 0, z), Quaternion.identity);
		GlobalVariables.InstantiatedZombiesOnField.Add(g);
		Launch.Run("frames 1");
		return g.GetComponent<Zombie>();
	}

	/// <summary>
	/// A one-frame press of space fires a single shot with space-fired guns.
	/// </summary>
	static void Shot() => Launch.Run("key space down", "frames 1", "key space up");

	[Fact]
	public void G1_TheFirstRoundsIntroBubblePausesThenThePanRunsThenPlayBegins()
	{
		Enter("Pistol_9mm", 3, 0, false);
		// Without the seen flag, the bubble holds the game paused for the whole 10 s, and no
		// zombie arrives.
		Launch.Run("wait 10");
		Assert.True(Launch.Find("BubbleMessageCanvas").activeSelf);
		Assert.Equal("I have awaken my army. You can not stop me now! Muahaha", Text("BubbleText"));
		Assert.True(GlobalVariables.Pause && GlobalVariables.GamePause);
		Assert.Empty(GlobalVariables.InstantiatedZombiesOnField);

		// After the bubble is dismissed, the pan is still running at 5.4 s with play paused.
		Launch.Run("send BubbleMessageController DisableBubbleMessage", "wait 5.4");
		Assert.True(Launch.Find("PanCamera").activeSelf);
		Assert.False(Launch.Find("Main Camera").activeSelf);
		Assert.True(GlobalVariables.Pause);
		// Within eight more frames the main camera returns, play starts and the first zombie
		// appears.
		Launch.Run("frames 8");
		Assert.False(Launch.Find("PanCamera").activeSelf);
		Assert.Same(Camera.main.gameObject, Launch.Find("Main Camera"));
		Assert.True(Shown("MainCanvas") && GlobalVariables.ActiveWeapon.activeInHierarchy);
		Assert.False(GlobalVariables.Pause);
		Assert.Single(GlobalVariables.InstantiatedZombiesOnField);

		// Later rounds go straight to the pan.
		Launch.Run("send ButtonsScript RestartLevel", "frames 2");
		// On a restart the bubble stays off and the pan starts with play paused.
		Assert.False(Launch.Find("BubbleMessageCanvas").activeSelf);
		Assert.True(Launch.Find("PanCamera").activeSelf && GlobalVariables.Pause);
		Launch.Run("wait 5.6");
		Assert.False(GlobalVariables.Pause);
	}

	[Fact]
	public void G2_WavesWalkInTheGhostFollowsItsDeathShowsTheNextWaveAndTheFifthEndsPhase1()
	{
		// The spawner is kept so the real waves come.
		Round(spawn: true);
		var field = GlobalVariables.InstantiatedZombiesOnField;
		GameObject first = field.Single();
		// The first zombie spawns 14 to 30 units out and gets at least 0.9 units closer in 0.5 s.
		Assert.InRange(first.transform.position.z, 14, 30);
		float away = first.transform.position.magnitude;
		Launch.Run("wait 0.5");
		Assert.True(first.transform.position.magnitude < away - 0.9f);

		// The player's shots: every zombie on the field is hit hard enough to die.
		void Kill() { var started = field.ToList(); Launch.Run("frames 1"); foreach (GameObject z in started) z.SendMessage("ApplyDammage", 20f); }
		// Kill copies the field before its frame, so zombies spawned in that frame are not hit.
		// The loop kills the first wave's three as they come, waiting up to 3.1 s for each group;
		// killed counts them.
		for (int killed = 0; killed < 3; Kill())
		{
			RunUntil(() => field.Count > 0, 3.1f);
			killed += field.Count;
		}
		Launch.Run("frames 2");
		// After the three, the ghost is alone on the field, and the spawner's first sound has
		// played four times.
		Assert.Equal("GhostZombie", field.Single().tag);
		Assert.Equal(4, Plays("InstantiateZombies"));
		// The ghost's death shows its bubble and pauses the game until the bubble is dismissed.
		Kill();
		Launch.Run("frames 5");
		Assert.False(GlobalVariables.GhostZombieAlive);
		Assert.Equal("Aaahhhh!! I will be back!", Text("BubbleText"));
		Assert.True(GlobalVariables.GamePause);
		Launch.Run("send BubbleMessageController DisableBubbleMessage");
		Assert.False(GlobalVariables.Pause || GlobalVariables.GamePause);
		// Wave 2 then brings 4 zombies, one more than wave 1's three.
		RunUntil(() => Shown("WaveCanvas"), 5);
		Assert.Equal("WAVE 2", Text("WaveText"));
		Assert.Equal(4, GlobalVariables.ZombiesThisWave);

		// Kills everything every 10 frames, dismissing any bubble, for at most 1200 steps or until
		// the scene leaves Phase1.
		for (int f = 0; f < 200 * 6 && Engine.ActiveScene == "Phase1"; f++)
		{
			Launch.Run("frames 10");
			Kill();
			if (Launch.Find("BubbleMessageCanvas")?.activeSelf == true) Launch.Run("send BubbleMessageController DisableBubbleMessage");
		}
		Assert.Equal("Phase1_End", Engine.ActiveScene);
		// Each ghost pays gems equal to its arrival number (the reward test pays 3 with 3
		// arrived), so five ghosts give 1+2+3+4+5 = 15.
		Assert.Equal(1 + 2 + 3 + 4 + 5, PlayerPrefs.GetInt("GemsGained"));
		Assert.Equal(5, GlobalVariables.GhostZombiesArrived);
	}

	[Fact]
	public void G3_EachGunShootsTheZombieAheadForOneRoundAndTheKillIsPaidAndSaved()
	{
		Round("Pistol_9mm,Assault_ak47,ShotGun,MachineGun_1");
		// The Zombie7 kind survives one pistol shot; the zombie's sound at index 3 plays and a
		// blood splat lands up to 1.1 units in front of it.
		Zombie tough = Ahead("Zombie7");
		Shot();
		Assert.False(tough.death);
		Assert.Equal(1, Plays("ForZombie", 3));
		Assert.InRange(Launch.Find("BloodSplat(Clone)").transform.position.z, tough.transform.position.z - 1.1f, tough.transform.position.z);
		// Removing it keeps it from reaching the player during the gun loop.
		Object.Destroy(tough.gameObject);

		// Expected shot animation state for each gun, in Weapons order.
		string[] shoot = { "Pistol_Shoot", "AK47_Shoot", "shotgun_fire", "Shoot" };
		for (int w = 0; w < 4; w++)
		{
			Launch.Run("wait 1");
			Assert.Equal(GlobalConstants.Weapons[w], Weapon);
			// Values before the shot, so each check is relative.
			int skulls = GlobalVariables.SkullsGained, gold = GlobalVariables.GoldGained, rounds = Rounds[w], plays = Plays(Weapon, 1);
			Zombie zombie = Ahead(w == 2 ? "Zombie7" : "Zombie2"); // the shotgun's five rays take a zombie of 4
			Shot();
			Assert.True(zombie.death);
			Assert.Equal(rounds - 1, Rounds[w]);
			Assert.Equal(plays + 1, Plays(Weapon, 1));
			Assert.Equal(shoot[w], Anim(Weapon));
			// A Zombie2 kill pays 1 skull and 5 gold; Zombie7 pays 3 and 12. Both reach the saved
			// prefs at once.
			Assert.Equal(skulls + (w == 2 ? 3 : 1), PlayerPrefs.GetInt("SkullsGained"));
			Assert.Equal(gold + (w == 2 ? 12 : 5), PlayerPrefs.GetInt("GoldGained"));
			// The switch moves to the next gun in Weapons order, which the next step checks.
			Launch.Run("wait 1", "send SwitchWeapon switchWeapon");
		}
	}

	[Fact]
	public void G4_ReloadTakesASpareMagazineAnEmptyOnePromptsAndTheShotgunPumps()
	{
		Round("Pistol_9mm,ShotGun");
		// Holding space for 1 s fires at 0, 0.4 and 0.8 s: 12 - 3 = 9.
		Launch.Run("key space down", "wait 1", "key space up");
		Assert.Equal(9, Rounds[0]);
		Launch.Run("send RayCastShooting reloadWeapon", "frames 1");
		// Reload refills to 12 and spends one spare, 3 to 2, in both the global and the save.
		Assert.Equal((12, 2, 2), (Rounds[0], GlobalVariables.Weapons_Bullets_MagazinesInStart[0], PlayerPrefs.GetInt("Magazines_Pistol_9mm")));
		Assert.Equal(1, Plays("Pistol_9mm"));
		// The reload takes between 1.1 and 1.3 s; meanwhile the button is off and space fires
		// nothing.
		Assert.False(Launch.Get<Button>("ReloadButton").interactable);
		Launch.Run("key space down", "wait 1.1", "key space up");
		Assert.Equal(12, Rounds[0]); // no shot while reloading
		Launch.Run("wait 0.2");
		Assert.True(Launch.Get<Button>("ReloadButton").interactable);

		// An empty magazine with spares left shows the reload popup.
		Rounds[0] = 0;
		Launch.Run("frames 1");
		Assert.True(Shown("ReloadPopupCanvas"));
		Assert.Equal("Reload-SwitchWeapon", Launch.Get<Animation>("ReloadButton").state);
		// With shake enabled, one frame of acceleration (2, 1, 0) reloads and closes the popup.
		GlobalVariables.EnableShakeToReload = true;
		Launch.Run("accel 2 1 0", "frames 1", "accel 0 0 0");
		Assert.Equal(12, Rounds[0]);
		Assert.False(Shown("ReloadPopupCanvas"));

		// On the shotgun, 1 s of holding fires once, 6 to 5.
		Launch.Run("wait 1.3", "send SwitchWeapon switchWeapons", "wait 1", "key space down", "wait 1", "key space up");
		Assert.Equal("ShotGun", Weapon);
		Assert.Equal(5, Rounds[2]); // one shot, then the pump holds fire
		Assert.Equal(("shotgun_reload", 1), (Anim("ShotGun"), Plays("ShotGun")));
		// After the pump, another second fires one more, 5 to 4.
		Launch.Run("key space down", "wait 1", "key space up");
		Assert.Equal(4, Rounds[2]);

		// The reload prompt, then a switch to a loaded gun with no spare magazine: that gun fires.
		GlobalVariables.Weapons_Bullets_MagazinesInStart[2] = 0;
		// Back on the pistol, emptying it shows the reload popup; switching to the still-loaded
		// shotgun fires once, 4 to 3.
		Launch.Run("wait 1", "send SwitchWeapon switchWeapons", "wait 1");
		Rounds[0] = 0;
		Launch.Run("frames 1");
		Assert.True(Shown("ReloadPopupCanvas"));
		Launch.Run("send SwitchWeapon switchWeapons", "wait 1", "key space down", "frames 1", "key space up");
		Assert.Equal(3, Rounds[2]);
	}

	[Fact]
	public void ReloadIsRefusedWithAFullMagazineOrNoSpare()
	{
		// Zero spares for every gun.
		Round(magazines: 0);
		Launch.Run("send RayCastShooting reloadWeapon", "frames 1");
		// With a full magazine, reload only plays the button's sound.
		Assert.Equal(1, Plays("ReloadButton"));
		Shot();
		Launch.Run("send RayCastShooting reloadWeapon", "frames 1");
		// After one shot, 11 rounds and no spare: a second refusal sound, no refill and no popup.
		Assert.Equal((11, 2), (Rounds[0], Plays("ReloadButton")));
		Assert.False(Shown("ReloadPopupCanvas"));
	}

	[Fact]
	public void G5_ThePlusButtonCyclesAllGunsTheSwitchFollowsTheLoadoutAndADryGunPromptsIt()
	{
		Round("Pistol_9mm,ShotGun,HE_Grenade", magazines: 0);
		foreach (string next in new[] { "Assault_ak47", "ShotGun", "MachineGun_1", "HE_Grenade", "Pistol_9mm" })
		{
			// switchWeapon cycles all five guns in Weapons order, including ones not owned, with
			// one gun object active at a time.
			Launch.Run("send SwitchWeapon switchWeapon", "frames 1");
			Assert.Equal(next, Weapon);
			Assert.True(GlobalVariables.ActiveWeapon.activeInHierarchy);
			Assert.Single(Launch.Get<SwitchWeapon>("SwitchWeapon").Guns, g => g != null && g.activeSelf);
		}
		// The loadout: primary, pistol, grenade; an empty slot is passed over.
		foreach (string next in new[] { "HE_Grenade", "ShotGun", "Pistol_9mm" })
		{
			Launch.Run("send SwitchWeapon switchWeapons", "frames 1");
			Assert.Equal(next, Weapon);
		}
		// LastWeaponUsed lists the loadout by slot: primary, pistol, grenade.
		Assert.Equal(new[] { "ShotGun", "Pistol_9mm", "HE_Grenade" }, GlobalVariables.LastWeaponUsed);
		// With the grenade slot emptied, two presses from the pistol go to the shotgun and back to
		// the pistol.
		GlobalVariables.My_Weapons_InGame[2] = null;
		Launch.Run("send SwitchWeapon switchWeapons", "send SwitchWeapon switchWeapons", "frames 1");
		Assert.Equal("Pistol_9mm", Weapon);

		// A dry pistol with no spares shows the switch popup, and switching closes it.
		Rounds[0] = 0;
		Launch.Run("frames 2");
		Assert.True(Shown("SwitchWeaponPopupCanvas"));
		Assert.Equal("Reload-SwitchWeapon", Launch.Get<Animation>("SwitchWeaponButton").state);
		Launch.Run("send SwitchWeapon switchWeapons", "frames 1");
		Assert.False(Shown("SwitchWeaponPopupCanvas"));
	}

	[Fact]
	public void G6_AThrownGrenadeBlastsTheZombiesInItsRangeFor7()
	{
		Round("Pistol_9mm,HE_Grenade");
		GlobalVariables.GamePause = true; // the zombies hold still
		// near stands straight ahead at 17; far is 12 units to the side, out of the blast.
		Zombie near = Ahead("Zombie7", 17), far = Ahead("Zombie7", 17, 12);
		GlobalVariables.GhostZombiesArrived = 3;
		Zombie ghost = Ahead("GhostZombie", 18); // 8 health: the blast leaves it 1
		// Two seconds of switching and waiting bring the grenade up and ready.
		Launch.Run("send SwitchWeapon switchWeapons", "wait 1");
		Shot();
		// Throwing spends one of 3: 2 loaded, and the saved Grenades count is also 2.
		Assert.Equal(2, Rounds[4]);
		Assert.Equal("Grenade_Fire", Anim("HE_Grenade"));
		// By 1.6 s the hand grenade hides and a thrown one exists; it explodes within 2.2 s more.
		Launch.Run("wait 1.6");
		Assert.False(Launch.Find("InHandGrenade").activeSelf);
		Assert.Equal(2, PlayerPrefs.GetInt("Grenades"));
		Assert.NotNull(Launch.Find("HE_Grenade(Clone)"));
		RunUntil(() => near.death, 2.2f);
		Assert.False(far.death);
		Assert.Null(Launch.Find("HE_Grenade(Clone)"));
		Assert.NotNull(Launch.Find("Explosion(Clone)"));
		Assert.Equal(3, PlayerPrefs.GetInt("SkullsGained")); // Zombie7: 4 health, 3 skulls

		// A second grenade far from the ghost leaves it alone.
		ghost.transform.position = new Vector3(-40, 0, 18);
		// The second throw spends another grenade, 2 to 1.
		Launch.Run("wait 1");
		Shot();
		Launch.Run("wait 4");
		Assert.Equal(1, Rounds[4]);
		Assert.False(ghost.death);
	}

	[Fact]
	public void G7_RunningDryOpensAFiveSecondBuyWindowAndBuyingInItResumesAfter321()
	{
		// No spares and 45 gold.
		Round(magazines: 0, gold: 45);
		Rounds[0] = 0;
		Launch.Run("frames 2");
		Assert.True(Shown("AmmoEmptyCanvas"));
		// Running dry opens the buy window and stops time.
		Assert.Equal(0, Time.timeScale);
		// In the in-game buy menu the empty primary slot is disabled and the pistol's magazine
		// costs 20.
		Launch.Run("wait 1", "send ButtonsScript inGameBuyMenuOpen", "click SelectWeaponSecondaryButton");
		Assert.False(Launch.Get<Button>("SelectWeaponPrimaryButton").interactable);
		Assert.Equal(("Pistol_9mm", "20"), (Text("BuyAmmoTitleText"), Text("BuyAmmoGoldText")));
		float left = Launch.Get<Image>("RedBuyImage").fillAmount;
		Launch.Run("send ButtonsScript inGameBuyFinally", "wait 2");
		Assert.Equal(left, Launch.Get<Image>("RedBuyImage").fillAmount, 2); // the window waits while the menu is open
		// 45 - 20 = 25 and one spare magazine, in the saves.
		Assert.Equal((1, 25), (PlayerPrefs.GetInt("Magazines_Pistol_9mm"), PlayerPrefs.GetInt("GoldGained")));
		// The on-screen buy takes the second 20, leaving 5; the next buy fails.
		Launch.Run("send ButtonsScript inGameBuyMenuClose", "send ButtonsScript buyAmmoDuringPlay", "frames 1");
		Assert.Equal(("Purchased!", "2"), (Text("ErrorText"), Text("MagazineText")));
		Launch.Run("send ButtonsScript buyAmmoDuringPlay", "frames 1");
		Assert.Equal("Low Resources", Text("ErrorText"));

		// When the window ends with ammo bought, a 3-2-1 countdown shows instead of game over,
		// with play paused.
		RunUntil(() => Shown("TimerCanvas"), 4.5f);
		Assert.False(Shown("AmmoEmptyCanvas") || Shown("GameOverCanvas"));
		Assert.True(Launch.Find("_3Text").activeSelf && GlobalVariables.Pause);
		// 3 shows at the start and 1 after 2.1 s; about a second later time resumes, and the
		// reload popup offers the bought magazine.
		Launch.Run("wait 2.1");
		Assert.True(Launch.Find("_1Text").activeSelf);
		Launch.Run("wait 1");
		Assert.False(Shown("TimerCanvas") || GlobalVariables.Pause);
		Assert.Equal(1, Time.timeScale);
		Assert.True(Shown("ReloadPopupCanvas"));
	}

	[Fact]
	public void G7_NotBuyingInTheWindowIsGameOver()
	{
		Round(magazines: 0);
		Rounds[0] = 0;
		// With no gold the buy fails at once.
		Launch.Run("frames 2", "send ButtonsScript buyAmmoDuringPlay", "frames 1");
		Assert.Equal("Low Resources", Text("ErrorText"));
		// Game over comes between 4.9 and 5.1 s into the window, and time runs again.
		Launch.Run("wait 4.9");
		Assert.False(Shown("GameOverCanvas"));
		Launch.Run("wait 0.2");
		Assert.True(Shown("GameOverCanvas"));
		Assert.False(Shown("AmmoEmptyCanvas"));
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void G8_AZombieClimbingThePickupEndsTheRoundReportsTheSkullsAndEveryOtherEndShowsAnAd()
	{
		// Two ends in a row; the interstitial ad shows only on the first.
		for (int round = 0; round < 2; round++)
		{
			if (round == 0) Round();
			else
			{
				// The restart brings a new spawner, so it is removed again before play.
				Launch.Run("send ButtonsScript RestartLevel", "frames 2");
				Object.Destroy(Launch.Get<InstantiateZombies>("InstantiateZombies"));
				Launch.Run("wait 5.6");
			}
			Assert.False(GlobalVariables.GameOver);
			Zombie zombie = Ahead();
			// Waits up to 6 s for the zombie to become a child of PickUp_Base and climb.
			RunUntil(() => zombie.transform.parent != null, 6);
			Assert.Equal("PickUp_Base", zombie.transform.parent.name);
			Assert.Equal("Climb", zombie.GetComponent<Animator>().state);
			// The round is over within 3.5 s of the climb starting.
			string printed = Launch.Printed("wait 3.5");
			Assert.True(GlobalVariables.GameOver && GlobalVariables.Pause && Shown("GameOverCanvas"));
			// Nothing was earned, so the summary shows zeros and a score of 0 is reported.
			Assert.Equal(("0", "0", "0"), (Text("UrSkulls"), Text("UrGold"), Text("UrGems")));
			Assert.Equal(1, Plays("ForZombie", 4));
			Assert.Contains("Play Games: score 0 reported to YOUR_LEADERBOARD_ID", printed);
			Assert.Equal(round == 0, printed.Contains("Showing Interstitial Ad"));
		}
	}

	[Fact]
	public void G9_PauseStopsTimeAndSoundSetsTheSensitivityAndRestartsOrLeaves()
	{
		Round();
		Zombie zombie = Ahead();
		// Pause sets time scale and volume to 0, so the zombie does not move during the second.
		Launch.Run("send ButtonsScript Pause", "frames 1");
		Vector3 at = zombie.transform.position;
		Launch.Run("wait 1");
		Assert.Equal(at, zombie.transform.position);
		Assert.Equal((0f, 0f), (Time.timeScale, AudioListener.volume));
		Assert.True(Shown("PauseCanvas") && GlobalVariables.GamePause);
		Assert.Equal(50, Launch.Get<Slider>("SensitivitySlider").value);
		// Slider 80 becomes sensitivity 0.8 on the player's MouseLooker and in the save.
		Launch.Run("set SensitivitySlider 80");
		Assert.Equal(0.8f, Launch.Get<MouseLooker>("Player").XSensitivity);
		Assert.Equal(0.8f, PlayerPrefs.GetFloat("Sensitivity"));
		// Unpausing restores both to 1, and the zombie moves again.
		Launch.Run("send ButtonsScript UnPause", "frames 1");
		Assert.Equal((1f, 1f), (Time.timeScale, AudioListener.volume));
		Assert.False(Shown("PauseCanvas") || GlobalVariables.Pause);
		Assert.NotEqual(at, zombie.transform.position);

		// A restart from pause reloads Phase1 at time scale 1 with an empty field.
		Launch.Run("send ButtonsScript Pause", "send ButtonsScript RestartLevel", "frames 2");
		Assert.Equal(("Phase1", 1f), (Engine.ActiveScene, Time.timeScale));
		Assert.Empty(GlobalVariables.InstantiatedZombiesOnField);
		// The 6 s wait passes the pan before pausing to leave.
		Launch.Run("wait 6", "send ButtonsScript Pause", "send ButtonsScript GotoMainMenu", "frames 1");
		Assert.Equal("MainMenu", Engine.ActiveScene);
	}

	[Fact]
	public void G10_TheShopOpensFromThePauseMenuAndItsButtonsReachTheStore()
	{
		Round();
		Launch.Run("send ButtonsScript Pause", "send ButtonsScript BuyMenu");
		Assert.True(Shown("StoreCanvas") && GlobalVariables.GamePause);
		Assert.Equal(1, Time.timeScale); // the shop's animations run
		Assert.Equal(("StorePanelOpen", "StorePanelOpen1"), (Anim("StorePanel"), Anim("StorePanelReal")));
		foreach (string button in new[] { "IAP_Bag_Gold", "IAP_Bucket_Gold", "IAP_Barrel_Gold", "IAP_Handful_Gems", "IAP_Pile_Gems", "IAP_Mountain_Gems", "IAP_RemoveAds" })
			Assert.Contains("Purchasing product", Launch.Printed("send ButtonsScript " + button, "frames 1"));
		Assert.Equal("Purchase Failed !!", Text("IAPPurchaseStatusText"));
		Launch.Run("send ButtonsScript exitBuyMenu", "wait 1.1");
		Assert.False(Shown("StoreCanvas"));
		Assert.Equal("StorePanelClose", Anim("StorePanel"));
		Assert.True(Shown("PauseCanvas") && Time.timeScale == 0); // back to the pause menu
		Launch.Run("send ButtonsScript UnPause");
		Assert.False(GlobalVariables.Pause || GlobalVariables.GamePause);
	}

	[Fact]
	public void G11_InGameFacebookAsksThenOpensTheMenusFacebookCanvas()
	{
		Round();
		Launch.Run("send ButtonsScript openFacebookConfirmation");
		Assert.Equal("PopUp_Animator", Anim("FacebookConfirmationPanel"));
		Launch.Run("send ButtonsScript closeFacebookConfirmation");
		Assert.Equal("PopDown_Animator", Anim("FacebookConfirmationPanel"));
		// Opened from the pause screen: the menu comes with its sound and unpaused.
		Launch.Run("send ButtonsScript Pause", "send ButtonsScript openFacebook", "wait 1.05");
		// The loading canvas shows at 1.05 s, and the menu loads within 1 s more.
		Assert.True(Shown("LoadingCanvas"));
		RunUntil(() => Engine.ActiveScene == "MainMenu", 1);
		Launch.Run("frames 1");
		// The menu's first frame opens the Facebook canvas, restores sound and play, and clears
		// OpenFacebook_InGame.
		Assert.True(Shown("FacebookCanvas"));
		Assert.Equal(1f, AudioListener.volume);
		Assert.False(GlobalVariables.Pause || GlobalVariables.GamePause);
		Assert.False(GlobalVariables.OpenFacebook_InGame);
		// With the flag cleared, a later plain load does not open the canvas.
		Launch.Run("load MainMenu", "frames 1");
		Assert.False(Shown("FacebookCanvas"));
	}

	[Fact]
	public void G12_MouseAndTouchTurnThePlayerAndTiltTheCamera()
	{
		Round();
		Transform player = Launch.Find("Player").transform, cam = Launch.Find("Main Camera").transform;
		// Each frame of Mouse X 1 turns the player by 0.5 from sensitivity 0.5 plus 2: 10 frames
		// give 25 degrees.
		Launch.Run("axis \"Mouse X\" 1", "frames 10", "axis \"Mouse X\" 0");
		Assert.Equal(10 * (0.5f + 2), player.eulerAngles.y, 2); // MouseLooker and CameraSwipeLook both turn it
		Launch.Run("axis \"Mouse Y\" 1", "frames 4", "axis \"Mouse Y\" 0");
		// Four frames of Mouse Y 1 pitch the camera up by 4 × 2.5 = 10 degrees, read as 350.
		Assert.Equal(360 - 4 * (0.5f + 2), cam.localEulerAngles.x, 2);
		// The touch drag of (-100, -100) adds 0.5 degrees to both angles, 25 to 25.5 and 350 to
		// 350.5.
		Launch.Run("touch began 600 300", "frames 1", "touch moved 500 200", "frames 2");
		Assert.Equal(25 + 0.5f, player.eulerAngles.y, 2);
		Assert.Equal(360 - 10 + 0.5f, cam.localEulerAngles.x, 2);
	}

	[Fact]
	public void G13_BloodFadesAndGoesExplosionsSoundAndGoFlaresFaceTheCamera()
	{
		Round();
		Ahead("Zombie7");
		Shot();
		// The splat stays opaque through 4.9 s, is about half faded by 6.4 s, and is gone by 8.2
		// s.
		Renderer blood = Launch.Get<Renderer>("BloodSplatFade");
		Launch.Run("wait 4.9");
		Assert.Equal(1, blood.material.color.a);
		Launch.Run("wait 1.5");
		Assert.Equal(0.5f, blood.material.color.a, 1);
		Launch.Run("wait 1.8");
		Assert.Null(Launch.Find("BloodSplat(Clone)"));

		// An explosion plays its sound in its first frame and is removed after about 2 s.
		Object.Instantiate(Resources.Load("Explosion"));
		Launch.Run("frames 1");
		Assert.Equal(1, Plays("Explosion(Clone)"));
		Launch.Run("wait 2.05");
		Assert.Null(Launch.Find("Explosion(Clone)"));

		Transform flare = Launch.Find("Flare").transform;
		// A dot product above 0.9999 means the flare's forward points at the camera.
		Assert.True(Vector3.Dot(flare.forward, (Camera.main.transform.position - flare.position).normalized) > 0.9999f);
	}

	[Fact]
	public void FireIsPacedByEachGunsDelayAndEachShotSpendsOneRound()
	{
		Round("Pistol_9mm,MachineGun_1");
		Launch.Run("key space down", "wait 2", "key space up");
		// Two seconds of holding fires at 0, 0.4, 0.8, 1.2 and 1.6 s: 5 shots, 12 to 7.
		Assert.Equal((7, 5), (Rounds[0], Plays("Pistol_9mm", 1))); // 0.4 s apart
		Launch.Run("send SwitchWeapon switchWeapons", "wait 1", "send RayCastShooting pointerDown", "wait 2", "send RayCastShooting pointerUp", "wait 1");
		// The on-screen fire button paces the machine gun at 0.08 s: 24 shots in 2 s, taking 50
		// rounds down to 26.
		Assert.Equal((26, 24), (Rounds[3], Plays("MachineGun_1", 1))); // the fire button: 0.08 s apart
	}

	[Fact]
	public void EverySixthKillByABulletAddsAmmoAndKillsPayByKindTheGhostInGems()
	{
		Round();
		for (int kill = 1; kill <= 6; kill++)
		{
			// Each zombie is placed apart in x and z so each bullet touches only its own target.
			Zombie zombie = Ahead("Zombie1", 10 + 2 * kill, 3 * kill);
			// A sphere tagged Bullet placed on the zombie kills it on the next frame.
			SceneKit.Obj("Bullet").Tagged("Bullet").Sphere(0.2f).transform.position = zombie.transform.position;
			Launch.Run("frames 1");
			Assert.True(zombie.death);
			// Bullet kills 1 to 5 leave AmmoWeHave at 100, and the sixth adds 10.
			Assert.Equal(kill < 6 ? 100 : 110, GlobalVariables.AmmoWeHave);
		}
		Assert.Equal(" x 10", Launch.Get<TextMesh>("Ammo3DText(Clone)").text);

		// Zombie1 to Zombie7 and then the ghost, each killed by a 20-damage message rather than a
		// bullet.
		for (int kind = 0; kind < 8; kind++)
		{
			int skulls = GlobalVariables.SkullsGained, gold = GlobalVariables.GoldGained, gems = GlobalVariables.GemsGained;
			GlobalVariables.GhostZombiesArrived = 3;
			Ahead(kind < 7 ? "Zombie" + (kind + 1) : "GhostZombie").SendMessage("ApplyDammage", 20f);
			// Each kind pays its skulls and gold from the constant tables, straight into the save;
			// only the ghost pays gems, 3 with 3 arrived.
			Assert.Equal(skulls + GlobalConstants.SkullsEarned[kind], PlayerPrefs.GetInt("SkullsGained"));
			Assert.Equal(gold + GlobalConstants.GoldEarned[kind], PlayerPrefs.GetInt("GoldGained"));
			Assert.Equal(gems + (kind < 7 ? 0 : 3), PlayerPrefs.GetInt("GemsGained"));
		}
		Assert.Equal(110, GlobalVariables.AmmoWeHave); // kills by the gun's ray are counted, never rewarded with ammo
	}
}
