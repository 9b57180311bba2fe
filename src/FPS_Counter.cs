/*
 * Counts frames while adding up frame time. Once a second or more has built up, it shows that
 * count as Fps and then resets both. The label is written only when the count differs from the
 * last one shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class FPS_Counter : MonoBehaviour
{
    public Text fpsLabel;	
    int frameCount;
    int oldFrame;
    float time;

    void Start()
    {

    }

    void Update ()
    {
        frameCount++;
        time += Time.deltaTime;

        if(time >= 1.0f)
        {
            if (oldFrame != frameCount)
            {
                fpsLabel.text = "Fps:" + frameCount;
                oldFrame = frameCount;
            }

            frameCount = 0;
            time = 0.0f;
        }
    }
}
