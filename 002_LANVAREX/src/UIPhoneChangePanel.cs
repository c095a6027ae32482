/*
 * Container for the device change flow. Awake_Init shows the ready panel and registers
 * OnPhoneChangePopupCallBack as its result handler. A true result reveals the display panel with
 * the code; a false result or the close button destroys this panel.
 */
using UnityEngine;

public class UIPhoneChangePanel : UIPanelBase
{
	public UIPhoneChangeReadyPanel phoneChangeReadyPanel;
	public UIPhoneChangeDisplayPanel phoneChangeDisplayPanel;
	public GameObject closeButton;

	public UILabel copyButtonLabel;

	protected override void PopupClose(GameObject go)
	{
	}

	public override void Awake_Init ()
	{
		base.Awake_Init ();

		UIEventListener.Get (closeButton).onClick = OnCloseButtonClicked;

		phoneChangeReadyPanel.gameObject.SetActive (true);
		phoneChangeReadyPanel.SetActionResult (OnPhoneChangePopupCallBack);
	}

	void OnCloseButtonClicked( GameObject go )
	{
		GameObject.Destroy (this.gameObject);
	}

	void OnPhoneChangePopupCallBack( bool isResult , string code )
	{
		if( isResult == true )
		{
			phoneChangeDisplayPanel.gameObject.SetActive( true );
			phoneChangeDisplayPanel.SetDisplayOtpCode( code );
		}
		else
		{
			GameObject.Destroy (this.gameObject);
		}
	}

	public override void Init()
	{
		base.Init();
	}

	public override void OnDestroy()
	{
		base.OnDestroy();
	}
}
