/*
 * Wraps the ironSource SDK for interstitials and rewarded videos, reached through the static
 * myScript. Start subscribes to the reward event and then starts the SDK with the app key held by
 * MyAdsManager. An interstitial is shown only when MyAdsManager allows it and the SDK has one
 * ready. Showing it clears both flags and hands off to MyAdsManager's delay check, and a granted
 * reward is passed on to RewardVideoSuccess.
 */
using UnityEngine;
using MySystem;

/// <summary>
/// ironSource interstitials and rewarded videos. MyAdsManager.Is_IronSourceRequestDone stays true
/// from a load until the interstitial is shown.
/// </summary>
public class AdsInit_IronSource : MonoBehaviour
{
    public static AdsInit_IronSource myScript;

    void Awake()
    {
        myScript = this;
    }

    void Start()
    {
        // The handler is attached before init, so a reward raised by this session is not missed.
        IronSourceEvents.onRewardedVideoAdRewardedEvent += RewardedVideoAdRewardedEvent;
        IronSource.Agent.init(MyAdsManager.myScript.ID_IronSource);
        MyDebug.Log("IRON SOURCE : Initialized : " + MyAdsManager.myScript.ID_IronSource);
    }

    public void Request_Interstitial()
    {
        // The flag is set before the load call, so it marks a load that has been requested,
        // whether or not it has finished.
        MyAdsManager.Is_IronSourceRequestDone = true;
        IronSource.Agent.loadInterstitial();
    }

    public bool IsIronInterstitialReady()
    {
        return IronSource.Agent.isInterstitialReady();
    }

    public bool IsInterstitialReady()
    {
        return IronSource.Agent.isInterstitialReady();
    }

    public bool Show_Interestital()
    {
        if (MyAdsManager.IsIronSourceInterstitialCanShow && IronSource.Agent.isInterstitialReady())
        {
            // Both flags are cleared before showing, so a second call does nothing until
            // MyAdsManager allows showing again.
            MyAdsManager.IsIronSourceInterstitialCanShow = false;
            MyAdsManager.Is_IronSourceRequestDone = false;
            IronSource.Agent.showInterstitial();
            MyAdsManager.myScript.IronSource_CheckAdDelayShowInterstitial();
            return true;
        }
        MyDebug.Log("IRON SOURCE : Interstitial Not Available");
        return false;
    }

    public bool IsRewardVideoReady()
    {
        return IronSource.Agent.isRewardedVideoAvailable();
    }

    public bool Show_RewardVideo()
    {
        if (IsRewardVideoReady())
        {
            IronSource.Agent.showRewardedVideo();
            return true;
        }
        MyDebug.Log("IRON SOURCE : Reward Video Not Available");
        return false;
    }

    void RewardedVideoAdRewardedEvent(IronSourcePlacement _placement)
    {
        MyDebug.Log("IRON SOURCE : Rewarded");
        MyAdsManager.myScript.RewardVideoSuccess();
    }
}
