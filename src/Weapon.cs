/*
 * A weapon that hovers beside the player, pushed out by the second stick and eased toward its
 * target, with a sound for each full tilt. Hitting an Eneme-tagged object sends Damege to it and
 * OFF to the player, shows hit effects, knocks the weapon back and starts a short slow-motion hit
 * stop. MoveInput picks the stick axes by the Controller preference and runs first in Update,
 * before the position is computed.
 */
using UnityEngine;

public class Weapon : MonoBehaviour
{
    GameObject Player;
    [SerializeField] GameObject HitEffect;
    [SerializeField] private Vector2 MoveMin;
    [SerializeField] private Vector2 MoveMax;
    [SerializeField] private float moveLerp = 2f;
    [SerializeField] private float AttackMove = 20f;
    [SerializeField] public GameObject DamegeEffect;
    public AudioSource X;
    public AudioSource Down_X;
    public AudioSource Y;
    public AudioSource Down_Y;


    private bool SE_flag_x = true;
    private bool SE_flag__x = true;
    private bool SE_flag_y = true;
    private bool SE_flag__y = true;

    private Rigidbody rb;
    private Vector3 move;
    private float moveX;
    private float moveY;

    private float _moveX_XBOX;
    private float _moveY_XBOX;
    private float _moveX_PS4;
    private float _moveY_PS4;
    private float _moveX_PS3;
    private float _moveY_PS3;

    private float SlowTime;
    private bool SlowTrigger;
    private string ControllerMode;
    private string _ContorollX;
    private string _ContorollY;
    private bool ChackTrigger;

    /// <summary>
    /// Disabling stops Update, so the weapon no longer follows input; Unity still sends trigger
    /// events to disabled behaviours.
    /// </summary>
    public void deathM()
    {
        enabled = false;
    }

    void Update()
    {
        MoveInput();

        Vector3 moveV = transform.position;

        // MoveMin and MoveMax bound world coordinates: a player at x 0 with full right tilt and
        // AttackMove 20 targets x 18 before clamping. The y term subtracts moveY.
        moveV.x = Mathf.Clamp(Player.transform.position.x - 2f + moveX * AttackMove, MoveMin.x, MoveMax.x);
        moveV.y = Mathf.Clamp(Player.transform.position.y + 1f - moveY * AttackMove, MoveMin.y, MoveMax.y);

        // Each frame covers moveLerp × deltaTime of the remaining distance, about 3% at 60 fps
        // with the default 2.
        transform.position = Vector3.Lerp(transform.position, moveV, moveLerp * Time.deltaTime);
        // Unscaled time is unaffected by timeScale, so the slow-motion timer advances at the same
        // rate during the 0.1 slow.
        SlowTime += Time.unscaledDeltaTime;
        // After a hit, the game runs at 0.1 speed with the collider off for 0.08 real seconds,
        // then at normal speed, and the collider returns at 0.4 s; from then on timeScale is left
        // to other code.
        if (SlowTrigger)
        {
            Time.timeScale = 0.1f;
            GetComponent<SphereCollider>().enabled = false;
            if (SlowTime >= 0.08f)
            {
                SlowTrigger = false;
            }
        }
        else
        {
            if (SlowTime >= 0.4f)
            {
                GetComponent<SphereCollider>().enabled = true;
            }
            else
            {
                Time.timeScale = 1;
            }
        }

        // Each sound starts once when its axis reaches full tilt, and it stops and rearms its flag
        // when the axis returns to zero or crosses it.
        if (SE_flag_x)
        {
            if (moveX >= 1)
            {
                X.Play();
                SE_flag_x = false;
            }
        }
        else
        {
            if (moveX <= 0)
            {
                X.Stop();
                SE_flag_x = true;

            }
        }
        if (SE_flag__x)
        {
            if (moveX <= -1)
            {
                Down_X.Play();
                SE_flag__x = false;

            }
        }
        else
        {
            if (moveX >= 0)
            {
                Down_X.Stop();
                SE_flag__x = true;
            }
        }
        if (SE_flag_y)
        {
            if (moveY >= 1)
            {
                Y.Play();
                SE_flag_y = false;

            }
        }
        else
        {
            if (moveY <= 0)
            {
                Y.Stop();
                SE_flag_y = true;

            }
        }
        if (SE_flag__y)
        {
            if (moveY <= -1)
            {
                Down_Y.Play();
                SE_flag__y = false;

            }
        }
        else
        {
            if (moveY >= 0)
            {
                Down_Y.Stop();
                SE_flag__y = true;

            }
        }
    }
    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.CompareTag("Eneme"))
        {
            col.gameObject.SendMessage("Damege");
            Player.gameObject.SendMessage("OFF");
            HitEffect.SetActive(false);
            HitEffect.SetActive(true);
            DamegeEffect.transform.position = transform.position;
            Instantiate(DamegeEffect);

            // Knockback goes against the stick's horizontal direction; the integer Random.Range
            // excludes its upper bound, so x is -25 to -11 or 10 to 24.
            if (moveX >= 0f)
            {
                move = new Vector3(UnityEngine.Random.Range(-25, -10), UnityEngine.Random.Range(-10, 10), 0f);
            }
            else
            {
                move = new Vector3(UnityEngine.Random.Range(10, 25), UnityEngine.Random.Range(-10, 10), 0f);

            }

            // The vector is normalized, so the push has the same size whatever the random
            // direction.
            rb.AddForce(move.normalized * 900f, ForceMode.Force);
            SlowTrigger = true;
            SlowTime = 0;
        }
    }
    void Start()
    {
        HitEffect.SetActive(false);
        Player = GameObject.FindGameObjectWithTag("Player");
        rb = GetComponent<Rigidbody>();

        // Start needs at least four AudioSources on this object, taken by index in component
        // order.
        AudioSource[] audioSources = GetComponents<AudioSource>();
        X = audioSources[0];
        Down_X = audioSources[1];
        Y = audioSources[2];
        Down_Y = audioSources[3];
    }
    void MoveInput()
    {


        // The preference is read once; a missing key yields an empty string, which matches no
        // branch and leaves moveX and moveY at 0.
        if (ControllerMode == null)
        {
            ControllerMode = PlayerPrefs.GetString("Controller");
        }

        _moveX_XBOX = Input.GetAxis("Horizontal2");
        _moveY_XBOX = Input.GetAxis("Vertical2");

        _moveX_PS4 = Input.GetAxis("Horizontal2PS4");
        _moveY_PS4 = Input.GetAxis("Vertical2PS4");

        _moveX_PS3 = Input.GetAxis("Horizontal2PS3");
        _moveY_PS3 = Input.GetAxis("Vertical2PS3");

        // KeyBoard shares the XBOX axes; all six axes are read every frame, whichever mode is set.
        if (ControllerMode == "XBOX" || ControllerMode == "KeyBoard")
        {
            moveX = _moveX_XBOX;
            moveY = _moveY_XBOX;
        }
        if (ControllerMode == "PS4")
        {
            moveX = _moveX_PS4;
            moveY = _moveY_PS4;
        }
        if (ControllerMode == "PS3")
        {
            moveX = _moveX_PS3;
            moveY = _moveY_PS3;
        }
    }
}
