using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Moves a zombie toward the player and takes bullet and grenade damage. It awards skulls, gold and
/// gems on death and starts game over once it climbs the pickup.
/// </summary>
public class Zombie : MonoBehaviour {

    GameObject GameOverCanvas, SkullsAtGameover, GoldAtGameover, GemsAtGameover;
    GameObject WaveCanvas, WavePanel, WaveText;
    GameObject Player, MainCamera, GraveYard;
    public bool death;
    Animator animator;
    float health;
    int GoldReward;
    int GemReward;
    int SkullsEarned;

    /// <summary>
    /// Index order matters: the ghost always uses index 2, Phase 2 drops the last entry (Crawl),
    /// and a killed ghost plays index 0.
    /// </summary>
    string[] MoveAnimations = {"Run", "Walking", "Walking 1", "Crawl"};
    float RunSpeed = 5f, WalkSpeed = 3f, CrawlSpeed = 2f;
    float Speed;
    string[] DeathAnimations = {"Death", "Death 2"};
    string[] GameOverAnimations = {"HeadButt", "Punch", "Attack"};

    string[] ClimbAnimations = { "Climb" };
    bool DeathAnimationPlayed = false;
    bool ClimbAnimationPlayed = false;
    GameObject Spawner; // The scene's InstantiateZombies object

    Rigidbody rb;


    bool HE_GrenadeDetonation = true;

    bool HE_GrenadeHit;

    Vector3 myTransformForward;
    GameObject LoadingCanvas, LoadingImage;
    AsyncOperation ao;
    bool Phase1EndLoad = true;

    void Start () {
        death = false;

        MainCamera = GameObject.Find("Main Camera");
        GraveYard = GameObject.Find("GraveYard");
        rb = transform.GetComponent<Rigidbody>();

        Spawner = GameObject.Find("InstantiateZombies");
        Spawner.GetComponent<AudioSource>().Play();

        Player = GameObject.Find("ForZombie");
        animator = transform.GetComponent<Animator>();

        //Animation is chosen at random
        int randomMoveAniLength = 0;
        if (GlobalVariables.Phase == 1)
        {
            randomMoveAniLength = MoveAnimations.Length;
        }
        else if (GlobalVariables.Phase == 2)
        {
            // Random.Range with ints excludes the upper bound, so Phase 2 picks 0 to 2. In any
            // other phase the length stays 0, Random.Range(0, 0) returns 0, and Run is chosen.
            randomMoveAniLength = MoveAnimations.Length-1;
        }

        int randomMoveAni = Random.Range(0, randomMoveAniLength);
        //WaveNumber is at Ghost zombie because it kills the last zombie. so the zombie dies then Ghost instantiates with the next wave number
        if (gameObject.CompareTag("GhostZombie"))
        {
            animator.Play(MoveAnimations[2]);
        }
        else
        {
            animator.Play(MoveAnimations[randomMoveAni]);
        }

        //Here the speed is idetified according to the animation selected
        if (GlobalVariables.Phase == 1)
        {
            if (gameObject.CompareTag("GhostZombie"))
            {
                Speed = WalkSpeed;
            }
            else if (randomMoveAni == 0)
            {
                Speed = RunSpeed;
            }
            else if (randomMoveAni == 1)
            {
                Speed = WalkSpeed;
            }
            else if (randomMoveAni == 2)
            {
                Speed = WalkSpeed;
            }
            else if (randomMoveAni == 3)
            {
                Speed = CrawlSpeed;
            }
        }
        else if (GlobalVariables.Phase == 2)
        {
            Speed = 2.5f;
        }

        //Setting zombie heath and Awarding gold amunt and skulls
        if (gameObject.CompareTag("Zombie1"))
        {
            GoldReward = GlobalConstants.GoldEarned[0];
            health = GlobalConstants.ZombieHealth[0];
            SkullsEarned = GlobalConstants.SkullsEarned[0];
        }
        else if (gameObject.CompareTag("Zombie2"))
        {
            GoldReward = GlobalConstants.GoldEarned[1];
            health = GlobalConstants.ZombieHealth[1];
            SkullsEarned = GlobalConstants.SkullsEarned[1];
        }
        else if (gameObject.CompareTag("Zombie3"))
        {
            GoldReward = GlobalConstants.GoldEarned[2];
            health = GlobalConstants.ZombieHealth[2];
            SkullsEarned = GlobalConstants.SkullsEarned[2];
        }
        else if (gameObject.CompareTag("Zombie4"))
        {
            GoldReward = GlobalConstants.GoldEarned[3];
            health = GlobalConstants.ZombieHealth[3];
            SkullsEarned = GlobalConstants.SkullsEarned[3];
        }
        else if (gameObject.CompareTag("Zombie5"))
        {
            GoldReward = GlobalConstants.GoldEarned[4];
            health = GlobalConstants.ZombieHealth[4];
            SkullsEarned = GlobalConstants.SkullsEarned[4];
        }
        else if (gameObject.CompareTag("Zombie6"))
        {
            GoldReward = GlobalConstants.GoldEarned[5];
            health = GlobalConstants.ZombieHealth[5];
            SkullsEarned = GlobalConstants.SkullsEarned[5];
        }
        else if (gameObject.CompareTag("Zombie7"))
        {
            GoldReward = GlobalConstants.GoldEarned[6];
            health = GlobalConstants.ZombieHealth[6];
            SkullsEarned = GlobalConstants.SkullsEarned[6];
        }
        else if (gameObject.CompareTag("GhostZombie"))
        {
            GoldReward = GlobalConstants.GoldEarned[7];
            // GhostZombiesArrived must be at least 1 here, since 0 gives index -1. For example,
            // the third ghost gets the third health entry and 3 gems.
            health = GlobalConstants.GhostZombieHealth_PerWave[GlobalVariables.GhostZombiesArrived-1];
            GemReward = GlobalVariables.GhostZombiesArrived; // GemReward is the same amount as wave number
            SkullsEarned = GlobalConstants.SkullsEarned[7];
        }
        else
        {
        }

        // The forward vector is captured once at spawn and reused by every Translate in Update.
        myTransformForward = transform.forward;


    }

    void Update()
    {
        // Nothing runs while time is frozen, including grenade damage.
        if (Time.timeScale == 0)
            return;

        // Grenade damage needs both the shared detonation flag and this zombie's hit mark, which
        // the damage clears. HE_GrenadeDetonation blocks repeats until the coroutine runs 0.5 s later.
        if (GlobalVariables.HE_Grenade_Detonated && HE_GrenadeDetonation && HE_GrenadeHit)
        {
            ApplyDammage(7);
            HE_GrenadeDetonation = false;
            HE_GrenadeHit = false;
            StartCoroutine(resetHE_GrenadeDetonater());
        }

        if (!GlobalVariables.GamePause && !GlobalVariables.GameOver)
        {
            //All Non Ghost zombies will run if death flag is off
            if (!death && !DeathAnimationPlayed && !ClimbAnimationPlayed)
            {
                if (GlobalVariables.Phase == 2)
                {
                    //increase speeds until op level (6f)
                    if (Speed <= 6)
                    {
                        // The ramp adds 0.01 per frame, so it depends on frame rate. From 2.5 it
                        // takes about 351 frames, near 6 s at 60 fps, and ends just above 6.
                        Speed = Speed + 0.01f;
                    }

                    float distance = Vector3.Distance(InstantiateZombies_Phase2.PickUp.transform.position, transform.position);
                    // Zombies 25 units or more from the pickup are removed, and the spawn count is
                    // lowered to stay in step.
                    if (distance >= 25)
                    {
                        InstantiateZombies_Phase2.ZombiesInstantiated--;
                        Destroy(gameObject);
                    }
                }

                transform.LookAt(new Vector3(Player.transform.position.x, transform.position.y, Player.transform.position.z));
                
                transform.Translate(myTransformForward * Time.deltaTime * Speed);
                
            }// Ghostzombie later creates ghosrs which don't have a death flag. And they need to find grave yard once they're instantiated, stop them from doing just this
            else if (gameObject.CompareTag("GhostZombie"))
            {
                // Once dead, only ghosts keep moving, heading to the graveyard at the run speed.
                transform.LookAt(new Vector3(GraveYard.transform.position.x, transform.position.y, GraveYard.transform.position.z));
                transform.Translate(myTransformForward * Time.deltaTime * RunSpeed);
            }

        }
        else
        {
            return;
        }
    }
    IEnumerator resetHE_GrenadeDetonater()
    {
        yield return new WaitForSeconds(0.5f);
        // This clears the shared flag, so one zombie's reset ends the detonation for every zombie.
        GlobalVariables.HE_Grenade_Detonated = false;
        HE_GrenadeDetonation = true;
    }

    void OnCollisionEnter(Collision col)
    {
        // Read before the tag checks because the climb branch below tests its otherCollider.
        ContactPoint contact = col.contacts[0];
        //The way this works is like this: normal bullets have a bullet collider. each time they hit any gameobject, if that object is in the bullet layer, they collide or maybe not
        //because bullets collide with other bullets. When a normal bullet hit with any zombie the zombie needs to know about it. so bullets are marked with two tags ZombieBullets and Bullet, 
        //there are same type of bulllets on the map which are used for blood splash affect which don't effect the zombie, so if the zombie finds out that its colliding with normal bullet then
        //zombie minus numbers of health and dies accordingly 
        if (col.gameObject.CompareTag("Bullet") && !death)
        {
            // A bullet removes 1 health. This path awards skulls and the ammo bonus, but no gold
            // or gems.
            health -= 1;

            // Player needs at least five AudioSources: 0 to 2 are death cries, 3 is the hit sound
            // and 4 is game over.
            AudioSource[] audios = Player.GetComponents<AudioSource>();
            if (health < 1)
            {
                if (gameObject.CompareTag("GhostZombie"))
                {
                    GlobalVariables.MainBubbleMessage = 0;
                    BubbleMessageController.showMessage("Aaahhhh!! I will be back!");

                    GlobalVariables.GhostZombieAlive = false;
                    // SkullsForGhost is zeroed here and then gets this ghost's own skulls below,
                    // so it restarts from that value, not 0.
                    GlobalVariables.SkullsForGhost = 0;
                }

                death = true;
                audios[(Random.Range(0, 3))].Play();
                GlobalVariables.SkullsGained += SkullsEarned;
                GlobalVariables.SkullsGainedHere += SkullsEarned;
                GlobalVariables.SkullsForGhost += SkullsEarned;
                PlayerPrefs.SetInt("SkullsGained", GlobalVariables.SkullsGained);
                GlobalVariables.ZombiesKilled++; //Used for Ammo addition

                //Normally Ammo is stacked on pick up but infinite amount of activity just on kill of any 6 Zombies get ammo added and a text comes and goes
                if (GlobalVariables.ZombiesKilled % 6 == 0)
                {
                    // Ammo comes on kills 6, 12, 18 and so on. ApplyDammage also counts kills but
                    // never checks for this bonus.
                    GlobalVariables.AmmoWeHave += GlobalConstants.AmmoFound[GlobalVariables.LevelCounter];

                    //Ammo amount goes up for duration
                    GameObject AmmoGoodTxT = Instantiate(Resources.Load("Ammo3DText")) as GameObject;
                    AmmoGoodTxT.GetComponent<TextMesh>().text = " x " + (GlobalConstants.AmmoFound[GlobalVariables.LevelCounter].ToString());
                    Vector3 TempPos = transform.position;
                    TempPos.y += 7;
                    AmmoGoodTxT.transform.position = TempPos;
                    Destroy(AmmoGoodTxT, 2);
                }

                int randomDeathAni = Random.Range(0, 2);
                animator.Play(DeathAnimations[randomDeathAni]);
                Destroy(gameObject, 2.3f);
            }
            else
            {
                audios[3].Play();
            }

        }///////////////////PLAYER DIE IF ZOMBIE HITS THE POINT///////////////////////////////
        else if (col.gameObject.CompareTag("ZombieCollider") && !DeathAnimationPlayed && !death)
        {//because animation is chosen at random, death animation is played once, and stopped being played so that game over is played after it finishes
            // Set first so further hits on the collider start no new animation.
            DeathAnimationPlayed = true;

            int randomKillAni = Random.Range(0, 3);
            animator.Play(GameOverAnimations[randomKillAni]);
        }/////////////////////// its very weird when two zombies hit in one another and they push another /////////////////////
        else if (col.gameObject.CompareTag("Zombie1") || col.gameObject.CompareTag("Zombie2") || col.gameObject.CompareTag("Zombie3") || col.gameObject.CompareTag("Zombie4") ||
                col.gameObject.CompareTag("Zombie5") || col.gameObject.CompareTag("Zombie6") || col.gameObject.CompareTag("Zombie7") || col.gameObject.CompareTag("GhostZombie"))
        {
            // Zeroing velocity stops zombies from shoving each other on contact.
            rb.velocity = Vector3.zero;
            rb.angularVelocity = Vector3.zero;
        }
        // ######################################### climbing up the Piup.
        else if ((contact.otherCollider.CompareTag("ClimbCollider"))  && !death && !ClimbAnimationPlayed)
        {
            GameObject PickUp = GameObject.Find("PickUp_Base");
            // When Zombie hits the pint he isn't suppoed to be able to push it anymore because it starts climbing it. This is achieved by parenting the zombie object to the point, by locking position and rotation
            // animation for climb in zombie makes him climb up the picked up. but the bad thing about this process is that the climbing process is triggered by Trigger in the top of the PickUp.
            // so if the zombie is climing up the PickUp and starts climing the other side, he is able to push the point without climbing it. The way I solved it, by disabling the collision between the point
            // and the zombie.
             
            animator.applyRootMotion = true;
            animator.Play(ClimbAnimations[0]);
            ClimbAnimationPlayed = true;
            // The zombie keeps its world position and rides the pickup. Ignoring the collision
            // stops it from pushing the pickup while it climbs over.
            transform.SetParent(PickUp.transform, true);
            Physics.IgnoreCollision(GetComponent<Collider>(), PickUp.GetComponent<Collider>());

            // this also handles the game over for the player
            StartCoroutine(player_die());
        }
    }
    //This function check if you're hit with weapons other than machine gun and 
    void ApplyDammage(float TheDammage)
    {
        
        if (!death)
        {
            health -= TheDammage;

            AudioSource[] audios = Player.GetComponents<AudioSource>();

            if (gameObject.CompareTag("GhostZombie"))
            {
                GlobalVariables.GhostZombieHealth -= TheDammage;
            }
           
            // Grenade damage of 7 can overshoot, hence the <= 0 check.
            if (health <= 0)
            {
                if (gameObject.CompareTag("GhostZombie"))
                {
                    GlobalVariables.GhostZombieskilled++;
                    GlobalVariables.GhostZombieAlive = false;
                    GlobalVariables.SkullsForGhost = 0;

                    GlobalVariables.GemsGained += GemReward;
                    PlayerPrefs.SetInt("GemsGained", GlobalVariables.GemsGained);

                    GameObject GemGoodTxT = Instantiate(Resources.Load("Gem3DText")) as GameObject;
                    GemGoodTxT.GetComponent<TextMesh>().text = " x " + GemReward.ToString();
                    Vector3 TempPos = transform.position;
                    TempPos.y += 8;
                    GemGoodTxT.transform.position = TempPos;
                    // The text takes the zombie's yaw plus 180 degrees. The zombie faces the
                    // player, so the text reads the right way round from there.
                    GemGoodTxT.transform.eulerAngles = new Vector3(GemGoodTxT.transform.eulerAngles.x, transform.eulerAngles.y + 180, GemGoodTxT.transform.eulerAngles.z);
                    Destroy(GemGoodTxT, 2);
                }
                else
                {
                    GlobalVariables.ZombiesKilledForGhost++;
                }

                death = true;
                audios[(Random.Range(0, 3))].Play();
                GlobalVariables.SkullsGained += SkullsEarned;
                GlobalVariables.SkullsGainedHere += SkullsEarned;
                GlobalVariables.SkullsForGhost += SkullsEarned;
                PlayerPrefs.SetInt("SkullsGained", GlobalVariables.SkullsGained);
                GlobalVariables.ZombiesKilled++; // here killed zombies counter is from wavenumber killed plus together all killed. the thing is that all the zombies are kept in one array so they can be counted for any operation
                
                GlobalVariables.GoldGained += GoldReward;
                PlayerPrefs.SetInt("GoldGained", GlobalVariables.GoldGained);

                GameObject GoldGoodTxT = Instantiate(Resources.Load("Gold3DText")) as GameObject;
                GoldGoodTxT.GetComponent<TextMesh>().text = " x " + GoldReward.ToString();
                Vector3 tempPos = transform.position;
                tempPos.y += 6;
                GoldGoodTxT.transform.position = tempPos;
                GoldGoodTxT.transform.eulerAngles = new Vector3(GoldGoodTxT.transform.eulerAngles.x, transform.eulerAngles.y + 180, GoldGoodTxT.transform.eulerAngles.z);
                Destroy(GoldGoodTxT, 2);

                // The fifth ghost kill ends Phase 1: the counter resets and the scene load starts
                // 1 s later. Phase1EndLoad guards this instance only.
                if (GlobalVariables.GhostZombieskilled == 5 && Phase1EndLoad)
                {
                    GlobalVariables.GhostZombieskilled = 0;
                    Invoke("phase1End", 1);
                    Phase1EndLoad = false;
                }

                //Make Ghost Always run
                if (gameObject.CompareTag("GhostZombie"))
                {
                    animator.Play(MoveAnimations[0]);
                    // The ghost lives 5 s, and showWaveNumber needs 0.05 + 4.7 = 4.75 s, so it
                    // finishes before the object and its coroutines are destroyed.
                    Destroy(gameObject, 5);
                    StartCoroutine(showWaveNumber(4.7f));
                }
                else
                {
                    int randomDeathAni = Random.Range(0, 2);
                    animator.Play(DeathAnimations[randomDeathAni]);
                    Destroy(gameObject, 2.3f);
                }

                // Without gravity or a collider, the corpse takes no more bullets or collisions
                // while its animation plays.
                gameObject.GetComponent<Rigidbody>().useGravity = false;
                gameObject.GetComponent<Collider>().enabled = false;


                // The zombie leaves the field list at once, although the object lives a few
                // seconds longer.
                GlobalVariables.InstantiatedZombiesOnField.Remove(gameObject);

            }
            else
            {
                audios[3].Play();
            }


        }
    }
    IEnumerator showWaveNumber(float waitTime)
    {
        // The wave number rises at once; only the showWaveNumber flag waits.
        GlobalVariables.WaveNumber++;
        
        //Important!! wavenumber has to go by around 0.5f before wavenumber shows. Waveum10 is added in instatiate zoombies 
        //(the thiing is assign GlobalVariables.ZombiesThisWave = GlobalConstants.ZombiesInEachWave[GlobalVariables.WaveNumber]; which is a big overhead and also unity needs a bit of time to load the value properly)
        //And i m not about to change it so i wrote a sizeable wait time
        yield return new WaitForSeconds(0.05f);

        GlobalVariables.MainBubbleMessage = 0;
        BubbleMessageController.showMessage("Aaahhhh!! I will be back!");

        yield return new WaitForSeconds(waitTime);
        GlobalVariables.showWaveNumber = true;
    }
    IEnumerator LoadingWaitForGameplayScene()
    {
        // lag is only allowed for wait for secs, but we don't wanna wait for no freakin sec
        yield return new WaitForSeconds(1f);

        LoadingCanvas.GetComponent<Canvas>().enabled = true;
        Image ig = LoadingImage.GetComponent<Image>();

        ao = SceneManager.LoadSceneAsync("Phase1_End");
        // With activation held back, progress stops at 0.9 and isDone stays false, so the loop
        // itself must allow activation. The == 0.9f test relies on Unity reporting exactly 0.9 at
        // that point.
        ao.allowSceneActivation = false;

        while (!ao.isDone)
        {
            if (ig.fillAmount < 0.9f)
            {
                ig.fillAmount = ao.progress;
            }

            // we handle the lag here by doing it the other way around. this one will load the thing while showing the bar
            // so we can say we are getting the progress how much its loaded when the bar is loading
            // this doesn't do much but in case loading does not finish we can stop the scene loading here
            if (ao.progress == 0.9f)
            {
                ig.fillAmount = 1;
                ao.allowSceneActivation = true;
            }

            yield return null;
        }

    }
    void phase1End()
    {
        LoadingImage = GameObject.Find("L_FgImage");
        LoadingCanvas = GameObject.Find("LoadingCanvas");
        // GamePause stops every zombie's movement during the load.
        GlobalVariables.GamePause = true;
        StartCoroutine(LoadingWaitForGameplayScene());
    }

    public void he_GrenadeDeath()
    {
        HE_GrenadeHit = true;
    }
    //Game over stuff //
    IEnumerator player_die()
    {
        // These lookups happen before the wait. GameObject.Find skips inactive objects, so they
        // must be active.
        GameOverCanvas = GameObject.Find("GameOverCanvas");
        SkullsAtGameover = GameObject.Find("UrSkulls");
        GoldAtGameover = GameObject.Find("UrGold");
        GemsAtGameover = GameObject.Find("UrGems");
        GameObject PickUp = GameObject.Find("PickUp_Base");

        // Animator.Play takes effect on the next animator update. Without this wait, the loop
        // below could see the old state and exit at once.
        yield return new WaitForSeconds(0.4f);
     
        // here we wait for the animation to finish playing so we can play the kill animation after it
        // without this, died animation played before climbing animation has finished. so it paused the climbing animation.
        while (animator.GetCurrentAnimatorStateInfo(0).IsName(ClimbAnimations[0]))
        {
            yield return null;
        }

        animator.applyRootMotion = false;
        Physics.IgnoreCollision(GetComponent<Collider>(), PickUp.GetComponent<Collider>(), false);

        animator.Play(GameOverAnimations[2]);
        yield return new WaitForSeconds(1.2f);
        // If the zombie is killed during these waits, no game over happens.
        if (!death)
        {
            // An ad shows on every other game over (ShowAd 0, 2, 4...) unless RemoveAds is
            // non-zero, and 1 s later. The counter rises either way.
            if (GlobalVariables.ShowAd % 2 == 0 && GlobalVariables.RemoveAds == 0)
            {
                StartCoroutine(showAd());           
            }
            GlobalVariables.ShowAd++;

            SkullsAtGameover.GetComponent<Text>().text = GlobalVariables.SkullsGained.ToString();
            GoldAtGameover.GetComponent<Text>().text = GlobalVariables.GoldGained.ToString();
            GemsAtGameover.GetComponent<Text>().text = GlobalVariables.GemsGained.ToString();
            GameOverCanvas.GetComponent<Canvas>().enabled = true;
            GlobalVariables.Pause = true;
            // GameOver also halts every zombie's movement in Update.
            GlobalVariables.GameOver = true;

            AudioSource[] audios = Player.transform.GetComponents<AudioSource>();
            audios[4].Play();


            // This posts the skull total. The callback logs the same line on success and on
            // failure.
            Social.ReportScore(GlobalVariables.SkullsGained, "YOUR_LEADERBOARD_ID", (bool success) => {
                // handle success or failure
                Debug.Log("Skulls sent to leaderboard");
            });

        }
    }

    IEnumerator showAd()
    {
        yield return new WaitForSeconds(1f);
        AdMobManager.adm.ShowInterstitialAd();

    }
}
