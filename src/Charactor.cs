/*
 * Drives a side-scrolling player body on each physics step. It reads the horizontal stick into a
 * left or right velocity, updates animator flags and starts or stops footstep loops through a
 * latch. A warp on Space or joystick button 5 moves the body to the object tagged Weapon and is
 * paid from a cooldown pool, waitTime. A drowning gauge fills inside Water triggers, and life
 * falls on each DamegeC. Mode strings are reread from PlayerPrefs every step. Three death paths
 * (time-attack overrun, life below zero, full gauge) notify FadeCube and disable the script, while
 * an End trigger stores the best time and hands control to CharactorAutoMove.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Charactor : MonoBehaviour
{
    [SerializeField]
    GameObject fairy;

    [SerializeField]
    GameObject scene;

    [SerializeField]
    GameObject UI;

    [SerializeField]
    GameObject DeadGauge;

    [SerializeField]
    GameObject DeadGaugeBack;

    [SerializeField]
    GameObject WarpGauge;

    [SerializeField]
    GameObject Model;

    [SerializeField]
    public GameObject WarpEffect;

    [SerializeField]
    public GameObject WarpEffectOut;

    [SerializeField]
    public GameObject NotWarpEffect;

    [SerializeField]
    public GameObject DamegeEffect;

    [SerializeField]
    public GameObject WaterBubbleEffect;

    [SerializeField]
    GameObject FadeCube;

    [SerializeField]
    GameObject ScreenDamege;

    /// <summary>
    /// Seconds the damage overlay has been on during the low-life blink; reset to 0 each time the
    /// overlay is switched off.
    /// </summary>
    float ScreenTimeDamege;

    [SerializeField]
    GameObject ScreenHeal;

    float ScreenTimeHeal;

    [SerializeField]
    GameObject WateInEffect;

    float WaterTime;

    /// <summary>
    /// True while OnTriggerStay reports Water; it selects the WalkWater loop over the dash loop and
    /// is forced false during the short heavy-gravity window after invulnerability.
    /// </summary>
    bool WaterTrigger = false;

    /// <summary>
    /// Recomputed every step as a multiple of _speed, which keeps the inspector base value.
    /// </summary>
    public float speed = 10.0f;

    private float _speed;

    float jumpWait = 1.0f;

    float jump;

    /// <summary>
    /// Each warp adds twice this value to waitTime, and a warp is allowed only while waitTime is at
    /// most twice this value.
    /// </summary>
    [SerializeField]
    float WarpWait = 5.0f;

    /// <summary>
    /// Warp cost pool in seconds of game time, drained every step and clamped to 0..90.
    /// </summary>
    private float waitTime;

    /// <summary>
    /// Counts physics steps, not clock seconds; it wraps at 99.
    /// </summary>
    private int NowTime_sec;

    private int NowTime_min;

    private int BestTime_sec;

    private int BestTime_min;

    /// <summary>
    /// When false, the next warp press is refused and only sets it back to true.
    /// </summary>
    private bool WarpFlag = true;

    Rigidbody rb;

    /// <summary>
    /// Starts at 4; death comes once it drops below zero, so five hits from full life.
    /// </summary>
    [SerializeField]
    float life = 4;

    private string _scene = string.Empty;

    [SerializeField]
    float deadTime = 0.1f;

    /// <summary>
    /// Degrees of warp-gauge rotation per WarpWait of waitTime.
    /// </summary>
    [SerializeField]
    float GaugeSet = 33.0f;
    /// <summary>
    /// Drowning gauge in degrees, 0..90, shown as the Y rotation of DeadGauge.
    /// </summary>
    float deadGauge;

    /// <summary>
    /// Set by GaugeM and cleared by GaugeS; it selects filling versus draining of deadGauge.
    /// </summary>
    bool deadFlag = false;

    bool animFlag = false;

    public AudioSource damege;
    public AudioSource death;
    public AudioSource warp;
    public AudioSource warpNG;
    public AudioSource dash;
    public AudioSource Heal;
    public AudioSource WalkWater;
    public AudioSource Air;

    /// <summary>
    /// Invulnerability length in seconds; HardMode and OneLife force it to 0.4.
    /// </summary>
    [SerializeField]
    float NoDamegeTime = 1;

    [SerializeField]
    bool AutoMove;

    /// <summary>
    /// True after leaving every contact; while true the footstep latch is skipped.
    /// </summary>
    bool step;
    float x;
    float y;
    float z;
    /// <summary>
    /// Seconds since the last hit; while it is below NoDamegeTime the capsule collider is off.
    /// </summary>
    private float NoDamege;

    /// <summary>
    /// Warp-press debounce: true once 0.05 s have passed since the last handled press.
    /// </summary>
    bool Dflag = true;
    float DflagTime;

    /// <summary>
    /// Velocity change applied both sideways and upward per hit.
    /// </summary>
    float KnockBack = 350;

    bool helpStop;

    float helpTime;

    /// <summary>
    /// Footstep latch; true means a loop may start on the next qualifying tilt.
    /// </summary>
    bool DashSE_Flag;

    private string mode;
    private string ControllerMode;

    // Start is called before the first frame update
    void Start() {

        _speed = speed;

        //Rigidbodyコンポーネントを取得
        rb = GetComponent<Rigidbody>();

        // Sounds are bound by component order, so this object needs at least eight AudioSources
        // attached in this order, or the indexing throws.
        AudioSource[] audio = GetComponents<AudioSource>();
        damege = audio[0];
        death = audio[1];
        warp = audio[2];
        warpNG = audio[3];
        dash = audio[4];
        Heal = audio[5];
        WalkWater = audio[6];
        Air = audio[7];

        // These lookups replace any inspector values for the same fields; a missing tag or name
        // leaves a null that later steps dereference.
        fairy = GameObject.FindGameObjectWithTag("Weapon");
        UI = GameObject.FindGameObjectWithTag("UI");
        scene = GameObject.FindGameObjectWithTag("Scene");

        DeadGauge = GameObject.Find("DeadGauge");
        DeadGaugeBack = GameObject.Find("DeadGaugeBack");
        WarpGauge = GameObject.Find("WarpGauge");
        Model = GameObject.Find("Model");
        FadeCube = GameObject.Find("FadeCube");
        ScreenDamege = GameObject.Find("MainCamera/ScreenDamege");
        ScreenHeal = GameObject.Find("MainCamera/ScreenHeal");

        FadeCube.SetActive(true);

        ControllerMode = PlayerPrefs.GetString("Controller");

        // Starting 0.05 s short of NoDamegeTime keeps the capsule collider off for the first 0.05
        // s of play.
        NoDamege = NoDamegeTime - 0.05f;
    }
    
    /// <summary>
    /// Order matters here: the velocity is written before this step's run check, so it uses the
    /// speed left by the previous step or by OnTriggerStay.
    /// </summary>
    private void FixedUpdate()
    {
        // After 99 ticks the sec counter returns to 0 and min rises, so sec runs 0..98, and the
        // stored time and best-time keys use these units.
        NowTime_sec++;

        
        if (NowTime_sec == 99)
        {
            NowTime_min++;
            NowTime_sec = 0;
            PlayerPrefs.SetInt("NowTime_min", NowTime_min);
        }
        PlayerPrefs.SetInt("NowTime_sec", NowTime_sec);

        // Falls back to the current mode when the key is missing; the mode settings below are
        // reapplied every step and are not undone by a later mode change.
        mode = PlayerPrefs.GetString("Mode", mode);

        if (mode == "HardMode")
        {
            NoDamegeTime = 0.4f;
            deadTime = 0.06f;
        }

        if (mode == "OneLife")
        {
            if (life >= 1)
            {
                // Any life of 1 or more becomes 0, so a single hit reaches -1 and kills; a
                // LifeHeal is undone on the next step.
                life = 0;
            }
            

            NoDamegeTime = 0.4f;
            deadTime = 0.06f;
        }



        if (mode == "InfiniteMode")
        {
            // A warp then costs 0.1, which the pool drains in about 0.1 s.
            WarpWait = 0.05f;
        }

        string Mode_TimeAttack = PlayerPrefs.GetString("Mode_TimeAttack");

        if (Mode_TimeAttack == "true")
        {
            _scene = SceneManager.GetActiveScene().name;



            // Keys join the scene name and mode, so each scene and mode pair keeps its own record.
            BestTime_min = PlayerPrefs.GetInt("BestTime_min" + _scene + mode);
            BestTime_sec = PlayerPrefs.GetInt("BestTime_sec" + _scene + mode);

            // The run ends once its time, minutes first and then seconds, is past the best.
            if (NowTime_min > BestTime_min || (NowTime_min == BestTime_min && NowTime_sec > BestTime_sec))
            {
                FadeCube.SendMessage("deathM", "null");


                death.PlayOneShot(death.clip);

                rb.isKinematic = true;
                Model.GetComponent<Animator>().SetBool("Idle", false);
                Model.GetComponent<Animator>().SetBool("Fall", false);
                Model.GetComponent<Animator>().SetBool("Damege", true);
                Model.GetComponent<Animator>().SetBool("End", true);
                animFlag = true;

                PlayerPrefs.SetInt("Death", PlayerPrefs.GetInt("Death") + 1);

                // Disabling stops later FixedUpdate calls, but the rest of this call still runs.
                this.enabled = false;
            }
        }


        if (!AutoMove)
        {
            x = Input.GetAxis("Horizontal");
        }
        else
        {
            // (0.1, 0, 0) normalizes to full speed to the right, and 0.1 stays under the 0.5 run
            // threshold, so auto movement walks at base speed.
            x = 0.1f;
            Model.GetComponent<Animator>().SetBool("BlackWalk", true);
        }

        if(!WaterTrigger)
        {
            y = Mathf.Clamp(y, 0, 0);
        }
        else
        {
            y = Mathf.Clamp(y, 0, 0);
        }

        Vector3 temp = transform.position;
            // Normalizing means any nonzero tilt moves at full speed; the tilt size only chooses
            // walk or run below.
            Vector3 dir = new Vector3(x, y, z).normalized;
        GetComponent<Rigidbody>().velocity = dir * speed;

        if(x >= 0.01f || x <= -0.01f)
        {
            Model.GetComponent<Animator>().SetBool("Walk", true);
        }
        else
        {
            Model.GetComponent<Animator>().SetBool("Walk", false);
        }

        // A tilt of at least 0.5 either way quadruples the speed used by the next step's velocity;
        // dropping below it also stops both footstep loops.
        if (x >= 0.5 || x <= -0.5)
        {
            Model.GetComponent<Animator>().SetBool("Run", true);
            speed = _speed * 4;
        }
        else
        {
            Model.GetComponent<Animator>().SetBool("Run", false);
            speed = _speed;
            dash.Stop();
            WalkWater.Stop();
        }

        // On land a loop starts at a tilt of 0.3 or more, in water only at full tilt (1), and the
        // latch rearms once the tilt is within 0.1, so a held stick starts the loop once.
        if (!step)
        {

            if (!WaterTrigger)
            {
                if (DashSE_Flag)
                {
                    if (x >= 0.3f || x <= -0.3f)
                    {
                        dash.Play();
                        DashSE_Flag = false;
                    }
                }
                else
                {
                    if (x <= 0.1f && x >= -0.1f)
                    {
                        dash.Stop();
                        DashSE_Flag = true;
                    }
                }
            }
            else
            {
                if (DashSE_Flag)
                {
                    if (x >= 1 || x <= -1)
                    {
                        WalkWater.Play();
                        DashSE_Flag = false;
                    }
                }
                else
                {

                    if (x <= 0.1f && x >= -0.1f)
                    {
                        WalkWater.Stop();
                        DashSE_Flag = true;
                    }
                }
            }
        }



        if (x <= -0.01f && Time.timeScale != 0)
        {
            // Faces left at a 160 degree yaw; both turns are skipped while timeScale is 0.
            transform.rotation = Quaternion.Euler(0.0f, 160.0f, 0.0f);
        }

        if (x >= 0.01f && Time.timeScale != 0)
        {
            transform.rotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);
        }

        if (y <= -0.1f)
        {
            speed = _speed * 4;
        }
        if (y >= 0.1f)
        {
            speed = _speed * 4;
        }


        // DflagTime is reset only when a press is handled while unpaused, so presses within 0.05 s
        // of that are ignored.
        DflagTime += Time.fixedDeltaTime;


        if (DflagTime >= 0.05f)
        {
            Dflag = true;
        }
        else
        {
            Dflag = false;
        }



            if (Dflag)
            {
            if (Input.GetKeyDown(KeyCode.Joystick1Button5) || Input.GetKeyDown(KeyCode.Space) )
            {



                if (Time.timeScale != 0)
                {
                    DflagTime = 0;
                    if (WarpFlag)
                    {
                        // With WarpWait 5 a warp costs 10: from an empty pool two warps go through
                        // (0 → 10 → 20), and the third is refused until the pool drains back to
                        // 10.
                        if (waitTime <= WarpWait * 2)
                        {
                            WarpEffect.SetActive(false);
                            WarpEffect.SetActive(true);
                            dash.Stop();

                            warp.PlayOneShot(warp.clip);

                            waitTime += WarpWait * 2;
                            transform.position = fairy.transform.position;
                            // Setting the timer to its end grants no invulnerability, yet it still
                            // opens the 0.1 s window below that forces gravity to -500.
                            NoDamege = NoDamegeTime;

                            PlayerPrefs.SetInt("Warp", PlayerPrefs.GetInt("Warp") + 1);
                        }
                        else
                        {
                            WarpEffectOut.SetActive(false);
                            WarpEffectOut.SetActive(true);

                            warpNG.PlayOneShot(warpNG.clip);
                        }
                    }
                    else
                    {
                        WarpEffectOut.SetActive(false);
                        WarpEffectOut.SetActive(true);

                        warpNG.PlayOneShot(warpNG.clip);
                        WarpFlag = true;
                    }
                }
                // A press clears the damage pose even when the warp is refused or the game is
                // paused.
                Model.GetComponent<Animator>().SetBool("Damege", false);
            }

            }

        // NotWarpEffect shows while a warp is affordable; WarpGauge hides once the pool reaches
        // three times WarpWait (15 by default).
        if(waitTime <= WarpWait * 2)
        {
            NotWarpEffect.SetActive(true);
        }
        else
        {
            NotWarpEffect.SetActive(false);
        }

        if (waitTime >= WarpWait * 3)
        {
            WarpGauge.SetActive(false);
        }
        else
        {
            WarpGauge.SetActive(true);
        }

        if(y >= 0.01f)
        {
            waitTime -= Time.deltaTime * 0.25f;
        }
        else
        {
            // Inside FixedUpdate, Time.deltaTime is the fixed step, so the pool drains one unit
            // per second of game time.
            waitTime -= Time.deltaTime;
        }

        if (y <= -1)
        {
            waitTime -= Time.deltaTime * 0.5f;
        }

        // Rotation uses the value before clamping; with GaugeSet 33 and WarpWait 5, a pool of 10
        // turns the gauge 66 degrees.
        WarpGauge.transform.rotation = Quaternion.Euler(0.0f, waitTime * GaugeSet  / WarpWait, 0.0f);
        waitTime = Mathf.Clamp(waitTime, 0, 90);


        // From 4 life, it takes five DamegeC calls to reach -1.
        if (life <= -1)
        {
            FadeCube.SendMessage("deathM", "null");

            death.PlayOneShot(death.clip);

            rb.isKinematic = true;
            Model.GetComponent<Animator>().SetBool("Damege", true);
            Model.GetComponent<Animator>().SetBool("End", true);
            animFlag = true;

            PlayerPrefs.SetInt("Death", PlayerPrefs.GetInt("Death") + 1);

            this.enabled = false;
        }

        // The angle shown is the previous step's value. Out of water the gauge drains 7 × deadTime
        // per step (0.7 by default). In water it fills deadTime per step, so from empty 0.1 takes
        // 900 steps and 0.06 takes 1500.
        DeadGauge.transform.rotation = Quaternion.Euler(0.0f, deadGauge, 0.0f);
        deadGauge = Mathf.Clamp(deadGauge, 0, 90);

        if(!deadFlag)
        {
            deadGauge -= deadTime * 7;
        }
        else
        {
            deadGauge += deadTime;
        }

        // 90 is the clamp ceiling, so a full gauge means drowning; the deathM sent below counts
        // the death and disables the script.
        if (deadGauge >= 90)
        {
            Model.GetComponent<Animator>().SetBool("Idle", false);
            Model.GetComponent<Animator>().SetBool("Fall", false);
            Model.GetComponent<Animator>().SetBool("Damege", true);
            Model.GetComponent<Animator>().SetBool("End", true);
            animFlag = true;

            SendMessage("deathM");
            fairy.SendMessage("deathM");
            scene.SendMessage("deathM");
            UI.SendMessage("deathM");
            FadeCube.SendMessage("deathM", "null");

            death.PlayOneShot(death.clip);

            // Making the body kinematic stops physics from moving it further.
            rb.isKinematic = true;
        }
        // The death paths above set animFlag earlier in the same call, so End is set again and UI
        // receives deathM once more.
        if (animFlag)
        {
            Debug.Log("Death");
            Model.GetComponent<Animator>().SetBool("End", true);
            UI.SendMessage("deathM");
        }

        // Both gauge objects hide while the drowning gauge is empty.
        if(deadGauge <= 0)
        {
            DeadGauge.SetActive(false);
            DeadGaugeBack.SetActive(false);
        }
        else
        {
            DeadGauge.SetActive(true);
            DeadGaugeBack.SetActive(true);
        }

        // With NoDamegeTime 1, for the first second after a hit the capsule is off and gravity is
        // -50 (-500 in HardMode). From 1.0 to 1.1 s gravity is -500 and WaterTrigger is held
        // false; after that the global Physics.gravity is left as it is.
        NoDamege += Time.deltaTime;

        if(NoDamege < NoDamegeTime + 0.1f)
        {
            WaterTrigger = false;
            Physics.gravity = new Vector3(0, -500, 0);
        }

        if (NoDamege >= NoDamegeTime)
        {       
            GetComponent<CapsuleCollider>().enabled = true;
            Model.GetComponent<Animator>().SetBool("Damege", false);
        }
        else
        {
            GetComponent<CapsuleCollider>().enabled = false;

            if(mode != "HardMode")
            {
                Physics.gravity = new Vector3(0, -50, 0);
            }
            else
            {
                Physics.gravity = new Vector3(0, -500, 0);
            }
            
        }

        // speed 0 is set after the run check, so each next velocity is zero for 0.3 s, and warps
        // are blocked for that time.
        if(helpStop)
        {
            GetComponent<Rigidbody>().isKinematic = false;

            helpTime += Time.deltaTime;
            speed = 0;
            WarpFlag = false;

            if(helpTime >= 0.3f)
            {
                helpStop = false;
                WarpFlag = true;
            }
        }

        // At 0 life or less, outside OneLife, the damage overlay blinks: on for 0.7 s, then off
        // for one step before it turns on again.
        if(life <= 0 && mode != "OneLife")
        {
            ScreenDamege.SetActive(true);
            ScreenTimeDamege += Time.fixedDeltaTime;
            if(ScreenTimeDamege >= 0.7f)
            {
                ScreenDamege.SetActive(false);
                ScreenTimeDamege = 0;
            }
        }

        // The splash object follows the body's position from the start of the step, so the water
        // triggers clone it there.
        WateInEffect.transform.position = temp;
    }

    /// <summary>
    /// Starts the drowning gauge filling; GaugeS switches it back to draining.
    /// </summary>
    public void GaugeM()
    {
        deadFlag = true;
    }

    public void GaugeS()
    {
        deadFlag = false;
    }

    /// <summary>
    /// Forwards the death to FadeCube, sets the End pose, increments the Death counter and disables
    /// this component; unlike the inline paths, it neither plays the death sound nor makes the body
    /// kinematic.
    /// </summary>
    public void deathM()
    {
        FadeCube.SendMessage("deathM", "null");

        Model.GetComponent<Animator>().SetBool("Damege", true);
        Model.GetComponent<Animator>().SetBool("End", true);
        animFlag = true;

        PlayerPrefs.SetInt("Death", PlayerPrefs.GetInt("Death") + 1);

        this.enabled = false;
    }

    public void Damege()
    {

    }

    /// <summary>
    /// Applies one hit; DamegeEffect is moved onto the body first so the clone appears there.
    /// </summary>
    public void DamegeC()
    {

        damege.PlayOneShot(damege.clip);

        DamegeEffect.transform.position = transform.position;

        Instantiate(DamegeEffect);

        float x = Input.GetAxis("Horizontal");


        // Knockback goes against the stick: right when moving left, otherwise left.
        if (x <= -0.01f)
        {
            Model.GetComponent<Animator>().SetBool("Damege", true);
            life -= 1;
            // VelocityChange ignores mass, so the push is the same whatever the Rigidbody's mass.
            rb.AddForce(Vector3.right * KnockBack, ForceMode.VelocityChange);
            rb.AddForce(Vector3.up * KnockBack, ForceMode.VelocityChange);
        }
        else
        {
            Model.GetComponent<Animator>().SetBool("Damege", true);
            life -= 1;
            rb.AddForce(Vector3.left * KnockBack, ForceMode.VelocityChange);
            rb.AddForce(Vector3.up * KnockBack, ForceMode.VelocityChange);
        }

        

        UI.SendMessage("DamegeC");
        // Restarting NoDamege turns the capsule off from the next step for NoDamegeTime, and
        // toggling ScreenDamege off and on restarts its overlay.
        NoDamege = 0;
        ScreenDamege.SetActive(false);
        ScreenDamege.SetActive(true);
        ScreenHeal.SetActive(false);

        // Outside HardMode a hit empties the warp pool, so warps are available again at once.
        if(mode != "HardMode")
        {
            waitTime = 0;
        }

        PlayerPrefs.SetInt("Damage", PlayerPrefs.GetInt("Damage") + 1);
    }

    /// <summary>
    /// ON blocks the next warp press; OFF allows it again.
    /// </summary>
    public void ON()
    {
        WarpFlag = false;
    }
    public void OFF()
    {
        WarpFlag = true;
    }

    /// <summary>
    /// Any contact clears the airborne flag and starts a footstep loop; the run check stops it
    /// again while the tilt is under 0.5.
    /// </summary>
    public void OnCollisionEnter(Collision col)
    {
        step = false;

        
        
            if (!WaterTrigger)
            {
                dash.Play();
            }
            else
            {
                WalkWater.Play();
            }

        
        

        // The damage pose is cleared on contact only while life is 0 or more.
        if (life >= 0)
        {
            Model.GetComponent<Animator>().SetBool("Damege", false);
        }

        if (col.gameObject.CompareTag("Stage"))
        {
            Model.GetComponent<Animator>().SetBool("Fall", false);
        }
    }

    /// <summary>
    /// Leaving any contact is treated as falling, and both footstep loops stop.
    /// </summary>
    public void OnCollisionExit(Collision col)
    {
        Model.GetComponent<Animator>().SetBool("Fall", true);
        step = true;
        dash.Stop();
        WalkWater.Stop();
    }

    public void OnCollisionStay(Collision col)
    {
        if (col.gameObject.CompareTag("Stage"))
        {
            Model.GetComponent<Animator>().SetBool("Fall", false);
        }

        if (life >= 0)
        {
            Model.GetComponent<Animator>().SetBool("Damege", false);
        }
        step = false;
    }

    /// <summary>
    /// Restores life to 4; ScreenDamege is switched off and ScreenHeal is toggled to restart it.
    /// </summary>
    public void LifeHeal()
    {
        Heal.Play();
        life = 4;
        ScreenDamege.SetActive(false);
        ScreenHeal.SetActive(false);
        ScreenHeal.SetActive(true);
        ScreenDamege.SetActive(false);
        PlayerPrefs.SetInt("LifeHeal", PlayerPrefs.GetInt("LifeHeal") + 1);
    }

    /// <summary>
    /// Empties the warp pool, so warps are affordable again.
    /// </summary>
    public void WarpHeal()
    {
        Heal.Play();
        waitTime = 0;
        ScreenHeal.SetActive(false);
        ScreenHeal.SetActive(true);
        ScreenDamege.SetActive(false);
        PlayerPrefs.SetInt("WarpHeal", PlayerPrefs.GetInt("WarpHeal") + 1);
    }

    /// <summary>
    /// Empties the drowning gauge.
    /// </summary>
    public void O2Heal()
    {
        Heal.Play();
        deadGauge = 0;
        ScreenHeal.SetActive(false);
        ScreenHeal.SetActive(true);
        ScreenDamege.SetActive(false);
        PlayerPrefs.SetInt("O2Heal", PlayerPrefs.GetInt("O2Heal") + 1);
    }

    void OnTriggerEnter(Collider col)
    {
        if(col.gameObject.CompareTag("End"))
        {
            _scene = SceneManager.GetActiveScene().name;

            BestTime_min = PlayerPrefs.GetInt("BestTime_min" + _scene + mode);
            BestTime_sec = PlayerPrefs.GetInt("BestTime_sec" + _scene + mode);

            // The record is replaced when the minute is lower, when the minute is equal and the
            // tick count lower, or when no record exists; best 2:50 against now 2:30 takes the
            // second branch.
            if (BestTime_min > NowTime_min)
            {
                PlayerPrefs.SetInt("BestTime_min" + _scene + mode, NowTime_min);
                PlayerPrefs.SetInt("BestTime_sec" + _scene + mode, NowTime_sec);
            }

            if (BestTime_min == NowTime_min && BestTime_sec > NowTime_sec)
            {
                PlayerPrefs.SetInt("BestTime_min" + _scene + mode, NowTime_min);
                PlayerPrefs.SetInt("BestTime_sec" + _scene + mode, NowTime_sec);
            }

            if (!PlayerPrefs.HasKey("BestTime_min" + _scene + mode))
            {
                PlayerPrefs.SetInt("BestTime_min" + _scene + mode, NowTime_min);
                PlayerPrefs.SetInt("BestTime_sec" + _scene + mode, NowTime_sec);
            }

            PlayerPrefs.Save();

            Model.GetComponent<Animator>().SetBool("Run", true);
            Model.GetComponent<Animator>().SetBool("Walk", true);

            // Control passes to CharactorAutoMove; OnDisable then saves PlayerPrefs again.
            GetComponent<CharactorAutoMove>().enabled = true;
            GetComponent<Charactor>().enabled = false;
        }

        if (col.gameObject.CompareTag("Help"))
        {
            // Restarts the 0.3 s freeze handled in FixedUpdate.
            helpTime = 0;
            helpStop = true;
        }


        if (col.gameObject.CompareTag("Water"))
        {
            WaterTime += Time.fixedDeltaTime;
            // Entering water starts the gauge filling and spawns a splash at the body's last step
            // position.
            GaugeM();
            Instantiate(WateInEffect);
            WaterBubbleEffect.SetActive(true);
        }

        if (col.gameObject.CompareTag("Air"))
        {
            Air.Play();
        }
    }

    void OnTriggerStay(Collider col)
    {
        if (col.gameObject.CompareTag("Water"))
        {
            // Trigger callbacks run after the physics step that follows FixedUpdate, so the 1.9x
            // speed is what the next FixedUpdate writes into the velocity before its run check
            // resets speed.
            y = Input.GetAxis("Vertical");
            speed = _speed * 1.9f;
            WaterTrigger = true;

            
        }
    }

    void OnTriggerExit(Collider col)
    {
        if (col.gameObject.CompareTag("Water"))
        {
            // Leaving water clears vertical input, switches the gauge to draining and spawns
            // another splash.
            y = 0;
            WaterTime = 0;
            WaterTrigger = false;
            GaugeS();
            Instantiate(WateInEffect);
            WaterBubbleEffect.SetActive(false);
        }
        if(col.gameObject.CompareTag("Air"))
        {
            Air.Stop();
        }

    }

    private void OnDisable()
    {
        // Flushes counters and times whenever the component is disabled, as every death path and
        // the End handoff do.
        PlayerPrefs.Save();
    }
}
