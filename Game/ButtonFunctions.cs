/*
 * Drives the main menu. At startup it seeds or restores the owned weapons, signs in to Google Play
 * Games once per run, loads saved globals and looks up its UI objects by name. It also schedules a
 * repeating reminder notification and, unless ads were removed, requests a banner. Each frame it
 * copies the skull, gold and gem totals into their texts. Button handlers toggle canvases, start
 * gameplay scenes behind a loading bar, open an Android share intent and pass store purchases to
 * Purchaser. Most state lives in static GlobalVariables and PlayerPrefs, and the private object
 * fields are only valid after Start has found them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using Facebook.Unity;

public class ButtonFunctions : MonoBehaviour {

	/// <summary>
	/// These are looked up with GameObject.Find in Start, which skips inactive objects, so they
	/// must exist and be active in the scene at that moment.
	/// </summary>
	private GameObject LoadingCanvas,
	MainCanvas,
	SkullsText,
	MainGoldText,
	MainGemsText,
	SettingsCanvas;
	private int panelNumber;
	public GameObject SensitivitySlider,BuyWeaponsCanvas,ChooseWeaponsCanvas,FacebookCanvas;
   
	public Text MoneyTextShop;

    public GameObject Shop, ShopePanel;
    private GameObject StorePanelReal;
    private GameObject LoginPromptCanvas;
    public GameObject Reward1Panel;
    public GoogleAnalyticsV3 abc;
    public GameObject ShakeToReloadToggle;

	private GameObject LoadingFilledImage;
	AsyncOperation ao;
	private GameObject PhasesCanvas;

	/// <summary>
	/// The field is static, so it survives scene reloads and keeps the sign-in from running again
	/// each time the menu returns.
	/// </summary>
	public static bool socialLogin = false;
	void Awake(){
		GlobalVariables.CurrentScene = "MainMenu";

		// GetInt returns 0 for a missing key. So the first run gives the player the 9mm pistol,
		// sets the flag and saves; every later run loads the saved list instead.
		if (PlayerPrefs.GetInt ("FirstTimePlay") == 0) {
			GlobalVariables.My_Weapons.Add ("Pistol_9mm");
		    PlayerPrefs.SetInt ("FirstTimePlay", 1);
			GlobalVariables.saveWeapons ();
		} else {
			GlobalVariables.loadWeapons ();
		}
	}
	// Use this for initialization
	void Start () {
		// Sign-in is asynchronous, and the flag becomes true only inside the success callback, so
		// a failed attempt is tried again the next time Start runs.
		if (!socialLogin) {
			GooglePlayGames.PlayGamesPlatform.Activate ();
			Social.localUser.Authenticate(success =>{
				if(success){
					print("Social Login success ");
					socialLogin = true;
				}else{
					print("Social Login Failed ");
				}
			});
		}
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		// Unity ignores targetFrameRate while vSync is on, so vSyncCount is set to 0 for the 40
		// fps cap to take effect.
		Application.targetFrameRate = 40;
        QualitySettings.vSyncCount = 0;

		GlobalVariables.checkStartupWeapons ();
		GlobalVariables.loadResources ();
		GlobalVariables.loadWeapons_Magazines();

		// A stored value of zero or below falls back to 0.5, which shows as 50 on the slider set
		// later in Start.
		if (GlobalVariables.ControlSensitivity <= 0) {
			GlobalVariables.ControlSensitivity = 0.5f;
		}

		// The analytics session starts once per run, while the screen view is logged on every menu
		// load.
		if (GlobalVariables.firstTimeFlag)
		{
			abc.StartSession();
			GlobalVariables.firstTimeFlag = false;
		}
        abc.LogScreen("MainMenu");

        SettingsCanvas = GameObject.Find("SettingsCanvas");
		MainCanvas = GameObject.Find ("MainMenuCanvas");
		LoadingCanvas = GameObject.Find ("LoadingCanvas");
		SkullsText = GameObject.Find ("SkullsText");
        StorePanelReal = GameObject.Find("StorePanelReal");
        MainGoldText = GameObject.Find ("MainGoldText");
		MainGemsText = GameObject.Find ("MainGemsText");
		LoadingFilledImage = GameObject.Find ("L_FgImage");
		PhasesCanvas = GameObject.Find ("PhasesCanvas");
		LoginPromptCanvas = GameObject.Find("PromptLoginCanvas");


        // The existing repeating notification is cancelled before the new one is sent, on every
        // Start of the menu.
        ELANNotification notification = new ELANNotification();
        ELANManager.CancelRepeatingNotification();
        notification.message = "Hey! Come Kill some Zombies!";
        notification.title = "Zombie Royale";
        notification.repetition = 86400;
        notification.delay = 86400;
        notification.useSound = true;
        notification.soundName = "bing";
        notification.useVibration = true;
        notification.fullClassName = "com.unity3d.player.UnityPlayerActivity";
        notification.send();

        // The banner is requested only when ads are not removed; PlayPhase1 and PlayPhase2 check
        // the same flag before hiding it.
        if (GlobalVariables.RemoveAds == 0) {
			StartCoroutine (loadBannerAdd ());
		}
		// The slider shows sensitivity times 100, so 0.5 appears as 50, and SetSensitivity divides
		// by 100 to get the value back.
		SensitivitySlider.GetComponent<Slider> ().value = GlobalVariables.ControlSensitivity * 100;

		// Phase 1's Facebook button came here to open the Facebook canvas.
		if (GlobalVariables.OpenFacebook_InGame) {
			GlobalVariables.OpenFacebook_InGame = false;
			FacebookCanvas.GetComponent<Canvas> ().enabled = true;
		}
	}
	
	// Update is called once per frame
	void Update () {
		// This runs every frame, so counts changed elsewhere appear without an explicit refresh.
		SkullsText.GetComponent<Text> ().text = GlobalVariables.SkullsGained.ToString();
		MainGoldText.GetComponent<Text> ().text = GlobalVariables.GoldGained.ToString();
		MainGemsText.GetComponent<Text> ().text = GlobalVariables.GemsGained.ToString ();
	}

	private IEnumerator loadBannerAdd(){
		// Waits half a second, then asks the shared AdMobManager instance, which its Awake sets,
		// for a banner.
		yield return new WaitForSeconds (0.5f);
		AdMobManager.adm.RequestBanner ();
	}

	public void gotoPhasesCanvas(){
		ButtonClickSound.buttonClickSound();
		PhasesCanvas.GetComponent<Canvas> ().enabled = true;
	}
	public void goBackPhasesCanvas(){
		ButtonClickSound.buttonClickSound();
		PhasesCanvas.GetComponent<Canvas> ().enabled =false;
	}

	public void backChooseWeapons(){
		ButtonClickSound.buttonClickSound();
		MainCanvas.GetComponent<Canvas>().enabled = true;
		ChooseWeaponsCanvas.SetActive(false);
	}
	public void PlayMain(){
		ButtonClickSound.buttonClickSound();
		MainCanvas.GetComponent<Canvas>().enabled = false;
		ChooseWeaponsCanvas.SetActive(true);
		_3DWeaponsController.setChooseWeapons_Current ();
    }

	public void PlayPhase1(){
		ButtonClickSound.buttonClickSound();
		GlobalVariables.CurrentScene = "Phase1";
		if (GlobalVariables.RemoveAds == 0) {
			AdMobManager.adm.HideBanner ();
		}
		ChooseWeaponsCanvas.SetActive(false);
		LoadingCanvas.GetComponent<Canvas> ().enabled = true;

		StartCoroutine(LoadingWaitForGameplayScene ("Phase1"));
	}
    public void PlayPhase2()
    {
        // Time scale is reset to 1 before the load; WaitForSeconds uses scaled time, so this lets
        // the loader's one-second wait finish and the new scene start at normal speed.
        Time.timeScale = 1;
        ButtonClickSound.buttonClickSound();
        GlobalVariables.CurrentScene = "Phase1_End";
        if (GlobalVariables.RemoveAds == 0)
        {
            AdMobManager.adm.HideBanner();
        }
        ChooseWeaponsCanvas.SetActive(false);
        LoadingCanvas.GetComponent<Canvas>().enabled = true;

        StartCoroutine(LoadingWaitForGameplayScene("Phase1_End"));
    }


    /// <summary>
    /// Waits one second, then loads the level with activation held back. While activation is off,
    /// Unity reports progress only up to 0.9, so the bar follows progress until then; for example,
    /// progress 0.45 fills it to 0.45.
    /// </summary>
    private IEnumerator LoadingWaitForGameplayScene(string level){
		yield return new WaitForSeconds (1f);
        Image ig = LoadingFilledImage.GetComponent<Image> ();
		ao = SceneManager.LoadSceneAsync(level);
		ao.allowSceneActivation = false;

		while(!ao.isDone){   
			if(ig.fillAmount < 0.9f) 
			{                
				ig.fillAmount = ao.progress;   
			} 
			// When progress equals 0.9, loading has finished: the bar is set full and activation
			// is allowed, after which isDone becomes true and the loop ends.
			if(ao.progress == 0.9f)  
			{
				ig.fillAmount = 1;
				ao.allowSceneActivation = true; 
			}
			yield return null; 
		}
	}


	/// <summary>
	/// Builds an Android ACTION_SEND intent with a plain-text subject and message, then starts it
	/// from Unity's current activity so the user can pick an app to share with. These Java calls
	/// work only on an Android device.
	/// </summary>
	public void Share()
	{
		ButtonClickSound.buttonClickSound();
        abc.LogScreen("Share");
		AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
		AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
		intentObject.Call<AndroidJavaObject> ("setAction",intentClass.GetStatic<string> ("ACTION_SEND"));
		intentObject.Call<AndroidJavaObject>("setType", "text/plain");
		intentObject.Call<AndroidJavaObject>("putExtra",intentClass.GetStatic<string>("EXTRA_SUBJECT"), "Zombie Royale");
		intentObject.Call<AndroidJavaObject>("putExtra",intentClass.GetStatic<string>("EXTRA_TEXT"), "A Royale zombie is back from the dead and is attacking with his Royale Zombie army. Lets go kill some zombies! Download Zombie Royale from PlayStore. http://download.example/zombie-game");

		AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
		currentActivity.Call("startActivity", intentObject);  
	}


	public void SettingsOpen(){
		ButtonClickSound.buttonClickSound();
		Debug.Log ("Settings Code");
		MainCanvas.GetComponent<Canvas>().enabled = false;
		SettingsCanvas.GetComponent<Canvas>().enabled = true;
	}

	public void SettingsBack(){
		ButtonClickSound.buttonClickSound();
		SettingsCanvas.GetComponent<Canvas>().enabled = false;
		MainCanvas.GetComponent<Canvas>().enabled = true ;
	}

	public void SetSensitivity(){
		// A slider value of 75 becomes 0.75, which is stored both in the global and in PlayerPrefs
		// under Sensitivity.
		GlobalVariables.ControlSensitivity =SensitivitySlider.GetComponent<Slider> ().value / 100;
		PlayerPrefs.SetFloat ("Sensitivity", GlobalVariables.ControlSensitivity);
	}

	public void shakeToReload(){
		ButtonClickSound.buttonClickSound();
		// Copies the toggle's current state into the global; the value is not written to
		// PlayerPrefs here.
		GlobalVariables.EnableShakeToReload = ShakeToReloadToggle.GetComponent<Toggle> ().isOn;
		Debug.Log(GlobalVariables.EnableShakeToReload);
	}

    public void openFacebookCanvas() {
		ButtonClickSound.buttonClickSound();
		FacebookCanvas.GetComponent<Canvas>().enabled = true;
    }
    public void closeFacebookCanvas() {
		ButtonClickSound.buttonClickSound();
		FacebookCanvas.GetComponent<Canvas>().enabled = false;
    }

	public void openFacebook_LowResources(){
		ButtonClickSound.buttonClickSound();
		// Players logged in to Facebook see the Facebook canvas directly; others get the login
		// prompt, with its reward panel opened by animation.
		if (FB.IsLoggedIn) {
			FacebookCanvas.GetComponent<Canvas> ().enabled = true;
		} else {
			LoginPromptCanvas.GetComponent<Canvas> ().enabled = true;
			Reward1Panel.SetActive (true);
			Reward1Panel.GetComponent<Animator> ().Play ("PromptLoginOpen");
		}
	}

    public void BuyMenu()
    {
		ButtonClickSound.buttonClickSound();
		Shop.GetComponent<Canvas>().enabled = true;
        // Both animators are enabled before Play so the opening clips run.
        ShopePanel.GetComponent<Animator>().enabled = true;
        StorePanelReal.GetComponent<Animator>().enabled = true;
        ShopePanel.GetComponent<Animator>().Play("StorePanelOpen");
        StorePanelReal.GetComponent<Animator>().Play("StorePanelOpen1");
    }

    public void exitBuyMenu()
    {
		ButtonClickSound.buttonClickSound();
		// The coroutine hides the shop canvas one second after the close animations start, which
		// gives them time to play.
		StartCoroutine(closeBuyCanvas());
        ShopePanel.GetComponent<Animator>().enabled = true;
        StorePanelReal.GetComponent<Animator>().enabled = true;
        ShopePanel.GetComponent<Animator>().Play("StorePanelClose");
        StorePanelReal.GetComponent<Animator>().Play("StorePanelClose1");
    }

    IEnumerator closeBuyCanvas()
    {
		ButtonClickSound.buttonClickSound();
		yield return new WaitForSeconds(1);
        Shop.GetComponent<Canvas>().enabled = false;
    }

    public void IAP_Bag_Gold()
    {
		ButtonClickSound.buttonClickSound();
		// The store flag is set before the purchase call, so it is already true when Purchaser's
		// flow begins.
		GlobalVariables.purchasingFromStore = true;
        Purchaser.instance.BuyConsumable("com.gartanor.games.zombieroyale.bag_gold");

    }
    public void IAP_Bucket_Gold()
    {
		ButtonClickSound.buttonClickSound();
		    GlobalVariables.purchasingFromStore = true;

        Purchaser.instance.BuyConsumable("com.gartanor.games.zombieroyale.bucket_gold");
    }

    public void IAP_Barrel_Gold()
    {
		ButtonClickSound.buttonClickSound();
		GlobalVariables.purchasingFromStore = true;

        Purchaser.instance.BuyConsumable("com.gartanor.games.zombieroyale.barrel_gold");

    }

    public void IAP_Handful_Gems()
    {
		ButtonClickSound.buttonClickSound();
		GlobalVariables.purchasingFromStore = true;

        Purchaser.instance.BuyConsumable("com.gartanor.games.zombieroyale.bag_gems");

    }
    public void IAP_Pile_Gems()
    {
		ButtonClickSound.buttonClickSound();
		GlobalVariables.purchasingFromStore = true;

        Purchaser.instance.BuyConsumable("com.gartanor.games.zombieroyale.bucket_gems");
    }

    public void IAP_Mountain_Gems()
    {
		ButtonClickSound.buttonClickSound();
		GlobalVariables.purchasingFromStore = true;

        Purchaser.instance.BuyConsumable("com.gartanor.games.zombieroyale.barrel_gems");

    }

    public void IAP_RemoveAds()
    {
		ButtonClickSound.buttonClickSound();
		GlobalVariables.purchasingFromStore = true;

        // Removing ads is bought as a non-consumable, unlike the gold and gem packs, which are
        // consumables.
        Purchaser.instance.BuyNonConsumable("com.gartanor.games.zombieroyale.removeads");

    }

	public void _ShowLeaderboard(){
		ButtonClickSound.buttonClickSound();
		// Opens the leaderboard UI of the active social platform, which Start set to Google Play
		// Games.
		Social.Active.ShowLeaderboardUI ();
	}
}
