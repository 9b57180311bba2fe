/*
 * Saves the button's string as the Language preference and writes preferences immediately.
 */
using UnityEngine;

public class ButtonFunctionLanguage : MonoBehaviour {

	bool ButtonFlag;

	public void StringArgFunction(string s)
	{

		if(ButtonFlag==false){

			PlayerPrefs.SetString ("Language", s);
			PlayerPrefs.Save ();
		}
	}
}
