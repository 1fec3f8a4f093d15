using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Game state shared by every scene, and its saving through PlayerPrefs. Per-weapon arrays are
/// indexed like GlobalConstants.Weapons. The loadouts have three slots: 0 primary, 1 pistol,
/// 2 grenade.
/// </summary>
public static class GlobalVariables {

	// Player resources
	public static int SkullsGained;
	public static int GoldGained;
	public static int GemsGained;
	public static int PhasesUnlocked = 1;
	public static int RemoveAds;
	public static float ControlSensitivity;
	public static bool EnableShakeToReload;
	public static float minShake_reload = 3f;

	// Weapons
	public static List<string> My_Weapons = new List<string>();
	public static string[] My_Weapons_InGame = new string[3];
	public static string[] LastWeaponUsed = new string[3];
	public static GameObject ActiveWeapon;
	public static GameObject bulletsParticles;
	public static int WeaponNumber;
	// Rounds left in each weapon's magazine; slot 4 is the grenade count.
	public static int[] Weapon_AmmoWeHave = new int[5];
	// Spare magazines of each weapon.
	public static int[] Weapons_Bullets_MagazinesInStart = new int[5];
	public static int AmmoWeHave;
	public static bool HE_Grenade_Detonated;

	// Scenes and flow
	public static string CurrentScene = "";
	public static int Phase;
	public static bool Phase1End;
	public static bool Pause;
	public static bool GamePause;
	public static bool GameOver;
	public static float PanAnimationEnd;
	public static int MainBubbleMessage;
	public static bool runPlayed;
	public static bool OpenFacebook_InGame;
	public static bool firstTimeFlag = true;
	public static bool IAP_FirstTimeFlag = true;
	public static bool purchasingFromStore;
	public static int ShowAd;

	// Zombies and waves
	public static List<GameObject> InstantiatedZombiesOnField = new List<GameObject>();
	public static int LevelCounter;
	public static int WaveNumber;
	public static bool showWaveNumber;
	public static int ZombiesThisWave;
	public static int ZombiesKilled;
	public static int ZombiesKilledForGhost;
	public static int SkullsGainedHere;
	public static int SkullsForGhost;
	public static bool GhostZombieAlive;
	public static float GhostZombieHealth;
	public static int GhostZombiesArrived;
	public static int GhostZombieskilled;

	/// <summary>
	/// Stores the owned weapons as one comma-joined string.
	/// </summary>
	public static void saveWeapons()
	{
		PlayerPrefs.SetString("My_Weapons", string.Join(",", My_Weapons.ToArray()));
	}

	/// <summary>
	/// Replaces the owned weapons with the saved ones.
	/// </summary>
	public static void loadWeapons()
	{
		My_Weapons.Clear();
		string saved = PlayerPrefs.GetString("My_Weapons", "");
		string[] names = saved.Split(',');
		for (int i = 0; i < names.Length; i++)
		{
			if (names[i].Length > 0)
			{
				My_Weapons.Add(names[i]);
			}
		}
	}

	public static void saveResources()
	{
		PlayerPrefs.SetInt("SkullsGained", SkullsGained);
		PlayerPrefs.SetInt("GoldGained", GoldGained);
		PlayerPrefs.SetInt("GemsGained", GemsGained);
		PlayerPrefs.SetInt("PhasesUnlocked", PhasesUnlocked);
		PlayerPrefs.SetInt("RemoveAds", RemoveAds);
		PlayerPrefs.SetFloat("Sensitivity", ControlSensitivity);

		for (int i = 0; i < GlobalConstants.Weapons.Length; i++)
		{
			PlayerPrefs.SetInt("Magazines_" + GlobalConstants.Weapons[i], Weapons_Bullets_MagazinesInStart[i]);
		}
		PlayerPrefs.SetInt("Grenades", Weapon_AmmoWeHave[4]);
	}

	public static void loadResources()
	{
		SkullsGained = PlayerPrefs.GetInt("SkullsGained", 0);
		GoldGained = PlayerPrefs.GetInt("GoldGained", 0);
		GemsGained = PlayerPrefs.GetInt("GemsGained", 0);
		PhasesUnlocked = PlayerPrefs.GetInt("PhasesUnlocked", 1);
		RemoveAds = PlayerPrefs.GetInt("RemoveAds", 0);
		ControlSensitivity = PlayerPrefs.GetFloat("Sensitivity", 0f);
	}

	/// <summary>
	/// Spare magazines start at 3 for each gun (none for the grenade, which is bought one by one)
	/// and grenades at 3 when nothing was saved yet.
	/// </summary>
	public static void loadWeapons_Magazines()
	{
		for (int i = 0; i < GlobalConstants.Weapons.Length; i++)
		{
			int startMagazines = 3;
			if (GlobalConstants.Weapons[i].Equals("HE_Grenade"))
			{
				startMagazines = 0;
			}
			Weapons_Bullets_MagazinesInStart[i] = PlayerPrefs.GetInt("Magazines_" + GlobalConstants.Weapons[i], startMagazines);
		}
		Weapon_AmmoWeHave[4] = PlayerPrefs.GetInt("Grenades", 3);
	}

	/// <summary>
	/// Fills each empty loadout slot with the first owned weapon of its kind. A slot already set
	/// stays as it is.
	/// </summary>
	public static void checkStartupWeapons()
	{
		for (int i = 0; i < My_Weapons.Count; i++)
		{
			string weapon = My_Weapons[i];
			if (My_Weapons_InGame[0] == null && (weapon.Equals("Assault_ak47") || weapon.Equals("ShotGun") || weapon.Equals("MachineGun_1")))
			{
				My_Weapons_InGame[0] = weapon;
			}
			else if (My_Weapons_InGame[1] == null && weapon.Equals("Pistol_9mm"))
			{
				My_Weapons_InGame[1] = weapon;
			}
			else if (My_Weapons_InGame[2] == null && weapon.Equals("HE_Grenade"))
			{
				My_Weapons_InGame[2] = weapon;
			}
		}
	}
}
