/*
 * Confirmation step before a device change. Awake_Init sets the title, joins three text entries
 * into the info label, and wires the button to send UserDeviceChange to the server. On RET_OK the
 * registered response receives true and the device OTP from NetworkTableHelper, a success flag is
 * stored, and this object is destroyed.
 */
using UnityEngine;
using System;

public class UIPhoneChangeReadyPanel : UIPanelBase
{
	public UILabel title;
	public UILabel info;
	public UILabel promiseButtonLabel;
	public UIButton promiseButton;

	public Action<bool , string> response;

	protected override void PopupClose(GameObject go)
	{
	}

	public override void Awake_Init()
	{
		base.Awake_Init();

		UIEventListener.Get (promiseButton.gameObject).onClick = OnPromiseClicked;
			
		DataManager.instance.SetText( title, 13001376 );

		string des = DataManager.instance.GetText (13001377);
		des +=DataManager.instance.GetText (13001378);
		des +=DataManager.instance.GetText (13001379);

		DataManager.instance.SetText( info, des );
		DataManager.instance.SetText( promiseButtonLabel, 13001380 );
	}

	public void SetActionResult( Action<bool , string> callback = null )
	{
		// Passing null keeps any response that was already registered.
		if( callback != null)
		{
			response = callback;
		}
	}

	void OnPromiseClicked( GameObject go )
	{
		Singleton<NetworkTableController>.instance.UserDeviceChange (PhoneChangePromiseCallBack) ; 
	}

	void PhoneChangePromiseCallBack( string ret_code , string data)
	{
		if( ret_code == "RET_OK" )
		{
			if( response != null )
			{
				response( true, NetworkTableHelper.instance.GetDeviceOtp() );
				// Cleared after the call so the response runs at most once.
				response = null;
			}
			CustomPlayerPrefs.SetBool( LANVAREX.DataKey.deviceChangeSuccess , true);
			GameObject.Destroy (this.gameObject);
		}
		else if( data.Contains( "E_FACEBOOK_AOUTH" ) == true )
		{
			// Reached when ret_code is not RET_OK and data contains E_FACEBOOK_AOUTH. Other
			// failures show nothing.
			PopupController.instance.ShowPopup( POPUP_BUTTON_TYPE.SINGLE , 0, 14000001 );	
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
