/*
 * Drives AdMob banner, interstitial and rewarded-video ads. Start initializes the SDK with the app
 * id from MyAdsManager and subscribes once to the shared rewarded-video instance's events. The
 * Request methods create or load ads with a common AdRequest, and the Show and readiness methods
 * check load state before acting. Most handlers only log. A failed interstitial load discards the
 * ad, and a rewarded completion calls MyAdsManager.RewardVideoSuccess. All ad unit ids are read
 * from MyAdsManager.myScript at call time, so that instance must exist.
 */
using UnityEngine;
using System;
using GoogleMobileAds.Api;

using MySystem;

public class GoogleMobileAdsDemoScript : MonoBehaviour
{
    /// <summary>
    /// Set in Awake.
    /// </summary>
    public static GoogleMobileAdsDemoScript myScript;
    /// <summary>
    /// Replaced, with the old one destroyed, on each RequestBanner.
    /// </summary>
    public BannerView bannerView;
    /// <summary>
    /// Null until RequestInterstitial runs, and null again after a failed load.
    /// </summary>
    private InterstitialAd interstitial;
    /// <summary>
    /// The SDK's shared rewarded-video instance, assigned in Start; the video methods need Start to
    /// have run first.
    /// </summary>
    private RewardBasedVideoAd rewardBasedVideo;
    /// <summary>
    /// Smoothed frame time, updated every frame in Update.
    /// </summary>
    private float deltaTime = 0.0f;

    /// <summary>
    /// Write-only; it only stores into outputMessage.
    /// </summary>
    public static string OutputMessage
    {
        set { outputMessage = value; }
    }
    private static string outputMessage = string.Empty;

    #region Get Debug Message
    public void Awake()
    {
        myScript = this;
    }
    #endregion

    public void Start()
    {
        #region Ad Initialization
        // MyAdsManager.myScript must already be set here, so its Awake has to run before this
        // Start.
        string appId = MyAdsManager.myScript.ID_AdmobAppId;

         //Initialize the Google Mobile Ads SDK.
         MobileAds.SetiOSAppPauseOnBackground(true);
         MobileAds.Initialize(appId);

        // Handlers are added only here. Because the instance is shared, running this Start again
        // on another object would add a second set of callbacks.
        rewardBasedVideo = RewardBasedVideoAd.Instance;

        //Called When An Ad Request Has Successfully Loaded.
        rewardBasedVideo.OnAdLoaded += this.HandleRewardBasedVideoLoaded;
        //Called When An Ad Request Failed To Load.
        rewardBasedVideo.OnAdFailedToLoad += this.HandleRewardBasedVideoFailedToLoad;
        //Called When An Ad Is Shown.
        rewardBasedVideo.OnAdOpening += this.HandleRewardBasedVideoOpened;
        //Called When The Ad Starts Playing.
        rewardBasedVideo.OnAdStarted += this.HandleRewardBasedVideoStarted;
        //Called When The User Should Be Rewarded For Watching A Video.
        rewardBasedVideo.OnAdRewarded+= this.HandleRewardBasedVideoRewarded;
        //Called When The Ad Is Closed.
        rewardBasedVideo.OnAdClosed += this.HandleRewardBasedVideoClosed;
        //Called When The Ad click Caused The User To Leave The Application.
        rewardBasedVideo.OnAdLeavingApplication += this.HandleRewardBasedVideoLeftApplication;

        #endregion
    }
    public void Update()
    {
        // Moves 10% of the way toward the latest frame time each frame. For example, 0.02 with a
        // 0.03 frame gives 0.02 + 0.001 = 0.021.
        deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
    }

    #region AdMob Events
    
    //Banner View 
    private AdRequest CreateAdRequest()
    {
        // Every banner, interstitial and video request is built here with the same test devices,
        // keyword, targeting and extra.
        return new AdRequest.Builder()
            .AddTestDevice(AdRequest.TestDeviceSimulator)
            .AddTestDevice("0123456789ABCDEF0123456789ABCDEF")
            .AddKeyword("game")
            .SetGender(Gender.Male)
            .SetBirthday(new DateTime(1985, 1, 1))
            .TagForChildDirectedTreatment(false)
            .AddExtra("color_bg", "9B30FF")
            .Build();
    }
    public void RequestBanner(AdSize _adSize, AdPosition _adPosition)
    {
        string id = MyAdsManager.myScript.ID_AdMobBanner;
        #region Destroy Banner View
        // Destroying the old banner keeps a single banner on screen; its handlers are dropped
        // along with it.
        if (this.bannerView != null)
        {
            this.bannerView.Destroy();
        }
        #endregion
        // Size and position come from the caller, so each request can place the banner
        // differently.
        bannerView = new BannerView(id, _adSize, _adPosition);
        // Register for ad events.
        bannerView.OnAdLoaded += this.HandleAdLoaded;
        bannerView.OnAdFailedToLoad += this.HandleAdFailedToLoad;
        bannerView.OnAdOpening += this.HandleAdOpened;
        bannerView.OnAdClosed += this.HandleAdClosed;
        bannerView.OnAdLeavingApplication += this.HandleAdLeftApplication;
        // Load a banner ad.
        bannerView.LoadAd(this.CreateAdRequest());
    }
    
    //List of Events
    #region Banner callback handlers

    public void HandleAdLoaded(object sender, EventArgs args)
    {
        MyDebug.Log("AdMob : HandleAdLoaded event received");
    }

    public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        // The SDK's failure message is logged; no retry is attempted.
        MyDebug.Log("AdMob : HandleFailedToReceiveAd event received with message: "+ args.Message);
    }

    public void HandleAdOpened(object sender, EventArgs args)
    {
        MyDebug.Log("AdMob : HandleAdOpened event received");
    }

    public void HandleAdClosed(object sender, EventArgs args)
    {
        MyDebug.Log("AdMob : HandleAdClosed event received");
    }

    public void HandleAdLeftApplication(object sender, EventArgs args)
    {
        MyDebug.Log("AdMob : HandleAdLeftApplication event received");
    }
    #endregion

    //Interstitial View
    public void RequestInterstitial()
    {
        string id = MyAdsManager.myScript.ID_AdmobInterstitial;
        #region Destroy Interstitial View
        // Any existing interstitial, even a loaded one that was never shown, is dropped before a
        // new one is created.
        if (this.interstitial != null)
        {
            this.interstitial.Destroy();
        }
        #endregion
       // Create an interstitial.
        this.interstitial = new InterstitialAd(id);

        // Register for ad events.
        interstitial.OnAdLoaded += this.HandleInterstitialLoaded;
        interstitial.OnAdFailedToLoad += this.HandleInterstitialFailedToLoad;
        interstitial.OnAdOpening += this.HandleInterstitialOpened;
        interstitial.OnAdClosed += this.HandleInterstitialClosed;
        interstitial.OnAdLeavingApplication += this.HandleInterstitialLeftApplication;
        // Load an interstitial ad.
        interstitial.LoadAd(this.CreateAdRequest());
        // Logged as soon as loading starts; the outcome arrives later through
        // HandleInterstitialLoaded or HandleInterstitialFailedToLoad.
        MyDebug.Log("AdMob : Requseted is Done");
    }
    
    //List of Events
    #region Interstitial callback handlers
    public void HandleInterstitialLoaded(object sender, EventArgs args)
    {
        MyDebug.Log("AdMob : HandleInterstitialLoaded event received");
    }

    public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        MyDebug.Log("AdMob : HandleInterstitialFailedToLoad event received with message: " + args.Message);
        #region Destroy Interstitial View
        if (this.interstitial != null)
        {
            this.interstitial.Destroy();
            // Nulling it makes ShowInterstitial and IsAdmobInterstitialReady return false until
            // the next request.
            this.interstitial = null;
        }
        #endregion
    }

    public void HandleInterstitialOpened(object sender, EventArgs args)
    {
        MyDebug.Log("AdMob : HandleInterstitialOpened event received");
    }

    public void HandleInterstitialClosed(object sender, EventArgs args)
    {
        MyDebug.Log("AdMob : HandleInterstitialClosed event received");
    }

    public void HandleInterstitialLeftApplication(object sender, EventArgs args)
    {
        MyDebug.Log("AdMob : HandleInterstitialLeftApplication event received");
    }
    #endregion

    //Reward View
    public void RequestRewardBasedVideo()
    {
        // Loads into the shared instance, so the handlers subscribed in Start receive the result.
        string id = MyAdsManager.myScript.ID_AdMobRewardVideo;
        // Load an rewarded video ad.
        this.rewardBasedVideo.LoadAd(this.CreateAdRequest(), id);
    }
    
    //List of Events
    #region RewardBasedVideo callback handlers
    public void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
    {
        MyDebug.Log("AdMob : HandleRewardBasedVideoLoaded event received");
    }

    public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        MyDebug.Log("AdMob : HandleRewardBasedVideoFailedToLoad event received with message: " + args.Message);
    }

    public void HandleRewardBasedVideoOpened(object sender, EventArgs args)
    {
        MyDebug.Log("AdMob : HandleRewardBasedVideoOpened event received");
    }

    public void HandleRewardBasedVideoStarted(object sender, EventArgs args)
    {
        MyDebug.Log("AdMob : HandleRewardBasedVideoStarted event received");
    }

    public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
    {
        MyDebug.Log("AdMob : HandleRewardBasedVideoClosed event received");
    }

    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        // Type and amount are only logged. The game's reward comes from RewardVideoSuccess, which
        // runs for every rewarded event, whatever the amount.
        string type = args.Type;
        double amount = args.Amount;
        MyDebug.Log("AdMob : HandleRewardBasedVideoRewarded event received for "
                    + amount.ToString() + " " + type);
        MyAdsManager.myScript.RewardVideoSuccess();
    }

    public void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args)
    {
        MyDebug.Log("AdMob : HandleRewardBasedVideoLeftApplication event received");
    }
    #endregion

    #endregion

    #region Show Methods

    /// <summary>
    /// Returns false when nothing is ready, so the caller can try another ad type.
    /// </summary>
    public bool ShowInterstitial()
    {
        if (this.interstitial != null && this.interstitial.IsLoaded())
        {
            this.interstitial.Show();
            MyDebug.Log("AdMob : Showed Ad Here");
            return true;
        }
        else
        {
            MyDebug.Log("AdMob : Interstitial Not Yet Loaded Looking For Next Type Ad");
            return false;
        }
    }
    public bool IsAdmobInterstitialReady()
    {
        // Same test as ShowInterstitial, but nothing is shown.
        return this.interstitial != null && this.interstitial.IsLoaded();
    }
    public bool ShowRewardBasedVideo()
    {
        if (this.rewardBasedVideo.IsLoaded())
        {
            this.rewardBasedVideo.Show();
            // The MyAdsManager video-request flag is cleared only when a video is actually shown.
            MyAdsManager.Is_AdMobVideoRequest = false;
            return true;
        }
        else
        {
            MyDebug.Log("AdMob : Reward based video ad is not ready yet");
            return false;
        }
    }
    public bool IsRewardVideoReady()
    {
        // Reports the load state of the shared instance set in Start.
        return this.rewardBasedVideo.IsLoaded();
    }
    #endregion
}
