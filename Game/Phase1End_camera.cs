/*
 * Plays a scripted end-of-phase camera shot. The camera first glides forward through the
 * checkpoints while facing the ghost zombie. Once runPlayed is set and the game is not paused, it
 * retraces the checkpoints in reverse, then shows the rifle and turns toward the pickup. While the
 * static moveTowardsPickup flag is true, it walks forward until a ClimbCollider trigger starts a
 * fade-out and an async load of Phase2. Start must run first because it caches and hides objects
 * that are found by their exact scene names.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Phase1End_camera : MonoBehaviour {

    public GameObject GhostZombie;
    public GameObject[] Checkpoints;
    
    /// <summary>
    /// In the forward pass this counts the checkpoints still to visit, and the target is Length -
    /// CpCount. With 4 checkpoints, a count of 4 targets index 0 and a count of 1 targets index 3.
    /// The reverse pass reuses it as a direct index.
    /// </summary>
    int CpCount;
    GameObject PickUp;
    GameObject AK47;
    
    bool moveForward = true;

    GameObject FadeOutCanvas,FadeOutPanel;

    GameObject LoadingCanvas, LoadingFilledImage;

    /// <summary>
    /// It is static, so it keeps its value across scene loads; Start clears it so each run begins
    /// stationary.
    /// </summary>
    public static bool moveTowardsPickup=false;

	// Use this for initialization
	void Start () {
        GlobalVariables.CurrentScene = "Phase1_End";
        GlobalVariables.PhasesUnlocked = 2;
        GlobalVariables.saveResources();

        PickUp = GameObject.Find("PickUp");
        PickUp.SetActive(false);
        CpCount = Checkpoints.Length;
        AK47 = GameObject.Find("Ak-47");
        AK47.SetActive(false);
        
        LoadingCanvas = GameObject.Find("LoadingCanvas");
        LoadingFilledImage = GameObject.Find("L_FgImage");

        FadeOutCanvas = GameObject.Find("FadeOutCanvas");
        FadeOutPanel = GameObject.Find("FadeOutPanel");
        moveTowardsPickup = false;
	}
	
    bool goSoundPlay=true;
    bool playRunAni=true;
	void Update () {
        if (CpCount > 0 && moveForward == true)
        {
            transform.LookAt(GhostZombie.transform.position);

            // Lerp with a factor of 0.9 * deltaTime closes only a fraction of the remaining gap
            // each frame, so the camera slows as it nears the target and never lands on it
            // exactly. That is why arrival is tested with a distance of 10 rather than equality.
            transform.position = new Vector3(Mathf.Lerp(transform.position.x, Checkpoints[Checkpoints.Length - CpCount].transform.position.x, (.9f) * Time.deltaTime),
                                             Mathf.Lerp(transform.position.y, Checkpoints[Checkpoints.Length - CpCount].transform.position.y, (.9f) * Time.deltaTime),
                                             Mathf.Lerp(transform.position.z, Checkpoints[Checkpoints.Length - CpCount].transform.position.z, (.9f) * Time.deltaTime));
            if (Vector3.Distance(transform.position, Checkpoints[Checkpoints.Length - CpCount].transform.position) < 10)
            {
                CpCount--;
            }
        }
        else if (moveForward == true && CpCount <= 0)
        {
            // The reverse pass starts at the last checkpoint, where the forward pass ended.
            CpCount = Checkpoints.Length-1;
            moveForward = false;            
        }

        // The faster factor of 3 and the tighter threshold of 3 make the return trip quicker and
        // closer to each point.
        if (CpCount >= 0 && moveForward == false && GlobalVariables.runPlayed==true && GlobalVariables.GamePause==false)
        {
            transform.LookAt(GhostZombie.transform.position);

            transform.position = new Vector3(Mathf.Lerp(transform.position.x, Checkpoints[CpCount].transform.position.x, (3) * Time.deltaTime),
                                             Mathf.Lerp(transform.position.y, Checkpoints[CpCount].transform.position.y, (3) * Time.deltaTime),
                                             Mathf.Lerp(transform.position.z, Checkpoints[CpCount].transform.position.z, (3) * Time.deltaTime));
            if (Vector3.Distance(transform.position, Checkpoints[CpCount].transform.position) < 3)
            {
                CpCount--;
            }
        }
        else    if (moveForward == false && CpCount <= 0)
        {
            AK47.SetActive(true);            
            // This branch repeats every frame after the reverse pass, so the flag keeps the
            // delayed sound coroutine from starting more than once.
            if(goSoundPlay==true)
            {
                StartCoroutine(playGoSound());
                goSoundPlay=false;
            }
            
            PickUp.SetActive(true);
            Phase1End_PickUp.move = true;
            Quaternion targetRotation = Quaternion.LookRotation(PickUp.transform.position - transform.position);
            transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, Time.deltaTime * 3);
        }

        if (moveTowardsPickup == true)
        {
            if (playRunAni == true)
                AK47.GetComponent<Animator>().Play("AK47_Run");

            // Only the y and w components are kept, which drops pitch and roll so the forward step
            // stays roughly level.
            Quaternion rotation = new Quaternion(0,transform.rotation.y,0,transform.rotation.w);
            transform.rotation = rotation;
            transform.Translate(Vector3.forward * Time.deltaTime * 8);
        }       
	}

    IEnumerator playGoSound()
    {
        yield return new WaitForSeconds(2f);
        AK47.GetComponent<AudioSource>().Play();
        
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.CompareTag("ClimbCollider"))
        {
            moveTowardsPickup = false;
            StartCoroutine(initializeSceneChange());            
        }
    }

    IEnumerator initializeSceneChange()
    {
        GlobalVariables.Phase1End = false;

        FadeOutCanvas.GetComponent<Canvas>().enabled = true;
        FadeOutPanel.GetComponent<Animator>().Play("FadeOutCanvas");
        Phase1End_Zombies.KillPhase1Zombies = true;
        yield return new WaitForSeconds(0.5f);       

        LoadingCanvas.GetComponent<Canvas>().enabled = true;
        StartCoroutine(LoadingWaitForGameplayScene());
    }

    IEnumerator LoadingWaitForGameplayScene()
    {
        yield return new WaitForSeconds(1.5f);

        Image ig = LoadingFilledImage.GetComponent<Image>();
        AsyncOperation ao = SceneManager.LoadSceneAsync("Phase2");
        // With activation held back, Unity stops the reported progress at 0.9, which is why the
        // check below compares against exactly 0.9f.
        ao.allowSceneActivation = false;
        
        ig.fillAmount = 0.0f;
        while (!ao.isDone)
        {
            print("Loading2: "+ao.progress);

            // Below 0.95 the bar mirrors the raw progress, which tops out at 0.9 while the load is
            // held.
            if (ao.progress < 0.95f)
            {
                ig.fillAmount = ao.progress;
            }
            if (ao.progress == 0.9f)
            {
                ig.fillAmount = 1f;
                // Releasing activation lets the load finish, and isDone then ends the loop.
                ao.allowSceneActivation = true;
            }
            yield return null;
        }

    }
}
