/*
 * Shows a web page in a UniWebView component over the panel, with close and check buttons.
 * OnlyOnceInitialize measures the screen height of topSprite once and stores it in preferences.
 * ShowWebView reads that value as the view's bottom inset, reuses or adds the component, and
 * starts the load. OnLoadComplete then shows the buttons and the view. Every close path (close
 * click, page close request, TimeOut, OnDestroy) goes through HideWebView. HideWebView runs the
 * close callback, unsubscribes and destroys the component, and the first three paths then call
 * AnimationEndSuccess.
 */
using UnityEngine;
using LANVAREX;

public class UINoticePanel : UIPanelBase
{
    public enum NoticeWindowType
    {
        Promise,
        Notice_Title,
        Notice_Lobby,
        Notice_Maintenance,
        CodeInput,
        CustomerCenter,
        Vpreca,
        Banner,
        None
    }

    public GameObject topSprite;
    public GameObject closeButton;
    public UILabel closeButtonLabel;
    public GameObject checkButton;
    public UILabel checkButtonLabel;

    /// <summary>
    /// Toggled by each CheckClick and saved under NoticePanelShowConfirm. It starts false for every
    /// new panel instance, whatever was saved before.
    /// </summary>
    private bool isCheckResult = false;
    private UniWebView _webView;
    /// <summary>
    /// Each callback runs once and is then cleared: closeResponse in HideWebView, loadedResponse
    /// after a successful load.
    /// </summary>
    private System.Action closeResponse = null;
    private System.Action loadedResponse = null;

    /// <summary>
    /// Chooses check-button visibility, timeout cancelling and failure handling in OnLoadComplete.
    /// </summary>
    private NoticeWindowType noticeWindowType = NoticeWindowType.Notice_Title;
    private int resultSize;
    /// <summary>
    /// Read only when ShowWebView runs, so ShowToolBar must be called before it.
    /// </summary>
    private bool isShowToolBarActivate = false;

    /// <summary>
    /// Left empty; the panel closes through CloseClick, OnWebViewShouldClose or TimeOut instead.
    /// </summary>
    protected override void PopupClose(GameObject go)
    {
    }

    public override void Awake_Init()
    {
        base.Awake_Init();
        UnitySingleton<DataManager>.instance.SetText(closeButtonLabel, 38);
        UnitySingleton<DataManager>.instance.SetText(checkButtonLabel, 39);
    }

    public override void Init()
    {
        base.Init();
    }

    public void ShowToolBar(bool isActive)
    {
        isShowToolBarActivate = isActive;
    }

    public void OnlyOnceInitialize()
    {
        topSprite.SetActive(false);
        // A stored 0 counts as not yet measured, so a measured height of 0 is measured again on
        // the next call.
        if(CustomPlayerPrefs.GetIntData("BottomSpriteSize") == 0)
        {
            Vector3 pos = UnitySingleton<UIManager>.instance.GETCaemra.WorldToScreenPoint(topSprite.transform.position);
            CustomPlayerPrefs.SetIntData("BottomSpriteSize",(int)pos.y);
        }
        resultSize = CustomPlayerPrefs.GetIntData("BottomSpriteSize");
    }

    /// <summary>
    /// Runs only if a CustomerCenter page has not finished loading within 10 seconds. It tears down
    /// the view, closes the panel and shows the disconnect popup.
    /// </summary>
    void TimeOut()
    {
        UnitySingleton<UIManager>.instance.LoadingPanelHide();
        HideWebView();
        AnimationEndSuccess();
        UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.SINGLE, null, null, TEXT_ALIGN_TYPE.RIGHT_ALIGN, TEXT.TEXT_MESSAGE_DISCONNECT);
    }

    public void ShowWebView(NoticeWindowType showType, string url, System.Action destroyResponse = null, System.Action loadResponse = null)
    {
        if(showType == NoticeWindowType.CustomerCenter)
        {            
            // Cancelling first restarts the 10-second window on a repeated open, so two timeouts
            // are never pending at once.
            if(IsInvoking("TimeOut"))
            {
                CancelInvoke("TimeOut");
            }
            Invoke("TimeOut", 10f);
        }
        resultSize = CustomPlayerPrefs.GetIntData("BottomSpriteSize");
        noticeWindowType = showType;
        UnitySingleton<UIManager>.instance.ShowPanel(UI_PANEL.LITTLE_LOADING_PANEL, false);
        // A null argument leaves the callback stored by an earlier call in place until that
        // callback is used.
        if(loadResponse != null)
        {
            loadedResponse = loadResponse;
        }
        if(destroyResponse != null)
        {
            closeResponse = destroyResponse;
        }  
        // All chrome stays hidden until OnLoadComplete decides what to show.
        closeButton.SetActive(false);
        topSprite.SetActive(false);
        checkButton.SetActive(false);

        // onClick is assigned, not added to, so repeated calls keep a single handler per button.
        UIEventListener.Get(closeButton).onClick = CloseClick;
        UIEventListener.Get(checkButton).onClick = CheckClick;
        // Handlers are subscribed only when the component is newly added. HideWebView unsubscribes
        // and destroys it, so each component gets exactly one set of subscriptions.
        _webView = gameObject.GetComponent<UniWebView>();
        if (_webView == null) {
            _webView = gameObject.AddComponent<UniWebView>();
            _webView.OnReceivedMessage += OnReceivedMessage;
            _webView.OnLoadComplete += OnLoadComplete;
            _webView.OnWebViewShouldClose += OnWebViewShouldClose;
            _webView.OnEvalJavaScriptFinished += OnEvalJavaScriptFinished;
            _webView.InsetsForScreenOreitation += InsetsForScreenOreitation;
        }
        _webView.insets = new UniWebViewEdgeInsets(0,0, resultSize, 0);
        _webView.url = url;
        _webView.Load();

        if (_webView != null && isShowToolBarActivate) {
            _webView.ShowToolBar(true);
        }
    }
    
    public void HideWebView() {
        if (_webView != null) {
            if (closeResponse != null) {
                closeResponse();
                closeResponse = null;
            }
            _webView.Hide();
            _webView.OnReceivedMessage -= OnReceivedMessage;
            _webView.OnLoadComplete -= OnLoadComplete;
            _webView.OnWebViewShouldClose -= OnWebViewShouldClose;
            _webView.OnEvalJavaScriptFinished -= OnEvalJavaScriptFinished;
            _webView.InsetsForScreenOreitation -= InsetsForScreenOreitation;
            Destroy(_webView);
            _webView = null;
        }
    }
    
    void OnLoadComplete(UniWebView webView, bool success, string errorMessage) {
        // On failure the loader is still hidden but the view is never shown. The close button is
        // shown, except for CustomerCenter, whose timeout closes the panel.
        UnitySingleton<UIManager>.instance.LoadingPanelHide();
        if (success) {
            // Only Notice_Title shows the check button. The first group also cancels TimeOut,
            // which is only ever scheduled for CustomerCenter.
            switch(noticeWindowType)
            {
                case NoticeWindowType.Promise:
                case NoticeWindowType.CodeInput:
                case NoticeWindowType.CustomerCenter:
                if(IsInvoking("TimeOut"))
                {
                    CancelInvoke("TimeOut");
                }
                    checkButton.SetActive(false);
                    break;
                case NoticeWindowType.Notice_Title:
                    checkButton.SetActive(true);
                    break;
                case NoticeWindowType.Notice_Lobby:
                    checkButton.SetActive(false);
                    break;
                case NoticeWindowType.Notice_Maintenance:
                    checkButton.SetActive(false);
                    break;
                case NoticeWindowType.Vpreca:
                    checkButton.SetActive(false);
                    break;
                case NoticeWindowType.Banner:
                    checkButton.SetActive(false);
                    break;
            }
            closeButton.SetActive(true);
            topSprite.SetActive(true);
            webView.Show();
            if(loadedResponse != null)
            {
                loadedResponse();
                loadedResponse = null;
            }
        } else {
            Debug.Log("Something wrong in webview loading: " + errorMessage);
            if (noticeWindowType != NoticeWindowType.CustomerCenter)
            {
                closeButton.SetActive(true);
                topSprite.SetActive(true);
            }
        }
    }
    
    void OnReceivedMessage(UniWebView webView, UniWebViewMessage message) {
        if (webView != null)
        {
            Debug.Log("Is Not Null WebView");
        }
    }
    
    /// <summary>
    /// Accepts a close request only from the current view. It then hides the buttons, tears the
    /// view down and ends the panel.
    /// </summary>
    bool OnWebViewShouldClose(UniWebView webView) {
        if (webView == _webView) {
            closeButton.SetActive(false);
            topSprite.SetActive(false);
            checkButton.SetActive(false);
            HideWebView();
            AnimationEndSuccess();
            return true;
        }
        return false;
    }    
    void CloseClick(GameObject go)
    {
        HideWebView();
        AnimationEndSuccess();
    }
    void CheckClick(GameObject go)
    {
        isCheckResult = !isCheckResult;
        CustomPlayerPrefs.SetBool("NoticePanelShowConfirm", isCheckResult);
    }    

    void OnEvalJavaScriptFinished(UniWebView webView, string result) {
        if (result != string.Empty)
        {
            Debug.Log(string.Format("result is = {0}",result));
        }
    }

    /// <summary>
    /// Both orientations get the same bottom inset, re-read from preferences on each change.
    /// </summary>
    UniWebViewEdgeInsets InsetsForScreenOreitation(UniWebView webView, UniWebViewOrientation orientation) {
        resultSize = CustomPlayerPrefs.GetIntData("BottomSpriteSize");
        return new UniWebViewEdgeInsets(0,0, resultSize, 0);
    }
    /// <summary>
    /// Cancelling TimeOut stops it from firing on a destroyed panel. HideWebView also still runs
    /// any pending closeResponse.
    /// </summary>
    public override void OnDestroy()
    {
        if(IsInvoking("TimeOut"))
        {
            CancelInvoke("TimeOut");
        }
        HideWebView();       
        base.OnDestroy();        
    }
}
