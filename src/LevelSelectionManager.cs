/*
 * Drives the level-selection screen. Start makes sure the unlocked-level count exists in
 * PlayerPrefs, collects each level button under Parent_Levels with its number text and lock image,
 * numbers them, and shows or hides locks by that count. LevelSelected opens the game through the
 * loading scene, for unlocked levels only. HighLight scrolls the list toward the highest unlocked
 * level and may show an interstitial ad.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelSelectionManager : MonoBehaviour {
    public static LevelSelectionManager Instance;

    public List<GameObject> Levels_List;
    public List<UnityEngine.UI.Text> Numbers_List;
    public List<UnityEngine.UI.Image> Lockobj_List;

    public GameObject Parent_Levels, Btn_UnLockAll;

    /// <summary>
    /// Copy of the saved unlocked count, read once in Start and used by HighLight.
    /// </summary>
    public static int UnlockedLvlNumbr;

    public UnityEngine.UI.Scrollbar levelsScrollbar;

    private float DragVal;

    private int LevelNo = 1;

    public const int TOTAL_LEVELS = 50;

    // Use this for initialization
    void Awake() {

        Instance = this;
    }


    void Start() {


        if (!PlayerPrefs.HasKey(StaticVariables.prefs_Lvls)) {

            // A new player starts with level 1 open.
            PlayerPrefs.SetInt(StaticVariables.prefs_Lvls, 1);
        }


        //List Of Children into list of parent objs,Buttons
        for (int i = 0; i < Parent_Levels.transform.childCount; i++) {

            // Add appends, so any entries already in these serialized lists stay in front of the
            // children found here.
            Levels_List.Add(Parent_Levels.transform.GetChild(i).gameObject);
        }
        //List of Children's children as the Levels no into List of Text

        for (int i = 0; i < Levels_List.Count; i++) {

            // Each button is expected to hold the lock at child 0 and, at child 1, an object whose
            // first child carries the number text.
            Numbers_List.Add(Levels_List[i].transform.GetChild(1).gameObject.transform.GetChild(0).gameObject.GetComponent<UnityEngine.UI.Text>());
            Numbers_List[i].text = string.Empty + (i + 1);
        }

        //List of Children's children as the Locks into List of image
        for (int i = 0; i < Levels_List.Count; i++) {

            Lockobj_List.Add(Levels_List[i].transform.GetChild(0).gameObject.transform.GetComponent<UnityEngine.UI.Image>());
        }

        CheckLocksLevels();

        UnlockedLvlNumbr = PlayerPrefs.GetInt(StaticVariables.prefs_Lvls);

        //if All levels are unlocked then making Unlock all level to false
        if (PlayerPrefs.GetInt(StaticVariables.prefs_Lvls) >= TOTAL_LEVELS) {

            Btn_UnLockAll.SetActive(false);
        }
    }


    public void CheckLocksLevels() {

        for (int i = 0; i < Levels_List.Count; i++) {

            // Index i is level i + 1, so with 3 saved, the first three buttons show their number
            // and child 2 and hide the lock; the rest do the reverse.
            if (i <= PlayerPrefs.GetInt(StaticVariables.prefs_Lvls) - 1) {


                Levels_List[i].transform.GetChild(0).gameObject.SetActive(false);

                Levels_List[i].transform.GetChild(1).gameObject.SetActive(true);

                Levels_List[i].transform.GetChild(2).gameObject.SetActive(true);
            }
            else {


                Levels_List[i].transform.GetChild(0).gameObject.SetActive(true);

                Levels_List[i].transform.GetChild(1).gameObject.SetActive(false);

                Levels_List[i].transform.GetChild(2).gameObject.SetActive(false);
            }
        }
    }

    public void LevelSelected(int LevelNo) {

        // Presses on locked levels do nothing.
        if (LevelNo <= PlayerPrefs.GetInt(StaticVariables.prefs_Lvls)) {

            //Game Manager Level No=btn press
            StaticVariables.my_levelSelected = LevelNo;


            //For Opning this scene from levelselection scene not in startup
            StaticVariables.Is_LoadedFromMenu = true;


            Load_NextScene();

            MySystem.MyDebug.Log("Level-" + StaticVariables.my_levelSelected + "::Gun-" + StaticVariables.my_gunSelected + " (GoTo Game Scene)");
        }
    }


    //Call Game Scene
    void Load_NextScene() {

        StaticVariables.Is_ShowGuns = true;
        StaticVariables.LoadScene = "GameScene";
        SceneManager.LoadSceneAsync("LoadingScene");

    }



    public void UpdateScrollVal(float val) {
        // Called on each update of the ValueTo tween in HighLight.
        levelsScrollbar.value = val;
    }


    public void HighLight() {

        // Each band sets how far to scroll per level. At 10 or fewer, or above TOTAL_LEVELS, no
        // band matches and DragVal keeps its last value, which starts at 0.
        if (UnlockedLvlNumbr > 42 && UnlockedLvlNumbr <= TOTAL_LEVELS) {

            DragVal = 1.13f;
            MySystem.MyDebug.Log(">45:: " + UnlockedLvlNumbr);
        }
        else if (UnlockedLvlNumbr > 34 && UnlockedLvlNumbr <= 42) {

            DragVal = 1.18f;
            MySystem.MyDebug.Log(">34:: " + UnlockedLvlNumbr);
        }
        else if (UnlockedLvlNumbr > 26 && UnlockedLvlNumbr <= 34) {


            DragVal = 1.13f;
            MySystem.MyDebug.Log(">26:: " + UnlockedLvlNumbr);
        }
        else if (UnlockedLvlNumbr > 18 && UnlockedLvlNumbr <= 26) {


            DragVal = 1.1f;
            MySystem.MyDebug.Log(">18:: " + UnlockedLvlNumbr);
        }
        else if (UnlockedLvlNumbr > 10 && UnlockedLvlNumbr <= 18) {


            DragVal = 0.91f;
            MySystem.MyDebug.Log(">18:: " + UnlockedLvlNumbr);
        }


        // Example: 20 unlocked gives 19 × 1.1 / 50 = 0.418.
        var scrollValue = ((UnlockedLvlNumbr - 1) * DragVal) / TOTAL_LEVELS;

        // Animates the scrollbar from 0 to that value through UpdateScrollVal.
        iTween.ValueTo(gameObject, iTween.Hash("from", 0f, "to", scrollValue, "onupdate", "UpdateScrollVal"));

        MySystem.MyDebug.Log("came to level selection");

        // Skips the ad call when no ads manager exists.
        if (MyAdsManager.myScript != null) {
            MyAdsManager.myScript.Call_Interistial(MyAdsManager.GameStates.LevelSelection, 0f, 0);

        }

    }

}
