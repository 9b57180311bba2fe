/*
 * When the player touches this trigger, it sends deathM to the assigned player, fairy, scene and
 * UI objects in that order. Each object runs its own handler for it.
 */
using UnityEngine;

public class FastDeath : MonoBehaviour
{

    [SerializeField]
    GameObject player;
    [SerializeField]
    GameObject fairy;
    [SerializeField]
    GameObject scene;
    [SerializeField]
    GameObject UI;

    // Start is called before the first frame update
    void Start()
    {

    }


    private void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.CompareTag("Player"))
        {

            player.SendMessage("deathM");
            fairy.SendMessage("deathM");
            scene.SendMessage("deathM");
            UI.SendMessage("deathM");

        }
    }
}
