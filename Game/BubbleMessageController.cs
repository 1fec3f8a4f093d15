/*
 * Shows queued speech-bubble messages one at a time while pausing the game. showMessage adds text
 * to a static queue. Update dequeues the next message only when none is active, sets enable, and
 * re-applies SetBubbleMessage every frame until DisableBubbleMessage or DisableBubbleMessage2
 * clears enable. Start queues an intro message the first time Phase1 loads and records that in
 * PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class BubbleMessageController : MonoBehaviour {
    static public bool enable = false;
    static public string textMessage = " ";
    /// <summary>
    /// Static, so messages queued before any controller runs are shown once one does; 20 is only
    /// the initial capacity.
    /// </summary>
    static Queue msgs = new Queue(20);
    static int msgindex = 0;
	private float initialTime;

    GameObject bubbleMessageCanvas;
    UnityEngine.UI.Text bubbleMessageText;

    GameObject MainCanvas;

    public GameObject PanCamera;
    public GameObject MainCamera;

    static public void showMessage(string msg)
    {
        msgs.Enqueue(msg);
        }


    // Use this for initialization
    void Start () {
        MainCanvas = GameObject.Find("MainCanvas");
        bubbleMessageCanvas = GameObject.Find("BubbleMessageCanvas");
        bubbleMessageText = GameObject.Find("BubbleText").GetComponent<UnityEngine.UI.Text>();
        int bubbleShown;
        bubbleShown=PlayerPrefs.GetInt("ShowBubbleMessage");
        if ((bubbleShown==0) && GlobalVariables.CurrentScene.Equals("Phase1"))
        {
            MainCamera.SetActive(true);
            PanCamera.SetActive(false);
            GlobalVariables.ActiveWeapon.SetActive(false);

            // Marks the intro as the active bubble, so DisableBubbleMessage hands off to the pan
            // camera instead of unpausing.
            GlobalVariables.MainBubbleMessage = 1;
            showMessage("I have awaken my army. You can not stop me now! Muahaha");
            PlayerPrefs.SetInt("ShowBubbleMessage", 1);
        }
        else
        {
            DisableBubbleMessage2();
        }
    }

    public void SetBubbleMessage(string message) {
        if (!GlobalVariables.Phase1End)
        {
            MainCanvas.GetComponent<Canvas>().enabled = false;
            GlobalVariables.bulletsParticles.SetActive(false);
        }
        GlobalVariables.Pause = true;
        GlobalVariables.GamePause = true;

        bubbleMessageText.text = message;
        bubbleMessageCanvas.SetActive(true);
    }

    public void DisableBubbleMessage()
    {
        // After the intro, Pause stays true while the pan camera runs. Other messages re-enable
        // the main canvas and unpause.
        if(GlobalVariables.MainBubbleMessage==1)
        {
            if (!GlobalVariables.Phase1End)
            {
                GlobalVariables.ActiveWeapon.SetActive(true);
                MainCamera.SetActive(false);
                PanCamera.SetActive(true);
                GlobalVariables.PanAnimationEnd = 5.5f;
            }
            GlobalVariables.Pause = true;
        }
        else
        {
            if (!GlobalVariables.Phase1End)
                MainCanvas.GetComponent<Canvas>().enabled = true;
            GlobalVariables.Pause = false;
		}
        GlobalVariables.GamePause = false;
        
		Debug.Log ("DisableBubble");

        bubbleMessageCanvas.SetActive(false);
        enable = false;
    }

    public void DisableBubbleMessage2()
    {
        bubbleMessageCanvas.SetActive(false);
        if (!GlobalVariables.Phase1End)
        {
            GlobalVariables.PanAnimationEnd = 5.5f;
            MainCanvas.GetComponent<Canvas>().enabled = false;
            MainCamera.SetActive(false);
            PanCamera.SetActive(true);
            GlobalVariables.ActiveWeapon.SetActive(false);
        }
        
            GlobalVariables.Pause = true;
        enable = false;
    }

    // Update is called once per frame
    void Update () {
        if (msgs.Count>0 && !enable)
        {
            textMessage = (string)msgs.Dequeue();
            enable = true;
        }
        // Runs every frame while enable is true, so the pause flags and canvas state are
        // reasserted until a disable method clears enable.
        if (enable) SetBubbleMessage(textMessage);
	}
}
