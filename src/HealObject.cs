/*
 * A pickup. On player contact, it sends the message named by HealName to the player and the UI,
 * spawns GetEffect here and destroys itself. It lets one pickup script serve the different heal
 * types.
 */
using UnityEngine;

public class HealObject : MonoBehaviour
{
    GameObject player;
    GameObject UI;

    [SerializeField]
    GameObject GetEffect;
    [TooltipAttribute("体力 = LifeHeal \nワープ = WarpHeal \n酸素 = O2Heal")]
    [SerializeField]
    private string HealName;
    // Start is called before the first frame update
    void Start()
    {
        // These are looked up once by tag, so objects tagged Player and UI must already exist when
        // the scene starts.
        player = GameObject.FindGameObjectWithTag("Player");
        UI = GameObject.FindGameObjectWithTag("UI");
    }
    private void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.CompareTag("Player"))
        {

            player.SendMessage(HealName);
            UI.SendMessage(HealName);

            // The effect prefab is moved before cloning so the copy appears where the pickup was.
            GetEffect.transform.position = this.transform.position;
            Instantiate(GetEffect);
            
            Destroy(gameObject);
        }

    }
}
