/*
 * Runs one shooting level from start to end. Awake reads the chosen level and gun from
 * StaticVariables, shows only that level's object, starts its music and weather effect, and sets
 * the crosshair. Start then loads that level's time, bullet and bottle targets and shows the
 * challenge panel; play begins when ShowChallengesGo_M starts the timer. Check_GameState gates the
 * flow: shooting works only in InGame, and LevelComplete_M, LevelFail_M and the resume-popup
 * methods return at once unless the state already holds their matching value. Timer, shooter and
 * ad objects are reached through their static instances.
 */
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine;
using MySystem;
using System.Linq;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// InGame and Pause are set by Start and the pause buttons, Resume is the state the
    /// resume-popup methods require, and LevelFail and LevelComplete are set just before their
    /// end-of-level methods run.
    /// </summary>
    public enum GameStates
    {
        None,
        LevelFail,
        LevelComplete,
        InGame,
        Pause,
        Resume
    }

    public GameStates Check_GameState;
    public static GameManager Instance;                   //make game manager static type & public to access it; Anywhere using "Game Manager"
    public GameObject Controls_UI, LevelComp_UI, LevelFail_UI, Pause_UI, TimerResume_UI, BulletsResume_UI, InstructionsPage_UI, ChallengeeShow_UI,
                         RatePopupShow_UI, SharePopupShow_UI;
    public GameObject[] Levels;                             //Level handling
    /// <summary>
    /// Static, so other scripts can read them without the instance; Level_Present and Gun_Present
    /// are 1-based and are used minus one as array indexes.
    /// </summary>
    public static int Level_Present, Gun_Present, Bullets_Present, Bottles_Present;
    /// <summary>
    /// Entry i belongs to level i + 1, so level 3 reads Time_values[2]; each per-level array needs
    /// at least as many entries as the highest level played.
    /// </summary>
    public int[] Time_values;                               //time array
    public int[] Bullets_Values;                            //Bullets array
    public int[] BottlesPerLevels_Values;                   //bottles array
    /// <summary>
    /// Local copy of the HelpIsDone pref, read and written in ShowChallengesGo_M.
    /// </summary>
    int ShowHelp;
    public Text BottlesShow_Text, BulletsShow_Text, ResumeBulletsMatter_Text, AskTimeResume_Text;       //Text fileds from HUD Text
    /// <summary>
    /// Compared with the level's bottle target in Check_Targets and used in ResumePopups_M to work
    /// out the bullets still needed.
    /// </summary>
    public int ShotBottlesCount;                            //Shot Bottle Count
    /// <summary>
    /// Seconds that replace the timer's remaining time when a time resume succeeds; also shown on
    /// the time resume popup.
    /// </summary>
    public int RequireTimers_Float;                       //Ask for more Time count in Seconds

    /// <summary>
    /// Set in ResumePopups_M to the bottles still to hit, and handed to the shooter as its ammo
    /// when a bullet resume succeeds.
    /// </summary>
    public int BulletsRequireExra_Int;                             //Ask for More caliber count in Seconds
    public GameObject BreakPrefab, BoomObj;
    public Image Aim_CrossHair_Img;
    /// <summary>
    /// Indexed by Gun_Present minus one, so it needs an entry for every gun number that can be
    /// selected.
    /// </summary>
    public Sprite[] CrossHairs;

    [Header("Audios")]
    public AudioSource VillageBG_Sound;
    public AudioSource CityBG_Sound;
    public AudioSource SnowBG_Sound;
    public AudioSource DesertBG_Sound;
    public AudioSource Click_Sound;
    public AudioSource TimerBeepAlaram_Sound;
    public AudioSource TimeEndDisk_Sound;
    public AudioSource GlassBreak_Sound;
    public AudioSource GlassFallDown_Sound;
    public AudioSource PageScale_Sound;
    public AudioSource LevelFail_Sound, LevelComp_Sound;
    [Header("Effects")]
    public GameObject SnowEffect;
    public GameObject G_Leaf;
    public GameObject R_Leaf;
    public GameObject Y_Leaf;

    /// <summary>
    /// Holds which resume popup asked for the reward video (0 bullets, 1 time), so ResumeSuccess
    /// knows what to grant.
    /// </summary>
    public int _count;
    public Text BottValHit_Text, TimValHit_Text, BultValHit_Text;
    [Header("Testing")]
    public int TestLevel;
    public int TestGun;

    /// <summary>
    /// Level and gun are applied here because Start and SetTargetValues index arrays with
    /// Level_Present. Time.timeScale is shared by every scene, so it is set back to 1 here in case
    /// a paused scene left it at 0.
    /// </summary>
    void Awake()
    {
        Instance = this;                                                        //instantiate GameManager in Awake or Start method 

        Selected_Level_Enable();
        Selected_Gun_Enable();

        Time.timeScale = 1;
    }

    void Start()
    {
        Check_GameState = GameStates.InGame;
        // SetTargetValues must run before ShowChallengesComes_M, which shows Bottles_Present and
        // Bullets_Present.
        SetTargetValues();
        ShowChallengesComes_M();

        if (MyAdsManager.myScript)
        {
            MyAdsManager.myScript.Call_Interistial(MyAdsManager.GameStates.InGame, 0, Level_Present);
        }
    }
    void Update()
    {
        // The F key or the right mouse button fires; Shoot_Now ignores the input outside InGame.
        if (Input.GetKeyDown(KeyCode.F) || Input.GetMouseButtonDown(1))
        {
            Shoot_Now();
        }
    }

    /// <summary>
    /// Loads the level's targets from the inspector arrays. The timer gets its seconds but stays
    /// stopped until SetPagesInitial runs when the challenge panel closes.
    /// </summary>
    void SetTargetValues()
    {
        TimerScript.myScript.TimeInSec = Time_values[Level_Present - 1];
        TimerScript.myScript.TimerCanRun = false;
        MyDebug.Log("timee" + Time_values[Level_Present - 1]);

        Bullets_Present = Bullets_Values[Level_Present - 1];
        BulletsShow_Text.text = "" + Bullets_Present.ToString();
        MyDebug.Log("bullets" + Bullets_Values[Level_Present - 1]);

        Bottles_Present = BottlesPerLevels_Values[Level_Present - 1];
        MyDebug.Log("bottles" + BottlesPerLevels_Values[Level_Present - 1]);

        // Shows only the target here; Check_Targets later rewrites this text as shot/target, for
        // example "3/10".
        BottlesShow_Text.text = "" + BottlesPerLevels_Values[Level_Present - 1].ToString();
    }

    void SetPagesInitial()
    {
        TimerScript.myScript.TimerCanRun = true;
        Controls_UI.SetActive(true);
        Pause_UI.SetActive(false);
    }

    /// <summary>
    /// StaticVariables.my_levelSelected must lie between 1 and Levels.Length, or the index below
    /// throws.
    /// </summary>
    void Selected_Level_Enable()
    {
        Level_Present = StaticVariables.my_levelSelected;
        // Every level object is switched off first, so only the selected one stays active.
        for (int i = 0; i < Levels.Length; i++)
        {
            Levels[i].SetActive(false);
        }
        MyDebug.Log("present level:: " + Level_Present);
        Levels[Level_Present - 1].SetActive(true);
        //load levels with changing of conditions
        ON_LevelsProperties();
    }
    /// <summary>
    /// The first list that contains the level decides; a level in none of them gets no music and no
    /// effect. City levels get music only, and ShowEffect is not called, so the effect objects keep
    /// the active state they already had.
    /// </summary>
    void ON_LevelsProperties()
    {
        //for Snow Levels enable Snowing and music
        if (StaticVariables.SnowLevels.Contains(Level_Present))
        {
            SnowBG_Sound.Play();
            ShowEffect(1);
        }
        else if (StaticVariables.VillageLevels.Contains(Level_Present))
        {
            VillageBG_Sound.Play();
            ShowEffect(2);
        }
        else if (StaticVariables.CityLevels.Contains(Level_Present))
        {
            CityBG_Sound.Play();
        }
        else if (StaticVariables.DesertLevels.Contains(Level_Present))
        {
            DesertBG_Sound.Play();
            ShowEffect(4);
        }
    }
    void Selected_Gun_Enable()
    {
        Gun_Present = StaticVariables.my_gunSelected;
        Aim_CrossHair_Img.sprite = CrossHairs[Gun_Present - 1];
        MyDebug.Log("present gun:: " + Gun_Present);
    }

    /// <summary>
    /// Called after a hit. With a target of 10, the tenth bottle makes 10 &gt;= 10 true. The state
    /// switches to LevelComplete at once, so Shoot_Now stops firing during the half-second before
    /// LevelComplete_M runs.
    /// </summary>
    public void Check_Targets()
    {
        //check for Bottles && bullets
        BottlesShow_Text.text = "" + ShotBottlesCount + "/" + BottlesPerLevels_Values[Level_Present - 1].ToString();
        if (ShotBottlesCount >= BottlesPerLevels_Values[Level_Present - 1])
        {
            Check_GameState = GameStates.LevelComplete;

            // If another method changes the state during this delay, LevelComplete_M sees it and
            // returns without doing anything.
            Invoke("LevelComplete_M", 0.5f);

            MyDebug.Log("gameState:: " + Check_GameState);
        }
    }

    /// <summary>
    /// All four background tracks are stopped, because nothing records which one
    /// ON_LevelsProperties started.
    /// </summary>
    public void LevelComplete_M()
    {
        if (Check_GameState != GameStates.LevelComplete)
            return;
        else
        {
            LevelComp_Sound.Play();
            SnowBG_Sound.Stop();
            VillageBG_Sound.Stop();
            CityBG_Sound.Stop();
            DesertBG_Sound.Stop();

            Controls_UI.SetActive(false);
            TimerScript.myScript.TimerCanRun = false;
            LevelComp_UI.GetComponent<PageAnimHandler>().Call_TweenIn();
            LevelComplete_Tween.Instance.Check_Stars();

            // Progress only advances when the level just beaten is the highest unlocked one, so
            // replaying an earlier level unlocks nothing. Level_Present may then hold the next level,
            // so the rate and share checks below pass my_levelSelected, the level just beaten.
            if (PlayerPrefs.GetInt(StaticVariables.prefs_Lvls) <= Level_Present)
            {
                // Worked case: the saved value is 3 and level 3 is beaten, so 3 <= 3 holds, the
                // pref becomes 4 and Level_Present becomes 4. Replaying level 2 gives 3 <= 2, so
                // nothing changes.
                PlayerPrefs.SetInt(StaticVariables.prefs_Lvls, PlayerPrefs.GetInt(StaticVariables.prefs_Lvls) + 1);
                Level_Present = PlayerPrefs.GetInt(StaticVariables.prefs_Lvls);
            }

            // Runs after Level_Present may have advanced: beating level 4 for the first time gives
            // Level_Present 5, which matches the "2nd" check.
            Achievements_Unlock_InGame();

            if (MyAdsManager.myScript)
            {
                MyAdsManager.myScript.Call_Interistial(MyAdsManager.GameStates.LC, 1.5f, Level_Present);
                MyAdsManager.myScript.CheckFor_Rate(StaticVariables.my_levelSelected, 1);
                MyAdsManager.myScript.CheckFor_Share(StaticVariables.my_levelSelected, 1);
                MyAdsManager.myScript.Check_AchUnlock();
                MyAdsManager.myScript.FabricEvents(MyAdsManager.TrackingEvents.ReachedLevel, Level_Present);
            }
        }
    }
    /// <summary>
    /// Same shutdown as LevelComplete_M but without progress. It needs Check_GameState set to
    /// LevelFail first, as CloseBtn_ResumePopups_M does.
    /// </summary>
    public void LevelFail_M()
    {
        if (Check_GameState != GameStates.LevelFail)
            return;
        else
        {
            LevelFail_Sound.Play();
            SnowBG_Sound.Stop();
            VillageBG_Sound.Stop();
            CityBG_Sound.Stop();
            DesertBG_Sound.Stop();

            Controls_UI.SetActive(false);
            TimerScript.myScript.TimerCanRun = false;
            LevelFail_UI.GetComponent<PageAnimHandler>().Call_TweenIn();
            LevelFail_Tween.Instance.AtStart();

            if (MyAdsManager.myScript)
            {
                MyAdsManager.myScript.Call_Interistial(MyAdsManager.GameStates.LF, 1.5f, Level_Present);
            }
        }
    }

    /// <summary>
    /// myPopup 0 offers more bullets and 1 offers more time. Any other value only stops the
    /// controls and the timer and plays the sound.
    /// </summary>
    public void ResumePopups_M(int myPopup)
    {
        if (Check_GameState != GameStates.Resume)
            return;
        else
        {
            Controls_UI.SetActive(false);
            TimerScript.myScript.TimerCanRun = false;
            TimeEndDisk_Sound.Play();
            if (myPopup == 0)
            {
                BulletsResume_UI.SetActive(true);
                BulletsResume_UI.GetComponent<PageAnimHandler>().Call_TweenIn();

                // Bottles still to hit: a target of 10 with 7 shot gives 3, which is the bullet
                // count offered and later granted.
                BulletsRequireExra_Int = BottlesPerLevels_Values[Level_Present - 1] - ShotBottlesCount;
                ResumeBulletsMatter_Text.text = "You need " + BulletsRequireExra_Int + " Bullet(s) to complete your target";
                MyDebug.Log("Bottles Present" + Bottles_Present);
                MyDebug.Log("Bullets::Need" + BulletsRequireExra_Int);
            }
            else if (myPopup == 1)
            {
                TimerResume_UI.SetActive(true);
                TimerResume_UI.GetComponent<PageAnimHandler>().Call_TweenIn();
                AskTimeResume_Text.text = "" + RequireTimers_Float + " Sec";
            }
        }
    }
    /// <summary>
    /// Declining a resume offer ends the level. The state moves to LevelFail before LevelFail_M is
    /// called, because that method returns unless the state is LevelFail. Both popups are tweened
    /// out whichever one is open.
    /// </summary>
    public void CloseBtn_ResumePopups_M()
    {
        if (Check_GameState != GameStates.Resume)
            return;
        else
        {
            Check_GameState = GameStates.LevelFail;
            BulletsResume_UI.GetComponent<PageAnimHandler>().Call_TweenOut();
            TimerResume_UI.GetComponent<PageAnimHandler>().Call_TweenOut();

            LevelFail_M();
        }
    }

    /// <summary>
    /// Stores the popup type before asking for reward video 2, because ResumeSuccess reads _count
    /// to decide what to grant.
    /// </summary>
    public void Success_ResumePopups_M(int myPopUp)
    {
        _count = myPopUp;
        if (BtnAct_AdsRelated.myScript)
        {
            BtnAct_AdsRelated.myScript.BtnAct_CallRewardVideo(2);
        }
    }

    /// <summary>
    /// Grants the resume. Branch 0 gives the shooter exactly the bullets still needed, for example
    /// 3. Branch 1 replaces the remaining time with RequireTimers_Float instead of adding to it.
    /// Both end in InGame, so Shoot_Now fires again.
    /// </summary>
    public void ResumeSuccess()
    {
        Time.timeScale = 1;
        if (_count == 0)
        {
            // Bullets_Present takes the level's bottle target, while the shooter's ammo and the
            // HUD get the smaller count still needed.
            Bullets_Present = Bottles_Present;
            genericShooter.Instance.currentammo = BulletsRequireExra_Int;
            BulletsShow_Text.text = "" + BulletsRequireExra_Int.ToString();
            BulletsResume_UI.GetComponent<PageAnimHandler>().Call_TweenOut();
            MyDebug.Log("Bottles Present" + Bottles_Present);
            TimerScript.myScript.TimerCanRun = true;
        }
        else if (_count == 1)
        {
            TimerScript.myScript.TimeInSec = RequireTimers_Float;
            Controls_UI.SetActive(true);
            TimerScript.myScript.TimerCanRun = true;
            TimerResume_UI.GetComponent<PageAnimHandler>().Call_TweenOut();
        }
        Check_GameState = GameStates.InGame;
        Controls_UI.SetActive(true);
        Pause_UI.SetActive(false);
    }

    //when player wants to pause the game
    public void PuaseCome_M()
    {
        Click_Sound.Play();
        Check_GameState = GameStates.Pause;
        Controls_UI.SetActive(false);
        Pause_UI.SetActive(true);
        // Besides freezing time-scaled updates, the Pause state makes Shoot_Now ignore fire input.
        Time.timeScale = 0;
    }
    /// <summary>
    /// Undoes each step of PuaseCome_M: the state goes back to InGame and the scale to 1.
    /// </summary>
    public void PuaseGo_M()
    {
        Click_Sound.Play();
        Check_GameState = GameStates.InGame;
        Controls_UI.SetActive(true);
        Pause_UI.SetActive(false);
        Time.timeScale = 1;
    }

    /// <summary>
    /// Clears the per-level resume flags, stores the menu scene name in StaticVariables.LoadScene,
    /// and loads LoadingScene asynchronously.
    /// </summary>
    public void HomeBtn_Pressed()
    {
        Time.timeScale = 1;
        Click_Sound.Play();
        StaticVariables.Once_BulletResume = false;
        StaticVariables.Once_TimeResume = false;
        StaticVariables._iShowUpgrade = 0;
        StaticVariables.LoadScene = "MenuScene";
        SceneManager.LoadSceneAsync("LoadingScene");
    }
    public void HomeBtnPause_Pressed()
    {
        // The time scale is restored before Invoke, because Invoke counts scaled time and would
        // never fire while the pause holds the scale at 0.
        Time.timeScale = 1;
        if (MyAdsManager.myScript)
        {
            MyAdsManager.myScript.Call_Interistial(MyAdsManager.GameStates.LF, 0.25f, Level_Present);
        }
        Invoke("HomeBtn_Pressed", 0.1f);
    }
    public void RetryBtnPauseLoadScene()
    {
        // Same reason as in HomeBtnPause_Pressed: the scale must be 1 for the delayed LoadScene to
        // fire.
        Time.timeScale = 1;
        if (MyAdsManager.myScript)
        {
            MyAdsManager.myScript.Call_Interistial(MyAdsManager.GameStates.LF, 0.25f, Level_Present);
        }
        Invoke("LoadScene", 0.1f);
    }

    /// <summary>
    /// Like HomeBtn_Pressed, except that _iShowUpgrade is set to 1 instead of 0.
    /// </summary>
    public void NextLevels_M()
    {
        Click_Sound.Play();
        StaticVariables.Once_BulletResume = false;
        StaticVariables.Once_TimeResume = false;

        StaticVariables._iShowUpgrade = 1;
        StaticVariables.LoadScene = "MenuScene";
        SceneManager.LoadSceneAsync("LoadingScene");
    }

    public void Shoot_Now()
    {
        if (Check_GameState == GameStates.InGame)
        {
            genericShooter.Instance.fire();
        }
    }

    /// <summary>
    /// Reloads the scene that is open now, clearing the resume flags so they start false in the
    /// retried level.
    /// </summary>
    public void LoadScene()
    {
        Time.timeScale = 1;
        Click_Sound.Play();
        StaticVariables.Once_BulletResume = false;
        StaticVariables.Once_TimeResume = false;
        Application.LoadLevel(Application.loadedLevel);
    }

    /// <summary>
    /// The break prefab appears one unit above the bottle with its local rotation, and takes the
    /// bottle's parent and local scale so it matches the bottle in size. It is tinted with colr and
    /// destroyed after one second. BoomObj only holds the latest one.
    /// </summary>
    public void InstanPrefabBroke(GameObject _BottleObj, Color colr)
    {
        BoomObj = Instantiate(BreakPrefab, new Vector3(_BottleObj.transform.position.x, _BottleObj.transform.position.y + 1f, _BottleObj.transform.position.z),
            _BottleObj.transform.localRotation).gameObject;
        BoomObj.transform.parent = _BottleObj.gameObject.transform.parent;
        BoomObj.transform.localScale = _BottleObj.gameObject.transform.localScale;
        //pieces effect
        BoomObj.GetComponent<PiecesEffect>().ShowSameMat(colr);
        Destroy(BoomObj, 1);
    }

    /// <summary>
    /// All four effects are switched off first, then 1 snow, 2 green leaves, 3 red leaves or 4
    /// yellow leaves is switched on; any other value leaves all of them off.
    /// </summary>
    void ShowEffect(int _effect)
    {
        SnowEffect.SetActive(false);
        G_Leaf.SetActive(false);
        R_Leaf.SetActive(false);
        Y_Leaf.SetActive(false);

        switch (_effect)
        {
            case 1:
                SnowEffect.SetActive(true);
                break;
            case 2:
                G_Leaf.SetActive(true);
                break;
            case 3:
                R_Leaf.SetActive(true);
                break;
            case 4:
                Y_Leaf.SetActive(true);
                break;
        }
    }

    /// <summary>
    /// Hides the controls while the challenge panel shows the level's bottle, time and bullet
    /// targets.
    /// </summary>
    void ShowChallengesComes_M()
    {
        Controls_UI.SetActive(false);
        ChallengeeShow_UI.SetActive(true);
        BottValHit_Text.text = "" + Bottles_Present.ToString();
        TimValHit_Text.text = "" + Time_values[Level_Present - 1].ToString();
        BultValHit_Text.text = "" + Bullets_Present.ToString();
    }
    /// <summary>
    /// Closing the challenge panel starts play. The help page appears while the HelpIsDone pref is
    /// 0 or unset (GetInt returns 0 then); storing 1 afterwards keeps it from showing again.
    /// </summary>
    public void ShowChallengesGo_M()
    {
        ChallengeeShow_UI.SetActive(false);
        Time.timeScale = 1;
        SetPagesInitial();
        ShowHelp = PlayerPrefs.GetInt(StaticVariables.HelpIsDone);
        if (ShowHelp <= 0)
        {
            InstructionsPage_UI.SetActive(true);
            ShowHelp += 1;
            PlayerPrefs.SetInt(StaticVariables.HelpIsDone, ShowHelp);
        }
    }

    /// <summary>
    /// Pop 0 opens the share popup and 1 opens the rate popup; other values do nothing.
    /// </summary>
    public void Call_RateShare_PopUps(int Pop)
    {
        if (Pop == 0)
        {
            SharePopupShow_UI.GetComponent<PageAnimHandler>().Call_TweenIn();
        }
        else if (Pop == 1)
        {
            RatePopupShow_UI.GetComponent<PageAnimHandler>().Call_TweenIn();
        }
    }

    public void CallOut_RateShare_PopUps(int Pop)
    {
        if (Pop == 0)
        {
            SharePopupShow_UI.GetComponent<PageAnimHandler>().Call_TweenOut();
        }
        else if (Pop == 1)
        {
            RatePopupShow_UI.GetComponent<PageAnimHandler>().Call_TweenOut();
        }
    }

    /// <summary>
    /// Button keys arrive as strings, and unknown keys are ignored. Share only logs, and Rate opens
    /// the Google Play page built from this app's identifier.
    /// </summary>
    public void OnBtnClick(string _str)
    {
        switch (_str)
        {
            case "ShareClick":
                MyDebug.Log("share clicked");
                break;

            case "RateClick":
                MyDebug.Log("rate clicked");
                Application.OpenURL("https://play.google.com/store/apps/details?id=" + Application.identifier);
                break;

            case "Close_SharePopup":
                SharePopupShow_UI.GetComponent<PageAnimHandler>().Call_TweenOut();
                break;

            case "Close_RatePopup":
                RatePopupShow_UI.GetComponent<PageAnimHandler>().Call_TweenOut();
                break;
        }
    }

    /// <summary>
    /// Only logs achievements for levels 1, 5, 10, 20, 30 and 40; the 3rd, 5th, 7th and 9th come
    /// from gun unlocks in GunSelectionManger.Achievements_Unlock_Upgrade.
    /// </summary>
    public void Achievements_Unlock_InGame()
    {
        if (Level_Present == 1)
        {//1st
            MyDebug.Log("---- 1st Ach Unlocked");
        }

        if (Level_Present == 5)
        {//2nd
            MyDebug.Log("---- 2nd Ach Unlocked");
        }

        if (Level_Present == 10)
        {//4th
            MyDebug.Log("---- 4th Ach Unlocked");
        }

        if (Level_Present == 20)
        {//6th
            MyDebug.Log("---- 6th Ach Unlocked");
        }

        if (Level_Present == 30)
        {//8th
            MyDebug.Log("---- 8th Ach Unlocked");
        }

        if (Level_Present == 40)
        {//10th
            MyDebug.Log("---- 10th Ach Unlocked");
        }
    }

    /// <summary>
    /// Copies the inspector test values into the selection that the next Awake reads.
    /// </summary>
    public void Test_LevelsAndGuns()
    {
        StaticVariables.my_levelSelected = TestLevel;
        StaticVariables.my_gunSelected = TestGun;
    }


}
