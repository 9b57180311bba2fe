using UnityEngine;

public class KeyChacker_Language : MonoBehaviour
{
    private string KeyName; //保存したキーの名前
    [SerializeField]
    private string saveDeta; //合致させたい名前
    public GameObject LockButton;  //キーが無かった時に無効にするボタンのオブジェクト

    // Start is called before the first frame update
    void Start()
    {
        KeyName = PlayerPrefs.GetString("Language");



        // LockButton stays active only when the saved Language equals saveDeta exactly, using a
        // case-sensitive ordinal comparison.
        if (KeyName != saveDeta)
        {

            Debug.Log(KeyName);
            LockButton.SetActive(false);
        }
        else
        {
            Debug.Log(KeyName);

        }
    }
}
