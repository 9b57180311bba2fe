/*
 * At Start, writes the saved mode and the active scene name into the label. When Mode_TimeAttack
 * holds the text "true", it adds a [TimeAttack] tag, for example "HardMode   Stage1
 * [TimeAttack]".
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Mode_Counter : MonoBehaviour
{
    public Text fpsLabel;
    private string Mode = string.Empty;
    // Start is called before the first frame update
    void Start()
    {
        string scene = SceneManager.GetActiveScene().name;
        string Save_TimeAttack = PlayerPrefs.GetString("Mode_TimeAttack");

        Mode = PlayerPrefs.GetString("Mode");
        if (Save_TimeAttack == "true")
        {
            fpsLabel.text = Mode + "   " + scene + "   [TimeAttack]";
        }
        else
        {
            fpsLabel.text = Mode + "   " + scene;
        }
    }
}
