/*
 * Runs the level-complete screen: it works out the coin reward, pays it, saves the best star
 * rating for the selected level and animates the stars and a flying-coins effect. Awake shrinks
 * the three stars to nothing, and Start makes sure the saved star string exists. Check_Stars then
 * does the scoring and schedules ShowScoreTween. If the player watches a rewarded video,
 * DoubleRewardSuccess pays the reward again and replays the coin tween. Star ratings are kept in
 * one PlayerPrefs string with a digit per level.
 */
using UnityEngine;

public class LevelComplete_Tween : MonoBehaviour {


    /// <summary>
    /// Set in Awake; if several instances wake, the last one to wake wins.
    /// </summary>
    public static LevelComplete_Tween Instance;

    // Score texts,,text
    public UnityEngine.UI.Text Comp_Condition_Text, LevelScore_Text, TimeScore_Text, TotalScore_Text;

    // my cond texts
    public string[] MyCondText;

    public UnityEngine.UI.Image[] Stars;

    /// <summary>
    /// TotalReward is added to coins in Check_Stars; DoubleRewardSuccess adds it once more and
    /// shows it doubled.
    /// </summary>
    public int LevelReward,TimeReward, TotalReward;

        public GameObject AnimCoinsScore_Setup,Obj_TweenAnim,ShineImage, DoubleReward_Btn;

    /// <summary>
    /// Working copy of the saved star string, one char per level; Check_Stars edits it and writes
    /// it back.
    /// </summary>
    public char[] tempstars;

    void Awake() {

        Instance = this;


        //Setting stars default to zero
        Stars[0].gameObject.transform.localScale = new Vector3(0, 0, 0);
        Stars[1].gameObject.transform.localScale = new Vector3(0, 0, 0);
        Stars[2].gameObject.transform.localScale = new Vector3(0, 0, 0);

    }



    void Start() {


        // Creates the star string on first run with fifty '0' chars, one per level.
        if (!PlayerPrefs.HasKey(StaticVariables.LevelStarsNew)) {
            // Written only when the key is missing, so saved ratings survive later launches.
            PlayerPrefs.SetString(StaticVariables.LevelStarsNew, "00000000000000000000000000000000000000000000000000");
        }

        AnimCoinsScore_Setup.SetActive(false);

    }


    //Checking for 3 or 2 stars acc to the condition
    public void Check_Stars() {

    


        // Each bottle left pays 50 and each counted second pays 20. The int cast binds to
        // TimeInSec before the multiply, so 4 bottles and a TimeInSec of 37.8 give 200 + 740 =
        // 940.
        LevelReward = GameManager.Bottles_Present*50;

        TimeReward = (int)TimerScript.myScript.TimeInSec*20;

        TotalReward = LevelReward + TimeReward;


        MySystem.MyDebug.Log("Score:: " + LevelReward + "Time:: " + TimeReward+"Total:: "+TotalReward);


        CashUpdateManager.Instance.UpdateCash();

        // Pays the reward now, before any animation runs, so the coins are kept even if the screen
        // closes before the tweens finish.
        CashUpdateManager.Instance.AddCoins(TotalReward);


        LevelScore_Text.text = string.Empty + LevelReward.ToString();

        TimeScore_Text.text = string.Empty + TimeReward.ToString();

        TotalScore_Text.text = string.Empty + TotalReward.ToString();

        tempstars = PlayerPrefs.GetString(StaticVariables.LevelStarsNew).ToCharArray();

        MySystem.MyDebug.Log("selectlevle::" + StaticVariables.my_levelSelected );


        // Levels are 1-based, so level 1 is char 0. A stored 0 or 1 becomes '1' here, and the
        // branches below then raise it to 2 or 3.
        if (TypeCasting.CharToInt(tempstars[(StaticVariables.my_levelSelected) - 1]) <= 1) {

            tempstars[(StaticVariables.my_levelSelected) - 1] = '1';
            PlayerPrefs.SetString(StaticVariables.LevelStarsNew, new string(tempstars));
        }


        //Checking left sec with total time.If it is greater than half value of total time-then 3 stars else 2 stars
        if (TimerScript.myScript.Sec >= GameManager.Instance.Time_values[GameManager.Level_Present - 1]/2) {

            // With a 120 s limit, 60 s left still earns three stars and 59 s earns two.
            MySystem.MyDebug.Log("----Perfect Game Got 3 Stars" + TimerScript.myScript.Sec + "Time::: " + GameManager.Instance.Time_values[GameManager.Level_Present - 1]);

            //scaling the stars
            iTween.ScaleTo(Stars[0].gameObject, iTween.Hash("x", 1,
                                                                 "y", 1,
                                                                 "z", 1,
                                                                 "time", 0.8f,
                                                                 "delay", 1f,
                                                                 "easetype", iTween.EaseType.easeOutElastic));

            iTween.ScaleTo(Stars[1].gameObject, iTween.Hash("x", 1,
                                                                 "y", 1,
                                                                 "z", 1,
                                                                 "time", 0.8f,
                                                                 "delay", 1.25,
                                                                 "easetype", iTween.EaseType.easeOutElastic));

            // The third star is scaled only in this branch; on a two-star finish it stays at the
            // zero scale set in Awake.
            iTween.ScaleTo(Stars[2].gameObject, iTween.Hash("x", 1,
                                                                 "y", 1,
                                                                 "z", 1,
                                                                 "time", 0.8f,
                                                                 "delay", 1.5,
                                                                 "easetype", iTween.EaseType.easeOutElastic));



            //Setting the condition
            Comp_Condition_Text.text = string.Empty + MyCondText[0].ToString();

            //Saving Stars--- For the perticular level into array;getting from playerprefs
            if (TypeCasting.CharToInt(tempstars[(StaticVariables.my_levelSelected) - 1]) <= 3) {

                tempstars[(StaticVariables.my_levelSelected) - 1] = '3';
                PlayerPrefs.SetString(StaticVariables.LevelStarsNew, new string(tempstars));
            }



        } else {

            MySystem.MyDebug.Log("----Got 2 Stars");
            //Scalling the Stars
            iTween.ScaleTo(Stars[0].gameObject, iTween.Hash("x", 1,
                                                                "y", 1,
                                                                "z", 1,
                                                                "time", 0.8f,
                                                                "delay", 1f,
                                                                "easetype", iTween.EaseType.easeOutElastic));

            iTween.ScaleTo(Stars[1].gameObject, iTween.Hash("x", 1,
                                                                 "y", 1,
                                                                 "z", 1,
                                                                 "time", 0.8f,
                                                                 "delay", 1.25f,
                                                                 "easetype", iTween.EaseType.easeOutElastic));

            //Setting the condition
            Comp_Condition_Text.text = string.Empty + MyCondText[1].ToString();

            //Saving stars --- For the perticular level into array;getting from playerprefs

            if (TypeCasting.CharToInt(tempstars[(StaticVariables.my_levelSelected) - 1]) <= 2) {

                // A stored 3 fails the test above and is kept, so a later two-star finish never
                // lowers a level's best rating.
                tempstars[(StaticVariables.my_levelSelected) - 1] = '2';

                PlayerPrefs.SetString(StaticVariables.LevelStarsNew, new string(tempstars));
            }



        }


        MySystem.MyDebug.Log("Left Sec:: " + TimerScript.myScript.Sec);
        MySystem.MyDebug.Log("Level " + StaticVariables.my_levelSelected + " Stars : " + tempstars[(StaticVariables.my_levelSelected) - 1]);



        // The one-second delay lines the sound up with the first star, which starts growing after
        // 1 s.
        GameManager.Instance.PageScale_Sound.PlayDelayed(1);


        //Calling Coins Tweeen
        Invoke("ShowScoreTween",1.75f);


    }




    /// <summary>
    /// Can run twice for one level, once after the stars and again after a doubled reward; each run
    /// shows the coins already added.
    /// </summary>
    void ShowScoreTween() {

        AnimCoinsScore_Setup.SetActive(true);

        // The three tweens overlap: the effect pops in from zero over 0.5 s, flies to a fixed
        // local point from 0.75 s to 1.5 s, and shrinks away from 1.2 s, so the coins vanish as
        // they land.
        iTween.ScaleFrom(Obj_TweenAnim.gameObject, iTween.Hash("Scale", Vector3.zero,
                                                                    "delay", 0f,
                                                                    "time", 0.5f,
                                                                    "islocal", true,
                                                                    "easetype", iTween.EaseType.spring));





        iTween.MoveTo(Obj_TweenAnim.gameObject, iTween.Hash("x", 310f,
                                                                 "y", 225f,
                                                                 "z", 0f,
                                                                "delay", 0.75f,
                                                              "time", 0.75f,
                                                              "islocal", true,
                                                                "easetype", iTween.EaseType.linear));

        iTween.ScaleTo(Obj_TweenAnim.gameObject, iTween.Hash("Scale", Vector3.zero,
                                                                    "delay", 1.2f,
                                                                    "time", 0.5f,
                                                                    "islocal", true,
                                                                    "easetype", iTween.EaseType.linear));

        // The shown cash updates 1.25 s later so the tween can finish first.
        CashUpdateManager.Instance.Invoke("UpdateCash", 1.25f);
    }



    void Update() {

        // Spins the shine 2 degrees per frame, and only while the game is in LevelComplete.
        if (GameManager.Instance.Check_GameState == GameManager.GameStates.LevelComplete) {

            ShineImage.gameObject.transform.Rotate(0, 0, -2f);
        }
       

    }


    //Double Score ,On-- MButton onClick Event
    public void DoubleScore_Reward_M() {


        // Only asks for a rewarded video; the doubling itself happens in DoubleRewardSuccess.
        BtnAct_AdsRelated.myScript.BtnAct_CallRewardVideo(3);

    }


    //Double the earned reward if player choose to watch ad vedio
    public void DoubleRewardSuccess() {

        // Time 0 snaps the coin effect back to a fixed local start, so ShowScoreTween can fly it
        // again from there.
        iTween.MoveTo(Obj_TweenAnim.gameObject, iTween.Hash("x", 91f,
                                                                 "y", -41f,
                                                                 "delay", 0f,
                                                              "time", 0f,
                                                              "islocal", true,
                                                                "easetype", iTween.EaseType.linear));

        // ShowScoreTween left the effect at zero scale, so it is grown back to full size here.
        iTween.ScaleTo(Obj_TweenAnim.gameObject, iTween.Hash("Scale", Vector3.one,
                                                                 "delay", 1f,
                                                                 "time", 0.5f,
                                                                 "islocal", true,
                                                                 "easetype", iTween.EaseType.linear));

        // Turns the button off after a successful video so it can't be pressed again on this
        // screen.
        DoubleReward_Btn.GetComponent<UnityEngine.UI.Button>().interactable = false;

        MySystem.MyDebug.Log("watch vid double");
        // The reward is paid once more, so the level pays twice its reward in all.
        CashUpdateManager.Instance.AddCoins(TotalReward);
        // The doubled value is only for display: with 940 earned, another 940 is paid and the text
        // shows 1880. Doubling before AddCoins would pay 1880 more instead.
        TotalReward = TotalReward * 2;

        TotalScore_Text.text = string.Empty + TotalReward.ToString();

        Invoke("ShowScoreTween", 1);

        // The sound lands at 0.75 s, just before the replayed coin tween starts at 1 s.
        GameManager.Instance.TimeEndDisk_Sound.PlayDelayed(0.75f);
    }
}
