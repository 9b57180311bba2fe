/*
 * Schedules removal of an effect object with DestroyTime as the delay, unless that is zero, and
 * can pin the object to the z = 0 plane with no rotation.
 */
using UnityEngine;

public class EffectDestroy : MonoBehaviour
{
    [SerializeField] private float DestroyTime;
    [SerializeField] private bool positionLock;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (DestroyTime != 0)
        {
            Destroy(gameObject, DestroyTime);
        }
        if (positionLock)
        {
            transform.position = new Vector3(transform.position.x, transform.position.y, 0);
            transform.rotation = Quaternion.Euler(0, 0, 0);
        }
    }
}
