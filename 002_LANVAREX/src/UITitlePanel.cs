/*
 * Drives the title screen from startup to the lobby. It loads the localized title art and the
 * version, runs a version check and the platform social login, and then reveals a start tap area.
 * A tap leads through a terms screen and a choice of Facebook or guest login. The guest route can
 * also restore an account from another device by a code. Every route ends in
 * GetSRushGameInfoStart, which asks the server whether the device ID and the stored Facebook id
 * belong to a user; new players go through region selection, flag selection and nickname entry
 * before joining. After login, audio, tables and quests are prepared in a callback chain, and
 * MoveLobby saves the login type and routes onward.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;




/// <summary>
/// Inspector references cover several overlays that this panel toggles itself: terms, the device
/// change choice and code entry, nickname entry, and region selection with its confirmation popup.
/// </summary>
public class UITitlePanel : UIPanelBase
{
    public UISprite gameLabel;
    public UIButton faceBookLogin;
    public UIButton joinGalreLor;
    public UILabel stateMessage;
    public GameObject technoPromiseParent;
    public UIButton technoOkButton;
    public UIButton technoCancelButton;
    public UIButton technoCenterButton;
    public UILabel technoCenterInfo;
    public UISprite technoPromiseBaseSprite;
    /// <summary>
    /// Set on the guest and device change paths. MoveLobby saves loginEvleno from it only when
    /// isFacebookLogin is false.
    /// </summary>
    private bool isEvlenoLogin = false;
    /// <summary>
    /// Cached device ID sent with every user check, join, login and device change.
    /// NetworkProtocolStart fills it from saved prefs or from GenerateDeviceKey when it is empty.
    /// </summary>
    private string userDeviceID = string.Empty;
    private bool isFacebookLogin = false;
    private UINoticePanel noticePanel = null;
    /// <summary>
    /// Blocks repeated start taps. Nothing in this class clears it.
    /// </summary>
    private bool isGameStartClicked = false;
    public GameObject nickNamePanelRoot;
    public UILabel nickNamePanelInfo1;
    public UILabel nickNamePanelInfo2;
    public UIButton nickNameOkButton;
    public UIButton nickNameCancelButton;
    public UILabel nickNameLabel;
    public UIInput nickNameInput;
    public GameObject changeDeviceSelectRoot;
    public GameObject firstGameStartButton;
    public UILabel firstGameButtonLabel;
    public GameObject flowGameStartButton;
    public UILabel flowGameButtonLabel;
    public UILabel changeDeviceSelectDescription;
    public GameObject changeDevicePanelRoot;
    public UILabel changeDevicePanelInfo1;
    public UILabel changeDevicePanelInfo2;
    public UIButton changeDeviceOkButton;
    public UIButton changeDeviceCancelButton;
    public UILabel changeDeviceLabel;
    public UIInput changeDeviceInput;
    public UITexture titleImage;
    public UILabel gameVersion;
    /// <summary>
    /// Blocks repeated taps on the first-start button, so only one DAUAction coroutine is started.
    /// </summary>
    private bool isDauCalled = false;  
    public GameObject countrySelectPanel;
    /// <summary>
    /// Index into regionContry for the region whose flags are shown. The arrow handlers keep it
    /// between 0 and regionContry.Length - 1.
    /// </summary>
    private int currentSelectedContryCount = 0;  
    public UIGrid regionFlagGrid;
    public UILabel currentSelectedContryFlagLabel;
    public GameObject arrowRegionFlagLeft, arrowRegionFlagRight;
    public GameObject countryPopup;
    public UITexture countryTexture;
    public GameObject countryButtonOk;
    public UILabel countryOkLabel;
    public GameObject countryButtonCancel;
    public UILabel countryCancelLabel;
    public UILabel countryTitle;
    public UILabel countryInfo;
    /// <summary>
    /// Alphabet for the random device ID suffix. Its 19 entries also set the suffix length, because
    /// GenerateDeviceKey makes one pick per entry.
    /// </summary>
    string[] randDeviceKey = { "a", "b", "c", "d", "e", "f", "g", "h", "i", "j", "k", "l", "n", "m", "o", "p", "q", "r", "s" };
    string facebookOauth = string.Empty;
    /// <summary>
    /// Region names serve as flag folder names under NGUIFlagPath and as the label text. The chosen
    /// one is saved as SelectedContry on confirm.
    /// </summary>
    string[] regionContry = new string[] { "AsiaPacific", "Africa & TheMiddleEast & India", "Europe", "LatinAmerica & Caribbean", "TheUnitedStates & Canada" };
    string currentSelectedContryFlag = string.Empty;
    /// <summary>
    /// Texture name of the flag last clicked. It is used to load the popup image and is saved as
    /// SelectedContryFlag.
    /// </summary>
    string mainTextureName = string.Empty;
    /// <summary>
    /// Flag widgets created for the current region. CreateRegionFlagTextures unloads and destroys
    /// them before loading the next region.
    /// </summary>
    List<UITexture> regionFlagsTextureList = new List<UITexture>();






    public override void Init()
    {
        base.Init();

        // Only Korean and English swap the title texture. Other languages keep whatever texture
        // the widget already has.
        switch ( UnitySingleton<CountryController>.instance.Language )
        {
            case CountryController.LanguageType.KOREAN:
                titleImage.mainTexture = UnitySingleton<ResourceManager>.instance.LoadPrefabSpecial<Texture2D>( "title_ko" ) as Texture2D; 
                break;

            case CountryController.LanguageType.ENGLISH:
                titleImage.mainTexture = UnitySingleton<ResourceManager>.instance.LoadPrefabSpecial<Texture2D>( "title_en" ) as Texture2D; 
                break;

            default:
                break;
        }

        UnitySingleton<DataManager>.instance.StageIndexConverter(); 
        
        string gameVersionString = string.Empty;
        TextAsset GameVersionTableAssetObject = null;
        GameVersionTableAssetObject = UnitySingleton<ResourceManager>.instance.LoadPrefabSpecial<TextAsset>
            ( LANVAREX.TablePath.Table + "Table_GameVersion" ) as TextAsset;
        // A missing table leaves the version empty, so the label shows only the prefix and an
        // empty string is saved.
        if ( GameVersionTableAssetObject == null )
        {
            UnityEngine.Debug.LogError( "Couldn't not be find from your table path" ); 
        }
        else
        {
            JsonClasses.GameVersionOriginal field1DataList =
            XJsonHelper.Deserialize<JsonClasses.GameVersionOriginal>( GameVersionTableAssetObject.text );

            // Only the Android version field is read, on every platform.
            gameVersionString = field1DataList.rows.row.androidGameVersion;
        }

        gameVersion.text = "Version : " + gameVersionString;
        // Stores the bare version by stripping the label prefix back off.
        CustomPlayerPrefs.SetStringData( LANVAREX.DataKey.gameVersion, gameVersion.text.Replace( "Version : ", string.Empty ) );

        UnitySingleton<DataManager>.instance.GetFinalClearStageInfo(); 
        UnitySingleton<AudioManager>.instance.StopNoAssetBundleBGM();
        UnitySingleton<AudioManager>.instance.PlayNoAssetBundleBGM( AudioManager.PlayBGMType.TITLE, false );
        Resources.UnloadUnusedAssets();

        // Handlers are bound once here. The start tap area stays hidden until SocialLoginComplete
        // reports success.
        UIEventListener.Get( gameLabel.gameObject ).onClick = GameStartClick;
        UIEventListener.Get( nickNameOkButton.gameObject ).onClick = UserJoinNickNameOk;
        UIEventListener.Get( nickNameCancelButton.gameObject ).onClick = UserJoinNickNameCancel;
        UIEventListener.Get( technoOkButton.gameObject ).onClick = PromiseOk;
        UIEventListener.Get( technoCancelButton.gameObject ).onClick = PromiseCancel;
        UIEventListener.Get( technoCenterButton.gameObject ).onClick = PromiseCenter;
        UIEventListener.Get( changeDeviceOkButton.gameObject ).onClick = ChangeDeviceOk;
        UIEventListener.Get( changeDeviceCancelButton.gameObject ).onClick = ChangeDeviceCancel;
        UIEventListener.Get( firstGameStartButton ).onClick = FirstGameStartClicked;
        UIEventListener.Get( flowGameStartButton ).onClick = FlowGameStartClicked;
        gameLabel.gameObject.SetActive( false );

        // The tween is added if absent, because GetSRushGameInfoStart later fetches it with
        // GetComponent to restart the fade. PingPong with these values pulses the status text
        // between invisible and opaque, taking 0.8 seconds each way.
        TweenAlpha stateTweenAlpha = stateMessage.GetComponent<TweenAlpha>();
        if ( stateTweenAlpha == null )
        {
            stateTweenAlpha = stateMessage.gameObject.AddComponent<TweenAlpha>();
        }

        stateTweenAlpha.from = 0.0f;
        stateTweenAlpha.to = 1.0f;
        stateTweenAlpha.duration = 0.8f;
        stateTweenAlpha.ignoreTimeScale = false;
        stateTweenAlpha.style = TweenAlpha.Style.PingPong;
        stateMessage.gameObject.SetActive( false );

        UnitySingleton<DataManager>.instance.SetText( nickNamePanelInfo1, ( int )UITITLE_TEXT.USER_CHECK_NICKNAME );
        UnitySingleton<DataManager>.instance.SetText( nickNamePanelInfo2, ( int )UITITLE_TEXT.USER_CREATE_NICKNAME );
        UnitySingleton<DataManager>.instance.SetText( firstGameButtonLabel, ( int )UITITLE_TEXT.USER_DAU_CALL );
        UnitySingleton<DataManager>.instance.SetText( flowGameButtonLabel, ( int )UITITLE_TEXT.DEVICE_CHANGE_IN_TITLE );
        UnitySingleton<DataManager>.instance.SetText( changeDeviceSelectDescription, ( int )UITITLE_TEXT.DEVICE_CHANGE_NOTICE01 );
        UnitySingleton<DataManager>.instance.SetText( changeDevicePanelInfo1, ( int )UITITLE_TEXT.DEVICE_CHANGE_NOTICE02 );
        UnitySingleton<DataManager>.instance.SetText( changeDevicePanelInfo2, ( int )UITITLE_TEXT.DEVICE_CHANGE_NOTICE03 );




        // The social service is initialized first, and login starts only inside the completion
        // callback of the version check.
        UnitySingleton<SocialPlayController>.instance.Initialize();
         

        UnitySingleton<GameVersionController>.instance.StartGameVersionCheck( () =>
            {
                UnitySingleton<SocialPlayController>.instance.Login( SocialLoginComplete );
            }
        );
    }

    /// <summary>
    /// Success reveals the start tap area. Failure shows a two-button popup whose first button
    /// retries through RequestSocialLogin, so this repeats until login succeeds; the second button
    /// is passed null.
    /// </summary>
    private void SocialLoginComplete( bool isResult )
    {
        if ( isResult )
        {
            gameLabel.gameObject.SetActive( true );
        }
        else
        {
            UnitySingleton<PopupController>.instance.ShowPopup(
                POPUP_BUTTON_TYPE.DOUBLE, RequestSocialLogin, null, 0, 15000078 );
        }
    }

    private void RequestSocialLogin( GameObject go )
    {
        UnitySingleton<SocialPlayController>.instance.Login( SocialLoginComplete );
    }



    /// <summary>
    /// Reached when the server reports no user. It resets to the first region and calls LoadRegion
    /// with 2, which matches neither step value, so region 0 loads without moving the index.
    /// </summary>
    public void OpenContrySelect()
    {
        UnitySingleton<UIManager>.instance.LoadingPanelHide();

        stateMessage.gameObject.SetActive( false );

        UnitySingleton<DataManager>.instance.SetText( countryInfo, 15000074 );
        countrySelectPanel.SetActive( true );

        UIEventListener.Get( arrowRegionFlagLeft ).onClick = ContryLeftArrow;
        UIEventListener.Get( arrowRegionFlagRight ).onClick = ContryRightArrow;
        currentSelectedContryCount = 0;

        StartCoroutine( "LoadRegion", 2 );
    }

    
    /// <summary>
    /// Shows the region name, rebuilds its flag widgets and asks the grid to reposition. Sorted
    /// runs once the grid reports that it has repositioned.
    /// </summary>
    private void FindContrySelect( int contryCount )
    {
        currentSelectedContryFlag = regionContry[contryCount];
        currentSelectedContryFlagLabel.text = currentSelectedContryFlag;

        CreateRegionFlagTextures( currentSelectedContryFlag );
        
        regionFlagGrid.repositionNow = true;
        regionFlagGrid.onReposition = Sorted;
    }

    /// <summary>
    /// The bound is checked before the coroutine starts, so a tap at index 0 does nothing.
    /// LoadRegion with 0 decrements the index.
    /// </summary>
    private void ContryLeftArrow( GameObject go )
    {
        if ( currentSelectedContryCount <= 0 )
        {
            
        }
        else
        {
            StartCoroutine( "LoadRegion", 0 );
        }
    }


    /// <summary>
    /// With five regions the right arrow stops at index 4. LoadRegion with 1 increments the index.
    /// </summary>
    private void ContryRightArrow( GameObject go )
    {
        if ( currentSelectedContryCount >= regionContry.Length - 1 )
        {
            
        }
        else
        {
            StartCoroutine( "LoadRegion", 1 );
        }
    }



    void Sorted()
    {
        NGUIHelper.SetTableReposition( regionFlagGrid.gameObject, Vector3.zero, 8f );
    }

    /// <summary>
    /// Shows the small loader, waits half a second, steps the index by upAndDown (1 forward, 0
    /// back, any other value stays put), loads that region and hides the loader. Example: at index
    /// 2 a right tap moves to 3 and loads the flags of the fourth region name.
    /// </summary>
    IEnumerator LoadRegion( int upAndDown )
    {
        UnitySingleton<UIManager>.instance.ShowPanel( UI_PANEL.LITTLE_LOADING_PANEL, false );

        yield return new WaitForSeconds( 0.5f );

        if ( upAndDown == 1 )
        {
            currentSelectedContryCount++;
        }
        else if ( upAndDown == 0 )
        {
            currentSelectedContryCount--;
        }

        FindContrySelect( currentSelectedContryCount );
        NGUIHelper.SetTableReposition( regionFlagGrid.gameObject, Vector3.zero, 8f );

        UnitySingleton<UIManager>.instance.LoadingPanelHide();

        yield break;
    }

    /// <summary>
    /// The previous region's textures are unloaded and their widgets destroyed first, so only one
    /// region's flags stay loaded. Each texture in the region folder becomes a grid child named by
    /// its index, with a 50-unit box collider, a 1.1 press scale, a 100 by 100 size and
    /// ClickedSelectContry as its click handler. An empty folder leaves the grid empty.
    /// </summary>
    void CreateRegionFlagTextures( string path )
    {
        for( int i = 0; i < regionFlagsTextureList.Count; i++ )
        {
            Resources.UnloadAsset( regionFlagsTextureList[i].mainTexture );
            Destroy( regionFlagsTextureList[i].gameObject );
        }

        regionFlagsTextureList.Clear();

        UnityEngine.Object[] regionCacheTexArray = null;
        regionCacheTexArray = UnitySingleton<ResourceManager>.instance.MultiPrefabSpecialLoad<Texture2D>( 
            LANVAREX.NGUIResourcesPath.NGUIFlagPath + path + "/" );

        for ( int i = 0; i < regionCacheTexArray.Length; i++ )
        {
            GameObject createNewTexObject = new GameObject( i.ToString() );
            createNewTexObject.transform.parent = regionFlagGrid.transform;

            UITexture regionCacheTex = createNewTexObject.AddComponent<UITexture>();
            BoxCollider cacheTexCollider = createNewTexObject.AddComponent<BoxCollider>();
            cacheTexCollider.size = Vector3.one * 50.0f;

            UIButtonScale cacheTexScale = createNewTexObject.AddComponent<UIButtonScale>();
            cacheTexScale.hover = Vector3.one;
            cacheTexScale.pressed = Vector3.one * 1.1f;
            cacheTexScale.duration = 0.1f;

            UIEventListener.Get( createNewTexObject ).onClick = ClickedSelectContry;

            regionFlagsTextureList.Add( regionCacheTex );
            regionFlagsTextureList[i].depth = 1;
            regionFlagsTextureList[i].mainTexture = regionCacheTexArray[i] as Texture2D;
            regionFlagsTextureList[i].transform.localScale = Vector3.one;
            regionFlagsTextureList[i].width = 100;
            regionFlagsTextureList[i].height = 100;
        }

        System.GC.Collect(); 
    }



    /// <summary>
    /// The clicked object is one of the generated flag widgets, so its texture name is a file name
    /// in the current region folder. The popup loads that file again by name instead of reusing the
    /// grid texture.
    /// </summary>
    private void ClickedSelectContry( GameObject go )
    {
        mainTextureName = go.GetComponent<UITexture>().mainTexture.name;
        UIEventListener.Get( countryButtonOk ).onClick = CountryPopupOk;
        UIEventListener.Get( countryButtonCancel ).onClick = CountryPopupCancel;

        countryOkLabel.text = UnitySingleton<DataManager>.instance.GetText( ( int )COUNTRY_SELECT_TEXT.OK );
        countryCancelLabel.text = UnitySingleton<DataManager>.instance.GetText( ( int )COUNTRY_SELECT_TEXT.CANCEL );

        countryTexture.mainTexture = UnitySingleton<ResourceManager>.instance.LoadPrefabSpecial<Texture2D>( 
            LANVAREX.NGUIResourcesPath.NGUIFlagPath + currentSelectedContryFlag + "/" + mainTextureName ) as Texture2D;
        countryPopup.SetActive( true );
    }



    /// <summary>
    /// Confirming saves the region and flag choice, then goes straight to nickname entry. The join
    /// request itself is sent from UserJoinNickNameOk.
    /// </summary>
    private void CountryPopupOk( GameObject go )
    {
        stateMessage.gameObject.SetActive( true );
        countrySelectPanel.SetActive( false );
        CustomPlayerPrefs.SetBool( LANVAREX.DataKey.SelectedContryConfirm, true );
        CustomPlayerPrefs.SetStringData( LANVAREX.DataKey.SelectedContry, currentSelectedContryFlag );
        CustomPlayerPrefs.SetStringData( LANVAREX.DataKey.SelectedContryFlag, mainTextureName );
        UserJoinCreateNickName();
    }



    private void CountryPopupCancel( GameObject go )
    {
        countryPopup.SetActive( false );
    }



    /// <summary>
    /// When the terms were accepted before, PromiseOk runs directly with a null argument, which it
    /// ignores. Otherwise the login buttons are hidden and the terms panel is shown.
    /// </summary>
    private void GameStartClick( GameObject go )
    {
        if ( isGameStartClicked == true )
        {
            return;
        }

        isGameStartClicked = true;
        gameLabel.gameObject.SetActive( false );

        if ( CustomPlayerPrefs.GetBoolData( LANVAREX.DataKey.promiseConfirm ) == true )
        {
            PromiseOk( null );
        }
        else
        {
            faceBookLogin.gameObject.SetActive( false );
            joinGalreLor.gameObject.SetActive( false );
            technoPromiseParent.SetActive( true );
        }
    }



    /// <summary>
    /// Saves the terms acceptance and picks the login path from saved flags. A saved guest login
    /// takes priority and goes through EvlenoLoginRequest, a saved Facebook login goes straight to
    /// the user check, and with neither saved the two login buttons are shown and wired.
    /// </summary>
    private void PromiseOk( GameObject go )
    {
        if ( noticePanel != null )
        {
            noticePanel.AnimationEndSuccess();
        }

        technoPromiseParent.SetActive( false );
        CustomPlayerPrefs.SetBool( LANVAREX.DataKey.promiseConfirm, true );

        if ( CustomPlayerPrefs.GetBoolData( LANVAREX.DataKey.loginFacebook ) == true ||
             CustomPlayerPrefs.GetBoolData( LANVAREX.DataKey.loginEvleno ) == true )
        {
            faceBookLogin.gameObject.SetActive( false );
            joinGalreLor.gameObject.SetActive( false );

            if ( CustomPlayerPrefs.GetBoolData( LANVAREX.DataKey.loginEvleno ) == true )
            {
                // Passes the guest button, which EvlenoLoginRequest hides through its argument.
                EvlenoLoginRequest( joinGalreLor.gameObject );
            }
            else if ( CustomPlayerPrefs.GetBoolData( LANVAREX.DataKey.loginFacebook ) == true )
            {
                GetSRushGameInfoStart();
            }
        }
        else
        {
            faceBookLogin.gameObject.SetActive( true );
            UIEventListener.Get( faceBookLogin.gameObject ).onClick = FaceBookLoginRequest;
            
            joinGalreLor.gameObject.SetActive( true );
            UIEventListener.Get( joinGalreLor.gameObject ).onClick = EvlenoLoginRequest;
        }
    }



    /// <summary>
    /// Declining opens a two-button popup: the first button quits the application, the second
    /// reopens the terms panel.
    /// </summary>
    private void PromiseCancel( GameObject go )
    {
        technoPromiseParent.SetActive( false );

        if ( noticePanel != null )
        {
            noticePanel.HideWebView(); 
        }
        
        UnitySingleton<PopupController>.instance.ShowPopup( POPUP_BUTTON_TYPE.DOUBLE,
            CancelEventPromiseOk, CancelEventPromiseCancel, 20, 21 );
    }


    private void CancelEventPromiseOk( GameObject go )
    {
        Application.Quit();
    }



    private void CancelEventPromiseCancel( GameObject go )
    {
        technoPromiseParent.SetActive( true );
    }



    /// <summary>
    /// Opens the privacy page for the current language. Other languages open nothing.
    /// </summary>
    private void PromiseCenter( GameObject go )
    {
        switch ( UnitySingleton<CountryController>.instance.Language )
        {
            case CountryController.LanguageType.KOREAN:
                Application.OpenURL( "http://privacy.example/PrivatePolicy/index" );
                break;

            case CountryController.LanguageType.ENGLISH:
                Application.OpenURL( "http://privacy.example/PrivatePolicy/index_en" );
                break;
            
            default:
                break;
        }
    }



    /// <summary>
    /// The object passed in is hidden, so callers must pass a live object. Guest login clears the
    /// in-memory Facebook state and hides the Facebook button.
    /// </summary>
    private void EvlenoLoginRequest( GameObject go )
    {
        go.SetActive( false );
        isEvlenoLogin = true;
        facebookOauth = string.Empty;
        isFacebookLogin = false;
        faceBookLogin.gameObject.SetActive( false );

        // Both flags are needed to skip the choice. loginEvleno alone only means the choice
        // screen was reached before.
        if ( CustomPlayerPrefs.GetBoolData( LANVAREX.DataKey.loginEvleno ) == true &&
            CustomPlayerPrefs.GetBoolData( LANVAREX.DataKey.firstOrPressUserConfirm ) == true )
        {
            GetSRushGameInfoStart();
        }
        else
        {
            CustomPlayerPrefs.SetBool( LANVAREX.DataKey.loginEvleno, true );
            changeDeviceSelectRoot.SetActive( true );
        }
    }



    /// <summary>
    /// Shows the loader, then reaches FacebookInitSuccess either directly, when already
    /// initialized, or through the manager's callbacks.
    /// </summary>
    private void FaceBookInit()
    {
        UnitySingleton<UIManager>.instance.ShowPanel( UI_PANEL.LITTLE_LOADING_PANEL, false );

        if ( UnitySingleton<FacebookManager>.instance.IsInitilized == true )
        {
            FacebookInitSuccess();
        }
        else
        {
            UnitySingleton<FacebookManager>.instance.FaceBookInit( 
                FacebookInitSuccess, FacebookInitFail ); 
        }
    }

    

    /// <summary>
    /// Hands back to FaceBookLoginRequest to continue the login after initialization. The button is
    /// shown only when no Facebook login has been saved.
    /// </summary>
    private void FacebookInitSuccess()
    {
        UnitySingleton<UIManager>.instance.LoadingPanelHide();

        if ( CustomPlayerPrefs.GetBoolData( LANVAREX.DataKey.loginFacebook ) == false )
        {
            faceBookLogin.gameObject.SetActive( true );
        }

        FaceBookLoginRequest( faceBookLogin.gameObject );
    }



    /// <summary>
    /// Hides the loader and asks whether to retry initialization or quit.
    /// </summary>
    private void FacebookInitFail()
    {
        UnitySingleton<UIManager>.instance.LoadingPanelHide();
        UnitySingleton<PopupController>.instance.ShowPopup(
                POPUP_BUTTON_TYPE.DOUBLE, RepeatLoginOk, RepeatLoginCancel, 0, ( int )UITITLE_TEXT.FACEBOOK_INIT_FAIL );
    }



    private void RepeatLoginOk( GameObject go )
    {
        FaceBookInit();
    }



    private void RepeatLoginCancel( GameObject go )
    {
        Application.Quit();
    }



    /// <summary>
    /// An uninitialized manager goes through FaceBookInit first, and an existing session skips the
    /// request. While a request is pending the button collider is off; FacebookLoginFail or a
    /// failed user check turns it back on.
    /// </summary>
    private void FaceBookLoginRequest( GameObject go )
    {
        if ( UnitySingleton<FacebookManager>.instance.IsInitilized == true )
        {
            if ( UnitySingleton<FacebookManager>.instance.IsLoginState == true )
            {
                FacebookLoginSuccess();
            }
            else
            {
                UnitySingleton<FacebookManager>.instance.FaceBookLoginRequest(
                    FacebookLoginSuccess, FacebookLoginFail );
                faceBookLogin.GetComponent<BoxCollider>().enabled = false; 
            }
        }
        else
        {
            FaceBookInit();
        }
    }



    /// <summary>
    /// Saves the Facebook flag and makes sure a device ID exists, generating and saving one when
    /// none is stored. The SDK user id is saved as the Facebook id and sent with the server check.
    /// </summary>
    private void FacebookLoginSuccess()            
    {
        CustomPlayerPrefs.SetBool( LANVAREX.DataKey.loginFacebook, true );
        userDeviceID = CustomPlayerPrefs.GetStringData( LANVAREX.NetworkDataKey.devices_id );
        if( UtilManager.StringNullCheck( userDeviceID ) == true )
        {
            GenerateDeviceKey();
            CustomPlayerPrefs.SetStringData( LANVAREX.NetworkDataKey.devices_id, userDeviceID );
        }

        facebookOauth = FB.UserId;
        CustomPlayerPrefs.SetStringData( LANVAREX.NetworkDataKey.facebook_oauth, facebookOauth );
        isFacebookLogin = true;  
        Singleton<NetworkTableController>.instance.UserChk(
            userDeviceID, facebookOauth, FacebookUserChkCallBack );
    }



    /// <summary>
    /// A response containing the character 1 anywhere is treated as an existing account, whose
    /// tutorials TutorialPass marks done. The flow then clears isEvlenoLogin and continues into
    /// GetSRushGameInfoStart, which checks the user again with the saved ids.
    /// </summary>
    private void FacebookUserChkCallBack( string ret_code, string data )
    {
        if ( ret_code == "RET_OK" )
        {
            if ( data.Contains( "1" ) == true )
            {
                TutorialPass();
            }

            faceBookLogin.gameObject.SetActive( false );
            joinGalreLor.gameObject.SetActive( false ); 

            isEvlenoLogin = false;
            GetSRushGameInfoStart();
        }
        else
        {
            // Only a connection error gets a message. Any error turns the login button's collider
            // back on so sign-in can be retried.
            faceBookLogin.GetComponent<BoxCollider>().enabled = true;
            if ( data.Contains( "E_TB_CONNECTION" ) == true )
            {
                UnitySingleton<PopupController>.instance.ShowPopup(
                    POPUP_BUTTON_TYPE.SINGLE, null, null, 22, 23 );
                return;
            }
        }
    }



    private void FacebookLoginFail()
    {
        faceBookLogin.GetComponent<BoxCollider>().enabled = true; 
    }



    /// <summary>
    /// Marks every tutorial key complete, sets TutorialAllClear to 1, records stars for six stage
    /// IDs and saves the last of them as the final cleared stage, so MoveLobby skips the tutorial
    /// route. Used for accounts that already exist on the server or are restored by device change.
    /// </summary>
    private void TutorialPass()
    {
        CustomPlayerPrefs.SetBool( LANVAREX.TutorialKey.Act01_TutorialGameComplete, true );
        CustomPlayerPrefs.SetBool( LANVAREX.TutorialKey.Act01_TutorialLobbyComplete, true );

        CustomPlayerPrefs.SetBool( LANVAREX.TutorialKey.Act02_TutorialGameComplete, true );
        CustomPlayerPrefs.SetBool( LANVAREX.TutorialKey.Act02_TutorialLobbyComplete, true );

        CustomPlayerPrefs.SetBool( LANVAREX.TutorialKey.Act03_TutorialGameComplete, true );
        CustomPlayerPrefs.SetBool( LANVAREX.TutorialKey.Act03_TutorialLobbyComplete, true );

        CustomPlayerPrefs.SetBool( LANVAREX.TutorialKey.Act04_TutorialGameComplete, true );
        CustomPlayerPrefs.SetBool( LANVAREX.TutorialKey.Act04_TutorialLobbyArmorCreateComplete, true );
        CustomPlayerPrefs.SetBool( LANVAREX.TutorialKey.Act04_TutorialLobbyArmorEquipComplete, true );
        CustomPlayerPrefs.SetBool( LANVAREX.TutorialKey.Act04_TutorialLobbyComplete, true );

        CustomPlayerPrefs.SetBool( LANVAREX.TutorialKey.Act05_TutorialGameComplete, true );
        CustomPlayerPrefs.SetBool( LANVAREX.TutorialKey.Act05_TutorialLobbyComplete, true );
        CustomPlayerPrefs.SetBool( LANVAREX.TutorialKey.Act05_TutorialWeaponUpgradeComplete, true );

        CustomPlayerPrefs.SetBool( LANVAREX.TutorialKey.Act06_NoticeComplete, true );
        CustomPlayerPrefs.SetBool( LANVAREX.TutorialKey.Act06_TutorialCardEquipComplete, true );
        CustomPlayerPrefs.SetBool( LANVAREX.TutorialKey.Act06_TutorialCardGachaComplete, true );
        CustomPlayerPrefs.SetBool( LANVAREX.TutorialKey.Act06_TutorialLobbyComplete, true );

        CustomPlayerPrefs.SetBool( LANVAREX.TutorialKey.tutorialArmor, true );
        CustomPlayerPrefs.SetBool( LANVAREX.TutorialKey.tutorialSkillCard, true );
        CustomPlayerPrefs.SetBool( LANVAREX.TutorialKey.tutorialWeapon, true );

        CustomPlayerPrefs.SetIntData( LANVAREX.TutorialKey.TutorialAllClear, 1 );

        // Only the first of the five star flags is true for each stage recorded below.
        bool[] stageClearStarArray = new bool[5] { true, false, false, false, false };
        UnitySingleton<DataManager>.instance.StageClearStarAdd( "17000001", stageClearStarArray );
        UnitySingleton<DataManager>.instance.StageClearStarAdd( "17000002", stageClearStarArray );
        UnitySingleton<DataManager>.instance.StageClearStarAdd( "17000003", stageClearStarArray );
        UnitySingleton<DataManager>.instance.StageClearStarAdd( "17000004", stageClearStarArray );
        UnitySingleton<DataManager>.instance.StageClearStarAdd( "17000005", stageClearStarArray );
        UnitySingleton<DataManager>.instance.StageClearStarAdd( "18000001", stageClearStarArray ); 

        CustomPlayerPrefs.SetIntData( LANVAREX.DataKey.FinalClearStage, 18000001 );
    }



    /// <summary>
    /// Starts the new-player path from the device choice screen. The flag stops a second tap from
    /// starting another coroutine.
    /// </summary>
    private void FirstGameStartClicked( GameObject go )
    {
        if( isDauCalled == true )
        {
            return; 
        }

        isDauCalled = true; 
        // Saved before the server call, so EvlenoLoginRequest skips the choice on later
        // launches.
        CustomPlayerPrefs.SetBool( LANVAREX.DataKey.firstOrPressUserConfirm, true );
        StartCoroutine( "DAUAction" );
    }



    /// <summary>
    /// Waits a frame, then shows the loader and status text for half a second. It then closes both
    /// device change overlays and continues as a guest into the user check.
    /// </summary>
    IEnumerator DAUAction()
    {
        yield return new WaitForEndOfFrame();

        UnitySingleton<UIManager>.instance.ShowPanel( UI_PANEL.LITTLE_LOADING_PANEL, false );

        UnitySingleton<DataManager>.instance.SetText( stateMessage, ( int )UITITLE_TEXT.USER_DAU_SEND );
        stateMessage.gameObject.SetActive( true );

        yield return new WaitForSeconds( 0.5f );
        
        UnitySingleton<UIManager>.instance.LoadingPanelHide();

        changeDevicePanelRoot.SetActive( false );
        changeDeviceSelectRoot.SetActive( false );
        isEvlenoLogin = true;
        GetSRushGameInfoStart();
        yield break;
    }


    
    /// <summary>
    /// Marks a device change in progress, which MoveLobby and OnApplicationQuit clear. It swaps the
    /// choice buttons for the code entry panel.
    /// </summary>
    private void FlowGameStartClicked( GameObject go )
    {
        CustomPlayerPrefs.SetBool( LANVAREX.DataKey.deviceChange, true );
        firstGameStartButton.SetActive( false );
        go.SetActive( false );
        changeDevicePanelRoot.SetActive( true );
    }



    /// <summary>
    /// When an input is present, an empty code stops here; otherwise the raw text is stored in
    /// savedAs and the label is stripped of gaps and backslashes before sending. A new device ID is
    /// generated for the request, and the OK collider stays off until ChangeDeviceCallBack reports
    /// failure.
    /// </summary>
    private void ChangeDeviceOk( GameObject go )
    {
        if ( changeDeviceInput != null )
        {
            if ( UtilManager.StringNullCheck( changeDeviceLabel.text ) == false )
            {
                changeDeviceInput.savedAs = changeDeviceLabel.text;
                changeDeviceLabel.text = UtilManager.SubGap( changeDeviceLabel.text );
                changeDeviceLabel.text = changeDeviceLabel.text.Replace( "\\", string.Empty );
            }
            else
            {
                return;
            }
        }

        GenerateDeviceKey(); 
        Singleton<NetworkTableController>.instance.UserDeviceChangeCodeInput(
            userDeviceID, changeDeviceLabel.text, ChangeDeviceCallBack );
        changeDeviceOkButton.collider.enabled = false; 
    }



    /// <summary>
    /// On success the restored account skips all tutorials, the new device ID is saved, and login
    /// proceeds with the stored Facebook id. On failure the OK button is re-enabled; connection and
    /// code errors get popups, and other errors show nothing.
    /// </summary>
    private void ChangeDeviceCallBack( string ret_code, string data )
    {
        if ( ret_code == "RET_OK" )
        {
            facebookOauth = string.Empty;
            isEvlenoLogin = true;
            technoOkButton.gameObject.SetActive( false );
            isFacebookLogin = false;
            faceBookLogin.gameObject.SetActive( false );
            changeDevicePanelRoot.SetActive( false );
            changeDeviceSelectRoot.SetActive( false );
            TutorialPass();
            CustomPlayerPrefs.SetStringData( LANVAREX.NetworkDataKey.devices_id, userDeviceID );
            Singleton<NetworkTableController>.instance.UserLogin(
                userDeviceID, CustomPlayerPrefs.GetStringData( LANVAREX.NetworkDataKey.facebook_oauth ), UserLoginCallBack );
        }
        else
        {
            changeDeviceOkButton.collider.enabled = true; 

            if ( data.Contains( "E_TB_CONNECTION" ) == true )
            {
                UnitySingleton<PopupController>.instance.ShowPopup(
                    POPUP_BUTTON_TYPE.SINGLE, null, null, 22, 23 );
            }
            else if ( data.Contains( "E_OUTPUT_KEY" ) == true )
            {
                UnitySingleton<PopupController>.instance.ShowPopup(
                    POPUP_BUTTON_TYPE.SINGLE, 0, 13000015 ); 
            }
        }
    }



    /// <summary>
    /// Returns to the two choice buttons, the first-start button and the device change button.
    /// </summary>
    private void ChangeDeviceCancel( GameObject go )
    {
        firstGameStartButton.SetActive( true );
        flowGameStartButton.SetActive( true );
        changeDevicePanelRoot.SetActive( false );
    }



    /// <summary>
    /// Closes the code panel and shows the login buttons instead of the choice buttons.
    /// </summary>
    public void ChangeDeviceRealCancel( GameObject go )
    {
        changeDevicePanelRoot.SetActive( false );
        joinGalreLor.gameObject.SetActive( true );
        faceBookLogin.gameObject.SetActive( true );
    }



    public override void OnDestroy()
    {
        base.OnDestroy();
    }



    /// <summary>
    /// Shared entry into the server check. Any pending NetworkProtocolStart is cancelled before a
    /// new one is scheduled, so several calls within one second lead to a single check one second
    /// after the last call.
    /// </summary>
    private void GetSRushGameInfoStart()
    {
        stateMessage.gameObject.SetActive( true );
        stateMessage.text = UnitySingleton<DataManager>.instance.GetText( ( int )UITITLE_TEXT.USER_CHECK );
        NGUIHelper.ResetUITween( stateMessage.GetComponent<TweenAlpha>(), true, false, 0.0f, true );
        

        UnitySingleton<UIManager>.instance.ShowPanel( UI_PANEL.LITTLE_LOADING_PANEL, false );

        if( IsInvoking( "NetworkProtocolStart" ) == true )
        {
            CancelInvoke( "NetworkProtocolStart" ); 
        }

        Invoke( "NetworkProtocolStart", 1.0f );
    }



    /// <summary>
    /// The device ID comes from memory, then from saved prefs, and is generated only when both are
    /// empty. A generated ID is not saved here; UserJoinCallBack or ChangeDeviceCallBack saves it
    /// later.
    /// </summary>
    private void NetworkProtocolStart()
    {
        UnitySingleton<UIManager>.instance.LoadingPanelHide();
        stateMessage.gameObject.SetActive( true );
        UnitySingleton<DataManager>.instance.SetText( stateMessage, ( int )UITITLE_TEXT.USER_DAU_CHECK );

        if ( UtilManager.StringNullCheck( userDeviceID ) == true )
        {
            userDeviceID = CustomPlayerPrefs.GetStringData( LANVAREX.NetworkDataKey.devices_id );
            if ( UtilManager.StringNullCheck( userDeviceID ) == true )
            {
                GenerateDeviceKey();
            }
        }
        Singleton<NetworkTableController>.instance.UserChk(
            userDeviceID, CustomPlayerPrefs.GetStringData( LANVAREX.NetworkDataKey.facebook_oauth ), UserChkCallBack );
    }



    /// <summary>
    /// Builds the ID from the platform device identifier plus 19 characters drawn from
    /// randDeviceKey. Each call makes a new suffix and overwrites userDeviceID as well as returning
    /// it. If a draw throws, the first letter is used for that position.
    /// </summary>
    private string GenerateDeviceKey()
    {
        string randomGenerateKey = string.Empty;

        for ( int i = 0; i < randDeviceKey.Length; i++ )
        {
            try
            {
                randomGenerateKey += randDeviceKey[MathHelper.GetProbability( 0, randDeviceKey.Length - 1 ) ];
            }
            catch
            {
                randomGenerateKey += randDeviceKey[0];
            }
        }

        userDeviceID = string.Empty;


        userDeviceID = SystemInfo.deviceUniqueIdentifier;
        userDeviceID += randomGenerateKey;

        return userDeviceID;
    }



    /// <summary>
    /// A response containing the character 1 means the user exists and goes to login. Any other
    /// success response, or E_NULL_POST, marks a new player and opens region selection. A
    /// connection error offers retry or quit, and other errors get no response.
    /// </summary>
    private void UserChkCallBack( string ret_code, string data )
    {
        if ( ret_code == "RET_OK" )
        {
            if ( data.Contains( "1" ) == true )
            {
                Singleton<NetworkTableController>.instance.UserLogin( userDeviceID,
                    CustomPlayerPrefs.GetStringData( LANVAREX.NetworkDataKey.facebook_oauth ), UserLoginCallBack );
            }
            else
            {
                OpenContrySelect();
            }
        }
        else
        {
            if ( data.Contains( "E_NULL_POST" ) == true )
            {
                OpenContrySelect();
            }
            else if ( data.Contains( "E_TB_CONNECTION" ) == true )
            {
                UnitySingleton<PopupController>.instance.ShowPopup(
                    POPUP_BUTTON_TYPE.DOUBLE, NetworkErrorOk, NetworkErrorCancel, 10, 24 );
                return;
            }
        }
    }



    /// <summary>
    /// Retries the same user check with the cached ID.
    /// </summary>
    private void NetworkErrorOk( GameObject go )
    {
        Singleton<NetworkTableController>.instance.UserChk( userDeviceID,
                    CustomPlayerPrefs.GetStringData( LANVAREX.NetworkDataKey.facebook_oauth ), UserChkCallBack );
    }


    private void NetworkErrorCancel( GameObject go )
    {
        Application.Quit();
    }



    /// <summary>
    /// A successful login starts the loading chain: audio init, table load, one-time new-mark
    /// cleanup and quest setup, then MoveLobby. A reply that the user does not exist sends the
    /// player to registration.
    /// </summary>
    private void UserLoginCallBack( string ret_code, string data )
    {
        if ( ret_code == "RET_OK" )
        {
            AudioManagerStart();
        }
        else
        {
            if ( data.Contains( "E_NO_USER" ) == true )
            {
                OpenContrySelect();
            }
            else if ( data.Contains( "E_TB_CONNECTION" ) == true )
            {
                UnitySingleton<PopupController>.instance.ShowPopup(
                    POPUP_BUTTON_TYPE.DOUBLE, LoginNetworkErrorOk, LoginNetworkErrorCancel, 0, 24 );
                return;
            }
        }
    }



    private void LoginNetworkErrorOk( GameObject go )
    {
        Singleton<NetworkTableController>.instance.UserLogin( userDeviceID,
            CustomPlayerPrefs.GetStringData( LANVAREX.NetworkDataKey.facebook_oauth ), UserLoginCallBack );
    }


    private void LoginNetworkErrorCancel( GameObject go )
    {
        Application.Quit();
    }



    /// <summary>
    /// After a successful join the device ID is saved and the user is checked again, which then
    /// finds the user and logs in. The nickname errors share one message and a popup whose button
    /// reopens the nickname panel. A connection error only re-enables OK.
    /// </summary>
    private void UserJoinCallBack( string ret_code, string data )
    {
        if ( ret_code == "RET_OK" )
        {
            UnitySingleton<DataManager>.instance.SetText( stateMessage, ( int )UITITLE_TEXT.USER_DAU_INIT ); 
            nickNamePanelRoot.SetActive( false );

            CustomPlayerPrefs.SetStringData( LANVAREX.NetworkDataKey.devices_id, userDeviceID );
            Singleton<NetworkTableController>.instance.UserChk( userDeviceID,
                CustomPlayerPrefs.GetStringData( LANVAREX.NetworkDataKey.facebook_oauth ), UserChkCallBack );
        }
        else
        {
            if ( data.Contains( "E_PLAY_USER" ) == true )
            {
                UnitySingleton<PopupController>.instance.ShowPopup(
                    POPUP_BUTTON_TYPE.SINGLE, UserJoinError, null, 0, ( int )UITITLE_TEXT.NICKNAME_ERROR_ALREADY_USE );
            }
            else if ( data.Contains( "E_NO_NICKNAME" ) == true )
            {
                UnitySingleton<PopupController>.instance.ShowPopup(
                    POPUP_BUTTON_TYPE.SINGLE, UserJoinError, null, 0, ( int )UITITLE_TEXT.NICKNAME_ERROR_ALREADY_USE );
            }
            else if ( data.Contains( "E_NO_USER_KEY" ) == true )
            {
                UnitySingleton<PopupController>.instance.ShowPopup(
                    POPUP_BUTTON_TYPE.SINGLE, UserJoinError, null, 0, ( int )UITITLE_TEXT.NICKNAME_ERROR_ALREADY_USE );
            }
            else if ( data.Contains( "E_TB_CONNECTION" ) == true )
            {
                nickNameOkButton.collider.enabled = true;
                UnitySingleton<PopupController>.instance.ShowPopup(
                    POPUP_BUTTON_TYPE.SINGLE, null, null, 22, 23 );
            }
        }
    }


    /// <summary>
    /// Reopening the panel also clears the name field and re-enables OK.
    /// </summary>
    private void UserJoinError( GameObject go )
    {
        UserJoinCreateNickName();
        UnitySingleton<DataManager>.instance.SetText( stateMessage, ( int )UITITLE_TEXT.NICKNAME_ERROR_ALREADY_USE );
    }



    /// <summary>
    /// Also reached from CountryPopupOk after the region and flag are confirmed.
    /// </summary>
    private void UserJoinCreateNickName()
    {
        UnitySingleton<UIManager>.instance.LoadingPanelHide();
        countrySelectPanel.SetActive( false );
        nickNamePanelRoot.SetActive( true );
        nickNameLabel.text = string.Empty;
        nickNameOkButton.collider.enabled = true; 
    }



    /// <summary>
    /// Gaps are trimmed and an empty name is ignored before the other characters are stripped. A
    /// fresh device ID is generated for the join, and OK stays disabled until a connection error or
    /// UserJoinError turns it back on.
    /// </summary>
    private void UserJoinNickNameOk( GameObject go )
    {
        nickNameLabel.text = UtilManager.SubGap( nickNameLabel.text );
        if ( UtilManager.StringNullCheck( nickNameLabel.text ) == true )
        {
            return;
        }

        nickNameLabel.text = nickNameLabel.text.Replace( "\\", string.Empty );
        nickNameLabel.text = nickNameLabel.text.Replace( "\\n", string.Empty );
        nickNameLabel.text = nickNameLabel.text.Replace( "\n", string.Empty ); 
        nickNameLabel.text = nickNameLabel.text.Replace( "\\t", string.Empty );
        nickNameLabel.text = nickNameLabel.text.Replace( "\t", string.Empty );
        nickNameLabel.text = nickNameLabel.text.Replace( " ", string.Empty );

        GenerateDeviceKey(); 
        Singleton<NetworkTableController>.instance.UserJoin( userDeviceID,
            CustomPlayerPrefs.GetStringData( LANVAREX.NetworkDataKey.facebook_oauth ), nickNameLabel.text, UserJoinCallBack );
        nickNameOkButton.collider.enabled = false; 
    }


    /// <summary>
    /// Declining nickname entry quits the application.
    /// </summary>
    private void UserJoinNickNameCancel( GameObject go )
    {
        Application.Quit(); 
    }



    private void NetMessageOk( GameObject go )
    {
        
    }




    /// <summary>
    /// Audio initialization must finish before tables load. AudioInitComplete starts that next
    /// step.
    /// </summary>
    private void AudioManagerStart()
    {
        UnitySingleton<AudioManager>.instance.AudioManagerInitialize( AudioInitComplete );
    }



    private void AudioInitComplete()
    {
        StartCoroutine( "TableInfoLoad" );
    }



    /// <summary>
    /// Half-second pauses let the status text show before the table load starts. TableLoadComplete
    /// resumes the chain.
    /// </summary>
    IEnumerator TableInfoLoad()
    {
        yield return new WaitForSeconds( 0.5f );

        UnitySingleton<UIManager>.instance.ShowPanel( UI_PANEL.LITTLE_LOADING_PANEL, false );
        stateMessage.gameObject.SetActive( true );
        UnitySingleton<DataManager>.instance.SetText( stateMessage, ( int )UITITLE_TEXT.USER_DAU_SEND ); 

        yield return new WaitForSeconds( 0.5f );

        UnitySingleton<DataManager>.instance.TableLoadFromTitle( TableLoadComplete );
    }



    private void TableLoadComplete()
    {
        StartCoroutine( "TableInfoLoadComplete" ); 
    }



    /// <summary>
    /// New marks are cleared only once for the saved data, guarded by OnlyOnceNewMarkRemoveConfirm.
    /// QuestInfoInit runs on every login.
    /// </summary>
    IEnumerator TableInfoLoadComplete()
    {
        UnitySingleton<DataManager>.instance.SetText( stateMessage, ( int )UITITLE_TEXT.USER_DAU_TABLE_LOAD_SUCESS ); 

        yield return new WaitForSeconds( 0.5f );
        
        UnitySingleton<UIManager>.instance.LoadingPanelHide();
        stateMessage.gameObject.SetActive( false );

        if( CustomPlayerPrefs.GetBoolData( LANVAREX.DataKey.OnlyOnceNewMarkRemoveConfirm ) == false )
        {
            CustomPlayerPrefs.SetBool( LANVAREX.DataKey.OnlyOnceNewMarkRemoveConfirm, true );
            UnitySingleton<NewMarkController>.instance.CloseInventoryPanelNewMark();

            List<NetworkPacketProtocol.CUserCharList> characterList = UnitySingleton<NetworkTableHelper>.instance.GetAllUseCharacter();
            if ( characterList != null && characterList.Count > 0 )
            {
                List<LANVAREX.SkillInfo> skillInfoList = new List<LANVAREX.SkillInfo>();
                skillInfoList.Clear();
                for ( int i = 0; i < characterList.Count; i++ )
                {
                    switch ( characterList[i].char_id )
                    {
                        case "3010001":
                            skillInfoList = UnitySingleton<DataManager>.instance.GetSkillInfoList( LANVAREX.PlayerCharacterType.joun );
                            break;

                        case "3020001":
                            skillInfoList = UnitySingleton<DataManager>.instance.GetSkillInfoList( LANVAREX.PlayerCharacterType.kuwan );
                            break;

                        case "3030001":
                            skillInfoList = UnitySingleton<DataManager>.instance.GetSkillInfoList( LANVAREX.PlayerCharacterType.jangbi );
                            break;

                        case "3040001":
                            skillInfoList = UnitySingleton<DataManager>.instance.GetSkillInfoList( LANVAREX.PlayerCharacterType.jangbi );
                            break;

                        default:
                            break;
                    }

                    // A skill's new mark is closed once the character level has reached the
                    // skill's unlock level. Example: level 12 with skills at 1, 5 and 15 closes
                    // the marks for 1 and 5. int.Parse throws if the level string is not a number.
                    int characterLevel = int.Parse( characterList[i].level );
                    for ( int j = 0; j < skillInfoList.Count; j++ )
                    {
                        if ( characterLevel >= skillInfoList[j].CharacterLevel )
                        {
                            UnitySingleton<NewMarkController>.instance.CloseSkillPanelNewMark( characterList[i].char_id, skillInfoList[j].CharacterLevel );
                        }
                    }
                }
            }
        }

        QuestInfoInit();
    }


    /// <summary>
    /// Rebuilds the saved quest state from the quest table and the server's finished list. IDs are
    /// sorted in ascending order and finished ones are recorded as complete and dropped. The
    /// smallest remaining ID becomes the current quest with progress 0, and the rest are saved as
    /// waiting quests with progress 0 and their maximums. Example: 101, 102 and 103 with 101
    /// finished give current 102 and waiting 103.
    /// </summary>
    private void QuestInfoInit()
    {
        UnitySingleton<UIManager>.instance.ShowPanel( UI_PANEL.LITTLE_LOADING_PANEL, false );

        DataManager questTable = UnitySingleton<DataManager>.instance;
        List<int> allQuestList = new List<int>();

        foreach ( int questKey in questTable.GETQuestTable.Keys )
        {
            allQuestList.Add( questKey );
        }

        allQuestList.Sort();

        List<NetworkPacketProtocol.CUserEndQuest> completeQuestList = UnitySingleton<NetworkTableHelper>.instance.GetEndQuestList();
        if ( completeQuestList != null && completeQuestList.Count > 0 )
        {
            for( int i = 0; i < completeQuestList.Count; i++ )
            {
                int completeQuestID = int.Parse( completeQuestList[i].quest_id );
                CustomPlayerPrefs.SetIntData( string.Format( LANVAREX.DataKey.QuestCompleteID, completeQuestID ), completeQuestID );
                CustomPlayerPrefs.DeleteRegistKey( string.Format( LANVAREX.DataKey.QuestWaitID, completeQuestID ) );
                allQuestList.Remove( completeQuestID );
            }   
        }

        // A nonzero saved obtained-item value sets QuestNew and drops the list entry whose ID
        // equals that value.
        for ( int i = 0; i < allQuestList.Count; i++ )
        {
            int questItemKey = CustomPlayerPrefs.GetIntData( string.Format( LANVAREX.DataKey.QuestCompleteObtainedItem, allQuestList[i] ) );
            if ( questItemKey != 0 )
            {
                CustomPlayerPrefs.SetBool( LANVAREX.DataKey.QuestNew, true );
                CustomPlayerPrefs.DeleteRegistKey( string.Format( LANVAREX.DataKey.QuestWaitID, questItemKey ) );
                allQuestList.Remove( questItemKey );
            }
        }

        // Cleared first, so that when no quests remain no current quest stays saved.
        CustomPlayerPrefs.DeleteRegistKey( LANVAREX.DataKey.QuestCurrentID );

        if ( allQuestList != null && allQuestList.Count != 0 )
        {
            int currentQuestID = allQuestList[0];
            CustomPlayerPrefs.SetIntData( LANVAREX.DataKey.QuestCurrentID, currentQuestID );
            CustomPlayerPrefs.SetIntData( LANVAREX.DataKey.QuestCurrentAchieveCurrent, 0 );
            CustomPlayerPrefs.SetIntData( LANVAREX.DataKey.QuestCurrentAchieveMax, questTable.GETQuestTable[currentQuestID].questAchieveMax );
            CustomPlayerPrefs.SetIntData( LANVAREX.DataKey.QuestCurrentRewardID, questTable.GETQuestTable[currentQuestID].questReward );
            allQuestList.Remove( currentQuestID );

            for ( int i = 0; i < allQuestList.Count; i++ )
            {
                CustomPlayerPrefs.SetIntData( string.Format( LANVAREX.DataKey.QuestWaitID, allQuestList[i] ), allQuestList[i] );
                CustomPlayerPrefs.SetIntData( string.Format( LANVAREX.DataKey.QuestWaitAchieveCurrent, allQuestList[i] ), 0 );
                CustomPlayerPrefs.SetIntData( string.Format( LANVAREX.DataKey.QuestWaitAchieveMax, allQuestList[i] ), questTable.GETQuestTable[allQuestList[i]].questAchieveMax );
            }
        }

        UnitySingleton<UIManager>.instance.LoadingPanelHide();
        MoveLobby();
    }



    /// <summary>
    /// The Facebook flag wins when both login flags are set.
    /// </summary>
    private void MoveLobby()
    {
        UnitySingleton<AudioManager>.instance.StopNoAssetBundleBGM();

        if ( isFacebookLogin == true )
        {
            CustomPlayerPrefs.SetBool( LANVAREX.DataKey.loginFacebook, true );
        }
        else if( isEvlenoLogin == true )
        {
            CustomPlayerPrefs.SetBool( LANVAREX.DataKey.loginEvleno, true );
        }
        CustomPlayerPrefs.SetBool( LANVAREX.DataKey.deviceChange, false );

        stateMessage.gameObject.SetActive( false );

        // Capacity is 30 for one character plus 10 for each extra character: three characters give
        // 30 + 10 * 2 = 50.
        int defaultFriendCapacity 
             = 30
             + 10
             * ( UnitySingleton<NetworkTableHelper>.instance.GetUseCharacterCount() - 1 );
       
        CustomPlayerPrefs.SetIntData( LANVAREX.DataKey.friendMaxSize, defaultFriendCapacity );

        // Cartoons not yet shown lead to the cartoon scene. If they were shown and all tutorials
        // are clear, the player goes to the lobby; otherwise the tutorial save point decides.
        if ( CustomPlayerPrefs.GetBoolData( LANVAREX.DataKey.DisplayedCartoons ) == true )
        {
            if( CustomPlayerPrefs.GetIntData( LANVAREX.TutorialKey.TutorialAllClear ) == 1 )
            {
                UnitySingleton<UIStateManager>.instance.ActionEvent( UIStateManager.UI_ACTION.ACTION_NEXT_LOBBY );
            }
            else
            {
                UnitySingleton<TutorialSavePointController>.instance.TutorialCompleteComnfirm();
            }
        }
        else
        {
            UnitySingleton<UIStateManager>.instance.ActionEvent( UIStateManager.UI_ACTION.ACTION_NEXT_CARTOON );
        }
    }



    /// <summary>
    /// A device change in progress is cleared on quit, so it is not kept across launches.
    /// </summary>
    void OnApplicationQuit()
    {
        CustomPlayerPrefs.SetBool( LANVAREX.DataKey.deviceChange, false );
    }
}
