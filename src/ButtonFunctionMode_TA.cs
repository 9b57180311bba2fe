/*
 * Saves the button's string under Mode_TimeAttack, which SelectStage compares with "true".
 */
using UnityEngine;

public class ButtonFunctionMode_TA : MonoBehaviour {

	bool ButtonFlag;

	public void StringArgFunction(string s)
	{

		if(ButtonFlag==false){

			PlayerPrefs.SetString ("Mode_TimeAttack", s);
			PlayerPrefs.Save ();
		}
	}
}
