/*
 * Spawns copies of the Object prefab while the player is inside this trigger, or from the start
 * when PlayerChack is off. FixedUpdate starts Coroutine every physics step while triggered and
 * time is not paused. The Shot flag makes the extra coroutines quit at once, so one copy appears
 * per WaitTime plus a random 0 to RandomTime seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AutoInstance : MonoBehaviour
{
    [SerializeField]
    public float WaitTime = 0.5f;

    [SerializeField]
    GameObject Object;
    private bool Shot;

    [SerializeField]
    private bool positionLock;

    [SerializeField]
    public float RandomTime = 2f;

    private bool PlayerTrigger;

    private string mode;


    [SerializeField]
    private bool PlayerChack = true;
    // Start is called before the first frame update
    void Start()
    {

        mode = PlayerPrefs.GetString("Mode", mode);
        if(mode=="HardMode" || mode=="OneLife")
        {
            // In HardMode or OneLife, any WaitTime of 3.5 or less becomes 1.5, so the default 0.5
            // is slowed and 2.0 is sped up, while 4.0 stays.
            if(WaitTime<=3.5f)
            {
                WaitTime = 1.5f;
            }
        }
        
    }

    void FixedUpdate()
    {
        if(PlayerTrigger&&Time.timeScale!=0)
        {
            StartCoroutine(Coroutine());
        }
        // Set after the check above, so with PlayerChack off the first spawn comes on the second
        // physics step.
        if(!PlayerChack)
        {
            PlayerTrigger = true;
        }
        
    }



    IEnumerator Coroutine()
    {
        // Any coroutine started while a cycle is still waiting ends here.
        if(Shot)
        {
            yield break;
        }
        Shot = true;

        if(!positionLock)
        {
            // The prefab itself is moved first, so the copy made by Instantiate appears at this
            // spawner.
            Object.transform.position = gameObject.transform.position;
        }
        else
        {
            // The prefab keeps its own x and y, with only z zeroed.
            Object.transform.position = new Vector3(Object.transform.position.x, Object.transform.position.y, 0);
        }

        Instantiate(Object);
        
        float randamTime = Random.Range(0, RandomTime);
       

        yield return new WaitForSeconds(WaitTime + randamTime);
        Shot = false;
    }
    void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("Player") && PlayerChack)
        {

            PlayerTrigger = true;



        }
    }
    void OnTriggerExit(Collider col) 
    {
        if (col.CompareTag("Player") && PlayerChack)
        {

            PlayerTrigger = false; 

          

        }
       
    }
}
