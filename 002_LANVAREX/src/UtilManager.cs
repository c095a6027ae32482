/*
 * Gathers game-wide helpers on a singleton component. LoadLevel clears the current scene through
 * GameReset, requests the new level and records its name and callback; Update then runs the
 * callback on the first frame Unity no longer reports a level loading. GameBackGroundFlowStop and
 * GameBackGroundFlowStart ramp the shared LANVAREX.FlowSpeed.flowSpeedMultiple between 0 and 1
 * through FlowSpeedControl, with InGamePlayManager's run flag raised on start and lowered when a
 * stop ramp ends, and isIEnumerator refusing a new ramp while one runs. The static rest covers
 * knockback velocity, string and enum parsing, chapter folding, time helpers and null-tolerant
 * SendMessage calls.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using LANVAREX;


public sealed class UtilManager : UnitySingleton<UtilManager>
{
    /// <summary>
    /// Run once by LoadComplete and then cleared; a second LoadLevel before completion replaces it.
    /// </summary>
    private System.Action LoadEndFunc;
    /// <summary>
    /// Empty means no load is pending; any other value makes Update call LoadComplete on the first
    /// frame Unity no longer reports a level loading.
    /// </summary>
    private string LoadLevelName = string.Empty;
    /// <summary>
    /// True while a FlowSpeedControl ramp runs; new ramp requests exit at once while it is set.
    /// </summary>
    private bool isIEnumerator = false;

    protected override void AwakeInit()
    {
        base.AwakeInit();
    }

    void Update()
    {
        if (Application.isLoadingLevel)
            return;
        else
        {
            if (LoadLevelName != string.Empty)
            {
                LoadComplete();
            }
        }
    }

    public void LoadLevel(string levelName, System.Action LoadEnd = null)
    {
        // The cleanup runs against the current scene's objects before the load is requested; name
        // and callback are stored afterward for Update to pick up.
        GameReset();
        Application.LoadLevel(levelName);
        LoadLevelName = levelName;
        LoadEndFunc = LoadEnd;
    }

    private void LoadComplete()
    {
        // A null callback is allowed; the pending name is still cleared, so completion fires once
        // per load.
        if (LoadEndFunc != null)
        {
            LoadEndFunc();
        }

        LoadLevelName = string.Empty;
        LoadEndFunc = null;
    }

    /// <summary>
    /// Object Copy시에 생성된 capsel의 명칭에 (Clone)을 제거
    /// </summary>
    public static void ObjectCloneDestroy(GameObject go)
    {
        if (go == null) return;

        // Replace strips every occurrence, so "Enemy(Clone)(Clone)" becomes "Enemy"; both
        // capitalisations are removed.
        go.name = go.name.Replace("(Clone)", string.Empty);
        go.name = go.name.Replace("(clone)", string.Empty);
    }

    public void GameReset()
    {
        // FindObjectsOfType returns only active objects, so inactive ones survive the reset.
        GameObject[] obj = FindObjectsOfType(typeof(GameObject)) as GameObject[];
        for (int i = 0; i < obj.Length; i++)
        {
            if (obj[i].GetType() == typeof(AudioClip) || obj[i].GetType() == typeof(Social))
            {
                continue;
            }
            else if (obj[i].GetType() == typeof(GoogleIAB) ||
                        obj[i].GetType() == typeof(GoogleIABManager) ||
                        obj[i].GetType() == typeof(GoogleIABEventListener) ||
                        obj[i].GetType() == typeof(InAppBillingManager) ||
                        obj[i].GetType() == typeof(SocialPlayController) ||
                        obj[i].GetType() == typeof(GooglePlayGames.PlayGamesPlatform))
            {
                continue;
            }

            // Objects are kept by exact, case-sensitive name; a listed name keeps only that
            // object, so its unlisted children are destroyed, and destroying an unlisted parent
            // also removes any listed child under it.
            if (obj[i].name != "TimerController" &&
                obj[i].name != "TimerObject" &&
                obj[i].name != "Timer" &&
                obj[i].name != "ContryController" &&
                obj[i].name != "GAV3" &&
                obj[i].name != "UIStateManager" &&
                obj[i].name != "UIManager" &&
                obj[i].name != "UtilManager" &&
                obj[i].name != "QuestManager" &&
                obj[i].name != "UIRoot" &&
                obj[i].name != "UICamera" &&
                obj[i].name != "PlayerAccountManager" &&
                obj[i].name != "DataManager" &&
                obj[i].name != "UITutorialStateManager" &&
                obj[i].name != "NetworkManager" &&
                obj[i].name != "NetworkTableData" &&
                obj[i].name != "NetworkTableHelper" &&
                obj[i].name != "NetworkTableController" &&
                obj[i].name != "AssetBundleController" &&
                obj[i].name != "DataManager" &&
                obj[i].name != "StageSelectController" &&
                obj[i].name != "AnalyticsController" &&
                obj[i].name != "PushNotificateIOS" &&
                obj[i].name != "PushNotificateAndroid" &&
                obj[i].name != "prime[31]" &&
                obj[i].name != "AbstractManager" &&
                obj[i].name != "GoogleIABManager" &&
                obj[i].name != "InAppBillingIOSManager" &&
                obj[i].name != "InAppBillingManager" &&
                obj[i].name != "GoogleIABEventListener" &&
                obj[i].name != "GoogleIAB" &&
                obj[i].name != "StoreKitEventListener" &&
                obj[i].name != "StoreKitManager" &&
                obj[i].name != "TwitterManager" &&
                obj[i].name != "SPTwitter" &&
                obj[i].name != "SocialPlayController" &&
                obj[i].name != "GooglePlayGames" &&
                obj[i].name != "PlayGamesPlatform" &&
                obj[i].name != "PlayGames_QueueRunner")
            {
                Destroy(obj[i]);
            }
        }

        System.GC.Collect();
        Resources.UnloadUnusedAssets();
    }

    #region Game Flow Speed Control
    /// <summary>
    /// 게임화면 배속 Down, Zero
    /// </summary>
    public void GameBackGroundFlowStop(bool fastStop = false, float StopSpeed = 1, bool isMust = false)
    {
        // A forced stop cancels every coroutine on this component, including a running ramp, and
        // clears the busy flag so the new ramp is accepted; the cancelled ramp leaves the
        // multiplier at whatever value it had reached.
        if (isMust == true)
        {
            base.StopAllCoroutines();
            isIEnumerator = false;
        }

        StartCoroutine(FlowSpeedControl(false, fastStop, StopSpeed));
    }

    /// <summary>
    /// 게임화면 배속 Up, 1
    /// </summary>
    public void GameBackGroundFlowStart(bool fastStart = false, float StartSpeed = 1)
    {
        // The run flag is raised before the ramp starts, even when the ramp is then refused, so
        // gameplay runs while speed climbs.
        UnitySingleton<InGamePlayManager>.instance.GETAllGameStateRun = true;

        StartCoroutine(FlowSpeedControl(true, fastStart, StartSpeed));
    }

    IEnumerator FlowSpeedControl(bool isMove, bool isFast, float Speed)
    {
        // Exits when another ramp holds the flag or the multiplier already sits exactly at the
        // target, 1 for a start or 0 for a stop; either way the run flag is left as it is.
        if (isIEnumerator)
            yield break;

        if ((isMove == true && LANVAREX.FlowSpeed.flowSpeedMultiple == 1) ||
            (isMove == false && LANVAREX.FlowSpeed.flowSpeedMultiple == 0))
            yield break;

        isIEnumerator = true;

        if (isFast == false)
        {
            // Real time is used instead of scaled game time, so the ramp keeps advancing even when
            // Time.timeScale is 0.
            float preTime = Time.realtimeSinceStartup;
            float afterTIme = 0;
            while (true)
            {
                yield return null;
                afterTIme = Time.realtimeSinceStartup;

                // Speed is the seconds for a full sweep: with Speed 2 a 0.5 s frame moves the
                // multiplier by 0.25, so 0 reaches 1 after about 2 s; Speed 0 divides to infinity
                // and crosses the bound on the first frame.
                float interval = (afterTIme - preTime) / Speed;
                LANVAREX.FlowSpeed.flowSpeedMultiple += (isMove == true) ? interval : -interval;

                if (LANVAREX.FlowSpeed.flowSpeedMultiple >= 1 ||
                    LANVAREX.FlowSpeed.flowSpeedMultiple <= 0)
                    break;

                preTime = afterTIme;
            }
        }

        // Snaps to the exact target, removing any overshoot past a bound; with isFast this is the
        // only change and happens without waiting a frame.
        LANVAREX.FlowSpeed.flowSpeedMultiple = (isMove == true) ? 1 : 0;

        // Only a stop lowers the run flag, and only once the multiplier has reached 0.
        if (isMove == false)
        {
            UnitySingleton<InGamePlayManager>.instance.GETAllGameStateRun = false;
        }

        isIEnumerator = false;
    }
    #endregion

    #region KnockBack Move
    /// <summary>
    /// A null or destroyed object is ignored. X drives horizontal and Y vertical speed: with X 3
    /// and Y 2, RightDiagonal gives (3, 2), LeftDiagonal (-3, 2) and RightDown (3, -2), while Left
    /// and Right use only X and Up only Y.
    /// </summary>
    public static void TakeKnockBack(GameObject go, KnockBackDir knockBackType, float knockBackValueX = 0, float knockBackValueY = 0)
    {
        if (go)
        {
            if (go.rigidbody2D == null)
                go.AddComponent<Rigidbody2D>().fixedAngle = true;

            // Zeroing first means a KnockBackDir with no case below leaves the object standing
            // still instead of keeping its old velocity.
            go.rigidbody2D.velocity = Vector2.zero;

            switch (knockBackType)
            {
                case KnockBackDir.KnockBack_Left:
                    go.rigidbody2D.velocity = Vector3.left * knockBackValueX;
                    break;
                case KnockBackDir.KnockBack_Right:
                    go.rigidbody2D.velocity = Vector3.right * knockBackValueX;
                    break;
                case KnockBackDir.KnockBack_Up:
                    go.rigidbody2D.velocity = Vector3.up * knockBackValueY;
                    break;
                case KnockBackDir.KnockBack_RightDiagonal:
                    go.rigidbody2D.velocity = Vector3.right * knockBackValueX + Vector3.up * knockBackValueY;
                    break;
                case KnockBackDir.KnockBack_LeftDiagonal:
                    go.rigidbody2D.velocity = Vector3.left * knockBackValueX + Vector3.up * knockBackValueY;
                    break;
                case KnockBackDir.KnockBack_RightDown:
                    go.rigidbody2D.velocity = Vector3.right * knockBackValueX + Vector3.down * knockBackValueY;
                    break;
            }
        }
    }
    #endregion

    #region String Class
    /// <summary>
    /// 문자열 내부 공백 제거
    /// </summary>
    public static string SubGap(string _str)
    {
        int pos = 0;
        int j = 0;
        string strLeft = _str;
        string result;

        // Each pass joins the text before and after the first space, so "a b  c" becomes "abc";
        // only the space character goes, tabs stay, and null input throws.
        while (strLeft.IndexOf(" ") >= 0)
        {
            j = strLeft.IndexOf(" ");
            result = strLeft.Substring(0, j);
            pos = j + 1;
            result += strLeft.Substring(pos);
            strLeft = result;
        }

        return strLeft;
    }

    public static void GetSplitToInt(string text, List<int> list)
    {
        // A list created here is local to the method, so parsed values reach the caller only
        // through a list it passes in.
        if (list == null)
            list = new List<int>();

        var splitText = text.Split(',');

        var count = splitText.Length;
        for (int i = 0; i < count; i++)
        {
            string target = splitText[i];
            // Empty pieces are skipped, so "1,,2," gives 1 and 2, but a piece of spaces alone
            // trims to empty and makes Convert.ToInt32 throw.
            if (!StringNullCheck(target))
            {
                list.Add(System.Convert.ToInt32(target.Trim()));
            }
        }
    }

    public static void GetSplitToString(string text, List<string> list)
    {
        if (list == null)
            list = new List<string>();

        var splitText = text.Split(',');

        var count = splitText.Length;
        for (int i = 0; i < count; i++)
        {
            string target = splitText[i];
            // Length is checked before trimming, so in "ab, cd,efg" the piece "ab" is dropped
            // while " cd" (three characters) is kept as "cd".
            if (!StringNullCheck(target) && target.Length > 2)
            {
                list.Add(target.Trim());
            }
        }
    }

    public static void GetSplitToEnum<T>(string text, List<T> list)
    {
        if (list == null)
            list = new List<T>();

        var splitText = text.Split(',');

        var count = splitText.Length;
        for (int i = 0; i < count; i++)
        {
            string target = splitText[i];
            if (!StringNullCheck(target))
            {
                // Enum.Parse is case-sensitive and also accepts numeric text; a name T does not
                // define throws ArgumentException.
                list.Add(StringToEnum<T>(target.Trim()));
            }
        }
    }

    public static string[] EnumToStringArray<T>()
    {
        string[] target = Enum.GetNames(typeof(T));
        return target;
    }

    public static string EnumToString(object value)
    {
        // The name is looked up under the value's runtime type, so an enum value must be passed;
        // no matching constant gives null.
        return Enum.GetName(value.GetType(), value);
    }

    public static int EnumToInt(object value)
    {
        // ChangeType to the value's own type hands back the same value, so this is an unboxing
        // cast that works for ints and int-backed enums such as UI_STATE and throws
        // InvalidCastException for other underlying types.
        return (int)(System.Convert.ChangeType(value, value.GetType()));
    }

    public static string EnumToString<T>(object value)
    {
        return Enum.GetName(typeof(T), value);
    }

    public static T StringToEnum<T>(string value)
    {
        return (T)Enum.Parse(typeof(T), value);
    }

    /// <summary>
    /// True means the string is missing, that is null or empty; whitespace counts as present.
    /// </summary>
    public static bool StringNullCheck(string targetString)
    {
        if (string.IsNullOrEmpty(targetString))
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// True when any argument is null or empty; no arguments gives false, and a single string binds
    /// to the overload above.
    /// </summary>
    public static bool StringNullCheck(params string[] targetStrings)
    {
        int count = targetStrings.Length;

        for (int i = 0; i < count; i++)
        {
            if (string.IsNullOrEmpty(targetStrings[i]))
            {
                return true;
            }
        }

        return false;
    }
    #endregion

    #region Chapter Class
    public static int ChapterConverter()
    {
        int tempChapter = 0;

        if (UnitySingleton<DataManager>.instance.Chapter < Common.MaxChapterHalf)
        {
            tempChapter = UnitySingleton<DataManager>.instance.Chapter;
        }
        else
        {
            tempChapter = UnitySingleton<DataManager>.instance.Chapter;

            while (tempChapter >= Common.MaxChapterHalf)
            {
                tempChapter -= Common.MaxChapterHalf - 1;
            }
        }

        return tempChapter;
    }

    /// <summary>
    /// With a MaxChapterHalf of 10, chapter 12 becomes 3 and 25 becomes 16 then 7, so results stay
    /// below MaxChapterHalf; a MaxChapterHalf of 1 subtracts 0 and never leaves the loop.
    /// </summary>
    public static int ChapterConverter(int chapter)
    {
        int tempChapter = 0;

        if (chapter < Common.MaxChapterHalf)
        {
            tempChapter = chapter;
        }
        else
        {
            tempChapter = chapter;

            while (tempChapter >= Common.MaxChapterHalf)
            {
                tempChapter -= Common.MaxChapterHalf - 1;
            }
        }

        return tempChapter;
    }
    #endregion

    #region DateTime Class
    public static DateTime ConvertFromUnixTimestamp(double timestamp)
    {
        // The epoch is shifted to local time before adding, so the result is local: 86400 gives
        // one day after the epoch in local time.
        DateTime origin = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).ToLocalTime();
        return origin.AddSeconds(timestamp);
    }

    public static DateTime ReturnServerDateTime()
    {
        // db_time is parsed as seconds since the epoch with the current culture; null or
        // non-numeric text throws.
        return ConvertFromUnixTimestamp(double.Parse(UnitySingleton<NetworkTableHelper>.instance.GetGoods().db_time));
    }

    /// <summary>
    /// 서버와 1시간 가까이 시간차이가 생기므로 UnixTimeStamp 이용
    /// </summary>
    public static double ReturnServerTimeStamp()
    {
        return double.Parse(UnitySingleton<NetworkTableHelper>.instance.GetGoods().db_time);
    }

    public static DateTime ReturnLocalTimeStamp()
    {
        // DateTime.Now is already local, so ToLocalTime returns it unchanged.
        return DateTime.Now.ToLocalTime();
    }

    /// <summary>
    /// UTC 기준 요일 반환
    /// </summary>
    /// <returns>현재요일</returns>
    public static DayOfWeek GetDay()
    {
        DayOfWeek dayType = DayOfWeek.Monday;
        // Every DayOfWeek value has a case, so the result always equals the current UTC weekday.
        DayOfWeek dayOfWeek = DateTime.UtcNow.DayOfWeek;

        switch (dayOfWeek)
        {
            case DayOfWeek.Monday: dayType = DayOfWeek.Monday; break;
            case DayOfWeek.Tuesday: dayType = DayOfWeek.Tuesday; break;
            case DayOfWeek.Wednesday: dayType = DayOfWeek.Wednesday; break;
            case DayOfWeek.Thursday: dayType = DayOfWeek.Thursday; break;
            case DayOfWeek.Friday: dayType = DayOfWeek.Friday; break;
            case DayOfWeek.Saturday: dayType = DayOfWeek.Saturday; break;
            case DayOfWeek.Sunday: dayType = DayOfWeek.Sunday; break;
        }

        return dayType;
    }

    /// <summary>
    /// return true -> 오늘, return false -> 전날
    /// </summary>
    public static bool IsDayBeforeAndTodaySameConfirm()
    {
        bool returnBool = false;

        DateTime currentTime = ReturnServerDateTime();

        int currentYear = currentTime.Year;
        int currentMonth = currentTime.Month;
        int currentDay = currentTime.Day;

        // On the very first call the flag is set, the server date stored and false returned;
        // later, a matching stored date returns true, while a new day overwrites it and returns
        // false, so only the first call of each day sees false.
        if (CustomPlayerPrefs.GetBoolData(LANVAREX.TodayQuestKey.todayQuestOnlyOnceInit))
        {
            int dayBeforeYear = CustomPlayerPrefs.GetIntData(LANVAREX.TodayQuestKey.dayBeforeYear);
            int dayBeforeMonth = CustomPlayerPrefs.GetIntData(LANVAREX.TodayQuestKey.dayBeforeMonth);
            int dayBeforeDay = CustomPlayerPrefs.GetIntData(LANVAREX.TodayQuestKey.dayBeforeDay);

            if (dayBeforeYear == currentYear &&
                dayBeforeMonth == currentMonth &&
                dayBeforeDay == currentDay)
            {
                returnBool = true;
            }
            else
            {
                CustomPlayerPrefs.SetIntData(LANVAREX.TodayQuestKey.dayBeforeYear, currentYear);
                CustomPlayerPrefs.SetIntData(LANVAREX.TodayQuestKey.dayBeforeMonth, currentMonth);
                CustomPlayerPrefs.SetIntData(LANVAREX.TodayQuestKey.dayBeforeDay, currentDay);

                returnBool = false;
            }
        }
        else
        {
            CustomPlayerPrefs.SetBool(LANVAREX.TodayQuestKey.todayQuestOnlyOnceInit, true);

            CustomPlayerPrefs.SetIntData(LANVAREX.TodayQuestKey.dayBeforeYear, currentYear);
            CustomPlayerPrefs.SetIntData(LANVAREX.TodayQuestKey.dayBeforeMonth, currentMonth);
            CustomPlayerPrefs.SetIntData(LANVAREX.TodayQuestKey.dayBeforeDay, currentDay);

            returnBool = false;
        }

        return returnBool;
    }
    #endregion

    #region SendMessage
    public static void CallFunctionFromTarget(Transform target, string targetFunction)
    {
        if (target)
        {
            // A null or destroyed target is skipped, and DontRequireReceiver keeps Unity silent
            // when no component on the object defines the method.
            target.gameObject.SendMessage(targetFunction, SendMessageOptions.DontRequireReceiver);
        }
    }

    public static void CallFunctionFromTarget(Transform target, string targetFunction, System.Object sendValue)
    {
        if (target)
        {
            target.gameObject.SendMessage(targetFunction, sendValue, SendMessageOptions.DontRequireReceiver);
        }
    }

    public static void CallFunctionFromTarget(GameObject target, string targetFunction, System.Object sendValue)
    {
        if (target)
        {
            target.SendMessage(targetFunction, sendValue, SendMessageOptions.DontRequireReceiver);
        }
    }

    public static void CallFunctionFromTarget(GameObject target, string targetFunction)
    {
        if (target)
        {
            target.SendMessage(targetFunction, SendMessageOptions.DontRequireReceiver);
        }
    }

    public static void CallParentFunctionFromTarget(GameObject target, string targetFunction, System.Object sendValue)
    {
        if (target)
        {
            // SendMessageUpwards calls the method on the target and then on each ancestor in turn.
            target.SendMessageUpwards(targetFunction, sendValue, SendMessageOptions.DontRequireReceiver);
        }
    }

    public static void CallParentFunctionFromTarget(GameObject target, string targetFunction)
    {
        if (target)
        {
            target.SendMessageUpwards(targetFunction, SendMessageOptions.DontRequireReceiver);
        }
    }
    #endregion
}
