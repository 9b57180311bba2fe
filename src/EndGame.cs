using UnityEngine;

public class EndGame : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        // Quits as soon as the scene holding this loads.
        Application.Quit();
    }

    // Update is called once per frame
    void Update()
    {
    }
}
