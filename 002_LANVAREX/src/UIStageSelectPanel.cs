/*
 * Drives the stage select screen. Init builds one tutorial stage bar and one bar per chapter under
 * a horizontally scrolled view, registers a handler component per game mode, and picks the
 * starting chapter and stage from DataManager's result-button state. Chapter pages sit at
 * multiples of 1136 units. Arrow clicks set a target that Update lerps toward, and on arrival
 * FirstSelect sends OnClick to a stage button of that chapter. MapInfo is handed to every stage
 * bar as its callback and fills the info display from DataManager's current chapter and stage.
 * Starting a mode puts the display and goods panels into a support state whose close callback
 * restores the normal-game state, and guerrilla and boss availability is rechecked every second
 * while the app has focus.
 */
using System;
using UnityEngine;
using LANVAREX;
using System.Collections.Generic;

public class UIStageSelectPanel : UIPanelBase 
{

	UIStageSelectDisplayPanel stageSelectDisplayPanel;

	/// <summary>
	/// Text id for a one-shot error popup: when it is non-zero at Init, the text is shown in a mini
	/// popup and the field is reset to 0, so each value is shown once.
	/// </summary>
	public static int PopUpStringID = 0;
	/// <summary>
	/// Key under which Init registers a GameStartCommand for this panel and OnDestroy removes it.
	/// </summary>
	public static readonly string GameStartString = "UIStageSelectPanel_GameStart";

	// Dungeon Mode Game Start Button Object
	public GameObject stageSelectInfinityButton;
	public UILabel	  stageSelectInfinityLabel;
	public GameObject stageSelectBossButton;
	public UILabel	  stageSelectBossLabel;
	public GameObject stageSelectGuerrillaButton;
	public UILabel	  stageSelectGuerrillaLabel;

	public UIStageSelectDisplayPanel GETStageSelectDisplayPanel
	{
		get
		{
			return stageSelectDisplayPanel;
		}
	}

	// Arrow Button Object
	public GameObject leftButton,rightButton;
	public Transform m_ScrollView;

	private float correctionAddTime = 0f;
	/// <summary>
	/// True while a chapter scroll is running; MoveScroll clears it through its ref parameter once
	/// the view arrives.
	/// </summary>
	private bool isButtonMove = false;
	private StageInfo selectedStageInfo;
	/// <summary>
	/// Chapter the view has settled on. It is only updated by SetChapterStage, ResultPlayStart and
	/// the end of MoveScroll, so it lags behind currentSelectedChapter during a scroll.
	/// </summary>
	private int selectedChapter = 0;
	/// <summary>
	/// Arrow target chapter, changed at once on click; MapInfo also uses it to look up stage data.
	/// </summary>
	private int currentSelectedChapter = 0;
	/// <summary>
	/// Stage saved by MoveScroll before it forces Stage to 1; FirstSelect writes it back when no
	/// selectable button is found.
	/// </summary>
	private int beforeStage;
	private UIButton leftArrowBtn;
	private UIButton rightArrowBtn;
	private UIGoodsPanel goodsPanel;

	// UI Scroll Move Velocity
	public float scrollSpeed = 6f;
	// UI Scroll Move Target Position
	private Vector3 scrollTargetPos = Vector3.zero; 
	/// <summary>
	/// Copied from the stage button's isLock by FirstSelect; while true, StartNormalGame shows the
	/// locked popup instead of starting.
	/// </summary>
	private bool isChildLock;
	private UIPanelBase lockStageClickPanel;

	public StageInfo GETStageInfo
	{
		get
		{
			return selectedStageInfo;
		}
	}

	/// <summary>
	/// Maps each mode to the handler component added in Init. The Start methods index it with
	/// DataManager's GETGameMode, so a mode outside the four keys throws KeyNotFoundException.
	/// </summary>
	Dictionary<GameMode, IStageSelectAction> dungeonTable = new Dictionary<GameMode, IStageSelectAction>();

	/// <summary>
	/// Step order matters here: dungeonTable must be filled before the result-state switch calls
	/// any Start method, and the display panel must exist before stage bars call MapInfo.
	/// </summary>
	public override void Init ()
	{
		base.Init ();

		UnitySingleton<StageSelectBGController>.instance.StageSelectBackGroundsLoad(this.gameObject);

		NetworkPacketProtocol.CUserCharList useCharInfo = UnitySingleton<NetworkTableHelper>.instance.GetUseCharacter();

		if(useCharInfo != null)
			Singleton<PlayerAccountManager>.instance.GETCharacterID = useCharInfo.char_id;

		// Clearing first keeps Dictionary.Add from throwing ArgumentException on duplicate keys if
		// Init runs again on this object.
		dungeonTable.Clear();
		dungeonTable.Add(GameMode.Normal, this.gameObject.AddComponent<NormalDungeon>());
		dungeonTable.Add(GameMode.Infinity, this.gameObject.AddComponent<InfinityDungeon>());
		dungeonTable.Add(GameMode.Guerrilla, this.gameObject.AddComponent<GuerillaDungeon>());
		dungeonTable.Add(GameMode.Boss, this.gameObject.AddComponent<BossDungeon>());

		UIPanel panel = this.GetComponent<UIPanel>();

		if(panel)
			panel.Refresh();

		Singleton<LobbyController>.instance.SetStagePanelCache(this);

		UnitySingleton<StageSelectController>.instance.SetUIStageSelectPanel(this);

		UnitySingleton<DataManager>.instance.StageStarInfoFlush();

		// The display starts in GAME_OUT state, with its start button wired to StartNormalGame;
		// SupportPanelClose restores exactly this wiring.
		stageSelectDisplayPanel = UnitySingleton<UIManager>.instance.ShowPanel(UI_PANEL.STAGESELECT_DISPLAY_PANEL).GetComponent<UIStageSelectDisplayPanel>();
		stageSelectDisplayPanel.SetGameStartEventListner(DisplayType.GAME_OUT, StartNormalGame);
		stageSelectDisplayPanel.SetPanelActive(DisplayType.GAME_OUT);

        LANVAREX.FlowSpeed.flowSpeedMultiple = 1f;
		// Instantiate Stage Bar Prefab
		GameObject obj =  UnitySingleton<ResourceManager>.instance.LoadPrefap( NGUIResourcesPath.NGUIStageSelectItemPath + "StageBarTutorial" , m_ScrollView.gameObject, Vector3.zero, Vector3.zero );

		UIStageBar stageBar = obj.GetComponent<UIStageBar>();
		if(stageBar)
		{
			stageBar.SetChapter(0,MapInfo);
		}

		// Chapter bars get indices 1 through MaxChapter, and the tutorial bar gets 0, so there are
		// MaxChapter + 1 pages in all.
		for (int i = 0; i < Common.MaxChapter; i++) 
		{
			obj =  UnitySingleton<ResourceManager>.instance.LoadPrefap( NGUIResourcesPath.NGUIStageSelectItemPath + "StageBar" , m_ScrollView.gameObject, Vector3.zero, Vector3.zero );
			stageBar = obj.GetComponent<UIStageBar>();
			if(stageBar)
			{
				stageBar.SetChapter(i+1,MapInfo);
			}
		}

		// Forces a collection and unloads assets no longer referenced after the prefabs are
		// instantiated.
		System.GC.Collect();
		Resources.UnloadUnusedAssets();

		//닉네임 패널이 걍 실행만 되어있는 상태로 크리스탈을 사용할 시 갑자기 닉네임 입력 팝업이 나옴
		//그래서 선행 처리로 닉네임을 셋팅시킴
		var refPanel = UnitySingleton<UIManager>.instance.ShowPanel(UI_PANEL.NICK_NAME_PANEL, false);
		if(refPanel!= null)
		{
		   var nickNamePanel =refPanel as UINickNamePanel;

			if(nickNamePanel)
			{
			 nickNamePanel.SetNickNameInfo();
			}
		}

		UIEventListener.SetOnClickEvent(stageSelectInfinityButton, StartInfinityGame);
		UIEventListener.SetOnClickEvent(stageSelectGuerrillaButton, StartGuerrillaGame);
		UIEventListener.SetOnClickEvent(stageSelectBossButton, StartBossDungeonGame);

		stageSelectInfinityLabel.text = UnitySingleton<DataManager>.instance.GetText(15000071);
		stageSelectBossLabel.text = UnitySingleton<DataManager>.instance.GetText(13001530);
		stageSelectGuerrillaLabel.text = UnitySingleton<DataManager>.instance.GetText(13001531);

		stageSelectInfinityButton.SetActive(true);
		stageSelectGuerrillaButton.SetActive(true);
		stageSelectBossButton.SetActive(true);
		stageSelectInfinityLabel.gameObject.SetActive(true);
		stageSelectBossLabel.gameObject.SetActive(true);
		stageSelectGuerrillaLabel.gameObject.SetActive(true);

		UIEventListener.SetOnClickEvent(leftButton,LeftArrow);
		UIEventListener.SetOnClickEvent(rightButton,RightArrow);

		// 골드,다이아,마나두 갱신
		goodsPanel = UnitySingleton<UIManager>.instance.ShowPanel(UI_PANEL.GOODS_PANEL, false) as UIGoodsPanel;
		// The goods panel's back action goes to RevertLobby while no mode is open;
		// SupportPanelOpen swaps it to SupportPanelClose.
		goodsPanel.RevertLobbyStateFlush(13100054);
		goodsPanel.GoodsRightMove(true,false, null ,RevertLobby);
		goodsPanel.UpdateExternalGoods();

		DungeonChecker();

		// Resetting difficulty to 0 makes MapInfo show the cost "2" for infinity mode until
		// changed.
		UnitySingleton<DataManager>.instance.GETInfinityDifficulty = 0;

		Singleton<CommandManager>.instance.Add(GameStartString, new GameStartCommand(this));

		UnitySingleton<AudioManager>.instance.PlayBGM("StageSelect");

		//화살표가 null일리는 없지만 우려되므로 체크함
		if(leftButton)
		leftArrowBtn = leftButton.GetComponent<UIButton>();
		
		if(rightButton)
		rightArrowBtn = rightButton.GetComponent<UIButton>();

		// Chooses where the view opens from how the result screen was left; every branch that
		// reaches SetChapterStage also sets both chapter fields and the scroll position.
		switch(UnitySingleton<DataManager>.instance.resultButtonState)
		{
			// Replay positions the view on the cleared stage and then re-enters the start method
			// of the mode that was last played.
			case DataManager.SelectResultButtonState.Replay:
				StageReplay();
				#region StageReplay()에서 replay시 이전 modeTYPE에 실행할 함수 실행
				switch(UnitySingleton<DataManager>.instance.GETGameMode)
				{
				case GameMode.Normal:
					StartNormalGame(null);
					break;
					
				case GameMode.Guerrilla:
					StartGuerrillaGame(null);
					break;
					
				case GameMode.Boss:
					StartBossDungeonGame(null);
					break;
					
				case GameMode.Infinity:
					StartInfinityGame(null);
					break;
				default:
				break;
				}
				#endregion

				break;
				
			case DataManager.SelectResultButtonState.NextPlay:

			// No SetChapterStage runs on this path, so currentSelectedChapter keeps its current
			// value (0 on a fresh panel) and StartNormalGame takes its tutorial branch. For
			// example, Stage 3 becomes 4.
			if(UnitySingleton<DataManager>.instance.Chapter == 0 && UnitySingleton<DataManager>.instance.Stage < 5)
			{
				++UnitySingleton<DataManager>.instance.Stage;
				StartNormalGame(null);
			}
			else
			{
						StageNextPlay();

						// isChildLock is set by FirstSelect, which StageNextPlay only schedules
						// with Invoke; the lock check therefore runs in ResultPlayStart after it.
						CancelInvoke("FirstSelect");
						Invoke("ResultPlayStart",0f);
			}
			   break;
				
			// Same deferred start as NextPlay, but positioned on the stage stored as
			// GETStuffStageIndex.
			case DataManager.SelectResultButtonState.StuffGetPlay:
				StageGetStuffPlay();

				CancelInvoke("FirstSelect");
				Invoke("ResultPlayStart",0f);

				break;
				
			default:
				// With no result state, the view opens on the last cleared stage saved in prefs.
				StageBasePlay(	CustomPlayerPrefs.GetIntData(DataKey.FinalClearStage));
				break;
		}

		//어니 챕터에 있는지에 따라 화살표 disable
		if(currentSelectedChapter == 0)
		{
			// Arrow visibility follows the chapter chosen by the switch above: chapter 0 has no
			// left arrow, and MaxChapter has no right arrow.
			leftButton.SetActive(false);
			rightButton.SetActive(true);
		}
		else if(currentSelectedChapter == Common.MaxChapter)
		{
			leftButton.SetActive(true);
			rightButton.SetActive(false);
		}
		else
		{
			leftButton.SetActive(true);
			rightButton.SetActive(true);
		}

		if(PopUpStringID != 0)
		{
			//잘못된 조작으로 인한 에러 메세지 팝업
			DataManager dataManager = UnitySingleton<DataManager>.instance;
			// The popup receives its text through SendMessage; DontRequireReceiver avoids an error
			// if the panel has no SetText.
			UIPanelBase popupPanel = UnitySingleton<UIManager>.instance.ShowPanel(UI_PANEL.MINIPOPUP_PANEL, false);
			string popupText = dataManager.GetText(PopUpStringID);
			if(popupPanel)
			popupPanel.SendMessage("SetText", popupText, SendMessageOptions.DontRequireReceiver);
			PopUpStringID = 0;
		}

		// BossStagePlay is kept so that a weekend BossDungeonPlayChecker tick can start the boss
		// dungeon; every other state is consumed here.
		if(UnitySingleton<DataManager>.instance.resultButtonState != DataManager.SelectResultButtonState.BossStagePlay)
			UnitySingleton<DataManager>.instance.resultButtonState = DataManager.SelectResultButtonState.None;
	}

#region Periodic Dungeon Play Check
	// 던전 오픈 체크 타이머 초기화
	private void DungeonChecker()
	{
		// Runs both checks at once so the icons are right immediately. Cancelling before
		// InvokeRepeating keeps repeated calls from SupportPanelClose or focus changes from
		// stacking duplicate timers.
		GuerrillaPlayChecker();
		BossDungeonPlayChecker();

		CancelInvoke("GuerrillaPlayChecker");
		InvokeRepeating("GuerrillaPlayChecker", 1f, 1f);

		CancelInvoke("BossDungeonPlayChecker");
		InvokeRepeating("BossDungeonPlayChecker", 1f, 1f);
	}

	/// <summary>
	/// 매일 정해진 두 시간대에 오픈
	/// 
	/// 월,목			:	옥천
	/// 화,금	:	마산
	/// 수,토,일	:	영등포
	/// </summary>
	private void GuerrillaPlayChecker()
	{

		// Open when the hour falls in either window; the end hours are exclusive. With a start of
		// 12 and an end of 13, 12:59 is open and 13:00 is closed.
		DateTime dt = UtilManager.ReturnLocalTimeStamp();

		//First Guerrilla Dungeon Time Open
		if(		(dt.Hour >= DungeonOpenCloseTime.guerrillaStartTime_1 && 
		    	    dt.Hour < DungeonOpenCloseTime.guerrillaEndTime_1) ||

				    //Second Guerrilla Dungeon Time Open 
		       	    (	dt.Hour >= DungeonOpenCloseTime.guerrillaStartTime_2 && 
			            dt.Hour < DungeonOpenCloseTime.guerrillaEndTime_2 )
            )
		{
			DayOfWeek dayInfo = UtilManager.GetDay();

			// Stores dungeon number 1 on Monday and Thursday, 2 on Tuesday and Friday, and 3 on
			// Wednesday, Saturday and Sunday; 0 is stored when closed.
			switch(dayInfo)
			{
			case DayOfWeek.Monday:
				CustomPlayerPrefs.SetIntData(DataKey.GuerrillaDungeonNumber, 1);
				break;
				
			case DayOfWeek.Tuesday:
				CustomPlayerPrefs.SetIntData(DataKey.GuerrillaDungeonNumber, 2);
				break;
				
			case DayOfWeek.Wednesday:
				CustomPlayerPrefs.SetIntData(DataKey.GuerrillaDungeonNumber, 3);
				break;
				
			case DayOfWeek.Thursday:
				CustomPlayerPrefs.SetIntData(DataKey.GuerrillaDungeonNumber, 1);
				break;
				
			case DayOfWeek.Friday:
				CustomPlayerPrefs.SetIntData(DataKey.GuerrillaDungeonNumber, 2);
			   break;
				
			case DayOfWeek.Saturday:
				CustomPlayerPrefs.SetIntData(DataKey.GuerrillaDungeonNumber, 3);
				break;
				
			case DayOfWeek.Sunday:
				CustomPlayerPrefs.SetIntData(DataKey.GuerrillaDungeonNumber, 3);
				break;
			default:
				CustomPlayerPrefs.SetIntData(DataKey.GuerrillaDungeonNumber, 1);
				break;
			}

			EventDungeonIconState(GameMode.Guerrilla, true);
		}
		else
		{
			CustomPlayerPrefs.SetIntData(DataKey.GuerrillaDungeonNumber, 0);
			EventDungeonIconState(GameMode.Guerrilla, false);
		}
	}

	/// <summary>
	/// 매주 주말
	/// ** 영등포 보스 던전 설정 (토, 일)
	/// </summary>
	private void BossDungeonPlayChecker()
	{
		// Weekdays store 0 and grey the icon. Weekends store 1, enable it, and call
		// StartBossDungeonGame on any tick that finds resultButtonState at BossStagePlay.
		DayOfWeek dayInfo = UtilManager.GetDay();

		switch(dayInfo)
		{
		case DayOfWeek.Monday:
		case DayOfWeek.Tuesday:
		case DayOfWeek.Wednesday:
		case DayOfWeek.Thursday:
		case DayOfWeek.Friday:
			CustomPlayerPrefs.SetIntData(DataKey.BossDungeonNumber, 0);
			EventDungeonIconState(GameMode.Boss, false);
			break;
			
		case DayOfWeek.Saturday:
		case DayOfWeek.Sunday:
			CustomPlayerPrefs.SetIntData(DataKey.BossDungeonNumber, 1);
			EventDungeonIconState(GameMode.Boss, true);

			if(UnitySingleton<DataManager>.instance.resultButtonState == DataManager.SelectResultButtonState.BossStagePlay)
			{
				StartBossDungeonGame(null);
			}
			break;
		}
	}
#endregion

	// 인터넷 끊긴 상태에서 시도시 회색처리
	// 던전 플레이 시간시 실패시 던전 버튼 비활성화
	private void EventDungeonIconState(GameMode gameMode, bool isActive)
	{
		// Greys the sprite and label and disables the BoxCollider so clicks stop reaching the
		// button. The SetActive off/on pair re-runs the button's OnDisable and OnEnable. Modes
		// other than Guerrilla and Boss are ignored.
		switch(gameMode)
		{
		case GameMode.Guerrilla:
			if(isActive)
			{
				stageSelectGuerrillaButton.GetComponent<UISprite>().color = Color.white;
				stageSelectGuerrillaButton.GetComponent<BoxCollider>().enabled = true;
				stageSelectGuerrillaLabel.applyGradient = true;
				stageSelectGuerrillaLabel.color = Color.white;
			}
			else
			{
				stageSelectGuerrillaButton.GetComponent<UISprite>().color = CustomColor.NguiDeActive;
				stageSelectGuerrillaButton.GetComponent<BoxCollider>().enabled = false;
				stageSelectGuerrillaLabel.applyGradient = false;
				stageSelectGuerrillaLabel.color = CustomColor.NguiDeActive;
			}

			stageSelectGuerrillaButton.SetActive(false);
			stageSelectGuerrillaButton.SetActive(true);

			break;
			
		case GameMode.Boss:
			if(isActive)
			{
				stageSelectBossButton.GetComponent<UISprite>().color = Color.white;
				stageSelectBossButton.GetComponent<BoxCollider>().enabled = true;
				stageSelectBossLabel.applyGradient = true;
				stageSelectBossLabel.color = Color.white;
			}
			else
			{
				stageSelectBossButton.GetComponent<UISprite>().color = CustomColor.NguiDeActive;
				stageSelectBossButton.GetComponent<BoxCollider>().enabled = false;
				stageSelectBossLabel.applyGradient = false;
				stageSelectBossLabel.color = CustomColor.NguiDeActive;
			}
			
			stageSelectBossButton.SetActive(false);
			stageSelectBossButton.SetActive(true);

			break;
		}
	}

#region Stage PlayMode Check
	private void StageBasePlay(int clearStageIndex)
	{
		SetChapterStage(clearStageIndex);
	}

	private void StageReplay()
	{
			// If the clear index is below the first stage index, as when nothing has been cleared,
			// the replay target becomes first index + 1.
			var stageIndex = UnitySingleton<DataManager>.instance.GETStageClearIndex;

			if(stageIndex < UnitySingleton<DataManager>.instance.GETFirstStageIndex)
			{
				stageIndex =  UnitySingleton<DataManager>.instance.GETFirstStageIndex + 1;
			}

			SetChapterStage(stageIndex);
	}

	private void StageNextPlay()
	{
		// On the last stage of the last chapter there is no next stage, so the view stays on the
		// cleared stage.
		if(UnitySingleton<DataManager>.instance.Chapter == Common.MaxChapter
			 && UnitySingleton<DataManager>.instance.Stage == Common.MaxStage)
		{
			SetChapterStage(UnitySingleton<DataManager>.instance.GETStageClearIndex);
		}
		else
		{
			int stageIndex = UnitySingleton<DataManager>.instance.GETStageClearIndex;
			int playStageIndex = 0;

			// 튜토리얼
			if((UnitySingleton<DataManager>.instance.Chapter == 0))
			{
				// For the tutorial chapter a fixed index is used and also saved as
				// FinalClearStage, so a later plain entry opens there.
				playStageIndex = 18000001;
				CustomPlayerPrefs.SetIntData(DataKey.FinalClearStage, playStageIndex);
			}
			else
			{
			   playStageIndex = stageIndex + 1;
			}

			// Clamps past the end: with final index F, a clear of F-1 gives F, which is kept,
			// while a clear of F gives F+1, which falls back to F.
			if(playStageIndex != UnitySingleton<DataManager>.instance.GETFinalStageIndex)
			{
					if(playStageIndex >= UnitySingleton<DataManager>.instance.GETFinalStageIndex)
					{
							playStageIndex = stageIndex;
					}
			}

			SetChapterStage(playStageIndex);
		}
	}

	private void StageGetStuffPlay()
	{
			int stageIndex = UnitySingleton<DataManager>.instance.GETStuffStageIndex;
			SetChapterStage(stageIndex);
	}
	#endregion 

	private void SetChapterStage( int stageIndex )
	{
			// Splits a global stage index into chapter and stage through DataManager and writes
			// both to DataManager and to both chapter fields.
			var chapter = UnitySingleton<DataManager>.instance.GetChangedChapter(stageIndex);
			var stage = UnitySingleton<DataManager>.instance.GetChangedStage(stageIndex);

			/* 각각 Battle scene으로 넘어갈 때 instance 값 불러들이는 부분 차이 때문에 instance를 바꿔줌*/
			UnitySingleton<DataManager>.instance.Stage = stage; 

			selectedChapter = chapter;
			UnitySingleton<DataManager>.instance.Chapter = selectedChapter; 
			currentSelectedChapter = selectedChapter;
			// Jumps without animation, e.g. chapter 3 puts the view at x = -3408.
			m_ScrollView.localPosition = Vector3.left * selectedChapter * 1136;
			// Deferred with Invoke rather than called directly, so the click on the stage button
			// happens after the current call returns.
			Invoke("FirstSelect", 0f);
	}

	
	private void FirstSelect()
	{

		Transform targetTr = null;
		if(selectedChapter == 0)
		{
			// The button path is built from chapter and stage, e.g. chapter 2 stage 5 gives
			// "StageBar2/StageButton/2 - 5", and chapter 0 uses the StageBarTutorial prefix.
			targetTr = m_ScrollView.Find( string.Format("StageBarTutorial{0}/StageButton/{0} - {1}", selectedChapter, UnitySingleton<DataManager>.instance.Stage ) );
		}
		else
		{
			targetTr = m_ScrollView.Find( string.Format("StageBar{0}/StageButton/{0} - {1}", selectedChapter, UnitySingleton<DataManager>.instance.Stage ) );
		}

		if(targetTr)
		{
			var stageBtn =targetTr.gameObject.GetComponent<UIStageButton>();
			// A missing or already selected button leaves isChildLock unchanged and falls through
			// to restoring beforeStage.
			if(stageBtn && !stageBtn.Select)
			{	
				isChildLock = stageBtn.isLock;

				UnitySingleton<DataManager>.instance.Chapter = selectedChapter;
				targetTr.SendMessage("OnClick",SendMessageOptions.DontRequireReceiver);
				return;
			}
		}

		UnitySingleton<DataManager>.instance.Stage = beforeStage;
	}

	/// <summary>
	/// The GameObject argument is unused; SupportPanelClose calls this with null just to refresh
	/// the display.
	/// </summary>
	void MapInfo(GameObject go)
	{
		DataManager dm = UnitySingleton<DataManager>.instance;

		// 튜토리얼일 경우
		if(currentSelectedChapter == 0)
		{
			GETStageSelectDisplayPanel.SetFastGameSprite(false);
		}
		else
		{
			GETStageSelectDisplayPanel.SetFastGameSprite(true);
		}

		// GetStageInfo returns a nullable value; .Value throws InvalidOperationException when no
		// stage data exists for that chapter and stage.
		selectedStageInfo = dm.GetStageInfo(currentSelectedChapter , UnitySingleton<DataManager>.instance.Stage).Value;

		// The chapter title text id is a base id plus dm.Chapter, followed by "chapter-stage",
		// e.g. "... 2-5".
		string chapterStage = string.Format("{0} {1}-{2}",dm.GetText(13000062+dm.Chapter), dm.Chapter, dm.Stage);
		string strLv = string.Format(dm.GetText(13000073),selectedStageInfo.OpenLevel);

		string stageMandu = "";

		// 무한 대결일 경우
		if(UnitySingleton<DataManager>.instance.GETGameMode == GameMode.Infinity)
		{
            //	0 : 2만두
            //	그 외 : 3만두
			if(UnitySingleton<DataManager>.instance.GETInfinityDifficulty == 0)
			{
			stageMandu = "2";
			}
			else
			{
				stageMandu = "3";
			}
		}
		else
		{
		 stageMandu = selectedStageInfo.Mandu.ToString();
		}

		// Slot 0 is the clear reward and slots 1 to 3 are the random rewards; an empty icon name
		// shows the empty-slot sprite.
		string[] iconName = new string[4]; 
		iconName[0] = Singleton<NGUIHelper>.instance.GetItemIconName(selectedStageInfo.ClearRewardID) != string.Empty ? Singleton<NGUIHelper>.instance.GetItemIconName(selectedStageInfo.ClearRewardID) : "icon_emptyslot";
		iconName[1] = Singleton<NGUIHelper>.instance.GetItemIconName(selectedStageInfo.randReward1) != string.Empty ? Singleton<NGUIHelper>.instance.GetItemIconName(selectedStageInfo.randReward1) : "icon_emptyslot";
		iconName[2] = Singleton<NGUIHelper>.instance.GetItemIconName(selectedStageInfo.randReward2) != string.Empty ? Singleton<NGUIHelper>.instance.GetItemIconName(selectedStageInfo.randReward2) : "icon_emptyslot";
		iconName[3] = Singleton<NGUIHelper>.instance.GetItemIconName(selectedStageInfo.randReward3) != string.Empty ? Singleton<NGUIHelper>.instance.GetItemIconName(selectedStageInfo.randReward3) : "icon_emptyslot";
		
		StageSelectDisplayStageInfo info = new StageSelectDisplayStageInfo(chapterStage, strLv, stageMandu ,iconName);
	
		stageSelectDisplayPanel.SetStageInfo(info);

		// Before all tutorials are cleared, the display panel's depth is raised and the boss
		// reward slot is left untouched.
		if( CustomPlayerPrefs.GetIntData(TutorialKey.TutorialAllClear) == 0)
		{
			stageSelectDisplayPanel.goRoot.GetComponentInParent<UIPanel>().depth = 10001;
		}
		else
		{
			if(dm.Stage < Common.MaxStage)
			{
				stageSelectDisplayPanel.SetBossReward(false, "icon_emptyslot");
			}
			else
			{
				// The boss reward appears only on the last stage of a chapter, using the grade of
				// randReward1 as a "grade_X" sprite name.
				if(Singleton<NGUIHelper>.instance.GetItemIconGrade(selectedStageInfo.randReward1) != string.Empty)
				{
					stageSelectDisplayPanel.SetBossReward(true, string.Format("grade_{0}",Singleton<NGUIHelper>.instance.GetItemIconGrade(selectedStageInfo.randReward1)));
				}
				else
				{
					stageSelectDisplayPanel.SetBossReward(false, "icon_emptyslot");
				}
			}
		}

		UnitySingleton<StageSelectBGController>.instance.SelectBG(dm.Chapter, dm.Stage);
	}
	
	private void LockStagePopupDelayHide()
	{	
		// Cancelling its own pending invoke keeps a direct call from being followed by a second,
		// redundant hide.
		CancelInvoke("LockStagePopupDelayHide");
		if(lockStageClickPanel != null && lockStageClickPanel.gameObject != null && lockStageClickPanel.gameObject.activeSelf)
		{
			lockStageClickPanel.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Calls FirstSelect synchronously so isChildLock reflects the target stage before deciding. If
	/// locked, it shows the popup for 1 s, retargets the stage derived from the clear index, and
	/// defers another FirstSelect.
	/// </summary>
	private void ResultPlayStart()
	{
		FirstSelect();

		if(!isChildLock)
				StartNormalGame(null);
		else
		{
				lockStageClickPanel = UnitySingleton<UIManager>.instance.ShowPanel(UI_PANEL.MINIPOPUP_PANEL, false);
				if(lockStageClickPanel)
						lockStageClickPanel.SendMessage("SetText",13100097, SendMessageOptions.DontRequireReceiver);
				CancelInvoke("LockStagePopupDelayHide");
				Invoke("LockStagePopupDelayHide",1f);

				selectedChapter = UnitySingleton<DataManager>.instance.GetChangedChapter(UnitySingleton<DataManager>.instance.GETStageClearIndex);
				UnitySingleton<DataManager>.instance.Stage = UnitySingleton<DataManager>.instance.GetChangedStage(UnitySingleton<DataManager>.instance.GETStageClearIndex);
				Invoke("FirstSelect",0f);
		}
	}

	/// <summary>
	/// Debounce for StartNormalGame: a click at t = 10 s blocks further starts until the first
	/// Update after t = 13 s, because clickMaxTime is 3 s.
	/// </summary>
	private bool isGameStart = false;
	private float clickCurrentTime = 0f;
	private float clickMaxTime = 3f;
	/// <summary>
	/// Invoked by DungeonIconClicked when the GAME_IN start button is pressed; left null, that
	/// button does nothing.
	/// </summary>
	public System.Action<GameObject> playGameCallBack;

	public void StartNormalGame(GameObject go)
	{
		if(isGameStart)
			return;

		isGameStart = true;

		clickCurrentTime = Time.time;
		// Chapter 0 skips the mode handlers entirely: it stops the BGM and advances the UI state
		// directly.
		if(currentSelectedChapter == 0)
		{
			if(CustomPlayerPrefs.GetIntData(TutorialKey.TutorialAllClear) == 0)
			{
				Singleton<LobbyController>.instance.GETTutorialPanel.ClickedFingerPoint();
			}
			UnitySingleton<AudioManager>.instance.StopBGM();
		    UnitySingleton<UIStateManager>.instance.ActionEvent(UIStateManager.UI_ACTION.ACTION_NEXT);
		}
		else
		{

			UnitySingleton<DataManager>.instance.GETGameMode = GameMode.Normal;

			if(isChildLock)
			{
				lockStageClickPanel = UnitySingleton<UIManager>.instance.ShowPanel(UI_PANEL.MINIPOPUP_PANEL, false);
				if(lockStageClickPanel)
					lockStageClickPanel.SendMessage("SetText",13100097, SendMessageOptions.DontRequireReceiver);
				if(IsInvoking("LockStagePopupDelayHide"))
					CancelInvoke("LockStagePopupDelayHide");
				Invoke("LockStagePopupDelayHide",1f);
			}
			else
			{
			// Mode was just set to Normal, so this opens the normal handler's panel before
			// switching to the support state.
			dungeonTable[UnitySingleton<DataManager>.instance.GETGameMode].ShowPanel();

			  SupportPanelOpen();
			}
		}
	}

	public void StartInfinityGame(GameObject go)
	{
		// Saves the day's normal and hard table ids before opening the infinity handler: Mon 1/4,
		// Tue 2/5, Wed 3/4, Thu 1/5, Fri 2/4, Sat 3/5, Sun 1/4. This start is not debounced by
		// isGameStart.
		DayOfWeek dayInfo = UtilManager.GetDay();

		// 요일에 따른 일반모드, 하드모드 해당 아이디 설정(MT_InfinityWar.xls에 해당 ID보유)
		#region 무한대결 요일 테이블에 따른 정보 저장
		switch(dayInfo)
		{
		case DayOfWeek.Monday:
			CustomPlayerPrefs.SetIntData(DataKey.InfinityWarTodayNumber_Normal, 1);
			CustomPlayerPrefs.SetIntData(DataKey.InfinityWarTodayNumber_Hard, 4);
			break;
			
		case DayOfWeek.Tuesday:
			CustomPlayerPrefs.SetIntData(DataKey.InfinityWarTodayNumber_Normal, 2);
			CustomPlayerPrefs.SetIntData(DataKey.InfinityWarTodayNumber_Hard, 5);
			break;
			
		case DayOfWeek.Wednesday:
			CustomPlayerPrefs.SetIntData(DataKey.InfinityWarTodayNumber_Normal, 3);
			CustomPlayerPrefs.SetIntData(DataKey.InfinityWarTodayNumber_Hard, 4);
			break;
			
		case DayOfWeek.Thursday:
			CustomPlayerPrefs.SetIntData(DataKey.InfinityWarTodayNumber_Normal, 1);
			CustomPlayerPrefs.SetIntData(DataKey.InfinityWarTodayNumber_Hard, 5);
			break;
			
		case DayOfWeek.Friday:
			CustomPlayerPrefs.SetIntData(DataKey.InfinityWarTodayNumber_Normal, 2);
			CustomPlayerPrefs.SetIntData(DataKey.InfinityWarTodayNumber_Hard, 4);
			break;
			
		case DayOfWeek.Saturday:
			CustomPlayerPrefs.SetIntData(DataKey.InfinityWarTodayNumber_Normal, 3);
			CustomPlayerPrefs.SetIntData(DataKey.InfinityWarTodayNumber_Hard, 5);
			break;
			
		case DayOfWeek.Sunday:
			CustomPlayerPrefs.SetIntData(DataKey.InfinityWarTodayNumber_Normal, 1);
			CustomPlayerPrefs.SetIntData(DataKey.InfinityWarTodayNumber_Hard, 4);
			break;
			
		default:
			CustomPlayerPrefs.SetIntData(DataKey.InfinityWarTodayNumber_Normal, 1);
			CustomPlayerPrefs.SetIntData(DataKey.InfinityWarTodayNumber_Hard, 4);
			break;
		}
		#endregion

	    UnitySingleton<DataManager>.instance.GETGameMode = GameMode.Infinity;
		dungeonTable[UnitySingleton<DataManager>.instance.GETGameMode].ShowPanel();

		SupportPanelOpen();
	}

	public void StartGuerrillaGame(GameObject go)
	{
		UnitySingleton<DataManager>.instance.GETGameMode = GameMode.Guerrilla;
		dungeonTable[UnitySingleton<DataManager>.instance.GETGameMode].ShowPanel();

		SupportPanelOpen();
	}

	public void StartBossDungeonGame(GameObject go)
	{
		UnitySingleton<DataManager>.instance.GETGameMode = GameMode.Boss;
		dungeonTable[UnitySingleton<DataManager>.instance.GETGameMode].ShowPanel();
		
		SupportPanelOpen();
	}

#region Support Panel On & Off
	// StageSelectDisplayPanel Scene에 있던 영웅 영입 초기화, 골드단위, 맨주 단위 UILabel을 각 챕터 스테이지 선택후
	// 뜨도록 구성하여 Support Panel이라는 이름으로 Scene 내려옴.
	// 이 함수에선 게임 시작 버튼 텍스트, 그에 따른 동작, stage 정보창 on/off, 게임시작, 화살표버튼 disable 설정
	private void DungeonIconClicked(GameObject go)
	{
		// Forwards the GAME_IN start button click to whichever callback is currently assigned.
		if(playGameCallBack != null)
		{
			playGameCallBack(go);
		}
	}

	private void SupportPanelOpen()
	{
		//다른 게임모드 진입을 위한 게임 시작 버튼 이벤트 변경
		stageSelectDisplayPanel.SetPanelActive(DisplayType.GAME_IN);
		// Rewiring the start button and the goods back action means back first closes the mode
		// through SupportPanelClose instead of leaving the screen.
		stageSelectDisplayPanel.SetGameStartEventListner(DisplayType.GAME_IN, DungeonIconClicked);
		
		goodsPanel.GoodsRightMove(true,false, null ,SupportPanelClose);
	}

	private void SupportPanelClose()
	{
		// Restarts the dungeon checks and refreshes goods, since either may have changed while the
		// mode panel was open.
		goodsPanel.UpdateExternalGoods();
		DungeonChecker();

		//게임 진입 창 원상복구
		stageSelectDisplayPanel.SetGameStartEventListner(DisplayType.GAME_OUT, StartNormalGame);
		stageSelectDisplayPanel.SetPanelActive(DisplayType.GAME_OUT);
		goodsPanel.GoodsRightMove(true,false, null ,RevertLobby);
		
		// The handler is looked up by the current mode, so it must be hidden before the mode is
		// reset to Normal. MapInfo then redraws the cost for Normal.
		dungeonTable[UnitySingleton<DataManager>.instance.GETGameMode].HidePanel();
		UnitySingleton<DataManager>.instance.GETGameMode = GameMode.Normal;

		MapInfo(null);
	}

	private void RevertLobby()
	{
		UnitySingleton<DataManager>.instance.GETGameMode = GameMode.Normal;
		UnitySingleton<UIStateManager>.instance.ActionEvent(UIStateManager.UI_ACTION.ACTION_BACK);
	}
#endregion

	public void GamePlayFail(string data)
	{
			// Maps server error codes to popups; an unknown code shows nothing. E_CHAR_LEVEL
			// formats the selected stage's OpenLevel into its message.
			if(data == "E_NOT_STAGE")
			{
				UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.SINGLE, 13100021, 13100020,string.Empty,string.Empty);
			}//마나두 부족
			else if (data == "E_COIN_LACK")
			{
				UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.DOUBLE, GoManduCashShopOk, GoCashShopCancel, 13000055, 15000055, string.Empty, string.Empty);
			}
			else if(data == "E_CHAR_LEVEL")
			{
				UIPanelBase panel = UnitySingleton<UIManager>.instance.ShowPanel(UI_PANEL.MINIPOPUP_PANEL,false);
			
				if(panel)
					panel.SendMessage("SetText", string.Format(UnitySingleton<DataManager>.instance.GetText(13000047),selectedStageInfo.OpenLevel.ToString()), SendMessageOptions.DontRequireReceiver);
			}
			else if(data == "E_MONEY_LACK")
			{
				UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.DOUBLE, GoMoneyCashShopOk, GoCashShopCancel, 13000054, 13000013, string.Empty, string.Empty);
			 }
			else if(data == "E_NO_ALL_STAR")
			{
		    	UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.SINGLE, null, null, 15000062, 15000063, string.Empty, string.Empty);
			}
			else if(data == "E_TICKET_LACK")
			{
				UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.SINGLE, null, null, 15000062, 15000064, string.Empty, string.Empty);
			}
	}

	private void GoMoneyCashShopOk(GameObject go)
	{
		Singleton<LobbyController>.instance.OpenCashShop(MarketItemType.MONEY, false);
	}

	private void GoManduCashShopOk(GameObject go)
	{
		Singleton<LobbyController>.instance.OpenCashShop(MarketItemType.MANDU, false);
	}

	private void GoCashShopCancel(GameObject go)
	{
	}

	private void ReadyOk(GameObject go)
	{
	}
	
	private void LeftArrow(GameObject go)
	{
		// The UIButton stays disabled until MoveScroll reaches its target, so clicks during a
		// scroll are ignored. The bound uses the settled chapter, not the target.
		if(leftArrowBtn.enabled)
		{
			leftArrowBtn.enabled = false;
			if(selectedChapter > 0)
			{
				currentSelectedChapter--;
				ArrowButtonEvent(ArrowSelectDirection.LEFT_ARROW_CLK);
			}
		}
	}

	private void RightArrow(GameObject go)
	{
		if(rightArrowBtn.enabled)
		{
			rightArrowBtn.enabled = false;

			if(selectedChapter < Common.MaxChapter)
			{
				currentSelectedChapter++;
				ArrowButtonEvent(ArrowSelectDirection.RIGHT_ARROW_CLK);
			}
		}
	}

	private void ArrowButtonEvent(ArrowSelectDirection arrowClickDir)
	{

		// LEFT CLICK : 1136(고정 UI Width)
		// RIGHT CLICK : -1136(고정 UI Width)
		float addWidth = 0f;

		// Enum values other than the two arrows leave the offset at 0, which targets the current
		// page.
		switch(arrowClickDir)
		{
		case ArrowSelectDirection.LEFT_ARROW_CLK:
			addWidth = 1136f;
			break;

		case ArrowSelectDirection.RIGHT_ARROW_CLK:
			addWidth = -1136f;
			break;
		}

		// Target x = -1136 × settled chapter ± 1136. For example, a right click from chapter 2
		// gives -2272 - 1136 = -3408, the page of chapter 3.
		scrollTargetPos = Vector3.right * (selectedChapter * -1136f + addWidth) ;
		isButtonMove = true;

	}

	void Update()
	{
		// Clears the start debounce once more than clickMaxTime has passed since the last accepted
		// start.
		if(isGameStart && Time.time - clickCurrentTime > clickMaxTime)
		{
			isGameStart = false;
		}

		if(isButtonMove)
		{ 
				MoveScroll(ref isButtonMove, scrollTargetPos);
	    }
	}
	
	private void MoveScroll(ref bool isMove, Vector3 targetPos)
	{
		// correctionAddTime : 이동 시간 설정 (일정 간격으로 움직이기 위해서)
		// (내제된 변수 : scrollSpeed = 6f;)
		correctionAddTime += Time.deltaTime;
		m_ScrollView.localPosition = Vector3.Lerp(m_ScrollView.localPosition, targetPos, correctionAddTime * scrollSpeed);
		
		// Within 1 unit the scroll is complete. The arrows are re-enabled, the chapter is
		// committed, the old stage is saved, Stage is set to 1, and FirstSelect selects stage 1 of
		// the new chapter.
		if(Mathf.Abs(m_ScrollView.localPosition.x - targetPos.x) < 1f)
		{
			leftArrowBtn.enabled = true;
			rightArrowBtn.enabled = true;
			correctionAddTime = 0f;
			isMove = false;
			selectedChapter = currentSelectedChapter;
			beforeStage = UnitySingleton<DataManager>.instance.Stage; 
			UnitySingleton<DataManager>.instance.Stage = 1; 
			FirstSelect();
			
			leftButton.SetActive( !(selectedChapter == 0) );
			rightButton.SetActive( !(selectedChapter == Common.MaxChapter) );
		}
	}

	void OnApplicationFocus(bool isFocused)
	{
		if(isFocused)
		{
			// goodsPanel is only set once Init has run, so focus changes before that do nothing.
			// Losing focus stops the repeating checks, and regaining it restarts them through
			// DungeonChecker.
			if(goodsPanel)
			{
				goodsPanel.UpdateExternalGoods();
				DungeonChecker();	
			}
		}
		else
		{
			if(IsInvoking("GuerrillaPlayChecker"))
				CancelInvoke("GuerrillaPlayChecker");

			if(IsInvoking("BossDungeonPlayChecker"))
				CancelInvoke("BossDungeonPlayChecker");	
		}
	}

	public override void OnDestroy()
	{
		base.OnDestroy();
		// Removes the command registered in Init so CommandManager no longer holds this panel
		// after it is destroyed.
		Singleton<CommandManager>.instance.Remove(GameStartString);
	}
}
