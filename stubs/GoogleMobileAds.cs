// Stand-in for the Google Mobile Ads SDK (AdMob): banners, interstitials and rewarded videos
// load at once when asked and are "shown" by printing a line and raising their events.
using System;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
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
        Unknown,
        Male,
        Female
    }

    public class AdRequest
    {
        public const string TestDeviceSimulator = "SIMULATOR";

        private AdRequest()
        {
        }

        public class Builder
        {
            public Builder AddTestDevice(string deviceId)
            {
                return this;
            }

            public Builder AddKeyword(string keyword)
            {
                return this;
            }

            public Builder SetGender(Gender gender)
            {
                return this;
            }

            public Builder SetBirthday(DateTime birthday)
            {
                return this;
            }

            public Builder TagForChildDirectedTreatment(bool childDirected)
            {
                return this;
            }

            public Builder AddExtra(string key, string value)
            {
                return this;
            }

            public AdRequest Build()
            {
                return new AdRequest();
            }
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

        public override string ToString()
        {
            return name;
        }
    }

    public enum AdPosition
    {
        Top,
        Bottom,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight,
        Center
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

    public class BannerView
    {
        private readonly string adUnitId;
        private readonly AdSize size;
        private readonly AdPosition position;

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        public BannerView(string adUnitId, AdSize size, AdPosition position)
        {
            this.adUnitId = adUnitId;
            this.size = size;
            this.position = position;
        }

        public void LoadAd(AdRequest request)
        {
            Console.WriteLine("AdMob: banner loaded " + adUnitId + " (" + size + ", " + position + ")");
            if (OnAdLoaded != null)
            {
                OnAdLoaded(this, EventArgs.Empty);
            }
        }

        public void Show()
        {
            Console.WriteLine("AdMob: banner shown " + adUnitId);
        }

        public void Hide()
        {
            Console.WriteLine("AdMob: banner hidden " + adUnitId);
        }

        public void Destroy()
        {
        }
    }

    public class InterstitialAd
    {
        private readonly string adUnitId;
        private bool loaded;

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        public InterstitialAd(string adUnitId)
        {
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            loaded = true;
            Console.WriteLine("AdMob: interstitial loaded " + adUnitId);
            if (OnAdLoaded != null)
            {
                OnAdLoaded(this, EventArgs.Empty);
            }
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void Show()
        {
            if (!loaded)
            {
                return;
            }
            loaded = false;
            Console.WriteLine("AdMob: interstitial shown " + adUnitId);
            if (OnAdOpening != null)
            {
                OnAdOpening(this, EventArgs.Empty);
            }
            if (OnAdClosed != null)
            {
                OnAdClosed(this, EventArgs.Empty);
            }
        }

        public void Destroy()
        {
            loaded = false;
        }
    }

    public class RewardBasedVideoAd
    {
        private static RewardBasedVideoAd instance;
        private string adUnitId;
        private bool loaded;

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        private RewardBasedVideoAd()
        {
        }

        public static RewardBasedVideoAd Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new RewardBasedVideoAd();
                }
                return instance;
            }
        }

        public void LoadAd(AdRequest request, string adUnitId)
        {
            this.adUnitId = adUnitId;
            loaded = true;
            Console.WriteLine("AdMob: rewarded video loaded " + adUnitId);
            if (OnAdLoaded != null)
            {
                OnAdLoaded(this, EventArgs.Empty);
            }
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void Show()
        {
            if (!loaded)
            {
                return;
            }
            loaded = false;
            Console.WriteLine("AdMob: rewarded video shown " + adUnitId);
            if (OnAdOpening != null)
            {
                OnAdOpening(this, EventArgs.Empty);
            }
            if (OnAdStarted != null)
            {
                OnAdStarted(this, EventArgs.Empty);
            }
            if (OnAdRewarded != null)
            {
                OnAdRewarded(this, new Reward { Type = "reward", Amount = 1 });
            }
            if (OnAdClosed != null)
            {
                OnAdClosed(this, EventArgs.Empty);
            }
        }
    }
}
