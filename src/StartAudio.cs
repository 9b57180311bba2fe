using UnityEngine;

public class StartAudio : MonoBehaviour {

	private AudioSource AU;
	private bool flag;
	public float MusicVolume = 1.0f;

	// Use this for initialization
	void Start () {
		AU = GetComponent<AudioSource>();

		AU.volume = 0.0f;
	}
	
	// Update is called once per frame
	void Update () {

		// Fades in until the start button is pressed, then fades out; it never fades back in.
		if(!flag)
		{
			if(AU.volume <= MusicVolume)
			{
				AU.volume += 0.003F;
			}
		}

		if(flag)
		{
			if(AU.volume >= 0)
			{
				AU.volume -= 0.003F;
			}
		}
		if(Input.GetKeyDown(KeyCode.Joystick1Button7))
		{
			flag = true;
		}
	
	}
}
