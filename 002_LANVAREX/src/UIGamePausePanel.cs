/*
 * Runs the in-game pause menu. The pause button stops time with Time.timeScale = 0 and shows the
 * background with the replay and exit buttons. Replay starts a three-step countdown in Update that
 * uses unscaled RealTime, then PauseComplete restores time and calls inGameAction(true); exit
 * resets mode and quest data and sends a back action. OnApplicationPause opens the same menu when
 * the app is suspended, but result, boss-dialog and ending screens only freeze time and restore it
 * later. Init must run first, because it caches pcCharacter and wires the button listeners that
 * every click path relies on.
 */
using UnityEngine;
using LANVAREX;

public class UIGamePausePanel : UIPanelBase
{
    public UIButton pauseButton;
    public GameObject rePlayButton;
    public GameObject exitButton;
    public UISprite pauseBackGround;

    // 레디 스타트 카운트
    public UISprite countLabel;

    // 다시하기 버튼이 눌려졌는지
    private bool isReplayGame = false;

    /// <summary>
    /// Length of one countdown step, in real seconds.
    /// </summary>
    private float replaySetTime = 1.0f;

    // 레이디 스타트 3 설정값
    private int gameStartCounter = 3;

    // 시간 누적
    private float deltaTime = 0.0f;

    private PCBehavior pcCharacter; 

    /// <summary>
    /// Called with false when the replay countdown starts and with true when play resumes.
    /// </summary>
    private System.Action<bool> inGameAction = null;

    //광고 최초 여부체크
    bool isPause = false;

    public bool IsPaused
    {
        get
        {
            // The game counts as paused if either menu button is visible, time is frozen, or the
            // resume countdown is running.
            return rePlayButton.gameObject.activeSelf || exitButton.gameObject.activeSelf || Time.timeScale == 0 || isReplayGame;
        }
    }

    private int originalPanelDepth;
    /// <summary>
    /// Set when the app resumes over a result, boss-dialog or ending screen. The next Update that
    /// is not counting down clears it and resets GameExitController.
    /// </summary>
    private bool isReusltPanelPauseOff;
    /// <summary>
    /// Set by SetAdsCounter and cleared by replay or exit. In normal mode it decides where
    /// OnApplicationPause places the replay button.
    /// </summary>
    private bool isAdsState;

    protected override void PopupClose(GameObject go)
    {

    }

    public override void Awake_Init()
    {
        base.Awake_Init();
    }

    public override void Init()
    {
        base.Init();

        var play = rePlayButton.GetComponent<UISprite>();
        var exit = exitButton.GetComponent<UISprite>();
        // Only Korean and English switch sprites; other languages keep whatever sprite names the
        // prefab has. MakePixelPerfect then resizes the sprites to the chosen art.
        switch (CountryController.instance.Language)
        {
            case CountryController.LanguageType.KOREAN:
                play.spriteName = "menu_pause_return_ko";
                exit.spriteName = "menu_pause_tomain_ko";
                break;
            case CountryController.LanguageType.ENGLISH:
                play.spriteName = "menu_pause_return_en";
                exit.spriteName = "menu_pause_tomain_en";
                break;
        }
        play.MakePixelPerfect();
        exit.MakePixelPerfect();

        pcCharacter = InGamePlayManager.instance.GetPlayer;

        UIEventListener.Get(pauseButton.gameObject).onClick = PauseButtonClick;
        UIEventListener.Get(rePlayButton.gameObject).onClick = ReplayButtonClick;
        UIEventListener.Get(exitButton.gameObject).onClick = ExitButtonClick;

        pauseBackGround.gameObject.SetActive(false);

        rePlayButton.gameObject.SetActive(false);
        exitButton.gameObject.SetActive(false);

        // Saves the prefab depth before forcing it to 2; SetRevertDepth and OnApplicationPause
        // restore this saved value.
        originalPanelDepth = GetComponent<UIPanel>().depth;
        GetComponent<UIPanel>().depth = 2;
    }


    public void SetGameAction(System.Action<bool> action = null)
    {
        inGameAction = action;
    }

    public void SetPauseButtonEnable()
    {
        pauseButton.gameObject.SetActive(true);
    }

    public void SetPauseButtonDisable()
    {
        pauseButton.gameObject.SetActive(false);
    }

    public void SetDepth(int depth)
    {
        // Saves the current depth as the restore point, so a second SetDepth before SetRevertDepth
        // makes the revert return to the first depth that was set.
        originalPanelDepth = GetComponent<UIPanel>().depth;
        GetComponent<UIPanel>().depth = depth;
    }

    public void SetRevertDepth()
    {
        GetComponent<UIPanel>().depth = originalPanelDepth;
    }


    public void PauseExternCall( )
    {
        // With a null sender, the boss-defeated branch disables pauseButton's collider in place of
        // a clicked object.
        PauseButtonClick(null);
    }

    public void ResumeExternCall()
    {
        ReplayButtonClick(null);
    }

    public void SetAdsCounter()
    {
        // Shows replay, hides exit and makes the pause button unclickable.
        isAdsState = true;
        SetMenuButtonEnable(true, false);
        SetPauseButtonEnable(false);
    }
    
    //////////////////////////////////////////////////////////

    #region ButtonEvent

    /// <summary>
    /// 일시정지 버튼을 눌렀을 때
    /// </summary>
    /// <param name="go"></param>
    void PauseButtonClick(GameObject go)
    {
        // The blocking panels are only checked for a normal tap; a pause coming from app
        // suspension skips them.
        if (!isPause)
        {
            if (UnitySingleton<UIManager>.instance.GetActivePanel(UI_PANEL.RESULT_PANEL) ||
                UnitySingleton<UIManager>.instance.GetActivePanel(UI_PANEL.WARNING_PANEL) ||
                UnitySingleton<UIManager>.instance.GetActivePanel(UI_PANEL.BOSSAPPEAR_PANEL) ||
                UnitySingleton<UIManager>.instance.GetActivePanel(UI_PANEL.BOSSDIALOG_PANEL))
                return;
        }

        // 라스트 스턴//다이/되면 false해서  종료막기
        if (UnitySingleton<InGamePlayManager>.instance.GetPlayerInfo.IsDie)
        {
            return;
        }

        // 튜토리얼 첫번째 튜도만 못함.
        if (CustomPlayerPrefs.GetIntData(TutorialKey.TutorialAllClear) == 0 && InGamePlayManager.instance.GetPlayer.GETCurrentState == CharacterState.STATE_IDLE)
        {
            return;
        }

        if (InGamePlayManager.instance.GETBoss != null)
        {
            // Once the boss is confirmed dead, the tapped collider is turned off so that later
            // taps do nothing, and the game is not paused.
            if (InGamePlayManager.instance.GETBossBehavior.DieConfirm())
            {
                if (go == null)
                {
                    pauseButton.collider.enabled = false;
                }
                else
                {
                    go.collider.enabled = false;
                }

                return;
            }
        }

        Time.timeScale = 0;

        if (pcCharacter.GETIsHorseEvent)
        {
            pcCharacter.ExternalCallHorseSpeedControll(false);
        }

        if (DataManager.instance.Chapter == 0)
        {
            // In chapter 0 the panel is raised far above the others so the menu draws on top.
            gameObject.GetComponent<UIPanel>().depth = 50000;
        }
        UnitySingleton<AudioManager>.instance.StopSound("HorseHoofSound");
        UnitySingleton<AudioManager>.instance.StopSound("HorseHowling");

        pauseBackGround.gameObject.SetActive(true);

        // exitButtonEnable defaults to true, so both menu buttons appear.
        SetMenuButtonEnable(true);
        SetPauseButtonEnable(false);
        SetReplayButtonPos();
    }

    /// <summary>
    /// 다시하기 버튼을 클릭했을 때
    /// </summary>
    /// <param name="go"></param>
    void ReplayButtonClick(GameObject go)
    {
        isAdsState = false;
        // The background stays visible during the countdown, and timeScale stays 0 until
        // PauseComplete.
        pauseBackGround.gameObject.SetActive(true);

        SetMenuButtonEnable(false, false);

        if (inGameAction != null)
        {
            inGameAction(false);
        }
        countLabel.gameObject.SetActive(true);
        // The first sprite is StopCount3; Update then shows StopCount2 and StopCount1.
        countLabel.spriteName = string.Format("StopCount{0}", gameStartCounter);

        isReplayGame = true;
    }

    /// <summary>
    /// 나가기 버튼을 클릭했을 때
    /// </summary>
    /// <param name="go"></param>
    void ExitButtonClick(GameObject go)
    {
        isAdsState = false;

        CustomPlayerPrefs.SetIntData(DataKey.InfinityContinueNeedJewel, 10);

        if (pcCharacter.GETIsHorseEvent)
        {
            pcCharacter.ExternalCallHorseSpeedControll(false);
        }

        // The mode is switched to Normal and the jewel value is written before the tutorial and
        // boss checks, so these changes happen even when the exit stops early.
        if (DataManager.instance.GETGameMode == GameMode.Infinity || DataManager.instance.GETGameMode == GameMode.Experience)
        {
            DataManager.instance.GETGameMode = GameMode.Normal;
        }

        if (UnitySingleton<InGamePlayManager>.instance.GETIsTutorial)
        {
            return;
        }

        if (InGamePlayManager.instance.GETBoss != null)
        {
            if (InGamePlayManager.instance.GETBossBehavior.DieConfirm())
            {
                return;
            }
        }

        UnitySingleton<AudioManager>.instance.AllStopSound();
        UnitySingleton<InGamePlayManager>.instance.GETIsAllGameSoundStop = false;

        if (Singleton<QuestManager>.instance.GETGlobalQuestBase != null && Singleton<QuestManager>.instance.GETGlobalQuestBase.GETCurrentQuestComplete == false)
        {
            CustomPlayerPrefs.SetIntData(DataKey.QuestCurrentAchieveCurrent, 0);
        }

        pauseBackGround.gameObject.SetActive(false);

        SetMenuButtonEnable(false, false);
        SetPauseButtonEnable(true);

        // Player info is cleared only after every early return has passed.
        InGamePlayManager.instance.GetPlayerInfo = null;

        UnitySingleton<CustomTimeManager>.instance.SetGameSpeed(GameSpeed.X1);

        UIStateManager.instance.ActionEvent(UIStateManager.UI_ACTION.ACTION_BACK);

        UnitySingleton<InGamePlayManager>.instance.ScoreMoneyReset();
        InGamePlayManager.instance.ReleaseObjectFromMemory();
    }
    #endregion


    /// <summary>
    /// 버튼 온오프 함수
    /// </summary>
    /// <param name="isEnable"></param>
    void SetMenuButtonEnable(bool isEnable, bool exitButtonEnable = true)
    {
        rePlayButton.gameObject.SetActive(isEnable);
        exitButton.gameObject.SetActive(exitButtonEnable);
    }

    public void SetReplayButtonPos(bool isAds = false)
    {
        if (isAds)
        {
            rePlayButton.transform.localPosition = Vector3.up * 35;
        }
        else
        {
            rePlayButton.transform.localPosition = Vector3.up * 116;
        }
    }

    public void SetPauseButtonActivate(bool isEnable)
    {
        SetPauseButtonActive(isEnable);
    }

    void SetPauseButtonActive(bool isActivate)
    {
        pauseButton.collider.enabled = isActivate;
        pauseButton.gameObject.SetActive(isActivate);
    }

    void SetPauseButtonEnable(bool isEnable)
    {
        pauseButton.collider.enabled = isEnable;
        pauseButton.UpdateColor(isEnable);
    }

    void Update()
    {
        if (isReplayGame)
        {
            deltaTime += RealTime.deltaTime;

            if (deltaTime >= replaySetTime)
            {
                // Trace: at 1 s real time the counter goes 3→2 (StopCount2), at 2 s 2→1, and at 3
                // s it reaches 0 and PauseComplete runs. Subtracting replaySetTime instead of
                // zeroing keeps the leftover fraction of a frame, so the steps do not drift.
                switch (--gameStartCounter)
                {
                    case 0:         // 레디스타트 끝.
                        PauseComplete();
                        break;
                    default:
                        countLabel.spriteName = string.Format("StopCount{0}", gameStartCounter);
                        deltaTime -= replaySetTime;
                        // Timescale is forced back to 0 at each step in case something else
                        // changed it during the countdown.
                        Time.timeScale = 0;
                        break;
                }
            }
        }
        else
        {
            // Runs one frame after the app resumes over a result, boss-dialog or ending screen.
            if (isReusltPanelPauseOff)
            {
                isReusltPanelPauseOff = false;

                GameExitController first = NGUITools.FindInParents<GameExitController>(gameObject);
                if (first)
                {
                    first.Reset();
                }

                Time.timeScale = 1;
            }
        }
    }

    /// <summary>
    /// 다시하기 버튼 이후 3초 후 게임이 재개되게
    /// </summary>
    void PauseComplete()
    {
        pauseBackGround.gameObject.SetActive(false);

        GameExitController first = NGUITools.FindInParents<GameExitController>(gameObject);
        if (first)
        {
            first.Reset();
        }

        if (UnitySingleton<InGamePlayManager>.instance.GetPlayer.GETIsHorseEvent)
        {
            UnitySingleton<AudioManager>.instance.PlaySound("HorseHoofSound", true, 0);
        }

        // Resets the countdown state so the next replay starts again from 3.
        deltaTime = 0;
        gameStartCounter = 3;

        SetPauseButtonEnable(true);

        countLabel.gameObject.SetActive(false);

        if (inGameAction != null)
        {
            inGameAction(true);
        }

        isReplayGame = false;

        // During a horse event, timeScale is not set here; that is left to
        // ExternalCallHorseSpeedControll(true).
        if (pcCharacter != null && pcCharacter.GETIsHorseEvent)
        {
            pcCharacter.ExternalCallHorseSpeedControll(true);
        }
        else
        {
            Time.timeScale = 1;
        }
    }

    void OnApplicationPause(bool isPaused)
    {
        bool isResultPanel = (UnitySingleton<UIManager>.instance.GetActivePanel(UI_PANEL.RESULT_PANEL) != null) ? true : false;
        bool isBossDialogPanel = (UnitySingleton<UIManager>.instance.GetActivePanel(UI_PANEL.BOSSDIALOG_PANEL) != null) ? true : false;

        bool isEndingPanel = false;

        // The ending panel is looked for only in these two chapters; in any other chapter
        // isEndingPanel stays false.
        if (DataManager.instance.Chapter == Common.MaxChapterHalf - 1)
        {
            isEndingPanel = (UnitySingleton<UIManager>.instance.GetActivePanel(UI_PANEL.GAME_ENDING_0510_PANEL) != null) ? true : false;
        }else if(DataManager.instance.Chapter == Common.MaxChapter)
        {
            isEndingPanel = (UnitySingleton<UIManager>.instance.GetActivePanel(UI_PANEL.GAME_ENDING_1010_PANEL) != null) ? true : false;
        }
        

        if (isPaused)
        {
            //광고가 호출됨
            isPause = true;

            // Over result, boss-dialog or ending screens the game is only frozen, and no pause
            // menu is opened.
            if (isResultPanel || isBossDialogPanel || isEndingPanel)
            {
                Time.timeScale = 0;
                GetComponent<UIPanel>().depth = 2;

                if (isResultPanel)
                    pauseButton.gameObject.SetActive(false);
                return;
            }

            // If the app is suspended mid-countdown, the countdown is finished at once so that the
            // pause menu can open again below.
            if (isReplayGame)
            {
                PauseComplete();
            }
            else
            {
                if (UnitySingleton<UIManager>.instance.GetActivePanel(UI_PANEL.WARNING_PANEL) || UnitySingleton<UIManager>.instance.GetActivePanel(UI_PANEL.BOSSAPPEAR_PANEL))
                {
                    GetComponent<UIPanel>().depth = 2;
                    pauseButton.gameObject.SetActive(false);
                }
                else
                {
                    GetComponent<UIPanel>().depth = originalPanelDepth;
                    pauseButton.gameObject.SetActive(true);
                }
            }

            bool isPopupPanel = (UnitySingleton<UIManager>.instance.GetActivePanel(UI_PANEL.POPUP_PANEL) != null) ? true : false;
            bool isCashShopPanel = (UnitySingleton<UIManager>.instance.GetActivePanel(UI_PANEL.CASH_SHOP_PANEL) != null) ? true : false;
            // The pause menu is not opened over a popup or the cash shop.
            if (!isPopupPanel && !isCashShopPanel)
            {
                // Because isPause is already true, the panel guard inside PauseButtonClick is
                // skipped here.
                PauseButtonClick(null);
                

                // This overrides the default position that PauseButtonClick just set. Only normal
                // mode with isAdsState set uses the ads layout, which hides exit and moves replay
                // to y = 35.
                switch (UnitySingleton<DataManager>.instance.GETGameMode)
                {
                    case GameMode.Infinity:
                        SetReplayButtonPos();
                        break;
                    case GameMode.Normal:
                    default:
                        if (isAdsState)
                        {
                            SetAdsCounter();
                            SetReplayButtonPos(true);
                        }
                        else
                        {
                            SetReplayButtonPos();
                        }
                        break;
                }
            }
        }
        else
        {
            // On other resumes nothing changes, so the menu stays open until the player taps
            // replay.
            if (isResultPanel || isBossDialogPanel || isEndingPanel)
            {
                isReusltPanelPauseOff = true;
                Time.timeScale = 1;
                isPause = false;
                return;
            }
        }
    }

    public override void OnDestroy()
    {
        // Drops the callback so that the destroyed panel no longer holds on to the caller.
        inGameAction = null;

        base.OnDestroy();
    }
}
