/*
 * An enemy that loses one HP per Damege call and, once HP reaches zero, turns OnObject on and
 * OffObject off, spawns DeathEffect and destroys itself. While DamegeFlag is set, touching the
 * player sends DamegeC to it and, unless HardMode, kills the enemy on the spot. DeathFlag records
 * that one of these deaths has spawned the effect, so OnDestroy spawns it only for other removals.
 */
using UnityEngine;

public class Eneme : MonoBehaviour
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
    private bool DeathFlag;

    // Use this for initialization
    void Start()
    {

        // Each object is checked on its own, so either may be left unassigned.
        if (OnObject != null)
        { OnObject.SetActive(false); }

        if (OffObject != null)
        { OffObject.SetActive(true); }
        player = GameObject.FindGameObjectWithTag("Player");
        UI = GameObject.FindGameObjectWithTag("UI");
    }
    void FixedUpdate()
    {
        // Destroy is deferred to the end of the frame and several fixed steps can run in one
        // frame, so DeathFlag keeps this branch from spawning a second effect.
        if (HP <= 0 && !DeathFlag)
        {

            if (OnObject != null)
            { OnObject.SetActive(true); }

            if (OffObject!=null)
        { OffObject.SetActive(false); }

            if (DeathPos != null)
            {
                DeathEffect.transform.position = DeathPos.transform.position;
            }
            else
            {
                DeathEffect.transform.position = transform.position;
            }
            Instantiate(DeathEffect);
            DeathFlag = true;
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
                    // The flag is set before Destroy so that OnDestroy sees it and returns early.
                    DeathFlag = true;
                    Destroy(gameObject);
                }
            }
        }
    }

    /// <summary>
    /// Removal by anything else also spawns the effect; the deaths above have spawned it already,
    /// and a scene that is going spawns none.
    /// </summary>
    void OnDestroy()
    {
        if (DeathFlag || !gameObject.scene.isLoaded)
        {
            return;
        }
        // Uses the same spawn-point rule as the deaths above: DeathPos if set, otherwise this
        // object's position.
        if (DeathPos != null)
        {
            DeathEffect.transform.position = DeathPos.transform.position;
        }
        else
        {
            DeathEffect.transform.position = transform.position;
        }
        Instantiate(DeathEffect);

    }

}
