/*
 * Waits time seconds, then lowers the material's alpha by a third per second, about three seconds
 * in all, and destroys the parent object once alpha drops below zero.
 */
using UnityEngine;

public class Disappear : MonoBehaviour {

	public float time = 5.0f;
	private float  alpha = 1.0f;

	// Update is called once per frame
	void Update () {

		time -= Time.deltaTime;
		if (time < 0) {
			alpha -= Time.deltaTime/3;
			Color newColor = this.GetComponent<Renderer> ().material.color;
			newColor.a = alpha;
			this.GetComponent<Renderer> ().material.color = newColor;
			if (alpha < 0) {
				Destroy (this.transform.parent.gameObject);
			}
		}
	}
}
