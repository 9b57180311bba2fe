/*
 * Fades the AudioSource in toward MusicVolume in fixed steps. After fadetime seconds of physics
 * time it fades the volume out and activates LoopBGM, then sends it LoopStart. A fadetime of -1
 * turns the timer off.
 */
using UnityEngine;

public class GameAudio : MonoBehaviour {

	private AudioSource AU;
	private bool flag;
	public float MusicVolume = 0.15f;
	[SerializeField]
	private float fadetime = -1.0f;
	private float ftime;
	public GameObject LoopBGM;

	// Use this for initialization
	void Start () {
		AU = GetComponent<AudioSource>();

		AU.volume = 0.0f;
		ftime = 0.0f;
		flag = false;

		if(LoopBGM != null)
		{
			LoopBGM.SetActive(false);
		}


	}

	void FixedUpdate ()
	{
		if(fadetime != -1.0f)
		{
			ftime += Time.fixedDeltaTime;
			if(fadetime <= ftime)
			{
				flag = true;
			}
		}

		if(!flag)
		{
			if(AU.volume <= MusicVolume)
			{
				// At 0.003 per step and Unity's default fixed step of 0.02 s, reaching 0.15 takes
				// 50 steps, about one second.
				AU.volume += 0.003F;
			}
		}

		if(flag)
		{
			if(AU.volume >= 0)
			{
				AU.volume -= 0.003F;
			}

			if(LoopBGM != null)
			{
				LoopBGM.SetActive(true);
				LoopBGM.SendMessage("LoopStart");
			}
		}
	}

	public void LoopStart()
	{
		AU.volume = MusicVolume;
		fadetime = -1;
		flag = false;
	}
}
