/*
 * Looks up fifty buttons under the root Canvas when the scene starts and chooses the initial focus
 * from the Mode_TimeAttack preference. Button11 gets focus when the preference is exactly "true",
 * and Button1 gets it otherwise. After that, any mouse button press returns focus to Button1 in
 * either mode.
 */
using UnityEngine;
using UnityEngine.UI;
public class SelectStage : MonoBehaviour {

	/// <summary>
	/// There is one field for each Canvas child from Button1 to Button50, and each field's number
	/// matches the suffix in the child's name.
	/// </summary>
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
	Button B13;
	Button B14;
	Button B15;
	Button B16;
	Button B17;
	Button B18;
	Button B19;
	Button B20;

	Button B21;
	Button B22;
	Button B23;
	Button B24;
	Button B25;
	Button B26;
	Button B27;
	Button B28;
	Button B29;
	Button B30;

	Button B31;
	Button B32;
	Button B33;
	Button B34;
	Button B35;
	Button B36;
	Button B37;
	Button B38;
	Button B39;
	Button B40;

	Button B41;
	Button B42;
	Button B43;
	Button B44;
	Button B45;
	Button B46;
	Button B47;
	Button B48;
	Button B49;
	Button B50;

	void Start()
	{
		// Each absolute path must resolve to a child of a root object named Canvas. If any child
		// is missing, GetComponent is called on null and Start stops with an exception, so no
		// button receives focus.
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
		B13 = GameObject.Find ("/Canvas/Button13").GetComponent<Button> ();
		B14 = GameObject.Find ("/Canvas/Button14").GetComponent<Button> ();
		B15 = GameObject.Find ("/Canvas/Button15").GetComponent<Button> ();
		B16 = GameObject.Find ("/Canvas/Button16").GetComponent<Button> ();
		B17 = GameObject.Find ("/Canvas/Button17").GetComponent<Button> ();
		B18 = GameObject.Find ("/Canvas/Button18").GetComponent<Button> ();
		B19 = GameObject.Find ("/Canvas/Button19").GetComponent<Button> ();
		B20 = GameObject.Find ("/Canvas/Button20").GetComponent<Button> ();
		B21 = GameObject.Find ("/Canvas/Button21").GetComponent<Button> ();
		B22 = GameObject.Find ("/Canvas/Button22").GetComponent<Button> ();
		B23 = GameObject.Find ("/Canvas/Button23").GetComponent<Button> ();
		B24 = GameObject.Find ("/Canvas/Button24").GetComponent<Button> ();
		B25 = GameObject.Find ("/Canvas/Button25").GetComponent<Button> ();
		B26 = GameObject.Find ("/Canvas/Button26").GetComponent<Button> ();
		B27 = GameObject.Find ("/Canvas/Button27").GetComponent<Button> ();
		B28 = GameObject.Find ("/Canvas/Button28").GetComponent<Button> ();
		B29 = GameObject.Find ("/Canvas/Button29").GetComponent<Button> ();
		B30 = GameObject.Find ("/Canvas/Button30").GetComponent<Button> ();

		// Buttons 31 to 50 follow the same path pattern, so renaming or renumbering children in
		// the scene requires matching edits to these strings.
		B31 = GameObject.Find ("/Canvas/Button31").GetComponent<Button> ();
		B32 = GameObject.Find ("/Canvas/Button32").GetComponent<Button> ();
		B33 = GameObject.Find ("/Canvas/Button33").GetComponent<Button> ();
		B34 = GameObject.Find ("/Canvas/Button34").GetComponent<Button> ();
		B35 = GameObject.Find ("/Canvas/Button35").GetComponent<Button> ();
		B36 = GameObject.Find ("/Canvas/Button36").GetComponent<Button> ();
		B37 = GameObject.Find ("/Canvas/Button37").GetComponent<Button> ();
		B38 = GameObject.Find ("/Canvas/Button38").GetComponent<Button> ();
		B39 = GameObject.Find ("/Canvas/Button39").GetComponent<Button> ();
		B40 = GameObject.Find ("/Canvas/Button40").GetComponent<Button> ();

		B41 = GameObject.Find ("/Canvas/Button41").GetComponent<Button> ();
		B42 = GameObject.Find ("/Canvas/Button42").GetComponent<Button> ();
		B43 = GameObject.Find ("/Canvas/Button43").GetComponent<Button> ();
		B44 = GameObject.Find ("/Canvas/Button44").GetComponent<Button> ();
		B45 = GameObject.Find ("/Canvas/Button45").GetComponent<Button> ();
		B46 = GameObject.Find ("/Canvas/Button46").GetComponent<Button> ();
		B47 = GameObject.Find ("/Canvas/Button47").GetComponent<Button> ();
		B48 = GameObject.Find ("/Canvas/Button48").GetComponent<Button> ();
		B49 = GameObject.Find ("/Canvas/Button49").GetComponent<Button> ();
		B50 = GameObject.Find ("/Canvas/Button50").GetComponent<Button> ();

		// GetString returns an empty string when the key was never saved, so in that case the
		// Button1 branch is taken. ButtonFunctionMode_TA writes this value.
		string Label = PlayerPrefs.GetString("Mode_TimeAttack");
		// The comparison is exact and case-sensitive. For example, a saved value of "true" gives
		// Button11 focus, while "True", "false" or a missing key gives Button1 focus.
		if(Label != "true")
		{
			
			B1.Select ();
		}else{
			// In time-attack mode focus starts on the eleventh button instead of the first.
			B11.Select();
		}
	}

	void Update()
	{
		// Clicks move focus to Button1 even in time-attack mode, so after a click in that mode
		// focus lands on Button1 rather than Button11.
		if (Input.GetMouseButtonDown (0) || Input.GetMouseButtonDown (1) || Input.GetMouseButtonDown (2)) 
		{
			B1.Select ();
		}
	}
}
