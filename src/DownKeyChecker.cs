/*
 * Runs the DownKeyCheck routine once every rendered frame.
 */
using UnityEngine;

public partial class DownKeyChecker : MonoBehaviour
{

    void Update()
    {
        DownKeyCheck();
    }
}
