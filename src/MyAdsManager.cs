/*
 * Keeps one persistent object that the game calls to show ads, grant purchases and rewards, prompt
 * for rating and sharing, post scores and send analytics events. Screens call Call_Interistial
 * with their state. It either schedules ShowInterstitial or requests a reward video, and during
 * play it requests an interstitial through Request_Interstitial. A provider is picked from the
 * rotation orders on MyAdsReadXML.myScript, and the rotation index moved by each request is the
 * one the matching show reads later. Static flags and counters are shared across scenes and with
 * other scripts, and PlayerPrefs keys record purchases and one-time rewards so they survive
 * restarts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using MySystem;
using GoogleMobileAds.Api;
using Fabric.Answers;

public class MyAdsManager : MonoBehaviour {
    /// <summary>
    /// Cached instance behind myScript. It is public and static, so anything assigned here is
    /// returned without a scene search.
    /// </summary>
    public static MyAdsManager _myScript;
    public static MyAdsManager myScript
    {
        get
        {
            // The scene search runs only while the cache is null. The first call finds the object
            // and later calls reuse it, but if none exists null is returned and the next call
            // searches again.
            if (_myScript == null) { _myScript = FindObjectOfType<MyAdsManager>();}
            return _myScript;
        }
    }

    public GameCategories GameCategorie;
    public GameOrientations GameOrientation;
    public string MainXMLName;
    public string MainXMLLink;
    public string GameXMLName;
    public string GameXMLLink;
    /// <summary>
    /// Scene loaded by LoadMenu; it must match a scene name in the build settings.
    /// </summary>
    public string MenuSceneName;

    /// <summary>
    /// Set in Start from PlayerPrefs or by purchase index 0. AdMobRequestWithDelay,
    /// IronSource_RequestInterstitial, ShowInterstitial and ShowBannerAd check it. The reward-video
    /// paths shown here do not.
    /// </summary>
    public static bool AdsFreeGame;
    public static bool IsAdMobInterstitialCanShow = true;
    public static bool IsIronSourceInterestitialCanRequest = true;
    /// <summary>
    /// Set back to true by MakeTrue_ShowInterstitialIronSource once AdDelay_Interstitial seconds
    /// have passed after IronSource_CheckAdDelayShowInterstitial.
    /// </summary>
    public static bool IsIronSourceInterstitialCanShow = true;
    /// <summary>
    /// Set back to true by MakeTrue_ShowSkippableAd once AdDelay_Interstitial seconds have passed
    /// after Unity_CheckAdDelayShowSkippable.
    /// </summary>
    public static bool IsUnitySkippableCanShow = true;
    /// <summary>
    /// Set in memory by purchases 2, 10 and 11; the PlayerPrefs writes beside them are what persist
    /// across launches.
    /// </summary>
    public static bool UnlckdAllUpgrades;
    public static bool UnlckdAllLevels;

    /// <summary>
    /// Set by Check_InterstitalRequest and cleared by ShowInterstitial. While it is true,
    /// Request_Interstitial returns at once, so at most one request is outstanding per show.
    /// </summary>
    public static bool IsInterstitialRequestDone;
    public static bool IsInterstitialAdShown;
    /// <summary>
    /// This class only reads this flag and Is_IronSourceRequestDone. Both are logged when no
    /// interstitial can be shown, and the second one also blocks IronSource_RequestInterstitial.
    /// </summary>
    public static bool Is_AdMobRequestDone;
    public static bool Is_IronSourceRequestDone;

    public string ID_AdmobAppId;
    public string ID_AdmobInterstitial;
    public string ID_AdMobRewardVideo;
    public string ID_AdMobBanner;
    /// <summary>
    /// Inspector choice converted by Check_BannerSize in Awake into BannerAdSizeSel, the value
    /// actually sent with banner requests.
    /// </summary>
    public BannerAdSizes BannerAdSize;
    public AdPosition BannerAdPosition;
    public AdSize BannerSize;
    /// <summary>
    /// When true, each CheckBannerRefreshRate timeout requests a fresh banner, which keeps banners
    /// cycling. It is hidden in the inspector, so only code changes it.
    /// </summary>
    [HideInInspector]
    public bool Is_AdMobBannerAutoRefresh = true;

    public string ID_UnityVideo;
    public string ID_IronSource;

    [HideInInspector]
    public string ID_OneSignal;

    /// <summary>
    /// Seconds after InterstialShownAtTime before ShowInterstitial will show again. It is also the
    /// wait before the can-show flags are set back to true.
    /// </summary>
    [Tooltip("It is a Time Delay Between Ad to Ad in Seconds, Minimum Delay will be 30 Sec")]
    public float AdDelay_Interstitial;

    /// <summary>
    /// Seconds between a banner request and CheckBannerRefreshRate. Invoke takes it as a float.
    /// </summary>
    public int AdBannerRefreshRate;
    /// <summary>
    /// Rotation index into AdRotaionOrder_Interstitial. A value of -1 means no rotated request has
    /// happened yet, so the first increment lands on entry 0.
    /// </summary>
    public static int InterstitialCount = -1;
    /// <summary>
    /// Rotation index into AdRotaionOrder_RewardVideo, starting at -1 in the same way as
    /// InterstitialCount.
    /// </summary>
    public static int RewardVideoCount = -1;
    /// <summary>
    /// Time.time of the last interstitial attempt. Awake seeds it negative so that the first show
    /// is not held back.
    /// </summary>
    [HideInInspector]
    public float InterstialShownAtTime;

    /// <summary>
    /// Callers set this before showing a reward video, and RewardVideoSuccess switches on it to
    /// decide what the completed video pays for.
    /// </summary>
    [HideInInspector]
    public RewardVideoTypes RewardVideoType;
    /// <summary>
    /// False from a banner request until its refresh timer fires or the banner is hidden. During
    /// that time further show requests only log.
    /// </summary>
    public static bool IsBannerCanShow = true;

    public string IAPPublicKey;
    /// <summary>
    /// Product entry. Its position in MyIAPProductIds is the index IAPSuccess switches on, so
    /// reordering the array changes what each purchase grants.
    /// </summary>
    [System.Serializable]
    public class IAPProductID
    {
        public string MyProductId;
        public bool Is_Consumable;
    }
    public IAPProductID[] MyIAPProductIds;

    /// <summary>
    /// Indexed by UnlockAch; an index at or past the end is ignored.
    /// </summary>
    public string[] IDs_Achievements;
    public string ID_Leaderboard;

    public int SocialReward;
    /// <summary>
    /// Coins paid by RewardVideoSuccess for a FreeCoins video.
    /// </summary>
    public int WatchVideoReward;

    public string URL_FBLink;
    public string URL_InstaLink;
    public string URL_TwitLink;
    public string URL_YouTube;

    /// <summary>
    /// PlayerPrefs key holding the best score posted to the leaderboard. It is seeded to 0 the
    /// first time a push runs.
    /// </summary>
    public static string LeaderBoardScore = "LeaderBoardScore";

    /// <summary>
    /// Records the last state passed to Call_Interistial.
    /// </summary>
    [HideInInspector]
    public GameStates GameStateTrack;
    /// <summary>
    /// Set after an AdMob reward-video request. While it is true, Check_RewardVideoRequest and
    /// AdMob_RequestRewardVideo both return early. This class only sets it.
    /// </summary>
    public static bool Is_AdMobVideoRequest;

    [HideInInspector]
    public TrackingEvents TrackngEvent;
    /// <summary>
    /// AdMob size built from BannerAdSize; RequestBanner receives this and not the inspector enum.
    /// </summary>
    private AdSize BannerAdSizeSel;

    /// <summary>
    /// The delay is subtracted so the first show is free. With AdDelay_Interstitial 30, the shown
    /// time becomes -30, and at Time.time 0 the test 0 &gt;= -30 + 30 passes. DontDestroyOnLoad
    /// keeps this object, its Invoke timers and its coroutines alive across scene loads.
    /// </summary>
    private void Awake()
    {
        // Written with "true" on every launch; this class never reads it.
        PlayerPrefs.SetString("islog", "true");
        InterstialShownAtTime = -AdDelay_Interstitial;
        // Keeps the screen on while this object lives.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        // Must run before the first ShowBannerAd. Otherwise BannerAdSizeSel keeps its default
        // value.
        Check_BannerSize(BannerAdSize);
        DontDestroyOnLoad(gameObject);
    }
    /// <summary>
    /// FULL_BANNER maps to AdSize.IABBanner. An enum value without a case leaves BannerAdSizeSel
    /// unchanged.
    /// </summary>
    private void Check_BannerSize(MyAdsManager.BannerAdSizes _size)
    {
        switch (_size)
        {
            case MyAdsManager.BannerAdSizes.BANNER:
                BannerAdSizeSel = AdSize.Banner;
                break;
            case BannerAdSizes.MEDIUM_RECTANGLE:
                BannerAdSizeSel = AdSize.MediumRectangle;
                break;
            case BannerAdSizes.FULL_BANNER:
                BannerAdSizeSel = AdSize.IABBanner;
                break;
            case BannerAdSizes.LEADERBOARD:
                BannerAdSizeSel = AdSize.Leaderboard;
                break;
            case BannerAdSizes.SMART_BANNER:
                BannerAdSizeSel = AdSize.SmartBanner;
                break;
        }
    }
    /// <summary>
    /// Restores the ads-free state from a purchase. Only the exact string "True", as written by
    /// IAPSuccess case 0, switches it on. Any other value leaves the static as it is and never
    /// switches it off.
    /// </summary>
    void Start()
    {
        if (PlayerPrefs.GetString(MyAdsGamePrefs.IsNoAds) == "True") { AdsFreeGame = true; }
    }
    public enum GameCategories
    {
        Other,
        Simulation,
        Action,
        Match3,
        Racing,
        Word,
        Educational,
        TapGame,
        Casual
    }
    public enum GameOrientations
    {
        Landscape,
        Portrait
    }
    /// <summary>
    /// Call_Interistial maps Menu, Upgrade, LevelSelection, LC and LF to pages 1 to 5 in
    /// AdCanShowPages. InGame only requests, and None does nothing.
    /// </summary>
    public enum GameStates
    {
        None,
        Menu,
        InGame,
        Upgrade,
        LevelSelection,
        LC,
        LF
    }
    public void LoadMenu()
    {
        SceneManager.LoadScene(MenuSceneName);
    }
    public enum BannerAdSizes
    {
        BANNER, MEDIUM_RECTANGLE, FULL_BANNER, LEADERBOARD, SMART_BANNER
    }
    #region ADS_FUNCTIONS

    /// <summary>
    /// Requests an interstitial so that it is loaded before the next show, without requesting too
    /// early. CancelInvoke first means repeated calls leave only one pending timer.
    /// </summary>
    public void Request_Interstitial()
    {
        if (MyAdsReadXML.Is_TurnOffAllAds)
        {
            return;
        }
        if (IsInterstitialRequestDone)
        {
            MyDebug.Log("Already Requested : " + IsInterstitialRequestDone);
            return;
        }

        CancelInvoke("Request_InterstitialWithDelay");
        // Inside the delay window the request waits half the remaining time. For example, with a
        // delay of 30, a show at 100 and Time.time 110, 20 seconds remain, so the request fires
        // after 10 seconds and loads while the show is still held by ShowInterstitial's own time
        // check.
        if (Time.time < InterstialShownAtTime + AdDelay_Interstitial)
        {
            Invoke("Request_InterstitialWithDelay", (InterstialShownAtTime + AdDelay_Interstitial - Time.time) * 0.5f);
        }
        else
        {
            Request_InterstitialWithDelay();
        }

    }

    /// <summary>
    /// The method name is used as an Invoke string, so renaming it breaks the delayed path. With
    /// rotation, the index moves forward before it is read, so the first request uses entry 0.
    /// Without rotation, order 0 (AdMob) is always used.
    /// </summary>
    public void Request_InterstitialWithDelay()
    {
        if (MyAdsReadXML.Is_TurnOffAllAds)
        {
            return;
        }
        if (MyAdsReadXML.myScript.Is_AdRotationInterstital)
        {
            InterestitalCountIncreament();
            Check_InterstitalRequest(MyAdsReadXML.myScript.AdRotaionOrder_Interstitial[InterstitialCount]);
        }
        else {
            Check_InterstitalRequest(0);
        }
    }
    /// <summary>
    /// Runs only on an Android device with a network; elsewhere the request flag stays false. Order
    /// 0 asks AdMob, order 2 asks IronSource_RequestInterstitial, and order 1 only logs. Any order
    /// value, even one with no case, marks the request done until ShowInterstitial clears it.
    /// </summary>
    public void Check_InterstitalRequest(int _order)
    {
        if (!MyAdsUtils.Is_NetworkAvail()) { return; }
        if (Application.platform != RuntimePlatform.Android)
        {

            return;
        }
        switch (_order)
        {
            case 0:
                // Invoke with zero delay runs AdMobRequestWithDelay on a later frame instead of
                // inside this call, and that method checks again whether ads are allowed.
                Invoke("AdMobRequestWithDelay", 0);
                break;
            case 1:
                MyDebug.Log("UNITY SKIPPABLE AD : Requseted");
                break;
            case 2:
                Invoke("IronSource_RequestInterstitial", 0);
                break;
        }
        IsInterstitialRequestDone = true;
    }
    /// <summary>
    /// Steps the index and wraps it to 0 after the last entry. With three entries, successive calls
    /// give -1 → 0 → 1 → 2 → 0.
    /// </summary>
    public void InterestitalCountIncreament()
    {
        if (InterstitialCount < MyAdsReadXML.myScript.AdRotaionOrder_Interstitial.Length - 1)
        {
            InterstitialCount += 1;

        }
        else
        {
            InterstitialCount = 0;
        }
        MyDebug.Log("Intesrtitial Count : " + InterstitialCount);
    }
    /// <summary>
    /// This and the next two checks only log readiness; they return nothing and change no state.
    /// </summary>
    void Check_UnityInterestitalIsReady()
    {
        if (!AdsInit_UnityVideo.myScript.IsNormalVideoReady())
        {
            MyDebug.Log("UNITY INTERTESTIALL IS NOT READY");
        }
        else
        {
            MyDebug.Log("UNITY INTERTESTIALL IS READY SHOW");
        }
    }
    void Check_AdMobInterestitalIsReady()
    {
        if (!GoogleMobileAdsDemoScript.myScript.IsAdmobInterstitialReady())
        {
            MyDebug.Log("ADMOB INTERTESTIALL IS NOT READY");
        }
        else
        {
            MyDebug.Log("ADMOB INTERTESTIALL IS READY SHOW");
        }
    }
    void Check_IronInterestitalIsReady()
    {
        if (!AdsInit_IronSource.myScript.IsIronInterstitialReady())
        {
            MyDebug.Log("IRON INTERTESTIALL IS NOT READY");
        }
        else
        {
            MyDebug.Log("IRON INTERTESTIALL IS READY SHOW");
        }
    }
    /// <summary>
    /// The Is_AdMobVideoRequest guard applies to every order, not only to AdMob, so after one AdMob
    /// request no order requests anything further. Only order 0 sends a request; orders 1 and 2
    /// only log.
    /// </summary>
    public void Check_RewardVideoRequest(int _order)
    {
        if (!MyAdsUtils.Is_NetworkAvail()) { return; }
        if (Application.platform != RuntimePlatform.Android)
        {
            return;
        }
        if (Is_AdMobVideoRequest)
        {
            MyDebug.Log("ADS : REWARD VIDEO ALREADY REQUESTED : RETURN");
            return;
        }
        switch (_order)
        {
            case 0:
                AdMob_RequestRewardVideo();
                break;
            case 1:
                MyDebug.Log("UNITY REWARD VIDEO : Requseted");
                break;
            case 2:
                MyDebug.Log("IRON SOURCE : Requseted");
                break;
        }
    }
    /// <summary>
    /// Called by Invoke, so it checks again at run time: a purchase or a config change between
    /// scheduling and firing still stops the request.
    /// </summary>
    public void AdMobRequestWithDelay()
    {
        if (!MyAdsUtils.Is_NetworkAvail() || AdsFreeGame || MyAdsReadXML.Is_TurnOffAllAds) { return; }
        MyDebug.Log("AdMob : Requseted");
        GoogleMobileAdsDemoScript.myScript.RequestInterstitial();
    }
    /// <summary>
    /// Used directly when rotation is off. Unlike Check_RewardVideoRequest it does not check the
    /// platform, and it does not check AdsFreeGame.
    /// </summary>
    public void AdMob_RequestRewardVideo()
    {
        if (!MyAdsUtils.Is_NetworkAvail()) { return; }
        if (Is_AdMobVideoRequest)
        {
            MyDebug.Log("ADMOB : Reward Video Already Requested : Is Video Ad Ready To Show : " + GoogleMobileAdsDemoScript.myScript.IsRewardVideoReady());
            return;
        }
        MyDebug.Log("ADMOB : Reward Video Requseted");
        GoogleMobileAdsDemoScript.myScript.RequestRewardBasedVideo();
        Is_AdMobVideoRequest = true;
    }
    /// <summary>
    /// Stops when ads were bought, when Is_IronSourceRequestDone is set, or when there is no
    /// network. Otherwise the request is passed to AdsInit_IronSource.
    /// </summary>
    public void IronSource_RequestInterstitial()
    {
        if (AdsFreeGame || Is_IronSourceRequestDone) { return; }
        if (!MyAdsUtils.Is_NetworkAvail()) { return; }
        MyDebug.Log("IRON SOURCE : Requseted");
        AdsInit_IronSource.myScript.Request_Interstitial();
    }

    /// <summary>
    /// Starts a timer that sets IsIronSourceInterstitialCanShow back to true after
    /// AdDelay_Interstitial seconds. Invoke does not cancel earlier timers, so each call adds
    /// another one.
    /// </summary>
    public void IronSource_CheckAdDelayShowInterstitial()
    {
        Invoke("MakeTrue_ShowInterstitialIronSource", (AdDelay_Interstitial));
        MyDebug.Log("IRON SOURCE : Called AdCanShow True with Ad Delay : " + AdDelay_Interstitial);
    }
    public void MakeTrue_ShowInterstitialIronSource()
    {
        IsIronSourceInterstitialCanShow = true;
    }
    /// <summary>
    /// Same timer pattern as the IronSource version, for IsUnitySkippableCanShow.
    /// </summary>
    public void Unity_CheckAdDelayShowSkippable()
    {
        Invoke("MakeTrue_ShowSkippableAd", (AdDelay_Interstitial));
        MyDebug.Log("UNITY SKIPPABLE : Called AdCanShow True with Ad Delay");
    }
    public void MakeTrue_ShowSkippableAd()
    {
        IsUnitySkippableCanShow = true;
    }
    /// <summary>
    /// Each screen state shows an interstitial only if its page number (Menu 1 … LF 5) is listed in
    /// AdCanShowPages. Every listed non-play state then requests a reward video whether or not an
    /// ad is shown. InGame only requests an interstitial, and None or any other state only records
    /// GameStateTrack.
    /// </summary>
    public void Call_Interistial(GameStates _currentstate = GameStates.None, float _delay = 0, int _levelNo = 0)
    {

        GameStateTrack = _currentstate;
        switch (_currentstate)
        {
            case GameStates.Menu:
                if (Utility.IsContainInArray(MyAdsReadXML.myScript.AdCanShowPages, 1))
                {
                    Invoke("ShowInterstitial", _delay);
                    MyDebug.Log("Ad @ MENU");
                }
                Request_RewardVideo();
                break;
            case GameStates.Upgrade:
                if (Utility.IsContainInArray(MyAdsReadXML.myScript.AdCanShowPages, 2))
                {
                    Invoke("ShowInterstitial", _delay);
                }
                Request_RewardVideo();
                break;
            case GameStates.LevelSelection:
                if (Utility.IsContainInArray(MyAdsReadXML.myScript.AdCanShowPages, 3))
                {
                    Invoke("ShowInterstitial", _delay);
                }
                Request_RewardVideo();
                break;
            case GameStates.InGame:
                Request_Interstitial();
                break;
            case GameStates.LC:
                if (Utility.IsContainInArray(MyAdsReadXML.myScript.AdCanShowPages, 4))
                {
                    // Adds the configured level-complete delay to the caller's delay. For example,
                    // _delay 1 and AdDelay_LC 2 show the ad 3 seconds later.
                    Invoke("ShowInterstitial", _delay + MyAdsReadXML.AdDelay_LC);
                }
                Request_RewardVideo();
                break;
            case GameStates.LF:
                if (Utility.IsContainInArray(MyAdsReadXML.myScript.AdCanShowPages, 5))
                {
                    Invoke("ShowInterstitial", _delay + MyAdsReadXML.AdDelay_LF);
                }
                Request_RewardVideo();
                break;
        }
    }
    /// <summary>
    /// Invoked by name from Call_Interistial, so the name must stay as it is. Nothing happens in
    /// the Windows editor or inside the delay window. After an attempt the timestamp and the
    /// request flag are reset even if no provider showed anything, so a failed attempt still starts
    /// a new delay window and allows a new request.
    /// </summary>
    public void ShowInterstitial()
    {
        if (AdsFreeGame || MyAdsReadXML.Is_TurnOffAllAds) { return; }
        if (Time.time >= InterstialShownAtTime + AdDelay_Interstitial)
        {
            if (Application.platform != RuntimePlatform.WindowsEditor)
            {
                if (MyAdsReadXML.myScript.Is_AdRotationInterstital)
                {
                    // Uses the index moved forward by the last request without moving it again. If
                    // no request has happened, InterstitialCount is still -1 and the first entry is
                    // used.
                    Interstital_ShowCalls(MyAdsReadXML.myScript.AdRotaionOrder_Interstitial[Mathf.Max(InterstitialCount, 0)]);
                }
                else
                {
                    // Without rotation the fixed order is AdMob, then the normal video from
                    // AdsInit_UnityVideo, then IronSource. The first call that returns true stops
                    // the chain.
                    if (GoogleMobileAdsDemoScript.myScript.ShowInterstitial())
                    {

                    }
                    else if (AdsInit_UnityVideo.myScript.ShowNormalVideo())
                    {

                    }
                    else if (AdsInit_IronSource.myScript.Show_Interestital())
                    {

                    }
                    else
                    {
                        MyDebug.Log("ADS : ALL INTERESTITALS ARE NOT AVAILABLE : CASE 000 ");
                    }
                }
                InterstialShownAtTime = Time.time;
                IsInterstitialRequestDone = false;
                IsInterstitialAdShown = true;
            }
        }
        else
        {
            MyDebug.Log("ADS : INTERESTITAL TIME DELAY IS NOT YET DONE");
        }
    }
    /// <summary>
    /// Each order puts one provider first and falls back to the other two. The first show that
    /// returns true stops the chain, and an order outside 0 to 2 shows nothing.
    /// </summary>
    public void Interstital_ShowCalls(int _order)
    {
        switch (_order)
        {
            case 0:
                if (GoogleMobileAdsDemoScript.myScript.ShowInterstitial())
                {

                }
                else if (AdsInit_UnityVideo.myScript.ShowNormalVideo())
                {

                }
                else if (AdsInit_IronSource.myScript.Show_Interestital())
                {

                }
                else
                {
                    MyDebug.Log("ADS : ALL INTERESTITALS ARE NOT AVAILABLE : CASE 0 ");
                    MyDebug.Log(" ADMOB REQUEST STATE : " + Is_AdMobRequestDone);
                    MyDebug.Log(" IRON REQUEST STATE : " + Is_IronSourceRequestDone);
                }
                break;
            case 1:
                if (AdsInit_UnityVideo.myScript.ShowNormalVideo())
                {

                }
                else if (GoogleMobileAdsDemoScript.myScript.ShowInterstitial())
                {

                }
                else if (AdsInit_IronSource.myScript.Show_Interestital())
                {

                }
                else
                {
                    MyDebug.Log("ADS : ALL INTERESTITALS ARE NOT AVAILABLE : CASE 1");
                    MyDebug.Log(" ADMOB REQUEST STATE : " + Is_AdMobRequestDone);
                    MyDebug.Log(" IORN REQUEST STATE : " + Is_IronSourceRequestDone);
                }
                break;
            case 2:
                if (AdsInit_IronSource.myScript.Show_Interestital())
                {

                }
                else if (GoogleMobileAdsDemoScript.myScript.ShowInterstitial())
                {

                }
                else if (AdsInit_UnityVideo.myScript.ShowNormalVideo())
                {

                }
                else
                {
                    MyDebug.Log("ADS : ALL INTERESTITALS ARE NOT AVAILABLE : CASE 2");
                    MyDebug.Log(" ADMOB REQUEST STATE : " + Is_AdMobRequestDone);
                    MyDebug.Log(" IRON REQUEST STATE : " + Is_IronSourceRequestDone);
                }
                break;
        }
    }

    /// <summary>
    /// Mirrors the interstitial rotation: each call moves RewardVideoCount forward before reading
    /// it, and ShowRewardVideo later reads the same index. Without rotation it goes straight to the
    /// AdMob request.
    /// </summary>
    public void Request_RewardVideo()
    {
        if (MyAdsReadXML.Is_TurnOffAllAds)
        {
            return;
        }
        if (MyAdsReadXML.myScript.Is_AdRotationVideo)
        {
            RewardVideoCountIncreament();
            Check_RewardVideoRequest(MyAdsReadXML.myScript.AdRotaionOrder_RewardVideo[RewardVideoCount]);
        }
        else
        {
            AdMob_RequestRewardVideo();
        }
    }
    /// <summary>
    /// Wraps like InterestitalCountIncreament. With two entries it gives -1 → 0 → 1 → 0.
    /// </summary>
    public void RewardVideoCountIncreament()
    {
        if (RewardVideoCount < MyAdsReadXML.myScript.AdRotaionOrder_RewardVideo.Length - 1)
        {
            RewardVideoCount += 1;

        }
        else
        {
            RewardVideoCount = 0;
        }
        MyDebug.Log("Reward Video Count : " + RewardVideoCount);
    }
    /// <summary>
    /// Only the non-rotation path shows the player a toast when every provider fails; the rotation
    /// path only logs.
    /// </summary>
    public void ShowRewardVideo()
    {
        if (MyAdsReadXML.myScript.Is_AdRotationVideo)
        {
            // Reads RewardVideoCount without moving it forward; before any Request_RewardVideo
            // (all ads turned off) it is still -1 and the first entry is used.
            Show_RewardVideo(MyAdsReadXML.myScript.AdRotaionOrder_RewardVideo[Mathf.Max(RewardVideoCount, 0)]);
        }
        else
        {
            if (GoogleMobileAdsDemoScript.myScript.ShowRewardBasedVideo())
            {

            }
            else if (AdsInit_UnityVideo.myScript.ShowRewardedVideo())
            {

            }
            else if (AdsInit_IronSource.myScript.Show_RewardVideo())
            {

            }
            else
            {
                MyDebug.Log("ADS : ALL VIDEOS ARE NOT AVAILABLE : CASE 000");
                ToastMessage.showToast("Video Ads are Not Available, Please Try After Some Time");
            }
        }
    }
    /// <summary>
    /// Order 1 falls back to IronSource before AdMob. The interstitial order 1 falls back to AdMob
    /// first.
    /// </summary>
    void Show_RewardVideo(int _order)
    {
        switch (_order)
        {
            case 0:
                if (GoogleMobileAdsDemoScript.myScript.ShowRewardBasedVideo())
                {

                }
                else if (AdsInit_UnityVideo.myScript.ShowRewardedVideo())
                {

                }
                else if (AdsInit_IronSource.myScript.Show_RewardVideo())
                {

                }
                else
                {
                    MyDebug.Log("ADS : ALL VIDEOS ARE NOT AVAILABLE : CASE 0");
                }
                break;
            case 1:
                if (AdsInit_UnityVideo.myScript.ShowRewardedVideo())
                {

                }
                else if (AdsInit_IronSource.myScript.Show_RewardVideo())
                {

                }
                else if (GoogleMobileAdsDemoScript.myScript.ShowRewardBasedVideo())
                {

                }
                else
                {
                    MyDebug.Log("ADS : ALL VIDEOS ARE NOT AVAILABLE : CASE 1");
                }
                break;
            case 2:
                if (AdsInit_IronSource.myScript.Show_RewardVideo())
                {

                }
                else if (GoogleMobileAdsDemoScript.myScript.ShowRewardBasedVideo())
                {

                }
                else if (AdsInit_UnityVideo.myScript.ShowRewardedVideo())
                {

                }
                else
                {
                    MyDebug.Log("ADS : ALL VIDEOS ARE NOT AVAILABLE :  CASE 2");
                }
                break;
        }
    }
    /// <summary>
    /// Pays the reward for whatever RewardVideoType the caller set before the video. None or an
    /// unhandled value grants nothing. DailyBonusDouble sends the same analytics event as
    /// DoubleReward.
    /// </summary>
    public void RewardVideoSuccess()
    {
        switch (RewardVideoType)
        {
            case RewardVideoTypes.FreeCoins:
                MyDebug.Log("ADS : REWARD VIDEO SUCCESS : FREE COINS");
                Set_Coins(myScript.WatchVideoReward);
                FabricEvents(TrackingEvents.RewardVideo_Coins);
                ToastMessage.showToast("Reward Video Success, " + myScript.WatchVideoReward + " Coins are added Successfully");
                break;
            case RewardVideoTypes.Upgrade:
                MyDebug.Log("ADS : REWARD VIDEO SUCCESS : UPGRADE UNLOCK");
                if (GunSelectionManger.Instance)
                {
                    GunSelectionManger.Instance.VideoSucces_UnlockGun();
                }
                FabricEvents(TrackingEvents.RewardVideo_Upgrade);
                break;
            case RewardVideoTypes.GameResume:
                MyDebug.Log("ADS : REWARD VIDEO SUCCESS : GAME RESUME");
                if (GameManager.Instance)
                {
                    GameManager.Instance.ResumeSuccess();
                }
                FabricEvents(TrackingEvents.RewardVideo_Revive);
                break;
            case RewardVideoTypes.DoubleReward:
                MyDebug.Log("ADS : REWARD VIDEO SUCCESS : DOUBLE REWARD");
                if (LevelComplete_Tween.Instance)
                {
                    LevelComplete_Tween.Instance.DoubleRewardSuccess();
                }
                FabricEvents(TrackingEvents.RewardVideo_Double);
                break;
            case RewardVideoTypes.DailyBonusDouble:
                MyDebug.Log("ADS : REWARD VIDEO SUCCESS : DAILY DOUBLE REWARD");
                MenuHandler.Instance.DailyBonusSuccess();
                FabricEvents(TrackingEvents.RewardVideo_Double);
                break;
        }
    }
    public enum RewardVideoTypes
    {
        None,
        FreeCoins,
        Upgrade,
        GameResume,
        DoubleReward,
        DailyBonusDouble
    }

    /// <summary>
    /// Does nothing when no CashUpdateManager instance exists, so coins granted in such a scene are
    /// lost.
    /// </summary>
    public void Set_Coins(int _coins)
    {
        if (CashUpdateManager.Instance) { CashUpdateManager.Instance.SetCoins(_coins); }
    }
    /// <summary>
    /// Same as the single-argument overload, plus an optional toast showing the amount.
    /// </summary>
    public void Set_Coins(int _coins, bool _istoastneed)
    {
        if (CashUpdateManager.Instance) { CashUpdateManager.Instance.SetCoins(_coins); }
        if (_istoastneed)
        {
            ToastMessage.showToast(_coins + " Coins are added Successfully");
        }
    }
    #endregion

    #region BANNER_AD_FUNCIONS
    /// <summary>
    /// Passing true requests a banner and starts the refresh timer. A second true before the timer
    /// fires only logs. Banners are skipped when all ads are off, when the config does not need a
    /// banner, when ads were bought, or in the Windows editor, and hiding is skipped in those cases
    /// too.
    /// </summary>
    public void ShowBannerAd(bool _state)
    {
        if (MyAdsReadXML.Is_TurnOffAllAds)
        {
            return;
        }
        if (!MyAdsReadXML.Is_NeedBannerAd || AdsFreeGame || Application.platform == RuntimePlatform.WindowsEditor) { return; }

        if (_state)
        {
            if (IsBannerCanShow)
            {
                GoogleMobileAdsDemoScript.myScript.RequestBanner(BannerAdSizeSel, BannerAdPosition);
                IsBannerCanShow = false;
                Invoke("CheckBannerRefreshRate", AdBannerRefreshRate);
                MyDebug.Log("Requesting Banner");
            }
            else
            {
                MyDebug.Log("Requesting Banner : BUT REFRESH TIME NOT YET DONE");
            }
        }
        else
        {
            // Hiding destroys the view and drops the pending refresh, so the banner stays hidden
            // until it is asked for again, which requests it at once.
            CancelInvoke("CheckBannerRefreshRate");
            IsBannerCanShow = true;
            if (GoogleMobileAdsDemoScript.myScript.bannerView != null)
            {
                GoogleMobileAdsDemoScript.myScript.bannerView.Destroy();
                MyDebug.Log("Destroying Banner");
            }
        }
    }

    /// <summary>
    /// Opens the show gate again and, if auto-refresh is on, requests at once, which schedules the
    /// next refresh. With AdBannerRefreshRate 60, a banner shown at t is requested again at t+60,
    /// t+120 and so on until it is hidden.
    /// </summary>
    public void CheckBannerRefreshRate()
    {
        IsBannerCanShow = true;
        if (Is_AdMobBannerAutoRefresh)
        {
            ShowBannerAd(true);
        }
    }
    #endregion

    #region IN_APP_PURCHASES
    /// <summary>
    /// Every entry whose id matches is granted, so a duplicated id grants twice and an unknown id
    /// grants nothing.
    /// </summary>
    public void IAPPurchaseSuccess(string _id)
    {
        for (int i = 0; i < MyIAPProductIds.Length; i++)
        {
            if (MyIAPProductIds[i].MyProductId == _id)
            {
                MyDebug.Log("Purchase Success of : " + MyIAPProductIds[i].MyProductId);
                IAPSuccess(i);
            }
        }
    }
    /// <summary>
    /// The index is the position in MyIAPProductIds. Index 0 removes ads now and on later launches
    /// through the "True" string read by Start. Indexes 4 to 9 are coin packs, and an index outside
    /// 0 to 11 does nothing. Writing both discount keys stops CheckFor_Discount50 and
    /// CheckFor_Discount75 early. The open selection screens are refreshed so that unlocks appear
    /// without a scene reload.
    /// </summary>
    public void IAPSuccess(int _id)
    {
        switch (_id)
        {
            case 0:
                AdsFreeGame = true;
                PlayerPrefs.SetString(MyAdsGamePrefs.IsNoAds, "True");
                break;
            case 1:
                PlayerPrefs.SetInt(StaticVariables.prefs_Lvls, 50);
                PlayerPrefs.SetString(MyAdsGamePrefs.IsDiscount75Purchased, "True"); PlayerPrefs.SetString(MyAdsGamePrefs.IsDiscount50Purchased, "True");
                if (LevelSelectionManager.Instance) { LevelSelectionManager.Instance.CheckLocksLevels(); }
                if (GunSelectionManger.Instance) { GunSelectionManger.Instance.Check_CurrentGun(); }
                break;
            case 2:
                PlayerPrefs.SetString(StaticVariables.TotalUnlocked_Gun, "11111");
                PlayerPrefs.SetString(MyAdsGamePrefs.IsDiscount75Purchased, "True"); PlayerPrefs.SetString(MyAdsGamePrefs.IsDiscount50Purchased, "True");
                UnlckdAllUpgrades = true;
                if (LevelSelectionManager.Instance) { LevelSelectionManager.Instance.CheckLocksLevels(); }
                if (GunSelectionManger.Instance) { GunSelectionManger.Instance.Check_CurrentGun(); }
                MyDebug.Log("Guns :::unlocked:: " + UnlckdAllUpgrades);
                break;
            case 3:
                PlayerPrefs.SetInt(StaticVariables.prefs_Lvls, 50);
                PlayerPrefs.SetString(StaticVariables.TotalUnlocked_Gun, "11111");
                PlayerPrefs.SetString(MyAdsGamePrefs.IsDiscount75Purchased, "True");
                PlayerPrefs.SetString(MyAdsGamePrefs.IsDiscount50Purchased, "True");
                if (LevelSelectionManager.Instance) { LevelSelectionManager.Instance.CheckLocksLevels(); }
                if (GunSelectionManger.Instance) { GunSelectionManger.Instance.Check_CurrentGun(); }
                break;
            case 4:
                Set_Coins(5000);
                break;
            case 5:
                Set_Coins(25000);
                break;
            case 6:
                Set_Coins(50000);
                break;
            case 7:
                Set_Coins(100000);
                break;
            case 8:
                Set_Coins(150000);
                break;
            case 9:
                Set_Coins(200000);
                break;
            case 10:
                PlayerPrefs.SetInt(StaticVariables.prefs_Lvls, 50);
                PlayerPrefs.SetString(StaticVariables.TotalUnlocked_Gun, "11111");
                if (LevelSelectionManager.Instance) { LevelSelectionManager.Instance.CheckLocksLevels(); }
                if (GunSelectionManger.Instance) { GunSelectionManger.Instance.Check_CurrentGun(); }
                UnlckdAllLevels = true;
                UnlckdAllUpgrades = true;
                break;
            case 11:
                PlayerPrefs.SetInt(StaticVariables.prefs_Lvls, 50);
                PlayerPrefs.SetString(StaticVariables.TotalUnlocked_Gun, "11111");
                if (LevelSelectionManager.Instance) { LevelSelectionManager.Instance.CheckLocksLevels(); }
                if (GunSelectionManger.Instance) { GunSelectionManger.Instance.Check_CurrentGun(); }
                UnlckdAllLevels = true;
                UnlckdAllUpgrades = true;
                break;

        }
    }
    #endregion

    /// <summary>
    /// Opens the developer's store listing and records a Click_MoreGames event.
    /// </summary>
    public void Call_MoreGames()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Game+Studio");
        FabricEvents(TrackingEvents.Click_MoreGames);
    }

    /// <summary>
    /// Opens the configured URL through the myScript instance, not this object's own field. The two
    /// are the same unless two managers exist.
    /// </summary>
    public void Call_FbLike()
    {
        Application.OpenURL(myScript.URL_FBLink);
    }
    public void Call_InstaFollow()
    {
        Application.OpenURL(myScript.URL_InstaLink);
    }
    public void Call_TwitterFollow()
    {
        Application.OpenURL(myScript.URL_TwitLink);
    }
    public void Call_YoutubeSubscribe()
    {
        Application.OpenURL(myScript.URL_YouTube);
    }
    /// <summary>
    /// Builds the store details address from Application.identifier, so it follows the built
    /// package name.
    /// </summary>
    public void Call_RateGame()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=" + Application.identifier);
        FabricEvents(TrackingEvents.Click_Rate);
    }
    /// <summary>
    /// Opens the same store page as Call_RateGame but sends no analytics event; Call_ShareGame
    /// below does the same.
    /// </summary>
    public void Call_FBShareGame()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=" + Application.identifier);
    }
    public void Call_ShareGame()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=" + Application.identifier);
    }
    /// <summary>
    /// Hands a fixed message and the product name to MyAdsUtils for the platform share sheet.
    /// </summary>
    public void Call_NativeShareGame()
    {
        MyAdsUtils.myScript.shareText(Application.productName, "Here is a Best Game to Play, Get it for Free!!!");
    }
    public void Call_NativeShareGameScore(int _score)
    {
        MyAdsUtils.myScript.shareText(Application.productName, "Beat My Score : " + _score + " !");
    }
    /// <summary>
    /// _id indexes MyIAPProductIds in the same order IAPSuccess uses. Without an IAPManager or a
    /// network the label falls back to "Buy".
    /// </summary>
    public void Get_IAPText(Text _textprice, int _id)
    {
        if (IAPManager.myScript && MyAdsUtils.Is_NetworkAvail())
        {
            _textprice.text = IAPManager.myScript.GetPrice(MyIAPProductIds[_id].MyProductId);
        }
        else
        {
            _textprice.text = "Buy";
        }
    }

    #region GPGS_AND_OTHER_SERVICES
    public void Check_AchUnlock()
    {
        AchievementUnlockHandler._instance.Unlock_Ach();
    }
    /// <summary>
    /// Ids at or past the end are ignored; the index must not be negative.
    /// </summary>
    public void UnlockAch(int _id)
    {
        if (_id < IDs_Achievements.Length)
        {
            GPGSManager.myScript.UnlockAchievement(IDs_Achievements[_id]);
        }
    }
    /// <summary>
    /// Runs as a coroutine so the post happens one second later without blocking the caller.
    /// </summary>
    public void PushLeaderboard(int _value)
    {
        StartCoroutine(PushLeaderBoardWithDelay(_value));
    }
    /// <summary>
    /// Posts only a score above both zero and the stored best. With a best of 120, pushing 100 does
    /// nothing, while pushing 150 stores 150 and posts it.
    /// </summary>
    IEnumerator PushLeaderBoardWithDelay(int _lbscore)
    {
        yield return new WaitForSeconds(1);
        if (!PlayerPrefs.HasKey(LeaderBoardScore))
        {
            PlayerPrefs.SetInt(LeaderBoardScore, 0);
        }
        if (_lbscore > 0 && _lbscore > PlayerPrefs.GetInt(LeaderBoardScore))
        {
            PlayerPrefs.SetInt(LeaderBoardScore, _lbscore);
            GPGSManager.myScript.PostToLeaderboard(_lbscore);
            MyDebug.Log("Leaderboard : " + _lbscore);
        }

    }
    #endregion

    /// <summary>
    /// True if any one provider has a reward video loaded. Without a network it always returns
    /// false.
    /// </summary>
    public bool IsVideoAdsReady()
    {
        if (MyAdsUtils.Is_NetworkAvail())
        {
            if (GoogleMobileAdsDemoScript.myScript.IsRewardVideoReady())
            {
                return true;
            }
            if (AdsInit_UnityVideo.myScript.IsRewardVideoReady())
            {
                return true;
            }
            if (AdsInit_IronSource.myScript.IsRewardVideoReady())
            {
                return true;
            }
            return false;
        }
        else
        {
            return false;
        }
    }
    /// <summary>
    /// Same any-provider check for interstitials. AdsInit_UnityVideo's normal video counts as an
    /// interstitial here, matching the show fallbacks.
    /// </summary>
    public bool IsInterstitialReady()
    {
        if (!MyAdsUtils.Is_NetworkAvail())
        {
            return false;
        }
        if (GoogleMobileAdsDemoScript.myScript.IsAdmobInterstitialReady())
        {
            return true;
        }
        if (AdsInit_UnityVideo.myScript.IsNormalVideoReady())
        {
            return true;
        }
        if (AdsInit_IronSource.myScript.IsInterstitialReady())
        {
            return true;
        }
        return false;
    }
    public void CheckFor_Rate(int _levelnum, float _delay = 0)
    {
        // Once the player has rated, the key exists and this prompt never appears again. The
        // stored value itself is never read. Nothing is asked while the config turns the popup off.
        if (PlayerPrefs.HasKey(MyAdsGamePrefs.IsRate) || !MyAdsReadXML.myScript.IsNeedRatePopUp)
        {
            return;
        }
        StartCoroutine(CheckFor_RateAfterDelay(_levelnum, _delay));
        MyDebug.Log("Am Here : " + _levelnum);
    }
    /// <summary>
    /// After the delay, the popup opens only if _levelnum is one of RateLevels. The loop stops at
    /// the first match, so a level listed twice opens it once.
    /// </summary>
    IEnumerator CheckFor_RateAfterDelay(int _levelnum, float _delay = 0)
    {
        yield return new WaitForSeconds(_delay);
        for (int i = 0; i < MyAdsReadXML.myScript.RateLevels.Length; i++)
        {
            if (MyAdsReadXML.myScript.RateLevels[i] == _levelnum)
            {
                MyDebug.Log("Call Rate Is Here : " + _levelnum);
                RateSharePopUpHandler.myScript.Rate_In();
                break;
            }
        }
    }
    /// <summary>
    /// The store page opens on every call, but only the first call sets IsRate and schedules the
    /// reward 2 seconds later.
    /// </summary>
    public void Rate_Success()
    {
        Call_RateGame();
        // The reward is for the first rate only.
        if (PlayerPrefs.HasKey(MyAdsGamePrefs.IsRate))
        {
            return;
        }
        PlayerPrefs.SetString(MyAdsGamePrefs.IsRate, "Yes");
        Invoke("AddRateCoinsWithDelay", 2);
    }
    /// <summary>
    /// The reward is read when the timer fires, not when it was scheduled. A value of zero or less
    /// pays nothing and shows no toast. The amount goes to the same coin counter as the other
    /// rewards.
    /// </summary>
    void AddRateCoinsWithDelay()
    {
        if (MyAdsReadXML.myScript.RateReward > 0)
        {
            Set_Coins(MyAdsReadXML.myScript.RateReward);
            ToastMessage.showToast(MyAdsReadXML.myScript.RateReward + " Gems are Successfully Added");
        }
    }
    /// <summary>
    /// The same gating as CheckFor_Rate, with IsShare and IsNeedSharePopUp.
    /// </summary>
    public void CheckFor_Share(int _levelnum, float _delay = 0)
    {
        if (PlayerPrefs.HasKey(MyAdsGamePrefs.IsShare) || !MyAdsReadXML.myScript.IsNeedSharePopUp)
        {
            return;
        }
        StartCoroutine(CheckFor_ShareAfterDelay(_levelnum, _delay));
    }
    /// <summary>
    /// Opens the share popup only when _levelnum is listed in ShareLevels.
    /// </summary>
    IEnumerator CheckFor_ShareAfterDelay(int _levelnum, float _delay = 0)
    {
        yield return new WaitForSeconds(_delay);
        for (int i = 0; i < MyAdsReadXML.myScript.ShareLevels.Length; i++)
        {
            if (MyAdsReadXML.myScript.ShareLevels[i] == _levelnum)
            {
                MyDebug.Log("Call Share Is Here : " + _levelnum);
                RateSharePopUpHandler.myScript.Share_In();
                break;
            }
        }
    }
    /// <summary>
    /// Shares and records a Click_Share event every time. Only the first call sets IsShare and
    /// schedules the reward.
    /// </summary>
    public void Share_Success()
    {
        Call_NativeShareGame();
        FabricEvents(TrackingEvents.Click_Share);
        // The reward is for the first share only.
        if (PlayerPrefs.HasKey(MyAdsGamePrefs.IsShare))
        {
            return;
        }
        PlayerPrefs.SetString(MyAdsGamePrefs.IsShare, "Yes");
        Invoke("AddShareCoinsWithDelay", 2);
    }
    /// <summary>
    /// Pays ShareReward if it is positive, read when the timer fires.
    /// </summary>
    void AddShareCoinsWithDelay()
    {
        if (MyAdsReadXML.myScript.ShareReward > 0)
        {
            Set_Coins(MyAdsReadXML.myScript.ShareReward);
            ToastMessage.showToast(MyAdsReadXML.myScript.ShareReward + " Gems are Successfully Added");
        }
    }

    /// <summary>
    /// This method and CheckFor_Discount75 only log the configured popup text. If the 50% purchase
    /// key exists, it returns without checking 75%. If 50% is on and 75% is off, it logs the 50%
    /// offer. In every other case it goes on to the 75% check.
    /// </summary>
    public void CheckFor_Discount50()
    {
        if (PlayerPrefs.HasKey(MyAdsGamePrefs.IsDiscount50Purchased))
        {
            return;
        }
        if (MyAdsReadXML.myScript.Is_Discount50 && !MyAdsReadXML.myScript.Is_Discount75)
        {
            MyDebug.Log("Call Discount 50% Is Here : PopUpText : " + MyAdsReadXML.myScript.Text_Discount50);
        }
        else
        {
            CheckFor_Discount75();
        }
    }
    /// <summary>
    /// Logs the 75% offer when it is enabled and its purchase key is absent.
    /// </summary>
    public void CheckFor_Discount75()
    {
        if (PlayerPrefs.HasKey(MyAdsGamePrefs.IsDiscount75Purchased))
        {
            return;
        }
        if (MyAdsReadXML.myScript.Is_Discount75)
        {
            MyDebug.Log("Call Discount 75% Is Here: PopUpText : " + MyAdsReadXML.myScript.Text_Discount75);
        }
    }
    public void CheckFor_UnlockAllUpgrades()
    {

    }

    #region FABRIC_EVENTS

    public enum TrackingEvents
    {
        Installed,
        ReachedLevel,
        Click_MenuAd,
        Click_MiniMoreGames,
        Click_MoreGames,
        Click_Share,
        Click_Rate,
        RewardVideo_Double,
        RewardVideo_Upgrade,
        RewardVideo_Revive,
        RewardVideo_Coins,
        PromoCodeUsed,
        IAP
    }
    /// <summary>
    /// Each handled event is logged under its enum name with one fixed attribute. ReachedLevel is
    /// logged as a level end named after _level. Enum values without a case, such as IAP, send
    /// nothing.
    /// </summary>
    public void FabricEvents(TrackingEvents _event, int _level = 0)
    {
        switch (_event)
        {
            case TrackingEvents.Installed:
                // Concatenating with an empty string turns the enum into its name, for example
                // "Installed".
                string _value2 = string.Empty + _event;
                Dictionary<string, object> _customAttributes2 = new Dictionary<string, object>();
                _customAttributes2.Add("Installs:", "Installed");
                Answers.LogCustom(_value2, _customAttributes2);
                break;

            case TrackingEvents.Click_MenuAd:
                string _value3 = string.Empty + _event;
                Dictionary<string, object> _customAttributes3 = new Dictionary<string, object>();
                _customAttributes3.Add("MenuAdClicks:", "MenuAdClick");
                Answers.LogCustom(_value3, _customAttributes3);
                break;

            case TrackingEvents.Click_MoreGames:
                string _value5 = string.Empty + _event;
                Dictionary<string, object> _customAttributes5 = new Dictionary<string, object>();
                _customAttributes5.Add("MoreGamesClicks:", "MoreGamesClick");
                Answers.LogCustom(_value5, _customAttributes5);
                break;

            case TrackingEvents.Click_MiniMoreGames:
                string _value8 = string.Empty + _event;
                Dictionary<string, object> _customAttributes8 = new Dictionary<string, object>();
                _customAttributes8.Add("MiniMoreGamesClicks:", "MiniMoreGamesClick");
                Answers.LogCustom(_value8, _customAttributes8);
                break;

            case TrackingEvents.Click_Share:
                string _value6 = string.Empty + _event;
                Dictionary<string, object> _customAttributes6 = new Dictionary<string, object>();
                _customAttributes6.Add("Shares:", "Shared");
                Answers.LogCustom(_value6, _customAttributes6);
                break;

            case TrackingEvents.Click_Rate:
                string _value7 = string.Empty + _event;
                Dictionary<string, object> _customAttributes7 = new Dictionary<string, object>();
                _customAttributes7.Add("RateClicks:", "Rated");
                Answers.LogCustom(_value7, _customAttributes7);
                break;

            case TrackingEvents.RewardVideo_Coins:
                string _value9 = string.Empty + _event;
                Dictionary<string, object> _customAttributes9 = new Dictionary<string, object>();
                _customAttributes9.Add("RewardCoins:", "RewardSuccessCoins");
                Answers.LogCustom(_value9, _customAttributes9);
                break;

            case TrackingEvents.RewardVideo_Double:
                string _value10 = string.Empty + _event;
                Dictionary<string, object> _customAttributes10 = new Dictionary<string, object>();
                _customAttributes10.Add("RewardCoinsDouble:", "RewardSuccessCoinsDouble");
                Answers.LogCustom(_value10, _customAttributes10);
                break;

            case TrackingEvents.RewardVideo_Revive:
                string _value11 = string.Empty + _event;
                Dictionary<string, object> _customAttributes11 = new Dictionary<string, object>();
                _customAttributes11.Add("RewardRevive:", "RewardSuccessRevive");
                Answers.LogCustom(_value11, _customAttributes11);
                break;

            case TrackingEvents.RewardVideo_Upgrade:
                string _value12 = string.Empty + _event;
                Dictionary<string, object> _customAttributes12 = new Dictionary<string, object>();
                _customAttributes12.Add("RewardUpgrade:", "RewardSuccessUpgrade");
                Answers.LogCustom(_value12, _customAttributes12);
                break;

            case TrackingEvents.PromoCodeUsed:
                string _value13 = string.Empty + _event;
                Dictionary<string, object> _customAttributes13 = new Dictionary<string, object>();
                _customAttributes13.Add("PromoCodeUsed:", "PromoCodeUsedUsed");
                Answers.LogCustom(_value13, _customAttributes13);
                break;

            case TrackingEvents.ReachedLevel:
                Answers.LogLevelEnd("ReachedLevleNo : " + _level, null, null, null);
                break;
        }
    }

    #endregion

    /// <summary>
    /// Counts how many configured codes have been compared in the current call; it is reset on each
    /// call.
    /// </summary>
    int _checkedCodes;
    /// <summary>
    /// Matches codes case-insensitively only if the configured codes are lower case, since just the
    /// input is lowered. Each code can be redeemed once per device, with a key made from the
    /// configured code. Nothing is paid while the config turns promo codes off.
    /// </summary>
    public void CheckFor_PromoCode(string _promocode)
    {
        if (!MyAdsReadXML.myScript.Is_PromoCode)
        {
            return;
        }
        _checkedCodes = 0;
        // Stops at the first match. The "incorrect" message appears only after the last code was
        // compared without a match, so an empty code list shows no message at all.
        for (int i = 0; i < MyAdsReadXML.myScript.Promocodes.Length; i++)
        {
            _checkedCodes += 1;
            if (_promocode.ToLower() == MyAdsReadXML.myScript.Promocodes[i])
            {

                // Redemption is stored under "PROMOCODE" plus the code, so entering the same code
                // again on this device only shows the "used" toast.
                if (!PlayerPrefs.HasKey("PROMOCODE" + MyAdsReadXML.myScript.Promocodes[i]))
                {
                    MyDebug.Log("Promo Success : " + _promocode + " Reward : " + MyAdsReadXML.myScript.PromoRewards[i]);
                    PlayerPrefs.SetString("PROMOCODE" + MyAdsReadXML.myScript.Promocodes[i], "PROMOCODE" + MyAdsReadXML.myScript.Promocodes[i] + "SUCCESS");
                    // The reward at the same index as the code is parsed with int.Parse, so each
                    // PromoRewards entry must be a whole number and must sit at its code's
                    // position.
                    Set_Coins(int.Parse(MyAdsReadXML.myScript.PromoRewards[i]), true);
                    FabricEvents(TrackingEvents.PromoCodeUsed);
                    return;
                }
                else
                {
                    MyDebug.Log("PromoCode Used Already");
                    ToastMessage.showToast("PromoCode Used Already");
                    return;
                }
            }
            else if (_checkedCodes >= MyAdsReadXML.myScript.Promocodes.Length)
            {
                MyDebug.Log("PromoCode Entered Incorrect");
                ToastMessage.showToast("PromoCode Entered Incorrect");
            }
        }
    }

    /// <summary>
    /// Exact string comparison: "1.2" against "1.2.0" returns false, and so does any newer local
    /// version. It returns true only when both strings are identical.
    /// </summary>
    public bool Check_GameUpdate()
    {
        MyDebug.Log("APK VERSION : " + Application.version + " : LIVE VERSION : " + MyAdsReadXML.LiveVersion);
        if (Application.version == MyAdsReadXML.LiveVersion)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
}
