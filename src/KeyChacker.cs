/*
 * At Start, checks whether an unlock key is saved and shows one of two buttons. If the key exists,
 * DammyButton is hidden and LockButton stays. If it does not, LockButton is hidden. Outside Normal
 * mode with ModeNamePlus on, the key is KeyName joined to the mode, such as KeyName plus
 * "HardMode". Otherwise it is KeyName alone, and Normal mode always uses it alone.
 */
using UnityEngine;

public class KeyChacker : MonoBehaviour
{
    [SerializeField]
    private string KeyName;  //保存したキーの名前
    private string Mode;
    public GameObject LockButton;  //キーが無かった時に無効にするボタンのオブジェクト
    public GameObject DammyButton;  //キーがあるときに表示するボタンのオブジェクト

    [SerializeField]
    private bool ModeNamePlus = true;  //モード毎にキーを区別するか
    // Start is called before the first frame update
    void Start()
    {

        // Without a default, a missing Mode reads as an empty string, which takes the non-Normal
        // branch.
        Mode = PlayerPrefs.GetString("Mode");

        if (Mode != "Normal")
        {
            if (ModeNamePlus) 
            {
                PlayerPrefs.HasKey(KeyName + Mode);
                // This name matches what KeyGeter writes outside Normal mode, so a key saved there
                // under a mode unlocks only that mode's button.
                if(PlayerPrefs.HasKey(KeyName + Mode))
                {
                    Debug.Log(KeyName + "ありましたよ");
                    DammyButton.SetActive(false);


                }
                else
                {
                    Debug.Log(KeyName + "ないよ");
                    LockButton.SetActive(false);
                }
            }
            else
            {
                PlayerPrefs.HasKey(KeyName);
                // With ModeNamePlus off, one shared key unlocks the button in every mode.
                if(PlayerPrefs.HasKey(KeyName))
                {
                    Debug.Log(KeyName + "ありましたよ");
                    DammyButton.SetActive(false);


                }
                else
                {
                    Debug.Log(KeyName + "ないよ");
                    LockButton.SetActive(false);
                }
            }
        }
        else
        {
            PlayerPrefs.HasKey(KeyName);
            if (PlayerPrefs.HasKey(KeyName))
            {
                Debug.Log(KeyName + "ありましたよ");
                DammyButton.SetActive(false);
                

            }
            else
            {
                Debug.Log(KeyName + "ないよ");
                LockButton.SetActive(false);
            }
        }
    
        
    }

}
