using UnityEngine;

/// <summary>
/// The pickup of the Phase 1 ending. Once the camera has shown it (move), it waits for the "go" and
/// sends the camera running to it.
/// </summary>
public class Phase1End_PickUp : MonoBehaviour {

	public static bool move;
	bool called;

	void Awake () {
		move = false;
	}

	void Update () {
		if (move && !called) {
			called = true;
			// The camera plays the "go" sound 2 s after showing the pickup.
			Invoke ("runToPickup", 2f);
		}
	}

	void runToPickup () {
		Phase1End_camera.moveTowardsPickup = true;
	}
}
