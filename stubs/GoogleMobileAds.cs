// Stand-in for the Google Mobile Ads SDK (AdMob): banners, interstitials and rewarded videos
// load at once when asked and are "shown" by printing a line and raising their events.
using System;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        /// <summary>
        /// The empty body ignores the flag that the SDK uses to decide whether an iOS app pauses
        /// during a full-screen ad.
        /// </summary>
        public static void SetiOSAppPauseOnBackground(bool pause)
        {
        }

        public static void Initialize(string appId)
        {
            Console.WriteLine("AdMob: initialized " + appId);
        }
    }

    public enum Gender
    {
        Male
    }

    public class AdRequest
    {
        public const string TestDeviceSimulator = "SIMULATOR";

        private AdRequest()
        {
        }

        public class Builder
        {
            /// <summary>
            /// Each builder call drops its argument, so requests carry no test devices, keywords or
            /// extras, unlike the SDK's.
            /// </summary>
            public Builder AddTestDevice(string deviceId) => this;
            public Builder AddKeyword(string keyword) => this;
            public Builder SetGender(Gender gender) => this;
            public Builder SetBirthday(DateTime birthday) => this;
            public Builder TagForChildDirectedTreatment(bool childDirected) => this;
            public Builder AddExtra(string key, string value) => this;
            public AdRequest Build() => new AdRequest();
        }
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize("Banner");
        public static readonly AdSize MediumRectangle = new AdSize("MediumRectangle");
        public static readonly AdSize IABBanner = new AdSize("IABBanner");
        public static readonly AdSize Leaderboard = new AdSize("Leaderboard");
        public static readonly AdSize SmartBanner = new AdSize("SmartBanner");

        private readonly string name;

        private AdSize(string name)
        {
            this.name = name;
        }

        public override string ToString() => name;
    }

    public enum AdPosition
    {
        Bottom
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class Reward : EventArgs
    {
        public string Type { get; set; }
        public double Amount { get; set; }
    }

    // What banners, interstitials and rewarded videos share: an ad unit that loads at once and raises its events.
    public abstract class Ad
    {
        protected string adUnitId;
        protected bool loaded;

        public event EventHandler<EventArgs> OnAdLoaded;
        /// <summary>
        /// Nothing here raises OnAdFailedToLoad or OnAdLeavingApplication, so a load never fails,
        /// unlike the SDK.
        /// </summary>
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        protected void Load(string kind)
        {
            loaded = true;
            Console.WriteLine("AdMob: " + kind + " loaded " + adUnitId);
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }

        public bool IsLoaded() => loaded;

        // Shows a loaded ad once: it opens, runs what the kind adds, and closes.
        protected void Present(string kind, Action whileOpen)
        {
            if (!loaded)
            {
                return;
            }
            loaded = false;
            Console.WriteLine("AdMob: " + kind + " shown " + adUnitId);
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            whileOpen?.Invoke();
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }

    public class BannerView : Ad
    {
        public BannerView(string adUnitId, AdSize size, AdPosition position)
        {
            this.adUnitId = adUnitId + " (" + size + ", " + position + ")";
        }

        public void LoadAd(AdRequest request) => Load("banner");

        public void Destroy()
        {
            loaded = false;
            Console.WriteLine("AdMob: banner destroyed " + adUnitId);
        }
    }

    public class InterstitialAd : Ad
    {
        public InterstitialAd(string adUnitId)
        {
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request) => Load("interstitial");

        public void Show() => Present("interstitial", null);

        public void Destroy() => loaded = false;
    }

    public class RewardBasedVideoAd : Ad
    {
        private static RewardBasedVideoAd instance;

        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<Reward> OnAdRewarded;

        private RewardBasedVideoAd()
        {
        }

        public static RewardBasedVideoAd Instance => instance ?? (instance = new RewardBasedVideoAd());

        public void LoadAd(AdRequest request, string adUnitId)
        {
            this.adUnitId = adUnitId;
            Load("rewarded video");
        }

        public void Show() => Present("rewarded video", () =>
        {
            OnAdStarted?.Invoke(this, EventArgs.Empty);
            // The reward is fixed at 1 of type reward, while the SDK passes the type and amount
            // set for the ad unit.
            OnAdRewarded?.Invoke(this, new Reward { Type = "reward", Amount = 1 });
        });
    }
}
