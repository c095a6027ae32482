/*
 * Drives the game's start-up sequence. StartAction turns on the intro step, performs first-launch
 * setup of saved preferences, then either asks the server to check the user, when a session error
 * or device change flag is set, or starts the fades. The company logo fades first and, once it is
 * nearly gone, the white cover fades too. Then either the next UI state is entered, if a language
 * was confirmed before, or the language selection step opens. Choosing a language saves it and
 * asks for confirmation: OK advances the UI state and closes the panel, cancel quits the
 * application.
 */
using UnityEngine;
using System.Collections;
using System;
using LANVAREX;

public class UIIntroPanel : UIPanelBase
{

	public GameObject[] stepPanels;
	public GameObject buttonHangul;
	public GameObject buttonEnglish;
	public UISprite whiteTextures;
	public UISprite companyTexture;
	bool isDeviceChange = false;
	string languageName = string.Empty;
	public void OpenLanguageSelect(){
		stepPanels [0].SetActive(true);
		UIEventListener.Get(buttonHangul).onClick=ClickedHangul;
		UIEventListener.Get(buttonEnglish).onClick=ClickedEnglish;
	}
	
	void ClickedHangul(GameObject go){
		languageName = "KOREAN";
		SetLanguage (languageName);
	}

	void ClickedEnglish(GameObject go){
		languageName = "ENGLISH";
		SetLanguage (languageName);
	}

	/// <summary>
	/// Saves and applies the language right away, before the confirmation popup is answered.
	/// </summary>
	void SetLanguage(string language){
		languageName=language;
		CustomPlayerPrefs.SetStringData (DataKey.SelectedLanguage, languageName);
		UnitySingleton<CountryController>.instance.Language = UtilManager.StringToEnum<CountryController.LanguageType>(languageName);
		UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.DOUBLE,
						                                               ClickedSelectLanguageOk,
						                                               ClickedSelectLanguageCancel,
						                                               "",
						                                               UnitySingleton<DataManager>.instance.GetText(13000023),
						                                               "",
																	   "");
	}

	void ClickedSelectLanguageOk(GameObject go){
		CustomPlayerPrefs.SetBool (DataKey.SelectedLanguageConfirm, true);
		UnitySingleton<UIStateManager>.instance.ActionEvent (UIStateManager.UI_ACTION.ACTION_NEXT);
		AnimationEndSuccess ();
	}
	void ClickedSelectLanguageCancel(GameObject go){
		Application.Quit ();
	}

	/// <summary>
	/// stepPanels needs at least two entries: index 0 is the language step and index 1 the intro
	/// step.
	/// </summary>
	public void OpenIntroPanel(){
		stepPanels[0].SetActive(false);
		stepPanels[1].SetActive(true);
		// First-launch setup, done once: seeds the final clear stage key, records one stage with
		// only the first of five star flags set, and sets default BGM 0.8 and SFX/voice 1.
		if (CustomPlayerPrefs.GetIntData(DataKey.AllGameInfoOnlyOnceInit)==0) {
			         	CustomPlayerPrefs.SetIntData(DataKey.FinalClearStage, 17000001);
						bool[] StarArray= new bool[]{true,false,false,false,false};
						UnitySingleton<DataManager>.instance.StageClearStarAdd("17000001", StarArray);
                        CustomPlayerPrefs.SetIntData(DataKey.AllGameInfoOnlyOnceInit, 1);
						//최초 기본 설정 정보
						CustomPlayerPrefs.SetFloatData(DataKey.BGM, 0.8f);
						CustomPlayerPrefs.SetFloatData(DataKey.SFXVOICE, 1f);
				}
		// Seeds the tutorial goods values as strings and the tutorial equipment flags, once.
		if(!CustomPlayerPrefs.GetBoolData(LANVAREX.TutorialKey.tutorialOnlyOnceInit))
		{
			//튜토리얼 처음 초기화 되었는지 아닌지
			CustomPlayerPrefs.SetBool(LANVAREX.TutorialKey.tutorialOnlyOnceInit, true);

			//튜토리얼 보상 재화
			CustomPlayerPrefs.SetStringData(DataKey.goodsPanelMoney, "0");
			CustomPlayerPrefs.SetStringData(DataKey.goodsPanelJewel, "0");
			CustomPlayerPrefs.SetStringData(DataKey.goodsPanelMandu, "6");
			CustomPlayerPrefs.SetStringData(DataKey.goodsPanelManduTime, "0:00");
			CustomPlayerPrefs.SetStringData(DataKey.goodsPanelUpstone, "0");
			CustomPlayerPrefs.SetStringData(DataKey.goodsPanelClearTicket, "0");

			CustomPlayerPrefs.SetStringData(TutorialKey.tutorialMandu, "6");
			CustomPlayerPrefs.SetStringData(TutorialKey.tutorialMoney, "0");
			CustomPlayerPrefs.SetStringData(TutorialKey.tutorialJewel, "0");
			CustomPlayerPrefs.SetStringData(TutorialKey.tutorialUpstone, "0");
			CustomPlayerPrefs.SetStringData(TutorialKey.tutorialClearTicket, "0");

			CustomPlayerPrefs.SetBool(TutorialKey.tutorialWeapon, true);
			CustomPlayerPrefs.SetBool(TutorialKey.tutorialArmor, false);
			CustomPlayerPrefs.SetBool(TutorialKey.tutorialSkillCard, false);
		}
		// isDeviceChange is kept in a field because UserCheckCallBack reads it after the server
		// answers.
		isDeviceChange =CustomPlayerPrefs.GetBoolData (LANVAREX.DataKey.deviceChangeSuccess);
		if(CustomPlayerPrefs.GetBoolData (LANVAREX.DataKey.invalidSessionError)||
		   isDeviceChange)
		{
			Singleton<NetworkTableController>.instance.UserChk (
				CustomPlayerPrefs.GetStringData (NetworkDataKey.devices_id), 
				CustomPlayerPrefs.GetStringData (NetworkDataKey.facebook_oauth),
			new System.Action<string,string>(UserCheckCallBack));
		}else{
			this.StartCoroutine("EvlenoFadeOut");
		}

    }

    void Start()
    {
        // Ends with the orientation set to LandscapeLeft.
        Screen.orientation = ScreenOrientation.Portrait;
		Screen.orientation = ScreenOrientation.LandscapeLeft;
    }

	public void StartAction(){
		OpenIntroPanel ();
	}

	
	/// <summary>
	/// Both flags are cleared first, so the check runs once per flagged launch. On RET_OK, data
	/// containing "0" is tested before "1": it wipes saved preferences and the asset cache and
	/// restores the default audio values, then shows a single-button popup after a device change or
	/// fades directly. Data with neither digit starts nothing. Other return codes show a retry/quit
	/// popup.
	/// </summary>
	void UserCheckCallBack( string ret_cdoe, string data ){
		CustomPlayerPrefs.SetBool (DataKey.invalidSessionError, false);

		CustomPlayerPrefs.SetBool (DataKey.deviceChangeSuccess, false);
		if( ret_cdoe.Contains( "RET_OK" ) ){
			if( data.Contains( "0" ) )
			{
				CustomPlayerPrefs.AllRegistDestroy();
				Caching.CleanCache();
				CustomPlayerPrefs.SetFloatData(DataKey.BGM, 0.8f);
				CustomPlayerPrefs.SetFloatData(DataKey.SFXVOICE, 1f);
				if(isDeviceChange==true){
					UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.SINGLE,
					                                                   NextFlowAction,
					                                                   null,
					                                                   16,
					                                                   17,
					                                                   "",
					                                                   "");
				}else{
					this.StartCoroutine("EvlenoFadeOut");
				}
			}
			else if( data.Contains( "1" ) )
			{
				this.StartCoroutine("EvlenoFadeOut");
			}
		}else{

			UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.DOUBLE,
			                                                   NetworkErrorOk,
			                                                   NetworkErrorCancel,
			                                                   10,
			                                                   18,
			                                                   "",
			                                                   "");
		}
	}
	
	/// <summary>
	/// Retries the same user check, with the same callback.
	/// </summary>
	void NetworkErrorOk(GameObject go){//재시도
		Singleton<NetworkTableController>.instance.UserChk (
			CustomPlayerPrefs.GetStringData (NetworkDataKey.devices_id), 
			CustomPlayerPrefs.GetStringData (NetworkDataKey.facebook_oauth),
			new System.Action<string,string>(UserCheckCallBack));
	}
	void NetworkErrorCancel(GameObject go){
		Application.Quit();
	}
	
	void NextFlowAction(GameObject go){
		this.StartCoroutine("EvlenoFadeOut");
	}
	/// <summary>
	/// Lowers the logo alpha by 0.025 per frame; starting from 1 it reaches about 0.2 after some 32
	/// frames, where IntroFadeOut is started once while this fade continues.
	/// </summary>
	IEnumerator EvlenoFadeOut(){
		yield return null;
		bool isOnlyOnceStartCoroutine = false;
		while (companyTexture.alpha > 0) {
						yield return null;
						if (companyTexture.alpha <= 0.2f && !isOnlyOnceStartCoroutine) {
								isOnlyOnceStartCoroutine=true;
								this.StartCoroutine("IntroFadeOut");
						}
						companyTexture.alpha -= 0.025f;
				}
	}
	/// <summary>
	/// At 0.005 per frame, a full white cover takes about 200 frames to disappear.
	/// </summary>
	IEnumerator IntroFadeOut(){
		while (whiteTextures.alpha > 0) {
						yield return null;
						whiteTextures.alpha -= 0.005f;
				}
		if(CustomPlayerPrefs.GetBoolData(DataKey.SelectedLanguageConfirm)){
			UnitySingleton<UIStateManager>.instance.ActionEvent (UIStateManager.UI_ACTION.ACTION_NEXT);
			AnimationEndSuccess ();
		}else{
			OpenLanguageSelect();
		}

	}
}
