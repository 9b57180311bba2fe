/*
 * Moves the object back and forth along world x between 0 and moveRange, or 0 and -moveRange when
 * LeftStart is set. The placed x position is overwritten. Each instance gets its own random speed,
 * so floors sharing settings drift out of step.
 */
using UnityEngine;

public class RoopFloorX : MonoBehaviour
{

    [SerializeField]
    public float Speed = 5f;
    [SerializeField]
    public float moveRange = 5f;
    [SerializeField]
    private bool LeftStart;

    private float RandomSpeed;

    // Start is called before the first frame update
    void Start()
    {

        // Speed 5 gives an offset from -2.5 to 2.5, so the real speed falls between 2.5 and 7.5.
        RandomSpeed = Random.Range(-Speed / 2, Speed / 2);

    }

    // Update is called once per frame
    void FixedUpdate()
    {
        if (Time.timeScale != 0)
        {
            if (!LeftStart)
            {
                // PingPong climbs 0 to moveRange and back. At speed 5 and range 5 it gives 5 at
                // t=1 and 2.5 at t=1.5.
                transform.position = new Vector3(Mathf.PingPong(Time.time * (Speed+RandomSpeed), moveRange), transform.position.y, transform.position.z);
            }
            else
            {
                transform.position = new Vector3(-Mathf.PingPong(Time.time * (Speed+RandomSpeed), moveRange), transform.position.y, transform.position.z);
            }
        }
    }
}
