/*
 * Each frame while this object is active, controller button 0 or 1 or Space re-enables the
 * assigned Canvas and deactivates this object. Update then stops running until something
 * reactivates the object.
 */
using UnityEngine;

public class GalleryBack : MonoBehaviour
{
     [SerializeField]
     public GameObject Canvas;
     AudioSource SE;


     void Start()
     {
     	SE = gameObject.GetComponent<AudioSource>();
     }

    void Update()
    {
        SE = GetComponent<AudioSource>();
        if (Input.GetKeyDown(KeyCode.Joystick1Button1) || Input.GetKeyDown(KeyCode.Joystick1Button0) || Input.GetKeyDown(KeyCode.Space))
        {
        	Canvas.SetActive(true);
        	gameObject.SetActive(false);
        }
    }
}
