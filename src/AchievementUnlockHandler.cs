using UnityEngine;

/// <summary>
/// Unlocks every achievement the saved progress has earned, numbered as GameManager and
/// GunSelectionManger log them.
/// </summary>
public class AchievementUnlockHandler : MonoBehaviour
{
    public static AchievementUnlockHandler _instance;

    // Levels beaten -> achievement.
    int[] LevelsBeaten = { 1, 5, 10, 20, 30, 40 };
    int[] LevelAchs = { 0, 1, 3, 5, 7, 9 };

    void Awake()
    {
        _instance = this;
    }

    public void Unlock_Ach()
    {
        int _beaten = PlayerPrefs.GetInt(StaticVariables.prefs_Lvls) - 1;
        for (int i = 0; i < LevelsBeaten.Length; i++)
        {
            if (_beaten >= LevelsBeaten[i])
            {
                MyAdsManager.myScript.UnlockAch(LevelAchs[i]);
            }
        }

        // The 3rd, 4th and 5th gun give 2, 4 and 6; all guns give 8.
        string _guns = PlayerPrefs.GetString(StaticVariables.TotalUnlocked_Gun).PadRight(5, '0');
        for (int i = 2; i < 5; i++)
        {
            if (_guns[i] == '1')
            {
                MyAdsManager.myScript.UnlockAch((i - 1) * 2);
            }
        }
        if (_guns == "11111")
        {
            MyAdsManager.myScript.UnlockAch(8);
        }
    }
}
