/*
 * Shows Android toasts from Unity code by calling android.widget.Toast through JNI.
 */
using UnityEngine;

public static class ToastMessage
{
    /// <summary>
    /// Shows a short Android toast, made on the UI thread.
    /// </summary>
    public static void showToast(string text)
    {
        AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        // The toast is built inside a Runnable posted to the activity's UI thread, because Android
        // creates Toasts on a thread with a Looper. The lambda captures activity and text for that
        // later run.
        activity.Call("runOnUiThread", new AndroidJavaRunnable(() =>
        {
            AndroidJavaClass toastClass = new AndroidJavaClass("android.widget.Toast");
            AndroidJavaObject toast = toastClass.CallStatic<AndroidJavaObject>("makeText", activity, text, toastClass.GetStatic<int>("LENGTH_SHORT"));
            toast.Call("show");
        }));
    }
}
