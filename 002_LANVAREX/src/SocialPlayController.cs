/*
 * Wraps Google Play Games sign-in and achievements behind Unity's Social API. Each public entry
 * point activates the platform first, and achievement calls sign in on demand before reporting.
 * QuestCheck keeps a progress count or flag in CustomPlayerPrefs. Once the goal is reached, it
 * unlocks the mapped achievement, and it stores a "<key>Complete" flag only after the report
 * succeeds, so a failed report is tried again on later calls.
 */
using UnityEngine;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;
using System;

public class SocialPlayController : UnitySingleton<SocialPlayController>
{
    public bool isLogin
    {
        get
        {
            return Social.localUser.authenticated;
        }
    }

    protected override void AwakeInit()
    {
        isUseDontDestroyOption = true;
        base.AwakeInit();
        Initialize();
    }

    public void Initialize()
    {
        // Activate the Google Play Games platform
		PlayGamesPlatform.Activate();
    }

    
    public void Login(Action<bool> callBack = null)
    {
        Initialize();

        if(!isLogin)
        {
            // The callback is captured by the lambda and set to null after its first call, so it
            // runs at most once even if Authenticate reports more than once.
            Social.localUser.Authenticate((bool isResult) =>
            {
                if(callBack != null)
                {
                    callBack(isResult);
                    callBack = null;
                }
            });
        }
        else
        {
            if(callBack != null)
            {
                callBack(true);
                callBack = null;
            }
        }
    }

    public void Logout()
    {
        if (isLogin == true)
        {
            // The as cast yields null when the active platform is not a PlayGamesPlatform, and
            // SignOut on that null throws.
            PlayGamesPlatform platform = Social.Active as PlayGamesPlatform;
            platform.SignOut();
        }
    }

    static Action<bool> yh;

    public void SetUnLockingAchievement(string achievementID, Action<bool> callBack = null)
    {
        Initialize();

        // When signed out, it signs in and, on success, calls itself again, which then takes the
        // reporting path; a failed sign-in gives callBack false.
        if(!isLogin)
        {
            Login((bool isLoginResult) =>
            {
                if (isLoginResult)
                    SetUnLockingAchievement(achievementID, callBack);
                else if (callBack != null)
                    callBack(false);
            });
            return;
        }

		// Reporting 100 percent progress is how the achievement is unlocked.
		Social.ReportProgress(achievementID, 100.0f, (bool isResult) =>
        {
            if(callBack != null)
            {
                callBack(isResult);
                callBack = null;
            }
        });
    }
    
    public void ShowAchievementsUI()
    {
        Initialize();

        if (!isLogin)
        {
            Login((bool isResult) =>
                {
                    if (isResult == true)
                        Social.ShowAchievementsUI();
                });
        }
        else
        {
            Social.ShowAchievementsUI();
        }

    }

    /// <summary>
    /// For example, with a goal of 10 and a stored 7, a value of 2 stores 9. A later value of 3
    /// gives 12, which is stored and reported. Once the Complete flag is set, further calls store
    /// nothing.
    /// </summary>
    public void QuestCheck(string playerPrefKey, int value)
    {
        Initialize();

        int goal = UnitySingleton<DataManager>.instance.GetSocialAchievementMax(playerPrefKey);
        string googleKey = UnitySingleton<DataManager>.instance.GetSocialAchievementKey(playerPrefKey);

        int valueCount = CustomPlayerPrefs.GetIntData(playerPrefKey);
        valueCount += value;

        if (valueCount < goal)
        {
            CustomPlayerPrefs.SetIntData(playerPrefKey, valueCount);
        }
        else if (!CustomPlayerPrefs.GetBoolData(googleKey + "Complete"))
        {
            CustomPlayerPrefs.SetIntData(playerPrefKey, valueCount);

            SetUnLockingAchievement(googleKey, (bool isReported) =>
            {
                if (isReported)
                    CustomPlayerPrefs.SetBool(googleKey + "Complete", true);
            });
        }
    }

    /// <summary>
    /// Stores isResult and reports the unlock whatever isResult is, as long as the Complete flag is
    /// not yet set.
    /// </summary>
    public void QuestCheck(string playerPrefKey, bool isResult)
    {
        Initialize();

        string googleKey = UnitySingleton<DataManager>.instance.GetSocialAchievementKey(playerPrefKey);
        
        if(!CustomPlayerPrefs.GetBoolData(googleKey + "Complete"))
        {
            CustomPlayerPrefs.SetBool(playerPrefKey, isResult);

            SetUnLockingAchievement(googleKey, (bool isReported) =>
            {
                if (isReported)
                    CustomPlayerPrefs.SetBool(googleKey + "Complete", true);
            });
        }
    }
}
