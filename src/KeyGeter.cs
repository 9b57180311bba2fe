/*
 * On Start, saves an entry marking a key as obtained. Outside Normal mode the entry is KeyName
 * plus Mode, otherwise KeyName alone, matching what KeyChacker looks up. If HavingKeyName is
 * already saved, five more keys from EXKeyName are written too. Holding Delete, Down Arrow and P
 * together erases every saved preference.
 */
using UnityEngine;

public class KeyGeter : MonoBehaviour
{
    [SerializeField]
    private string HavingKeyName;  //保有しているキーのチェック
    [SerializeField]
    private string[] EXKeyName;    //複数のキーの保存先
    [SerializeField]
    private string KeyName;        //保存したキーの名前
    private string saveDeta;
    private string Mode;

    // Start is called before the first frame update
    void Start()
    {
        // A missing Mode reads as empty and so gets the mode-suffixed name.
        Mode = PlayerPrefs.GetString("Mode");

        if (Mode != "Normal")
        {
            Debug.Log(KeyName + "手に入れたんじゃね");
            PlayerPrefs.SetString(KeyName + Mode, saveDeta);
            PlayerPrefs.Save();
        }
        else
        {
            Debug.Log(KeyName + "手に入れたんじゃね");
            PlayerPrefs.SetString(KeyName, saveDeta);
            PlayerPrefs.Save();
        }

            //優勝したとき
        if (PlayerPrefs.HasKey(HavingKeyName))
        {
            // Indexes 0 to 4 are used directly, so EXKeyName needs at least five entries or this
            // throws.
            PlayerPrefs.SetString(EXKeyName[0], saveDeta);
            PlayerPrefs.Save();
            Debug.Log(EXKeyName[0] + "手に入れたんじゃね");

            PlayerPrefs.SetString(EXKeyName[1], saveDeta);
            PlayerPrefs.Save();
            Debug.Log(EXKeyName[1] + "手に入れたんじゃね");

            PlayerPrefs.SetString(EXKeyName[2], saveDeta);
            PlayerPrefs.Save();
            Debug.Log(EXKeyName[2] + "手に入れたんじゃね");

            PlayerPrefs.SetString(EXKeyName[3], saveDeta);
            PlayerPrefs.Save();
            Debug.Log(EXKeyName[3] + "手に入れたんじゃね");

            PlayerPrefs.SetString(EXKeyName[4], saveDeta);
            PlayerPrefs.Save();
            Debug.Log(EXKeyName[4] + "手に入れたんじゃね");
        }
    }
    private void FixedUpdate()
    {
        if (Input.GetKey(KeyCode.Delete) && Input.GetKey(KeyCode.DownArrow) && Input.GetKey(KeyCode.P))
        {
            // This clears every saved entry, including Mode, Language, keys and best times.
            PlayerPrefs.DeleteAll();
            Debug.Log("全部消えたんじゃね");
        }
    }




}
