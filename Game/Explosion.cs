using UnityEngine;

public class Explosion : MonoBehaviour {

	// Use this for initialization
	void Start () {
		this.transform.GetComponent<AudioSource> ().Play ();
		// Removed after a fixed two seconds, whatever the length of the sound.
		Destroy (this.gameObject,2);
	}
}
