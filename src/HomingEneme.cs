/*
 * A projectile that turns toward its target at up to _rotSpeed degrees per second while flying
 * forward at _speed, and is destroyed after destroyTime seconds. The target is the object named
 * Player unless Set or Target changes it.
 */
using UnityEngine;

public class HomingEneme : MonoBehaviour
{
    [SerializeField] public float _speed = 6f;
    [SerializeField] public float _rotSpeed = 180f;
    [SerializeField] public float destroyTime = 10f;
    GameObject _target;
    float _time;
    public bool OneCheakShot;

    public GameObject Target
    {
        get { return _target; }
        set { _target = value; }
    }

    // Use this for initialization
    void Start()
    {
        _target = GameObject.Find("Player");
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        _time += Time.deltaTime;

        var relativePos = _target.transform.position - transform.position;
        var forward = transform.TransformDirection(Vector3.forward);
        var angle = Vector3.Angle(forward, relativePos);
        var step = _rotSpeed * Time.deltaTime;
        var newRot = Quaternion.LookRotation(relativePos);

        // The turn is capped at step degrees: at 180 per second and a 0.02 s step that is 3.6, so
        // a 36-degree error gives t = 0.1.
        if (angle <= step)
        {
            transform.rotation = newRot;
        }
        else
        {
            var t = step / angle;
            transform.rotation = Quaternion.Slerp(transform.rotation, newRot, t);
        }

        transform.position += transform.TransformDirection(Vector3.forward) * _speed * Time.deltaTime;
        Destroy(gameObject, destroyTime);


        // OneCheakShot aims hard for the first 0.15 s and then stops turning; each new speed
        // applies from the next step.
        if (OneCheakShot)
        {
            if (_time >= 0.15f)
            {
                _rotSpeed = 0f;
            }
            else
            {
                _rotSpeed = 1000f;
            }
        }

    }
    public void Set(GameObject Target)
    {
        _target = Target;
    }
}
