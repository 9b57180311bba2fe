/*
 * After deathM is called, waits three seconds of scaled time and then reloads the active scene.
 * When a UI object exists and timeScale is 1, a pause key additively loads PoseScene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameScene : MonoBehaviour {
	
	float waitTime;
	int death=0;
	GameObject UI;

	void Start()
	{
	 if(UI == null)
		    UI = GameObject.Find("UI");
	}

	public void deathM(){
		death=1;
	}

	void Update()
	{

	if(death==1){
		waitTime+=Time.deltaTime;
		if(waitTime>=3){
			SceneManager.LoadScene(SceneManager.GetActiveScene().name);
			death=0;
		}
	}
	if(UI != null)
	{
			if(Input.GetKeyDown(KeyCode.Joystick1Button7) || Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Joystick1Button9))
				{
					if(Time.timeScale==1)
					{
						SceneManager.LoadScene("PoseScene",LoadSceneMode.Additive);
					}
			}
		}
	}
}
