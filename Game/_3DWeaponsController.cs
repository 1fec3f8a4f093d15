/*
 * Runs a weapon-selection screen. A choose canvas shows the weapon equipped in each of three
 * slots, and picking a slot opens a 3D canvas where the player steps through that slot's models
 * with left and right buttons. Each shown model is matched by its tag and its Phase1_Weapons index
 * against tables in GlobalConstants and player state in GlobalVariables. Those decide whether the
 * panel offers use, unlock with skulls, or buy with gold or gems. Buying caches the price and
 * currency when the weapon is shown, then a confirm popup charges the balance, records ownership
 * and saves. Models in Phase2_Weapons only show a coming-soon splash, and ammo for owned weapons
 * is bought with gold one unit at a time.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

public class _3DWeaponsController : MonoBehaviour {

	/// <summary>
	/// Found by name in Start rather than assigned in the Inspector; it holds the 3D model viewer
	/// that is switched on when entering a slot and off when leaving it.
	/// </summary>
	private GameObject _3dWeaponsCanvas;

	public GameObject MainCanvas;
	public GameObject WeaponsChooseCanvas;

	public GameObject AllGunsOB;

	/// <summary>
	/// A Phase1_Weapons index doubles as the index into the GlobalConstants weapon tables: 0
	/// pistol, 1 AK47, 2 pump action, 3 machine gun, 4 HE grenade. Phase2_Weapons holds coming-soon
	/// models: 0 DEAGLE, 1 M4A1, 2 rocket launcher, 3 smoke grenade.
	/// </summary>
	public GameObject[] Phase1_Weapons,Phase2_Weapons;
	
	/// <summary>
	/// Each choose method sets one of these true and clears the other two; the carousel coroutines
	/// and useButton pick the slot from them.
	/// </summary>
	private bool Primary,Secondary,Special;

	public Text WeaponNameText;
	public GameObject LockImage_weapon;

	/// <summary>
	/// The model currently visible; the carousel compares it by reference against array entries to
	/// decide which model comes next.
	/// </summary>
	private GameObject CurrentWeaponShown;

	public GameObject Weapon_DamageBar,Weapon_AttackBar,Weapon_AmmoBar;
	public Text Weapon_Grenade_Ammo,Weapon_Ammo,Weapon_Magazines;
	
	public GameObject Weapon_Ammo_Parent,Weapon_Grenade_Ammo_Parent,Weapon_Magazines_Parent;


	public GameObject UseWeaponButton,UnlockWeaponButton,BuyWeaponButton;

	public GameObject AmmoPanel;
	public GameObject RequirementsPanel;
	
	public GameObject Skulls_RPortion,Gold_RPortion,Gems_RPortion;

	public Text	CurrentSText,RequiredSText;
	public Text	CurrentGText,RequiredGText;
	public Text	CurrentGeText,RequiredGeText;

	public GameObject ComingSoon_splash;

	public GameObject TickMarkPanel;
	public GameObject ConfirmPurchasePanel;
	public Text BRequiredGText;
	public Text BRequiredGeText;
	public Text BWeaponNameText;
	public GameObject Gold_BRPortion,Gems_BRPortion;
	private GameObject ConfirmationErrorPanel;
	/// <summary>
	/// Written only by the buy branch of setWeaponsAction and read by buyButton and
	/// confirmPurchase, so they describe the last unowned, unlocked weapon shown.
	/// </summary>
	private int CurrentShownWeaponPrice;
	private string CurrentWeaponShownCurrencyType;

	private GameObject BuyAmmoPanel,BuyAmmoGrenadeImage,BuyAmmoMagazineImage;
	private GameObject BuyAmmoPriceText,BuyAmmoTitleText;
	private GameObject BuyAmmoTotalGoldText;

	private GameObject _3DBackgroundPanel;

	/// <summary>
	/// Static so that setChooseWeapons_Current, which is also static, can reach them; they stay
	/// null until Start runs. Entries keep the order in which Start adds them, and the last entry
	/// of each list is the one the "nothing equipped" loops leave untouched.
	/// </summary>
	private static List<GameObject> ChooseWeapons_CurrentPrimary;
	private static List<GameObject> ChooseWeapons_CurrentSecondary;
	private static List<GameObject> ChooseWeapons_CurrentSpecial;

	private Coroutine Corout;
	
	void Start () 
	{
		// GameObject.Find returns only active objects, so the 3D canvas and the choose canvas are
		// switched on first so that everything below can be found, and both are switched off again
		// at the end of Start.
		_3dWeaponsCanvas = GameObject.Find("3DWeaponsCanvas");
		_3dWeaponsCanvas.SetActive(true);


		ChooseWeapons_CurrentPrimary = new List<GameObject>();
		ChooseWeapons_CurrentSecondary = new List<GameObject>();
		ChooseWeapons_CurrentSpecial = new List<GameObject>();

		WeaponsChooseCanvas.SetActive(true);
		// Each popup is looked up while visible and then hidden, so the screen starts with all
		// popups closed.
		ConfirmationErrorPanel = GameObject.Find("ConfirmationErrorPanel");
		ConfirmationErrorPanel.SetActive(false);
		ConfirmPurchasePanel.SetActive(false);

		BuyAmmoPriceText = GameObject.Find("BuyAmmoGoldText");
		BuyAmmoMagazineImage = GameObject.Find("BuyAmmoMagazineImage");
		BuyAmmoGrenadeImage = GameObject.Find("BuyAmmoGrenadeImage");
		BuyAmmoTitleText = GameObject.Find("BuyAmmoTitleText");
		BuyAmmoTotalGoldText = GameObject.Find("BuyAmmoTotalGoldText");
		BuyAmmoPanel = GameObject.Find("BuyAmmoPanel");
		BuyAmmoPanel.SetActive(false);

		_3DBackgroundPanel = GameObject.Find("3DBackgroundPanel");
		_3DBackgroundPanel.SetActive(false);



		// Order matters here: the last entry added to each list is the one kept out of the hide
		// loops in setChooseWeapons_Current.
		ChooseWeapons_CurrentPrimary.Add(GameObject.Find("CHW_MACHINEGUN"));
		ChooseWeapons_CurrentPrimary.Add(GameObject.Find("CHW_AK47"));
		ChooseWeapons_CurrentPrimary.Add(GameObject.Find("CHW_PUMPACTION"));
		ChooseWeapons_CurrentPrimary.Add(GameObject.Find("CHW_M4A1"));
		ChooseWeapons_CurrentPrimary.Add(GameObject.Find("CHW_PNONE"));

		ChooseWeapons_CurrentSecondary.Add(GameObject.Find("CHW_9mmPISTOL"));
		ChooseWeapons_CurrentSecondary.Add(GameObject.Find("CHW_DEAGLE"));
		ChooseWeapons_CurrentSecondary.Add(GameObject.Find("CHW_SNONE"));

		ChooseWeapons_CurrentSpecial.Add(GameObject.Find("CHW_HE_GRENADE"));
		ChooseWeapons_CurrentSpecial.Add(GameObject.Find("CHW_SMOKEGRENADE"));
		ChooseWeapons_CurrentSpecial.Add(GameObject.Find("CHW_ROCKETLAUNCHER"));
		ChooseWeapons_CurrentSpecial.Add(GameObject.Find("CHW_SPNONE"));

		_3dWeaponsCanvas.SetActive(false);
		WeaponsChooseCanvas.SetActive(false);
	}

	/// <summary>
	/// For each slot of GlobalVariables.My_Weapons_InGame (0 primary, 1 secondary, 2 special),
	/// shows only the choose-canvas entry whose tag equals the equipped tag; if no entry matches,
	/// every entry of that slot ends hidden. When a slot is null, every entry but the last is
	/// hidden and the last keeps its present state. For example, if slot 1 holds the tag of the
	/// entry found as CHW_DEAGLE, the other two secondary entries are hidden.
	/// </summary>
	public static void setChooseWeapons_Current()
	{
		if(GlobalVariables.My_Weapons_InGame[0]!=null)
		{
			for(int a=0;a<ChooseWeapons_CurrentPrimary.Count;a++)
			{
				ChooseWeapons_CurrentPrimary[a].SetActive(true);
			}
			for(int a=0;a<ChooseWeapons_CurrentPrimary.Count;a++)
			{
				if(ChooseWeapons_CurrentPrimary[a].tag.Equals(GlobalVariables.My_Weapons_InGame[0]))
				{
					ChooseWeapons_CurrentPrimary[a].SetActive(true);
				}
				else
				{
					ChooseWeapons_CurrentPrimary[a].SetActive(false);
				}
			}
		}
		else
		{
			for(int a=0;a<ChooseWeapons_CurrentPrimary.Count-1;a++)
			{
				ChooseWeapons_CurrentPrimary[a].SetActive(false);
			}
		}

		if(GlobalVariables.My_Weapons_InGame[1]!=null)
		{
			for(int a=0;a<ChooseWeapons_CurrentSecondary.Count;a++)
			{
				ChooseWeapons_CurrentSecondary[a].SetActive(true);
			}
			for(int a=0;a<ChooseWeapons_CurrentSecondary.Count;a++)
			{
				if(ChooseWeapons_CurrentSecondary[a].tag.Equals(GlobalVariables.My_Weapons_InGame[1]))
				{
					ChooseWeapons_CurrentSecondary[a].SetActive(true);
				}
				else
				{
					ChooseWeapons_CurrentSecondary[a].SetActive(false);
				}
			}
		}
		else
		{
			for(int a=0;a<ChooseWeapons_CurrentSecondary.Count-1;a++)
			{
				ChooseWeapons_CurrentSecondary[a].SetActive(false);
			}
		}

		if(GlobalVariables.My_Weapons_InGame[2]!=null)
		{
			for(int a=0;a<ChooseWeapons_CurrentSpecial.Count;a++)
			{
				ChooseWeapons_CurrentSpecial[a].SetActive(true);
			}
			for(int a=0;a<ChooseWeapons_CurrentSpecial.Count;a++)
			{
				if(ChooseWeapons_CurrentSpecial[a].tag.Equals(GlobalVariables.My_Weapons_InGame[2]))
				{
					ChooseWeapons_CurrentSpecial[a].SetActive(true);
				}
				else
				{
					ChooseWeapons_CurrentSpecial[a].SetActive(false);
				}
			}
		}
		else
		{
			for(int a=0;a<ChooseWeapons_CurrentSpecial.Count-1;a++)
			{
				ChooseWeapons_CurrentSpecial[a].SetActive(false);
			}
		}
	}

	/// <summary>
	/// Hides every model in both arrays so that only the model chosen next is visible.
	/// </summary>
	private void disableAllWeapons()
	{
		for(int a=0;a<Phase1_Weapons.Length;a++)
		{
			Phase1_Weapons[a].SetActive(false);
		}
		for(int a=0;a<Phase2_Weapons.Length;a++)
		{
			Phase2_Weapons[a].SetActive(false);
		}
	}
	
	/// <summary>
	/// Opens the 3D canvas on a fixed starting model and passes that model's Phase1 index to both
	/// checks. checkUnlockedWeapon must run before setWeaponsAction, because setWeaponsAction reads
	/// the lock image it sets.
	/// </summary>
	public void choosePrimary()
	{
		ButtonClickSound.buttonClickSound();
		_3dWeaponsCanvas.SetActive(true);
		Primary = true;
		Secondary = false;
		Special = false;
		disableAllWeapons();
		CurrentWeaponShown = Phase1_Weapons[1];
		CurrentWeaponShown.SetActive(true);
		WeaponNameText.text = "AK47";
		setWeaponSpecsAmmo();
		checkUnlockedWeapon(1);
		setWeaponsAction(1);
		WeaponsChooseCanvas.SetActive(false);
	}
	/// <summary>
	/// Same steps as choosePrimary, starting on the pistol at Phase1 index 0.
	/// </summary>
	public void chooseSecondary()
	{
		ButtonClickSound.buttonClickSound();
		_3dWeaponsCanvas.SetActive(true);
		Primary = false;
		Secondary = true;
		Special = false;
		disableAllWeapons();
		CurrentWeaponShown = Phase1_Weapons[0];
		CurrentWeaponShown.SetActive(true);
		WeaponNameText.text = "9mm PISTOL";
		setWeaponSpecsAmmo();
		checkUnlockedWeapon(0);
		setWeaponsAction(0);
		WeaponsChooseCanvas.SetActive(false);
	}
	/// <summary>
	/// Same steps as choosePrimary, starting on the HE grenade at Phase1 index 4.
	/// </summary>
	public void chooseSpecial()
	{
		ButtonClickSound.buttonClickSound();
		_3dWeaponsCanvas.SetActive(true);
		Primary = false;
		Secondary = false;
		Special = true;
		disableAllWeapons();
		CurrentWeaponShown = Phase1_Weapons[4];
		CurrentWeaponShown.SetActive(true);
		WeaponNameText.text = "HE GRENADE";
		setWeaponSpecsAmmo();
		checkUnlockedWeapon(4);
		setWeaponsAction(4);
		WeaponsChooseCanvas.SetActive(false);
	}

	/// <summary>
	/// Starts the slide animation on the parent of all models together with the swap coroutine.
	/// Each tap starts its own coroutine, so two quick taps advance two steps.
	/// </summary>
	public void moveLeft()
	{
		ButtonClickSound.buttonClickSound();
		AllGunsOB.GetComponent<Animator>().Play("3DWeapons_MoveLeft");
		StartCoroutine(changeWeaponLeft());
	}

	public void moveRight()
	{
		ButtonClickSound.buttonClickSound();
		AllGunsOB.GetComponent<Animator>().Play("3DWeapons_MoveRight");
		StartCoroutine(changeWeaponRight());
	}

	/// <summary>
	/// Waits 0.8 s after the animation starts, then hides the splash, swaps the model for the
	/// active slot and refreshes the stat bars for the new model. If no mode flag is set, only the
	/// splash and the bars are touched.
	/// </summary>
	IEnumerator changeWeaponLeft()
	{
		yield return new WaitForSeconds(0.8f);
		ComingSoon_splash.SetActive(false);
		if(Primary)
		{
			primaryWeapons(true);
		}
		else if(Secondary)
		{
			secondaryWeapons(true);
		}
		else if(Special)
		{
			specialWeapons(true);
		}
		setWeaponSpecsAmmo();
	}

	/// <summary>
	/// Mirror of changeWeaponLeft, stepping in the opposite direction.
	/// </summary>
	IEnumerator changeWeaponRight()
	{
		yield return new WaitForSeconds(0.8f);
		ComingSoon_splash.SetActive(false);
		if(Primary)
		{
			primaryWeapons(false);
		}
		else if(Secondary)
		{
			secondaryWeapons(false);
		}
		else if(Special)
		{
			specialWeapons(false);
		}
		setWeaponSpecsAmmo();
	}

	/// <summary>
	/// Cycles through four primary models. Moving left goes AK47, pump action, machine gun, M4A1,
	/// then back to AK47; moving right walks the same ring backwards. The else-if chain ensures one
	/// step per call, since each branch reassigns CurrentWeaponShown. M4A1 goes to setComingSoon
	/// instead of the lock and action checks.
	/// </summary>
	private void primaryWeapons(bool MoveLeft)
	{
		if(MoveLeft)
		{
			if(CurrentWeaponShown==Phase1_Weapons[3])
			{
				CurrentWeaponShown.SetActive(false);
				Phase2_Weapons[1].SetActive(true);
				CurrentWeaponShown = Phase2_Weapons[1];
				WeaponNameText.text = "M4A1";
				setComingSoon();
			}
			else if(CurrentWeaponShown==Phase1_Weapons[1])
			{
				CurrentWeaponShown.SetActive(false);
				Phase1_Weapons[2].SetActive(true);
				CurrentWeaponShown = Phase1_Weapons[2];
				WeaponNameText.text = "PUMP ACTION";
				checkUnlockedWeapon(2);
				setWeaponsAction(2);
			}
			else if(CurrentWeaponShown==Phase1_Weapons[2])
			{
				CurrentWeaponShown.SetActive(false);
				Phase1_Weapons[3].SetActive(true);
				CurrentWeaponShown = Phase1_Weapons[3];
				WeaponNameText.text = "MACHINE GUN";
				checkUnlockedWeapon(3);
				setWeaponsAction(3);
			}
			else if(CurrentWeaponShown==Phase2_Weapons[1])
			{
				CurrentWeaponShown.SetActive(false);
				Phase1_Weapons[1].SetActive(true);
				CurrentWeaponShown = Phase1_Weapons[1];
				WeaponNameText.text = "AK47";
				checkUnlockedWeapon(1);
				setWeaponsAction(1);
			}
		}
		else{
			if(CurrentWeaponShown==Phase1_Weapons[1])
			{
				CurrentWeaponShown.SetActive(false);
				Phase2_Weapons[1].SetActive(true);
				CurrentWeaponShown = Phase2_Weapons[1];
				WeaponNameText.text = "M4A1";
				setComingSoon();
			}
			else if(CurrentWeaponShown==Phase1_Weapons[3])
			{
				CurrentWeaponShown.SetActive(false);
				Phase1_Weapons[2].SetActive(true);
				CurrentWeaponShown = Phase1_Weapons[2];
				WeaponNameText.text = "PUMP ACTION";
				checkUnlockedWeapon(2);
				setWeaponsAction(2);
			}
			else if(CurrentWeaponShown==Phase2_Weapons[1])
			{
				CurrentWeaponShown.SetActive(false);
				Phase1_Weapons[3].SetActive(true);
				CurrentWeaponShown = Phase1_Weapons[3];
				WeaponNameText.text = "MACHINE GUN";
				checkUnlockedWeapon(3);
				setWeaponsAction(3);
			}
			else if(CurrentWeaponShown==Phase1_Weapons[2])
			{
				CurrentWeaponShown.SetActive(false);
				Phase1_Weapons[1].SetActive(true);
				CurrentWeaponShown = Phase1_Weapons[1];
				WeaponNameText.text = "AK47";
				checkUnlockedWeapon(1);
				setWeaponsAction(1);
			}
		}
	}


	/// <summary>
	/// Secondary has only two models, so both directions toggle between the pistol and DEAGLE.
	/// </summary>
	private void secondaryWeapons(bool MoveLeft)
	{
		if(MoveLeft)
		{
			if(CurrentWeaponShown==Phase2_Weapons[0])
			{
				CurrentWeaponShown.SetActive(false);
				Phase1_Weapons[0].SetActive(true);
				CurrentWeaponShown = Phase1_Weapons[0];
				WeaponNameText.text = "9mm PISTOL";
				checkUnlockedWeapon(0);
				setWeaponsAction(0);
			}
			else if(CurrentWeaponShown==Phase1_Weapons[0])
			{
				CurrentWeaponShown.SetActive(false);
				Phase2_Weapons[0].SetActive(true);
				CurrentWeaponShown = Phase2_Weapons[0];
				WeaponNameText.text = "DEAGLE";
				setComingSoon();
			}
		}
		else{
			if(CurrentWeaponShown==Phase2_Weapons[0])
			{
				CurrentWeaponShown.SetActive(false);
				Phase1_Weapons[0].SetActive(true);
				CurrentWeaponShown = Phase1_Weapons[0];
				WeaponNameText.text = "9mm PISTOL";
				checkUnlockedWeapon(0);
				setWeaponsAction(0);
			}
			else if(CurrentWeaponShown==Phase1_Weapons[0])
			{
				CurrentWeaponShown.SetActive(false);
				Phase2_Weapons[0].SetActive(true);
				CurrentWeaponShown = Phase2_Weapons[0];
				WeaponNameText.text = "DEAGLE";
				setComingSoon();
			}
		}
	}


	/// <summary>
	/// Left goes HE grenade, rocket launcher, smoke grenade, then back to HE grenade; right runs
	/// the other way. Only the HE grenade gets the lock and action checks.
	/// </summary>
	private void specialWeapons(bool MoveLeft)
	{
		if(MoveLeft)
		{
			if(CurrentWeaponShown==Phase2_Weapons[3])
			{
				CurrentWeaponShown.SetActive(false);
				Phase1_Weapons[4].SetActive(true);
				CurrentWeaponShown = Phase1_Weapons[4];
				WeaponNameText.text = "HE GRENADE";
				checkUnlockedWeapon(4);
				setWeaponsAction(4);
			}
			else if(CurrentWeaponShown==Phase1_Weapons[4])
			{
				CurrentWeaponShown.SetActive(false);
				Phase2_Weapons[2].SetActive(true);
				CurrentWeaponShown = Phase2_Weapons[2];
				WeaponNameText.text = "ROCKET LAUNCHER";
				setComingSoon();
			}
			else if(CurrentWeaponShown==Phase2_Weapons[2])
			{
				CurrentWeaponShown.SetActive(false);
				Phase2_Weapons[3].SetActive(true);
				CurrentWeaponShown = Phase2_Weapons[3];
				WeaponNameText.text = "SMOKE GRENADE";
				setComingSoon();
			}
		}
		else
		{
			if(CurrentWeaponShown==Phase2_Weapons[2])
			{
				CurrentWeaponShown.SetActive(false);
				Phase1_Weapons[4].SetActive(true);
				CurrentWeaponShown = Phase1_Weapons[4];
				WeaponNameText.text = "HE GRENADE";
				checkUnlockedWeapon(4);
				setWeaponsAction(4);
			}
			else if(CurrentWeaponShown==Phase2_Weapons[3])
			{
				CurrentWeaponShown.SetActive(false);
				Phase2_Weapons[2].SetActive(true);
				CurrentWeaponShown = Phase2_Weapons[2];
				WeaponNameText.text = "ROCKET LAUNCHER";
				setComingSoon();
			}
			else if(CurrentWeaponShown==Phase1_Weapons[4])
			{
				CurrentWeaponShown.SetActive(false);
				Phase2_Weapons[3].SetActive(true);
				CurrentWeaponShown = Phase2_Weapons[3];
				WeaponNameText.text = "SMOKE GRENADE";
				setComingSoon();
			}
		}
	}

	/// <summary>
	/// Shows the lock when the skull count is below the requirement at weaponNum and the tag is not
	/// in My_Weapons, so owning a weapon removes the lock whatever the skulls. For example, 3
	/// skulls against 10 required with the weapon unowned shows the lock; 12 skulls, or ownership,
	/// hides it.
	/// </summary>
	private void checkUnlockedWeapon(int weaponNum)
	{
		if(GlobalVariables.SkullsGained<GlobalConstants.Weapons_Skulls_Required[weaponNum]
		   && !GlobalVariables.My_Weapons.Contains(CurrentWeaponShown.tag))
		{
			LockImage_weapon.SetActive(true);
		}
		else
		{
			LockImage_weapon.SetActive(false);
		}
	}

	/// <summary>
	/// Hides the ammo and requirement panels and every action button, so a coming-soon model offers
	/// nothing to use, buy or unlock.
	/// </summary>
	private void setComingSoon()
	{
		AmmoPanel.SetActive(false);
		RequirementsPanel.SetActive(false);
		ComingSoon_splash.SetActive(true);
		UseWeaponButton.SetActive(false);
		BuyWeaponButton.SetActive(false);
		UnlockWeaponButton.SetActive(false);
		LockImage_weapon.SetActive(false);
	}

	/// <summary>
	/// Finds the model's tag in GlobalConstants.Weapons and sets each bar's fill to spec/100, so a
	/// spec of 75 fills three quarters of the bar. When no tag matches, the bars keep their
	/// previous fill.
	/// </summary>
	private void setWeaponSpecsAmmo()
	{
		for(int a=0;a<GlobalConstants.Weapons.Length;a++)
		{
			if(CurrentWeaponShown.CompareTag(GlobalConstants.Weapons[a]))
			{
				Weapon_AttackBar.GetComponent<Image>().fillAmount = GlobalConstants.Weapons_Specs_Attack[a]/100f;
				Weapon_DamageBar.GetComponent<Image>().fillAmount = GlobalConstants.Weapons_Specs_Damage[a]/100f;
				Weapon_AmmoBar.GetComponent<Image>().fillAmount = GlobalConstants.Weapons_Specs_Ammo[a]/100f;
				return;
			}
		}
	}

	/// <summary>
	/// Puts the panel in one of three states. An owned weapon gets the use button and its ammo. A
	/// weapon left locked by checkUnlockedWeapon gets unlock and the skull requirement. Any other
	/// weapon gets the buy button and its price. Only the buy state writes the cached price and
	/// currency.
	/// </summary>
	private void setWeaponsAction(int weaponNum)
	{
		if(GlobalVariables.My_Weapons.Contains(CurrentWeaponShown.tag))
		{
			UseWeaponButton.SetActive(true);
			BuyWeaponButton.SetActive(false);
			UnlockWeaponButton.SetActive(false);
			LockImage_weapon.SetActive(false);

			AmmoPanel.SetActive(true);
			RequirementsPanel.SetActive(false);

			// The HE grenade tag shows a single count, its ammo; every other weapon shows ammo and
			// magazine count.
			if(CurrentWeaponShown.tag.Equals("HE_Grenade"))
			{
				Weapon_Grenade_Ammo_Parent.SetActive(true);
				Weapon_Ammo_Parent.SetActive(false);
				Weapon_Magazines_Parent.SetActive(false);
				Weapon_Grenade_Ammo.text = GlobalVariables.Weapon_AmmoWeHave[weaponNum].ToString();
			}
			else
			{
				Weapon_Grenade_Ammo_Parent.SetActive(false);
				Weapon_Ammo_Parent.SetActive(true);
				Weapon_Magazines_Parent.SetActive(true);
				Weapon_Ammo.text = GlobalVariables.Weapon_AmmoWeHave[weaponNum].ToString();
				Weapon_Magazines.text = GlobalVariables.Weapons_Bullets_MagazinesInStart[weaponNum].ToString();
			}
		}
		else if(LockImage_weapon.activeInHierarchy)
		{
			UseWeaponButton.SetActive(false);
			BuyWeaponButton.SetActive(false);
			UnlockWeaponButton.SetActive(true);
			
			AmmoPanel.SetActive(false);
			RequirementsPanel.SetActive(true);
			Skulls_RPortion.SetActive(true);
			Gold_RPortion.SetActive(false);
			Gems_RPortion.SetActive(false);
			CurrentSText.text = GlobalVariables.SkullsGained.ToString();
			RequiredSText.text = GlobalConstants.Weapons_Skulls_Required[weaponNum].ToString();
		}
		else if(!GlobalVariables.My_Weapons.Contains(CurrentWeaponShown.tag))
		{
			UseWeaponButton.SetActive(false);
			BuyWeaponButton.SetActive(true);
			UnlockWeaponButton.SetActive(false);

			AmmoPanel.SetActive(false);
			RequirementsPanel.SetActive(true);
			// Any currency other than "Gold" is shown and cached as gems.
			if(GlobalConstants.Weapons_Price_CurrencyType[weaponNum].Equals("Gold"))
			{
				Skulls_RPortion.SetActive(false);
				Gold_RPortion.SetActive(true);
				Gems_RPortion.SetActive(false);
				CurrentGText.text = GlobalVariables.GoldGained.ToString();
				RequiredGText.text = GlobalConstants.Weapons_Price[weaponNum].ToString();

				CurrentShownWeaponPrice = GlobalConstants.Weapons_Price[weaponNum];
				CurrentWeaponShownCurrencyType = "Gold";
			}
			else
			{
				Skulls_RPortion.SetActive(false);
				Gold_RPortion.SetActive(false);
				Gems_RPortion.SetActive(true);
				CurrentGeText.text = GlobalVariables.GemsGained.ToString();
				RequiredGeText.text = GlobalConstants.Weapons_Price[weaponNum].ToString();

				CurrentShownWeaponPrice = GlobalConstants.Weapons_Price[weaponNum];
				CurrentWeaponShownCurrencyType = "Gems";
			}
		}
	}

	/// <summary>
	/// Writes the shown model's tag into the equipped slot picked by the mode flags, then returns
	/// to the choose canvas after a pause. The slot changes in memory only; no save call runs here.
	/// </summary>
	public void useButton()
	{
		ButtonClickSound.buttonClickSound();
		TickMarkPanel.SetActive(true);
	
		if(Primary)
		{
			GlobalVariables.My_Weapons_InGame[0] = CurrentWeaponShown.tag;
		}
		else if(Secondary)
		{
			GlobalVariables.My_Weapons_InGame[1] = CurrentWeaponShown.tag;
		}
		else if(Special)
		{
			GlobalVariables.My_Weapons_InGame[2] = CurrentWeaponShown.tag;
		}
		StartCoroutine(showChooseCanvas());
	}

	/// <summary>
	/// After 1 s, hides the model and the tick, reopens the choose canvas and refreshes it so the
	/// new pick shows.
	/// </summary>
	IEnumerator showChooseCanvas()
	{
		yield return new WaitForSeconds(1f);
		CurrentWeaponShown.SetActive(false);
		TickMarkPanel.SetActive(false);
		WeaponsChooseCanvas.SetActive(true);
		setChooseWeapons_Current();
		_3dWeaponsCanvas.SetActive(false);
	}

	/// <summary>
	/// Reads the price and currency cached by the buy branch of setWeaponsAction, so it must be
	/// reached only from that state. If the cached type is neither "Gold" nor "Gems", the popup
	/// opens with both price portions left as they were.
	/// </summary>
	public void buyButton()
	{
		ButtonClickSound.buttonClickSound();
		
		_3DBackgroundPanel.SetActive(true);

		ConfirmPurchasePanel.SetActive(true);
		ConfirmPurchasePanel.GetComponent<Animation>().Play("PopUp");
		BWeaponNameText.text = CurrentWeaponShown.name;

		if(CurrentWeaponShownCurrencyType.Equals("Gold"))
		{
			Gold_BRPortion.SetActive(true);
			Gems_BRPortion.SetActive(false);
			BRequiredGText.text = CurrentShownWeaponPrice.ToString();
		}
		else if(CurrentWeaponShownCurrencyType.Equals("Gems"))
		{
			Gold_BRPortion.SetActive(false);
			Gems_BRPortion.SetActive(true);
			BRequiredGeText.text = CurrentShownWeaponPrice.ToString();
		}
	}

	/// <summary>
	/// Charges only when the cached currency matches and the balance covers the price. For example,
	/// 500 gold against a price of 300 leaves 200. Anything else, including a price above the
	/// balance, opens the error popup and changes nothing. A weapon already owned, as after a
	/// second tap while the popup still shows, is not bought again.
	/// </summary>
	public void confirmPurchase()
	{
		ButtonClickSound.buttonClickSound();
		if(GlobalVariables.My_Weapons.Contains(CurrentWeaponShown.tag))
			return;
		if(CurrentWeaponShownCurrencyType.Equals("Gold") && GlobalVariables.GoldGained>=CurrentShownWeaponPrice)
		{
			// The debit, the ownership record and both saves happen before show3dCanvas starts, so
			// its refresh finds the weapon owned and switches the panel to the use state.
			GlobalVariables.GoldGained -= CurrentShownWeaponPrice;
			GlobalVariables.My_Weapons.Add(CurrentWeaponShown.tag);

			BuyWeaponButton.GetComponent<AudioSource>().Play();
			TickMarkPanel.SetActive(true);
			GlobalVariables.saveWeapons();
			GlobalVariables.saveResources();
			StartCoroutine(show3dCanvas());
		}
		else if(CurrentWeaponShownCurrencyType.Equals("Gems") && GlobalVariables.GemsGained>=CurrentShownWeaponPrice)
		{
			GlobalVariables.GemsGained -= CurrentShownWeaponPrice;
			GlobalVariables.My_Weapons.Add(CurrentWeaponShown.tag);

			BuyWeaponButton.GetComponent<AudioSource>().Play();
			TickMarkPanel.SetActive(true);
			GlobalVariables.saveWeapons();
			GlobalVariables.saveResources();
			StartCoroutine(show3dCanvas());
		}
		else
		{
			ConfirmationErrorPanel.SetActive(true);
			ConfirmationErrorPanel.GetComponent<Animator>().Play("PopUp_Animator");
			ConfirmationErrorPanel.GetComponent<AudioSource>().Play();
		}
	}

	/// <summary>
	/// Plays the pop-down and refreshes the gold total in the buy-ammo popup, because buyAmmo and
	/// confirmPurchase share this error popup.
	/// </summary>
	public void confirmationErrorPanelClose()
	{
		ButtonClickSound.buttonClickSound();
		ConfirmationErrorPanel.GetComponent<Animator>().Play("PopDown_Animator");
		BuyAmmoTotalGoldText.GetComponent<Text>().text = GlobalVariables.GoldGained.ToString();
	}

	/// <summary>
	/// For four tags, sets the store flag and requests the matching non-consumable product through
	/// Purchaser; any other tag requests nothing. The refresh runs right after the request call, so
	/// it shows whatever My_Weapons holds at that moment.
	/// </summary>
	public void unlockButton()
	{
		ButtonClickSound.buttonClickSound();
		if(CurrentWeaponShown.tag.Equals("Assault_ak47"))
		{
			GlobalVariables.purchasingFromStore = true;
			Purchaser.instance.BuyNonConsumable("com.gartanor.games.zombieroyale.unlock_ak47");
		}
		else if(CurrentWeaponShown.tag.Equals("ShotGun"))
		{
			GlobalVariables.purchasingFromStore = true;
			Purchaser.instance.BuyNonConsumable("com.gartanor.games.zombieroyale.unlock_pumpaction");
		}
		else if(CurrentWeaponShown.tag.Equals("MachineGun_1"))
		{
			GlobalVariables.purchasingFromStore = true;
			Purchaser.instance.BuyNonConsumable("com.gartanor.games.zombieroyale.unlock_lightmachinegun");
		}
		else if(CurrentWeaponShown.tag.Equals("HE_Grenade"))
		{
			GlobalVariables.purchasingFromStore = true;
			Purchaser.instance.BuyNonConsumable("com.gartanor.games.zombieroyale.unlock_hegrenade");
		}
		setWeaponsAction(Array.IndexOf(GlobalConstants.Weapons,CurrentWeaponShown.tag));
	}

	/// <summary>
	/// Refreshes the panel at once, then after 0.65 s removes the tick, the confirm popup and the
	/// backdrop.
	/// </summary>
	IEnumerator show3dCanvas()
	{
		setWeaponsAction(Array.IndexOf(GlobalConstants.Weapons,CurrentWeaponShown.tag));
		yield return new WaitForSeconds(0.65f);
		TickMarkPanel.SetActive(false);
		ConfirmPurchasePanel.SetActive(false);
		_3DBackgroundPanel.SetActive(false);
	}

	/// <summary>
	/// Only the pop-down animation plays; the popup is not deactivated here.
	/// </summary>
	public void cancelPurchase()
	{
		ButtonClickSound.buttonClickSound();
		_3DBackgroundPanel.SetActive(false);
		ConfirmPurchasePanel.GetComponent<Animation>().Play("PopDown");
	}

	/// <summary>
	/// Leaves the 3D screen: hides the model, refreshes the choose canvas, and deactivates every
	/// popup and the backdrop directly, so none stays open when the screen is entered again.
	/// </summary>
	public void goBackToWeaponsChoose()
	{
		ButtonClickSound.buttonClickSound();
		CurrentWeaponShown.SetActive(false);
		WeaponsChooseCanvas.SetActive(true);

		setChooseWeapons_Current();

		ComingSoon_splash.SetActive(false);
		_3dWeaponsCanvas.SetActive(false);
		ConfirmationErrorPanel.SetActive(false);

		ConfirmPurchasePanel.SetActive(false);

		BuyAmmoPanel.SetActive(false);
		_3DBackgroundPanel.SetActive(false);
	}

	/// <summary>
	/// Like cancelPurchase, hides the backdrop and plays the pop-down without deactivating the
	/// panel.
	/// </summary>
	public void closeBuyAmmo()
	{
		_3DBackgroundPanel.SetActive(false);
		ButtonClickSound.buttonClickSound();
		BuyAmmoPanel.GetComponent<Animation>().Play("PopDown");
	}

	/// <summary>
	/// Fills the popup from the model's index in GlobalConstants.Weapons: the title, the price of
	/// one magazine and the current gold. For the HE grenade tag, the grenade image replaces the
	/// magazine image.
	/// </summary>
	public void openBuyAmmo()
	{
		_3DBackgroundPanel.SetActive(true);
		ButtonClickSound.buttonClickSound();
		BuyAmmoPanel.SetActive(true);
		BuyAmmoPanel.GetComponent<Animation>().Play("PopUp");
		int WNum = Array.IndexOf(GlobalConstants.Weapons,CurrentWeaponShown.tag);
		BuyAmmoTitleText.GetComponent<Text>().text = CurrentWeaponShown.name;
		BuyAmmoPriceText.GetComponent<Text>().text = GlobalConstants.Weapons_Bullets_MagazinePrice[WNum].ToString();
		BuyAmmoTotalGoldText.GetComponent<Text>().text = GlobalVariables.GoldGained.ToString();
		if(CurrentWeaponShown.tag.Equals("HE_Grenade"))
		{
			BuyAmmoGrenadeImage.SetActive(true);
			BuyAmmoMagazineImage.SetActive(false);
		}
		else
		{
			BuyAmmoGrenadeImage.SetActive(false);
			BuyAmmoMagazineImage.SetActive(true);
		}
	}

	/// <summary>
	/// Each call buys one unit at the magazine price in gold. A grenade adds one to
	/// Weapon_AmmoWeHave; any other weapon adds one magazine. For example, 200 gold at a price of
	/// 50 leaves 150 and raises 2 magazines to 3. Only resources are saved, and both the ammo panel
	/// and the popup total are refreshed. A balance below the price opens the error popup and
	/// changes nothing.
	/// </summary>
	public void buyAmmo()
	{
		int WNum = Array.IndexOf(GlobalConstants.Weapons,CurrentWeaponShown.tag);
		if(GlobalVariables.GoldGained>=GlobalConstants.Weapons_Bullets_MagazinePrice[WNum])
		{
			if(CurrentWeaponShown.tag.Equals("HE_Grenade"))
			{
				GlobalVariables.Weapon_AmmoWeHave[WNum]++;
				GlobalVariables.GoldGained -= GlobalConstants.Weapons_Bullets_MagazinePrice[WNum];
				BuyAmmoPanel.GetComponent<AudioSource>().Play();
				GlobalVariables.saveResources();
				Weapon_Grenade_Ammo.text = GlobalVariables.Weapon_AmmoWeHave[WNum].ToString();
				BuyAmmoTotalGoldText.GetComponent<Text>().text = GlobalVariables.GoldGained.ToString();
			}
			else
			{
				GlobalVariables.Weapons_Bullets_MagazinesInStart[WNum]++;
				GlobalVariables.GoldGained -= GlobalConstants.Weapons_Bullets_MagazinePrice[WNum];
				BuyAmmoPanel.GetComponent<AudioSource>().Play();
				GlobalVariables.saveResources();
				Weapon_Magazines.text = GlobalVariables.Weapons_Bullets_MagazinesInStart[WNum].ToString();
				BuyAmmoTotalGoldText.GetComponent<Text>().text = GlobalVariables.GoldGained.ToString();
			}
		}
		else
		{
			ConfirmationErrorPanel.SetActive(true);
			ConfirmationErrorPanel.GetComponent<Animator>().Play("PopUp_Animator");
			ConfirmationErrorPanel.GetComponent<AudioSource>().Play();
		}
	}
}
