using UnityEngine;

public class FPSset : MonoBehaviour
{
    [SerializeField]
    private int TargetFPS = 60;
    // Start is called before the first frame update
    void Start()
    {
        // Applied once at startup. Unity ignores targetFrameRate while vSync is on.
        Application.targetFrameRate = TargetFPS;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
