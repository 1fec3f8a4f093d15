/*
 * Each physics step, applies opposing vertical forces at two wheels in proportion to the
 * difference in their suspension travel, resisting body roll.
 */
using UnityEngine;

public class SwayBAr : MonoBehaviour {

	public WheelCollider WheelL;
	public WheelCollider WheelR;

	public Rigidbody rbody;
	public float AntiRoll = 5000.0f;

	void FixedUpdate () {
		WheelHit hit;
		// Travel runs from 0 (compressed) to 1 (extended); an airborne wheel keeps 1.0.
		float travalL = 1.0f;
		float travalR = 1.0f;

		bool groundedL = WheelL.GetGroundHit (out hit);
		if (groundedL)
			travalL = (-WheelL.transform.InverseTransformPoint (hit.point).y - WheelL.radius) / WheelL.suspensionDistance;

		bool groundedR = WheelR.GetGroundHit (out hit);
		if (groundedR)
			travalR = (-WheelR.transform.InverseTransformPoint (hit.point).y - WheelR.radius) / WheelR.suspensionDistance;

		// Example: travel 0.2 left and 0.6 right with AntiRoll 5000 gives -2000, pushing the left
		// wheel up and the right wheel down.
		float antiRollForce = (travalL - travalR) * AntiRoll;

		if (groundedL)
			rbody.AddForceAtPosition (WheelL.transform.up * -antiRollForce, WheelL.transform.position);
		if (groundedR)
			rbody.AddForceAtPosition (WheelR.transform.up * antiRollForce, WheelR.transform.position);
	}
}
