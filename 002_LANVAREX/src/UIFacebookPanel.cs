/*
 * Shows a Facebook connect popup with localized texts and runs the link flow. A click shows an
 * info popup if a Facebook login is already saved; otherwise it initializes the SDK if needed and
 * then logs in. On login the OAuth token is stored and a server join is requested. On RET_OK the
 * login flags are saved and the popup button quits the app; otherwise the token is cleared and an
 * error popup is shown. Clicks are locked out for five seconds after each attempt.
 */
using UnityEngine;

public class UIFacebookPanel : UIPanelBase
{
    public UILabel title;
    public UILabel info;

    public GameObject popupCloseBtn;
    public GameObject icon;
    public GameObject facebookConnectBtn;
    public UILabel facebookConnectLabel;

    /// <summary>
    /// True while a connect attempt is locked out; clicks are ignored until Update clears it or
    /// OnEnable resets it.
    /// </summary>
    private bool isButtonEnable;

    private float currentStopTime;
    /// <summary>
    /// Lockout length in seconds.
    /// </summary>
    private float maxStopTime = 5;

    protected override void PopupClose(GameObject go)
    {
        // 팝업 닫기버튼 누를 시 밑에 타켓으로 되어있는 함수 실행(같은 팝업에 해당함수가 여러개 있을 때 구별하기 위함)
    }

    void OnEnable()
    {
        // Reopening the panel clears any lockout that is still running.
        isButtonEnable = false;
        currentStopTime = 0;
    }


    public override void Awake_Init()
    {
        base.Awake_Init();

        // Handlers and texts are set up once in Awake_Init, not on each show.
        UIEventListener.Get(popupCloseBtn).onClick = PopupCloseBtnClicked;
        UIEventListener.Get(facebookConnectBtn).onClick = FacebookConnect;

        UnitySingleton<DataManager>.instance.SetText(title, 13001385);

        // The info body is two text entries joined together.
        string infoText = UnitySingleton<DataManager>.instance.GetText(13001386);
        infoText += UnitySingleton<DataManager>.instance.GetText(13001387);
        UnitySingleton<DataManager>.instance.SetText(info, infoText);

        UnitySingleton<DataManager>.instance.SetText(facebookConnectLabel, 13001388);
    }

    public override void Init()
    {
        base.Init();
    }

    private void PopupCloseBtnClicked(GameObject go)
    {
        UnitySingleton<UIManager>.instance.HidePanel(UI_PANEL.FACEBOOK_CONNECT_PANEL);
    }

    private void FacebookConnect(GameObject go)
    {
        if (isButtonEnable)
            return;

        // A click at t = 10 s ignores further clicks until Update sees Time.time above 15 s.
        currentStopTime = Time.time;
        isButtonEnable = true;

        // A saved Facebook login only shows a popup and makes no SDK calls.
        if (CustomPlayerPrefs.GetBoolData(LANVAREX.DataKey.loginFacebook))
        {
            UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.SINGLE, null, null,
                 UnitySingleton<DataManager>.instance.GetText(13001417), UnitySingleton<DataManager>.instance.GetText(13001418),
                 string.Empty, string.Empty);
        }
        else if (UnitySingleton<FacebookManager>.instance.IsInitilized)
        {
            UnitySingleton<FacebookManager>.instance.FaceBookLoginRequest(FacebookLoginSuccess, FacebookLoginFail);
        }
        else
        {
            // Login must wait for init, so FacebookInitSuccess continues with the login request.
            UnitySingleton<FacebookManager>.instance.FaceBookInit(FacebookInitSuccess, FacebookInitFail);
        }
    }

    private void FacebookInitSuccess()
    {
        UnitySingleton<FacebookManager>.instance.FaceBookLoginRequest(FacebookLoginSuccess, FacebookLoginFail);
    }

    private void FacebookInitFail()
    {
        // Init and login failures only call RevertOriginalPos; the lockout still expires on its
        // own.
        UnitySingleton<FacebookManager>.instance.RevertOriginalPos();
    }

    private void FacebookLoginSuccess()
    {
        // The token is saved before UserFacebookJoin and cleared again if the join fails.
        CustomPlayerPrefs.SetStringData(LANVAREX.NetworkDataKey.facebook_oauth, UnitySingleton<FacebookManager>.instance.GETAouth);
        Singleton<NetworkTableController>.instance.UserFacebookJoin(FacebookJoinCallBack);
    }

    private void FacebookJoinCallBack(string ret_code, string data)
    {
        if (ret_code == "RET_OK")
        {
            // Switches the saved login mode to Facebook before the popup, whose button quits the
            // app.
            CustomPlayerPrefs.SetBool(LANVAREX.DataKey.loginEvleno, false);
            CustomPlayerPrefs.SetBool(LANVAREX.DataKey.loginFacebook, true);
            CustomPlayerPrefs.SetBool(LANVAREX.DataKey.facebookLoginState, true);

            UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.SINGLE, FacebookLoginSuccessGameQuit, null,
                                                               13001417, 13001419, string.Empty, string.Empty);
        }
        else
        {
            CustomPlayerPrefs.SetStringData(LANVAREX.NetworkDataKey.facebook_oauth, string.Empty);
            UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.SINGLE, FacebookJoinOk, null, 0,
                                                               13000028, string.Empty, string.Empty);
        }
    }

    /// <summary>
    /// The error popup's button does nothing beyond closing it.
    /// </summary>
    private void FacebookJoinOk(GameObject go)
    {

    }

    private void FacebookLoginSuccessGameQuit(GameObject go)
    {
        Application.Quit();
    }

    private void FacebookLoginFail()
    {
        UnitySingleton<FacebookManager>.instance.RevertOriginalPos();
    }

    void Update()
    {
        // The lockout ends once more than maxStopTime seconds have passed since the click.
        if (isButtonEnable && (Time.time - currentStopTime) > maxStopTime)
        {
            isButtonEnable = false;
        }
    }

    //====================================================
    // 파괴자
    //====================================================
    public override void OnDestroy()
    {
        base.OnDestroy();
    }
}
