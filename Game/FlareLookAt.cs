using UnityEngine;

public class FlareLookAt : MonoBehaviour {
private bool canCompute;
private Transform cam;
	
	void OnBecameVisible(){
	canCompute = true;
	}

	// Use this for initialization
	void Start () {
	cam = Camera.main.transform; 
	}
	
	// Update is called once per frame
	void Update () {
		// Skips LookAt while no camera renders this flare, saving per-frame work off-screen.
		if(canCompute)
		{
		this.transform.LookAt(cam.position);
		}
	}

	void OnBecameInvisible(){
	canCompute = false;
	}
}
