using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Counts the level time down in scaled time and offers a time resume once, then fails the level.
/// </summary>
public class TimerScript : MonoBehaviour
{
    public static TimerScript myScript;
    public float TimeInSec;
    public int Sec;
    public bool TimerCanRun;
    public Text Timer_Text;

    void Awake()
    {
        myScript = this;
        StaticVariables.From_Timer = false;
    }

    void Update()
    {
        if (!TimerCanRun)
        {
            return;
        }
        TimeInSec = Mathf.Max(TimeInSec - Time.deltaTime, 0);
        Sec = Mathf.FloorToInt(TimeInSec);
        Timer_Text.text = "" + Sec;
        if (TimeInSec <= 0)
        {
            TimerCanRun = false;
            TimeUp();
        }
    }

    void TimeUp()
    {
        // A level won in the last half second waits for LevelComplete_M; leave it won.
        if (GameManager.Instance.Check_GameState != GameManager.GameStates.InGame)
        {
            return;
        }
        if (!StaticVariables.Once_TimeResume)
        {
            StaticVariables.Once_TimeResume = true;
            GameManager.Instance.Check_GameState = GameManager.GameStates.Resume;
            GameManager.Instance.ResumePopups_M(1);
        }
        else
        {
            StaticVariables.From_Timer = true;
            GameManager.Instance.Check_GameState = GameManager.GameStates.LevelFail;
            GameManager.Instance.LevelFail_M();
        }
    }
}
