// Stand-in for the Unity Ads SDK: every placement is ready once initialized, and showing one
// prints a line and reports it finished at once.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Finished
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        public static bool isInitialized { get; private set; }

        public static void Initialize(string gameId)
        {
            isInitialized = true;
            Console.WriteLine("Unity Ads: initialized " + gameId);
        }

        public static bool IsReady(string placementId)
        {
            return isInitialized;
        }

        public static void Show(string placementId, ShowOptions options = null)
        {
            ShowResult result = isInitialized ? ShowResult.Finished : ShowResult.Failed;
            Console.WriteLine("Unity Ads: show " + placementId + " -> " + result);
            if (options != null && options.resultCallback != null)
            {
                options.resultCallback(result);
            }
        }
    }
}
