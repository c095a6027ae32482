/*
 * Drives the lobby's character selection panel. When it is enabled, it labels one button per
 * character (named by its id), lines the buttons up in a row and preselects one. A click refreshes
 * the name, level, stats, illustration and Buy/More buttons for that character. Closing or
 * disabling the panel sends the chosen character to the server through UserCharacterChange, and
 * UserCharacterChangeCallBack then refreshes the lobby through CommandManager and hides the panel.
 * A separate Experience path sets the game mode, chapter and stage, and triggers a UI action
 * instead of committing a change.
 */
using UnityEngine;

public class UIBuyCharacterPanel : UIPanelBase
{
	/// <summary>
	/// Key under which Init registers a UIBuyCharacterChangeCharacter command with CommandManager.
	/// </summary>
	public static string characterChange = "characterChange";

	public UILabel characterInfo;

	public UILabel characterName;

	public UILabel characterLevel;

	public UILabel[] stateLabels;

	public UISprite charIllustration;

	public UIButton BuyButton;
	
	public UIButton MoreButton;
	
	public GameObject characterExperienceButton;

	public GameObject[] characterButtons;

	/// <summary>
	/// Character type currently shown. UserCharacterChange maps it to a server id, and ExperienceOk
	/// copies it unless it is None.
	/// </summary>
	private LANVAREX.PlayerCharacterType SelectCharacterType;

	private string selectedButtonCharacterID;
	
	private UIPanelBase characterInfoPanel;
	
	/// <summary>
	/// Callback passed to ChangeCharacter and run after a successful server change. A null argument
	/// leaves any earlier action in place.
	/// </summary>
	private System.Action characterChangedAction;

	public GameObject closeButton;

	public UILabel labelAttack;

	public UILabel labelHealth;

	public UILabel labelSp;

	public UILabel characterBuyButtonName;

	public UILabel characterInfoButtonName;

	/// <summary>
	/// Set only by ExperienceOk, so that OnDisable and CloseButtonClick keep Experience mode
	/// instead of switching back to Normal.
	/// </summary>
	private bool isClosedFromExperience;

	public UILabel experienceLabel;
	
	void OnEnable()
	{
		Singleton<LobbyController>.instance.SetCharacterBuyPanelCache(this);
		
		UnitySingleton<DataManager>.instance.SetText(labelAttack, 13000231);
		UnitySingleton<DataManager>.instance.SetText(labelHealth, 13000232);
		UnitySingleton<DataManager>.instance.SetText(labelSp, 13000233);
		UnitySingleton<DataManager>.instance.SetText(characterBuyButtonName, 13000234);
		UnitySingleton<DataManager>.instance.SetText(characterInfoButtonName, 13001321);
		UnitySingleton<DataManager>.instance.SetText(experienceLabel, 15000037);

		// Texts are set first, then the buttons are rebuilt and a default selection is made.
		UpdateCharacterInfo();
	}

	public void UpdateCharacterInfo()
	{
		// Owned characters are initialised from the user's list with the extra true flag. The one
		// whose use_chk is "1" (the character in use) has FirstSelect invoked. Other buttons are
		// initialised from their own name.
		for (int i = 0; i < characterButtons.Length; ++i)
		{
			UICharacterBtn curCharacter = characterButtons [i].GetComponent<UICharacterBtn> ();
			NetworkPacketProtocol.CUserCharList use_character = UnitySingleton<NetworkTableHelper>.instance.GetUserUsedCharacter(characterButtons[i].name);

			if (use_character != null)
			{
				curCharacter.Init(use_character.char_id, new UIEventListener.VoidDelegate(CharacterButtonClickEvent), true);
				if(use_character.use_chk == "1")
				{
					curCharacter.GetComponent<UICharacterBtn>().Invoke("FirstSelect", 0.0f);
				}
			}
			else
			{
				curCharacter.Init(characterButtons[i].name, new UIEventListener.VoidDelegate(CharacterButtonClickEvent));			
			}
		}
		
		// Only active buttons count toward the row width.
		int tmpCount = 0;
		
		for(int i = 0 ; i < characterButtons.Length ; ++i)
		{
			if(characterButtons[i].activeSelf)
				++tmpCount;
		}	
		
		// Centres the row of 82-unit-wide buttons on x = 0. For example, with 4 active buttons
		// this is -(328/2)+41 = -123, giving x = -123, -41, 41, 123. With 3 it gives -82, 0, 82.
		// Integer division applies before the +41.
		int tmplx = (0 - (tmpCount * 82) / 2) + 41;
		
		// Positions the first tmpCount entries of characterButtons by index, all at y = -205.
		for(int i = 0 ; i < tmpCount ; ++i)
		{
			float x = tmplx+(82 * i);
			characterButtons[i].transform.localPosition = Vector3.right * x + Vector3.up * -205f;
		}
		
		// In Experience mode, the character picked for the experience is preselected instead.
		if(UnitySingleton<DataManager>.instance.GETGameMode == LANVAREX.GameMode.Experience)
		{
			string prefChar = Singleton<PlayerAccountManager>.instance.SelectCharacterID(Singleton<PlayerAccountManager>.instance.ExperienceSelectChar);
			UICharacterBtn tmpCharBtn = null;
			for(int i = 0 ; i < characterButtons.Length; ++i)
			{
				if(characterButtons[i].name == prefChar)
				{
					tmpCharBtn = characterButtons[i].GetComponent<UICharacterBtn>();
					break;
				}
			}
			if(tmpCharBtn != null)
			{
				tmpCharBtn.GetComponent<UICharacterBtn>().Invoke("FirstSelect", 0.0f);
			}
			
			// A Main result request is consumed (reset to None) before restarting the experience,
			// so it triggers ExperienceOk only once.
			if(UnitySingleton<DataManager>.instance.resultButtonState == DataManager.SelectResultButtonState.Main)
			{
				UnitySingleton<DataManager>.instance.resultButtonState = DataManager.SelectResultButtonState.None;
				ExperienceOk(null);
			}
		}
		else
		{			
			// Outside Experience mode, if the pref flag is set and character 3040001 (chosun in
			// UserCharacterChange) is not owned, the flag is cleared and that button is
			// preselected.
			string tmpChosun = "3040001";
			
			if(CustomPlayerPrefs.GetBoolData("CharacterBuyChosunSelectConfirm"))
			{
				if(!UnitySingleton<NetworkTableHelper>.instance.GetUserCharacterCheck(tmpChosun))
				{
					CustomPlayerPrefs.SetBool("CharacterBuyChosunSelectConfirm", false);
					
					UICharacterBtn tmpCharBtn = null;
					for(int i = 0 ; i < characterButtons.Length; ++i)
					{
						if(characterButtons[i].name == tmpChosun)
						{
							tmpCharBtn = characterButtons[i].GetComponent<UICharacterBtn>();
							break;
						}
					}
					if(tmpCharBtn != null)
					{
						tmpCharBtn.GetComponent<UICharacterBtn>().Invoke("FirstSelect", 0.0f);
					}
				}
			}
		}
	}

	void OnDisable()
	{
		// Skips all work if the DataManager instance no longer exists.
		if (UnitySingleton<DataManager>.instance != null)
		{
			if (UnitySingleton<DataManager>.instance.GETGameMode == LANVAREX.GameMode.Experience)
			{
				if (isClosedFromExperience == false)
				{
					UnitySingleton<DataManager>.instance.GETGameMode = LANVAREX.GameMode.Normal;
				}
			}
			else
			{
				// Outside Experience mode, disabling the panel commits the selected character to
				// the server.
				CloseEvent();
			}
		}
	}

	/// <summary>
	/// Empty override: this panel does nothing on PopupClose.
	/// </summary>
	protected override void PopupClose(GameObject go)
	{
		
	}

	public override void Init()
	{		
		base.Init();

		// Lets other code trigger a character change through the characterChange key.
		Singleton<CommandManager>.instance.Add(characterChange, new UIBuyCharacterChangeCharacter(this));
		
		if (BuyButton != null)
		{
			UIEventListener.SetOnClickEvent(BuyButton.gameObject, BuyEvent);
		}

		if (MoreButton != null)
		{
			UIEventListener.SetOnClickEvent(MoreButton.gameObject, CharacterInfo);
		}

		if (closeButton != null)
		{
			UIEventListener.SetOnClickEvent(closeButton, CloseButtonClick);
		}

		if (characterExperienceButton != null)
		{
			UIEventListener.SetOnClickEvent(characterExperienceButton, ExperienceButtonClicked);
		}
	}

	private void ExperienceButtonClicked(GameObject go)
	{
		// Two-button confirm popup; choosing OK runs ExperienceOk.
		UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.DOUBLE,
		                                                   ExperienceOk,
		                                                   null,
		                                                   UnitySingleton<DataManager>.instance.GetText(13001536),
		                                                   UnitySingleton<DataManager>.instance.GetText(13001535)); 
	}

	private void ExperienceOk(GameObject go)
	{
		// Must be set before the mode changes and the panel is disabled, or OnDisable would reset
		// the mode to Normal.
		isClosedFromExperience = true;

		UnitySingleton<AudioManager>.instance.StopBGM();
		UnitySingleton<DataManager>.instance.GETGameMode = LANVAREX.GameMode.Experience;
		if (SelectCharacterType != LANVAREX.PlayerCharacterType.None)
		{
			Singleton<PlayerAccountManager>.instance.ExperienceSelectChar = SelectCharacterType;
		}
		// The experience always starts at Chapter 1, Stage 5.
		UnitySingleton<DataManager>.instance.Chapter = 1;
		UnitySingleton<DataManager>.instance.Stage = 5;
		UnitySingleton<UIStateManager>.instance.ActionEvent(UIStateManager.UI_ACTION.ACTION_NEXT_EXPERIENCE);
	}

	private void CharacterButtonClickEvent(GameObject go)
	{
		// The experience button stays hidden for 3010001 (joun in UserCharacterChange) and for
		// owned characters. It shows only for other unowned characters.
		if(go.name == "3010001" || UnitySingleton<NetworkTableHelper>.instance.GetUserCharacterCheck(go.name))
		{
			characterExperienceButton.gameObject.SetActive(false);
		}
		else
		{
			characterExperienceButton.gameObject.SetActive(true);
		}

		UpdateCharcterInfo(go.name);
	}

	private void UpdateCharcterInfo(string selectedCharacterID)
	{
		LANVAREX.PlayerCharacterType newCharacterType
			= UtilManager.StringToEnum<LANVAREX.PlayerCharacterType>
									(UnitySingleton<NetworkTableHelper>.instance.GetCharacterEnglishName(selectedCharacterID));

		// Re-clicking the same type is ignored while the current selection is not owned. For an
		// owned character the refresh goes ahead.
		if (SelectCharacterType == newCharacterType)
		{
			if(!UnitySingleton<NetworkTableHelper>.instance.GetUserCharacterCheck
			                                     (Singleton<PlayerAccountManager>.instance.SelectCharacterID(SelectCharacterType)))
				return;
		}
			
		SelectCharacterType  = newCharacterType;
		selectedButtonCharacterID = selectedCharacterID;
		// Also stored on PlayerAccountManager so other panels see the highlighted id.
		Singleton<PlayerAccountManager>.instance.GETCharacterID = selectedButtonCharacterID;

		UpdateCharcterInfo();
	}
	
	private void UpdateCharcterInfo()
	{
		// Ownership decides whether the user's level and stats or level-1 table stats are shown.
		bool bUnlock
			= UnitySingleton<NetworkTableHelper>.instance.GetUserCharacterCheck(selectedButtonCharacterID) ? true : false;

		int characterLevelValue = 0;
		
		if (bUnlock)
		{
			characterLevelValue = System.Convert.ToInt32(UnitySingleton<NetworkTableHelper>.instance.
				GetUserUsedCharacter(selectedButtonCharacterID).level);
		}
		else
		{
			characterLevelValue = 1;
		}

		characterName.text = UnitySingleton<NetworkTableHelper>.instance.
			GetCharacterHanName(selectedButtonCharacterID);
		
		float nameStartX = 0.0f;
		
		if (bUnlock)
		{
			characterLevel.gameObject.SetActive(true);			
			characterLevel.text = string.Format("Lv {0}", characterLevelValue);
			// The name is shifted right to 110 to make room for the level label, or sits at 32
			// without it. Its y position is kept.
			nameStartX = 110.0f;

			MoreButton.gameObject.SetActive(true);
			BuyButton.gameObject.SetActive(false);
		}
		else
		{
			characterLevel.gameObject.SetActive(false);			
			nameStartX = 32.0f;

			MoreButton.gameObject.SetActive(false);
			BuyButton.gameObject.SetActive(true);
		}

		characterName.transform.localPosition = Vector3.right * nameStartX + Vector3.up * characterName.transform.localPosition.y;
		
		LANVAREX.PCStat stat = UnitySingleton<DataManager>.instance.GETPCInfo(SelectCharacterType, characterLevelValue);
		// stateLabels needs at least three entries; index i reads the matching value from the stat
		// source.
		for (int i = 0; i < 3; i++)
		{
			if (bUnlock)
			{
				stateLabels[i].text = Singleton<PlayerAccountManager>.instance.
					GetPlayerAllStatus.GetValue(i).ToString();
			}
			else
			{
				stateLabels[i].text = stat.GetValue(i).ToString();
			}
		}
		
		charIllustration.spriteName = "illust_" + selectedButtonCharacterID;
		// The text id is built from the type's integer value; for example, value 2 gives
		// "13020001", which becomes 13020001.
		UnitySingleton<DataManager>.instance.
			SetText(characterInfo, System.Convert.ToInt32("130" + (int)SelectCharacterType + "0001"));
	}
	
	private void BuyEvent(GameObject go)
	{
 		// Closing first runs the commit or goods-panel path, then the cash shop opens on the
 		// character tab.
 		CloseButtonClick(null);
		Singleton<LobbyController>.instance.OpenCashShop(LANVAREX.MarketItemType.CHARACTER, false);
	}
	
	private void CharacterInfo(GameObject go)
	{
		//캐릭터 정보 보기 클릭
		bool bPanelCheck = UnitySingleton<UIManager>.instance.GetActivePanel(UI_PANEL.CHARACTERINFO_PANEL) ? true : false;
		if (bPanelCheck)
		{
			return;
		}
		
		// Also does nothing if the user's entry has an empty or "0" char_id.
		if(UnitySingleton<NetworkTableHelper>.instance.GetUserUsedCharacter(selectedButtonCharacterID).char_id == string.Empty 
		   || UnitySingleton<NetworkTableHelper>.instance.GetUserUsedCharacter(selectedButtonCharacterID).char_id == "0")
			return;
		
		Singleton<PlayerAccountManager>.instance.GETCharacterID = selectedButtonCharacterID;
		Singleton<PlayerAccountManager>.instance.selectChar = SelectCharacterType;		
		// The returned panel is kept so UserCharacterChangeCallBack can call AnimationEndSuccess
		// on it.
		characterInfoPanel = UnitySingleton<UIManager>.instance.ShowPanel(
			UI_PANEL.CHARACTERINFO_PANEL,
		    false);		
	}

	private void CloseButtonClick(GameObject go)
	{
		if (UnitySingleton<DataManager>.instance.GETGameMode == LANVAREX.GameMode.Experience)
		{
			if (isClosedFromExperience == false)
			{
				UnitySingleton<DataManager>.instance.GETGameMode = LANVAREX.GameMode.Normal;
			}
		}

		// If a goods panel exists, it handles returning to the lobby; otherwise the selection is
		// committed directly.
		if (Singleton<LobbyController>.instance.GETGoodsPanel != null)
		{
			Singleton<LobbyController>.instance.GETGoodsPanel.ExternalCallRevertLobbyButton();
		}
		else
		{
			CloseEvent();
		}
	}

	private void CloseEvent()
	{
		ChangeCharacter();
	}
	
	public void ChangeCharacter(System.Action action = null)
	{
		UserCharacterChange(action);
	}
	
	private void UserCharacterChange(System.Action action = null)
	{
		if (action != null)
		{
			characterChangedAction = action;
		}
		
		int tmpChangeCharId = 0;
		// Types not listed leave the id at 0.
		switch(SelectCharacterType)
		{
		case LANVAREX.PlayerCharacterType.joun:
			tmpChangeCharId = 3010001;
			break;
			
		case LANVAREX.PlayerCharacterType.kuwan:
			tmpChangeCharId = 3020001;
			break;
			
		case LANVAREX.PlayerCharacterType.jangbi:
			tmpChangeCharId = 3030001;
			break;

		case LANVAREX.PlayerCharacterType.chosun:
			tmpChangeCharId = 3040001;
			break;
		}
		
		if(UnitySingleton<NetworkTableHelper>.instance.GetUserCharacterCheck(tmpChangeCharId.ToString()) == true)
		{
			LANVAREX.PlayerCharacterType tmpParsePCType
				= UtilManager.StringToEnum<LANVAREX.PlayerCharacterType>
										(UnitySingleton<NetworkTableHelper>.instance.GetCharacterEnglishName(tmpChangeCharId));
		
			// No request is sent when the selected character is owned and already marked in use
			// (use_chk "1").
			if (SelectCharacterType == tmpParsePCType)
			{
				if(UnitySingleton<NetworkTableHelper>.instance.GetUserCharacterCheck
				                                     (Singleton<PlayerAccountManager>.instance.SelectCharacterID(SelectCharacterType))
				   && UnitySingleton<NetworkTableHelper>.instance.GetUserUsedCharacter(tmpChangeCharId).use_chk == "1")
				{
					return;
				}
			}
		
			Singleton<NetworkTableController>.instance.UserCharacterChange(tmpChangeCharId.ToString(),
		                                                               UserCharacterChangeCallBack);
		}
		else
		{
			// If the selected character is not owned, the display reverts to the character in use
			// and no request is sent.
			UpdateCharcterInfo(UnitySingleton<NetworkTableHelper>.instance.GetUseCharacter().char_id);

			return;
		}
	}
	
	/// <summary>
	/// Handles the server reply to UserCharacterChange. On "RET_OK" the panel and lobby are updated
	/// in a fixed order.
	/// </summary>
	private void UserCharacterChangeCallBack(string ret_code, string data)
	{
		if (ret_code == "RET_OK")
		{
			if (characterInfoPanel != null)
			{
				characterInfoPanel.AnimationEndSuccess();
			}
			
			Singleton<PlayerAccountManager>.instance.selectChar = SelectCharacterType;
			
			// Frees assets the previous character may have left unused.
			Resources.UnloadUnusedAssets();

			Singleton<CommandManager>.instance.Excute(UILobbyPanelNew.lobbyPanelFlush);

			if (characterChangedAction != null)
			{
				characterChangedAction();
			}

			// Hiding the panel here fires OnDisable.
			if (this.gameObject.activeSelf == true)
			{
				this.gameObject.SetActive(false);
			}

			Singleton<CommandManager>.instance.Excute(UILobbyPanelNew.lobbyNickName);
			Singleton<CommandManager>.instance.Excute(UILobbyPanelNew.lobbyNewMarkFlush);
		}
		else
		{
			//서버데이터 갱신할때 특정 케릭터가 없어서 뜨는 팝업
			if (data.Contains("E_NOT_CHARACTER"))
			{
				// Shown when the reply contains E_NOT_CHARACTER; other failure codes get no popup.
				UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.SINGLE, 
				                                                   NotCharacterOk, 
				                                                   null, 
				                                                   0, 
				                                                   13100061);
			}
		}
	}
	
	/// <summary>
	/// OK handler for the popup; it does nothing.
	/// </summary>
	private void NotCharacterOk(GameObject go)
	{
	}
}
