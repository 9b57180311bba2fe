using UnityEngine;

public class WEB_page : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        // Opens the page, then quits the application.
        Application.OpenURL("http://studio-home.example/game");
        Application.Quit();
    }

    // Update is called once per frame
    void Update()
    {
    }
}
