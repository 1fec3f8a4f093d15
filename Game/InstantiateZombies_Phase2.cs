using UnityEngine;

/// <summary>
/// Keeps zombies coming around the pickup in Phase 2. Zombie removes those left 25 units behind and
/// lowers ZombiesInstantiated, so new ones take their place.
/// </summary>
public class InstantiateZombies_Phase2 : MonoBehaviour {

	public static GameObject PickUp;
	public static int ZombiesInstantiated;
	public int MaxZombies = 6;
	public float SpawnDelay = 1.5f;
	public float SpawnDistance = 15f;
	public float SpawnBehind = 20f;
	float timer;

	void Start () {
		// A new round: Phase 2, nothing carried over from a game over or a pause.
		GlobalVariables.Phase = 2;
		GlobalVariables.GameOver = false;
		GlobalVariables.GamePause = false;
		GlobalVariables.Pause = false;
		ZombiesInstantiated = 0;
		PickUp = GameObject.Find ("PickUp");
	}

	void Update () {
		if (GlobalVariables.GamePause || GlobalVariables.GameOver)
			return;
		timer += Time.deltaTime;
		if (timer >= SpawnDelay && ZombiesInstantiated < MaxZombies) {
			timer = 0;
			// To one side, and ahead of the pickup, so the zombie runs at it as it passes, or behind it,
			// where it starts slower than the pickup and falls 25 units back.
			Vector3 side = PickUp.transform.right * Random.Range (-SpawnDistance, SpawnDistance);
			float along = Random.Range (0, 2) == 0 ? SpawnDistance : -SpawnBehind;
			Vector3 position = PickUp.transform.position + PickUp.transform.forward * along + side;
			GameObject zombie = Instantiate (Resources.Load ("Zombie" + Random.Range (1, 8)) as GameObject, position, Quaternion.identity);
			GlobalVariables.InstantiatedZombiesOnField.Add (zombie);
			ZombiesInstantiated++;
		}
	}
}
