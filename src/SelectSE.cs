using UnityEngine;

public class SelectSE : MonoBehaviour {

	private float _time;

	[SerializeField]
	private AudioSource[] selectSE;
	[SerializeField]
	private float debug = 1.0f;
	private bool flag=true;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {

		float inputy = Input.GetAxis ("Vertical");
		float inputx = Input.GetAxis ("Horizontal"); 
		// Exact comparison means only a fully pressed axis of magnitude debug counts as a move.
		if ((inputy == debug) || (inputy == -debug) || (inputx == debug) || (inputx == -debug)) 
		{
			if (flag) 
			{
				selectSE [0].Play ();
				_time = 0.0f;
				flag = false;
			} 
			else 
			{
				// While held, the sound is stopped and retriggered every 0.1 seconds of real time.
				_time = _time + Time.unscaledDeltaTime;
				if (_time >= 0.1f) {
					selectSE [0].Stop ();
					_time = 0.0f;
					flag = true;
				}
			}
		} 
		else 
		{
			flag = true;
		}
	}

}
