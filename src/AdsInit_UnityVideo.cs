/*
 * Starts the Unity Ads SDK in Start with the game ID held by MyAdsManager, which must be set up by
 * then, and shows one of two placements. The skippable video only plays while MyAdsManager's
 * shared IsUnitySkippableCanShow flag is set. Showing it clears that flag and hands over to
 * MyAdsManager's delay check. A rewarded video reports back through HandleRewardVideoResult, and
 * only a finished view pays out.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using MySystem;

/// <summary>
/// Unity Ads: the skippable "video" placement stands in for an interstitial, "rewardedVideo" pays
/// out through MyAdsManager.RewardVideoSuccess.
/// </summary>
public class AdsInit_UnityVideo : MonoBehaviour
{
    public static AdsInit_UnityVideo myScript;

    string NormalVideoPlacement = "video";
    string RewardVideoPlacement = "rewardedVideo";

    void Awake()
    {
        myScript = this;
    }

    void Start()
    {
        Advertisement.Initialize(MyAdsManager.myScript.ID_UnityVideo);
        MyDebug.Log("UNITY ADS : Initialized : " + MyAdsManager.myScript.ID_UnityVideo);
    }

    public bool IsNormalVideoReady()
    {
        return Advertisement.IsReady(NormalVideoPlacement);
    }

    public bool ShowNormalVideo()
    {
        // Both the shared flag and SDK readiness must hold, so a ready ad is still refused while
        // the flag is false.
        if (MyAdsManager.IsUnitySkippableCanShow && IsNormalVideoReady())
        {
            // The flag is cleared before Show, so a second call made before MyAdsManager's delay
            // check runs gets false.
            MyAdsManager.IsUnitySkippableCanShow = false;
            Advertisement.Show(NormalVideoPlacement);
            MyAdsManager.myScript.Unity_CheckAdDelayShowSkippable();
            return true;
        }
        MyDebug.Log("UNITY ADS : Skippable Video Not Available");
        return false;
    }

    public bool IsRewardVideoReady()
    {
        return Advertisement.IsReady(RewardVideoPlacement);
    }

    public bool ShowRewardedVideo()
    {
        if (IsRewardVideoReady())
        {
            // The result arrives later through the callback, so true here means only that the ad
            // started.
            Advertisement.Show(RewardVideoPlacement, new ShowOptions { resultCallback = HandleRewardVideoResult });
            return true;
        }
        MyDebug.Log("UNITY ADS : Reward Video Not Available");
        return false;
    }

    void HandleRewardVideoResult(ShowResult _result)
    {
        MyDebug.Log("UNITY ADS : Reward Video : " + _result);
        // Skipped and Failed results give nothing.
        if (_result == ShowResult.Finished)
        {
            MyAdsManager.myScript.RewardVideoSuccess();
        }
    }
}
