/*
 * Runs a runtime IMGUI panel and a free-moving camera rig for previewing prefabs. OnGUI edits the
 * speed, frame-rate, prefab-name and move-speed fields, reloads the active scene, and spawns a
 * prefab from Resources at InstancePos. Update only collects mouse drag, scroll and the Q press
 * into fields. FixedUpdate applies the settings, moves this object on the horizontal plane
 * relative to Camera's facing, dollies Camera by the scroll, and then clears those fields. Camera
 * must be assigned, since FixedUpdate reads it without a check.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class EditorUI : MonoBehaviour
{
    public GameObject InstancePosition;

    Vector3 InstancePos = new Vector3(0,0,0);

    /// <summary>
    /// These are summed over every Update between physics steps and zeroed after FixedUpdate
    /// applies them, so no drag is lost when several frames fall into one step.
    /// </summary>
    private float SpinX;
    private float SpinY;
    private float ScrollWheel;
    private bool QKeyDown;

    private float PosX;
    private float PosY;
    private float PosZ;

    public GameObject Camera;

    public GameObject LookAtPosition;

    int TargetFPS = 60;

    float timeScale = 1;
    float MoveSpeed = 1f;
    public string PrefabAccessName = "Effect/Test/";

    string PrefabName = "TestPrefabName";

    [TextArea(1, 5)]
    public string textArea = "Resourcesフォルダー内のゲームオブジェクトを検索します。\nInstancePosition = プレハブ生成場所\n子供のカメラを選択してCameraに入力してください。\nLookAtPosition = カメラのターゲット位置（被写体の位置）";

    void OnGUI()
    {
        GUI.Box(new Rect(10, 10, 220, 600), string.Empty);


        timeScale = GUI.HorizontalSlider(new Rect(50, 60, 100, 20), timeScale, 0.1f, 2f);
        GUI.Label(new Rect(30, 40, 30, 20), timeScale.ToString());
        GUI.Label(new Rect(30, 20, 100, 20), "ゲーム内速度");
        if (GUI.Button(new Rect(30, 100, 70, 50), "速度0.1"))
        {
            timeScale = 0.1f;
        }

        if (GUI.Button(new Rect(110, 100, 70, 50), "速度1"))
        {
            timeScale = 1f;
        }

        if (GUI.Button(new Rect(30, 190, 40, 20), "-5"))
        {
            // There is no lower bound, so repeated presses can take the target below zero.
            TargetFPS = TargetFPS - 5;
        }

        if (GUI.Button(new Rect(100, 190, 40, 20), "+5"))
        {
            TargetFPS = TargetFPS + 5;
        }

        GUI.Label(new Rect(80, 190, 100, 20), TargetFPS.ToString());
        GUI.Label(new Rect(30, 170, 130, 20), "FPS目標(0で無制限)");

        if (GUI.Button(new Rect(30, 230, 130, 40), "シーンの初期化"))
        {
            string currentScene = SceneManager.GetActiveScene().name;
            SceneManager.LoadScene(currentScene);
        }


        PrefabName = GUI.TextField(new Rect(30, 290, 150, 20), PrefabName);

        if (GUI.Button(new Rect(30, 330, 130, 40), "プレハブ生成"))
        {
            // The path is the prefix plus the typed name, for example "Effect/Test/" +
            // "TestPrefabName". A name with no match makes Resources.Load return null, and
            // Instantiate then throws.
            Instantiate(Resources.Load(PrefabAccessName + PrefabName), InstancePos, Quaternion.identity);
        }


        GUI.Label(new Rect(30, 380, 200, 90), "カメラ移動速度(0で無効)\nマウス左ドラッグでカメラ回転\nWASDキーで移動\nQキーでリセット");
        GUI.Label(new Rect(30, 440, 30, 20), MoveSpeed.ToString());

        MoveSpeed = GUI.HorizontalSlider(new Rect(50, 460, 100, 20), MoveSpeed, 0f, 2f);
    }
    void Start()
    {
        //カメラを移動
        if (LookAtPosition != null)
        {
            transform.position = LookAtPosition.transform.position;
        }
    }


    /// <summary>
    /// Mouse moves and the Q press come once a frame: they are gathered here for the next step.
    /// </summary>
    void Update()
    {
        if (Input.GetMouseButton(0))
        {
            SpinY += Input.GetAxis("Mouse X") * 5f;
            SpinX += Input.GetAxis("Mouse Y") * 5f;
        }
        ScrollWheel += Input.GetAxis("Mouse ScrollWheel") * 6;
        if (Input.GetKeyDown("q"))
        {
            QKeyDown = true;
        }
    }

    void FixedUpdate()
    {
        //ゲーム内時間の変更

        Time.timeScale = timeScale;
        Application.targetFrameRate = TargetFPS;


        if (InstancePosition != null)
        {
            InstancePos = InstancePosition.transform.position;
        }
        else
        {
            InstancePos = new Vector3(0, 0, 0);
        }



        // Mouse Y pitches around the local X axis and Mouse X yaws around local Y, at 5 degrees
        // per unit of axis input.
        transform.Rotate(SpinX, SpinY, 0f);
        SpinX = 0;
        SpinY = 0;




        //カメラを移動、回転
        float x1 = Input.GetAxis("Horizontal") / 8 * MoveSpeed;
        // A full input of 1 at MoveSpeed 1 gives 0.125 units per physics step, and MoveSpeed 0
        // stops walking.
        float y1 = Input.GetAxis("Vertical") / 8f * MoveSpeed;
        float x2 = ScrollWheel;
        ScrollWheel = 0;

        // Dropping the vertical part and normalizing keeps walking speed the same however far
        // Camera pitches.
        var cameraForward = Vector3.Scale(Camera.transform.forward, new Vector3(1, 0, 1)).normalized;

        Vector3 moveForward = cameraForward * y1 + Camera.transform.right * x1;

        Vector3 moveForward2 = Camera.transform.forward * x2;

        transform.position += moveForward;

        // Height is held at PosY, which starts at 0 and changes only with R, F or Q, so walking
        // never changes it.
        transform.position = new Vector3(transform.position.x, PosY, transform.position.z);

        if (Input.GetKey("r"))
        {
            // The step is MoveSpeed squared over 8: 0.125 at speed 1 and 0.5 at speed 2.
            PosY = PosY + MoveSpeed / 8 * MoveSpeed;
        }
        if (Input.GetKey("f"))
        {
            PosY = PosY - MoveSpeed / 8 * MoveSpeed;
        }
        Camera.transform.position += moveForward2;



        if (QKeyDown)
        {
            QKeyDown = false;
            if (LookAtPosition != null)
            {
                transform.position = LookAtPosition.transform.position;
            }
            else
            {
                transform.position = new Vector3(0, 0, 0);
            }
            PosY = transform.position.y;

            transform.rotation = Quaternion.Euler(0, 0, 0);
            // Only world x and y are zeroed; Camera keeps its z.
            Camera.transform.position = new Vector3(0, 0, Camera.transform.position.z);
            MoveSpeed = 1f;
        }
    }
}
