using UnityEngine;
using System;

public class LineManager : UnitySingleton<LineManager> {

	private bool isLineFeeding = false;

	/// <summary>
	/// SNS 리워드 진행이 실패한 경우 또는 기타 진행이 모자라 에러가 발생한 경우의 처리
	/// </summary>
	private bool isInfinityLineFeeding = false;
	private LANVAREX.InfinitySNSInfo infinitySnsInfo;
	
	protected override void AwakeInit()
	{
		base.AwakeInit();
	}
	
	protected override void Init()
	{
		base.Init();
	}
	
	/// <summary>
	/// Android 용 Line 연결 세션 메소드
	/// </summary>
	public void LineRequestAndroid()
	{
        isLineFeeding = true;

		// Text entry 15000073 from DataManager is formatted with the stored user_idx and appended
		// to the URL as is.
		string url = "line://msg/text/?" + (string.Format(UnitySingleton<DataManager>.instance.GetText(15000073), CustomPlayerPrefs.GetStringData(LANVAREX.NetworkDataKey.user_idx)));

			UnityEngine.Application.OpenURL(url);
    }

	/// <summary>
	/// IOS 용 Line 연결 세션 메소드
	/// </summary>
	public void LineRequestIOS()
	{
		isLineFeeding = true;

	    string url = "line://msg/text/?" + (string.Format(UnitySingleton<DataManager>.instance.GetText(15000073), CustomPlayerPrefs.GetStringData(LANVAREX.NetworkDataKey.user_idx)));

		UnityEngine.Application.OpenURL(url);
    }

	/// <summary>
	/// Infinity Space Reward 화면에서 호출되는 Line 세션 메소드
	/// </summary>
	public void LineFromInfinityRequest(string url, Texture2D texture2D, Action<bool> callBack = null)
	{
			isInfinityLineFeeding = true;

			// The callback is stored so that the focus handler can call it later; the url and
			// texture are only kept, never sent anywhere here.
			infinitySnsInfo.callBack = callBack;
			infinitySnsInfo.url = url;
			infinitySnsInfo.texture2D = texture2D;

			UnityEngine.Application.OpenURL("line://msg/text/?" + url);
	}

	private void OnApplicationFocus (bool isFocus)
	{
        // Any focus gain while a flag is set counts as completion. The plain flag is checked
        // first, so if both are set, the Infinity callback waits for a later focus gain.
        if (isFocus == true)
        {
            if (isLineFeeding == true)
            {
                isLineFeeding = false;

				Singleton<NetworkTableController>.instance.UserSnsReward("3", FeedComplete);
            }
			else if(isInfinityLineFeeding == true)
			{
				isInfinityLineFeeding = false;

				if(null != infinitySnsInfo.callBack)
					infinitySnsInfo.callBack(true);
			}
        }
    }

	private void Ok (GameObject go)
	{
	}

    /// <summary>
    /// Both result popups use the same do-nothing handler, and the goods panel is flushed whatever
    /// ret_code is.
    /// </summary>
    private void FeedComplete(string ret_code, string data)
    {
        if(ret_code == "RET_OK")
        {
            UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.SINGLE, RewardGetYes, null, 13001372, 13001373);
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

	protected override void OnDestroy ()
	{
		base.OnDestroy ();
	}
}
