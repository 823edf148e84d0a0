using UnityEngine;

/// <summary>
/// Reward video buttons: 0 FreeCoins, 1 Upgrade, 2 GameResume, 3 DoubleReward, 4 DailyBonusDouble.
/// </summary>
public class BtnAct_AdsRelated : MonoBehaviour
{
    public static BtnAct_AdsRelated myScript;

    void Awake()
    {
        myScript = this;
    }

    public void BtnAct_CallRewardVideo(int _type)
    {
        MyAdsManager.myScript.RewardVideoType = (MyAdsManager.RewardVideoTypes)(_type + 1);
        MyAdsManager.myScript.ShowRewardVideo();
    }
}
