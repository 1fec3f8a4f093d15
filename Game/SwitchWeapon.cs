/*
 * Switches which weapon object is shown and records it in GlobalVariables, which holds the shared
 * state: the active weapon, its bullet particles, a weapon number and the tag of the last weapon
 * used in each category. Each private switch method stops and hides the current gun, then shows
 * and registers the new one. switchWeapon moves through a fixed ring of the Guns array.
 * switchWeapons instead moves through the weapon names stored in
 * GlobalVariables.My_Weapons_InGame. Awake must run before either of them, because both read
 * ActiveWeapon.
 */
using UnityEngine;

public class SwitchWeapon : MonoBehaviour
{

    /// <summary>
    /// By the switch methods, index 0 is the pistol, 1 the AK47, 2 the pump action, 3 the machine
    /// gun and 4 the grenade. This class reads only these first five entries.
    /// </summary>
    public GameObject[] Guns = new GameObject[10];
    public GameObject MachineGunbulletsParticles;
    public GameObject _9mmbulletsParticles;
    public GameObject AK47bulletsParticles;
    public GameObject ShotGunbulletsParticles;

    void Awake()
    {
        // Every switch method starts by stopping and disabling GlobalVariables.ActiveWeapon, so it
        // must point at a gun before any switch runs. Awake sets it to the pistol.
        GlobalVariables.ActiveWeapon = Guns[0];
        GlobalVariables.bulletsParticles = _9mmbulletsParticles;
        GlobalVariables.WeaponNumber = 0;
    }

    /// <summary>
    /// The order matters. The old gun is stopped and hidden through the global before the global is
    /// overwritten. Assigning first would lose the old reference and leave two guns shown.
    /// </summary>
    void Pistol_9mm()
    {
        //First It halts whats currently running
        (GlobalVariables.ActiveWeapon.GetComponent<Animator>()).Stop();

        //Deactivates the current weapon
        GlobalVariables.ActiveWeapon.SetActive(false);

        //Activates the new weapon
        Guns[0].SetActive(true);
        AudioSource[] audios = Guns[0].transform.GetComponents<AudioSource>();
        // This plays the first AudioSource on the gun, so the gun needs at least one, or the index
        // throws.
        audios[0].Play();

        //Important!
        //Stores The Gun As Active Weapon
        GlobalVariables.ActiveWeapon = Guns[0];
        GlobalVariables.bulletsParticles = _9mmbulletsParticles;
        GlobalVariables.WeaponNumber = 0;
        // LastWeaponUsed is kept per category: slot 0 holds the primary guns (AK47, shotgun,
        // machine gun), slot 1 the pistol and slot 2 the grenade. It stores the object's tag.
        GlobalVariables.LastWeaponUsed[1] = GlobalVariables.ActiveWeapon.tag;
    }
    /// <summary>
    /// Unlike the pistol and AK47 methods, this one plays no sound. Its reload animation starts
    /// only after ActiveWeapon points at the new gun.
    /// </summary>
    void Machine_Gun_1()
    {
        //First It halts whats currently running
        (GlobalVariables.ActiveWeapon.GetComponent<Animator>()).Stop();

        //Deactivates the current weapon
        GlobalVariables.ActiveWeapon.SetActive(false);

        //Activates the new weapon
        Guns[3].SetActive(true);

        //Important!
        //Stores The Gun As Active Weapon
        GlobalVariables.ActiveWeapon = Guns[3];

        (GlobalVariables.ActiveWeapon.GetComponent<Animator>()).Play("MachineGun_reload");
        GlobalVariables.bulletsParticles = MachineGunbulletsParticles;
        GlobalVariables.WeaponNumber = 3;
        GlobalVariables.LastWeaponUsed[0] = GlobalVariables.ActiveWeapon.tag;


    }
    void Assault_ak47()
    {
        //First It halts whats currently running
        (GlobalVariables.ActiveWeapon.GetComponent<Animator>()).Stop();

        //Deactivates the current weapon
        GlobalVariables.ActiveWeapon.SetActive(false);

        //Activates the new weapon
        Guns[1].SetActive(true);
        AudioSource[] audios = Guns[1].transform.GetComponents<AudioSource>();
        audios[0].Play();

        //Important!
        //Stores The Gun As Active Weapon
        GlobalVariables.ActiveWeapon = Guns[1];

        (GlobalVariables.ActiveWeapon.GetComponent<Animator>()).Play("AK47_reload");
        GlobalVariables.bulletsParticles = AK47bulletsParticles;
        GlobalVariables.WeaponNumber = 1;
        GlobalVariables.LastWeaponUsed[0] = GlobalVariables.ActiveWeapon.tag;
    }
    void Pump_Action()
    {
        //First It halts whats currently running
        (GlobalVariables.ActiveWeapon.GetComponent<Animator>()).Stop();

        //Deactivates the current weapon
        GlobalVariables.ActiveWeapon.SetActive(false);

        //Activates the new weapon
        Guns[2].SetActive(true);

        //Important!
        //Stores The Gun As Active Weapon
        GlobalVariables.ActiveWeapon = Guns[2];

        (GlobalVariables.ActiveWeapon.GetComponent<Animator>()).Play("shotgun_reload");
        GlobalVariables.bulletsParticles = ShotGunbulletsParticles;
        GlobalVariables.WeaponNumber = 2;
        GlobalVariables.LastWeaponUsed[0] = GlobalVariables.ActiveWeapon.tag;
    }
    void HE_Grenade()
    {
        //First It halts whats currently running
        (GlobalVariables.ActiveWeapon.GetComponent<Animator>()).Stop();

        //Deactivates the current weapon
        GlobalVariables.ActiveWeapon.SetActive(false);

        //Activates the new weapon
        Guns[4].SetActive(true);

        //Important!
        //Stores The Gun As Active Weapon
        GlobalVariables.ActiveWeapon = Guns[4];

        (GlobalVariables.ActiveWeapon.GetComponent<Animator>()).Play("Grenade_Load");
        // bulletsParticles is not set here, so it keeps the particles of the weapon that was
        // active before.
        GlobalVariables.WeaponNumber = 4;
        GlobalVariables.LastWeaponUsed[2] = GlobalVariables.ActiveWeapon.tag;
    }
    //This Handles The switch when the plus button is clicked
    public void switchWeapon()
    {
        // The ring is matched by object reference: pistol, AK47, pump action, machine gun,
        // grenade, then back to pistol. If ActiveWeapon is none of Guns[0..4], nothing changes.
        if (GlobalVariables.ActiveWeapon == Guns[1])
        {
            Pump_Action();
        }
        else if (GlobalVariables.ActiveWeapon == Guns[2])
        {
            Machine_Gun_1();
        }
        else if (GlobalVariables.ActiveWeapon == Guns[0])
        {
            Assault_ak47();
        }
        else if (GlobalVariables.ActiveWeapon == Guns[3])
        {
            HE_Grenade();
        }
        else if (GlobalVariables.ActiveWeapon == Guns[4])
        {
            Pistol_9mm();
        }

    }
    //This handles the switching during aggresive macine gun fire
    public void switchWeapons()
    {
        // My_Weapons_InGame holds names by slot: 0 primary, 1 pistol, 2 grenade. The cycle runs
        // primary, pistol, grenade and back to primary, skipping a null slot. The first slot whose
        // name equals the active tag decides the branch.
        if (GlobalVariables.ActiveWeapon.tag.Equals(GlobalVariables.My_Weapons_InGame[0]))
        {
            // If slot 1 holds a name other than "Pistol_9mm", nothing switches and slot 2 is not
            // tried. The else-if runs only when slot 1 is null.
            if (GlobalVariables.My_Weapons_InGame[1] != null)
            {
                if (GlobalVariables.My_Weapons_InGame[1].Equals("Pistol_9mm"))
                {
                    Pistol_9mm();
                }
            }
            else if (GlobalVariables.My_Weapons_InGame[2] != null)
            {
                if (GlobalVariables.My_Weapons_InGame[2].Equals("HE_Grenade"))
                {
                    HE_Grenade();
                }
            }

        }
        else if (GlobalVariables.ActiveWeapon.tag.Equals(GlobalVariables.My_Weapons_InGame[1]))
        {
            // Example: with slots {"ShotGun", "Pistol_9mm", null} and the pistol active, slot 2 is
            // null, so slot 0 is read and Pump_Action runs.
            if (GlobalVariables.My_Weapons_InGame[2] != null)
            {
                if (GlobalVariables.My_Weapons_InGame[2].Equals("HE_Grenade"))
                {
                    HE_Grenade();
                }
            }
            else if (GlobalVariables.My_Weapons_InGame[0] != null)
            {
                // Only "Assault_ak47", "ShotGun" and "MachineGun_1" map to a method. Any other
                // primary name switches nothing.
                if (GlobalVariables.My_Weapons_InGame[0].Equals("Assault_ak47"))
                {
                    Assault_ak47();
                }
                else if (GlobalVariables.My_Weapons_InGame[0].Equals("ShotGun"))
                {
                    Pump_Action();
                }
                else if (GlobalVariables.My_Weapons_InGame[0].Equals("MachineGun_1"))
                {
                    Machine_Gun_1();
                }
            }


        }
        else if (GlobalVariables.ActiveWeapon.tag.Equals(GlobalVariables.My_Weapons_InGame[2]))
        {
            // From the grenade, the primary slot is tried first. The pistol is used only when no
            // primary is stored.
            if (GlobalVariables.My_Weapons_InGame[0] != null)
            {
                if (GlobalVariables.My_Weapons_InGame[0].Equals("Assault_ak47"))
                {
                    Assault_ak47();
                }
                else if (GlobalVariables.My_Weapons_InGame[0].Equals("ShotGun"))
                {
                    Pump_Action();
                }
                else if (GlobalVariables.My_Weapons_InGame[0].Equals("MachineGun_1"))
                {
                    Machine_Gun_1();
                }
            }
            else if (GlobalVariables.My_Weapons_InGame[1] != null)
            {
                if (GlobalVariables.My_Weapons_InGame[1].Equals("Pistol_9mm"))
                {
                    Pistol_9mm();
                }
            }
        }
        else
        {
            // The active tag matches no stored slot, so this object's own AudioSource plays and no
            // weapon changes.
            GetComponent<AudioSource>().Play();
        }

        
    }


}
