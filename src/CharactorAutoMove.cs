/*
 * Walks the body to the right at a fixed speed while Charactor is switched off, keeping the
 * animator Walk and Run flags in step. It gives control back when the body enters a trigger tagged
 * Start. Together with Charactor's End trigger, it forms a handoff in which each switch enables
 * one component and disables the other.
 */
using UnityEngine;

public class CharactorAutoMove : MonoBehaviour
{
    private Rigidbody rb;

    [SerializeField]
    public GameObject Model;

    [SerializeField]
    public bool Run;


    public float speed = 10.0f;
    public bool RotOff = true;



    // Start is called before the first frame update
    void Start()
    {
        //Rigidbodyコンポーネントを取得
        rb = GetComponent<Rigidbody>();

        GetComponent<Charactor>().enabled = false;

        Model.GetComponent<Animator>().SetBool("Walk", true);

        // Physics.gravity is global, so -300 holds for every body until Charactor's
        // invulnerability logic changes it.
        Physics.gravity = new Vector3(0, -300, 0);

    }
    void FixedUpdate()
    {

        float x = 2;
        float y = 0;
        float z = 0;
        // (2, 0, 0) normalizes to (1, 0, 0), so the body moves right at exactly speed.
        Vector3 dir = new Vector3(x, y, z).normalized;
        GetComponent<Rigidbody>().velocity = dir * speed;

        if(RotOff)
        {
            transform.rotation = Quaternion.Euler(0.0f, 0f, 0.0f);
        }

        if(speed != 0)
        {
           
            Model.GetComponent<Animator>().SetBool("Walk", true);
            if(Run)
            {
                Model.GetComponent<Animator>().SetBool("Run", true);
            }
            else
            {
                Model.GetComponent<Animator>().SetBool("Run", false);
            }
        }
        else
        {
            Model.GetComponent<Animator>().SetBool("Run", false);
            Model.GetComponent<Animator>().SetBool("Walk", false);
        }

        // Turned off every step; only the Start trigger turns it back on, just before Charactor
        // resumes.
        GetComponent<CapsuleCollider>().enabled = false;
    }
    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.CompareTag("Start"))
        {
            Model.GetComponent<Animator>().SetBool("Run", false);
            Model.GetComponent<Animator>().SetBool("Walk", false);
            GetComponent<CapsuleCollider>().enabled = true;

            GetComponent<Charactor>().enabled = true;
            GetComponent<CharactorAutoMove>().enabled = false;
        }
    }
}
