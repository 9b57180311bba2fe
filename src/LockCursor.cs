using UnityEngine;

public class LockCursor : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        // Hides the cursor on scene load.
        Cursor.visible = false;
    }
}
