using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;


//This moves the vehicle along the checkpoints of the path
public class Phase2_Pickup : MonoBehaviour {
	public GoogleAnalyticsV3 abc;

	List<GameObject> Checkpoints = new List<GameObject>();
	Vector3 v3Current;
	int CpCount;
	GameObject FadeInCanvas;
	GameObject FadeInPanel;
	GameObject Phase2EndCanvas;


	void Start() {
		// Invoke below runs on scaled time, so the time scale must be nonzero for the fade and the
		// menu return to fire.
		Time.timeScale = 1;
		Phase2EndCanvas = GameObject.Find("Phase2EndCanvas");

		Checkpoints = new List<GameObject>();
		GlobalVariables.CurrentScene = "Phase2";
		FadeInCanvas = GameObject.Find("FadeInCanvas");
		FadeInPanel = GameObject.Find("FadeInPanel");

		FadeInCanvas.GetComponent<Canvas>().enabled = true;
		FadeInPanel.GetComponent<Animator>().Play("FadeInPanel");
		Invoke("closeFadeIn",1);


		for (int i = 1; i <=167; i++) //This is 167 as there are 167 Checkpoint objects from the ERoads3D Path
		{
			// Objects must be named "Cube (1)" to "Cube (167)"; a missing name adds a null entry.
			Checkpoints.Add(GameObject.Find("Cube (" + i + ")"));
		}
		CpCount=Checkpoints.Count;
		Debug.Log(CpCount);
		//Make the checkpoint look at the next checkpoint
		for(int i = 0; i< CpCount-1;i++){
			// Each checkpoint faces the next on its own height, so only its yaw changes; the
			// vehicle copies that yaw as its heading. The last one keeps its rotation.
			Checkpoints[i].transform.LookAt(new Vector3(Checkpoints[i+1].transform.position.x,Checkpoints[i].transform.position.y,Checkpoints[i+1].transform.position.z));
		}

		v3Current = transform.eulerAngles;
	}


	void FixedUpdate() {
		// CpCount is the number of checkpoints left, so Count - CpCount is the current target: 167
		// - 167 = 0 first, and movement stops at 0.
		if (!GlobalVariables.GamePause && !GlobalVariables.GameOver && CpCount>0) {
			//Make the vehicle rotate Lerp it towards the direction it needed to face.
			float TargetAngle = Checkpoints[Checkpoints.Count-CpCount].transform.eulerAngles.y;
			float CurrentAngle = transform.eulerAngles.y;
			// LerpAngle wraps around 360, so 350 towards 10 turns through 0.
			transform.eulerAngles = new Vector3(transform.eulerAngles.x,Mathf.LerpAngle(CurrentAngle,TargetAngle,2*Time.deltaTime),transform.eulerAngles.z);

			//Move the vehicle
			transform.position = Vector3.MoveTowards(transform.position,new Vector3(Checkpoints[Checkpoints.Count-CpCount].transform.position.x,transform.position.y,Checkpoints[Checkpoints.Count-CpCount].transform.position.z),5*Time.deltaTime);

			//Check if it is at the checkpoint yet
			if(Vector3.Distance(transform.position,new Vector3(Checkpoints[Checkpoints.Count-CpCount].transform.position.x,transform.position.y,Checkpoints[Checkpoints.Count-CpCount].transform.position.z))<2){
				// The vehicle keeps its own y, so the distance is taken on its height, as the move
				// above is.
				CpCount--;
			}
		}
	}

	//If the vehicle hits the end , show the end panel
	void OnCollisionEnter(Collision col) {
		if (col.collider.CompareTag("Phase2End")) {
			GlobalVariables.Pause=true;
			GlobalVariables.GamePause=true;
			Invoke("mainMenu", 3f);
			Phase2EndCanvas.GetComponent<Canvas>().enabled=true;
			Phase2EndCanvas.GetComponent<AudioSource>().Play();
			abc.LogScreen("Phase2Ended");
		}
	}
	void closeFadeIn(){
		FadeInCanvas.GetComponent<Canvas>().enabled=false;
	}
	void mainMenu(){
		Phase2EndCanvas.GetComponent<Canvas>().enabled=false;
		SceneManager.LoadScene ("MainMenu");
	}
}
