/*
 * Turns its object toward the main camera each frame, replacing each axis whose Billboard flag is
 * off with the object's own coordinate. A DestroyTime other than -1 schedules the object's
 * destruction.
 */
using UnityEngine;

public class EffectHundle : MonoBehaviour
{
    private Camera TargetCamera;

    public bool BillboardX = false;
    public bool BillboardY = false;
    /// <summary>
    /// A value of -1 turns timed destruction off; any other value is a delay in seconds.
    /// </summary>
    public float DestroyTime = -1f;


    void Start()
    {
        TargetCamera = Camera.main;
    }

    void Update()
    {
        Vector3 forward = TargetCamera.transform.position;
        if (!BillboardX)
        {
            forward.x = transform.position.x;
        }
        if (!BillboardY)
        {
            forward.y = transform.position.y;
        }
        transform.LookAt(forward);

    }

    void FixedUpdate()
    {
        if (DestroyTime != -1f)
        {
            //DestroyTime秒後にゲームオブジェクトを破壊する
            Destroy(gameObject, DestroyTime);
        }
    }
}
