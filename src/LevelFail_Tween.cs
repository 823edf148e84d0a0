/*
 * Fills in the level-failed screen: AtStart picks a failure message, refreshes the coin display
 * and plays the page sound after one second. AtStart is not a Unity message, so it runs only when
 * other code calls it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class LevelFail_Tween : MonoBehaviour {

    public static LevelFail_Tween Instance;
    public Text Fail_Condition;
    public string[] MyCondText;

    void Awake() {

        Instance = this;
    }

    // Use this for initialization
    public void AtStart() {



        // A timer failure takes priority over bullets if both flags are set; if neither is set,
        // the third message is shown.
        if (StaticVariables.From_Timer == true) {

            Fail_Condition.text = string.Empty + MyCondText[0].ToString();
        }
        else if (StaticVariables.From_Bullets == true) {

            Fail_Condition.text = string.Empty + MyCondText[1].ToString();
        }
        else {

            Fail_Condition.text = string.Empty + MyCondText[2].ToString();
        }

        //Showing The Level Coins
        CashUpdateManager.Instance.UpdateCash();
        GameManager.Instance.PageScale_Sound.PlayDelayed(1);


    }
}
