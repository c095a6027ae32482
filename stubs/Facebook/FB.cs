// Stand-in for the Facebook SDK for Unity (FB, FBResult, delegates, Facebook.HttpMethod): init and login succeed at once as a stand-in user.
using UnityEngine;

namespace Facebook
{
    public enum HttpMethod { GET, POST, DELETE }
}

public delegate void InitDelegate();
public delegate void HideUnityDelegate(bool isUnityShown);
public delegate void FacebookDelegate(FBResult result);

public class FBResult
{
    public FBResult(string text, string error = null)
    {
        Text = text;
        Error = error;
    }

    public string Text { get; private set; }
    public string Error { get; private set; }
}

public sealed class FB
{
    public static bool IsInitialized { get; private set; }
    public static bool IsLoggedIn { get; private set; }
    public static string UserId { get; private set; }

    public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity = null, string authResponse = null)
    {
        IsInitialized = true;
        if (onInitComplete != null)
            onInitComplete();
    }

    public static void Login(string scope = "", FacebookDelegate callback = null)
    {
        IsLoggedIn = true;
        UserId = "fb-" + SystemInfo.deviceUniqueIdentifier;
        if (callback != null)
            callback(new FBResult("{\"user_id\":\"" + UserId + "\"}"));
    }

    public static void Logout()
    {
        IsLoggedIn = false;
        UserId = null;
    }

    /// <summary>
    /// Sends no request, unlike the SDK's Graph API call; method and formData are ignored, and a
    /// logged-in result is an id built from UserId and query.
    /// </summary>
    public static void API(string query, Facebook.HttpMethod method, FacebookDelegate callback = null, WWWForm formData = null)
    {
        FBResult result = IsLoggedIn ? new FBResult("{\"id\":\"" + UserId + "/" + query + "\"}") : new FBResult(null, "not logged in");
        if (callback != null)
            callback(result);
    }
}
