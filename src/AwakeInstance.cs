/*
 * On each disable, spawns a copy of DamegeEffect at this object's position.
 */
using UnityEngine;

public class AwakeInstance : MonoBehaviour
{
    [SerializeField]
    public GameObject DamegeEffect;
    void OnDisable()
    {

        DamegeEffect.transform.position = transform.position;
        Instantiate(DamegeEffect);
    }
}
