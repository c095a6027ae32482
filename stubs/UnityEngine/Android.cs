// Stand-in for UnityEngine.AndroidJavaClass / AndroidJavaObject (Unity engine): the device.
// com.unity3d.player.UnityPlayer's static currentActivity answers the game's Android bridge: storage permission granted,
// clipboard kept in memory, store and mail calls logged (the store leaves the app and comes back), an app installed only where GAME_INSTALLED_APPS names it.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Answers only UnityPlayer's static currentActivity field and a fixed set of activity methods,
    /// chosen by class and method name; any other name throws.
    /// </summary>
    public class AndroidJavaObject
    {
        static string clipboard = "";
        readonly string className;

        /// <summary>
        /// The arguments are ignored here, where Unity passes them to the Java class's constructor.
        /// </summary>
        public AndroidJavaObject(string className, params object[] args) { this.className = className; }

        public T GetStatic<T>(string fieldName)
        {
            if (className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity" && typeof(T) == typeof(AndroidJavaObject))
                return (T)(object)new AndroidJavaObject("com.unity3d.player.UnityPlayerActivity");
            throw new Exception("java.lang.NoSuchFieldError: " + className + "." + fieldName);
        }

        public void Call(string methodName, params object[] args) { Answer(methodName, args); }
        public T Call<T>(string methodName, params object[] args) { return (T)Answer(methodName, args); }

        object Answer(string method, object[] args)
        {
            if (className == "com.unity3d.player.UnityPlayerActivity")
                switch (method)
                {
                    case "IsStoragePermissionGranted": return true;
                    case "ClipboardSetText": clipboard = (string)args[0] ?? ""; return null;
                    case "ClipboardGetText": return clipboard;
                    case "IsSetupPackage":
                        string apps = Environment.GetEnvironmentVariable("GAME_INSTALLED_APPS") ?? "";
                        return Array.Exists(apps.Split(','), a => a.Trim() == (string)args[0]);
                    case "GoPlayStore":
                    case "QASendEmail":
                        Debug.Log("[Android] " + method + "(" + string.Join(", ", args) + ")");
                        if (method == "GoPlayStore") Application.LeaveAndReturn();
                        return null;
                }
            throw new Exception("java.lang.NoSuchMethodError: " + className + "." + method);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
