/*
 * Hides the tutorial panel at Start and plays the SE clip once each time the player enters. The
 * panel shows while the player stays inside the trigger and hides again on exit.
 */
using UnityEngine;

public class TutorialSwitch : MonoBehaviour
{
	[SerializeField]
    private GameObject tutorialUI;
    [SerializeField]
    private AudioSource SE;

    private void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.CompareTag("Player"))
        {
            SE.PlayOneShot(SE.clip);
        }
           
    }
    private void OnTriggerStay(Collider col)
    {
        if(col.gameObject.CompareTag("Player"))
        {
            // Set every physics step while inside, so the panel returns even if something else
            // hides it.
            tutorialUI.SetActive(true);
        }
    }
    private void OnTriggerExit(Collider col)
    {
        if (col.gameObject.CompareTag("Player"))
        {
            tutorialUI.SetActive(false);
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        tutorialUI.SetActive(false);
    }

    
}
