/*
 * Drives the stage-entry panel: stage name, level, rewards, mandu cost, and which start controls
 * are visible. The callers fill data through SetStageInfo, SetBossReward and SetUseMandu, then
 * choose a layout with SetPanelActive and wire the matching button with SetGameStartEventListner,
 * called with the same DisplayType. The layout depends on whether the tutorial is fully cleared.
 * The quick-run button starts the stage on the server itself and, on success, opens the result
 * panel as a victory.
 */
using UnityEngine;
using LANVAREX;

public class UIStageSelectDisplayPanel : UIPanelBase {

	// 스테이지 정보를 보여주는 패널이 보일때 함께 끄고 켜지는 오브젝트들
	public GameObject		stageInfoRoot;
	public UILabel			stageNameLabel;
	public UILabel			stageNeedLvLabel;
	public UISprite[]		stageClearRewards;
	public UISprite			bossMapReward;
	public UILabel			clearRewardLabel;

	// 스테이지 진입 시에 보여지는 패널 오브젝트들
	public GameObject		goRoot;

	// 시작 버튼
	public GameObject		gameStartRoot;
	public GameObject		gameStartButton;
	public UILabel			gameStartLabel;

	public GameObject		grayCircle;
	public GameObject		mandu;
	public UILabel			useManduAmount;

	// 퀵던전 사용시 나오는 UI
	public GameObject		fastDungeonRoot;
	public GameObject		fastDungeonButton;
	public UILabel			fastDungeonLabel;
	public UILabel			fastDungeonUseManduAmount;
	public UILabel			fastDungeonUseTicketAmount;

	public GameObject		slowDungeonButton;
	public UILabel			slowDungeonLabel;
	public UILabel			slowDungeonUseManduAmount;

	protected override void PopupClose (GameObject go) {
	}

	public override void Awake_Init () {
		base.Awake_Init ();

		fastDungeonUseTicketAmount.text = "1";

		UnitySingleton<DataManager>.instance.SetText (fastDungeonLabel, 15000060);
		UnitySingleton<DataManager>.instance.SetText (slowDungeonLabel, 15000061);
		UnitySingleton<DataManager>.instance.SetText (gameStartLabel, 13000250);
		UnitySingleton<DataManager>.instance.SetText (clearRewardLabel, 13000251);

		// Only the quick-run button is wired here; the start and slow buttons get their handlers
		// from SetGameStartEventListner.
		UIEventListener.Get (fastDungeonButton).onClick = FastGameButton;
	}

	public override void Init () {
		base.Init ();
	}

	/// <summary>
	/// UI의 Stage 정보 텍스트를 세팅한다.
	/// </summary>
	public void SetStageInfo(StageSelectDisplayStageInfo displayStageInfo) {
		stageNameLabel.text = displayStageInfo.stageName;
		stageNeedLvLabel.text = displayStageInfo.stageNeedLevel;
		SetUseMandu (displayStageInfo.stageNeedMandu);
		
		// Loops over the sprite array, so the info's reward array needs at least as many entries.
		for (int i = 0; i < stageClearRewards.Length; ++i) {
			stageClearRewards [i].spriteName = displayStageInfo.stageClearRewards [i];
		}
	}

	public void SetBossReward(bool isActive, string spriteName) {
		bossMapReward.spriteName = spriteName;
		bossMapReward.gameObject.SetActive (isActive);
	}
	
	public void SetPanelActive(bool isActive) {
		gameObject.SetActive (isActive);
	}

	public void SetFastGameSprite(bool isPossible) {
		if (isPossible) {
			// Turning off the BoxCollider stops NGUI from delivering clicks, so the
			// disabled-looking button cannot start a run.
			fastDungeonButton.GetComponent<UISprite> ().spriteName = "button_guickgame";
			fastDungeonButton.GetComponent<BoxCollider>().enabled = true;
		}
		else {
			fastDungeonButton.GetComponent<UISprite> ().spriteName = "button_guickgame_disable";
			fastDungeonButton.GetComponent<BoxCollider>().enabled = false;
		}
	}

	public void SetPanelActive(DisplayType displayType) {
		// Before the tutorial is cleared, every call shows stage info with the plain start button.
		// After it, GAME_IN shows the start button, with stage info hidden for Normal and Infinity
		// and shown for Guerrilla and Boss. Any other type shows stage info with the quick and
		// slow buttons.
		if (CustomPlayerPrefs.GetIntData (TutorialKey.TutorialAllClear) == 1) {
			if (displayType == DisplayType.GAME_IN) {		// 궁성 전투
				// Game modes not listed here leave all three roots as they were.
				switch (UnitySingleton<DataManager>.instance.GETGameMode) {
				case GameMode.Normal:
				case GameMode.Infinity:
					SetStageInfoActive (false);
					fastDungeonRoot.SetActive (false);
					gameStartRoot.SetActive (true);
					break;
				case GameMode.Guerrilla:
				case GameMode.Boss:
					SetStageInfoActive (true);
					fastDungeonRoot.SetActive (false);
					gameStartRoot.SetActive (true);
					break;
				}
			}
			else {		// 들과 산 전투
				SetStageInfoActive (true);
				fastDungeonRoot.SetActive (true);
				gameStartRoot.SetActive (false);
			}
		}
		else {
			SetStageInfoActive (true);
			fastDungeonRoot.SetActive (false);
			gameStartRoot.SetActive (true);
		}
	}

	public void SetGameStartEventListner(DisplayType displayType, UIEventListener.VoidDelegate callBack = null) {
		// Picks the same button that SetPanelActive shows for this type and state, and a missing
		// callback clears that button's click handler.
		if (CustomPlayerPrefs.GetIntData (TutorialKey.TutorialAllClear) == 1) {
			switch (displayType) {
			case DisplayType.GAME_IN:		UIEventListener.Get (gameStartButton).onClick = callBack;	break;
			case DisplayType.GAME_OUT:		UIEventListener.Get (slowDungeonButton).onClick = callBack;	break;
			}
		}
		else {
			UIEventListener.Get (gameStartButton).onClick = callBack;
		}
	}

	/// <summary>
	/// UI의 Stage 정보가 있는 panel을 설정 한다. (어두운 상자쪽도 껐다킬수 있다.)
	/// </summary>
	public void SetStageInfoActive(bool isActive) {
		stageInfoRoot.SetActive (isActive);
	}

	/// <summary>
	/// 하단의 어두운 상자쪽의 활성화/비활성화 설정
	/// </summary>
	public void SetStageUseManduActive(bool isActive) {
		gameStartRoot.SetActive (isActive);
	}

	/// <summary>
	/// One cost feeds all three labels. SlowGameButton parses the slow label back to an int, so the
	/// text must be plain digits.
	/// </summary>
	public void SetUseMandu(string mandu) {
		useManduAmount.text = mandu;

		fastDungeonUseManduAmount.text = mandu;
		slowDungeonUseManduAmount.text = mandu;
	}

	private void FastGameButton(GameObject go) {
		// Ignored while the result panel is open, so taps after a finished run send no second
		// start.
		if (UnitySingleton<UIManager>.instance.GetActivePanel (UI_PANEL.RESULT_PANEL))	return;

		int stageIndex = UnitySingleton<DataManager>.instance.GetChangedStageIndex (
			UnitySingleton<DataManager>.instance.Chapter, UnitySingleton<DataManager>.instance.Stage
		);
		// Converts the current chapter and stage to a single stage index for the server call, and
		// the reply arrives in FastStartGameCallBack.
		Singleton<NetworkTableController>.instance.StageStart (stageIndex, new string[0], "1", FastStartGameCallBack);
	}

	public void FastStartGameCallBack(string ret_code, string data) {
		// On success, the run counts toward today's quest 25000001 and goes straight to the result
		// panel as a victory. Any other code passes data to the stage select panel's failure
		// handling.
		if (ret_code == "RET_OK") {
			UnitySingleton<TodayQuestController>.instance.QuestStateCheck (25000001, 1);
			UIPanelBase uiPanelBase = UnitySingleton<UIManager>.instance.ShowPanel (UI_PANEL.RESULT_PANEL, false);
			if (uiPanelBase) {
				UIGameResultPanel gameResultPanel = uiPanelBase as UIGameResultPanel;
				if (gameResultPanel) {
					UnitySingleton<InGamePlayManager>.instance.GETGameResult = GameResult.Victory;
					gameResultPanel.RequestGameResult (true);
				}
			}
		}
		else {
			Singleton<LobbyController>.instance.GETStageSelectPanel.GamePlayFail(data);
		}
	}

	private void SlowGameButton(GameObject go) {
		// int.Parse throws on non-numeric text. Too little mandu runs the command keyed
		// DataKey.Mandu; otherwise the panel switches to the in-game layout.
		int needMandu = int.Parse(slowDungeonUseManduAmount.text);
		int myMandu = Singleton<PlayerAccountManager>.instance.Mandu;
		
		if (myMandu < needMandu) {
			Singleton<CommandManager>.instance.Excute (DataKey.Mandu);
		}
		else {
			SetPanelActive(DisplayType.GAME_IN);
		}
	}

	public override void OnDestroy () {
		base.OnDestroy ();
	}
}
