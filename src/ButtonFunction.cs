/*
 * Forwards the button's string to fadeCube's deathM handler once, then ignores later presses.
 */
using UnityEngine;

public class ButtonFunction : MonoBehaviour {
	[SerializeField]
	private GameObject fadeCube;

	bool ButtonFlag;

	public void StringArgFunction(string s)
{
	if(ButtonFlag==false){
	  fadeCube.SendMessage("deathM",s);
	  
      ButtonFlag = true;
    }}
}
