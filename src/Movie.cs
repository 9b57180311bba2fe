/*
 * Plays the movie and keeps the SceneManeger object disabled until EndTime seconds of scaled time
 * have passed. When SkipTrigger is set, joystick button 7 or Escape enables it early.
 */
using UnityEngine;

public class Movie : MonoBehaviour
{
	public MovieTexture movie;

	[SerializeField]
	public float EndTime;
	float Etime;
	[SerializeField]
	private GameObject SceneManeger;
	[SerializeField]
	private bool SkipTrigger = true;
	void Start()
	{
		movie.Play();
		if(SceneManeger == null)
		{
			SceneManeger = GameObject.Find("SceneManeger");
		}
		SceneManeger.SetActive(false);
		Etime = 0;
	}

	void Update()
	{
		Etime += Time.deltaTime;
		if(EndTime <= Etime )
		{
			SceneManeger.SetActive(true);
		}

		if(SkipTrigger)
		{
			if(Input.GetKeyDown(KeyCode.Joystick1Button7) || Input.GetKeyDown(KeyCode.Escape))
		{
		
			SceneManeger.SetActive(true);
		}

		}
		

	}
}
