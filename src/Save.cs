/*
 * Counts frames in PlayerPrefs under "Score": each Update reads the value, adds one and writes it
 * back, and the button deletes the key.
 */
using UnityEngine;
using UnityEngine.UI;

public class Save : MonoBehaviour
{
    public int Score;


    void OnGUI()
    {
        if (GUI.Button(new Rect(5, 60, 200, 50), "Data Clear"))
        {
            Score = 0;
            PlayerPrefs.DeleteKey("Score");
        }
    }
    void Update()
    {
        Score = PlayerPrefs.GetInt("Score");
        Score++;
        PlayerPrefs.SetInt("Score", Score);
    }
}
