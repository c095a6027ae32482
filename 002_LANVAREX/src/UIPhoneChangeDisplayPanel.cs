/*
 * Shows the device change code and lets the user copy it. Awake_Init fills the localized labels
 * and wires the copy button, and SetDisplayOtpCode sets the code text. CopyButtonClicked puts the
 * text on the clipboard and replays the confirmation label's tween.
 */
using UnityEngine;

public class UIPhoneChangeDisplayPanel : UIPanelBase
{
	public UILabel codeLabel;
	public UILabel title;
	public UILabel info;
	public UILabel clipBoardConfirmLabel;
	public GameObject	copyButton;

	protected override void PopupClose(GameObject go)
	{
	}

	public override void Awake_Init ()
	{
		base.Awake_Init ();

		DataManager.instance.SetText (title, 13001423);
		DataManager.instance.SetText (info, 13001381);
		DataManager.instance.SetText (clipBoardConfirmLabel, 13001453);
		UIEventListener.Get (copyButton).onClick = CopyButtonClicked;
	}

	public override void Init()
	{
		base.Init();
	}

	void CopyButtonClicked( GameObject go )
	{
		// A copy is ignored while the confirmation label is active and still visible (alpha above
		// 0). Once it has faded to 0, copying is allowed again.
		if( clipBoardConfirmLabel.gameObject.activeSelf == true )
		{
			if( clipBoardConfirmLabel.color.a > 0 )
			{
				return;
			}
		}
		HeroesRushAndroid.instance.ClipboardSetText( codeLabel.text );
		NGUIHelper.ResetUITween( clipBoardConfirmLabel.GetComponent<UITweener>(), true );
		clipBoardConfirmLabel.gameObject.SetActive( true );
	}

	public override void OnDestroy()
	{
		base.OnDestroy();
	}

	public void SetDisplayOtpCode( string code )
	{
		codeLabel.text = code;
	}
}
