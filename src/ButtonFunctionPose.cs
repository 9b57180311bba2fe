/*
 * Holds timeScale at zero every frame while alive, restores it on destroy, and unloads scene s.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class ButtonFunctionPose : MonoBehaviour {

	public void StringArgFunction(string s)
	{
		SceneManager.UnloadScene(s);
	}

	public void Update()
	{
		Time.timeScale = 0.0f;
	}

	public void OnDestroy()
	{
		Time.timeScale = 1.0f;
	}
}
