/*
 * Finds twelve buttons under the root Canvas by absolute path when the scene starts, and gives the
 * first one keyboard and controller focus. Each frame, a press of any of the three mouse buttons
 * moves the selection back to the first button, so keyboard and controller navigation has a
 * starting point again after a click.
 */
using UnityEngine;
using UnityEngine.UI;
public class Gallery : MonoBehaviour {

	Button B1;
	Button B2;
	Button B3;
	Button B4;
	Button B5;
	Button B6;
	Button B7;
	Button B8;
	Button B9;
	Button B10;
	Button B11;
	Button B12;

	void Start()
	{
		// Each path needs a root object named Canvas with children Button1 to Button12; if one is
		// missing, GetComponent is called on null and Start throws before any button is selected.
		B1 = GameObject.Find ("/Canvas/Button1").GetComponent<Button> ();
		B2 = GameObject.Find ("/Canvas/Button2").GetComponent<Button> ();
		B3 = GameObject.Find ("/Canvas/Button3").GetComponent<Button> ();
		B4 = GameObject.Find ("/Canvas/Button4").GetComponent<Button> ();
		B5 = GameObject.Find ("/Canvas/Button5").GetComponent<Button> ();
		B6 = GameObject.Find ("/Canvas/Button6").GetComponent<Button> ();
		B7 = GameObject.Find ("/Canvas/Button7").GetComponent<Button> ();
		B8 = GameObject.Find ("/Canvas/Button8").GetComponent<Button> ();
		B9 = GameObject.Find ("/Canvas/Button9").GetComponent<Button> ();
		B10 = GameObject.Find ("/Canvas/Button10").GetComponent<Button> ();
		B11 = GameObject.Find ("/Canvas/Button11").GetComponent<Button> ();
		B12 = GameObject.Find ("/Canvas/Button12").GetComponent<Button> ();

		B1.Select ();
	}

	void Update()
	{
		if (Input.GetMouseButtonDown (0) || Input.GetMouseButtonDown (1) || Input.GetMouseButtonDown (2)) 
		{
			B1.Select ();
		}
	}
}
