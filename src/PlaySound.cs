using UnityEngine;

public class PlaySound : MonoBehaviour {

	[SerializeField]
	private AudioSource[] sources;
	// Use this for initialization
	void Start()
	{
	}
	// Update is called once per frame
	void Update () 
	{
		// Only the first source in the array is played; it must hold at least one entry.
		if(Input.GetKeyDown(KeyCode.Joystick1Button1) || Input.GetKeyDown(KeyCode.Joystick1Button0) || Input.GetKeyDown(KeyCode.Space))
		{
			sources[0].Play();
		}
	}
}
