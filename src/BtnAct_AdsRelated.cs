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
        switch (_type)
        {
            case 0:
                MyAdsManager.myScript.RewardVideoType = MyAdsManager.RewardVideoTypes.FreeCoins;
                break;
            case 1:
                MyAdsManager.myScript.RewardVideoType = MyAdsManager.RewardVideoTypes.Upgrade;
                break;
            case 2:
                MyAdsManager.myScript.RewardVideoType = MyAdsManager.RewardVideoTypes.GameResume;
                break;
            case 3:
                MyAdsManager.myScript.RewardVideoType = MyAdsManager.RewardVideoTypes.DoubleReward;
                break;
            case 4:
                MyAdsManager.myScript.RewardVideoType = MyAdsManager.RewardVideoTypes.DailyBonusDouble;
                break;
        }
        MyAdsManager.myScript.ShowRewardVideo();
    }
}
