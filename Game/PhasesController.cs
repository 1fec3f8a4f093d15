/*
 * Runs the main-menu phase browser, which keeps one phase panel in view and slides to its
 * neighbour through the left and right buttons. Start finds four panels, secondary panels, lock
 * buttons and play buttons by name, and leaves only phase 1 showing. Each button press moves
 * panelNumber by one, shows the new panel with Lock or Play set from
 * GlobalVariables.PhasesUnlocked, and plays an animation. A coroutine then waits for that
 * animation to end before it shows the secondary panel and hides the old one.
 */
using UnityEngine;
using System.Collections;

//This script handles the animation between the phases in the main menu
public class PhasesController : MonoBehaviour
{
	GameObject PhasesCanvas;
	/// <summary>
	/// Index of the panel in view, shared by both buttons and both coroutines; the arrays hold four
	/// entries, so it must stay within 0 to 3.
	/// </summary>
	int panelNumber;
	GameObject[] PhasePanels = new GameObject[4];
	GameObject[] PhasePanels_Sec = new GameObject[4];
	GameObject[] PhaseLockButtons  = new GameObject[4];
	GameObject[] PhasePlayButtons = new GameObject[4];
	void Start ()
	{
		PhasesCanvas = GameObject.Find ("PhasesCanvas");
		PhasePanels [0] = GameObject.Find ("Phase1Panel");
		PhasePanels [1] = GameObject.Find ("Phase2Panel");
		PhasePanels [2] = GameObject.Find ("Phase3Panel");
		PhasePanels [3] = GameObject.Find ("Phase4Panel");

		PhasePanels_Sec [0] = GameObject.Find ("Phase1Panel_Sec");
		PhasePanels_Sec [1] = GameObject.Find ("Phase2Panel_Sec");
		PhasePanels_Sec [2] = GameObject.Find ("Phase3Panel_Sec");
		PhasePanels_Sec [3] = GameObject.Find ("Phase4Panel_Sec");

		PhaseLockButtons [0] = GameObject.Find ("Phase1LockButton");
		PhaseLockButtons [1] = GameObject.Find ("Phase2LockButton");
		PhaseLockButtons [2] = GameObject.Find ("Phase3LockButton");
		PhaseLockButtons [3] = GameObject.Find ("Phase4LockButton");
		// Phase 1 is never shown locked, so its lock button is hidden from the start.
		PhaseLockButtons[0].SetActive(false);

		PhasePlayButtons[0] = GameObject.Find ("Phase1PlayButton");
		PhasePlayButtons[1] = GameObject.Find ("Phase2PlayButton");
		PhasePlayButtons[2] = GameObject.Find ("Phase3PlayButton");
		PhasePlayButtons[3] = GameObject.Find ("Phase4PlayButton");

		// Both loops start at 1, so only phase 1's panel and secondary panel stay active.
		for (int i = 1; i < PhasePanels_Sec.Length; i++) {
			PhasePanels_Sec [i].SetActive (false);
		}
		panelNumber = 0;
		for (int i = 1; i < PhasePanels.Length; i++) {
			PhasePanels [i].SetActive (false);
		}
	}

	public void rightButton() {
		ButtonClickSound.buttonClickSound ();
		PhasePanels_Sec [panelNumber].SetActive (false);
		panelNumber = panelNumber + 1;
		PhasePanels [panelNumber].SetActive (true);


		// PhasesUnlocked counts open phases: with 2, indices 0 and 1 show Play while 2 and 3 show
		// the lock.
		if (GlobalVariables.PhasesUnlocked > panelNumber) {
			PhaseLockButtons [panelNumber].SetActive (false);
			PhasePlayButtons[panelNumber].SetActive (true);
		} else {
			PhaseLockButtons [panelNumber].SetActive (true);
			PhasePlayButtons[panelNumber].SetActive (false);
		}


		PhasePanels [panelNumber].GetComponent<Animator> ().Play ("PanelEnter");
		// The previous panel stays active during PanelEnter; the coroutine hides it when the
		// animation ends.
		StartCoroutine (disablePanelRight (panelNumber, panelNumber - 1));
	}

	public void leftButton() {
		ButtonClickSound.buttonClickSound ();
		PhasePanels_Sec [panelNumber].SetActive (false);
		// Going left, the old panel is hidden at once, and the new panel plays PanelExit instead.
		PhasePanels [panelNumber].SetActive (false);
		panelNumber = panelNumber - 1;
		PhasePanels [panelNumber].SetActive (true);

		if (GlobalVariables.PhasesUnlocked > panelNumber) {
			PhaseLockButtons [panelNumber].SetActive (false);
			PhasePlayButtons[panelNumber].SetActive (true);
		} else {
			PhaseLockButtons [panelNumber].SetActive (true);
			PhasePlayButtons[panelNumber].SetActive (false);
		}
		PhasePanels [panelNumber].GetComponent<Animator> ().Play ("PanelExit");
		StartCoroutine (disablePanelLeft (panelNumber, panelNumber + 1));
	}

	IEnumerator disablePanelLeft(int index,int disableIndex){
		do 
		{
			// The do-while waits at least one frame, so the state that Play requested is in place
			// before it is checked.
			yield return null; // wait until next frame
		} 
		while (PhasePanels [index].GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).IsName ("PanelExit"));
		// After a quicker press, this transition's panel is no longer current: only the current
		// panel shows its secondary panel and stays visible.
		PhasePanels_Sec [index].SetActive (index == panelNumber);
		PhasePanels [disableIndex].SetActive (disableIndex == panelNumber);
	}

	IEnumerator disablePanelRight(int index,int disableIndex){
		do 
		{
			yield return null; // wait until next frame
		} 
		while (PhasePanels [index].GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).IsName ("PanelEnter"));
		// After a quicker press, this transition's panel is no longer current: only the current
		// panel shows its secondary panel and stays visible.
		PhasePanels_Sec [index].SetActive (index == panelNumber);
		PhasePanels [disableIndex].SetActive (disableIndex == panelNumber);
	}

}
