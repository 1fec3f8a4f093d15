using UnityEngine;

/// <summary>
/// One zombie of the horde in the Phase 1 ending. The horde starts running a few seconds into the
/// scene, which lets the camera come back, and goes when the scene fades out.
/// </summary>
public class Phase1End_Zombies : MonoBehaviour {

	public static bool KillPhase1Zombies;
	public float RunDelay = 3f;
	public float RunSpeed = 5f;

	void Start () {
		// Statics outlive scene loads, and Phase 1's last ghost kill leaves the game paused.
		KillPhase1Zombies = false;
		GlobalVariables.runPlayed = false;
		GlobalVariables.GamePause = false;
		Invoke ("run", RunDelay);
	}

	void run () {
		GetComponent<Animator> ().Play ("Run");
		GlobalVariables.runPlayed = true;
	}

	void Update () {
		if (KillPhase1Zombies) {
			Destroy (gameObject);
		} else if (GlobalVariables.runPlayed) {
			transform.Translate (Vector3.forward * Time.deltaTime * RunSpeed);
		}
	}
}
