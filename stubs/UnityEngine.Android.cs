// Stand-in for the engine's bridge to Android's Java classes. It stands in for a device on which this game is
// the only installed app: it answers the few platform calls that a game makes (the activity, its package
// manager, toasts, share intents), prints each toast shown and each text shared, and throws for anything else.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public delegate void AndroidJavaRunnable();

    public class AndroidJavaException : Exception
    {
        public AndroidJavaException(string message) : base(message) { }
    }

    public class AndroidJavaObject
    {
        static readonly Dictionary<string, object> statics = new Dictionary<string, object>
        {
            { "com.unity3d.player.UnityPlayer.currentActivity", new AndroidJavaObject("android.app.Activity") },
            { "android.widget.Toast.LENGTH_SHORT", 0 },
            { "android.content.Intent.ACTION_SEND", "android.intent.action.SEND" },
            { "android.content.Intent.EXTRA_SUBJECT", "android.intent.extra.SUBJECT" },
            { "android.content.Intent.EXTRA_TEXT", "android.intent.extra.TEXT" },
        };

        readonly string className;
        readonly Dictionary<string, object> values = new Dictionary<string, object>();

        /// <summary>
        /// Constructor arguments are ignored, unlike the engine, which passes them to the Java
        /// constructor.
        /// </summary>
        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
        }

        public void Call(string methodName, params object[] args) => Answer(methodName, args);
        public T Call<T>(string methodName, params object[] args) => (T)Answer(methodName, args);
        public T CallStatic<T>(string methodName, params object[] args) => (T)Answer(methodName, args);

        public T GetStatic<T>(string fieldName)
        {
            if (statics.TryGetValue(className + "." + fieldName, out object value)) return (T)value;
            throw new AndroidJavaException("java.lang.NoSuchFieldError: " + className + "." + fieldName);
        }

        object Answer(string method, object[] args)
        {
            switch (className + "." + method)
            {
                case "android.app.Activity.getPackageManager":
                    return new AndroidJavaObject("android.content.pm.PackageManager");
                // The runnable runs at once on the calling thread, while on a device Android
                // queues it for its UI thread, which is not the thread the engine's scripts run
                // on.
                case "android.app.Activity.runOnUiThread":
                    ((AndroidJavaRunnable)args[0])();
                    return null;
                case "android.content.pm.PackageManager.getLaunchIntentForPackage":
                    return (string)args[0] == Application.identifier ? new AndroidJavaObject("android.content.Intent") : null;
                case "android.widget.Toast.makeText":
                    AndroidJavaObject toast = new AndroidJavaObject("android.widget.Toast");
                    toast.values["text"] = args[1];
                    return toast;
                case "android.widget.Toast.show":
                    Console.WriteLine("Toast: " + values["text"]);
                    return null;
                case "android.content.Intent.setAction":
                case "android.content.Intent.setType":
                    values[method] = args[0];
                    return this;
                case "android.content.Intent.putExtra":
                    values[(string)args[0]] = args[1];
                    return this;
                case "android.content.Intent.createChooser":
                    AndroidJavaObject chooser = new AndroidJavaObject("android.content.Intent");
                    chooser.values["target"] = args[0];
                    return chooser;
                case "android.app.Activity.startActivity":
                    AndroidJavaObject intent = (AndroidJavaObject)args[0];
                    if (intent.values.TryGetValue("target", out object target)) intent = (AndroidJavaObject)target;
                    intent.values.TryGetValue("android.intent.extra.SUBJECT", out object subject);
                    intent.values.TryGetValue("android.intent.extra.TEXT", out object text);
                    Console.WriteLine("Share: " + subject + " | " + text);
                    return null;
            }
            throw new AndroidJavaException("java.lang.NoSuchMethodError: " + className + "." + method);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
