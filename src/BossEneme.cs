/*
 * An enemy whose HP falls by one for each Damege call, revealing up to three extra objects as HP
 * passes set thresholds. At zero or below it turns OnObject on and OffObject off, spawns
 * DeathEffect and destroys itself. While DamegeFlag is set, touching the player sends DamegeC to
 * it and, unless HardMode, kills the boss at once. A Weapon-tagged trigger shrinks the HPGauge
 * through Hit.
 */
using UnityEngine;

public class BossEneme : MonoBehaviour
{

    GameObject player;
    GameObject UI;
    [SerializeField]
    private GameObject OnObject;
    [SerializeField]
    private GameObject OffObject;
    [SerializeField]
    private GameObject DeathEffect;
    [SerializeField]
    private GameObject DeathPos;
    [SerializeField]
    public float HP = 5f;
    [SerializeField]
    private bool DamegeFlag = true;
    [SerializeField]
    private bool HardMode = true;
    [SerializeField]
    public GameObject HPGauge;
    public Vector3 gauge;
    [SerializeField]
    private GameObject HPTriggerObj1;
    [SerializeField]
    private GameObject HPTriggerObj2;
    [SerializeField]
    private GameObject HPTriggerObj3;
    [SerializeField]
    private int HPTrigger1 = 30;
    [SerializeField]
    private int HPTrigger2 = 20;
    [SerializeField]
	private int HPTrigger3 = 10;

    // Use this for initialization
    void Start()
    {
        // The gauge's starting scale is captured before the null checks below, so Hit works even
        // when Start returns early.
        gauge = HPGauge.transform.localScale;

        // If OnObject or OffObject is unassigned, Start stops here, leaving the threshold objects
        // and the tag lookups undone.
        if(OnObject == null)
        {
            return;
        }

        if(OffObject == null)
        {
            return;
        }


        OnObject.SetActive(false);
        OffObject.SetActive(true);
        player = GameObject.FindGameObjectWithTag("Player");
        UI = GameObject.FindGameObjectWithTag("UI");
        HPTriggerObj1.SetActive(false);
        HPTriggerObj2.SetActive(false);
        HPTriggerObj3.SetActive(false);
    }
    void Update()
    {
        // Thresholds are cumulative and checked every frame: at HP 15 with thresholds 30, 20 and
        // 10, objects 1 and 2 are active and object 3 is not.
        if (HP <= HPTrigger1)
        {
            if (HPTriggerObj1 != null)
            {
                HPTriggerObj1.SetActive(true);
            }
        }
        if (HP <= HPTrigger2)
        {
            if (HPTriggerObj2 != null)
            {
                HPTriggerObj2.SetActive(true);
            }
        }
        if (HP <= HPTrigger3)
        {
            if (HPTriggerObj3 != null)
            {
                HPTriggerObj3.SetActive(true);
            }
        }

        if (HP <= 0)
        {

            if (OnObject != null)
            { OnObject.SetActive(true); }

            if (OffObject != null)
            { OffObject.SetActive(false); }

            // DeathPos, when set, moves the effect's spawn point away from the boss's own
            // position.
            if (DeathPos != null)
            {
                DeathEffect.transform.position = DeathPos.transform.position;
            }
            else
            {
                DeathEffect.transform.position = transform.position;
            }
            Instantiate(DeathEffect);
            Destroy(gameObject);
        }
    }

    public void Damege()
    {
        HP--;
    }

    void OnTriggerEnter(Collider col)
    {
        if (DamegeFlag)
        {
            if (col.gameObject.CompareTag("Player"))
            {
                col.gameObject.SendMessage("DamegeC");
                // HardMode keeps the boss alive after a contact hit; otherwise it dies without the
                // OnObject and OffObject swap.
                if (!HardMode)
                {
                    if (DeathPos != null)
                    {
                        DeathEffect.transform.position = DeathPos.transform.position;
                    }
                    else
                    {
                        DeathEffect.transform.position = transform.position;
                    }
                    Instantiate(DeathEffect);
                    Destroy(gameObject);
                }
            }
        }
        if (col.gameObject.CompareTag("Weapon"))
        {
            SendMessage("Hit");
        }
    }
    void Hit()
    {
        // Removes 1/HP of the current width, so if HP drops by one between hits the steps are
        // equal: width 1 at HP 5 becomes 0.8, then 0.8 at HP 4 becomes 0.6.
        gauge.x = gauge.x - (gauge.x / HP);
        HPGauge.transform.localScale = gauge;

    }
}
