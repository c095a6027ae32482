using System;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

/// <summary>
/// PlayerPrefs with every key and value encrypted. A key is encrypted the same way each time so it
/// can be found again; a value is kept as encrypted text whatever its type. A missing or unreadable
/// value reads as 0, 0.0f or an empty string.
/// </summary>
public static class PlayerPrefsSecure
{
    private static readonly byte[] prefsKey = SHA256.HashData(Encoding.UTF8.GetBytes("LANVAREX.PlayerPrefs"));
    private static readonly byte[] prefsIV = MD5.HashData(Encoding.UTF8.GetBytes("LANVAREX.PlayerPrefs"));

    public static string Encrypt(string text)
    {
        using (Aes aes = Aes.Create())
        {
            aes.Key = prefsKey;
            return Convert.ToBase64String(aes.EncryptCbc(Encoding.UTF8.GetBytes(text), prefsIV));
        }
    }

    private static string Decrypt(string text)
    {
        try
        {
            using (Aes aes = Aes.Create())
            {
                aes.Key = prefsKey;
                return Encoding.UTF8.GetString(aes.DecryptCbc(Convert.FromBase64String(text), prefsIV));
            }
        }
        catch (FormatException)
        {
            return string.Empty;
        }
        catch (CryptographicException)
        {
            return string.Empty;
        }
    }

    public static void SetString(string key, string value)
    {
        PlayerPrefs.SetString(Encrypt(key), Encrypt(value ?? string.Empty));
    }

    public static void SetInt(string key, int value)
    {
        SetString(key, value.ToString(CultureInfo.InvariantCulture));
    }

    public static void SetFloat(string key, float value)
    {
        SetString(key, value.ToString("R", CultureInfo.InvariantCulture));
    }

    public static string GetString(string key)
    {
        string stored = PlayerPrefs.GetString(Encrypt(key), string.Empty);
        return stored.Length == 0 ? string.Empty : Decrypt(stored);
    }

    public static int GetInt(string key)
    {
        int value;
        return int.TryParse(GetString(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : 0;
    }

    public static float GetFloat(string key)
    {
        float value;
        return float.TryParse(GetString(key), NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : 0.0f;
    }
}
