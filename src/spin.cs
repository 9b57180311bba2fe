using UnityEngine;

//回転を行うだけの試験的なスクリプトです
public class spin : MonoBehaviour
{
    private Vector3 Spin = new Vector3(0f,0f,0f);
    /// <summary>
    /// Degrees turned each frame, so at 60 FPS a value of 1 gives 60 degrees per second.
    /// </summary>
    [SerializeField] private Vector3 SpinAuto = new Vector3(0f, 0f, 0f);



    // Start is called before the first frame update
    void Start()
    {
    
    }

    // Update is called once per frame
    void Update()
    {
        Spin.x += Time.fixedDeltaTime * SpinAuto.x;
        Spin.y += Time.fixedDeltaTime * SpinAuto.y;
        Spin.z += Time.fixedDeltaTime * SpinAuto.z;

        //回転
        transform.Rotate(SpinAuto.x, SpinAuto.y, SpinAuto.z);
    }
}
