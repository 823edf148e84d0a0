/*
 * Holds small helpers for the ad code. One checks the network state, and another tests whether a
 * string is in an array. The Android ones go through JNI to the current Unity activity: one tells
 * whether a package is installed, and one opens a text share chooser.
 */
using UnityEngine;

public class MyAdsUtils : MonoBehaviour
{
    public static MyAdsUtils myScript;

    void Awake()
    {
        myScript = this;
    }

    public static bool Is_NetworkAvail()
    {
        // Any reachability, by carrier or local network, counts as available, whether or not a
        // server can actually be reached.
        return Application.internetReachability != NetworkReachability.NotReachable;
    }

    public static bool IsStringContainInArray(string[] _array, string _str)
    {
        // The match uses string equality, so "abc" in {"x", "abc"} gives true, and a null _str
        // matches a null entry.
        return System.Array.IndexOf(_array, _str) >= 0;
    }

    /// <summary>
    /// A package is installed when Android's package manager has a launch intent for it.
    /// </summary>
    public bool Is_GameInstalled(string _package)
    {
        AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject packageManager = activity.Call<AndroidJavaObject>("getPackageManager");
        // The package manager returns null when the package has no launcher activity, so an
        // installed app without one counts as not installed.
        AndroidJavaObject launchIntent = packageManager.Call<AndroidJavaObject>("getLaunchIntentForPackage", _package);
        return launchIntent != null;
    }

    /// <summary>
    /// Opens Android's share chooser with a plain text ACTION_SEND intent.
    /// </summary>
    public void shareText(string _subject, string _text)
    {
        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intent = new AndroidJavaObject("android.content.Intent");
        // setAction and putExtra return the Intent itself, which is why Call<AndroidJavaObject> is
        // used and the result dropped.
        intent.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
        intent.Call<AndroidJavaObject>("setType", "text/plain");
        intent.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), _subject);
        intent.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), _text);

        AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        // The chooser wraps the intent, so the user picks the target app under the title "Share
        // Via".
        AndroidJavaObject chooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", intent, "Share Via");
        activity.Call("startActivity", chooser);
    }
}
