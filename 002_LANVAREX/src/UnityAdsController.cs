/*
 * Runs ad countdowns and shows Unity Ads. RunTimer refreshes goods with UserChargeCoin and starts
 * the countdown only on RET_OK, while RunTimerResurrection starts it directly. Both reach
 * SetTimer, which reads the remaining seconds for the current type, splits them into minutes and
 * seconds and writes "MM:SS" to the label. AdsCompleteConfirm then sets the look: while time
 * remains it applies the inactive sprite and colors and repeats AdsTimer every second, and at zero
 * it applies the active look and stops the timer. ShowAdvertising plays an ad only at zero and
 * reports the outcome through its callback.
 */
using UnityEngine;
using System;
using UnityEngine.Advertisements;
using System.Collections.Generic;

public class UnityAdsController : UnitySingleton<UnityAdsController> 
{
    /// <summary>
    /// Countdown parts; GetAdsWaitComplete treats both at 0 as done.
    /// </summary>
    private int adsTargetMinute;
 
    private int adsTargetSecond;

    /// <summary>
    /// Target widgets may be null; every write to them checks first.
    /// </summary>
    private UISprite adsTargetImage;

    private UILabel adsTargetNameLabel;

    private UILabel adsTargetRemainLabel;

    /// <summary>
    /// Type key: "11" reads the character booster and any other value is matched against
    /// contents_type; it also picks the sprite and colors.
    /// </summary>
    private string adsTargetType;

    /// <summary>
    /// One-shot callback, run and cleared at the end of SetTimer.
    /// </summary>
    private System.Action response;		

	/// <summary>
	/// Set on each ShowAdvertising call and reused by ShowAds and NoFinishedOk.
	/// </summary>
	private System.Action<AdsCallBackType> ShowAdsCompleteCallBack;

    static Dictionary< string, int> itemInfo;

    static Dictionary< string, int> playerBaseInfo;

    static Dictionary< string, int> requestContents;

    static Dictionary< string, int> buffInvenList;

    /// <summary>
    /// Fallback result of GetRemainTime, reset to 0 at each call.
    /// </summary>
    int resultTime = 0;

    public bool GETIsShowing { get { return Advertisement.isShowing; } }
	public bool GETIsReady { get { return Advertisement.IsReady(); } }

    protected override void AwakeInit()
    {
        base.AwakeInit();
        AdsInit();
    }

    public void AdsInit()
    {
        // Initializes only once and only where ads are supported; the false argument turns test
        // mode off.
        if ( Advertisement.isInitialized == false && Advertisement.isSupported == true)
        {
            Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID", false);
        }
    }

    public void SetAdsTargetType( string type )
    {
        // Changes only the type; the sprite and colors follow at the next AdsCompleteConfirm.
        adsTargetType = type;
    }

    /// <summary>
    /// Zeroes the countdown so GetAdsWaitComplete returns true, without touching the label or any
    /// running AdsTimer.
    /// </summary>
    public void SetResetTime()
    {
        adsTargetMinute = 0;
        adsTargetSecond = 0;
    }

    /// <summary>
    /// Unlike RunTimer it skips the server refresh, shows both labels and keeps whatever response
    /// is stored.
    /// </summary>
    public void RunTimerResurrection( string type, UILabel targetNameLabel, UILabel targetRemainLabel, UISprite targetImage )
    {
        adsTargetType = type;

        adsTargetNameLabel = targetNameLabel;

        if( adsTargetNameLabel != null )
            adsTargetNameLabel.gameObject.SetActive( true );

        adsTargetRemainLabel = targetRemainLabel;

        if( adsTargetRemainLabel != null )
            adsTargetRemainLabel.gameObject.SetActive( true );
        
        adsTargetImage = targetImage;

        SetTimer();
    }
  
    /// <summary>
    /// A null callBack keeps an earlier response; the timer starts only once the refresh answers
    /// RET_OK.
    /// </summary>
    public void RunTimer( string type, UILabel targetNameLabel, UILabel targetRemainLabel, UISprite targetImage = null, System.Action callBack = null )
    {
        if( callBack != null )
        {
            response = callBack;          
        }

        adsTargetType = type;
        
        adsTargetNameLabel = targetNameLabel;

        adsTargetRemainLabel = targetRemainLabel;

        adsTargetImage = targetImage;

        GoodsInfoFlush();
    }

    /// <summary>
    /// Prefers the label text; without a label it formats the fields, e.g. 3 minutes 7 seconds
    /// gives "03:07".
    /// </summary>
    public string GetCurrentTime()
    {
        if( adsTargetRemainLabel != null )
            return adsTargetRemainLabel.text;
        else
            return string.Format( ( adsTargetMinute < 10 ? "0{0}" : "{0}" ) + ":" + ( adsTargetSecond < 10 ? "0{1}" : "{1}" ), adsTargetMinute, adsTargetSecond );
    }

    void GoodsInfoFlush()
    {
        Singleton<NetworkTableController>.instance.UserChargeCoin( GoodsFlushComplete );
    }

    void GoodsFlushComplete( string ret_code, string data )
    {
        // Any failure other than E_NO_USER is dropped, leaving the timer and response untouched.
        if( ret_code == "RET_OK" )
        {
			SetTimer();
        }
        else if( data == "E_NO_USER" )
        {
            // The popup's single button leads back to the title through NotCharacter.
            UnitySingleton<PopupController>.instance.ShowPopup( POPUP_BUTTON_TYPE.SINGLE, NotCharacter, null, 0, 13000103, string.Empty, string.Empty );
        }
    }

    void SetTimer()
    {
        // Ads setup is retried each time the countdown is rebuilt.
        AdsInit();

        int getTimeVaule = GetRemainTime( adsTargetType );

        // Zero also covers missing or unparseable data, since GetRemainTime falls back to 0.
        if( getTimeVaule == 0 )
        {
            adsTargetMinute = 0;
            adsTargetSecond = 0;
        }
        else
        {    
			// The seconds are what remains after the whole minutes, converted back to seconds by
			// NGUIHelper, are subtracted.
			adsTargetMinute = Singleton<NGUIHelper>.instance.GetMinuteFromSecond( getTimeVaule );
			int temp = Singleton<NGUIHelper>.instance.GetSecondFromMinute( adsTargetMinute );	     
			adsTargetSecond =  getTimeVaule - temp;
        }

        // Each part gets a leading zero only below 10, so 5 minutes 9 seconds gives "05:09" and
        // 120 minutes prints as "120".
        if( adsTargetRemainLabel != null )
            adsTargetRemainLabel.text = string.Format( ( adsTargetMinute < 10 ? "0{0}" : "{0}" ) + ":" + ( adsTargetSecond < 10 ? "0{1}" : "{1}" ), adsTargetMinute, adsTargetSecond );

        // Runs before the callback, so the callback sees the updated sprite, colors and timer.
        AdsCompleteConfirm();

		if( response != null )
		{
			response();
			// Clearing after the call means each stored callback runs once.
			response = null;
		}
    }

    void NotCharacter( GameObject go )
    {
        UnitySingleton<UIStateManager>.instance.ActionEvent( UIStateManager.UI_ACTION.ACTION_NEXT_TITLE );
    }

    public void StopTimer()
    {
        adsTargetMinute = 0;

        adsTargetSecond = 0;

        // Cancelling and zeroing first makes AdsCompleteConfirm apply the active look instead of
        // restarting the timer.
        CancelInvoke( "AdsTimer" );

        AdsCompleteConfirm();
    }

    public bool GetAdsWaitComplete()
    {
        if( adsTargetMinute == 0 && adsTargetSecond == 0 )
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Type "11" parses the booster's remain_time; a null booster or bad text is caught and gives
    /// 0.
    /// </summary>
    int GetRemainTime( string type )
    {
        resultTime = 0;

        NetworkPacketProtocol.CCharacterBooster _characterBooster = UnitySingleton<NetworkTableHelper>.instance.GetCharacterBooster();

        if( type == "11" )
        {
            try
            {
                return int.Parse( _characterBooster.remain_time );
            }
            catch
            {
                resultTime = 0;
            }
        }
        else
        {
            // Other types use the first matching entry that parses; a failed parse moves on to
            // later entries of the same type, and no match gives 0.
            NetworkPacketProtocol.CFreeContentsTime[] freeContentsInfo = UnitySingleton<NetworkTableHelper>.instance.GetFreeContentsTimes();

            for(  int index = 0; index < freeContentsInfo.Length; ++index )
            {
                if( freeContentsInfo[ index ].contents_type == type )
                {
                    try
                    {
                        return int.Parse( freeContentsInfo[ index ].remain_time );
                    }
                    catch
                    {
                        resultTime = 0;
                    }
                }
            }
        }

        return resultTime;
    }

    /// <summary>
    /// Counts down one second per call, e.g. 02:00 becomes 01:59; seconds below 0 wrap to 59 and
    /// borrow a minute, with minutes held at 0 or more.
    /// </summary>
    void AdsTimer()
    {
        int result = ( adsTargetSecond - 1);
        
        if( result >= 0 )
        {
            adsTargetSecond = result;
        }
        else
        {
            adsTargetSecond = 59;

            int minuteResult = adsTargetMinute - 1;
            
            if( minuteResult >= 0 )
            {
                adsTargetMinute = minuteResult;
            }
            else
            {
                adsTargetMinute = 0;
            }
        }

       if( adsTargetRemainLabel != null )
            adsTargetRemainLabel.text = string.Format( ( adsTargetMinute < 10 ? "0{0}" : "{0}" ) + ":" + ( adsTargetSecond < 10 ? "0{1}" : "{1}" ), adsTargetMinute, adsTargetSecond );

        // Reaching 00:00 here makes AdsCompleteConfirm cancel this repeating call.
        AdsCompleteConfirm();
    }

    /// <summary>
    /// Maps type and state to a sprite name, e.g. type "2" uses "button_brown_w188" when active and
    /// "button_unable_h188" when not.
    /// </summary>
    void ChangeAdsImage( LANVAREX.AdvertisingActivateType activeType )
    {
        string targetImageName = string.Empty;

        switch( activeType )
        {
           case LANVAREX.AdvertisingActivateType.Active :
                switch( adsTargetType )
                {
                    case "1" :
                        targetImageName = "gacha_button_regular";
                        break;

                    case "2" :
                        targetImageName = "button_brown_w188";
                        break;
                    
                    case "4" :
                        targetImageName = string.Empty;
                        break;

                    case "5" :
                        targetImageName = string.Empty;
                        break;

                    case "11" :
                        targetImageName = "shopbutton_yellow";
                        break;
                }

                break;

            case LANVAREX.AdvertisingActivateType.DeActive :
                switch( adsTargetType )
                {
                    case "1" :
                        targetImageName = "gacha_button_regular_gray";
                        break;

                    case "2" :
                        targetImageName = "button_unable_h188";
                        break;
                    
                    case "4" :
                        targetImageName = string.Empty;
                        break;

                    case "5" :
                        targetImageName = string.Empty;
                        break;

                    case "11" :
                        targetImageName = "shopbutton_yellow";
                        break;
                }

                break;
        }

        // An empty name, as for types "4" and "5" or any unlisted type, keeps the current sprite;
        // type "11" shows the same sprite in both states.
        if( adsTargetImage != null && targetImageName != string.Empty )
           adsTargetImage.spriteName = targetImageName;
    }

    /// <summary>
    /// Type "1" colors the remain label, types "2" to "5" set the name label's gradient, and other
    /// types, "11" included, leave colors as they are.
    /// </summary>
    void ChangeAdsLabel( LANVAREX.AdvertisingActivateType activeType )
    {
        LANVAREX.AdvertisingLabelColorType _colorType = LANVAREX.AdvertisingLabelColorType.None;

        Color baseColor = Color.white;
        Color childTopColor = Color.white;
        Color childBottomColor = Color.white;

        switch( activeType )
        {
            case LANVAREX.AdvertisingActivateType.Active :
                switch( adsTargetType )
                {
                    case "1" :
                        _colorType = LANVAREX.AdvertisingLabelColorType.BaseColor;
                        baseColor = CustomColor.NguiAdsActiveGachaBaseColor;
                        break;

                    case "2" :
                        _colorType = LANVAREX.AdvertisingLabelColorType.GradientColor;
                        childTopColor = CustomColor.NguiAdsActiveTopColor;
                        childBottomColor = CustomColor.NguiAdsActiveBottomColor;
                        break;

                    case "3" :
                        _colorType = LANVAREX.AdvertisingLabelColorType.GradientColor;
                        childTopColor = CustomColor.NguiAdsActiveTopColor;
                        childBottomColor = CustomColor.NguiAdsActiveBottomColor;
                        break;

                    case "4" :
                        _colorType = LANVAREX.AdvertisingLabelColorType.GradientColor;
                        childTopColor = CustomColor.NguiAdsActiveTopColor;
                        childBottomColor = CustomColor.NguiAdsActiveBottomColor;
                        break;

                    case "5" :
                        _colorType = LANVAREX.AdvertisingLabelColorType.GradientColor;
                        childTopColor = CustomColor.NguiAdsActiveTopColor;
                        childBottomColor = CustomColor.NguiAdsActiveBottomColor;
                        break;
                }

                break;

            case LANVAREX.AdvertisingActivateType.DeActive :
                switch( adsTargetType )
                {
                    case "1" :
                        _colorType = LANVAREX.AdvertisingLabelColorType.BaseColor;
                        baseColor = Color.white;                       
                        break;

                    case "2" :
                        _colorType = LANVAREX.AdvertisingLabelColorType.GradientColor;
                        childTopColor = CustomColor.NguiAdsDeActiveTopColor;
                        childBottomColor = CustomColor.NguiAdsDeActiveBottomColor;
                        break;

                    case "3" :
                        _colorType = LANVAREX.AdvertisingLabelColorType.GradientColor;
                        childTopColor = CustomColor.NguiAdsDeActiveTopColor;
                        childBottomColor = CustomColor.NguiAdsDeActiveBottomColor;
                        break;

                    case "4" :
                        _colorType = LANVAREX.AdvertisingLabelColorType.GradientColor;
                        childTopColor = CustomColor.NguiAdsDeActiveTopColor;
                        childBottomColor = CustomColor.NguiAdsDeActiveBottomColor;
                        break;

                    case "5" :
                        _colorType = LANVAREX.AdvertisingLabelColorType.GradientColor;
                        childTopColor = CustomColor.NguiAdsDeActiveTopColor;
                        childBottomColor = CustomColor.NguiAdsDeActiveBottomColor;
                        break;
                }

                break;
        }

        // Nothing is recolored without a name label, even for type "1", whose color goes to the
        // remain label.
        if( adsTargetNameLabel != null )
        {
            switch( _colorType )
            {
                case LANVAREX.AdvertisingLabelColorType.BaseColor :
                    if( adsTargetRemainLabel != null )
                        adsTargetRemainLabel.color = baseColor;
                    break;

                case LANVAREX.AdvertisingLabelColorType.GradientColor :
                    if( adsTargetNameLabel != null )
                    {
                        adsTargetNameLabel.gradientTop = childTopColor;
                        adsTargetNameLabel.gradientBottom = childBottomColor;
                    }

                    break;

                case LANVAREX.AdvertisingLabelColorType.BaseGradientColor :
                    if( adsTargetNameLabel != null )
                    {
                        adsTargetNameLabel.color = baseColor;
                        adsTargetNameLabel.gradientTop = childTopColor;
                        adsTargetNameLabel.gradientBottom = childBottomColor;
                    }

                    break;
            }
        }
    }

    /// <summary>
    /// Reads the state through the singleton instance rather than this object.
    /// </summary>
    void AdsCompleteConfirm()
    {
        if( UnitySingleton<UnityAdsController>.instance.GetAdsWaitComplete() == true )
        {
            ChangeAdsImage( LANVAREX.AdvertisingActivateType.Active );
            ChangeAdsLabel( LANVAREX.AdvertisingActivateType.Active );
            
            CancelInvoke( "AdsTimer" );  
        }
        else
        {
            ChangeAdsImage( LANVAREX.AdvertisingActivateType.DeActive );
            ChangeAdsLabel( LANVAREX.AdvertisingActivateType.DeActive );
            
            // The check keeps a single repeating AdsTimer, since a second one would count down
            // twice per second.
            if( IsInvoking( "AdsTimer" ) == false )
                InvokeRepeating( "AdsTimer", 1f, 1f );
        }
    }        

	public void ShowAdvertising( System.Action<AdsCallBackType> callBack = null )
	{
		AdsInit();
		
		// Clearing first means a call without callBack reports nothing, rather than reporting to
		// an earlier caller.
		ShowAdsCompleteCallBack = null;
		
		if( callBack != null )
			ShowAdsCompleteCallBack = callBack;
		
		if( Advertisement.IsReady() == true )
		{
			ShowAds();
		}
		else
        {
            // Readiness is checked again after another setup attempt; if it is still not ready,
            // the caller gets READYING.
            AdsInit();
            
            if( Advertisement.IsReady() == true )
            {
                ShowAds();
            }
            else
            {
                if( ShowAdsCompleteCallBack != null )
                    ShowAdsCompleteCallBack( AdsCallBackType.READYING );
            }

            // Logged whenever the first check fails, even when the retry goes on to show the ad.
            Debug.LogError( "Unity Ads is Not Ready" );
        }
	}

    void ShowAds()
    {
        // An ad already playing only reports SHOWING.
        if( Advertisement.isShowing )
        {
            if( ShowAdsCompleteCallBack != null )
                ShowAdsCompleteCallBack( AdsCallBackType.SHOWING );
            
            Debug.LogError( "Unity Ads is Showing" );
        }
        else
        {
            // An ad plays only after the countdown has reached 00:00.
            if ( UnitySingleton<UnityAdsController>.instance.GetAdsWaitComplete() )
            {
                ShowOptions options = new ShowOptions();
                options.resultCallback = result => {
                    if( ShowAdsCompleteCallBack != null )
                    {
                        // The result is compared by enum name, so anything but Finished, such as
                        // Skipped or Failed, reports NOFINISHED.
                        if( result.ToString() == "Finished" )
                            ShowAdsCompleteCallBack( AdsCallBackType.FINISHED );
                        else
                            ShowAdsCompleteCallBack( AdsCallBackType.NOFINISHED );
                    }
                };

                // A null placement id shows the default placement.
                Advertisement.Show(null, options);
            }
            else
            {
                // Before the countdown ends, a popup fills text 13001520 with the remaining time,
                // and its button reports NOFINISHED through NoFinishedOk.
                UnitySingleton<PopupController>.instance.ShowPopup( POPUP_BUTTON_TYPE.SINGLE, NoFinishedOk, null, string.Empty, string.Format( UnitySingleton<DataManager>.instance.GetText( 13001520 ), UnitySingleton<UnityAdsController>.instance.GetCurrentTime() ), string.Empty, string.Empty );
            }
        }
    }

	void NoFinishedOk(UnityEngine.GameObject go )
	{
		if( ShowAdsCompleteCallBack != null )
			ShowAdsCompleteCallBack( AdsCallBackType.NOFINISHED);
	}

    void OnApplicationFocus( bool isFocus )
    {
        // Acts only when the app regains focus and the saved TutorialAllClear value is 1.
        if( CustomPlayerPrefs.GetIntData( LANVAREX.TutorialKey.TutorialAllClear ) == 1 && isFocus )
        {
		    bool isTargetLobbyStage = false;
		
		    if( UnitySingleton<UIStateManager>.instance != null && UnitySingleton<UIStateManager>.instance.FSM != null )
		    {
			    // In lobby or stage select, an active cash shop or equip pick panel triggers the
			    // refresh; in the main game, an active popup panel does.
			    if( UnitySingleton<UIStateManager>.instance.GETCurrentState() == UIStateManager.UI_STATE.STATE_LOBBY ||
                    UnitySingleton<UIStateManager>.instance.GETCurrentState() == UIStateManager.UI_STATE.STATE_STAGESELECT )
			    {
				    Transform cashPanel = UnitySingleton<UIManager>.instance.GetActivePanel( UI_PANEL.CASH_SHOP_PANEL );
				    Transform equipPickPanel = UnitySingleton<UIManager>.instance.GetActivePanel( UI_PANEL.EQUIPPICK_PANEL );
				
				    if( cashPanel != null || equipPickPanel != null )
				    {
					    // If the cash panel exists but is inactive, the equip pick panel is not
					    // checked.
					    if( cashPanel )
					    {
						    if( cashPanel.gameObject.activeSelf )
						    {
							    isTargetLobbyStage = true;
						    }
					    }
					    else if( equipPickPanel )
					    {
						    if( equipPickPanel.gameObject.activeSelf )
						    {
							    isTargetLobbyStage = true;
						    }
					    }
				    }
			    }
                else if( UnitySingleton<UIStateManager>.instance.GETCurrentState() == UIStateManager.UI_STATE.STATE_MAINGAME )
                {
				    Transform minipopupPanel = UnitySingleton<UIManager>.instance.GetActivePanel( UI_PANEL.POPUP_PANEL );
				    
				    if( minipopupPanel != null )
				    {
					    if( minipopupPanel.gameObject.activeSelf )
					    {
						    isTargetLobbyStage = true;
					    }
				    }
                }
			
			    if( isTargetLobbyStage )
			    {
                    // Refreshes goods from the server, which restarts the countdown through
                    // SetTimer on RET_OK.
                    GoodsInfoFlush();
			    }
		    }
        }
    }
}
