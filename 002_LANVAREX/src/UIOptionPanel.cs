/*
 * Options popup. OnEnable plays a scale-in tween and fills the localized labels. Init shows the
 * stored user index and game version, wires every button to its handler, and loads the saved
 * volume levels into the two scroll bars. The language button for the current language offers a
 * switch to the other one; confirming it stores that language in CustomPlayerPrefs, swaps the
 * buttons and quits through Reset. BGSoundTrigger and SFXVoiceSoundTrigger are public: each saves
 * a scroll bar value and applies it to the matching AudioManager sources.
 */
using UnityEngine;

public class UIOptionPanel : UIPanelBase
{
	public UIButton popupCloseBtn;
	public UIScrollBar bgSoundScrollBar;
	public UIScrollBar sfxVoiceSoundScrollBar;

	public TweenScale tweenScaleRoot;

	public UILabel userIdxName;
	public UILabel userIdx;

	public UILabel gameVersionName;
	public UILabel gameVersion;

	public UILabel pushMessageName;
	public UILabel bgmName;
	public UILabel seName;

	public GameObject phoneChangeButton;
	public GameObject QAButton;
	public GameObject facebookButton;
	public GameObject facebookHomePageButton;
	public GameObject manualButton;
	public GameObject creditButton;

	public GameObject languageChangeEn;
	public GameObject languageChangeKr;


	public UILabel phoneChangeLabel;
	public UILabel QALabel;
	public UILabel facebookLabel;
	public UILabel facebookHomePageLabel;
	public UILabel manualLabel;
	public UILabel lobiLabel;
	public UILabel creditLabel;

	void OnEnable()
	{
		if(tweenScaleRoot != null)
		{
			// Vector3.right * 0.5 + Vector3.up * 0.5 gives (0.5, 0.5, 0), and the target is (1.05,
			// 1.05, 0). The popup grows from half size to slightly past full size in 0.2 seconds,
			// with z scale 0 at both ends.
			Vector3 from = Vector3.right * 0.5f+Vector3.up * 0.5f;
			Vector3 to = Vector3.right * 1.05f+Vector3.up * 1.05f;

			float duration = 0.2f;
			NGUIHelper.SetTweenScale(tweenScaleRoot, from, to, duration);
		}
		DataManager.instance.SetText(phoneChangeLabel, 15000030); // 기기 변경
		DataManager.instance.SetText(facebookHomePageLabel, 15000031); // 페이스북 홈페이지
		DataManager.instance.SetText(facebookLabel, 15000032); // 페이스북
		DataManager.instance.SetText(manualLabel, 15000033);  // 게임 설명서
		DataManager.instance.SetText(QALabel, 15000034);  // 1:1 문의
		DataManager.instance.SetText(creditLabel, 15000035); // 크레딧

		DataManager.instance.SetText(userIdxName, 15000042);
		DataManager.instance.SetText(gameVersionName, 15000043);

		DataManager.instance.SetText (pushMessageName,15000041);
		DataManager.instance.SetText (bgmName,15000039);
		DataManager.instance.SetText (seName,15000040);
	}

	/// <summary>
	/// Overridden with an empty body, so any call to this hook does nothing here; the close button
	/// goes through ClosePopup instead.
	/// </summary>
	protected override void PopupClose(GameObject go)
	{
	}

	public override void Init()
	{
		base.Init();

		// These two labels get the raw stored strings, not text-table lookups like the name labels
		// in OnEnable.
		userIdx.text = CustomPlayerPrefs.GetStringData(LANVAREX.NetworkDataKey.user_idx);
		gameVersion.text = CustomPlayerPrefs.GetStringData(LANVAREX.DataKey.gameVersion);
		// Handlers are assigned with = rather than +=, so calling Init again replaces the previous
		// handlers instead of stacking duplicates.
		UIEventListener.Get(popupCloseBtn.gameObject).onClick = ClosePopup;
		UIEventListener.Get(phoneChangeButton).onClick        = PhoneChange;
		UIEventListener.Get (facebookHomePageButton).onClick = FacebookHomePage;
		UIEventListener.Get(facebookButton).onClick           = FaceBookConnect;
		UIEventListener.Get(QAButton).onClick                 = CustomerCenter;
		UIEventListener.Get(manualButton).onClick             = PromisePossible;
		UIEventListener.Get(creditButton).onClick             = CreditClicked;
		UIEventListener.Get(languageChangeEn).onClick 		  = EnglishChoice;
		UIEventListener.Get(languageChangeKr).onClick 		  = KoreanChoice;

		// The En object is active while the language is English and the Kr object while it is
		// Korean. Any other LanguageType leaves both objects as they were.
		switch ( CountryController.instance.Language )
		{
		case CountryController.LanguageType.ENGLISH:
			languageChangeEn.SetActive (true);
			languageChangeKr.SetActive (false);
			break;
		case CountryController.LanguageType.KOREAN:
			languageChangeEn.SetActive (false);
			languageChangeKr.SetActive (true);
			break;
		}
		// The scroll bars start from the saved levels, the same keys BGSoundTrigger and
		// SFXVoiceSoundTrigger write.
		bgSoundScrollBar.value      = CustomPlayerPrefs.GetFloatData(LANVAREX.DataKey.BGM);
		sfxVoiceSoundScrollBar.value = CustomPlayerPrefs.GetFloatData(LANVAREX.DataKey.SFXVOICE);
	}	

	/// <summary>
	/// Click handler of the En object, which is visible while English is current. Confirming the
	/// popup runs KoreanChoiceOk, so this button switches the game to Korean.
	/// </summary>
	void EnglishChoice( GameObject go )
	{
		PopupController.instance.ShowPopup( POPUP_BUTTON_TYPE.DOUBLE,
		                                   KoreanChoiceOk,
		                                   null,
		                                   0,
		                                   15000077, //Do you want to change language and re-login the game?
		                                   string.Empty,
		                                   string.Empty );
	}
	
	/// <summary>
	/// Stores "KOREAN", swaps the visible language object at once, then shows a single-button popup
	/// whose OK runs Reset.
	/// </summary>
	void KoreanChoiceOk(GameObject go)
	{
		CustomPlayerPrefs.SetStringData( LANVAREX.DataKey.SelectedLanguage ,"KOREAN");
		languageChangeEn.SetActive (false);
		languageChangeKr.SetActive (true);

		PopupController.instance.ShowPopup( POPUP_BUTTON_TYPE.SINGLE, Reset, null, string.Empty, "새로운 언어로 재접속합니다.", string.Empty, string.Empty );
	}
	
	/// <summary>
	/// Mirror of EnglishChoice: the Kr object is visible while Korean is current, and confirming
	/// runs EnglishChoiceOk.
	/// </summary>
	void KoreanChoice( GameObject go )
	{
		PopupController.instance.ShowPopup( POPUP_BUTTON_TYPE.DOUBLE,
		                                   EnglishChoiceOk,
		                                   null,
		                                   0,
		                                   15000077, //Do you want to change language and re-login the game?
		                                   string.Empty,
		                                   string.Empty );
	}
	
	void EnglishChoiceOk(GameObject go)
	{
		CustomPlayerPrefs.SetStringData( LANVAREX.DataKey.SelectedLanguage ,"ENGLISH");

		languageChangeEn.SetActive (true);
		languageChangeKr.SetActive (false);

		PopupController.instance.ShowPopup( POPUP_BUTTON_TYPE.SINGLE, Reset, null, string.Empty, "Logging in with the new language settings.", string.Empty, string.Empty );
	}

	/// <summary>
	/// Quits the application. The new language was already written to CustomPlayerPrefs before this
	/// popup appeared.
	/// </summary>
	void Reset(GameObject go)
	{
		Application.Quit ();
	}

	void ClosePopup(GameObject go)
	{
		// Closing goes through the base panel's AnimationEndSuccess rather than PopupClose, which
		// is empty here.
		AnimationEndSuccess();
	}

	void CreditClicked ( GameObject go )
	{
		// Returns early if the credit panel is already active, so a repeated click does not open a
		// second one.
		if( UIManager.instance.GetActivePanel( UI_PANEL.CREDIT_PANEL ) )
		{
			return;
		}

		UIManager.instance.ShowPanel( UI_PANEL.CREDIT_PANEL );
	}

	void PhoneChange(GameObject go)
	{
		// Facebook using, can’t do 
		if( UIManager.instance.GetActivePanel( UI_PANEL.DEVICE_CHANGE_PANEL ) )
		{
			return;
		}

		// A device change is refused when either Facebook flag is set. The user gets a
		// single-button message popup and the device change panel is not opened.
		if(CustomPlayerPrefs.GetBoolData(LANVAREX.DataKey.facebookLoginState) ||
		  CustomPlayerPrefs.GetBoolData(LANVAREX.DataKey.loginFacebook)			)
		{
			PopupController.instance.ShowPopup(POPUP_BUTTON_TYPE.SINGLE, null, null, 0, 13001434, string.Empty, string.Empty);
			return;
		}

		UIManager.instance.ShowPanel( UI_PANEL.DEVICE_CHANGE_PANEL );
	}
	
	void FacebookHomePage(GameObject go)
	{
		// Opens the page in an external browser; the game stays where it is.
		Application.OpenURL ("https://www.facebook.com/examplegame");
	}

	void FaceBookConnect(GameObject go)
	{
		if( UIManager.instance.GetActivePanel( UI_PANEL.FACEBOOK_CONNECT_PANEL ) )
		{
			return;
		}
		
		UIManager.instance.ShowPanel( UI_PANEL.FACEBOOK_CONNECT_PANEL );
	}
	
	void CustomerCenter(GameObject go)
	{
		// The three values are read as user index, OS version and game version, but QASendEmail
		// takes them in the order version, OS version, user index.
		string user_idx   = CustomPlayerPrefs.GetStringData( LANVAREX.NetworkDataKey.user_idx );
		string os_version = CustomPlayerPrefs.GetStringData( LANVAREX.NetworkDataKey.os_version );
		string versionStr = CustomPlayerPrefs.GetStringData( LANVAREX.DataKey.gameVersion );
		
		HeroesRushAndroid.instance.QASendEmail( versionStr, os_version, user_idx );
	}

	void PromisePossible(GameObject go)
	{
		// The manual button opens a policy page chosen by the current language. Languages other
		// than Korean and English open nothing.
		switch ( CountryController.instance.Language )
		{
		case CountryController.LanguageType.KOREAN:
			Application.OpenURL ("http://policy.example/PrivatePolicy/index");
			break;
		case CountryController.LanguageType.ENGLISH:
			Application.OpenURL ("http://policy.example/PrivatePolicy/index_en");
			break;
		}
	}

	/// <summary>
	/// Saves the scroll bar value, then reads it back from prefs to set the BGM volume. For
	/// example, a scroll value of 0.3 is stored under BGM and bgmSoundObj.volume becomes 0.3. The
	/// volume is skipped when no BGM object exists, and nothing happens at all without a scroll
	/// bar.
	/// </summary>
	public void BGSoundTrigger()
	{
		if( bgSoundScrollBar != null )
		{
			CustomPlayerPrefs.SetFloatData(LANVAREX.DataKey.BGM, bgSoundScrollBar.value);
			
			if( AudioManager.instance.bgmSoundObj != null )
			{
				AudioManager.instance.bgmSoundObj.volume = CustomPlayerPrefs.GetFloatData(LANVAREX.DataKey.BGM);
			}
		}
	}
	
	/// <summary>
	/// Saves the value once and copies it to every source in souundObjectList. With a null or empty
	/// list, only the saved value changes.
	/// </summary>
	public void SFXVoiceSoundTrigger()
	{
		if( sfxVoiceSoundScrollBar != null )
		{
			CustomPlayerPrefs.SetFloatData(LANVAREX.DataKey.SFXVOICE, sfxVoiceSoundScrollBar.value);
			
			if(AudioManager.instance.souundObjectList != null && AudioManager.instance.souundObjectList.Count > 0)
			{
				for(int i=0; i<AudioManager.instance.souundObjectList.Count; i++)
				{
					AudioManager.instance.souundObjectList[i].volume = CustomPlayerPrefs.GetFloatData(LANVAREX.DataKey.SFXVOICE);
				}
			}
		}
	}
	
	public override void OnDestroy()
	{
		base.OnDestroy();
	}
}
