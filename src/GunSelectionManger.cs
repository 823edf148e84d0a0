/*
 * Runs the menu gun picker. The arrows step CurrentGun (1-based) through MyGuns.
 * CheckToShowPresentGun shows that model, its three stat bars and the arrow states, and
 * Check_CurrentGun shows either buy and video buttons or the play button. Unlock state is a
 * PlayerPrefs string with one character per gun, where '1' means unlocked, and the videos still
 * needed per gun are an underscore-separated string. Buying with coins or counting videos down to
 * zero writes '1' into the gun's slot and refreshes the view. GunSelected saves the choice to
 * PlayerPrefs and StaticVariables.my_gunSelected, which GameManager reads as Gun_Present.
 */
using UnityEngine;
using UnityEngine.UI;
using MySystem;

public class GunSelectionManger : MonoBehaviour
{
    public static GunSelectionManger Instance;        //During changing of level's from 1 to 2 didn't call from Levels
    public Camera MyCam;
    public GameObject[] MyGuns;
    public GameObject Btn_Play, Btn_Buy, Btn_WatchVideo, Btn_UnLockAll, ShareButton, Or_Text, NewGunUnlocked_UI;
    public Image Btn_Next, Btn_Prev;

    /// <summary>
    /// CurrentGun is the 1-based gun on screen; CurrentSelGun is set whenever an unlocked gun is
    /// shown or a gun is chosen.
    /// </summary>
    public static int CurrentGun, CurrentSelGun;                     //Current Gun which is dispalying
    public int[] GunPrices;                     //from inspector

    /// <summary>
    /// Slot i of the split string is the number of videos left for gun i + 1, so "0_2" would mean
    /// gun 2 needs two more.
    /// </summary>
    public static string GunVideoCountPref = "GunVideoCountPrefA";  //Guns and its video counts saved with "_".
    public string GunVideoCount;

    public Text Text_Price, Text_VideoCount, AvailCash_Text;
    public Image im_SpeedFill, im_HandlingFill, im_BrakesFill;

    /// <summary>
    /// Fill amounts for the stat bars, indexed by gun minus one; Image.fillAmount uses the 0 to 1
    /// range.
    /// </summary>
    public float[] mf_Speedval;
    public float[] mf_Handlingval;
    public float[] mf_BrakesFill;


    public int _Guns_Count;
    public static int _upgradepageount;


    /// <summary>
    /// SelGun is written only when the key is missing, so a saved choice survives later launches.
    /// </summary>
    public void Awake()
    {
        Instance = this;
        if (!PlayerPrefs.HasKey(StaticVariables.SelGun))                //save only one time
        {
            PlayerPrefs.SetInt(StaticVariables.SelGun, 1);
        }
    }

    void Start()
    {
        CurrentGun = PlayerPrefs.GetInt(StaticVariables.SelGun);                        //bring saved SelGun val


        if (CurrentGun <= 1)
        {
            Btn_Prev.GetComponent<Button>().interactable = false;
        }

        // The starting unlock string has five slots with only the first gun marked '1'.
        RS_SetPrefsHash.SetHashPrefs_String(StaticVariables.TotalUnlocked_Gun, "10000");                         //to save LevelTotal_No_Unlocked

        RS_SetPrefsHash.SetHashPrefs_String(GunVideoCountPref, GunVideoCount);

        CashUpdateManager.Instance.UpdateCash();                                           //update cash at Hud
        AvailCash_Text.text = "" + PlayerPrefs.GetInt(StaticVariables.TotalCoins);       // showing cash in the menu hud 

        Check_CurrentGun();
        CheckToShowPresentGun(CurrentGun);
    }

    /// <summary>
    /// CurrentGun stops at MyGuns.Length. The closing CheckToShowPresentGun sets both arrows again
    /// from CurrentGun and MyGuns.Length, and that result is what stays on screen.
    /// </summary>
    public void Next_Pressed()
    {
        if (CurrentGun < MyGuns.Length)
        {
            CurrentGun += 1;
            CheckToShowPresentGun(CurrentGun);
            Btn_Prev.GetComponent<Button>().interactable = true;
        }
        if (CurrentGun >= 5)
        {
            Btn_Next.GetComponent<Button>().interactable = false;
        }
        MenuHandler.Instance.Click_Sound.Play();
        CamShake();
        Check_CurrentGun();
        CheckToShowPresentGun(CurrentGun);
    }

    /// <summary>
    /// Mirrors Next_Pressed: CurrentGun does not go below 1, and the final CheckToShowPresentGun
    /// decides the arrow states.
    /// </summary>
    public void Prev_Pressed()
    {
        if (CurrentGun > 1)
        {
            CurrentGun -= 1;
            CheckToShowPresentGun(CurrentGun);
            Btn_Next.GetComponent<Button>().interactable = true;
        }
        if (CurrentGun <= 1)
        {
            Btn_Prev.GetComponent<Button>().interactable = false;
        }

        MenuHandler.Instance.Click_Sound.Play();
        CamShake();
        Check_CurrentGun();
        CheckToShowPresentGun(CurrentGun);
    }

    void CamShake()
    {
        // A quick 0.3-unit sideways shake of the menu camera lasting 0.2 seconds.
        iTween.ShakePosition(MyCam.gameObject, iTween.Hash("x", 0.3f, "y", 0f, "time", 0.2f, "delay", 0f, "easetype", iTween.EaseType.linear));
    }

    /// <summary>
    /// _CurrentGun must lie between 1 and MyGuns.Length, and the three stat arrays need that many
    /// entries. At gun 1 Prev is disabled; at the last gun Next is disabled.
    /// </summary>
    public void CheckToShowPresentGun(int _CurrentGun)
    {
        for (int i = 0; i < MyGuns.Length; i++)
        {
            MyGuns[i].SetActive(false);
        }
        MyGuns[_CurrentGun - 1].SetActive(true);

        im_BrakesFill.fillAmount = mf_BrakesFill[_CurrentGun - 1];
        im_HandlingFill.fillAmount = mf_Handlingval[_CurrentGun - 1];
        im_SpeedFill.fillAmount = mf_Speedval[_CurrentGun - 1];

        CurrentGun = _CurrentGun;
        Btn_Prev.GetComponent<Button>().interactable = _CurrentGun > 1;
        Btn_Next.GetComponent<Button>().interactable = _CurrentGun < MyGuns.Length;
        Check_CurrentGun();
    }

    /// <summary>
    /// The static counter survives scene loads, so calls 1 and 2 only count and call 3 resets it to
    /// 0 and opens unlock popup 1.
    /// </summary>
    public void Check_UnlockAllGuns()
    {
        _upgradepageount++;

        if (_upgradepageount >= 3)
        {
            MyDebug.Log("upgradepagecount----" + _upgradepageount);
            _upgradepageount = 0;
            MenuHandler.Instance.UnlockPopups_Method(1);
            MyDebug.Log("upgradepagecount----" + _upgradepageount);
        }
    }

    /// <summary>
    /// The unlock string needs at least CurrentGun characters, and the video string needs that many
    /// parts that parse as integers. A locked gun shows price, video count and buy buttons; an
    /// unlocked gun shows Play and becomes CurrentSelGun.
    /// </summary>
    public void Check_CurrentGun()
    {
        MyDebug.Log("CurrentGun: " + CurrentGun);
        char[] ValArr = PlayerPrefs.GetString(StaticVariables.TotalUnlocked_Gun).ToCharArray();
        string[] ValArrStr = PlayerPrefs.GetString(GunVideoCountPref).Split('_');

        if (ValArr[CurrentGun - 1] != '1')
        {
            ShareButton.SetActive(false);
            MyDebug.Log("else out 2: " + CurrentGun);
            Btn_WatchVideo.gameObject.SetActive(true);
            Btn_Buy.gameObject.SetActive(true);
            Btn_Play.gameObject.SetActive(false);
            // Scaling to zero hides the "or" text without deactivating it.
            Or_Text.gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
            Text_Price.text = "" + GunPrices[CurrentGun - 1];
            Text_VideoCount.text = "" + int.Parse(ValArrStr[CurrentGun - 1]);
            MyDebug.Log("what is my Gun index::" + CurrentGun);
        }
        else
        {
            MyDebug.Log("unlocked: " + CurrentGun);
            Btn_WatchVideo.gameObject.SetActive(false);
            Btn_Buy.gameObject.SetActive(false);
            ShareButton.SetActive(false);
            Btn_Play.gameObject.SetActive(true);
            Or_Text.gameObject.transform.localScale = new Vector3(0f, 0f, 0f);
            CurrentSelGun = CurrentGun;
        }
        Achievements_Unlock_Upgrade();
    }

    /// <summary>
    /// Does nothing for a gun that is already unlocked. With a price of 500 and 300 coins, the
    /// packs page opens; with 600 coins, 500 are spent, the slot becomes '1' and the unlock popup
    /// shows.
    /// </summary>
    public void Check_Buy()
    {
        char[] ValArr = PlayerPrefs.GetString(StaticVariables.TotalUnlocked_Gun).ToCharArray();
        if (ValArr[CurrentGun - 1] != '1')
        {
            if (PlayerPrefs.GetInt(StaticVariables.TotalCoins) >= GunPrices[CurrentGun - 1])
            {
                CashUpdateManager.Instance.SetCoins(-GunPrices[CurrentGun - 1]);
                char[] ValArr1 = PlayerPrefs.GetString(StaticVariables.TotalUnlocked_Gun).ToCharArray();
                ValArr1[CurrentGun - 1] = '1';
                PlayerPrefs.SetString(StaticVariables.TotalUnlocked_Gun, new string(ValArr1));
                Check_CurrentGun();
                CheckToShowPresentGun(CurrentGun);
                CashUpdateManager.Instance.UpdateCash();
                NewGunUnlocked_UI.GetComponent<PageAnimHandler>().Call_TweenIn();
            }
            else
            {
                MenuHandler.Instance.OnBtnClick("Btn_Packs");
                MyDebug.Log("dont have money");
            }
        }
    }

    /// <summary>
    /// Each rewarded video takes one from the gun's count and saves it. Going from "1" to "0"
    /// unlocks the gun, because the check is &lt;= 0.
    /// </summary>
    public void VideoSucces_UnlockGun()
    {
        string[] ValArr = PlayerPrefs.GetString(GunVideoCountPref).Split('_');
        int videosLeft = int.Parse(ValArr[CurrentGun - 1]);
        videosLeft--;
        ValArr[CurrentGun - 1] = "" + videosLeft.ToString();
        PlayerPrefs.SetString(GunVideoCountPref, string.Join("_", ValArr));

        string[] ValArr1 = PlayerPrefs.GetString(GunVideoCountPref).Split('_');
        Text_VideoCount.text = "" + ValArr1[CurrentGun - 1];

        if (int.Parse(ValArr1[CurrentGun - 1]) <= 0)
        {
            char[] ValArrX = PlayerPrefs.GetString(StaticVariables.TotalUnlocked_Gun).ToCharArray();
            ValArrX[CurrentGun - 1] = '1';
            PlayerPrefs.SetString(StaticVariables.TotalUnlocked_Gun, new string(ValArrX));
            Check_CurrentGun();
            CheckToShowPresentGun(CurrentGun);
            NewGunUnlocked_UI.GetComponent<PageAnimHandler>().Call_TweenIn();
        }
    }

    public void ShareToUnlock_FB()
    {
    }

    /// <summary>
    /// Always marks slot 1, the second gun, whatever gun is on screen.
    /// </summary>
    public void UnlockGun_FB()                          //unlock gun after share success
    {
        char[] ValArr1 = PlayerPrefs.GetString(StaticVariables.TotalUnlocked_Gun).ToCharArray();
        ValArr1[1] = '1';
        PlayerPrefs.SetString(StaticVariables.TotalUnlocked_Gun, new string(ValArr1));
        MyDebug.Log("Unlocked::" + ValArr1[1].ToString());
        Check_CurrentGun();
        CheckToShowPresentGun(CurrentGun);
    }

    /// <summary>
    /// Saves the shown gun as the selected one and asks LevelSelectionManager to update its
    /// highlight.
    /// </summary>
    public void GunSelected() //Selecting Gun for Level Start
    {
        CurrentSelGun = CurrentGun;
        PlayerPrefs.SetInt(StaticVariables.SelGun, CurrentGun);
        StaticVariables.my_gunSelected = CurrentGun;
        MyDebug.Log("You Selected " + MyGuns[CurrentGun - 1].gameObject.name + "::Gun: " + StaticVariables.my_gunSelected);
        LevelSelectionManager.Instance.HighLight();
    }

    public void CLose_NewGunUnlockPopup()
    {
        NewGunUnlocked_UI.GetComponent<PageAnimHandler>().Call_TweenOut();
    }

    /// <summary>
    /// Only type 1 requests a reward video, as reward 1; the other cases do nothing.
    /// </summary>
    public void Call_RewardVideo(int _videotype)
    {
        switch (_videotype)
        {
            case 0:
                break;
            //--VIDEO   
            case 1:
                if (BtnAct_AdsRelated.myScript)
                {
                    BtnAct_AdsRelated.myScript.BtnAct_CallRewardVideo(1);
                }
                break;
            case 2:
                break;
            case 3:
                break;
            case 4:
                break;
        }
    }

    /// <summary>
    /// Reads fixed slots 2, 3 and 4, so the unlock string needs at least five characters. The
    /// all-guns check compares the whole string with five '1's.
    /// </summary>
    void Achievements_Unlock_Upgrade()
    {
        char[] ValArr = PlayerPrefs.GetString(StaticVariables.TotalUnlocked_Gun).ToCharArray();
        if (ValArr[2] == '1')
        {//3rd
            MyDebug.Log("Gun 2---- 3rd Ach Unlocked");
        }

        if (ValArr[3] == '1')
        {//5th
            MyDebug.Log("Gun 3---- 5th Ach Unlocked");
        }

        if (ValArr[4] == '1')
        {//7th
            MyDebug.Log("Gun 4---- 7th Ach Unlocked");
        }

        if (PlayerPrefs.GetString(StaticVariables.TotalUnlocked_Gun) == "11111")
        {//9th
            MyDebug.Log("Guns All---- 9th Ach Unlocked");
        }
    }
}
