/*
 * On touching a Stage-tagged collider, spawns DeathEffect at this position and destroys this
 * object.
 */
using UnityEngine;

public class StageHitDestroy : MonoBehaviour
{
    [SerializeField]
    private GameObject DeathEffect;
    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.CompareTag("Stage"))
        {
            DeathEffect.transform.position = transform.position;
            Instantiate(DeathEffect);
            Destroy(gameObject);
        }
    }
}
