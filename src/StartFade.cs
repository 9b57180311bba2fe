using UnityEngine;
using UnityEngine.SceneManagement;

public class StartFade : MonoBehaviour {
	string scene;
	[SerializeField]
	private float fadeSpeed = 0.01f;
	[SerializeField]
	private bool startFade = true;
	// Use this for initialization
	void Start () 
	{
		// With startFade, the cover starts opaque and clears; otherwise it starts clear.
		Color c = GetComponent<Renderer>().material.color;
		if (startFade) 
		{
			c.a = 1;
		} 
		else 
		{
			c.a = 0;
		}
		GetComponent<Renderer>().material.color = c;
	}
	
	// Update is called once per frame
	void Update () 
	{

		Color c = GetComponent<Renderer>().material.color;
		if (startFade) 
		{
			// Alpha moves by fadeSpeed each frame, so at 0.01 a full fade takes 100 frames.
			c.a -= fadeSpeed;
		} 
		else 
		{
			c.a += fadeSpeed;
		}
		GetComponent<Renderer>().material.color = c;
		// Once opaque, the target scene loads; the string "null", or no scene, blocks the load.
		if (c.a >= 1.0&&scene!="null"&&scene!=null) 
		{
			SceneManager.LoadScene (scene);
		}
	}
	/// <summary>
	/// Begins a fade to opaque, then loads scene s.
	/// </summary>
	public void deathM(string s)
	{
		startFade = false;
		Color c = GetComponent<Renderer>().material.color;
		c.a = 0;
		GetComponent<Renderer>().material.color = c;
		scene=s;
	}
}
