/*
 * Drives the in-game UI buttons: pausing, restarting, sharing, the in-game ammo shop, the store
 * canvas and the trip back to the main menu. Start looks up each panel by name and hides the
 * popups, and later handlers switch those cached objects on and off and play their animations.
 * Buying ammo from the picker flows from inGameBuyMenuOpen, which binds the slot buttons to
 * inGameBuy, which records the chosen weapon for inGameBuyFinally. Pause state lives in
 * Time.timeScale, AudioListener.volume and two GlobalVariables flags, which Pause, UnPause,
 * RestartLevel and GotoMainMenu set together.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections.Generic;


public class ButtonsScript : MonoBehaviour
{
    private GameObject PauseCanvas;
	private GameObject SelectWeaponPanel;
	private GameObject BuyAmmoPanel;
	private GameObject SelectWeaponSecondaryButton;
	private GameObject SelectWeaponPrimaryButton;
	private GameObject SelectWeaponSpecialButton;
	private GameObject BuyAmmoGrenadeImage;
	private GameObject BuyAmmoMagazineImage;
	private GameObject BuyAmmoPriceText;
	private GameObject BuyAmmoTitleText;
	private GameObject BuyAmmoTotalGoldText;
	private GameObject MagazineText;
	private GameObject AmmoGrenadeText;
	private GameObject Shop;
	private GameObject ShopePanel;
	private GameObject StorePanelReal;
	private GameObject ConfirmationErrorPanel;
	private GameObject LoadingCanvas;
	private GameObject LoadingImage;
    private GameObject FacebookConfirmationPanel;
    private GameObject ConfirmationErrorPanelDimimg;
    private GameObject MainCanvas;
	private GameObject SensitivitySlider;
	private GameObject ConfirmationErrorPanelDimimgText;
	public GameObject Player;
	/// <summary>
	/// Scene load started by LoadingWaitForGameplayScene, kept so its loop can read the progress
	/// each frame.
	/// </summary>
	private AsyncOperation ao;
	/// <summary>
	/// Weapon name chosen in inGameBuy and read by inGameBuyFinally, so a purchase only works after
	/// a slot has been picked.
	/// </summary>
	private string WeaponForInGameBuy;
    public GoogleAnalyticsV3 abc;
	/// <summary>
	/// Handles of the two message timers started by buyAmmoDuringPlay: this one for the failure
	/// text, the next for the success text.
	/// </summary>
	private Coroutine Corout;
    private Coroutine Corout_success;

    /// <summary>
    /// GameObject.Find returns only active objects, so each popup is looked up while still active
    /// and only then hidden; moving a SetActive(false) above its Find would leave that field null.
    /// The slider and canvases are found but left active.
    /// </summary>
    void Start ()
	{
        MainCanvas = GameObject.Find("MainCanvas");
        PauseCanvas = GameObject.Find ("PauseCanvas");
		SelectWeaponPanel = GameObject.Find ("SelectWeaponPanel");
		SelectWeaponSecondaryButton = GameObject.Find ("SelectWeaponSecondaryButton");
		SelectWeaponPrimaryButton = GameObject.Find ("SelectWeaponPrimaryButton");
		SelectWeaponSpecialButton = GameObject.Find ("SelectWeaponSpecialButton");
		SelectWeaponPanel.SetActive (false);

		BuyAmmoPanel = GameObject.Find ("BuyAmmoPanel");
		BuyAmmoPriceText = GameObject.Find ("BuyAmmoGoldText");
		BuyAmmoMagazineImage = GameObject.Find ("BuyAmmoMagazineImage");
		BuyAmmoGrenadeImage = GameObject.Find ("BuyAmmoGrenadeImage");
		BuyAmmoTitleText = GameObject.Find ("BuyAmmoTitleText");
		BuyAmmoTotalGoldText = GameObject.Find ("BuyAmmoTotalGoldText");
		BuyAmmoPanel.SetActive (false);
		MagazineText = GameObject.Find ("MagazineText");
		AmmoGrenadeText = GameObject.Find ("AmmoGrenadeText");

		StorePanelReal = GameObject.Find ("StorePanelReal");
		ShopePanel = GameObject.Find ("StorePanel");
		Shop = GameObject.Find ("StoreCanvas");
		LoadingImage = GameObject.Find ("L_FgImage");
		LoadingCanvas = GameObject.Find ("LoadingCanvas");
        FacebookConfirmationPanel = GameObject.Find("FacebookConfirmationPanel");
        FacebookConfirmationPanel.SetActive(false);
        ConfirmationErrorPanel = GameObject.Find("ConfirmationErrorPanel");
		ConfirmationErrorPanel.SetActive (false);
        ConfirmationErrorPanelDimimg = GameObject.Find("ConfirmationErrorPanelDiming");
        ConfirmationErrorPanelDimimgText = GameObject.Find("ErrorText");
        ConfirmationErrorPanelDimimg.SetActive(false);
		SensitivitySlider = GameObject.Find ("SensitivitySlider");
    }

    /// <summary>
    /// Time, volume and both pause flags are reset before reloading, because Time.timeScale and
    /// AudioListener.volume carry over into the next scene; without this a restart from the pause
    /// menu would load frozen and silent.
    /// </summary>
    public void RestartLevel()
    {
        Time.timeScale = 1;
        AudioListener.volume = 1f;
        ButtonClickSound.buttonClickSound();
        GlobalVariables.GamePause = false;
        GlobalVariables.Pause = false;
        SceneManager.LoadScene(GlobalVariables.CurrentScene);
    }

    /// <summary>
    /// Same reset as RestartLevel, then the menu scene is loaded by name.
    /// </summary>
    public void GotoMainMenu()
    {
        Time.timeScale = 1;
        AudioListener.volume = 1f;
        ButtonClickSound.buttonClickSound();
        GlobalVariables.GamePause = false;
        GlobalVariables.Pause = false;
        SceneManager.LoadScene("MainMenu");
    }

    /// <summary>
    /// Stops scaled time, mutes all audio and shows the pause canvas. The slider works in
    /// hundredths of the stored sensitivity: a value of 0.5 shows as 50.
    /// </summary>
    public void Pause()
    {
        ButtonClickSound.buttonClickSound();
        AudioListener.volume = 0f;
        GlobalVariables.Pause = true;
        GlobalVariables.GamePause = true;
        Time.timeScale = 0;
        PauseCanvas.GetComponent<Canvas>().enabled = true;

        // Set To the Current Player Settings
        SensitivitySlider.GetComponent<Slider>().value = GlobalVariables.ControlSensitivity * 100;
        Debug.Log(SensitivitySlider.name);
    }

    public void UnPause()
    {
        AudioListener.volume = 1f;
        ButtonClickSound.buttonClickSound();
        GlobalVariables.GamePause = false;
        GlobalVariables.Pause = false;
        Time.timeScale = 1;
        PauseCanvas.GetComponent<Canvas>().enabled = false;
    }

    /// <summary>
    /// Inverse of the scaling in Pause: a slider value of 50 becomes 0.5, which is saved under the
    /// "Sensitivity" key and applied to both look axes of Player's MouseLooker, so Player must be
    /// assigned in the inspector.
    /// </summary>
    public void SetSensitivity()
    {
        GlobalVariables.ControlSensitivity = SensitivitySlider.GetComponent<Slider>().value / 100;
        PlayerPrefs.SetFloat("Sensitivity", GlobalVariables.ControlSensitivity);
        Player.GetComponent<MouseLooker>().XSensitivity = GlobalVariables.ControlSensitivity;
        Player.GetComponent<MouseLooker>().YSensitivity = GlobalVariables.ControlSensitivity;
        

    }

    /// <summary>
    /// Logs the screen through abc, then builds an Android ACTION_SEND intent with plain text that
    /// includes the current skull count and starts it from the running Unity activity through the
    /// JNI bridge classes, so this depends on the Android runtime.
    /// </summary>
    public void Share()
    {
        ButtonClickSound.buttonClickSound();
        abc.LogScreen("Share");
        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
        intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
        intentObject.Call<AndroidJavaObject>("setType", "text/plain");
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), "Zombie Royale");
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), "I have collected " + GlobalVariables.SkullsGained.ToString() + " Skulls! Come and kill some zombies with me! Download Zombie Royale from PlayStore. http://download.example/game");
        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
        currentActivity.Call("startActivity", intentObject);
    }

	/// <summary>
	/// Opens the slot picker. Slot 0 is primary, 1 secondary and 2 special; an empty (null) slot
	/// has its button made non-interactable. Listeners are cleared before each one is added because
	/// this runs on every opening; without RemoveAllListeners one tap would call inGameBuy once per
	/// earlier opening.
	/// </summary>
	public void inGameBuyMenuOpen()
	{
		
		ButtonClickSound.buttonClickSound ();
		RayCastShooting.BuyMenuOpen = true;
		SelectWeaponPanel.SetActive (true);
		SelectWeaponPanel.GetComponent<Animator> ().Play ("PopUp_Animator");

		if (GlobalVariables.My_Weapons_InGame [0] == null) {
			SelectWeaponPrimaryButton.GetComponent<Button> ().interactable = false;
		}

		if (GlobalVariables.My_Weapons_InGame [1] == null) {
			SelectWeaponSecondaryButton.GetComponent<Button> ().interactable = false;
		}

		if (GlobalVariables.My_Weapons_InGame [2] == null) {
			SelectWeaponSpecialButton.GetComponent<Button> ().interactable = false;
		}

		SelectWeaponPrimaryButton.GetComponent<Button> ().onClick.RemoveAllListeners ();
		SelectWeaponPrimaryButton.GetComponent<Button> ().onClick.AddListener (delegate {
			inGameBuy ("Primary");
		});

		SelectWeaponSecondaryButton.GetComponent<Button> ().onClick.RemoveAllListeners ();
		SelectWeaponSecondaryButton.GetComponent<Button> ().onClick.AddListener (delegate {
			inGameBuy ("Secondary");
		});

		SelectWeaponSpecialButton.GetComponent<Button> ().onClick.RemoveAllListeners ();
		SelectWeaponSpecialButton.GetComponent<Button> ().onClick.AddListener (delegate {
			inGameBuy ("Special");
		});

	}

	/// <summary>
	/// Maps the button label to its slot, stores that weapon name and fills the confirmation panel.
	/// GlobalConstants.Weapons and Weapons_Bullets_MagazinePrice are read as parallel arrays: a
	/// name's position in the first is its price's position in the second. HE_Grenade shows the
	/// grenade image, every other weapon the magazine image.
	/// </summary>
	private void inGameBuy(string button)
	{
		ButtonClickSound.buttonClickSound ();
		BuyAmmoPanel.SetActive (true);
		BuyAmmoPanel.GetComponent<Animator> ().Play ("PopUp_Animator");

		if (button.Equals ("Primary")) {
			WeaponForInGameBuy = GlobalVariables.My_Weapons_InGame [0];
		} else if (button.Equals ("Secondary")) {
			WeaponForInGameBuy = GlobalVariables.My_Weapons_InGame [1];
		} else if (button.Equals ("Special")) {
			WeaponForInGameBuy = GlobalVariables.My_Weapons_InGame [2];
		}

		int weaponIndex = System.Array.IndexOf (GlobalConstants.Weapons, WeaponForInGameBuy);
		BuyAmmoTitleText.GetComponent<Text> ().text = WeaponForInGameBuy;
		BuyAmmoPriceText.GetComponent<Text> ().text = GlobalConstants.Weapons_Bullets_MagazinePrice [weaponIndex].ToString();
		BuyAmmoTotalGoldText.GetComponent<Text> ().text = GlobalVariables.GoldGained.ToString();
		if (WeaponForInGameBuy.Equals ("HE_Grenade")) {
			BuyAmmoGrenadeImage.SetActive (true);
			BuyAmmoMagazineImage.SetActive (false);
		} else {
			BuyAmmoGrenadeImage.SetActive (false);
			BuyAmmoMagazineImage.SetActive (true);
		}
	}

	/// <summary>
	/// Plays only the buy panel's pop-down animation; the slot picker behind it is not touched.
	/// </summary>
	public void inGameBuyClose()
	{
		ButtonClickSound.buttonClickSound ();
		BuyAmmoPanel.GetComponent<Animator> ().Play ("PopDown_Animator");
	}

	/// <summary>
	/// Charges one unit at the weapon's price if gold suffices: with 120 gold and a price of 50,
	/// gold drops to 70. A grenade adds one to Weapon_AmmoWeHave, any other weapon one spare
	/// magazine to Weapons_Bullets_MagazinesInStart. Resources are saved right after each purchase
	/// and the shown total refreshed; too little gold only shows the error popup and changes
	/// nothing.
	/// </summary>
	public void inGameBuyFinally()
	{
		ButtonClickSound.buttonClickSound ();
		int weaponIndex = System.Array.IndexOf (GlobalConstants.Weapons, WeaponForInGameBuy);

		if (GlobalVariables.GoldGained >= GlobalConstants.Weapons_Bullets_MagazinePrice [weaponIndex]) {
			if (WeaponForInGameBuy.Equals ("HE_Grenade")) {
				GlobalVariables.Weapon_AmmoWeHave [weaponIndex]++;
				GlobalVariables.GoldGained -= GlobalConstants.Weapons_Bullets_MagazinePrice [weaponIndex];
				BuyAmmoPanel.GetComponent<AudioSource> ().Play ();
				GlobalVariables.saveResources ();
				BuyAmmoTotalGoldText.GetComponent<Text> ().text = GlobalVariables.GoldGained.ToString ();
			} else {
				GlobalVariables.Weapons_Bullets_MagazinesInStart [weaponIndex]++;
				GlobalVariables.GoldGained -= GlobalConstants.Weapons_Bullets_MagazinePrice [weaponIndex];
				BuyAmmoPanel.GetComponent<AudioSource> ().Play ();
				GlobalVariables.saveResources ();
				BuyAmmoTotalGoldText.GetComponent<Text> ().text = GlobalVariables.GoldGained.ToString ();
			}

			// Resets the shared RayCastShooting flag once ammo has been bought.
			RayCastShooting.AmmoCanvasEnabled = false;
		} else {
			ConfirmationErrorPanel.SetActive (true);
			ConfirmationErrorPanel.GetComponent<Animator> ().Play ("PopUp_Animator");
			ConfirmationErrorPanel.GetComponent<AudioSource>().Play();
		}
	}

	public void confirmationErrorPanelClose()
	{
		ButtonClickSound.buttonClickSound ();
		ConfirmationErrorPanel.GetComponent<Animator> ().Play ("PopDown_Animator");
	}

	/// <summary>
	/// Clears the flag raised on opening and plays the picker's pop-down animation.
	/// </summary>
	public void inGameBuyMenuClose()
	{
		ButtonClickSound.buttonClickSound ();
		RayCastShooting.BuyMenuOpen = false;
		SelectWeaponPanel.GetComponent<Animator> ().Play ("PopDown_Animator");
	}

    /// <summary>
    /// Raises GlobalVariables.OpenFacebook_InGame, then leaves for the main menu through
    /// LoadingWaitForGameplayScene; nothing here opens Facebook itself.
    /// </summary>
    public void openFacebook()
    {
        ButtonClickSound.buttonClickSound ();
        GlobalVariables.OpenFacebook_InGame = true;
        StartCoroutine(LoadingWaitForGameplayScene());
    }

    /// <summary>
    /// Shows the confirmation popup; closeFacebookConfirmation plays the reverse animation.
    /// </summary>
    public void openFacebookConfirmation()
    {
        ButtonClickSound.buttonClickSound();
        FacebookConfirmationPanel.SetActive(true);
        FacebookConfirmationPanel.GetComponent<Animator>().Play("PopUp_Animator");
    }

    public void closeFacebookConfirmation()
    {
        ButtonClickSound.buttonClickSound();
        FacebookConfirmationPanel.GetComponent<Animator>().Play("PopDown_Animator");
    }

    /// <summary>
    /// Time is resumed first, because a paused game would never finish the one-second
    /// WaitForSeconds. Sound and both pause flags are reset before the menu loads, as in
    /// GotoMainMenu, since Facebook is opened from the pause screen.
    /// </summary>
    IEnumerator LoadingWaitForGameplayScene()
    {
        Time.timeScale = 1;

        yield return new WaitForSeconds(1f);
        AudioListener.volume = 1f;
        GlobalVariables.GamePause = false;
        GlobalVariables.Pause = false;
        // The loading canvas and its fill image show progress while the menu loads.
        LoadingCanvas.GetComponent<Canvas>().enabled = true;
        Image ig = LoadingImage.GetComponent<Image>();

        // With activation held back, the load stops at progress 0.9, which Unity reports once
        // loading is done but the scene is not yet switched in.
        ao = SceneManager.LoadSceneAsync("MainMenu");
        ao.allowSceneActivation = false;

        // Each frame the fill follows progress up to 0.9; when progress reaches 0.9 the bar jumps
        // to full and activation is allowed, after which isDone turns true and the loop ends.
        // Example: progress 0.45 shows a half-filled bar.
        while (!ao.isDone)
        {
            if (ig.fillAmount < 0.9f)
            {
                ig.fillAmount = ao.progress;
            }
            if (ao.progress == 0.9f)
            {
                ig.fillAmount = 1;
                ao.allowSceneActivation = true;
            }
            yield return null;
        }
    }

	/// <summary>
	/// Quick-buy for the weapon in hand: its tag is taken as its name in GlobalConstants.Weapons.
	/// Pricing, saving and the grenade or magazine split match inGameBuyFinally, but the HUD
	/// counter (AmmoGrenadeText or MagazineText) is refreshed and the result appears as a
	/// two-second message instead of a popup.
	/// </summary>
	public void buyAmmoDuringPlay()
	{
		int weaponIndex = System.Array.IndexOf (GlobalConstants.Weapons, GlobalVariables.ActiveWeapon.tag);
		if (GlobalVariables.GoldGained >= GlobalConstants.Weapons_Bullets_MagazinePrice [weaponIndex]) {
			if (GlobalVariables.ActiveWeapon.tag.Equals ("HE_Grenade")) {
				GlobalVariables.Weapon_AmmoWeHave [weaponIndex]++;
				GlobalVariables.GoldGained -= GlobalConstants.Weapons_Bullets_MagazinePrice [weaponIndex];
				MainCanvas.GetComponent<AudioSource> ().Play ();
				GlobalVariables.saveResources ();
				AmmoGrenadeText.GetComponent<Text> ().text = GlobalVariables.Weapon_AmmoWeHave [weaponIndex].ToString();
				BuyAmmoTotalGoldText.GetComponent<Text> ().text = GlobalVariables.GoldGained.ToString();
			} else {
				GlobalVariables.Weapons_Bullets_MagazinesInStart [weaponIndex]++;
				GlobalVariables.GoldGained -= GlobalConstants.Weapons_Bullets_MagazinePrice [weaponIndex];
				MainCanvas.GetComponent<AudioSource> ().Play ();
				GlobalVariables.saveResources ();
				MagazineText.GetComponent<Text> ().text = GlobalVariables.Weapons_Bullets_MagazinesInStart [weaponIndex].ToString();
				BuyAmmoTotalGoldText.GetComponent<Text> ().text = GlobalVariables.GoldGained.ToString();
			}

			RayCastShooting.AmmoCanvasEnabled = false;

			// Success and failure each keep their own coroutine handle. A tap stops both timers
			// and restarts this message's two-second one, so an earlier timer cannot hide the new
			// message early.
			if (Corout_success != null) {
				StopCoroutine (Corout_success);
			} 
			if (Corout != null) {
				StopCoroutine (Corout);
			} 
			Corout_success = StartCoroutine (closeConfirmationErrorPanel ("Purchased!"));

		} else {
			if (Corout != null) {
				StopCoroutine (Corout);
			} 
			if (Corout_success != null) {
				StopCoroutine (Corout_success);
			} 
			Corout = StartCoroutine (closeConfirmationErrorPanel ("Low Resources"));
		}
	}

    /// <summary>
    /// Switching the panel off and on first restarts it when a message is already showing. Only the
    /// failure text plays the warning sound. WaitForSeconds uses scaled time, so the two seconds
    /// stop running while Time.timeScale is 0.
    /// </summary>
    IEnumerator closeConfirmationErrorPanel(string _text)
    {
        ConfirmationErrorPanelDimimg.SetActive(false);
        ConfirmationErrorPanelDimimg.SetActive(true);
        if (_text.Equals("Low Resources"))
        {
            ConfirmationErrorPanelDimimg.GetComponent<AudioSource>().Play();
        }
        ConfirmationErrorPanelDimimgText.GetComponent<Text>().text = _text;
        ConfirmationErrorPanelDimimg.GetComponent<Animator>().Play("ConfirmationErrorPanelDim");
        yield return new WaitForSeconds(2f);
        ConfirmationErrorPanelDimimg.SetActive(false);
    }

	/// <summary>
	/// Opens the store over the game: GamePause is raised but time runs at 1, so the store
	/// animators, enabled here, can play their opening clips.
	/// </summary>
	public void BuyMenu()
	{
        GlobalVariables.GamePause = true;
        Time.timeScale = 1;
		ButtonClickSound.buttonClickSound ();
		Shop.GetComponent<Canvas> ().enabled = true;
		ShopePanel.GetComponent<Animator> ().enabled = true;
		StorePanelReal.GetComponent<Animator> ().enabled = true;
		ShopePanel.GetComponent<Animator> ().Play ("StorePanelOpen");
		StorePanelReal.GetComponent<Animator> ().Play ("StorePanelOpen1");
	}

	/// <summary>
	/// Plays the closing clips at once and, through closeBuyCanvas, hides the canvas one second
	/// later.
	/// </summary>
	public void exitBuyMenu()
	{
		ButtonClickSound.buttonClickSound ();
		StartCoroutine (closeBuyCanvas());
		ShopePanel.GetComponent<Animator> ().enabled = true;
		StorePanelReal.GetComponent<Animator> ().enabled = true;
		ShopePanel.GetComponent<Animator> ().Play ("StorePanelClose");
		StorePanelReal.GetComponent<Animator> ().Play ("StorePanelClose1");
	}

	/// <summary>
	/// Time is stopped only after the wait, because a scaled one-second wait would never finish
	/// once Time.timeScale is 0.
	/// </summary>
	IEnumerator closeBuyCanvas()
	{
		ButtonClickSound.buttonClickSound ();
		yield return new WaitForSeconds (1f);
		Shop.GetComponent<Canvas> ().enabled = false;
        Time.timeScale = 0;
        GlobalVariables.GamePause = false;
	}

	/// <summary>
	/// Each IAP_ handler raises GlobalVariables.purchasingFromStore and asks the shared Purchaser
	/// instance to buy one product id; the gold and gem packs are bought as consumables.
	/// </summary>
	public void IAP_Bag_Gold(){
		ButtonClickSound.buttonClickSound ();
        GlobalVariables.purchasingFromStore = true;
        Purchaser.instance.BuyConsumable ("com.gartanor.games.zombieroyale.bag_gold");
	}

	public void IAP_Bucket_Gold(){
		ButtonClickSound.buttonClickSound ();
        GlobalVariables.purchasingFromStore = true;
        Purchaser.instance.BuyConsumable ("com.gartanor.games.zombieroyale.bucket_gold");
	}

	public void IAP_Barrel_Gold(){
		ButtonClickSound.buttonClickSound ();
         GlobalVariables.purchasingFromStore = true;
        Purchaser.instance.BuyConsumable ("com.gartanor.games.zombieroyale.barrel_gold");
	}

	public void IAP_Handful_Gems(){
		ButtonClickSound.buttonClickSound ();
        GlobalVariables.purchasingFromStore = true;
        Purchaser.instance.BuyConsumable ("com.gartanor.games.zombieroyale.bag_gems");
	}

	public void IAP_Pile_Gems(){
		ButtonClickSound.buttonClickSound ();
        GlobalVariables.purchasingFromStore = true;
        Purchaser.instance.BuyConsumable ("com.gartanor.games.zombieroyale.bucket_gems");
	}

	public void IAP_Mountain_Gems(){
		ButtonClickSound.buttonClickSound ();
        GlobalVariables.purchasingFromStore = true;
        Purchaser.instance.BuyConsumable ("com.gartanor.games.zombieroyale.barrel_gems");
	}

	/// <summary>
	/// Ad removal is bought as a non-consumable, unlike the packs above.
	/// </summary>
	public void IAP_RemoveAds(){
		ButtonClickSound.buttonClickSound ();
        GlobalVariables.purchasingFromStore = true;
        Purchaser.instance.BuyNonConsumable ("com.gartanor.games.zombieroyale.removeads");
	}
}
