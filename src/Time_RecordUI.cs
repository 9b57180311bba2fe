/*
 * Shows one best time for the scene and mode typed into the Inspector, not the active scene. It
 * uses the same "BestTime_min/sec" + scene + mode keys as Time_Counter, for example "Stage1
 * 2:05", with single-digit seconds padded.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Time_RecordUI : MonoBehaviour
{
    public Text fpsLabel;
    private int NowTime_sec;
    private int NowTime_min;
    private int BestTime_sec;
    private int BestTime_min;
    [SerializeField]
    private string Mode = string.Empty;
    [SerializeField]
    private string _scene = string.Empty;




    void Start()
    {
        // A record never saved reads as 0, giving "name   0:00".
        BestTime_min = PlayerPrefs.GetInt("BestTime_min" + _scene + Mode);
        BestTime_sec = PlayerPrefs.GetInt("BestTime_sec" + _scene + Mode);

        if (BestTime_sec >= 10)
        {
            fpsLabel.text = _scene + "   " + BestTime_min + ":" + BestTime_sec;
        }
        else
        {
            fpsLabel.text = _scene+ "   " + BestTime_min + ":0" + BestTime_sec;
        }

    }


    
}
