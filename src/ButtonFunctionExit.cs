/*
 * Quits the application when invoked, ignoring the string argument.
 */
using UnityEngine;
public class ButtonFunctionExit : MonoBehaviour {

	public void StringArgFunction(string s)
	{
		Application.Quit();
	}
}
