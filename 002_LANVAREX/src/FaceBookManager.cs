/*
 * Wraps the Facebook SDK for initialisation, login and photo posts, and keeps game speed and
 * screen orientation consistent around them. Callers pass success and fail actions, which are
 * stored in fields, fired by the matching SDK completion handler and then cleared.
 * FacebookFeedRequest uploads a localized title image and, on success, asks the server for an SNS
 * reward. FacebookFeedFromInfinity stores a message and texture in infinitySnsInfo, initialises
 * and logs in as needed, uploads them and reports the result through a bool callback. Login is
 * shown in portrait, and most completions return the screen to landscape through
 * AutoOrientToLandScape.
 */
using UnityEngine;
using Facebook;
using LANVAREX;
using System;

public class FacebookManager : UnitySingleton<FacebookManager>
{
    #region Variables Of delegate(System.Action)

    /// <summary>
    /// These hold callbacks between a request and its SDK completion. Each completion handler
    /// clears its pair, so a stored callback fires at most once.
    /// </summary>
    private System.Action facebookInitSuccessComplete;

	private System.Action facebookInitFailComplete;

    private System.Action facebookLoginSuccessCallBack;

	private System.Action facebookLoginFailCallBack;

    #endregion

    #region Variables Of Type

    /// <summary>
    /// Holds the message, image and result callback for the pending Infinity post.
    /// SendInfinityScore and FeedCallBackFromInfinity read it.
    /// </summary>
    private InfinitySNSInfo infinitySnsInfo;

    #endregion

    #region SET GET Function

    public bool IsLoginState
    {
		get { return FB.IsLoggedIn; }
    }

    public bool IsInitilized
    {
        get { return FB.IsInitialized; }
    }

    public string GETAouth
    {
        get { return FB.UserId; }
    }

    #endregion
	#region Function of UnitySingleton
	protected override void AwakeInit ()
	{
		base.AwakeInit ();
	}
	#endregion
    /// <summary>
    /// The post failure handlers call this to restore normal game speed and a landscape
    /// orientation.
    /// </summary>
    public void RevertOriginalPos()
    {
		Time.timeScale = 1.0f;
		AutoOrientToLandScape();
    }

    #region Function of Login
    public void FaceBookInit(System.Action successCallBack, System.Action failCallBack)
    {
        // A null argument leaves the stored callback unchanged, so a callback from an earlier call
        // that is still pending stays in place.
        if (successCallBack != null)
        {
			facebookInitSuccessComplete = null;
            facebookInitSuccessComplete = successCallBack;
        }
        
        if (failCallBack != null)
        {
			facebookInitFailComplete = null;
            facebookInitFailComplete = failCallBack;
        }

        // OnHideUnity is passed as the SDK's hide-Unity handler, so the orientation changes
        // whenever the SDK reports the game as shown or hidden.
        FB.Init(FacebookInitComplete, OnHideUnity);
    }

    void FacebookInitComplete()
	{
        // Game speed is reset before any callback runs. Success or failure is decided by
        // FB.IsInitialized, and both callbacks are cleared at the end so a later init cannot fire
        // old ones.
        Time.timeScale = 1.0f;
        if (IsInitilized)
        {
            if(facebookInitSuccessComplete != null)
            {
                facebookInitSuccessComplete();
				facebookInitSuccessComplete = null;
            }
        }
        else
        {
            if (facebookInitFailComplete != null)
            {
                facebookInitFailComplete();
				facebookInitFailComplete = null;
            }
        }
        
        facebookInitSuccessComplete = null;
		facebookInitFailComplete = null;
	}

	void OnHideUnity (bool isGameShown)
	{
        if (isGameShown)
        {
			Screen.orientation = ScreenOrientation.AutoRotation;
        }
        else
        {
			Screen.orientation = ScreenOrientation.Portrait;
        }
	}

	public void FaceBookLoginRequest(System.Action successCallBack = null, System.Action failCallBack = null)
    {	
        Time.timeScale = 1.0f;
		// The login dialog is shown in portrait, and FacebookLoginComplete switches back to
		// landscape. As in FaceBookInit, null arguments keep any callbacks already stored.
		Screen.orientation = ScreenOrientation.Portrait;
        if (successCallBack != null)
        {
            facebookLoginSuccessCallBack = successCallBack;	
        }

        if (failCallBack != null)
        {
           facebookLoginFailCallBack = failCallBack;
        }

        FB.Login("email,publish_actions", FacebookLoginComplete);
    }

    void FacebookLoginComplete(FBResult result)
    {	
        Time.timeScale = 1.0f;
		AutoOrientToLandScape();
        // On an error the fail callback is invoked, and both are cleared below.
        if (result.Error != null)
        {
            Debug.Log("Facebook Login Error is = " + result.Error);
            if (facebookLoginFailCallBack != null)
            {
                facebookLoginFailCallBack();
            }
        }
        else
        {
            // When the SDK reports no error, the outcome comes from FB.IsLoggedIn, so a completion
            // that leaves the user logged out counts as a failure.
            if (IsLoginState == false)
            {
                if(facebookLoginFailCallBack != null)
                {
                    facebookLoginFailCallBack();
                    facebookLoginFailCallBack = null;
				}
            }
            else
            {
				if(IsLoginState && facebookLoginSuccessCallBack != null)
                {
                    facebookLoginSuccessCallBack();
                    facebookLoginSuccessCallBack = null;
                }
            }
        }
		facebookLoginFailCallBack = null;
		facebookLoginSuccessCallBack = null;
    }

    #endregion

    #region Function of Feed
    public void FacebookFeedRequest()
    {		
        WWWForm wwwForm = new WWWForm();
        // Text entry 15000036 is used as a format string, with the stored user_idx as its
        // argument.
        string contents = string.Format(UnitySingleton<DataManager>.instance.GetText(15000036), CustomPlayerPrefs.GetStringData(NetworkDataKey.user_idx));

		// Turns the literal two-character sequence backslash-n from the text table into a real
		// line break, so a stored A\nB becomes two lines.
		contents = contents.Replace("\\n", "\n");
        wwwForm.AddField("message", contents);
        string textureName = string.Empty;

		// Korean maps to its own texture; any other language uses the English texture.
		switch (UnitySingleton<CountryController>.instance.Language)
        {
			case CountryController.LanguageType.KOREAN:
                       textureName = "title_ko";
                break;
			case CountryController.LanguageType.ENGLISH:
                       textureName = "title_en";
                            break;
			default:
                       textureName = "title_en";
                            break;
        }

        Texture2D titleTexture2D = ResourceManager.instance.LoadPrefabSpecial<Texture2D>(textureName) as Texture2D;
        // The texture is encoded to PNG and sent as the multipart image field of a Graph API
        // upload to me/photos, with contents as the message.
        byte[] textrueBinary = titleTexture2D.EncodeToPNG();
		wwwForm.AddBinaryData("image", textrueBinary, "TitleInvite.png");
		FB.API("me/photos", HttpMethod.POST, FeedCallBack, wwwForm);
    }

    /// <summary>
    /// Stores the post data first, then takes the shortest route to an upload. It posts at once
    /// when initialised and logged in, logs in when only initialised, and otherwise initialises
    /// first.
    /// </summary>
    public void FacebookFeedFromInfinity(string url, Texture2D texture2D, System.Action<bool> infinitySNSCallBack = null)
    {
        infinitySnsInfo.url = url;
        infinitySnsInfo.texture2D = texture2D;
        infinitySnsInfo.callBack = infinitySNSCallBack;

        if (IsInitilized)
        {
			if(IsLoginState)
            {
                SendInfinityScore();
            }
            else
            {
                FB.Login("email,publish_actions", FacebookLoginFromInfinityComplete);
            }
        }
        else
        {
            FB.Init(FacebookInitFromInfinityComplete, OnHideUnity);
        }
    }
    
    void FacebookInitFromInfinityComplete()
    {
        // Unlike FacebookInitComplete, this handler does not check whether initialisation
        // succeeded. It goes straight to upload or login.
        Time.timeScale = 1.0f;
        if (IsLoginState)
        {
            SendInfinityScore();
        }
        else
        {
            FB.Login("email,publish_actions", FacebookLoginFromInfinityComplete);
        }
    }

    void FacebookLoginFromInfinityComplete(FBResult result)
    {
        // On a login error only a log line is written, and infinitySnsInfo.callBack is not called
        // on this path.
        if (result.Error != null)
        {
			Debug.Log ("Facebook Login Error is = " + result.Error);
        }
        else
        {
            SendInfinityScore();
        }
    }

    void SendInfinityScore()
    {
        byte[] textrueBinary = infinitySnsInfo.texture2D.EncodeToPNG();
        WWWForm wwwForm = new WWWForm();
        wwwForm.AddField("message", infinitySnsInfo.url);
		wwwForm.AddBinaryData("image", textrueBinary, "InfinityResult.png");
		FB.API("me/photos", HttpMethod.POST, FeedCallBackFromInfinity, wwwForm);
    }

    void FeedCallBackFromInfinity(FBResult result)
    {
		// An error is reported to the caller as false after speed and orientation are restored,
		// and success is reported as true. The stored callback is not cleared here.
		if (!string.IsNullOrEmpty(result.Error))
        {
            RevertOriginalPos();
            if(infinitySnsInfo.callBack != null)
            {
                infinitySnsInfo.callBack(false);
            }
        }
        else
        {
            if (infinitySnsInfo.callBack != null)
            {
                infinitySnsInfo.callBack(true);
            }
        } 
    }

	void Ok (GameObject go)
    {
		
    }
	
	void FeedCallBack(FBResult result)
    {
		// Only a successful post requests the reward, passing "1" as the first argument to
		// UserSnsReward.
		if (!string.IsNullOrEmpty(result.Error))
        {
			RevertOriginalPos();
            Debug.Log("result.Error is = " + result.Error);
        }
        else
        {
            Singleton<NetworkTableController>.instance.UserSnsReward("1", FeedComplete);
        }
    }

	void FeedComplete(string ret_code, string data)
    {
        // Both outcomes show a single-button popup, with different text ids for success and
        // failure. The goods panel is refreshed afterwards in both cases.
        if (ret_code == "RET_OK")
        {
            UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.SINGLE, RewardGetYes, null, 6, 7);
        }
        else
        {
            UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.SINGLE, RewardGetYes, null, 0, 8);
        }

        // Goods Flush
        Singleton<CommandManager>.instance.Excute(UIGoodsPanel.goodsPanelFlush);
    }

	void RewardGetYes(GameObject go)
    {

    }
	#endregion
	#region LogOut
	public void FacebookLogOut()
	{
		FB.Logout();
	}
	#endregion

	#region Function Memory

	void AutoOrientToLandScape()
	{
		// Tilt is measured as the dot product of the normalized accelerometer vector with an axis,
		// and 0.45 is about 63 degrees off that axis. For example, acceleration (0.9, -0.2, 0)
		// normalizes to about (0.976, -0.217, 0), whose dot with right is 0.976, so LandscapeRight
		// is chosen. A left tilt and any reading under the threshold both end in LandscapeLeft.
		if (Vector3.Dot(Input.acceleration.normalized, Vector3.right) > 0.45f)
		{
			Screen.orientation = ScreenOrientation.LandscapeRight;
		}
		else
		{
			if (Vector3.Dot(Input.acceleration.normalized, Vector3.left) > 0.45f)
			{
				Screen.orientation = ScreenOrientation.LandscapeLeft;
			}
			else
			{
				Screen.orientation = ScreenOrientation.LandscapeLeft;
			}
		}
	}
	#endregion

    void OnApplicationFocus(bool isFocus)
    {
        if (isFocus)
        {
            AutoOrientToLandScape();
        }
    }
    
    protected override void OnDestroy()
    {
        // Leaves game speed at normal and rotation free once this manager is destroyed.
        Time.timeScale = 1.0f;
		Screen.orientation = ScreenOrientation.AutoRotation;
        base.OnDestroy();
    }
}
