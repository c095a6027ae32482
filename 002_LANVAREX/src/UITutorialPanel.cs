/*
 * Runs a scripted tutorial one text ID at a time. ShowChosunPopup looks up the text for an ID,
 * shows or hides the character and speech box, and saves the ID as a save point. It then asks
 * TutorialActionController whether the step has an action number; if so, TutorialAction dispatches
 * to a handler that lifts a lobby control above the tutorial background and points the finger at
 * it. ClickedBackGround and ClickedFingerPoint read the saved ID back, undo the previous
 * highlight, and show the next ID. The flags isActionPossible and isActionIcon gate those clicks,
 * and the original/copy fields carry each highlight over to the revert methods.
 */
using UnityEngine;
using LANVAREX;

public class UITutorialPanel : UIPanelBase
{
	/// <summary>
	/// Its UISprite depth is the reference for every highlight: copied controls get depth values
	/// above it (background + 1 or more) so they draw over it.
	/// </summary>
	public GameObject tutorialBackGround = null;
	/// <summary>
	/// Swapped in for tutorialBackGround by ShowNoTouchGround(true), and used as the click target
	/// while the language balloons are shown.
	/// </summary>
	public GameObject tutorialNoTouchGround = null;
	/// <summary>
	/// The character, its box and its label are switched together; they show only when the step's
	/// text is not empty, "0" or "blank".
	/// </summary>
	public GameObject chosun = null;
	public GameObject chosunConversationBox = null;
	public UILabel chsunTalkWords = null;
	/// <summary>
	/// Balloon textures are loaded per language by actions 70 and 71 and unloaded by action 72.
	/// While either balloon is active, a background click advances even on an action step.
	/// </summary>
	public UITexture balloon1 = null;
 	public UITexture balloon2 = null;
	public GameObject finger = null;
	
	/// <summary>
	/// Set by SetSpecialFingerPosition and read by SetSpecialIconRevert to put the lifted object
	/// back under its old parent. Actions 33 and 42 clear them, so the next special revert skips
	/// that object.
	/// </summary>
	private GameObject targetParentGo = null;
	private GameObject targetGo = null;
	private GameObject targetLabelParentGo = null;
	private GameObject targetLabelGo = null;
	/// <summary>
	/// Set by SetFingerPosition and read by SetIconRevert. SetSpecialFingerPosition also writes
	/// iconCopy and iconNameCopy.
	/// </summary>
	private GameObject iconOriginal = null;
	private GameObject iconCopy = null;
	private GameObject iconNameOriginal = null;
	private GameObject iconNameCopy = null;
	/// <summary>
	/// True only while the current step has a nonzero action number. While it is true,
	/// ClickedFingerPoint may advance and plain background clicks are restricted.
	/// </summary>
	private bool isActionIcon = false;
	/// <summary>
	/// Gates both click handlers. ShowChosunPopup clears it; it is set again at once on action
	/// steps and, otherwise, by ActionDelay 0.5 s later.
	/// </summary>
	private bool isActionPossible = false;
	private bool isUseAction = false;
	/// <summary>
	/// Current text ID. Both click handlers first reload it from the TutorialLatestPlayTextID save
	/// point, so the saved value wins over this field.
	/// </summary>
	private int latestPlayID = 0;
	private int actionNumber = 0;
	/// <summary>
	/// Local position of the special target under its own parent, restored by SetSpecialIconRevert.
	/// </summary>
	private Vector3 originalPos = Vector3.zero;
	private Vector3 originalPosLabel = Vector3.zero;
	
	/// <summary>
	/// Left empty, so this panel does nothing when the base class invokes this callback.
	/// </summary>
	protected override void PopupClose( GameObject go ) { }
	
	public override void Awake_Init()
	{
		base.Awake_Init();
		// Registers this panel with LobbyController. The step handlers below reach
		// SetFingerPosition through LobbyController's GETTutorialPanel rather than calling it on
		// this directly.
		Singleton<LobbyController>.instance.SetTutorialPanelCache( this );
		tutorialBackGround.SetActive( true );
	}
	
	public override void Init()
	{
		base.Init();
	}
	
	/// <summary>
	/// Hides the character and text, then shows exactly one of the two grounds. The finger is
	/// visible only when the no-touch ground is not.
	/// </summary>
	public void ShowNoTouchGround( bool isActivate )
	{
		chosun.SetActive( false );
		chosunConversationBox.SetActive( false );
		chsunTalkWords.text = string.Empty;
		chsunTalkWords.gameObject.SetActive( false );
		tutorialBackGround.SetActive( !isActivate );
		tutorialNoTouchGround.SetActive( isActivate );
		finger.SetActive( !isActivate );
	}
	
	public void FingerActivate( bool isActivate )
	{
		finger.SetActive( isActivate );
	}
	
	public void HidePreEventObject()
	{
		SetIconRevert();
		SetSpecialIconRevert();
	}
	
	/// <summary>
	/// Advances to the next ID before showing it. NoAddIDExternalCall re-shows the current ID
	/// unchanged.
	/// </summary>
	public void ExternalCall()
	{
		latestPlayID++;
		ShowChosunPopup( latestPlayID );
	}
	
	public void NoAddIDExternalCall()
	{
		ShowChosunPopup( latestPlayID );
	}
	
	public void ChosunScaleComplete()
	{
		// Within this class, this is the only place the background gets the ClickedBackGround
		// handler.
		Singleton<NGUIHelper>.instance.UIEventListenerConfirm( tutorialBackGround, ClickedBackGround );
	}
	
	public void ShowChosunPopup( int id = 0 )
	{
		// Both flags are cleared first, so clicks during setup are ignored until an action or
		// ActionDelay re-enables them.
		isActionPossible = false;
		isActionIcon = false;
		tutorialBackGround.SetActive( true );
		
		string text = UnitySingleton<DataManager>.instance.GetTutorialText( id );
		// "0" and "blank" are treated like empty text: the character and box are hidden, but the
		// step still runs its save point and action below.
		if( text == string.Empty || text == "0" || text == "blank" )
		{
			chosun.SetActive( false );
			chosunConversationBox.SetActive( false );
			chsunTalkWords.text = string.Empty;
			chsunTalkWords.gameObject.SetActive( false );
		}
		else
		{
			// The text table holds a literal backslash followed by n. It is turned into a real
			// line break here.
			text = text.Replace( "\\n", "\n" );
			chosun.SetActive( true );
			chosunConversationBox.SetActive( true );
			// The label is pinned at local (-235, 213) every time it is shown.
			chsunTalkWords.transform.localPosition = Vector3.right * -235.0f + Vector3.up * 213.0f;
			chsunTalkWords.gameObject.SetActive( true );
			chsunTalkWords.text = text;
		}
		// Saved before any action runs, so the click handlers later reload this exact ID.
		UnitySingleton<TutorialSavePointController>.instance.SetSavePoint( TutorialKey.TutorialLatestPlayTextID, id );
		// The per-step table decides whether the background stays visible; this overrides the
		// SetActive(true) above.
		tutorialBackGround.SetActive( UnitySingleton<TutorialActionController>.instance.GetTutorialPanelBlackTextureActivate( id ) );
		isUseAction = UnitySingleton<TutorialActionController>.instance.TutorialActionConfirm( id );
		if( isUseAction == true )
		{
			actionNumber = UnitySingleton<TutorialActionController>.instance.GetTutorialActionNumber();
			// Action number 0 means nothing is highlighted. isActionIcon then stays false, so a
			// plain background click advances the step.
			if( actionNumber != 0 )
			{
				isActionPossible = true;
				isActionIcon = true;
				// On an action step, clicks are allowed immediately, without waiting for
				// ActionDelay.
				TutorialAction( actionNumber );
			}
		}
		else
		{
			finger.SetActive( false );
		}
		// The pending timer is cancelled and restarted, so the 0.5 s counts from the latest step.
		// For example, steps at t=0 and t=0.3 enable clicks at t=0.8.
		if( IsInvoking( "ActionDelay" ) == true )
		{
			CancelInvoke( "ActionDelay" );
		}
		Invoke( "ActionDelay", 0.5f );
	}
	
	/// <summary>
	/// Called only by name through Invoke, so renaming it breaks the delay silently.
	/// </summary>
	private void ActionDelay()
	{
		isActionPossible = true;
	}
	
	private void PublicAction_LobbyGameStart()
	{
		// Each PublicAction handler first checks that the owning panel exists, then highlights its
		// button together with its label.
		if( Singleton<LobbyController>.instance.GETLobbyPanel != null )
		{
			SetFingerPosition( Singleton<LobbyController>.instance.GETLobbyPanel.gameStartButton.gameObject,
				Singleton<LobbyController>.instance.GETLobbyPanel.gameStartLabel.gameObject );
		}
	}
	
	private void PublicAction_StageGameStart()
	{
		if( Singleton<LobbyController>.instance.GETStageSelectPanel != null )
		{
			SetSpecialFingerPosition( Singleton<LobbyController>.instance.GETStageSelectPanel.GETStageSelectDisplayPanel.gameStartButton, null );
		}
	}
	
	private void PublicAction_BackMove()
	{
		if( Singleton<LobbyController>.instance.GETGoodsPanel != null )
		{
			SetFingerPosition( Singleton<LobbyController>.instance.GETGoodsPanel.revertButton.gameObject, 
				Singleton<LobbyController>.instance.GETGoodsPanel.currentPanelLabel.gameObject );
		}
	}
	
	private void PublicAction_MoveLobby()
	{
		if( Singleton<LobbyController>.instance.GETGameResultPanel != null )
		{
			SetFingerPosition( Singleton<LobbyController>.instance.GETGameResultPanel.resultMainMoveButton.gameObject,
				Singleton<LobbyController>.instance.GETGameResultPanel.resultMainMoveButtonLabel.gameObject );
		}
	}
	
	private void PublicAction_InventoryOpen()
	{
		if( Singleton<LobbyController>.instance.GETLobbyPanel != null )
		{
			// The "New" badge is set to background depth + 2, one above the depth
			// SetFingerPosition gives the copied button sprite. This is done before that call.
			Transform newIcon = Singleton<LobbyController>.instance.GETLobbyPanel.inventoryButton.transform.FindChild( "New" );
			if( newIcon )
			{
				newIcon.GetComponent<UISprite>().depth = tutorialBackGround.GetComponent<UISprite>().depth + 2;
			}
			SetFingerPosition( Singleton<LobbyController>.instance.GETLobbyPanel.inventoryButton.gameObject,
				Singleton<LobbyController>.instance.GETLobbyPanel.inventoryLabel.gameObject );
		}
	}
	
	private void PublicAction_CreateEquipOpen()
	{
		if( Singleton<LobbyController>.instance.GETLobbyPanel != null )
		{
			Transform newIcon = Singleton<LobbyController>.instance.GETLobbyPanel.smityButton.transform.FindChild( "New" );
			if( newIcon )
			{
                newIcon.GetComponent<UISprite>().depth = tutorialBackGround.GetComponent<UISprite>().depth + 2;

			}
			SetFingerPosition( Singleton<LobbyController>.instance.GETLobbyPanel.smityButton.gameObject,
				Singleton<LobbyController>.instance.GETLobbyPanel.smityLabel.gameObject );
		}
	}
	
	private void PublicAction_GachaPanelOpen()
	{
		if( Singleton<LobbyController>.instance.GETLobbyPanel != null )
		{
			SetFingerPosition( Singleton<LobbyController>.instance.GETLobbyPanel.gachaButton.gameObject,
				Singleton<LobbyController>.instance.GETLobbyPanel.gachaLabel.gameObject );
		}
	}
	
	private void LobbyFinalAction()
	{
		// Ends the lobby tutorial: both grounds are hidden, completion save points are written,
		// and the server is told through TutorialClear.
		tutorialBackGround.SetActive( false );
		tutorialNoTouchGround.SetActive( false );
		UnitySingleton<TutorialSavePointController>.instance.SetSavePoint( TutorialKey.Act06_NoticeComplete, true );
		UnitySingleton<TutorialSavePointController>.instance.SetSavePoint( TutorialKey.TutorialAllClear, 1 );
		Singleton<NetworkTableController>.instance.TutorialClear( TutorialComplete );
	}
	
	/// <summary>
	/// Callback for the goods flush started in TutorialComplete.
	/// </summary>
	private void goodsPanelFlushComplete()
	{
		Singleton<LobbyController>.instance.GETLobbyPanel.RequestEventSwitchState();
	}
	
	private void TutorialComplete( string ret_code, string data )
	{
		// Achievement, attendance panel and goods flush run only on "RET_OK". The panel object is
		// destroyed whatever the result.
		if( ret_code == "RET_OK" )
		{
			UnitySingleton<SocialPlayController>.instance.QuestCheck( GoogleAchievementKey.Achievement_Class_D, true );
			Singleton<LobbyController>.instance.GETLobbyPanel.ExternalCallShowAttendancePanel();
			Singleton<CommandManager>.instance.Excute( UIGoodsPanel.goodsPanelFlush, goodsPanelFlushComplete );
		}
		Destroy( this.gameObject );
	}
	
	// Tutorial텍스쳐들
	private void InGameInfoTexture()
	{
		// Skipped in Infinity mode. Otherwise the in-game tutorial panel gets the texture and its
		// infos keyed by latestPlayID, not by the id passed to ShowChosunPopup.
		if( UnitySingleton<DataManager>.instance.GETGameMode != GameMode.Infinity )
		{
			UIPanelBase panel = UnitySingleton<UIManager>.instance.ShowPanel( UI_PANEL.TUTORIAL_GAME_PANEL, false );
			if( panel )
			{
				UITutorialInGamePanel tutorialGamePanel = panel as UITutorialInGamePanel;
				if( tutorialGamePanel )
				{
					tutorialGamePanel.GetTutorialTextureEvent( 
						UnitySingleton<TutorialActionController>.instance.GetTutorialInGameTexture( latestPlayID ), 
						UnitySingleton<TutorialActionController>.instance.GetTutorialInGameTextureInfos( latestPlayID ) );
				}
			}
		}
	}
	
	private void Lobby04ActionCreateEquipArmorTap()
	{
		// Every link in the panel chain is null-checked, and the step does nothing if any link is
		// missing.
		if( Singleton<LobbyController>.instance.GETLobbyPanel != null )
		{
			if( Singleton<LobbyController>.instance.GETLobbyPanel.equipPanel != null )
			{
				if( Singleton<LobbyController>.instance.GETLobbyPanel.equipPanel.equipmentListPanel != null )
				{
					Singleton<LobbyController>.instance.GETTutorialPanel.SetFingerPosition( Singleton<LobbyController>.instance.GETLobbyPanel.equipPanel.equipmentListPanel.createEquipmentArmor, null );
				}
			}
		}
	}
	
	private void Lobby04ActionCreateEquipCreateClick()
	{
		if( Singleton<LobbyController>.instance.GETLobbyPanel != null )
		{
			if( Singleton<LobbyController>.instance.GETLobbyPanel.equipPanel != null )
			{
				if( Singleton<LobbyController>.instance.GETLobbyPanel.equipPanel.equipmentInfoPanel != null )
				{
					Singleton<LobbyController>.instance.GETTutorialPanel.SetFingerPosition( Singleton<LobbyController>.instance.GETLobbyPanel.equipPanel.equipmentInfoPanel.createItemButton, null );
				}
			}
		}
	}
	
	private void Lobby04ActionCreateEquipPopupOkClick()
	{
		// The generic popup's OK button is highlighted without a separate label.
		if( Singleton<LobbyController>.instance.GETPopupPanel != null )
		{
			Singleton<LobbyController>.instance.GETTutorialPanel.SetFingerPosition( Singleton<LobbyController>.instance.GETPopupPanel.OKButton.gameObject, null );
		}
	}
	
	private void Lobby04ActionCreateEquipResultPopupOkClick()
	{
		if( Singleton<LobbyController>.instance.GETLobbyPanel != null )
		{
			if( Singleton<LobbyController>.instance.GETLobbyPanel.equipPanel != null )
			{
				if( Singleton<LobbyController>.instance.GETLobbyPanel.equipPanel.equipmentEventPanel != null )
				{
					// The OK button and its name label are passed separately, so both get copies
					// above the background.
					if( Singleton<LobbyController>.instance.GETLobbyPanel.equipPanel.equipmentEventPanel.createEquipmentPopup != null )
					{
						Singleton<LobbyController>.instance.GETTutorialPanel.SetFingerPosition( Singleton<LobbyController>.instance.GETLobbyPanel.equipPanel.equipmentEventPanel.createEquipmentPopup.okButton, Singleton<LobbyController>.instance.GETLobbyPanel.equipPanel.equipmentEventPanel.createEquipmentPopup.okButtonName.gameObject );
					}
				}
			}
		}
	}
	
	private void Lobby05ActionArmorIconClick()
	{
		if( Singleton<LobbyController>.instance.GETLobbyPanel != null )
		{
			// The loop does not break, so if several ARMOR items exist, the last one in the list
			// is the one highlighted.
			Transform icon = null;
			for( int i = 0;i < Singleton<LobbyController>.instance.GETLobbyPanel.inventoryPanel.inventoryAllItemList.Count;++i )
			{
				if( Singleton<LobbyController>.instance.GETLobbyPanel.inventoryPanel.inventoryAllItemList[ i ].GetComponent< InventoryItem >().GETItemInventoryType == InventoryType.ARMOR )
				{
					icon = Singleton<LobbyController>.instance.GETLobbyPanel.inventoryPanel.inventoryAllItemList[ i ];
				}
			}
			Singleton<LobbyController>.instance.GETTutorialPanel.SetSpecialFingerPosition( icon.gameObject, null );
		}
	}
	
	private void Lobby05ActionArmorEquipClick()
	{
		if( Singleton<LobbyController>.instance.GETLobbyPanel != null )
		{
			if( Singleton<LobbyController>.instance.GETInventoryEquipPanel != null )
			{
				// Uses the special path: the button itself is moved under this panel instead of
				// being copied.
				Singleton<LobbyController>.instance.GETTutorialPanel.SetSpecialFingerPosition( Singleton<LobbyController>.instance.GETInventoryEquipPanel.equipButton.gameObject, null );
			}
		}
	}
	
	private void Lobby06ActionWeaponClick()
	{
		if( Singleton<LobbyController>.instance.GETLobbyPanel != null )
		{
			Transform icon = null;
			// Same scan as the armor step: the last WEAPON item in the list wins.
			for( int i = 0;i < Singleton<LobbyController>.instance.GETLobbyPanel.inventoryPanel.inventoryAllItemList.Count;++i )
			{
				if( Singleton<LobbyController>.instance.GETLobbyPanel.inventoryPanel.inventoryAllItemList[ i ].GetComponent< InventoryItem >().GETItemInventoryType == InventoryType.WEAPON )
				{
					icon = Singleton<LobbyController>.instance.GETLobbyPanel.inventoryPanel.inventoryAllItemList[ i ];
				}
			}
			Singleton<LobbyController>.instance.GETTutorialPanel.SetSpecialFingerPosition( icon.gameObject, null );
		}
	}
	
	private void Lobby06ActionWeaponUpgradeClick()
	{
		if( Singleton<LobbyController>.instance.GETLobbyPanel != null )
		{
			if( Singleton<LobbyController>.instance.GETInventoryEquipPanel != null )
			{
				Singleton<LobbyController>.instance.GETTutorialPanel.SetSpecialFingerPosition( Singleton<LobbyController>.instance.GETInventoryEquipPanel.upGradeButton.gameObject, null );
			}
		}
	}
	
	private void Lobby06ActionWeaponUpgradeOkClick()
	{
		// Clearing the special-target references makes the next SetSpecialIconRevert skip its
		// first block, so the object lifted by step 32 is not moved back.
		targetGo = null;
		targetParentGo = null;
		if( Singleton<LobbyController>.instance.GETLobbyPanel != null )
		{
			if( Singleton<LobbyController>.instance.GETInventoryWeaponPopupPanel != null )
			{
				Singleton<LobbyController>.instance.GETTutorialPanel.SetFingerPosition( Singleton<LobbyController>.instance.GETInventoryWeaponPopupPanel.okButton.gameObject, Singleton<LobbyController>.instance.GETInventoryWeaponPopupPanel.okButtonLabel.gameObject );
			}
		}
	}
	
	private void LobbyFinalActionGachaJewel5Click()
	{
		if( Singleton<LobbyController>.instance.GETLobbyPanel != null )
		{
			if( Singleton<LobbyController>.instance.GETEquipItemPickPanel != null )
			{
				// The pick panel's button04Parent is lifted with the special path.
				Singleton<LobbyController>.instance.GETTutorialPanel.SetSpecialFingerPosition( Singleton<LobbyController>.instance.GETEquipItemPickPanel.button04Parent, null );
			}
		}
	}
	
	private void LobbyFinalActionGachaPopupOKClick()
	{
		// Clears the special-target references so that the next SetSpecialIconRevert skips its
		// first block, as in step 33.
		targetGo = null;
		targetParentGo = null;
		if( Singleton<LobbyController>.instance.GETLobbyPanel != null )
		{
			Singleton<LobbyController>.instance.GETTutorialPanel.SetFingerPosition( Singleton<LobbyController>.instance.GETGachaSpecialCardPopupPanel.OKButton.gameObject, null );
		}
	}
	
	private void LobbyFinalActionGachaResultOkClick()
	{
		// Both kinds of highlight are reverted before the close button is highlighted.
		SetIconRevert();
		SetSpecialIconRevert();
		if( Singleton<LobbyController>.instance.GETLobbyPanel != null )
		{
			Singleton<LobbyController>.instance.GETTutorialPanel.SetFingerPosition( Singleton<LobbyController>.instance.GETCardResultPanel.closeButton, Singleton<LobbyController>.instance.GETCardResultPanel.labelClose.gameObject );
		}
	}
	
	private void LobbyFinalActionCloseGachaClick()
	{
		if( Singleton<LobbyController>.instance.GETLobbyPanel != null )
		{
			// Highlights the pick panel's close button with no label.
			Singleton<LobbyController>.instance.GETTutorialPanel.SetFingerPosition( Singleton<LobbyController>.instance.GETEquipItemPickPanel.buttonClose.gameObject, null );
		}
	}
	
	private void LobbyFinalActionCardIconClick()
	{
		if( Singleton<LobbyController>.instance.GETLobbyPanel != null )
		{
			Transform icon = null;
			// The last CARD item in the inventory list is the one highlighted.
			for( int i = 0;i < Singleton<LobbyController>.instance.GETLobbyPanel.inventoryPanel.inventoryAllItemList.Count;++i )
			{
				if( Singleton<LobbyController>.instance.GETLobbyPanel.inventoryPanel.inventoryAllItemList[ i ].GetComponent< InventoryItem >().GETItemInventoryType == InventoryType.CARD )
				{
					icon = Singleton<LobbyController>.instance.GETLobbyPanel.inventoryPanel.inventoryAllItemList[ i ];
				}
			}
			Singleton<LobbyController>.instance.GETTutorialPanel.SetSpecialFingerPosition( icon.gameObject, null );
		}
	}
	
	private void LobbyFinalActionCardEquipClick()
	{
		if( Singleton<LobbyController>.instance.GETLobbyPanel != null )
		{
			if( Singleton<LobbyController>.instance.GETInventoryEquipPanel != null )
			{
				// The card equip step uses the copying path with the button's label, unlike the
				// armor equip step, which lifts the button itself.
				Singleton<LobbyController>.instance.GETTutorialPanel.SetFingerPosition( Singleton<LobbyController>.instance.GETInventoryEquipPanel.equipButton.gameObject, Singleton<LobbyController>.instance.GETInventoryEquipPanel.equipButtonLabel.gameObject );
			}
		}
	}
	
	private void FinalAction()
	{
		// Step 71 has already hidden balloon1. Both textures are unloaded here, so steps 70 and 71
		// must reload them before they can be shown again.
		balloon2.gameObject.SetActive( false );
		tutorialNoTouchGround.SetActive( false );
		Resources.UnloadAsset( balloon1.mainTexture );
		Resources.UnloadAsset( balloon2.mainTexture );
		UnitySingleton<TutorialSavePointController>.instance.SetSavePoint( TutorialKey.Act06_TutorialLobbyComplete, true );
	}
	
	private void LobbyBalloonShow01()
	{
		// Only Korean and English set a file suffix. The texture path is built from the atlas path
		// plus that suffix.
		finger.SetActive( false );
		string langName = string.Empty;
		switch( UnitySingleton<CountryController>.instance.Language )
		{
		case CountryController.LanguageType.KOREAN:
			langName = "kr";
			break;
		case CountryController.LanguageType.ENGLISH:
			langName = "en";
			break;
		}
		balloon1.mainTexture = UnitySingleton<ResourceManager>.instance.LoadPrefabSpecial< Texture2D >( NGUIResourcesPath.NGUIAtlasPath + "Tutorial/tutorial6_1_" + langName ) as Texture2D;
		balloon1.MakePixelPerfect();
		balloon1.gameObject.SetActive( true );
		tutorialNoTouchGround.SetActive( true );
		// The no-touch ground now also advances steps. ClickedBackGround allows this on action
		// steps because the balloon is active.
		UIEventListener.Get( tutorialNoTouchGround ).onClick = ClickedBackGround;
	}
	
	private void LobbyBalloonShow02()
	{
		string langName = string.Empty;
		switch( UnitySingleton<CountryController>.instance.Language )
		{
		case CountryController.LanguageType.KOREAN:
			langName = "kr";
			break;
		case CountryController.LanguageType.ENGLISH:
			langName = "en";
			break;
		}
		// Hides the first balloon before loading and showing the second.
		balloon1.gameObject.SetActive( false );
		balloon2.mainTexture = UnitySingleton<ResourceManager>.instance.LoadPrefabSpecial< Texture2D >( NGUIResourcesPath.NGUIAtlasPath + "Tutorial/tutorial6_2_" + langName ) as Texture2D;
		balloon2.MakePixelPerfect();
		balloon2.gameObject.SetActive( true );
	}
	
	public void TutorialAction( int actionNumber )
	{
		// Maps table action numbers to step handlers. A number not listed here does nothing, and 5
		// ends the tutorial through LobbyFinalAction.
		switch( actionNumber )
		{
		// Public
		case 1:	PublicAction_CreateEquipOpen();				break;
		case 2:	PublicAction_InventoryOpen();				break;
		case 3: PublicAction_GachaPanelOpen();				break;
		
		// Lobby04
		case 11: Lobby04ActionCreateEquipArmorTap();			break;
		case 12: Lobby04ActionCreateEquipCreateClick();			break;
		case 13: Lobby04ActionCreateEquipPopupOkClick();		break;
		case 14: Lobby04ActionCreateEquipResultPopupOkClick();	break;
		
		// Lobby05
		case 20: Lobby05ActionArmorIconClick();					break;
		case 21: Lobby05ActionArmorEquipClick();				break;
		
		// Lobby06
		case 31: Lobby06ActionWeaponClick();					break;
		case 32: Lobby06ActionWeaponUpgradeClick();				break;
		case 33: Lobby06ActionWeaponUpgradeOkClick();			break;
		
		// LobbyFinal
		case 41: LobbyFinalActionGachaJewel5Click();			break;
		case 42: LobbyFinalActionGachaPopupOKClick();			break;
		case 43: LobbyFinalActionGachaResultOkClick();			break;
		case 44: LobbyFinalActionCloseGachaClick();				break;
		case 51: LobbyFinalActionCardIconClick();				break;
		case 52: LobbyFinalActionCardEquipClick();				break;
		case 70: LobbyBalloonShow01();							break;
		case 71: LobbyBalloonShow02();							break;
		case 72: FinalAction();									break;
		case 5:	LobbyFinalAction();								break;
		
		// Extra
		case 100: InGameInfoTexture();							break;
		case 101: PublicAction_LobbyGameStart();				break;
		case 102: PublicAction_StageGameStart();				break;
		case 103: PublicAction_BackMove();						break;
		case 104: PublicAction_MoveLobby();						break;
		}
	}
	
	/// <summary>
	/// Shows the originals and hides the copies; the copies are not destroyed. Each null check lets
	/// this run when nothing is highlighted.
	/// </summary>
	private void SetIconRevert()
	{
		if( iconOriginal != null )
		{
			iconOriginal.SetActive( true );
		}
		if( iconCopy != null )
		{
			iconCopy.SetActive( false );
		}
		if( iconNameOriginal != null )
		{
			iconNameOriginal.SetActive( true );
		}
		if( iconNameCopy != null )
		{
			iconNameCopy.SetActive( false );
		}
	}
	
	/// <summary>
	/// Undoes SetSpecialFingerPosition. It removes the depth offset from the object and all its
	/// children, then puts the object back under its old parent at its saved local position.
	/// </summary>
	public void SetSpecialIconRevert()
	{
		if( targetParentGo != null && targetGo != null )
		{
			// Uses the same offset formula as SetSpecialFingerPosition, so subtracting it undoes
			// the earlier addition as long as the background depth has not changed. With
			// background depth 10, 11 is subtracted from every sprite and label, inactive ones
			// included.
			int depth = tutorialBackGround.GetComponent< UISprite >().depth + 1;
			UISprite[] sprites = targetGo.GetComponentsInChildren< UISprite >( true );
			for( int j = 0;j < sprites.Length;++j )
			{
				sprites[ j ].depth -= depth;
			}
			UILabel[] labels = targetGo.GetComponentsInChildren< UILabel >( true );
			for( int j = 0;j < labels.Length;++j )
			{
				labels[ j ].depth -= depth;
			}
			// Reparents the object under its saved parent at its saved local position, and keeps
			// the returned object as targetGo.
			targetGo = NGUITools.NotInstantiateAddChild( targetParentGo, targetGo, originalPos );
			targetGo.SetActive( true );
		}
		if( targetLabelParentGo != null && targetLabelGo != null )
		{
			// The label goes back only if a label was given to the last special call.
			targetLabelGo = NGUITools.NotInstantiateAddChild( targetLabelParentGo, targetLabelGo, originalPosLabel );
			targetLabelGo.SetActive( true );
		}
	}
	
	public void SetSpecialFingerPosition( GameObject target, GameObject targetLabel = null )
	{
		if( target != null )
		{
			// Parent, object and local position are recorded before the move so that
			// SetSpecialIconRevert can reverse it.
			targetParentGo = target.transform.parent.gameObject;
			targetGo = target;
			originalPos = targetGo.transform.localPosition;
			// Under this panel, the position is parent local plus own local. For example, a parent
			// at (100, 50) and a target at (20, -10) give (120, 40). Only one parent level is
			// added.
			iconCopy = NGUITools.NotInstantiateAddChild( gameObject, targetGo, 
				Vector3.right * ( targetGo.transform.parent.localPosition.x + targetGo.transform.localPosition.x ) + 
				Vector3.up * ( targetGo.transform.parent.localPosition.y + targetGo.transform.localPosition.y ) );
			// Toggling off and on makes Unity run OnDisable and OnEnable on its components after
			// the move.
			iconCopy.SetActive( false );
			iconCopy.SetActive( true );
			int depth = tutorialBackGround.GetComponent< UISprite >().depth + 1;
			if( iconCopy.GetComponent< UISprite >() )
			{
				// The root widget is set to 0 first. Since GetComponentsInChildren includes the
				// root itself, the loop below leaves the root exactly at background + 1. With
				// background 10, the root gets 11 and a child at 2 gets 13.
				iconCopy.GetComponent< UISprite >().depth = 0;
			}
			else if( iconCopy.GetComponent< UILabel >() )
			{
				iconCopy.GetComponent< UILabel >().depth = 0;
			}
			// Passing true includes inactive children, so they are shifted as well.
			UISprite[] sprites = iconCopy.GetComponentsInChildren< UISprite >( true );
			if( sprites != null && sprites.Length > 0 )
			{
				for( int i = 0;i < sprites.Length;++i )
				{
					sprites[ i ].depth += depth;
				}
			}
			UILabel[] labels = iconCopy.GetComponentsInChildren< UILabel >( true );
			if( labels != null && labels.Length > 0 )
			{
				for( int i = 0;i < labels.Length;++i )
				{
					labels[ i ].depth += depth;
				}
			}
			FingerPointPosition( iconCopy.transform );
		}
		if( targetLabel != null )
		{
			// The label is moved the same way, with its own saved parent and position.
			targetLabelParentGo = targetLabel.transform.parent.gameObject;
			targetLabelGo = targetLabel;
			originalPosLabel = targetLabelGo.transform.localPosition;
			iconNameCopy = NGUITools.NotInstantiateAddChild( gameObject, targetLabelGo, 
				Vector3.right * ( targetLabelGo.transform.parent.localPosition.x + targetLabelGo.transform.localPosition.x ) + 
				Vector3.up * ( targetLabelGo.transform.parent.localPosition.y + targetLabelGo.transform.localPosition.y ) );
			iconNameCopy.SetActive( false );
			iconNameCopy.SetActive( true );
			int depth = tutorialBackGround.GetComponent< UISprite >().depth + 1;
			if( iconNameCopy.GetComponent< UISprite >() )
			{
				iconNameCopy.GetComponent< UISprite >().depth = depth;
			}
			else if( iconNameCopy.GetComponent< UILabel >() )
			{
				iconNameCopy.GetComponent< UILabel >().depth = depth;
			}
			// Without the true argument, inactive children of the label are left at their old
			// depth.
			UISprite[] sprites = iconNameCopy.GetComponentsInChildren< UISprite >();
			if( sprites != null && sprites.Length > 0 )
			{
				for( int i = 0;i < sprites.Length;++i )
				{
					sprites[ i ].depth += depth;
				}
			}
			UILabel[] labels = iconNameCopy.GetComponentsInChildren< UILabel >();
			if( labels != null && labels.Length > 0 )
			{
				for( int i = 0;i < labels.Length;++i )
				{
					labels[ i ].depth += depth;
				}
			}
		}
		
	}
	
	/// <summary>
	/// Marker children name the corner where the finger goes: LeftTop 0°, LeftBottom 90°,
	/// RightBottom 180°, RightTop 270° about z, placed at the marker's world position. If several
	/// markers exist, the last one wins; if none match, the finger stays where it was.
	/// </summary>
	public void FingerPointPosition( Transform target )
	{
		finger.SetActive( true );
		if( target.transform.childCount > 0 )
		{
			for( int i = 0;i < target.transform.childCount;++i )
			{
				if( target.GetChild( i ).name == "Finger_LeftTop" )
				{
					finger.transform.localEulerAngles = Vector3.forward * 0f;
					finger.transform.position = target.GetChild( i ).position;
				}
				else if( target.GetChild( i ).name == "Finger_LeftBottom" )
				{
					finger.transform.localEulerAngles = Vector3.forward * 90f;
					finger.transform.position = target.GetChild( i ).position;
				}
				else if( target.GetChild( i ).name == "Finger_RightBottom" )
				{
					finger.transform.localEulerAngles = Vector3.forward * 180f;
					finger.transform.position = target.GetChild( i ).position;
				}
				else if( target.GetChild( i ).name == "Finger_RightTop" )
				{
					finger.transform.localEulerAngles = Vector3.forward * 270f;
					finger.transform.position = target.GetChild( i ).position;
				}
			}
		}
		else
		{
			// With no children, the finger is offset from iconCopy rather than from target. An
			// iconCopy at (120, 40) puts the finger at (115, 45).
			finger.transform.localPosition = Vector3.right * ( iconCopy.transform.localPosition.x - 5.0f ) + 
				Vector3.up * ( iconCopy.transform.localPosition.y + 5.0f );
		}
	}
	
	public void SetFingerPosition( GameObject icon, GameObject iconName )
	{
		iconOriginal = icon;
		iconNameOriginal = iconName;
		iconCopy = null;
		// The copy is placed at the original's local position without the parent offset that the
		// special path adds.
		iconCopy = NGUITools.AddChildCustomPos( this.gameObject, icon, iconOriginal.transform.localPosition );
		iconNameCopy = null;
		
		// If the copied control already contains a label, that label becomes the name source, and
		// the iconName argument is not used.
		UILabel checkLabel = iconCopy.transform.GetComponentInChildren< UILabel >();
		if( checkLabel != null )
		{
			iconNameOriginal = null;
			iconNameOriginal = checkLabel.gameObject;
			iconNameCopy = NGUITools.AddChildCustomPos( this.gameObject, checkLabel.gameObject, iconOriginal.transform.localPosition );
		}
		else if( iconName != null )
		{
			iconNameCopy = NGUITools.AddChildCustomPos( this.gameObject, iconName, iconNameOriginal.transform.localPosition );
		}
		
		if( iconCopy != null )
		{
			// Click listeners are copied, so pressing the copy triggers what the original would.
			UIEventListener.CopyAndPasteEventListener( iconOriginal, iconCopy );
			if( iconCopy.GetComponent< UISprite >() != null )
			{
				// The copy's sprite is placed at background + 1. If the root has no sprite, the
				// first sprite among its children gets that depth.
				iconCopy.GetComponent< UISprite >().depth = tutorialBackGround.GetComponent< UISprite >().depth + 1;
			}
			else
			{
				iconCopy.GetComponentInChildren< UISprite >().depth = tutorialBackGround.GetComponent< UISprite >().depth + 1;
			}
		}
		if( iconNameCopy != null )
		{
			if( iconCopy != null )
			{
				int depthTemp = 0;
				if( iconCopy.GetComponent< UISprite >() != null )
				{
					// The name label is placed one above the copy's sprite. With background 10,
					// the sprite is at 11 and the label at 12.
					depthTemp = iconCopy.GetComponent< UISprite >().depth + 1;
				}
				else
				{
					depthTemp = iconCopy.GetComponentInChildren< UISprite >().depth + 1;
				}
				if( iconNameCopy.GetComponent< UILabel >() != null )
				{
					iconNameCopy.GetComponent< UILabel >().depth = depthTemp;
				}
				else
				{
					iconNameCopy.GetComponentInChildren< UILabel >().depth = depthTemp;
				}
			}
			else
			{
				iconNameCopy.GetComponent< UILabel >().depth = tutorialBackGround.GetComponent< UISprite >().depth + 1;
			}
		}
		// The originals are hidden so that only the raised copies are seen and clickable.
		if( iconOriginal != null )
		{
			iconOriginal.SetActive( false );
		}
		if( iconNameOriginal != null )
		{
			iconNameOriginal.SetActive( false );
		}
		// Markers are searched on the original. If it has no children, FingerPointPosition falls
		// back to iconCopy's position.
		FingerPointPosition( iconOriginal.transform );
	}
	
	public void ClickedFingerPoint()
	{
		// Needs both flags, so this does nothing on steps without an action or before
		// ShowChosunPopup has finished.
		if( isActionPossible == true && isActionIcon == true )
		{
			latestPlayID = UnitySingleton<TutorialSavePointController>.instance.GetSavePointInt( TutorialKey.TutorialLatestPlayTextID );
			// Per-step save key; "blank" means the step writes no save point.
			string saveKey = UnitySingleton<TutorialActionController>.instance.GetTutorialSavePoint( latestPlayID );
			if( saveKey != "blank" )
			{
				UnitySingleton<TutorialSavePointController>.instance.SetSavePoint( saveKey, true );
			}
			// For action 103, the copies are only hidden. For any other action, SetIconRevert also
			// shows the originals again.
			if( UnitySingleton<DataManager>.instance.GetTutorialActionNumber( latestPlayID ) == 103 )
			{
				if( iconCopy != null )
				{
					iconCopy.SetActive( false );
				}
				if( iconNameCopy != null )
				{
					iconNameCopy.SetActive( false );
				}
			}
			else
			{
				SetIconRevert();
			}
			SetSpecialIconRevert();
			latestPlayID++;
			// If the next ID should not use this panel, the ID is saved and the panel object is
			// deactivated. In stage select, main game and result states, the next step is still
			// shown first.
			if( UnitySingleton<TutorialActionController>.instance.GetTutorialPanelActivate( latestPlayID ) == false )
			{
				UnitySingleton<TutorialSavePointController>.instance.SetSavePoint( TutorialKey.TutorialLatestPlayTextID, latestPlayID );
				if( UnitySingleton<UIStateManager>.instance.FSM.Current_State == UIStateManager.UI_STATE.STATE_STAGESELECT ||
					UnitySingleton<UIStateManager>.instance.FSM.Current_State == UIStateManager.UI_STATE.STATE_MAINGAME ||
					UnitySingleton<UIStateManager>.instance.FSM.Current_State == UIStateManager.UI_STATE.STATE_RESULT )
				{
					ShowChosunPopup( latestPlayID );
				}
				gameObject.SetActive( false );
			}
			else
			{
				ShowChosunPopup( latestPlayID );
			}
		}
	}
	
	private void ClickedBackGround( GameObject go )
	{
		// A click with no highlighted control always advances. On an action step, it advances only
		// while a balloon is active or once Act06_TutorialLobbyComplete is saved; otherwise only
		// the highlighted control moves on.
		if( isActionPossible == true )
		{
			latestPlayID = UnitySingleton<TutorialSavePointController>.instance.GetSavePointInt( TutorialKey.TutorialLatestPlayTextID );
			if( isActionIcon == false )
			{
				latestPlayID++;
				ShowChosunPopup( latestPlayID );
			}
			else if( balloon1.gameObject.activeSelf == true || balloon2.gameObject.activeSelf == true )
			{
				latestPlayID++;
				ShowChosunPopup( latestPlayID );
			}
			else if( UnitySingleton<TutorialSavePointController>.instance.GetSavePointBool( TutorialKey.Act06_TutorialLobbyComplete ) == true )
			{
				latestPlayID++;
				ShowChosunPopup( latestPlayID );
			}
		}
	}
	
	public override void OnDestroy()
	{
		// Adds nothing beyond the base class's OnDestroy.
		base.OnDestroy();
	}
}
