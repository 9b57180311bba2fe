/*
 * Holds one shared Canvas and ten image objects. Each numbered G method shows the matching image
 * and then hides the Canvas, so the Canvas is replaced by a single picture. The G methods are
 * private and have no callers here, so they are reached by name, for example through SendMessage.
 */
using UnityEngine;

public class GalleryBigMode : MonoBehaviour
{
    [SerializeField]
    public  GameObject Canvas; 
    [SerializeField]
    public  GameObject Image1; 
    [SerializeField]
    public  GameObject Image2; 
    [SerializeField]
    public  GameObject Image3; 
    [SerializeField]
    public  GameObject Image4; 
    [SerializeField]
    public  GameObject Image5; 
    [SerializeField]
    public  GameObject Image6; 
    [SerializeField]
    public  GameObject Image7; 
    [SerializeField]
    public  GameObject Image8; 
    [SerializeField]
    public  GameObject Image9;
    [SerializeField]
    public  GameObject Image10;
    /// <summary>
    /// Start overwrites this field with the AudioSource on the same object, so anything assigned to
    /// it in the Inspector is replaced.
    /// </summary>
    [SerializeField]
    AudioSource SE;

    void Start()
    {
    	SE = GetComponent<AudioSource>();
    }

	void G1()
	{
		// If this image field is unassigned, this line throws before the Canvas is hidden, and the
		// view stays as it was.
		Image1.SetActive(true);
		Canvas.SetActive(false);
	}

	void G2()
	{
		Image2.SetActive(true);
		Canvas.SetActive(false);
	}

	void G3()
	{
		Image3.SetActive(true);
		Canvas.SetActive(false);
	}

	void G4()
	{
		Image4.SetActive(true);
		Canvas.SetActive(false);
	}

	void G5()
	{
		Image5.SetActive(true);
		Canvas.SetActive(false);
	}

	void G6()
	{
		Image6.SetActive(true);
		Canvas.SetActive(false);
	}

	void G7()
	{
		Image7.SetActive(true);
		Canvas.SetActive(false);
	}

	void G8()
	{
		Image8.SetActive(true);
		Canvas.SetActive(false);
	}

	void G9()
	{
		Image9.SetActive(true);
		Canvas.SetActive(false);
	}

	void G10()
	{
		Image10.SetActive(true);
		Canvas.SetActive(false);
	}	
}
