/*
 * Runs the main menu as a singleton that switches pages in Pages_UI, shows bonus, unlock and
 * discount popups, and plays the menu sounds. Awake publishes Instance and hides the upgrade
 * camera. Start refreshes cash, picks the first popup or page, starts the music and asks for an
 * interstitial ad. OnBtnClick turns button name strings into page indices for Enable_UI_Page. It
 * also stores in the static _iPackIndex the page that back buttons reopen through
 * Check_EnablePage. Whether the welcome bonus has been claimed is kept in PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuHandler : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so the last MenuHandler to wake is the one other scripts reach.
    /// </summary>
    public static MenuHandler Instance;
    /// <summary>
    /// Only records which page is current; the pages themselves are picked by numeric index into
    /// Pages_UI, not by these values.
    /// </summary>
    public enum PageMode
    {
        NONE,
        MENU,
        UPGRADE,
        LEVELSELECT,
        STORE,
        SETTING,
        SHOP,
        D_BONUS,
        W_BONUS,
        SM_PAGE,
    }

    public PageMode Current_Page;
    public GameObject DailyBonus_UI,WelcomeBonusSel_UI,DoubleReward_UI;
    /// <summary>
    /// Indices used in this class: 0 menu, 1 settings, 2 store, 3 packs, 4 level select, 5 upgrade,
    /// 6 free cash, 9 rate prompt and 10 rate yes.
    /// </summary>
    public GameObject[] Pages_UI;
    public GameObject UnlockGuns_UI,UnlockLevels_UI;
    public GameObject Fifty_DiscountPopup_UI, Seventy_DiscountPopup_UI;
    public Image MenuBlackBg;
    /// <summary>
    /// Being static, the return page survives scene reloads for the life of the app.
    /// </summary>
    public static int _iPackIndex = 0, _iFreeindex;
    /// <summary>
    /// Counts visits to level select; every third visit offers the unlock-levels popup and resets
    /// the count.
    /// </summary>
    public static int LevelsPage_Count;
    public GameObject UpgradeCam_Setup;
    /// <summary>
    /// OnceShow mirrors the PlayerPrefs value under the key OnceShowString: "On" until the welcome
    /// bonus is claimed, then "Off".
    /// </summary>
    public static string OnceShow, OnceShowString = "OnceShowA";
    public Text D_BonusMatter_Text;

    [Header("Audios")]
    public AudioSource MenuBG_Sound;
    public AudioSource Click_Sound,PageScale_Sound;

    void Awake()
    {
        Instance = this;
        // Hidden here so that only an Enable_UI_Page call for page 5 shows it.
        UpgradeCam_Setup.SetActive(false);
    }

    void Start()
    {
        CashUpdateManager.Instance.UpdateCash();
        SetInitial_PopUps();
        MenuBG_Sound.Play();
        // The ad request is skipped when no ads manager instance exists.
        if (MyAdsManager.myScript)
        {
            MyAdsManager.myScript.Call_Interistial(MyAdsManager.GameStates.Menu, 0f, 0);
        }
        MenuBlackBg.enabled = false;
        MySystem.MyDebug.Log("MENU");
    }

    void SetInitial_PopUps()
    {
        // On the first run the key is missing, so it is set to "On" and the welcome popup opens;
        // Claim_WelcomeBonus later stores "Off".
        if (!PlayerPrefs.HasKey(OnceShowString))
        {
            PlayerPrefs.SetString(OnceShowString, "On");
        }
        OnceShow = PlayerPrefs.GetString(OnceShowString);
        if (OnceShow == "On")
        {
            WelcomeBonusSel_UI.GetComponent<PageAnimHandler>().Call_TweenIn();
            MySystem.MyDebug.Log("if:onnce show::" + OnceShow);
            PageScale_Sound.PlayDelayed(0.5f);
        }
        else
        {
            MySystem.MyDebug.Log("else:onnce show::" + OnceShow + "dailystatus" + DailyBonusPage.Instance.openThis);
            // openThis must be read after CheckDailyBonus; the log line above shows its value from
            // before the check.
            DailyBonusPage.Instance.CheckDailyBonus();
            if (DailyBonusPage.Instance.openThis)
            {
                DailyBonus_UI.GetComponent<PageAnimHandler>().Call_TweenIn();
                // The menu page is tweened out so only the daily bonus popup shows.
                Pages_UI[0].GetComponent<PageAnimHandler>().Call_TweenOut();
                MySystem.MyDebug.Log("dailybonus::" + DailyBonusPage.Instance.openThis);
                PageScale_Sound.PlayDelayed(0.5f);
            }
            else if (StaticVariables.Is_ShowGuns)
            {
                // Is_ShowGuns is a one-shot flag: it opens the upgrade page once and is then
                // cleared, so the next visit lands on the main menu.
                OnBtnClick("Btn_Play");
                MySystem.MyDebug.Log("Guns::" + StaticVariables.Is_ShowGuns);
                StaticVariables.Is_ShowGuns = false;
            }
            else
            {
                OnBtnClick("Btn_Back_To_Menu");
                _iPackIndex = 0;
                MySystem.MyDebug.Log("Menu direct::" + _iPackIndex);
            }
        }
    }

    /// <summary>
    /// Callers set the static _iPackIndex themselves. Pages_UI needs entries up to index 10 for the
    /// buttons below. Page 5 is the only page that shows the upgrade camera.
    /// </summary>
    public void Enable_UI_Page(int _iPageIndex)
    {
        // Every page is tweened out, including the requested one, and only then is the target
        // activated, set to scale one and tweened in. An index outside Pages_UI throws after the
        // other pages are already hidden.
        for (int i = 0; i < Pages_UI.Length; i++)
        {
            Pages_UI[i].GetComponent<PageAnimHandler>().Call_TweenOut();
        }
        Pages_UI[_iPageIndex].gameObject.SetActive(true);
        Pages_UI[_iPageIndex].gameObject.transform.localScale = Vector3.one;
        Pages_UI[_iPageIndex].GetComponent<PageAnimHandler>().Call_TweenIn();
        if (_iPageIndex == 5)
        {
            UpgradeCam_Setup.SetActive(true);
        }
        else
        {
            UpgradeCam_Setup.SetActive(false);
        }
    }

    /// <summary>
    /// A name that matches no case still refreshes cash and plays the click sound.
    /// </summary>
    public void OnBtnClick(string Btn_Name)
    {
        CashUpdateManager.Instance.UpdateCash();
        switch (Btn_Name)
        {
            case "Btn_Play":
                {
                    Current_Page = PageMode.UPGRADE;
                    Enable_UI_Page(5);
                    // Back buttons reopen the page stored here. Btn_Packs, Btn_FreeCashSM and the
                    // rate buttons leave it unchanged. For example, Play stores 5, Packs shows
                    // page 3, and Btn_PacksBack reopens page 5.
                    _iPackIndex = 5;
                    MenuBlackBg.enabled = false;
                    PageScale_Sound.PlayDelayed(0.5f);
                    GunSelectionManger.Instance.CheckToShowPresentGun(GunSelectionManger.CurrentSelGun);
                    GunSelectionManger.Instance.Check_UnlockAllGuns();

                }
                break;
            case "Btn_Settings":
                {
                    Current_Page = PageMode.SETTING;
                    Enable_UI_Page(1);
                    _iPackIndex = 1;
                    PageScale_Sound.PlayDelayed(0.35f);
                }
                break;
            case "Btn_Store":
                {
                    Current_Page = PageMode.STORE;
                    Enable_UI_Page(2);
                    _iPackIndex = 2;
                    PageScale_Sound.PlayDelayed(0.5f);
                }
                break;
            case "Btn_LevelSelect":
                {
                    Current_Page = PageMode.LEVELSELECT;
                    Enable_UI_Page(4);
                    _iPackIndex = 4;
                    // The third visit raises the count to 3, offers popup 2 and resets the count
                    // to 0.
                    LevelsPage_Count = LevelsPage_Count + 1;
                    if (LevelsPage_Count >= 3)
                    {
                        UnlockPopups_Method(2);
                        LevelsPage_Count = 0;
                    }
                    PageScale_Sound.PlayDelayed(0.5f);
                }
                break;
            case "Btn_Packs":
                {
                    Current_Page = PageMode.SHOP;
                    Enable_UI_Page(3);
                    PageScale_Sound.PlayDelayed(0.5f);
                }
                break;
            case "Btn_Back_To_Menu":
                {
                    Current_Page = PageMode.MENU;
                    Enable_UI_Page(0);
                    _iPackIndex = 0;
                    MenuBlackBg.enabled = false;
                    PageScale_Sound.PlayDelayed(0.5f);
                }
                break;
            case "Btn_LSBack":
                {
                    Current_Page = PageMode.UPGRADE;
                    Enable_UI_Page(5);
                    _iPackIndex = 5;
                }
                break;
            case "Btn_PacksBack":
                {
                    Check_EnablePage();
                    MySystem.MyDebug.Log("pressed back");
                }
                break;
            case "Call_DB":
                {
                    DoubleReward_UI.GetComponent<PageAnimHandler>().Call_TweenIn();
                    // If the day's amount is 100, this reads "2x100 = 200 Coins", the same doubled
                    // value DailyBonusSuccess pays.
                    D_BonusMatter_Text.text = "2x" + DailyBonusPage.Instance.DailyCashAmount[DailyBonusPage.OuterIndex] + " = " + (DailyBonusPage.Instance.DailyCashAmount[DailyBonusPage.OuterIndex] * 2) + " Coins";
                    PageScale_Sound.PlayDelayed(0.5f);
                }
                break;
            case "Btn_FreeCashSM":
                {
                    Enable_UI_Page(6);
                }
                break;
            case "BtnBack_FreeCashSM":
                {
                    Check_EnablePage();
                }
                break;
            case "Btn_Rate":
                {
                    // Rate flow: page 9 asks, yes goes to page 10 and no goes to settings page 1.
                    // None of these update Current_Page or _iPackIndex.
                    Enable_UI_Page(9);
                }
                break;
            case "Btn_RateYes":
                {
                    Enable_UI_Page(10);
                }
                break;
            case "Btn_RateNo":
                {
                    Enable_UI_Page(1);
                }
                break;
        }
        // Runs after the switch for every name, including names that match no case.
        Click_Sound.Play();
    }

    void Check_EnablePage()
    {
        Enable_UI_Page(_iPackIndex);
    }

    /// <summary>
    /// 1 opens the guns popup unless the stored gun string equals the value GunsUnlocked_Success
    /// writes. 2 opens the levels popup while the stored level count is below TOTAL_LEVELS. 3 or
    /// more closes both. In every case, including a failed condition or a value of 0 or less, the
    /// scale sound still plays.
    /// </summary>
    public void UnlockPopups_Method(int _Popup_No)
    {
        if ((_Popup_No == 1) && (PlayerPrefs.GetString(StaticVariables.TotalUnlocked_Gun) != "11111"))
        {
            UnlockGuns_UI.GetComponent<PageAnimHandler>().Call_TweenIn();
            MySystem.MyDebug.Log("its here");
        }
        else if ((_Popup_No == 2) && (PlayerPrefs.GetInt(StaticVariables.prefs_Lvls) < LevelSelectionManager.TOTAL_LEVELS))
        {
            UnlockLevels_UI.GetComponent<PageAnimHandler>().Call_TweenIn();
        }
        else if (_Popup_No >= 3)
        {
            UnlockGuns_UI.GetComponent<PageAnimHandler>().Call_TweenOut();
            UnlockLevels_UI.GetComponent<PageAnimHandler>().Call_TweenOut();
        }
        PageScale_Sound.PlayDelayed(0.5f);
    }
    /// <summary>
    /// 1 shows the fifty popup, 2 the seventy popup, and 3 or more hides both. Other values only
    /// play the sound.
    /// </summary>
    public void DiscountPopups_Method(int _Popups_No)
    {
        if (_Popups_No == 1)
        {
            Fifty_DiscountPopup_UI.SetActive(true);
        }
        else if (_Popups_No == 2)
        {
            Seventy_DiscountPopup_UI.SetActive(true);
        }
        else if (_Popups_No >= 3)
        {
            Fifty_DiscountPopup_UI.SetActive(false);
            Seventy_DiscountPopup_UI.SetActive(false);
        }
        PageScale_Sound.PlayDelayed(0.5f);
    }


    /// <summary>
    /// Storing "Off" keeps the welcome popup from opening on later launches. The 500 coins are
    /// granted on every call.
    /// </summary>
    public void Claim_WelcomeBonus()
    {
        WelcomeBonusSel_UI.GetComponent<PageAnimHandler>().Call_TweenOut();
        if (OnceShow == "On")
        {
            OnceShow = "Off";
            PlayerPrefs.SetString(OnceShowString, OnceShow);
        }
        MySystem.MyDebug.Log("after play:onnce show::" + OnceShow);
        CashUpdateManager.Instance.SetCoins(500);
        OnBtnClick("Btn_Back_To_Menu");
        _iPackIndex = 0;
    }

    public void Claim_DoubleBonus()
    {
        // This only requests reward video 4. Coins are added in DailyBonusSuccess, and nothing
        // happens if no BtnAct_AdsRelated instance exists.
        if (BtnAct_AdsRelated.myScript)
        {
            //4 - for daily bonus
            BtnAct_AdsRelated.myScript.BtnAct_CallRewardVideo(4);
        }
    }

    public void DailyBonusSuccess()
    {
        DoubleReward_UI.GetComponent<PageAnimHandler>().Call_TweenOut();
        DailyBonus_UI.GetComponent<PageAnimHandler>().Call_TweenOut();
        Current_Page = PageMode.MENU;
        Enable_UI_Page(0);
        MenuBlackBg.enabled = false;
        _iPackIndex = 0;
        // Pays twice the day's amount, matching the text built for "Call_DB".
        CashUpdateManager.Instance.SetCoins(DailyBonusPage.Instance.DailyCashAmount[DailyBonusPage.OuterIndex] * 2);
    }

    /// <summary>
    /// Closing pays nothing. If the welcome popup was closed this way, OnceShow stays "On" and the
    /// popup returns on the next Start.
    /// </summary>
    public void BonusPopups_CloseBtn()
    {
        WelcomeBonusSel_UI.GetComponent<PageAnimHandler>().Call_TweenOut();
        DoubleReward_UI.GetComponent<PageAnimHandler>().Call_TweenOut();
        DailyBonus_UI.GetComponent<PageAnimHandler>().Call_TweenOut();
        OnBtnClick("Btn_Back_To_Menu");
        _iPackIndex = 0;
    }

    public void GunsUnlocked_Success()
    {
        // Writes the exact string UnlockPopups_Method compares against, so the guns popup stops
        // appearing.
        PlayerPrefs.SetString(StaticVariables.TotalUnlocked_Gun, "11111");
        GunSelectionManger.Instance.Btn_UnLockAll.SetActive(false);
        GunSelectionManger.Instance.Check_CurrentGun();
    }
    public void LevelUnlocked_Success()
    {
        // With every level unlocked, UnlockPopups_Method no longer shows the level popup.
        PlayerPrefs.SetInt(StaticVariables.prefs_Lvls, LevelSelectionManager.TOTAL_LEVELS);
        LevelSelectionManager.Instance.Btn_UnLockAll.SetActive(false);
        LevelSelectionManager.Instance.CheckLocksLevels();
    }
}
