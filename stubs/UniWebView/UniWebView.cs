// Stand-in for UniWebView (web view plug-in): UniWebView, UniWebViewMessage, UniWebViewEdgeInsets. Load reports the page loaded;
// nothing is drawn. UniWebViewOrientation is the project's own (002_LANVAREX/src).
using UnityEngine;

public struct UniWebViewMessage
{
}

public class UniWebViewEdgeInsets
{
    public int top, left, bottom, right;

    public UniWebViewEdgeInsets(int aTop, int aLeft, int aBottom, int aRight)
    {
        top = aTop;
        left = aLeft;
        bottom = aBottom;
        right = aRight;
    }
}

public class UniWebView : MonoBehaviour
{
    public delegate void LoadCompleteDelegate(UniWebView webView, bool success, string errorMessage);
    public delegate void ReceivedMessageDelegate(UniWebView webView, UniWebViewMessage message);
    public delegate bool WebViewShouldCloseDelegate(UniWebView webView);
    public delegate void EvalJavaScriptFinishedDelegate(UniWebView webView, string result);
    public delegate UniWebViewEdgeInsets InsetsForScreenOreitationDelegate(UniWebView webView, UniWebViewOrientation orientation);

    public event LoadCompleteDelegate OnLoadComplete;
    public event ReceivedMessageDelegate OnReceivedMessage;
    public event WebViewShouldCloseDelegate OnWebViewShouldClose;
    public event EvalJavaScriptFinishedDelegate OnEvalJavaScriptFinished;
    public event InsetsForScreenOreitationDelegate InsetsForScreenOreitation;

    public UniWebViewEdgeInsets insets = new UniWebViewEdgeInsets(0, 0, 0, 0);
    public string url;
    bool shown, toolBarShown;

    public void Load()
    {
        // The real plug-in reports the load after the page at url has loaded in its view; here the
        // handler runs at once, inside Load, for any url.
        if (OnLoadComplete != null)
            OnLoadComplete(this, true, null);
    }

    public void Show()
    {
        shown = true;
    }

    public void Hide()
    {
        shown = false;
    }

    public void ShowToolBar(bool animate)
    {
        toolBarShown = true;
    }
}
