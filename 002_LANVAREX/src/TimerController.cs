/*
 * Keeps one GameObject with a TimerObject per timer code and finds a timer by scanning the table
 * for the code its TimerObject reports through GetName. StartTimer stops any timer with that code,
 * creates the object if it is missing, then configures and starts it, optionally with an image or
 * label to display. Queries for an unknown code return false, 0 or null.
 */
using UnityEngine;
using System.Collections.Generic;

public class TimerController : UnitySingleton<TimerController>
{
    /// <summary>
    /// Keyed by each timer's GameObject. The code lives in the TimerObject, so lookups are linear
    /// scans and the first matching entry wins.
    /// </summary>
    private Dictionary<GameObject, TimerObject> timerTable 
        = new Dictionary<GameObject, TimerObject>();
   
    protected override void AwakeInit()
    {
        base.AwakeInit();
    }

    protected override void Init()
    {
        base.Init();
    }

    public void StartTimer(string code, int time, LANVAREX.TimerItemType itemType = LANVAREX.TimerItemType.BOOSTER)
    {
        // Order matters: StopTimer halts a timer with this code, and AddTimer creates one only
        // when none exists. An existing object is therefore reused and set up again by SetTimer.
        StopTimer(code);
        AddTimer(code, time);
        TimerObject timer = FindTimer(code).GetComponent<TimerObject>();
        timer.SetTimer(code, time);
        timer.StartTimer(itemType);
    }

    public void StartTimer(string code, UISprite displayImage, int time, LANVAREX.TimerItemType itemType = LANVAREX.TimerItemType.BOOSTER)
    {
        StopTimer(code);
        AddTimer(code, time);
        TimerObject timer = FindTimer(code).GetComponent<TimerObject>();
        timer.SetTimer(code, displayImage, time);
        timer.StartTimer(itemType);
    }

    public void StartTimer(string code, UILabel displayLabel, int time, LANVAREX.TimerItemType itemType = LANVAREX.TimerItemType.BOOSTER)
    {
        StopTimer(code);
        AddTimer(code, time);
        TimerObject timer = FindTimer(code).GetComponent<TimerObject>();
        timer.SetTimer(code, displayLabel, time);
        timer.StartTimer(itemType);
    }

    /// <summary>
    /// Returns false when no entry matches or the object has no TimerObject.
    /// </summary>
    public bool TimerIsPlaying(string targetName)
    {
        GameObject face = FindTimer(targetName);
        bool result = false;
        if (face)
        {
            TimerObject target = face.GetComponent<TimerObject>();
            if (target)
            {
                result = target.IsPlaying();
            }
            else
            {
                result = false;
            }
        } 
        return result;
  
    }

        

    public void StopTimer(string targetName)
    {
        GameObject faceObj = FindTimer (targetName);

        if (faceObj)
        {
            TimerObject target = faceObj.GetComponent<TimerObject>();
            if (target)
            {
                target.NowStopTimer();
            }
        }
    }

    public GameObject FindTimer(string targetName)
    {
        GameObject targetObj = null;
        foreach (GameObject key in timerTable.Keys)
        {
            // Entries whose TimerObject is null or destroyed are skipped. Returns null when
            // nothing matches.
            if (timerTable[key] != null && timerTable[key].GetName() == targetName)
            {
                targetObj = key;
                break;
            }
        }
        return targetObj;
    }

    public void AddTimer(string targetName, int time)
    {
        TimerObject fileObj = null;

        GameObject obj = FindTimer(targetName);
        if (obj == null)
        {
            // Each new timer lives on its own object, kept across scene loads.
            GameObject tempObj = new GameObject("Timer");
            DontDestroyOnLoad(tempObj);

            if(tempObj.GetComponent<TimerObject>() == null)
            {
                fileObj = tempObj.AddComponent<TimerObject>();
            }
            else
            {
                fileObj = tempObj.GetComponent<TimerObject>();
            }
            // The code is set here so that FindTimer can locate the new entry immediately
            // afterwards.
            fileObj.SetTimer(targetName, time);

            timerTable.Add(tempObj, fileObj);
        }
    }

    public void RemoveTimer(string targetName)
    {

        GameObject removeKey = null;
        foreach (GameObject key in timerTable.Keys)
        {

            if (timerTable[key] != null && timerTable[key].GetName() == targetName)
            {

                removeKey = key;
                break;
            }

        }

        // Only the table entry is dropped; the Timer object is neither stopped nor destroyed here.
        if (removeKey != null)
        {
            timerTable.Remove(removeKey);

        }

    }

    public int GetRemainTime(string targetName)
    {
        double result = 0;

        GameObject face = null;

        foreach (GameObject key in timerTable.Keys)
        {
            if (timerTable[key] != null && timerTable[key].GetName() == targetName)
            {
                face = key;
                break;
            }
        }

        if (face != null)
        {
            result = face.GetComponent<TimerObject>().GetRemainTime();
        }

        // The remaining time is truncated toward zero, so 12.9 becomes 12. An unknown code gives
        // 0.
        return (int)result;

    }

    public override void OnApplicationQuit()
    {
        if(timerTable != null)
        {
            // Clears only the table; the Timer objects themselves are not destroyed here.
            timerTable.Clear();
        }
        base.OnApplicationQuit();
    }
}
