// Stand-in for the ironSource ads SDK: an interstitial is ready once loaded and is used up by
// showing it; the rewarded video is available after init and rewards each time it is shown.
using System;

public class IronSource
{
    private static IronSource agent;
    private bool initialized;
    private bool interstitialReady;

    private IronSource()
    {
    }

    public static IronSource Agent
    {
        get
        {
            if (agent == null)
            {
                agent = new IronSource();
            }
            return agent;
        }
    }

    public void init(string appKey)
    {
        initialized = true;
        Console.WriteLine("ironSource: initialized " + appKey);
    }

    public void loadInterstitial()
    {
        interstitialReady = true;
        Console.WriteLine("ironSource: interstitial loaded");
    }

    public bool isInterstitialReady()
    {
        return interstitialReady;
    }

    public void showInterstitial()
    {
        if (!interstitialReady)
        {
            return;
        }
        interstitialReady = false;
        Console.WriteLine("ironSource: interstitial shown");
    }

    public bool isRewardedVideoAvailable()
    {
        return initialized;
    }

    public void showRewardedVideo()
    {
        if (!initialized)
        {
            return;
        }
        Console.WriteLine("ironSource: rewarded video shown");
        IronSourceEvents.RaiseRewardedVideoAdRewarded(new IronSourcePlacement());
    }
}

public static class IronSourceEvents
{
    public static event Action<IronSourcePlacement> onRewardedVideoAdRewardedEvent;

    internal static void RaiseRewardedVideoAdRewarded(IronSourcePlacement placement) => onRewardedVideoAdRewardedEvent?.Invoke(placement);
}

public class IronSourcePlacement
{
}
