/*
 * Sends the active scene's name to fadeCube's deathM handler and ignores the button's string.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class ButtonFunctionReStart : MonoBehaviour {

	[SerializeField]
	private GameObject fadeCube;
	
	public void StringArgFunction(string s)
	{
		fadeCube.SendMessage("deathM",SceneManager.GetActiveScene().name);
	}
}
