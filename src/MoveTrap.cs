/*
 * Changes the global Physics.gravity, which acts on every rigidbody in the scene, while a Player
 * or PlayerSub collider is inside the trigger. On exit the trap disarms and holds gravity at -200
 * for half a second. It then restores -500 and re-arms. Gravity is set in world x and y, with z
 * fixed at 0.
 */
using UnityEngine;

public class MoveTrap : MonoBehaviour
{
    [SerializeField]
    private GameObject player;

    [SerializeField]
    private float gravityX;

    [SerializeField]
    private float gravityY = -300;

    /// <summary>
    /// Cleared on exit so that enter and stay events are ignored during the half-second cool-down.
    /// </summary>
    private bool ReActiveFlag = true;

    private float ReActiveTime;
    private void OnTriggerEnter(Collider col)
    {
        if (ReActiveFlag && col.gameObject.tag == ("Player"))
        {
            Physics.gravity = new Vector3(gravityX, gravityY, 0);
          
        }
        //　プレイヤーの子タグ
        if (ReActiveFlag && col.gameObject.tag == ("PlayerSub"))
        {
            Physics.gravity = new Vector3(gravityX, gravityY, 0);

        }
    }

    /// <summary>
    /// Reapplied every physics step while armed, so another trap or script setting gravity
    /// meanwhile is overridden.
    /// </summary>
    void OnTriggerStay(Collider col)
    {
        if (ReActiveFlag && col.gameObject.tag == ("Player"))
        {
            Physics.gravity = new Vector3(gravityX, gravityY, 0);

        }
        //　プレイヤーの子タグ
        if (ReActiveFlag && col.gameObject.tag == ("PlayerSub"))
        {
            Physics.gravity = new Vector3(gravityX, gravityY, 0);

        }


    }



    void OnTriggerExit(Collider col)
    {
        if (col.gameObject.tag == ("Player"))
        {
            // The value set here lasts only until the next FixedUpdate, which switches to -200
            // while disarmed.
            Physics.gravity = new Vector3(0, -500, 0);  

            ReActiveFlag = false;


        }
        //　プレイヤーの子タグ
        if (col.gameObject.tag == ("PlayerSub"))
        {
            Physics.gravity = new Vector3(0, -500, 0);

            ReActiveFlag = false;


        }

    }
    void FixedUpdate()
    {
        if (!ReActiveFlag)
        {
            // With a fixedDeltaTime of 0.02, it takes 25 steps to reach 0.5 seconds.
            ReActiveTime += Time.fixedDeltaTime;
            Physics.gravity = new Vector3(0, -200, 0);



        }

        // While armed, ReActiveTime stays 0, so this only fires at the end of a cool-down. In that
        // step -200 is set first, then overwritten by -500.
        if (ReActiveTime >= 0.5f)
        {
            Physics.gravity = new Vector3(0, -500, 0);

            ReActiveFlag = true;
            ReActiveTime = 0;
        }
    }

}
