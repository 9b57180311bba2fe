using UnityEngine;

public class SwitchTrap : MonoBehaviour
{
    [SerializeField]
    public GameObject Trap;
    // Start is called before the first frame update
    void Start()
    {
        // Hidden until the first Player contact. Nothing in this script hides it again.
        Trap.SetActive(false);
    }
    private void Update()
    {
    
     }
    private void OnTriggerEnter(Collider col)
    {
       if(col.CompareTag("Player"))
        {
            Trap.SetActive(true);
        }


    }
}
