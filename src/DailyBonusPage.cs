using UnityEngine;

/// <summary>
/// Opens the daily bonus once a day; consecutive days move along DailyCashAmount, and a missed day
/// or the end of the list starts again at the first entry.
/// </summary>
public class DailyBonusPage : MonoBehaviour
{
    public static DailyBonusPage Instance;
    public int[] DailyCashAmount;
    public static int OuterIndex;
    public bool openThis;

    static string DayPref = "DailyBonusDay";
    static string IndexPref = "DailyBonusIndex";

    void Awake()
    {
        Instance = this;
    }

    public void CheckDailyBonus()
    {
        string _today = System.DateTime.Today.ToString("yyyy-MM-dd");
        string _lastDay = PlayerPrefs.GetString(DayPref);
        OuterIndex = PlayerPrefs.GetInt(IndexPref);
        openThis = _lastDay != _today;
        if (!openThis)
        {
            return;
        }
        if (_lastDay == System.DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd") && OuterIndex + 1 < DailyCashAmount.Length)
        {
            OuterIndex++;
        }
        else
        {
            OuterIndex = 0;
        }
        PlayerPrefs.SetString(DayPref, _today);
        PlayerPrefs.SetInt(IndexPref, OuterIndex);
        MySystem.MyDebug.Log("Daily Bonus Index : " + OuterIndex);
    }
}
