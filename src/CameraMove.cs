/*
 * Makes the camera chase Player smoothly at an offset of 5 right and 2 up. Held joystick buttons
 * add an extra look offset that returns to zero on release. In FairyMode it follows the object
 * named "Fairy(weapon)" instead.
 */
using UnityEngine;

public class CameraMove : MonoBehaviour
{
    [SerializeField]
    GameObject Player;

    [SerializeField]
    private float moveLerp = 2;
    [SerializeField]
    private float _CameraMove = 5;

    private float moveX;
    private float moveY;
    private string mode;

    void Start()
    {
        
        mode = PlayerPrefs.GetString("Mode", mode);
        if(mode=="FairyMode")
        {
            Player = GameObject.Find("Fairy(weapon)");
        }



    }

    // Update is called once per frame
    void Update()
    {
        Vector3 Campos = this.transform.position;

        Campos.x = Player.transform.position.x+5+moveX;
        Campos.y = Player.transform.position.y+2+moveY;


        // The offsets used here come from last frame's input, read below. With moveLerp 2 at 60
        // fps, each frame closes about 3% of the gap.
        transform.position = Vector3.Lerp(this.transform.position, Campos, moveLerp * Time.deltaTime);

        if (Input.GetKey(KeyCode.Joystick1Button0))
        {
            moveY = -_CameraMove;
        }
       if(Input.GetKeyUp(KeyCode.Joystick1Button0))
        {
            moveY = 0;
        }


        // If buttons 0 and 3 are both held, button 3 wins because it is checked later. Either
        // release sets the offset to 0.
        if (Input.GetKey(KeyCode.Joystick1Button3))
        {
            moveY = _CameraMove;
        }
        if (Input.GetKeyUp(KeyCode.Joystick1Button3))
        {
            moveY = 0;
        }

        if (Input.GetKey(KeyCode.Joystick1Button1))
        {
            // The rightward look is 1.5 times larger, 7.5 at the default 5. If buttons 1 and 2 are
            // both held, button 2's leftward shift wins.
            moveX = _CameraMove * 1.5f;
        }
        if (Input.GetKeyUp(KeyCode.Joystick1Button1))
        {
            moveX = 0;
        }
        if (Input.GetKey(KeyCode.Joystick1Button2))
        {
            moveX = -_CameraMove;
        }
        if (Input.GetKeyUp(KeyCode.Joystick1Button2))
        {
            moveX = 0;
        }
    }
}
