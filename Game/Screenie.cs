using UnityEngine;
using System;
using System.CodeDom.Compiler;

[Serializable]
public class Screenie : MonoBehaviour {
	
	// Use this for initialization
	public virtual void Start () {
	}
	
	// Update is called once per frame
	public virtual void Update () {
		// GetKey fires every frame while held, rewriting main.png at double resolution each time.
		if (Input.GetKey("s")) Application.CaptureScreenshot("main.png",2);
	}
	
	public virtual void Main () {
	}
}
