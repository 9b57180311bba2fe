/*
 * Finds seven buttons under a root-level Canvas at Start and selects Button1 so keyboard or
 * controller navigation has a starting focus. Any left, right or middle mouse click selects
 * Button1 again, restoring a focus that a click may have cleared.
 */
using UnityEngine;
using UnityEngine.UI;

public class menu : MonoBehaviour
{
    private Button B1;
    private Button B2;
    private Button B3;
    private Button B4;
    private Button B5;
    private Button B6;
    private Button B7;
    // Start is called before the first frame update
    void Start()
    {
        // Find returns null if no active object sits at this path, so GetComponent then throws.
        // All seven buttons must exist and be active when the menu starts.
        this.B1 = GameObject.Find("/Canvas/Button1").GetComponent<Button>();
        this.B2 = GameObject.Find("/Canvas/Button2").GetComponent<Button>();
        this.B3 = GameObject.Find("/Canvas/Button3").GetComponent<Button>();
        this.B4 = GameObject.Find("/Canvas/Button4").GetComponent<Button>();
        this.B5 = GameObject.Find("/Canvas/Button5").GetComponent<Button>();
        this.B6 = GameObject.Find("/Canvas/Button6").GetComponent<Button>();
        this.B7= GameObject.Find("/Canvas/Button7").GetComponent<Button>();
        this.B1.Select();

    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0) || Input.GetMouseButtonDown(1) || Input.GetMouseButtonDown(2))
        {
            this.B1.Select();
        }
    }
    

    
}
