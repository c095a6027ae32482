/*
 * Static wrappers that store and read ints, floats, strings and bools through PlayerPrefsSecure.
 * Helpers also add to a stored int, test whether a key holds a value and delete keys. Bools are
 * stored as the strings "true" or "false" and parsed back from that text.
 */
using UnityEngine;

/// <summary>
/// 게임의 내부 Data 저장소 클래스.
/// </summary>
public sealed class CustomPlayerPrefs : MonoBehaviour
{
    #region Integer, Float, String, Bool Type 등록, 조회.

    public static void SetIntData(string key, int value)
    {
        PlayerPrefsSecure.SetInt(key, value);
    }

    public static void SetFloatData(string key, float value)
    {
        PlayerPrefsSecure.SetFloat(key, value);
    }

    public static void SetStringData(string key, string value)
    {
        PlayerPrefsSecure.SetString(key, value);
    }

    public static void SetBool(string key, bool value)
    {
        if (value)
        {
            PlayerPrefsSecure.SetString(key, "true");
        }
        else
        {
            PlayerPrefsSecure.SetString(key, "false");
        }
    }

    public static bool GetBoolData(string key)
    {
        string target = GetStringData(key);

        // Only the spellings true, TRUE and True give true; an empty result or any other text
        // gives false.
        bool state = false;
        switch (target)
        {
            case "true": state = true; break;
            case "TRUE": state = true; break;
            case "True": state = true; break;
            case "false": state = false; break;
            case "FALSE": state = false; break;
            case "False": state = false; break;
            default: state = false; break;
        }
        return state;
    }

    public static int GetIntData(string key)
    {
        return (int)PlayerPrefsSecure.GetInt(key);
    }


    public static float GetFloatData(string key)
    {
        return PlayerPrefsSecure.GetFloat(key);
    }

    public static string GetStringData(string key)
    {
        return PlayerPrefsSecure.GetString(key);
    }
    #endregion

    #region Manager.

    /// <summary>
    /// 해당 데이터에 추가 데이터 값을 저장.
    /// </summary>
    public static void AddIntData(string key, int intValue)
    {
        // A read followed by a write; in C#'s default unchecked context a sum past int.MaxValue
        // wraps to a negative number.
        int value = GetIntData(key) + intValue;

        SetIntData(key, value);
    }
    
    
    /// <summary>
    /// 해당 Key값에 해당하는 데이터가 존재하는지를 체크.
    /// </summary>
    public static bool FindContainsKey(int findKeyType, string key)
    {

        // A value counts as present only if it is positive or a non-empty string, so an int saved
        // as 0 reads as absent. A findKeyType other than 0, 1 or 2 always returns true.
        switch(findKeyType)
        {
            case 0: // if int
                int check_0 = GetIntData(key);

                if ( check_0 <= 0 )
                {
                    return false;
                }
                break;
            case 1: // if float
                float check_1 = GetFloatData(key);

                if ( check_1 <= 0.0f )
                {
                    return false;
                }
                break;
            case 2: // if Str
                string check_2 = GetStringData(key);

                if ( UtilManager.StringNullCheck(check_2) )
                {
                    return false;
                }
                break;
        }

        return true;
    }

    /// <summary>
    /// 데이터 등록된 전체를 삭제.
    /// </summary>
    public static void AllRegistDestroy()
    {
        // Calls PlayerPrefs directly, so it clears every PlayerPrefs key, not only those written
        // through this class.
        PlayerPrefs.DeleteAll();
    }

    /// <summary>
    /// 데이터중 특정 데이터를 삭제.
    /// </summary>
    public static void DeleteRegistKey(string key)
    {
        string s = string.Empty;

        // Entries are stored under the encrypted form of the key, so the plain key must be
        // encrypted before PlayerPrefs.DeleteKey can find it.
        s = PlayerPrefsSecure.Encrypt(key);
        PlayerPrefs.DeleteKey(s);
    }
    #endregion
}
