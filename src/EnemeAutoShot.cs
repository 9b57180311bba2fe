/*
 * Spawns a copy of EnemeShot here every WaitTime seconds. Update starts a coroutine each frame,
 * and the Shot flag makes each one end at once until the wait runs out.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemeAutoShot : MonoBehaviour
{
    [SerializeField]
    public GameObject EnemeShot;
    bool Shot;
    [SerializeField]
    public float WaitTime=0.5f;

    void Update()
    {
        StartCoroutine(Coroutine());
    }

    IEnumerator Coroutine()
    {
        if (Shot)
        {
            yield break;
        }
        Shot = true;
        EnemeShot.transform.position = transform.position;
        Instantiate(EnemeShot);
        yield return new WaitForSeconds(WaitTime);
        Shot = false;
    }
}
