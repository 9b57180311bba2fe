/*
 * Pauses the game by setting timeScale to zero while this scene is loaded, and unloads itself when
 * a pause key is pressed. OnDestroy then restores timeScale to 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class PoseScene : MonoBehaviour {

	string sceneName;

	void Start()
	{
		Time.timeScale = 0.0f;
	}

	void OnDestroy()
	{
		Time.timeScale = 1.0f;
	}

	void Update()
	{
		if(Input.GetKeyDown(KeyCode.Joystick1Button7)||Input.GetKeyDown(KeyCode.Escape)||Input.GetKeyDown(KeyCode.Joystick1Button9))
		{
			SceneManager.UnloadScene("PoseScene");
		}

			if(Time.timeScale!=1.0f)
			{
				Time.timeScale = 0.0f;
			}
	}
}
