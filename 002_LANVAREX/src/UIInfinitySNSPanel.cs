/*
 * Lets the player share an infinity-mode score to Twitter, Facebook or LINE with a screenshot.
 * Each share path hides the panel, builds the message text, stores the matching manager's feed
 * method as callBack, and starts CreateScreenshot. That coroutine waits for the end of the frame,
 * captures the screen, shows a loading panel and invokes the callback once. The feed result comes
 * back through FeedComplete, which shows a result popup three seconds later, restores alpha and
 * hides the loading panel. LINE first asks the Android helper whether the app is present.
 */
using UnityEngine;
using System;
using System.Collections;

public class UIInfinitySNSPanel : UIPanelBase
{
	public UILabel top;
	public UILabel low;
	public GameObject snsTwitterButton;
	public GameObject snsFacebookButton;
	public GameObject snsLineButton;
	public GameObject closeButton;
	private string sendUrl;
	private Texture2D screenShot;
	private Action<string, Texture2D, Action<bool>> callBack;

	/// <summary>
	/// Overridden with an empty body, so the base close handling does not run; CloseButtonClicked
	/// deactivates the panel instead.
	/// </summary>
	protected override void PopupClose(GameObject go)
	{
	}
	
	public override void Awake_Init()
	{
		base.Awake_Init();
		UnitySingleton<DataManager>.instance.SetText(top, 13001541);
		UnitySingleton<DataManager>.instance.SetText(low, 13001542);

		UIEventListener.Get(snsTwitterButton).onClick 	= TwitterButtonClicked;
		UIEventListener.Get(snsFacebookButton).onClick 	= FacebookButtonClicked;
		UIEventListener.Get(snsLineButton).onClick 		= LineButtonClicked;
		UIEventListener.Get(closeButton).onClick 		= CloseButtonClicked;
	}
	
	public override void Init()
	{
		base.Init();
	}

	private void CloseButtonClicked(GameObject go)
	{
		gameObject.SetActive(false);
	}

	private void TwitterButtonClicked(GameObject go)
	{
		// Setting alpha to zero first keeps this panel out of the screenshot taken at the end of
		// the frame.
		GetComponent<UIPanel>().alpha = 0f;
		CreateUrl(false);
		callBack = UnitySingleton<TwitterManager>.instance.TwitterFeedFromInfinity;
		StartCoroutine("CreateScreenshot");
	}
	
	private void FoundTwitterResult(bool isResult)
	{
		if (true == isResult)
		{
			GetComponent<UIPanel>().alpha = 0f;
			CreateUrl(false);
			callBack = UnitySingleton<TwitterManager>.instance.TwitterFeedFromInfinity;
			StartCoroutine("CreateScreenshot");
			return;
		}
		else
		{
			UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.SINGLE, Ok, Cancel, 0,
			                                                   13001441, string.Empty, string.Empty);
			return;
		}
	}

	private void FacebookButtonClicked(GameObject go)
	{
		GetComponent<UIPanel>().alpha = 0f;
		CreateUrl(false);
		callBack = UnitySingleton<FacebookManager>.instance.FacebookFeedFromInfinity;
		StartCoroutine("CreateScreenshot");
	}

	private void LineButtonClicked(GameObject go)
	{
		// FoundLineResult is called back with whether the LINE app was found.
		HeroesRushAndroid.instance.FindAndroidApp("LINE", FoundLineResult);
	}

	private void FoundLineResult(bool isResult)
	{
		if (true == isResult)
		{
			GetComponent<UIPanel>().alpha = 0f;
			CreateUrl(true);
			callBack = UnitySingleton<LineManager>.instance.LineFromInfinityRequest;
			StartCoroutine("CreateScreenshot");
			return;
		}
		else
		{
			UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.SINGLE, Ok, Cancel, 0,
			                                                   13001440, string.Empty, string.Empty);
			return;
		}
	}

	private void CreateUrl(bool isLine)
	{
		// The DataManager text template is filled with the current infinity score as {0} and the
		// stored user index as {1}.
		sendUrl = string.Format(UnitySingleton<DataManager>.instance.GetText(15000044),
		                        UnitySingleton<InGamePlayManager>.instance.GETInfinityScore,
		                        CustomPlayerPrefs.GetStringData(LANVAREX.NetworkDataKey.user_idx));
		sendUrl = sendUrl.Replace("\\n", "\n");

		// For LINE every line break, literal or real, is removed so the message is a single line.
		if (true == isLine)
		{
			sendUrl = sendUrl.Replace("\\n", string.Empty);
			sendUrl = sendUrl.Replace("\n", string.Empty);
		}
		else
		{
			sendUrl = sendUrl.Replace("\\n", "\n");
		}
	}

	private IEnumerator CreateScreenshot()
	{
		// ReadPixels needs the finished frame, so the capture waits for the end of the frame.
		yield return new WaitForEndOfFrame();

		int width  = Screen.width;
		int height = Screen.height;

		screenShot = null;
		screenShot = new Texture2D(width, height, TextureFormat.RGB24, false);
		screenShot.ReadPixels(new Rect(0, 0, width, height), 0, 0);
		screenShot.Apply();
		
		UnitySingleton<UIManager>.instance.ShowPanel(UI_PANEL.LITTLE_LOADING_PANEL);

		if (null != callBack)
		{
			// The callback is cleared after one use, so a later capture needs a new share path to
			// set it again.
			callBack.Invoke(sendUrl, screenShot, FeedComplete);
			callBack = null;
		}
	}

	private void FeedComplete(bool isResult)
	{
		StartCoroutine("FeedCompleteDelayCall", isResult);
	}

	private IEnumerator FeedCompleteDelayCall(bool isResult)
	{
		// Alpha and the loading panel are restored only after this three-second delay, together
		// with the result popup.
		yield return new WaitForSeconds(3f);

		if (true == isResult)
		{
			UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.SINGLE, Ok, Cancel,
															   UnitySingleton<DataManager>.instance.GetText(13001543),
			                                                   UnitySingleton<DataManager>.instance.GetText(13001544),
			                                                   "", "");
		}
		else
		{
			UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.SINGLE, Ok, Cancel,
			                                                   UnitySingleton<DataManager>.instance.GetText(13001543),
			                                                   UnitySingleton<DataManager>.instance.GetText(13001545),
			                                                   "", "");
		}

		GetComponent<UIPanel>().alpha = 1f;
		UnitySingleton<UIManager>.instance.LoadingPanelHide();
	}

	private void Ok(GameObject go)
	{

	}

	private void Cancel(GameObject go)
	{

	}
}
