/*
 * A player character that runs right at a constant speed, warps to the fairy on a button press
 * under a cooldown, and dies when a poison gauge fills or its life runs out. Update drives
 * movement, the warp gauge, both death checks and the poison gauge's display. Other objects change
 * its state through the public message methods: GaugeM fills the poison gauge, GaugeS and
 * PoisonHeal empty it, DamegeC costs life, and ON and OFF block or allow warps. Death sends deathM
 * around and disables the component, which stops Update.
 */
using UnityEngine;

public class CharactorBlackEye : MonoBehaviour
{
    public float speed = 10f;
    [SerializeField] private float WarpWait = 5f;
    [SerializeField] private GameObject fairy;
    [SerializeField] private GameObject scene;
    [SerializeField] private GameObject UI;
    [SerializeField] public GameObject DeadGauge;
    [SerializeField] public GameObject DeadGaugeBack;
    [SerializeField] public GameObject WarpGauge;
    [SerializeField] public GameObject Model;
    [SerializeField] public GameObject WarpEffect;
    [SerializeField] public GameObject WarpEffectOut;
    [SerializeField] public GameObject DamegeEffect;
    [SerializeField] public GameObject FadeCube;

    private bool WarpFlag = true;
    [SerializeField] private float life = 4f;
    [SerializeField] private float deadTime = 0.1f;
    [SerializeField] private float GaugeSet = 33f;

    private float _speed;
    private float waitTime;
    private Rigidbody rb;
    private float deadGauge;
    private bool animFlag;

    public AudioSource damege;
    public AudioSource death;
    public AudioSource warp;
    public AudioSource warpNG;
    public AudioSource dash;

    bool step;

    // Use this for initialization
    void Start()
    {
        _speed = speed;
        rb = GetComponent<Rigidbody>();

        // Start needs at least five AudioSources on this object, taken by index in component
        // order, and must run before DamegeC or any warp plays a sound.
        AudioSource[] audioSources = GetComponents<AudioSource>();
        damege = audioSources[0];
        death = audioSources[1];
        warp = audioSources[2];
        warpNG = audioSources[3];
        dash = audioSources[4];
    }
    
    // Update is called once per frame
    void Update()
    {
        float moveX = 1f;
        float moveY = 0f;
        float moveZ = 0f;

        var vec = new Vector3(moveX, moveY, moveZ).normalized;

        // Velocity is assigned rather than added each frame, so it replaces whatever the physics
        // engine or DamegeC's impulses left, vertical part included.
        GetComponent<Rigidbody>().velocity = vec * speed;

        if (Input.GetKeyDown(KeyCode.Joystick1Button5) || Input.GetKeyDown(KeyCode.Space))
        {
            // Warp input is ignored while the game is paused with a time scale of zero.
            if (Time.timeScale != 0)
            {
                if (WarpFlag)
                {
                    // Each warp adds 2 × WarpWait and is allowed while the total is at most 2 ×
                    // WarpWait: with WarpWait 5, warps take the timer from 0 to about 10 and then
                    // to about 20 back to back, and the next one waits until it decays to 10.
                    if (waitTime <= WarpWait * 2)
                    {
                        // Deactivating and then activating restarts the effect object even if it
                        // is still showing.
                        WarpEffect.SetActive(false);
                        WarpEffect.SetActive(true);
                        dash.Stop();
                        warp.PlayOneShot(warp.clip);
                        waitTime += WarpWait * 2;
                        transform.position = fairy.transform.position;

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
                }
            }
        }

        // The gauge is hidden while the timer is 3 × WarpWait or more, such as about 20 right
        // after a double warp with WarpWait 5.
        if (waitTime >= WarpWait * 3)
        {
            WarpGauge.SetActive(false);
        }
        else
        {
            WarpGauge.SetActive(true);
        }
        waitTime -= Time.deltaTime;
        // The gauge turns GaugeSet degrees per WarpWait of remaining time: 10 seconds left with
        // the defaults gives 66 degrees.
        WarpGauge.transform.rotation = Quaternion.Euler(0, waitTime * GaugeSet / WarpWait, 0);
        waitTime = Mathf.Clamp(waitTime, 0f, 90f);

        // Life starts at 4 and this check fires at -1, so the fifth DamegeC call is fatal.
        if (life <= -1)
        {
            FadeCube.SendMessage("deathM", "null");
            death.PlayOneShot(death.clip);
            rb.isKinematic = true;
            Model.GetComponent<Animator>().SetBool("Damege", true);
            Model.GetComponent<Animator>().SetBool("End", true);
            // Disabling does not stop this Update call, so the animFlag block below still runs
            // once.
            animFlag = true;
            enabled = false;
        }

        // The rotation is set before clamping, so a value pushed above 90 by GaugeM shows for one
        // frame before it is capped.
        DeadGauge.transform.rotation = Quaternion.Euler(0, deadGauge, 0);
        deadGauge = Mathf.Clamp(deadGauge, 0f, 90f);

        // A full gauge sends deathM to this object, which disables it, and to the fairy, scene, UI
        // and fade objects.
        if (deadGauge >= 90)
        {
            SendMessage("deathM");
            fairy.SendMessage("deathM");
            scene.SendMessage("deathM");
            UI.SendMessage("deathM");
            FadeCube.SendMessage("deathM", "null");
        }
        if (animFlag)
        {
            Debug.Log("Death");
            Model.GetComponent<Animator>().SetBool("End", true);
            UI.SendMessage("deathM");
        }

        if (deadGauge <= 0)
        {
            DeadGauge.SetActive(false);
            DeadGaugeBack.SetActive(false);
        }
        else
        {
            DeadGauge.SetActive(true);
            DeadGaugeBack.SetActive(true);
        }
    }

    public void GaugeM()
    {
        // Each call adds deadTime, so with the default 0.1 it takes 900 calls to fill an empty
        // gauge.
        deadGauge += deadTime;
    }

    public void GaugeS()
    {
        deadGauge = 0;
    }

    public void deathM()
    {
        FadeCube.SendMessage("deathM", "null");
        Model.GetComponent<Animator>().SetBool("Damege", true);
        Model.GetComponent<Animator>().SetBool("End", true);
        animFlag = true;
        enabled = false;
    }

    public void Damege()
    {
       
    }

    public void DamegeC()
    {
        damege.PlayOneShot(damege.clip);
        DamegeEffect.transform.position = transform.position;
        Instantiate(DamegeEffect);
        // Knockback pushes away from the held direction.
        float moveX = Input.GetAxis("Horizontal");

        // Neutral or rightward input pushes the character left; the impulses ignore mass because
        // ForceMode.VelocityChange is used.
        if (moveX <= -0.01f)
        {
            Model.GetComponent<Animator>().SetBool("Damege", true);
            life -= 1;
            rb.AddForce(Vector3.right * 300f, ForceMode.VelocityChange);
            rb.AddForce(Vector3.up * 300f, ForceMode.VelocityChange);
        }
        else
        {
            Model.GetComponent<Animator>().SetBool("Damege", true);
            life -= 1;
            rb.AddForce(Vector3.left * 300f, ForceMode.VelocityChange);
            rb.AddForce(Vector3.up * 300f, ForceMode.VelocityChange);
        }
        UI.SendMessage("DamegeC");
    }

    public void LifeHeal()
    {
        life = 4f;
    }

    public void ON()
    {
        WarpFlag = false;
    }

    public void OFF()
    {
        WarpFlag = true;
    }

    /// <summary>
    /// The damage pose is cleared on landing only while life is 0 or more, so it stays after the
    /// fatal hit.
    /// </summary>
    public void OnCollisionEnter(Collision col)
    {
        step = false;
        if (life >= 0)
        {
            Model.GetComponent<Animator>().SetBool("Damege", false);
        }

        if(col.gameObject.CompareTag("Stage"))
        {
            Model.GetComponent<Animator>().SetBool("Fall", false);
        }
    }

    public void OnCollisionExit(Collision col)
    {
        Model.GetComponent<Animator>().SetBool("Fall", true);
        step = true;
    }

    public void OnCollisionStay(Collision col)
    {
        Model.GetComponent<Animator>().SetBool("Fall", false);
        step = false;
    }

    public void WarpHeal()
    {
        waitTime = 0;
    }

    public void PoisonHeal()
    {
        deadGauge = 0;
    }

    private void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.CompareTag("End"))
        {
            Model.GetComponent<Animator>().SetBool("Run", true);
            Model.GetComponent<Animator>().SetBool("Walk", true);
            // Reaching an End trigger turns off the Charactor component and turns this one on.
            GetComponent<CharactorBlackEye>().enabled = true;
            GetComponent<Charactor>().enabled = false;
        }
    }
}
