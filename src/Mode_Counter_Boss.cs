using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Mode_Counter_Boss : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {


        string Save_TimeAttack = PlayerPrefs.GetString("Mode_TimeAttack");

        
       
        // Needs a Button on this same object. Otherwise GetComponent returns null and this line
        // throws in time attack.
        if (Save_TimeAttack == "true")
        {
            this.GetComponent<Button>().enabled = false;
        }
    }


  
}
