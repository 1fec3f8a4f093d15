using UnityEngine;

/// <summary>
/// Mouse look on the Player: Mouse X turns this object left and right, Mouse Y tilts the main
/// camera up and down. The pause menu's sensitivity slider sets both sensitivities.
/// </summary>
public class MouseLooker : MonoBehaviour {

	public float XSensitivity = 2f;
	public float YSensitivity = 2f;

	private Transform cameraTransform;

	// Use this for initialization
	void Start () {
		if (GlobalVariables.ControlSensitivity > 0) {
			XSensitivity = GlobalVariables.ControlSensitivity;
			YSensitivity = GlobalVariables.ControlSensitivity;
		}

		GameObject mainCamera = GameObject.Find ("Main Camera");
		if (mainCamera != null) {
			cameraTransform = mainCamera.transform;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (GlobalVariables.Pause)
			return;

		transform.Rotate (0, Input.GetAxis ("Mouse X") * XSensitivity, 0);

		if (cameraTransform != null) {
			cameraTransform.Rotate (-Input.GetAxis ("Mouse Y") * YSensitivity, 0, 0);
		}
	}
}
