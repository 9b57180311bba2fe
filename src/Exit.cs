using UnityEngine;
using UnityEngine.SceneManagement;

public class Exit : MonoBehaviour {
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Start or Escape always returns to the Title scene.
		if(Input.GetKeyDown(KeyCode.Joystick1Button7)||Input.GetKeyDown(KeyCode.Escape))
		{
			SceneManager.LoadScene("Title");
		}
	}
}
