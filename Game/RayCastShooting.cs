/*
 * Runs the player's shooting loop each frame: firing, reloads, weapon-switch prompts and the
 * out-of-ammo flow that leads to buying or game over. Start caches scene UI objects by name and
 * refills magazines. Update reads shake, space-bar and touch input, raises prompts from the
 * per-weapon ammo counts in GlobalVariables, and fires raycasts from the screen centre that send
 * ApplyDammage to what they hit. The reload coroutines set coroutineStarted, which freezes Update
 * until they finish. While out of ammo, Time.timeScale is 0, so the buy window counts in unscaled
 * time and the 3-2-1 resume restores timeScale before it waits.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RayCastShooting : MonoBehaviour {

	/// <summary>
	/// Sent as the ApplyDammage argument for each ray that hits; a shotgun shot sends it once per
	/// hitting ray, up to five times.
	/// </summary>
	private float TheDammage = 1f;
	public GameObject inHandGrenade;
	public GameObject forZombieCollider;
	private Transform Effect;
	/// <summary>
	/// Static so other scripts can read it. Update ends the game when this is true and AmmoTimer
	/// has run out, and buyButtonTimer checks it to tell a purchase from a timeout.
	/// </summary>
	public static bool AmmoCanvasEnabled = false;
	/// <summary>
	/// Counts down in unscaled seconds every frame Update gets past its early return. It only
	/// matters once the out-of-ammo canvas resets it to 5, so an earlier negative value is
	/// harmless.
	/// </summary>
	private float AmmoTimer = 2f;

	private object particleClone;

	/// <summary>
	/// Last hit point of each ray: centre, then the shotgun's left, right, lower and upper rays.
	/// Each is kept across shots and drawn as a debug line.
	/// </summary>
	private Vector3 linetransform1;
	private Vector3 linetransform2;
	private Vector3 linetransform3;
	private Vector3 linetransform4;
	private Vector3 linetransform5;

	private GameObject SkullsAtGameover;
	private GameObject GoldAtGameover;
	private GameObject GemsAtGameover;

	private Vector3 shake;
	private float shakeMagnitude;
	/// <summary>
	/// Minimum seconds between shots. It is reassigned from Weapons_Fire_DelayTime only when a shot
	/// fires, so after a weapon change the first shot still uses the previous weapon's delay.
	/// </summary>
	private float delayTime;
	/// <summary>
	/// Set and cleared by pointerDown/pointerUp; Update treats it exactly like holding space.
	/// </summary>
	private bool pointerdown;

	public GameObject MachineGun;
	private Animator animator;
	private GameObject GameOverCanvas;
	private GameObject EmptyAmmoPanel;
	private GameObject EmptyAmmoCanvas;
	private GameObject ReloadButton;
	private GameObject SwitchWeaponButton;
	private GameObject RedBuyImage;
	private GameObject BuyButtonInGame;
	private GameObject TimerCanvas;
	private GameObject _3Text;
	private GameObject _2Text;
	private GameObject _1Text;
	public GameObject ReloadPopupCanvas;
	public GameObject SwitchWeaponPopupCanvas;
	/// <summary>
	/// True while the reload prompt is showing; it blocks firing until the magazine has ammo again.
	/// </summary>
	private bool ReloadWeapon = false;
	/// <summary>
	/// True while a reload or pump coroutine runs, or while the buy menu is open; Update returns at
	/// once while it is set.
	/// </summary>
	private bool coroutineStarted;
	/// <summary>
	/// Set when the active weapon and every other loadout weapon have neither loaded nor spare
	/// ammo. The next frame opens the out-of-ammo canvas and clears it.
	/// </summary>
	private bool AllAmmoEmpty;
	private bool SwitchTheWeapon;
	public static bool BuyMenuOpen = false;
	/// <summary>
	/// True from the out-of-ammo canvas until the buy window or 3-2-1 countdown ends; it suppresses
	/// the reload and switch prompts meanwhile.
	/// </summary>
	private bool InGameBuySystemOn;
	/// <summary>
	/// Seconds since the last shot, accumulated with scaled time and only while firing is allowed.
	/// </summary>
	private float counter;


	// Use this for initialization
	void Start () {

		delayTime = GlobalConstants.Weapons_Fire_DelayTime [0];
		GlobalVariables.Pause = false;

		// GameObject.Find returns only active objects, so these UI objects must be active in the
		// scene when Start runs or the later GetComponent calls fail.
		SkullsAtGameover = GameObject.Find("UrSkulls");
		GoldAtGameover = GameObject.Find("UrGold");
		GemsAtGameover = GameObject.Find("UrGems");

		GameOverCanvas = GameObject.Find("GameOverCanvas");

		EmptyAmmoCanvas = GameObject.Find("AmmoEmptyCanvas");
		EmptyAmmoPanel = GameObject.Find("AmmoEmptyPanel");
		ReloadButton = GameObject.Find("ReloadButton");
		SwitchWeaponButton = GameObject.Find ("SwitchWeaponButton");

		RedBuyImage = GameObject.Find ("RedBuyImage");
		BuyButtonInGame = GameObject.Find ("AmmoEmptyBuyButton");
		TimerCanvas = GameObject.Find ("TimerCanvas");
		_3Text = GameObject.Find ("_3Text");
		_2Text = GameObject.Find ("_2Text");
		_1Text = GameObject.Find ("_1Text");

		// MachineGun must be assigned in the inspector before Start runs.
		animator = MachineGun.transform.GetComponent<Animator>();

		pointerdown = false;

		AmmoCanvasEnabled = false;
		GlobalVariables.AmmoWeHave = 100;
		GlobalVariables.bulletsParticles.SetActive (false);

		shakeMagnitude = 0f;

		SwitchTheWeapon = false;
		AllAmmoEmpty = false;

		BuyMenuOpen = false;

		// Fills every weapon's loaded count to a full magazine except index 4, the slot whose fire
		// delay the HE_Grenade branch uses, so that count carries over.
		for (int i = 0; i < GlobalVariables.Weapon_AmmoWeHave.Length; i++) {
			if (i != 4) {
				GlobalVariables.Weapon_AmmoWeHave [i] = GlobalConstants.Weapons_Bullets_Magazine [i];
			}
		}

		// Counts the filled loadout slots. For example, {A, null, B} gives 2 and keeps the switch
		// button; one or zero weapons hide it.
		int weaponQuantity = 0;

		if (GlobalVariables.My_Weapons_InGame [0] != null) {
			weaponQuantity += 1;
		}
		if (GlobalVariables.My_Weapons_InGame [1] != null) {
			weaponQuantity += 1;
		}
		if (GlobalVariables.My_Weapons_InGame [2] != null) {
			weaponQuantity += 1;
		}
		if (weaponQuantity <= 1) {
			SwitchWeaponButton.SetActive (false);
		}
	}

	// Update is called once per frame
	void Update () {
		// During the buy window buyButtonTimer clears Pause each frame, so Update still runs then.
		// Time.timeScale is 0, so counter gains nothing and weapons stay frozen.
		if (coroutineStarted || GlobalVariables.Pause)
			return;

		if(GlobalVariables.EnableShakeToReload)
		{
		// Input.acceleration is in g, so a device at rest reads a squared magnitude near 1. The
		// threshold must sit above that to avoid a reload attempt every frame.
		shake = Input.acceleration;
		shakeMagnitude = shake.sqrMagnitude;

		if(shakeMagnitude > GlobalVariables.minShake_reload)
		{
			reloadWeapon ();
		}
		}

		// Game over: shows the gained skulls, gold and gems and restores timeScale. Nothing here
		// clears AmmoCanvasEnabled, so this branch repeats every later frame and the return keeps
		// the rest of Update from running.
		if (AmmoTimer <= 0 && AmmoCanvasEnabled) {
			EmptyAmmoCanvas.GetComponent<Canvas> ().enabled = false;
			GameOverCanvas.GetComponent<Canvas> ().enabled = true;
			SkullsAtGameover.GetComponent<Text>().text = GlobalVariables.SkullsGained.ToString();
			GoldAtGameover.GetComponent<Text>().text = GlobalVariables.GoldGained.ToString();
			GemsAtGameover.GetComponent<Text>().text = GlobalVariables.GemsGained.ToString();
			Time.timeScale = 1;
			return;
		}
		// Unscaled time, because timeScale is 0 while the out-of-ammo canvas is up.
		AmmoTimer -= Time.unscaledDeltaTime;

		// Dismisses the switch prompt once the current weapon has loaded or spare ammo again, for
		// example after switching to another weapon or buying.
		if (GlobalVariables.Weapon_AmmoWeHave [GlobalVariables.WeaponNumber] > 0 || GlobalVariables.Weapons_Bullets_MagazinesInStart [GlobalVariables.WeaponNumber] > 0) {
			if (SwitchTheWeapon) {
				SwitchWeaponPopupCanvas.GetComponent<Canvas> ().enabled = false;
				SwitchWeaponButton.GetComponent<Animation> ().Stop ();
				SwitchTheWeapon = false;
			}
		}

		if (GlobalVariables.Weapon_AmmoWeHave [GlobalVariables.WeaponNumber] > 0 && ReloadWeapon) {
			ReloadPopupCanvas.GetComponent<Canvas> ().enabled = false;
			ReloadButton.GetComponent<Animation> ().Stop ();
			ReloadWeapon = false;

		}
		// Empty magazine with spare magazines left: show the reload prompt unless a switch prompt
		// or the buy window is already active. ReloadWeapon then blocks firing.
		if (GlobalVariables.Weapon_AmmoWeHave [GlobalVariables.WeaponNumber] <= 0 && GlobalVariables.Weapons_Bullets_MagazinesInStart [GlobalVariables.WeaponNumber] > 0 && !SwitchTheWeapon && !InGameBuySystemOn) {
			ReloadPopupCanvas.GetComponent<Canvas> ().enabled = true;
			ReloadButton.GetComponent<Animation> ().Play("Reload-SwitchWeapon");
			ReloadWeapon = true;

		} else if (GlobalVariables.Weapon_AmmoWeHave [GlobalVariables.WeaponNumber] <= 0 && GlobalVariables.Weapons_Bullets_MagazinesInStart [GlobalVariables.WeaponNumber] <= 0 && !AllAmmoEmpty && !InGameBuySystemOn) {
			if (GlobalVariables.ActiveWeapon.tag.Equals (GlobalVariables.My_Weapons_InGame [0])) {
				if (GlobalVariables.My_Weapons_InGame [1] != null && (GlobalVariables.Weapons_Bullets_MagazinesInStart [System.Array.IndexOf (GlobalConstants.Weapons, GlobalVariables.My_Weapons_InGame [1])] > 0 || GlobalVariables.Weapon_AmmoWeHave [System.Array.IndexOf (GlobalConstants.Weapons, GlobalVariables.My_Weapons_InGame [1])] > 0)) {
					SwitchWeaponPopupCanvas.GetComponent<Canvas> ().enabled = true;
					SwitchWeaponButton.GetComponent<Animation> ().Play ("Reload-SwitchWeapon");
					SwitchTheWeapon = true;
				} else if (GlobalVariables.My_Weapons_InGame [2] != null && (GlobalVariables.Weapons_Bullets_MagazinesInStart [System.Array.IndexOf (GlobalConstants.Weapons, GlobalVariables.My_Weapons_InGame [2])] > 0 || GlobalVariables.Weapon_AmmoWeHave [System.Array.IndexOf (GlobalConstants.Weapons, GlobalVariables.My_Weapons_InGame [2])] > 0)) {
					SwitchWeaponPopupCanvas.GetComponent<Canvas> ().enabled = true;
					SwitchWeaponButton.GetComponent<Animation> ().Play ("Reload-SwitchWeapon");
					SwitchTheWeapon = true;
				} else {
					AllAmmoEmpty = true;
				}
			} else if (GlobalVariables.ActiveWeapon.tag.Equals (GlobalVariables.My_Weapons_InGame [1])) {
				if (GlobalVariables.My_Weapons_InGame [0] != null && (GlobalVariables.Weapons_Bullets_MagazinesInStart [System.Array.IndexOf (GlobalConstants.Weapons, GlobalVariables.My_Weapons_InGame [0])] > 0 || GlobalVariables.Weapon_AmmoWeHave [System.Array.IndexOf (GlobalConstants.Weapons, GlobalVariables.My_Weapons_InGame [0])] > 0)) {
					SwitchWeaponPopupCanvas.GetComponent<Canvas> ().enabled = true;
					SwitchWeaponButton.GetComponent<Animation> ().Play ("Reload-SwitchWeapon");
					SwitchTheWeapon = true;
				} else if (GlobalVariables.My_Weapons_InGame [2] != null && (GlobalVariables.Weapons_Bullets_MagazinesInStart [System.Array.IndexOf (GlobalConstants.Weapons, GlobalVariables.My_Weapons_InGame [2])] > 0 || GlobalVariables.Weapon_AmmoWeHave [System.Array.IndexOf (GlobalConstants.Weapons, GlobalVariables.My_Weapons_InGame [2])] > 0)) {
					SwitchWeaponPopupCanvas.GetComponent<Canvas> ().enabled = true;
					SwitchWeaponButton.GetComponent<Animation> ().Play ("Reload-SwitchWeapon");
					SwitchTheWeapon = true;
				} else {
					AllAmmoEmpty = true;
				}
			} else if (GlobalVariables.ActiveWeapon.tag.Equals (GlobalVariables.My_Weapons_InGame [2])) {
				if (GlobalVariables.My_Weapons_InGame [1] != null && (GlobalVariables.Weapons_Bullets_MagazinesInStart [System.Array.IndexOf (GlobalConstants.Weapons, GlobalVariables.My_Weapons_InGame [1])] > 0 || GlobalVariables.Weapon_AmmoWeHave [System.Array.IndexOf (GlobalConstants.Weapons, GlobalVariables.My_Weapons_InGame [1])] > 0)) {
					SwitchWeaponPopupCanvas.GetComponent<Canvas> ().enabled = true;
					SwitchWeaponButton.GetComponent<Animation> ().Play ("Reload-SwitchWeapon");
					SwitchTheWeapon = true;
				} else if (GlobalVariables.My_Weapons_InGame [0] != null && (GlobalVariables.Weapons_Bullets_MagazinesInStart [System.Array.IndexOf (GlobalConstants.Weapons, GlobalVariables.My_Weapons_InGame [0])] > 0 || GlobalVariables.Weapon_AmmoWeHave [System.Array.IndexOf (GlobalConstants.Weapons, GlobalVariables.My_Weapons_InGame [0])] > 0)) {
					SwitchWeaponPopupCanvas.GetComponent<Canvas> ().enabled = true;
					SwitchWeaponButton.GetComponent<Animation> ().Play ("Reload-SwitchWeapon");
					SwitchTheWeapon = true;
				} else {
					AllAmmoEmpty = true;
				}
			}
		} else if (GlobalVariables.Weapon_AmmoWeHave [GlobalVariables.WeaponNumber] <= 0 && !AmmoCanvasEnabled && AllAmmoEmpty) {
			EmptyAmmoCanvas.GetComponent<Canvas> ().enabled = true;
			EmptyAmmoPanel.GetComponent<Animator> ().enabled = true;
			EmptyAmmoPanel.GetComponent<Animator> ().updateMode = AnimatorUpdateMode.UnscaledTime;
			EmptyAmmoPanel.GetComponent<Animator> ().Play ("EmptyAmmo");
			GlobalVariables.Pause = true;
			Time.timeScale = 0;
			AmmoCanvasEnabled = true;
			InGameBuySystemOn = true;
			AmmoTimer = 5;
			Debug.Log ("Ammoempty");
			AllAmmoEmpty = false;
			StartCoroutine (buyButtonTimer ());
		}


			// Firing needs no pause and no reload or switch prompt; otherwise the continuous
			// bullet particles are forced off.
			if (!GlobalVariables.Pause && !ReloadWeapon && !SwitchTheWeapon) {

				// Continuous-fire weapons keep the particles on while the trigger is held. The
				// pistol and shotgun instead flash them briefly in coroutines, and the grenade
				// shows none.
				if (Input.GetKey ("space") || pointerdown == true) {
					if (!GlobalVariables.ActiveWeapon.CompareTag ("Pistol_9mm") && !GlobalVariables.ActiveWeapon.CompareTag ("ShotGun") && !GlobalVariables.ActiveWeapon.CompareTag ("HE_Grenade")) {
						GlobalVariables.bulletsParticles.SetActive (true);
					}
				} else {
					if (!GlobalVariables.ActiveWeapon.CompareTag ("Pistol_9mm") && !GlobalVariables.ActiveWeapon.CompareTag ("ShotGun") && !GlobalVariables.ActiveWeapon.CompareTag ("HE_Grenade")) {
						GlobalVariables.bulletsParticles.SetActive (false);
					}
				}

				// Because counter is reset to 0 and then gains deltaTime in the same frame, a 0.1
				// s delay at 60 fps fires roughly every seventh frame. Gun shots play audio source
				// 1, since source 0 is the reload sound used by reloadWeapon; the grenade plays
				// source 0.
				if ((Input.GetKey (KeyCode.Space) && counter > delayTime) || (pointerdown == true && counter > delayTime)) {

					if (GlobalVariables.ActiveWeapon.CompareTag ("MachineGun_1")) {
						delayTime = GlobalConstants.Weapons_Fire_DelayTime [3];
						AudioSource[] audios = GlobalVariables.ActiveWeapon.transform.GetComponents<AudioSource> ();
						audios [1].Play ();
						counter = 0;
						GlobalVariables.ActiveWeapon.GetComponent<Animator> ().Play ("Shoot");
					} else if (GlobalVariables.ActiveWeapon.CompareTag ("Pistol_9mm")) {
						delayTime = GlobalConstants.Weapons_Fire_DelayTime [0];
						AudioSource[] audios = GlobalVariables.ActiveWeapon.transform.GetComponents<AudioSource> ();
						audios [1].Play ();
						counter = 0;
						GlobalVariables.ActiveWeapon.GetComponent<Animator> ().Play ("Pistol_Shoot");
						StartCoroutine (activateBurst_9mmPistol ());
					} else if (GlobalVariables.ActiveWeapon.CompareTag ("Assault_ak47")) {
						delayTime = GlobalConstants.Weapons_Fire_DelayTime [1];
						AudioSource[] audios = GlobalVariables.ActiveWeapon.transform.GetComponents<AudioSource> ();
						audios [1].Play ();
						counter = 0;
						GlobalVariables.ActiveWeapon.GetComponent<Animator> ().Play ("AK47_Shoot");
					} else if (GlobalVariables.ActiveWeapon.CompareTag ("ShotGun")) {
						delayTime = GlobalConstants.Weapons_Fire_DelayTime [2];
						AudioSource[] audios = GlobalVariables.ActiveWeapon.transform.GetComponents<AudioSource> ();
						audios [1].Play ();
						counter = 0;
						GlobalVariables.ActiveWeapon.GetComponent<Animator> ().Play ("shotgun_fire");
						// reloadPump sets coroutineStarted, so after each shotgun shot Update
						// stops for 0.05 s plus the weapon's reload time. That wait, not only
						// delayTime, limits the shotgun's fire rate.
						reloadPump ();
						StartCoroutine (activateBurst_ShotGun ());
					} else if (GlobalVariables.ActiveWeapon.CompareTag ("HE_Grenade")) {
						delayTime = GlobalConstants.Weapons_Fire_DelayTime [4];
						AudioSource[] audios = GlobalVariables.ActiveWeapon.transform.GetComponents<AudioSource> ();
						audios [0].Play ();
						counter = 0;
						GlobalVariables.ActiveWeapon.GetComponent<Animator> ().Play ("Grenade_Fire");
						StartCoroutine (throwHE_Grenade ());
					}
					// Decrements the current weapon's loaded count for every branch, grenade
					// included. An empty magazine is caught by the prompt checks on the next
					// frame.
					GlobalVariables.Weapon_AmmoWeHave [GlobalVariables.WeaponNumber]--;

					if (!GlobalVariables.ActiveWeapon.CompareTag ("HE_Grenade")) {
						RaycastHit hit;
						// The ray goes through the screen centre, reaches 1000 units and tests
						// only layer 8. A hit spawns the BloodSplat resource at the hit point and
						// sends ApplyDammage; DontRequireReceiver lets objects without that method
						// ignore it.
						Ray ray = Camera.main.ScreenPointToRay (new Vector3 (Screen.width * 0.5F, Screen.height * 0.5F, 0));

						int layerMask = 1 << 8;

						if (Physics.Raycast (ray, out hit, 1000, layerMask)) {

							linetransform1 = hit.point;
							GameObject hole = Instantiate (Resources.Load ("BloodSplat") as GameObject);
							hole.transform.position = linetransform1;

							hit.transform.SendMessage ("ApplyDammage", TheDammage, SendMessageOptions.DontRequireReceiver);

						}

						// Visible only in the Scene view; after a miss it redraws the previous hit
						// point.
						Debug.DrawLine (transform.position, linetransform1);
					}
					// The centre ray above already counts as the first pellet; four more follow.
					if (GlobalVariables.ActiveWeapon.CompareTag ("ShotGun")) {
						shotGunBurstFire ();
					}
				}
				// Scaled time, so the fire delay stretches with any slow motion.
				counter += Time.deltaTime;
			}else {
				GlobalVariables.bulletsParticles.SetActive (false);
			}


	}

	/// <summary>
	/// Casts four more rays offset 4 pixels left, right, down and up from the centre, with the same
	/// layer and range. A target that covers all five points takes 5 × TheDammage from one shot.
	/// </summary>
	void shotGunBurstFire() {

		RaycastHit hit2;
		Ray ray2 = Camera.main.ScreenPointToRay (new Vector3 (Screen.width * 0.5F - 4, Screen.height * 0.5F, 0));

		int layerMask = 1 << 8;

		if (Physics.Raycast (ray2, out hit2, 1000, layerMask)) {
			linetransform2 = hit2.point;
			GameObject hole = Instantiate (Resources.Load ("BloodSplat") as GameObject);
			hole.transform.position = linetransform2;

			hit2.transform.SendMessage("ApplyDammage", TheDammage, SendMessageOptions.DontRequireReceiver);
		}

		Debug.DrawLine (transform.position, linetransform2);

		RaycastHit hit3;
		Ray ray3 = Camera.main.ScreenPointToRay (new Vector3 (Screen.width * 0.5F + 4, Screen.height * 0.5F, 0));
		if (Physics.Raycast (ray3, out hit3, 1000, layerMask)) {
			linetransform3 = hit3.point;
			GameObject hole = Instantiate (Resources.Load ("BloodSplat") as GameObject);
			hole.transform.position = linetransform3;

			hit3.transform.SendMessage("ApplyDammage", TheDammage, SendMessageOptions.DontRequireReceiver);
		}

		Debug.DrawLine (transform.position, linetransform3);

		RaycastHit hit4;
		Ray ray4 = Camera.main.ScreenPointToRay (new Vector3 (Screen.width * 0.5F, Screen.height * 0.5F - 4, 0));
		if (Physics.Raycast (ray4, out hit4, 1000, layerMask)) {
			linetransform4 = hit4.point;
			GameObject hole = Instantiate (Resources.Load ("BloodSplat") as GameObject);
			hole.transform.position = linetransform4;

			hit4.transform.SendMessage("ApplyDammage", TheDammage, SendMessageOptions.DontRequireReceiver);
		}

		Debug.DrawLine (transform.position, linetransform4);

		RaycastHit hit5;
		Ray ray5 = Camera.main.ScreenPointToRay (new Vector3 (Screen.width * 0.5F, Screen.height * 0.5F + 4, 0));
		if (Physics.Raycast (ray5, out hit5, 1000, layerMask)) {
			linetransform5 = hit5.point;
			GameObject hole = Instantiate (Resources.Load ("BloodSplat") as GameObject);
			hole.transform.position = linetransform5;

			hit5.transform.SendMessage("ApplyDammage", TheDammage, SendMessageOptions.DontRequireReceiver);
		}

		Debug.DrawLine (transform.position, linetransform5);
	}
		
	/// <summary>
	/// Scaled-time flash of the bullet particles for a single pistol shot; the shotgun version
	/// below lasts half as long.
	/// </summary>
	IEnumerator activateBurst_9mmPistol(){
		GlobalVariables.bulletsParticles.SetActive (true);
		yield return new WaitForSeconds (0.2f);
		GlobalVariables.bulletsParticles.SetActive (false);
	}
	IEnumerator activateBurst_ShotGun(){
		GlobalVariables.bulletsParticles.SetActive (true);
		yield return new WaitForSeconds (0.1f);
		GlobalVariables.bulletsParticles.SetActive (false);
	}

	/// <summary>
	/// Sets and clears the held-fire state that Update checks alongside the space key.
	/// </summary>
	public void pointerDown(){
		pointerdown = true;
	}
	public void pointerUp(){
		pointerdown = false;
	}
	/// <summary>
	/// Reloads only if the magazine isn't full and a spare magazine remains; otherwise it plays the
	/// reload button's sound as feedback. Tags not listed below get no sound or animation but still
	/// go through reloadTime, and coroutineStarted freezes Update until it ends.
	/// </summary>
	public void reloadWeapon()
	{
		if (GlobalVariables.Weapon_AmmoWeHave [GlobalVariables.WeaponNumber] < GlobalConstants.Weapons_Bullets_Magazine [GlobalVariables.WeaponNumber] && GlobalVariables.Weapons_Bullets_MagazinesInStart [GlobalVariables.WeaponNumber] > 0) {
			coroutineStarted = true;
			ReloadPopupCanvas.GetComponent<Canvas> ().enabled = false;
			ReloadButton.GetComponent<Animation> ().Stop ();

			if (GlobalVariables.ActiveWeapon.CompareTag ("MachineGun_1")) {
				AudioSource[] audios = GlobalVariables.ActiveWeapon.transform.GetComponents<AudioSource>();
				audios[0].Play();
				GlobalVariables.ActiveWeapon.GetComponent<Animator>().Play ("MachineGun_reload");
			} else if (GlobalVariables.ActiveWeapon.CompareTag ("Pistol_9mm")) {
				AudioSource[] audios = GlobalVariables.ActiveWeapon.transform.GetComponents<AudioSource>();
				audios[0].Play();
				GlobalVariables.ActiveWeapon.GetComponent<Animation>().Play();
			} else if (GlobalVariables.ActiveWeapon.CompareTag ("Assault_ak47")) {
				AudioSource[] audios = GlobalVariables.ActiveWeapon.transform.GetComponents<AudioSource>();
				audios[0].Play();
				GlobalVariables.ActiveWeapon.GetComponent<Animator>().Play ("AK47_reload");
			} else if (GlobalVariables.ActiveWeapon.CompareTag ("ShotGun")) {
				AudioSource[] audios = GlobalVariables.ActiveWeapon.transform.GetComponents<AudioSource>();
				audios[0].Play();
				GlobalVariables.ActiveWeapon.GetComponent<Animator>().Play ("shotgun_reload");
			}

			StartCoroutine (reloadTime ());
		}else{
			ReloadButton.GetComponent<AudioSource> ().Play ();
		}
	}

/// <summary>
/// Started after every shotgun shot; it blocks Update through coroutineStarted until reloadTimePump
/// finishes.
/// </summary>
public void reloadPump(){
		coroutineStarted = true;
			StartCoroutine (reloadTimePump ());
	}
		
				/// <summary>
				/// Plays the pump sound and animation 0.05 s after the shot, then holds for the
				/// current weapon's full reload time. It changes no ammo counts.
				/// </summary>
				IEnumerator reloadTimePump(){
			yield return new WaitForSeconds (0.05f);
					AudioSource[] audios = GlobalVariables.ActiveWeapon.transform.GetComponents<AudioSource>();
					audios[0].Play();
					GlobalVariables.ActiveWeapon.GetComponent<Animator>().Play ("shotgun_reload");
				yield return new WaitForSeconds (GlobalConstants.Weapons_Reload_Time [GlobalVariables.WeaponNumber]);
					ReloadWeapon = false;
					coroutineStarted = false;
				}

		/// <summary>
		/// Counts change at the start, before the wait, and are saved at once. Example: 5 rounds
		/// left, magazine 30 and 2 spares give 30 loaded and 1 spare; the 5 leftover rounds are not
		/// kept. The button stays disabled for the reload time.
		/// </summary>
		IEnumerator reloadTime()
		{
			GlobalVariables.Weapon_AmmoWeHave [GlobalVariables.WeaponNumber] = GlobalConstants.Weapons_Bullets_Magazine [GlobalVariables.WeaponNumber];
			GlobalVariables.Weapons_Bullets_MagazinesInStart [GlobalVariables.WeaponNumber] -= 1;
			GlobalVariables.saveResources();
			ReloadButton.GetComponent<Button>().interactable = false;
			yield return new WaitForSeconds (GlobalConstants.Weapons_Reload_Time [GlobalVariables.WeaponNumber]);
			ReloadButton.GetComponent<Button>().interactable = true;
			ReloadWeapon = false;
			coroutineStarted = false;
		}

		/// <summary>
		/// After 1.5 s it saves the already decremented count and hides the in-hand model. It
		/// spawns the HE_Grenade resource there and pushes it along the camera's forward axis with
		/// force 1500, ignoring forZombieCollider. The prefab needs a Rigidbody and Collider; the
		/// model reappears after 1 s.
		/// </summary>
		IEnumerator throwHE_Grenade()
		{
			yield return new WaitForSeconds (1.5f);
			GlobalVariables.saveResources();
			inHandGrenade.SetActive (false);
			GameObject grenade = Instantiate (Resources.Load ("HE_Grenade")) as GameObject;
			grenade.transform.position = inHandGrenade.transform.position;
			grenade.GetComponent<Rigidbody> ().AddForce(Camera.main.transform.forward * 1500);
			Physics.IgnoreCollision(grenade.GetComponent<Collider>(), forZombieCollider.GetComponent<Collider>());
			yield return new WaitForSeconds (1);
			inHandGrenade.SetActive (true);
		}

		/// <summary>
		/// The buy window lasts 5 unscaled seconds, and the red image fill tracks the time left;
		/// for example, 2.5 s left gives 0.5. While BuyMenuOpen is true the clock stops and Update
		/// is held, so AmmoTimer freezes too. Otherwise Pause is cleared so Update keeps counting
		/// AmmoTimer.
		/// </summary>
		IEnumerator buyButtonTimer()
		{
			BuyButtonInGame.GetComponent<Animator>().enabled = true;
			BuyButtonInGame.GetComponent<Animator>().updateMode = AnimatorUpdateMode.UnscaledTime;

			float time = 5;
			Image ig = RedBuyImage.GetComponent<Image>();
			while (time >= 0) {
				ig.fillAmount = time / 5;
				if (!BuyMenuOpen) {
					GlobalVariables.Pause = false;
					coroutineStarted = false;
					time -= Time.unscaledDeltaTime;
				} else {
					GlobalVariables.Pause = true;
					coroutineStarted = true;
				}
					yield return null;
			}
			BuyButtonInGame.GetComponent<Animator>().enabled = false;
				// A purchase in the buy window clears AmmoCanvasEnabled and leads into the 3-2-1
				// resume.
				if (!AmmoCanvasEnabled) {
					Debug.Log ("Bought Something");
					EmptyAmmoCanvas.GetComponent<Canvas> ().enabled = false;
					StartCoroutine (_321Timer ());
				} else {
					// Leaves AmmoCanvasEnabled true; with AmmoTimer run out, that makes Update
					// show the game-over canvas.
					Debug.Log ("Without Buying");
					EmptyAmmoCanvas.GetComponent<Canvas> ().enabled = false;
					BuyMenuOpen = false;
					InGameBuySystemOn = false;
					GlobalVariables.Pause = false;
					GlobalVariables.GamePause = false;
				}

		}
		/// <summary>
		/// Time.timeScale must return to 1 before the first wait, because WaitForSeconds uses
		/// scaled time and would never finish at 0. Pause and GamePause stay set through the 3
		/// seconds, then release together with the buy flags.
		/// </summary>
		IEnumerator _321Timer()
		{
			GlobalVariables.Pause = true;
			GlobalVariables.GamePause = true;

			// Hides all three numbers first so none is left showing from an earlier countdown.
			_3Text.SetActive (false);
			_2Text.SetActive (false);
			_1Text.SetActive (false);
			TimerCanvas.GetComponent<Canvas> ().enabled = true;
			_3Text.SetActive (true);
			Debug.Log("3 activated");

			Time.timeScale = 1;

			yield return new WaitForSeconds (1);

			_3Text.SetActive (false);
			_2Text.SetActive (true);
			Debug.Log("2 activated");
			yield return new WaitForSeconds (1);

			_2Text.SetActive (false);
			_1Text.SetActive (true);
			Debug.Log("1 activated");
			yield return new WaitForSeconds (1);

			TimerCanvas.GetComponent<Canvas> ().enabled = false;
			BuyMenuOpen = false;
			InGameBuySystemOn = false;
			GlobalVariables.Pause = false;
			GlobalVariables.GamePause = false;
			yield return null;
		}
	}
