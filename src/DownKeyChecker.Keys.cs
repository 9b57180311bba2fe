using System;
using UnityEngine;

public partial class DownKeyChecker
{
    /// <summary>
    /// Logs each KeyCode that went down in this frame.
    /// </summary>
    void DownKeyCheck()
    {
        if (!Input.anyKeyDown)
        {
            return;
        }
        foreach (KeyCode code in Enum.GetValues(typeof(KeyCode)))
        {
            if (Input.GetKeyDown(code))
            {
                Debug.Log(code);
            }
        }
    }
}
