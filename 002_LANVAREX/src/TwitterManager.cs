/*
 * Shares to Twitter through SPTwitter and SPShareUtility and claims a server reward for a plain
 * share. AwakeInit registers init and auth listeners and initialises with the consumer key pair.
 * OnInit and OnAuth then drive sign-in, and a sign-in started by RequestLogin goes on into
 * RequestPost. Completion comes either through the public post callbacks or through the app
 * regaining focus. isTwitterFeeding and isInfinitySns choose between the reward path and the
 * Infinity callback.
 */
using UnityEngine;
using System;
using Twitter;
using UnionAssets.FLE;

public class TwitterManager : UnitySingleton<TwitterManager> {

    public Texture2D ImageToShare;
    public bool IsAuntifivated = false;

	private bool isRequestLogin = false;
	private bool isTwitterFeeding = false;
	
	/// <summary>
	/// isInfinityTwitterFeeding <- SNS 리워드 진행이 실패한 경우 또는 기타 진행이 모자라 에러가 발생한 경우의 처리
	/// </summary>
	private bool isInfinitySns = false;
	private LANVAREX.InfinitySNSInfo infinitySnsInfo;

	
	/// <summary>
	/// Twitter에 개인이 개발한 앱에 연결하기 위한 토큰 번호, Utility 프로젝트가 등록된 Twitter 계정에서 발행 한 정보
	/// </summary>
    private string TWITTER_CONSUMER_KEY = "YOUR_TWITTER_CONSUMER_KEY";
    private string TWITTER_CONSUMER_SECRET = "YOUR_TWITTER_CONSUMER_SECRET";

	string infoDescription = string.Empty;

	protected override void AwakeInit()
	{
		base.AwakeInit();

        // The listeners are registered before Init is called, so an init event raised during Init
        // still reaches OnInit.
        SPTwitter.instance.addEventListener("twitter_inited", OnInit);
        SPTwitter.instance.addEventListener("authentication_succeeded", OnAuth);
        SPTwitter.instance.Init(TWITTER_CONSUMER_KEY, TWITTER_CONSUMER_SECRET);
	}
    
    public void RequestInit()
    {
        SPTwitter.instance.Init(TWITTER_CONSUMER_KEY, TWITTER_CONSUMER_SECRET);    
    }

    public void RequestLogin()
    {
        isRequestLogin = true;
        SPTwitter.instance.AuthenticateUser();
    }

    public void RequestPost()
    {
		// Clearing the Infinity flag sends this share's completion down the reward path.
		isInfinitySns = false;
		isTwitterFeeding = true;
        
		switch(UnitySingleton<CountryController>.instance.Language)
		{
        case CountryController.LanguageType.ENGLISH :
            // Only English and Korean load an image; any other language leaves ImageToShare as it
            // was.
            ImageToShare = Resources.Load("title_en", typeof(Texture2D)) as Texture2D;
			break;
		case CountryController.LanguageType.KOREAN :
            ImageToShare = Resources.Load("title_ko", typeof(Texture2D)) as Texture2D;
			break;
		}

		infoDescription = string.Empty;
		infoDescription = string.Format(UnitySingleton<DataManager>.instance.GetText(15000036), CustomPlayerPrefs.GetStringData(LANVAREX.NetworkDataKey.user_idx));
		// Turns literal backslash-n pairs from the text table into real line breaks, so "a\nb" as
		// stored becomes two lines.
		infoDescription = infoDescription.Replace(@"\n", "\n");
        SPShareUtility.TwitterShare(infoDescription, ImageToShare);
    }

	/// <summary>
	/// Infinity Space Reward 화면에서 호출되는 Twitter 세션 메소드
	/// </summary>
	public void TwitterFeedFromInfinity(string url, Texture2D texture2D, Action<bool> infinitySNSCallBack = null)
	{
		// isTwitterFeeding is not cleared here, so if it is still set from a plain share, the
		// focus handler takes the reward path first.
		isInfinitySns = true;

		infinitySnsInfo.url = url;
		infinitySnsInfo.texture2D = texture2D;
		infinitySnsInfo.callBack = infinitySNSCallBack;
		SPShareUtility.TwitterShare(url, texture2D);
	}
    
    private void LogOut()
    {
        IsAuntifivated = false;

        SPTwitter.instance.LogOut();
    }

    private void OnInit()
    {
        // When the platform is already authenticated, it authenticates again if this class has not
        // yet recorded it, which leads to OnAuth; otherwise it logs out.
        if (SPTwitter.instance.IsAuthed)
        {

            if (!IsAuntifivated)
            {
                SPTwitter.instance.AuthenticateUser();
            }
            else
            {
                LogOut();
            }
        }
    }
    
    private void OnAuth()
    {
        // A sign-in begun by RequestLogin continues straight into posting; other authentications
        // only set IsAuntifivated.
        if(isRequestLogin == true)
        {
            isRequestLogin = false;
            
            RequestPost();
        }

        IsAuntifivated = true;
    }
    

    public void OnPostCallBackSuccessfully()
    {
		// Each branch clears its own flag so that a later focus gain does not report the same
		// share again; a plain success asks the server for the "2" reward.
		if(isInfinitySns == true)
		{
			isInfinitySns = false;
			InfinityScoreSuccessfully();
		}
		else
		{
			isTwitterFeeding = false;
			Singleton<NetworkTableController>.instance.UserSnsReward("2", TwitterFeedComplete);
		}
    }
    
    public void OnPostCallBackFailed()
    {
		if(isInfinitySns == true)
		{
			isInfinitySns = false;
			InfinityScoreFailed();
		}
		else
		{
			isTwitterFeeding = false;
			UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.SINGLE, RewardGetYes, null, 0, 13001460);
		}
    }

    private void TwitterFeedComplete(string ret_code, string data)
    {
        if(ret_code == "RET_OK")
        {
			UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.SINGLE,
			                                                   RewardGetYes,
			                                                   null,
			                                                   13001372,
			                                                   13001373);
        }
        else
        {
			UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.SINGLE, RewardGetYes, null, 0, 13000110);
        }

        CommandManager.instance.Excute(UIGoodsPanel.goodsPanelFlush);
    }

    private void RewardGetYes(GameObject go)
    {
    }

    private void OnApplicationFocus(bool isFocus)
    {
        if (isFocus == true)
        {
			// A focus gain with isTwitterFeeding set asks for the same reward as a successful post
			// callback; an Infinity focus gain always reports true.
			if(isTwitterFeeding == true)
			{
				isTwitterFeeding = false;

				Singleton<NetworkTableController>.instance.UserSnsReward("2", TwitterFeedComplete);
			}
			else if(true == isInfinitySns)
			{
				isInfinitySns = false;

                InfinityScoreSuccessfully();
			}
        }
    }

	private void InfinityScoreSuccessfully()
	{
		// The stored callback may be null, so these helpers then do nothing; they do not clear it,
		// so a later Infinity completion without a new request calls it again.
		if(null != infinitySnsInfo.callBack)
			infinitySnsInfo.callBack(true);
	}
	
	private void InfinityScoreFailed()
	{
		if(null != infinitySnsInfo.callBack)
			infinitySnsInfo.callBack(false);
	}

    private void Ok(GameObject go)
    {

    }
    
	protected override void OnDestroy ()
	{
		base.OnDestroy ();
	}
}
