/// <summary>
/// Fixed game numbers. Every per-weapon array is indexed like Weapons: 0 pistol, 1 AK47,
/// 2 shotgun, 3 machine gun, 4 grenade. SwitchWeapon and _3DWeaponsController rely on this order.
/// </summary>
public static class GlobalConstants {

	public static string[] Weapons = {"Pistol_9mm", "Assault_ak47", "ShotGun", "MachineGun_1", "HE_Grenade"};

	// Rounds in one magazine. The grenade's entry is the grenades given per "magazine".
	public static int[] Weapons_Bullets_Magazine = {12, 30, 6, 50, 1};

	// Gold for one spare magazine, or for one grenade.
	public static int[] Weapons_Bullets_MagazinePrice = {20, 40, 35, 60, 25};

	// Seconds between two shots (the grenade throw itself takes 1.5 s).
	public static float[] Weapons_Fire_DelayTime = {0.4f, 0.12f, 0.9f, 0.08f, 2f};

	// Seconds a reload blocks firing. The shotgun's entry is also its pump time after each shot.
	public static float[] Weapons_Reload_Time = {1.2f, 2f, 0.5f, 2.5f, 1f};

	// Skulls needed before a weapon can be bought.
	public static int[] Weapons_Skulls_Required = {0, 20, 40, 80, 10};

	// Price of each weapon, paid in the currency of the same index.
	public static int[] Weapons_Price = {0, 500, 800, 15, 300};
	public static string[] Weapons_Price_CurrencyType = {"Gold", "Gold", "Gold", "Gems", "Gold"};

	// Spec bars in the weapon browser, 0 to 100.
	public static int[] Weapons_Specs_Attack = {30, 70, 45, 95, 20};
	public static int[] Weapons_Specs_Damage = {25, 55, 90, 70, 100};
	public static int[] Weapons_Specs_Ammo = {30, 70, 25, 100, 10};

	// Zombie1 to Zombie7 (index 0 to 6).
	public static float[] ZombieHealth = {1f, 1f, 2f, 2f, 3f, 3f, 4f};

	// Zombie1 to Zombie7, then the ghost zombie at index 7.
	public static int[] GoldEarned = {5, 5, 8, 8, 10, 10, 12, 25};
	public static int[] SkullsEarned = {1, 1, 1, 2, 2, 2, 3, 5};

	// Ghost health by its arrival, read at GhostZombiesArrived-1.
	public static float[] GhostZombieHealth_PerWave = {5f, 6f, 8f, 9f, 10f, 12f};

	// Ammo added on every sixth kill, read at GlobalVariables.LevelCounter.
	public static int[] AmmoFound = {10, 15, 20};

	// Zombies in each wave, read at GlobalVariables.WaveNumber (each ghost kill moves to the next).
	public static int[] ZombiesInEachWave = {3, 4, 5, 6, 7, 8};
}
