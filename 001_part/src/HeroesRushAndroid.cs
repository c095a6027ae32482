/*
 * Bridges Unity to Java methods on the Android activity. The instance getter creates a singleton
 * component on a new GameObject. Awake and each public method call CallInit, which caches the
 * UnityPlayer class and its current activity. Every public method then forwards its arguments to a
 * same-named activity method and returns that method's result.
 */
using UnityEngine;
using System;

public class HeroesRushAndroid: MonoBehaviour
{
    static HeroesRushAndroid inst;
    public static HeroesRushAndroid instance
    {
        get{
            // The object is created only on first access, and Awake runs inside AddComponent, so
            // the Java references are set before the getter returns.
            if(inst == null)
            {
                GameObject go = new GameObject("HeroesrushMainActivity");
                inst = go.AddComponent<HeroesRushAndroid>();
            }
            return inst;
        }
    }

    AndroidJavaClass mainClass;
    AndroidJavaObject currentActivity;

    void Awake()
    {
        CallInit();
    }

    void CallInit()
    {
        // These null checks make CallInit cheap to repeat, so each public method can call it and
        // reuse the cached references.
        if (mainClass == null) {
            mainClass = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
            if (mainClass != null) {
                Debug.Log ("mainClass init complete");
            } else {
                Debug.LogError ("mainClass is null");
            }
        }

        if (currentActivity == null) {
            currentActivity = mainClass.GetStatic<AndroidJavaObject> ("currentActivity");
            if (currentActivity != null) {
                Debug.Log ("currentActivity init complete");
            } else {
                Debug.LogError ("currentActivity is null");
            }
        }
    }

    public void  FindAndroidApp(string appName, Action<bool> callBack = null)
    {
        CallInit();
        // The callback gets the Java result at once, before this method returns.
        bool r = currentActivity.Call<bool>("IsSetupPackage", appName);
        if (callBack != null) callBack(r);
        callBack = null;
    }  

    public void GoPlayStore()
    {
        CallInit();
        // The package name passed here is fixed in code.
        currentActivity.Call("GoPlayStore", "com.evleno.heroesrush");
    }

    public void ClipboardSetText(string text)
    {
        CallInit();
        currentActivity.Call("ClipboardSetText", text);
    }
    public string ClipboardGetText() 
    {
        CallInit();
        return currentActivity.Call<string>("ClipboardGetText");
    }

    public void QASendEmail(string gameVersion, string androidOs, string userIdx)
    {
        CallInit();
        currentActivity.Call("QASendEmail", gameVersion, androidOs, userIdx);
    }

    public bool IsStoragePermissionGranted()
    {
        CallInit();
        return currentActivity.Call<bool>("IsStoragePermissionGranted");
    }
}
