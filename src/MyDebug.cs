using UnityEngine;

namespace MySystem
{
    /// <summary>
    /// Logs only while the "islog" pref is "true" (set by MyAdsManager and the config's debug node).
    /// </summary>
    public static class MyDebug
    {
        public static void Log(object message)
        {
            if (PlayerPrefs.GetString("islog") == "true")
            {
                Debug.Log(message);
            }
        }

        public static void LogWarning(object message)
        {
            if (PlayerPrefs.GetString("islog") == "true")
            {
                Debug.LogWarning(message);
            }
        }
    }
}
