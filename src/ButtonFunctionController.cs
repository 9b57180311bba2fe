/*
 * Saves the button's string as the Controller preference and writes preferences immediately.
 */
using UnityEngine;

public class ButtonFunctionController : MonoBehaviour {

	bool ButtonFlag;

	public void StringArgFunction(string s)
{

	if(ButtonFlag==false){

		PlayerPrefs.SetString ("Controller", s);
		PlayerPrefs.Save ();
    }
}

}
