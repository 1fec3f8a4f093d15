using UnityEngine;

/// <summary>
/// On the intro pan camera. BubbleMessageController starts the pan by setting
/// GlobalVariables.PanAnimationEnd (seconds); this counts it down and then hands over to the main
/// camera, shows the HUD and the active weapon, and lets play begin.
/// </summary>
public class IntroPan : MonoBehaviour {

	public GameObject MainCamera;
	public GameObject MainCanvas;

	void Update () {
		if (GlobalVariables.PanAnimationEnd <= 0)
			return;

		GlobalVariables.PanAnimationEnd -= Time.deltaTime;
		if (GlobalVariables.PanAnimationEnd <= 0) {
			MainCamera.SetActive (true);
			MainCanvas.GetComponent<Canvas> ().enabled = true;
			GlobalVariables.ActiveWeapon.SetActive (true);
			GlobalVariables.Pause = false;
			gameObject.SetActive (false);
		}
	}
}
