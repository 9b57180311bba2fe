/*
 * Shows either the running time or the best time as minutes and seconds, chosen by Best. The
 * running-time label resets NowTime_sec and NowTime_min to 0 at Start. After that it rereads them
 * every frame, so it follows whatever values are stored there. The best-time label reads the keys
 * for the current scene and mode once at Start.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Time_Counter : MonoBehaviour
{
    public Text fpsLabel;
    private int NowTime_sec;
    private int NowTime_min;
    private int BestTime_sec;
    private int BestTime_min;
    private string Mode = string.Empty;
    private string _scene = string.Empty;
    [SerializeField]
    private bool Best;

    void Start()
    {
        if(!Best)
        {
            // Every scene holding a running-time label starts its timer display at 0 : 00.
            PlayerPrefs.SetInt("NowTime_sec", 0);
            PlayerPrefs.SetInt("NowTime_min", 0);
        }
        else
        {

            _scene = SceneManager.GetActiveScene().name;
   
            Mode = PlayerPrefs.GetString("Mode");

            // Keys are "BestTime_min" or "BestTime_sec" followed by the scene name and Mode. A
            // missing key reads as 0, showing 0 : 00.
            BestTime_min = PlayerPrefs.GetInt("BestTime_min" + _scene + Mode);
            BestTime_sec = PlayerPrefs.GetInt("BestTime_sec" + _scene + Mode);

            // Seconds below 10 get a leading zero, so 7 shows as "3 : 07" and 12 as "3 : 12".
            if (BestTime_sec >= 10)
            {
                fpsLabel.text = "BestTime        " + BestTime_min + " : " + BestTime_sec;
            }
            else
            {
                fpsLabel.text = "BestTime        " + BestTime_min + " : 0" + BestTime_sec;
            }
        }
    }
   

    void Update()
    {

        if (!Best)
        {
            NowTime_min = PlayerPrefs.GetInt("NowTime_min");
            NowTime_sec = PlayerPrefs.GetInt("NowTime_sec");

            if (NowTime_sec >= 10)
            {
                fpsLabel.text = "Time        " + NowTime_min + " : " + NowTime_sec;
            }
            else
            {
                fpsLabel.text = "Time        " + NowTime_min + " : 0" + NowTime_sec;
            }
        }
        else
        {
            // The best values are not reread after Start, so this redraws the same text each
            // frame.
            if (BestTime_sec >= 10)
            {
                fpsLabel.text = "BestTime        " + BestTime_min + " : " + BestTime_sec;
            }
            else
            {
                fpsLabel.text = "BestTime        " + BestTime_min + " : 0" + BestTime_sec;
            }
        }
            
    }

}
