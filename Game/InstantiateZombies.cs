using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Phase 1's spawner, on the "InstantiateZombies" object (Zombie plays its AudioSource on each
/// arrival). Starts a clean round, sends the wave's zombies a few seconds apart, the ghost zombie
/// once the wave is killed, and the next wave when the ghost's death raises showWaveNumber.
/// Zombies come ahead of this object with no rotation, so each walks straight at ForZombie.
/// </summary>
public class InstantiateZombies : MonoBehaviour {

	public float SpawnDelay = 3f;
	public float SpawnWidth = 8f;
	public float SpawnDepth = 5f;
	public float WaveShowTime = 3f;

	GameObject WaveCanvas, WaveText;

	void Start () {
		// A new round: Phase 1, nothing carried over from an earlier round or a game over.
		GlobalVariables.Phase = 1;
		GlobalVariables.GameOver = false;
		GlobalVariables.GamePause = false;
		GlobalVariables.HE_Grenade_Detonated = false;
		GlobalVariables.WaveNumber = 0;
		GlobalVariables.showWaveNumber = false;
		GlobalVariables.ZombiesKilled = 0;
		GlobalVariables.ZombiesKilledForGhost = 0;
		GlobalVariables.SkullsGainedHere = 0;
		GlobalVariables.SkullsForGhost = 0;
		GlobalVariables.GhostZombieAlive = false;
		GlobalVariables.GhostZombiesArrived = 0;
		GlobalVariables.GhostZombieskilled = 0;
		GlobalVariables.InstantiatedZombiesOnField.Clear ();

		WaveCanvas = GameObject.Find ("WaveCanvas");
		WaveText = GameObject.Find ("WaveText");
		StartCoroutine (spawnWave ());
	}

	void Update () {
		// The wave is killed: its ghost comes.
		if (GlobalVariables.ZombiesKilledForGhost >= GlobalVariables.ZombiesThisWave && !GlobalVariables.GhostZombieAlive) {
			GlobalVariables.ZombiesKilledForGhost = 0;
			GlobalVariables.GhostZombiesArrived++;
			GlobalVariables.GhostZombieAlive = true;
			GlobalVariables.GhostZombieHealth = GlobalConstants.GhostZombieHealth_PerWave [GlobalVariables.GhostZombiesArrived - 1];
			spawn ("GhostZombie");
		}

		// The ghost is dead and WaveNumber raised: show it and send the next wave.
		if (GlobalVariables.showWaveNumber) {
			GlobalVariables.showWaveNumber = false;
			StartCoroutine (showWave ());
			StartCoroutine (spawnWave ());
		}
	}

	IEnumerator spawnWave () {
		GlobalVariables.ZombiesThisWave = GlobalConstants.ZombiesInEachWave [GlobalVariables.WaveNumber];
		for (int i = 0; i < GlobalVariables.ZombiesThisWave; i++) {
			yield return new WaitForSeconds (SpawnDelay);
			// None come during the intro, a bubble, a pause or after game over.
			while (GlobalVariables.Pause || GlobalVariables.GamePause || GlobalVariables.GameOver) {
				yield return null;
			}
			spawn ("Zombie" + Random.Range (1, 8));
		}
	}

	void spawn (string zombieName) {
		Vector3 position = transform.position + new Vector3 (Random.Range (-SpawnWidth, SpawnWidth), 0, Random.Range (-SpawnDepth, SpawnDepth));
		GameObject zombie = Instantiate (Resources.Load (zombieName) as GameObject, position, Quaternion.identity);
		GlobalVariables.InstantiatedZombiesOnField.Add (zombie);
	}

	IEnumerator showWave () {
		WaveText.GetComponent<Text> ().text = "WAVE " + (GlobalVariables.WaveNumber + 1);
		WaveCanvas.GetComponent<Canvas> ().enabled = true;
		yield return new WaitForSeconds (WaveShowTime);
		WaveCanvas.GetComponent<Canvas> ().enabled = false;
	}
}
