using UnityEngine;

/// <summary>
/// Opens the game scene's rate and share popups.
/// </summary>
public class RateSharePopUpHandler : MonoBehaviour
{
    public static RateSharePopUpHandler myScript;

    void Awake()
    {
        myScript = this;
    }

    public void Rate_In()
    {
        if (GameManager.Instance) { GameManager.Instance.Call_RateShare_PopUps(1); }
    }

    public void Share_In()
    {
        if (GameManager.Instance) { GameManager.Instance.Call_RateShare_PopUps(0); }
    }
}
