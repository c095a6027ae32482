/*
 * Runs the end-of-game result screen. RequestGameResult fixes the score and money and reports the
 * outcome to the server. GameResultCallBack then fills the labels for a victory, a defeat or an
 * event-dungeon result and starts the spike-wall animation. From the title sprite onward, each
 * step starts the next through a tween finish message, a shake callback or a coroutine: data box,
 * score count, money count, experience bar, star rows, reward items, star or event rewards, and
 * finally ButtonSetting. Update drives the close delay, the cloud fill, the mask sweep and
 * tap-to-skip. The buttons set DataManager's resultButtonState and change UI state 0.2 seconds
 * later.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// Extends the Awake_Init, Init and OnDestroy hooks of UIPanelBase. Awake_Init also registers this
/// instance with LobbyController through SetStageClearPanelCache.
/// </summary>
public class UIGameResultPanel : UIPanelBase
{
    /// <summary>
    /// Holds the sprite name of the result title chosen in GameResultCallBack. The mask sprites
    /// reuse it, with a "_w" suffix for the white variant, so it must be set before the mask
    /// animations run.
    /// </summary>
    string resultTextName = string.Empty;
    /// <summary>
    /// Popup for a newly unsealed skill. Awake_Init hides it with its scale tween off. ExpEvent
    /// shows it at most once per result; SkillSealOffDelay then makes it tappable at 2 seconds and
    /// SkillSealOffClose hides it at 3.5 seconds.
    /// </summary>
    public UISprite skillSealOffPopup;
    public UILabel skillSealOffPopupInfo;

    [Header("Result_R_DataChild_1")]
    public UILabel keyScore;
    public UILabel valueScore;
    public UILabel keyMoney;
    public UILabel valueMoney;
    public UILabel keyExp;
    [HideInInspector] public float valueExp;
    /// <summary>
    /// Chooses which total GetClearNumber reads from InGamePlayManager. Both the counting animation
    /// and the tap-to-skip path in Update pass one of these values.
    /// </summary>
    public enum ClearNumberType
    {
        Money = 0,
        Score = 1,
    }

    [Header("etc")]
    public UILabel maxKill;
    public UILabel playTime;

    //WINDOW_STAR_MISSION 3종류 임무 텍스트
    public UILabel[] keyStarQuest = null;

    [Header("Result_R_DataChild_2")]
    public GameObject expEventRoot; //1.플레이어 경험치 이벤트

    public UISprite expBackGroundLight;
    public UISprite expBackGroundLevelUpLight;
    public UISprite expBackGroundLevelup;
    /// <summary>
    /// Holds the share of the current level already earned, from 0 to 1. RequestGameResult sets the
    /// starting value, and ExpEvent animates it in steps of 0.01 per frame.
    /// </summary>
    public UIProgressBar expProgressBar;    //Editor Set
    /// <summary>
    /// Shown instead of expLevel whenever the character is at the maximum level.
    /// </summary>
    public GameObject expLevelMax;
    public UILabel expLevel;

    [Header("Result_R_DataChild_3")]
    public UILabel star1ResultText;
    public UISprite star1BaseGround;
    public UISprite star1BackGround;
    public UISprite star1ForeGround;
    public UISprite star1New;

    public UILabel star2ResultText;
    public UISprite star2BaseGround;
    public UISprite star2BackGround;
    public UISprite star2ForeGround;
    public UISprite star2New;

    public UILabel star3ResultText;
    public UISprite star3BaseGround;
    public UISprite star3BackGround;
    public UISprite star3ForeGround;
    public UISprite star3New;
    /// <summary>
    /// While true, Update copies cloudTweenAlpha.value into cloudSprite.fillAmount each frame, so
    /// the cloud fills as it fades in. CloudShowEvent sets it and CloudAlphaEventComplete clears
    /// it.
    /// </summary>
    bool isCloudEvent = false;

    /// <summary>
    /// Indexed in step with keyStarQuest in GameResultCallBack, so both arrays need at least as
    /// many entries as keyStarQuest.
    /// </summary>
    public UISprite[] eventDungeonRewardIcons;
    public UILabel[] eventDungeonRewardAmounts;

    [Header("Result_R_DataChild_4")]
    public UISprite resultIconType;
    public UILabel resultName;
    public UILabel resultInfoText;
    public UISprite resultSpriteName;
    public UISprite resultNameMask;
    /// <summary>
    /// SpikeWallEventStart plays every wall's TweenPosition forward, and SpikeWallEventComplete
    /// shakes the parent of the first wall, so the array must not be empty.
    /// </summary>
    public GameObject[] spikeWalls;

    public UISprite cloudSprite;
    public TweenAlpha cloudTweenAlpha;

    [Header("ResultButton")]
    public GameObject resultMainMoveButton;
    public UILabel resultMainMoveButtonLabel;

    public GameObject resultReplayButton;
    public UILabel resultReplayButtonLabel;

    public GameObject resultNextStageButton;
    public UILabel resultNextStageButtonLabel;

    [Header("RootObject")]
    public GameObject resultDataRoot;
    public GameObject resultVictoryRoot;
    public GameObject resultFailRoot;

    [Header("ItemRewardEvent")]
    public UIGrid itemGrid;

    /// <summary>
    /// Character level before this game, read in RequestGameResult. ExpEvent raises it by one for
    /// each level-up animation until it reaches the current level. MoneyNumberEventComplete
    /// compares it with the current level to decide whether a max-level character still gets the
    /// animation.
    /// </summary>
    int preLevel = 0;
    /// <summary>
    /// Share of the pre-game level already filled, from 0 to 1. When the level does not change,
    /// ExpEvent animates only the difference between the new share and this one.
    /// </summary>
    float preTotalExp = 0.0f;
    public GameObject rewardItemStarParticle;

    [Header("StarRewardEvent")]
    public UILabel rewardStarInfoLabel;
    /// <summary>
    /// Opened by StarRewardStart when a star differs between this run and the stored state.
    /// ButtonSetting calls SetClose(true) on it at the end of every path.
    /// </summary>
    public UIGameResultStarRewardPanel starRewardPanel;
    /// <summary>
    /// The reward arrays below are indexed together by slot. Slot idx maps to star index idx + 1 in
    /// the five-entry quest state arrays, so each array needs at least rewardIcons.Length entries.
    /// </summary>
    public UISprite[] rewardIcons;
    public UISprite[] rewardChecked;
    public UISprite[] rewardCheckedAlpha;
    public UISprite[] rewardStars;
    public UISprite[] rewardDisable;
    public UILabel[] rewardAmounts;
    /// <summary>
    /// Revealed one by one in StarEvent. In Guerrilla and Boss victories each root index is used on
    /// a three-entry threshold array. In EventDungeon results, root 1 shows playTime and later
    /// roots show maxKill.
    /// </summary>
    public GameObject[] starRoots;

    public GameObject starAllRewardRoot;
    public UISprite starAllRewardIcon;
    public UILabel starAllRewardAmount;

    [Header("Gyro Shake Clippingpanel Mask")]
    public UIPanel[] maskPanels;
    public GameObject whiteScreen;
    /// <summary>
    /// Seconds the panels stay parked at their start position before all of them sweep again. The
    /// count starts when the panel at index 2 parks.
    /// </summary>
    public float MaskPanelWaitDelay;
    /// <summary>
    /// Clip-region units the sweep moves per second. For example, a region starting at x -300 with
    /// speed 600 reaches its end at 300 in one second.
    /// </summary>
    public float MaskPanelMoveSpeed = 1.0f;
    float maskPanelStartTime = 0.0f;
    /// <summary>
    /// Start x of each panel's clip region, filled by ResultSpriteMaskPanels.
    /// </summary>
    List<float> maskPanelXPosBegin = new List<float>();
    /// <summary>
    /// End x of each panel: the absolute value of its start. A sweep ends once the clip x passes
    /// it, so a start of -300 ends past 300, and a start of zero or more ends after its first step.
    /// </summary>
    List<float> maskPanelXPosEnd = new List<float>();
    /// <summary>
    /// Working x of each panel, recomputed each frame from the current clip x plus the step.
    /// </summary>
    List<float> maskPanelAddXPos = new List<float>();
    /// <summary>
    /// Update also indexes this by panel, so the panel at index 2 doubles as the flag that starts
    /// the shared wait timer.
    /// </summary>
    bool[] isMaskPanelWaitState = new bool[3];    //0=왼쪽,1=오른쪽,2=ALL
    /// <summary>
    /// Set by ResultSpriteMaskPanels once the begin and end lists are filled. Update reads those
    /// lists only while this is true.
    /// </summary>
    bool isMaskPanelEvent = false;

    /// <summary>
    /// Tweens on expBackGroundLevelup, looked up on the first ExpLevelUpEvent and reused
    /// afterwards.
    /// </summary>
    private TweenScale levelUpTweenScale;
    private TweenAlpha levelUpTweenAlpha;
    private TweenPosition levelUpTweenPosition;

    /// <summary>
    /// These two flags mark which counting animation is running, so a touch in Update can stop it
    /// and jump to the final value. ScoreNumberEventComplete clears the score flag as it sets the
    /// money flag, so at most one is true at a time.
    /// </summary>
    bool isMoneyEventState = false;
    bool isScoreEventState = false;
    /// <summary>
    /// Set when the result reply is RET_OK, including the tutorial's local call. OnApplicationQuit
    /// saves progress only when it is true.
    /// </summary>
    bool isStageClearConfirm = false;

    /// <summary>
    /// These are filled in GameResultCallBack. Normal victories derive chapter and stage from the
    /// stage index, and Guerrilla and Boss take them from DataManager. StarRewardStart,
    /// EventDungeonClearEvent, ButtonSetting and SetRewardItemList read them afterwards.
    /// </summary>
    int clearStageIdx = 0;   //클리어한 스테이Idx(이벤트던전 슬롯 관련)
    int clearChapter = 0;    //클리어한 챕터(이벤트던전 슬롯 관련)
    int clearStage = 0;      //클리어한 스테이지(이벤트던전 슬롯 관련)
    /// <summary>
    /// Parsed from the event-dungeon end reply. StarEvent and RewardItemEvent compare it with the
    /// reward thresholds.
    /// </summary>
    int eventDungeonGameCount = 0;  //현재 날짜의 클리어 번호

    public UILabel allRewardGetLabel;
    public UILabel rewardGetLabel;

    /// <summary>
    /// ExpEvent sets this on its first run and never clears it. Later starts of the coroutine
    /// therefore end at once, without starting StarEvent again.
    /// </summary>
    bool isExpEventOnlyOnceInit = false;

    /// <summary>
    /// quitPanel is hidden in Awake_Init and shown by the leave buttons during the 0.2 seconds
    /// before the state change.
    /// </summary>
    [Header("Result Result Quit Panel")]
    public UIPanel quitPanel;

    //클릭시 퇴장 팝업 시간 체크
    float currentClosePossibleTime = 0.0f;
    float maxClosePossibleTime = 5.0f;
    /// <summary>
    /// ResultMainButton, ResultReplayButton and ResultNextStageButton check this first and ignore
    /// taps while it is false.
    /// </summary>
    bool isClosePossible = false;
    bool isCloseState = false;

    /// <summary>
    /// Three-button row at y -272: main on the left, replay in the centre, next stage on the right.
    /// </summary>
    Vector3 buttonBaseDungeonMainPos = Vector3.right * -275.0f + Vector3.up * -272.0f;
    Vector3 buttonBaseDungeonReplayPos = Vector3.right * 0.0f + Vector3.up * -272.0f;
    Vector3 buttonBaseDungeonNextStagePos = Vector3.right * 272.0f + Vector3.up * -272.0f;

    /// <summary>
    /// Two-button row, used whenever the next-stage button is hidden. Its y is also reused to
    /// centre the single button of a fast clear.
    /// </summary>
    Vector3 buttonEventDungeonMainPos = Vector3.right * -138.0f + Vector3.up * -272.0f;
    Vector3 buttonEventDungeonReplayPos = Vector3.right * 137.0f + Vector3.up * -272.0f;

    /// <summary>
    /// Reward rows for the current result. StarEvent clears the list, the clear-reward and
    /// server-prize builders fill it, and RewardItemEvent shows the rows in list order.
    /// </summary>
    List<GameResultItemData> rewardItemList = new List<GameResultItemData>();
    /// <summary>
    /// Copy of the five-entry quest state of a Normal victory. It is filled only on that path,
    /// which is the only path that indexes it.
    /// </summary>
    List<bool> starMissionCheck = new List<bool>();

    /// <summary>
    /// Stage index of a Normal game as text. Convert.ToInt32 parses it in several places, so it
    /// must hold digits there. Guerrilla and Boss results do not set it.
    /// </summary>
    string clearStageIndex = string.Empty;

    /// <summary>
    /// The next-stage button shows this panel in Infinity mode instead of leaving the result
    /// screen.
    /// </summary>
    public GameObject infinityWarSnsPanel;
    /// <summary>
    /// Plays the event-dungeon reward pickup and calls back when it is done.
    /// </summary>
    public EventDungeonController eventDungeonResultEventPanel;

    /// <summary>
    /// Overrides the base hook with an empty body. This panel is left through its buttons and
    /// ResultMainButtonFast.
    /// </summary>
    protected override void PopupClose(GameObject go)
    {
    }

    /// <summary>
    /// Reapplies the localized label texts each time the panel is enabled, so the labels follow the
    /// current language.
    /// </summary>
    void OnEnable()
    {
        UnitySingleton<DataManager>.instance.SetText(keyScore, 13001325);
        UnitySingleton<DataManager>.instance.SetText(keyMoney, 13001326);
        UnitySingleton<DataManager>.instance.SetText(keyExp, 13001327);

        UnitySingleton<DataManager>.instance.SetText(resultMainMoveButtonLabel, 13001330);
        UnitySingleton<DataManager>.instance.SetText(resultReplayButtonLabel, 13001328);
        UnitySingleton<DataManager>.instance.SetText(resultNextStageButtonLabel, 13001329);

        UnitySingleton<DataManager>.instance.SetText(allRewardGetLabel, 13001340);
        UnitySingleton<DataManager>.instance.SetText(rewardGetLabel, 13001341);
    }

    /// <summary>
    /// Hides the skill popup and its tween, registers this panel with LobbyController, clears the
    /// confirm flag and wires the three buttons. ButtonSetting may later swap the main button's
    /// handler for ResultMainButtonFast.
    /// </summary>
    public override void Awake_Init()
    {
        base.Awake_Init();

        skillSealOffPopup.gameObject.SetActive(false);
        skillSealOffPopup.GetComponent<TweenScale>().enabled = false;

        LobbyController.instance.SetStageClearPanelCache(this);
        isStageClearConfirm = false;

        UIEventListener.Get(resultMainMoveButton).onClick = ResultMainButton;
        UIEventListener.Get(resultReplayButton).onClick = ResultReplayButton;
        UIEventListener.Get(resultNextStageButton).onClick = ResultNextStageButton;

        quitPanel.gameObject.SetActive(false);
    }

    public override void Init()
    {
        base.Init();
    }

    /// <summary>
    /// Shared cleanup before any leave path. It destroys the in-game main panel if it still exists,
    /// forces a garbage collection, asks Unity to unload unused assets, then clears the flag that
    /// stops all game sound.
    /// </summary>
    public void PublicButtonEvent()
    {
        if (UnitySingleton<InGamePlayManager>.instance.GETMainGamePanel != null)
        {
            Destroy(UnitySingleton<InGamePlayManager>.instance.GETMainGamePanel);
        }

        System.GC.Collect();
        Resources.UnloadUnusedAssets();

        UnitySingleton<InGamePlayManager>.instance.GETIsAllGameSoundStop = false;
    }

    /// <summary>
    /// Leave path for a fast clear. It refreshes the nickname panel and hides this panel through
    /// UIManager instead of changing UI state, and it does not check isClosePossible.
    /// </summary>
    public void ResultMainButtonFast(GameObject go)
    {
        LobbyController.instance.GETNickNamePanel.SetNickNameInfo();
        UnitySingleton<UIManager>.instance.HidePanel(UI_PANEL.RESULT_PANEL);
    }

    /// <summary>
    /// Experience games keep their mode by returning through MoveMain(true). Every other mode is
    /// switched back to Normal inside MoveMain.
    /// </summary>
    public void ResultMainButton(GameObject go)
    {
        if (isClosePossible == false)
        {
            return;
        }

        switch (UnitySingleton<DataManager>.instance.GETGameMode)
        {
            case LANVAREX.GameMode.Experience:
                MoveMain(true);
                break;
            default:
                MoveMain();
                break;

        }
    }

    #region [캐릭터 개방 팝업]

    /// <summary>
    /// Callback of UserChargeCoin in the Experience flow. On RET_OK it offers to buy the character
    /// just tried, with a price string chosen by character id; ids not listed leave the price
    /// empty. An E_NO_USER reply leads to the title screen instead, and other failures show
    /// nothing.
    /// </summary>
    void GoodsFlushComplete(string ret_code, string data)
    {
        if (ret_code == "RET_OK")
        {
            // The character id comes from the Experience selection, and its display name is
            // inserted into the offer text.
            string open_char = Singleton<PlayerAccountManager>.instance.SelectCharacterID(Singleton<PlayerAccountManager>.instance.ExperienceSelectChar);
            string nick_name = UnitySingleton<NetworkTableHelper>.instance.GetCharacterHanName(open_char);
            string price = string.Empty;

            switch (open_char)
            {
                case "3020001":
                case "3030001":
                    price = "90";
                    break;
                case "3040001":
                    price = "100";
                    break;
            }

            UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.DOUBLE, CharacterBuyOk, CharacterBuyCancel,
                                        UnitySingleton<DataManager>.instance.GetText(13001539),
                                        string.Format(UnitySingleton<DataManager>.instance.GetText(13001537), nick_name), "image_jewel", price);
        }
        else
        {
            if (data == "E_NO_USER")
            {
                UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.SINGLE, NotCharacter, null, 0, 13000103);
            }
        }
    }

    void NotCharacter(GameObject go)
    {
        UnitySingleton<UIStateManager>.instance.ActionEvent(UIStateManager.UI_ACTION.ACTION_NEXT_TITLE);
    }

    /// <summary>
    /// Balances below 30 jewels get the shop prompt. Otherwise the character's market type is
    /// turned into its enum name and sent as a purchase request, which CharacterBuyCallBack
    /// answers.
    /// </summary>
    void CharacterBuyOk(GameObject go)
    {
        if (Singleton<PlayerAccountManager>.instance.Jewel < 30)
        {
            UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.DOUBLE, CharacterBuyGameJewelShopOk, CharacterBuyCancel,
                UnitySingleton<DataManager>.instance.GetText(13100100), UnitySingleton<DataManager>.instance.GetText(13000048));
        }
        else
        {
            LANVAREX.MarketProductType marketType = Singleton<PlayerAccountManager>.instance.MarketCharacterType(Singleton<PlayerAccountManager>.instance.ExperienceSelectChar);
            Singleton<NetworkTableController>.instance.UserCharacterBuy(UtilManager.EnumToString<LANVAREX.MarketProductType>(marketType), CharacterBuyCallBack);
        }
    }

    /// <summary>
    /// Opens the jewel shop from the result screen and registers JewelPopupCloseAction. Closing the
    /// shop then refreshes coins and, through GoodsFlushComplete, shows the purchase offer again.
    /// </summary>
    void CharacterBuyGameJewelShopOk(GameObject go)
    {
        LobbyController.instance.OpenCashShop(LANVAREX.MarketItemType.JEWEL, true);
        LobbyController.instance.GETCashPanel.SetActionFromInGame(JewelPopupCloseAction);
    }

    void CharacterBuyGameJewelShopCancel(GameObject go)
    {
        Singleton<NetworkTableController>.instance.UserChargeCoin(GoodsFlushComplete);
    }

    void JewelPopupCloseAction()
    {
        Singleton<NetworkTableController>.instance.UserChargeCoin(GoodsFlushComplete);
    }

    /// <summary>
    /// On RET_OK, shows the purchase-complete popup, whose button returns to the lobby in
    /// Experience mode. On failure, the reply text is checked for error codes in the listed order
    /// and the first match picks the popup. A reply that matches none shows nothing.
    /// </summary>
    void CharacterBuyCallBack(string ret_code, string data)
    {
        if (ret_code == "RET_OK")
        {
            string openChar = Singleton<PlayerAccountManager>.instance.SelectCharacterID(Singleton<PlayerAccountManager>.instance.ExperienceSelectChar);
            string nickName = UnitySingleton<NetworkTableHelper>.instance.GetCharacterHanName(openChar);

            UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.SINGLE, BuyComplete, null,
                                        UnitySingleton<DataManager>.instance.GetText(13001539),
                                        string.Format(UnitySingleton<DataManager>.instance.GetText(13001538), nickName)
                                        );
        }
        else
        {
            if (data.Contains("E_NOT_PRODUCT"))
            {
                UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.SINGLE, Ok, null, 0, 13001332);
            }
            else if (data.Contains("E_HAVE_CHARACTER"))
            {
                UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.SINGLE, Ok, null, 0, 13001369);
            }
            else if (data.Contains("E_CASH_LACK"))
            {
                UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.DOUBLE, GoJewelCashShopOk, GoCachShopCancel, 13100100, 13000048);
            }
            else if (data.Contains("E_MONEY_LACK"))
            {
                UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.DOUBLE, GoMoneyCashShopOk, GoCachShopCancel, 13000054, 13000013);
            }
            else if (data.Contains("E_UP_STONE_LACK"))
            {
                UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.DOUBLE, GoUpStoneCashShopOk, GoCachShopCancel, 13005100, 13000102);
            }
            else if (data.Contains("E_MAX_INVEN"))
            {
                UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.SINGLE, Ok, null, 0, 13000108);
            }
        }
    }

    /// <summary>
    /// Returns to the lobby with MoveMain(true), so the Experience mode of this session is kept.
    /// </summary>
    void BuyComplete(GameObject go)
    {
        MoveMain(true);
    }

    /// <summary>
    /// Handler for single-button error popups; it only dismisses them.
    /// </summary>
    void Ok(GameObject go)
    {
    }

    void GoJewelCashShopOk(GameObject go)
    {
        LobbyController.instance.OpenCashShop(LANVAREX.MarketItemType.JEWEL, false);
    }

    void GoMoneyCashShopOk(GameObject go)
    {
        LobbyController.instance.OpenCashShop(LANVAREX.MarketItemType.MONEY, false);
    }

    void GoUpStoneCashShopOk(GameObject go)
    {
        LobbyController.instance.OpenCashShop(LANVAREX.MarketItemType.UPSTONE, false);
    }

    void GoCachShopCancel(GameObject go)
    {
    }

    void CharacterBuyCancel(GameObject go)
    {
    }

    #endregion

    /// <summary>
    /// Clears the result button choice, runs the shared cleanup, shows quitPanel over the screen
    /// and schedules LobbyPanelMove after 0.2 seconds. Cancelling a pending call first means
    /// repeated taps still leave only one scheduled move.
    /// </summary>
    void MoveMain(bool isExperience = false)
    {
        UnitySingleton<DataManager>.instance.resultButtonState = DataManager.SelectResultButtonState.None;
        PublicButtonEvent();

        if (isExperience == false)
        {
            UnitySingleton<DataManager>.instance.GETGameMode = LANVAREX.GameMode.Normal;
        }

        quitPanel.gameObject.SetActive(true);

        if (IsInvoking("LobbyPanelMove"))
        {
            CancelInvoke("LobbyPanelMove");
        }

        Invoke("LobbyPanelMove", 0.2f);
    }

    /// <summary>
    /// For Guerrilla and Boss, saves the dungeon stage minus one under a key built from the mode
    /// name, so dungeon stage 3 stores 2. It then marks Replay and moves on through
    /// StageSelectPanelMove after 0.2 seconds.
    /// </summary>
    public void ResultReplayButton(GameObject go)
    {
        if (isClosePossible == false)
        {
            return;
        }

        switch (UnitySingleton<DataManager>.instance.GETGameMode)
        {
            case LANVAREX.GameMode.Guerrilla:
                CustomPlayerPrefs.SetIntData(string.Format(LANVAREX.DataKey.EventStageClearSelectPos, UtilManager.EnumToString(UnitySingleton<DataManager>.instance.GETGameMode)), UnitySingleton<DataManager>.instance.GETGuerillaDungeonStage - 1);
                break;
            case LANVAREX.GameMode.Boss:
                CustomPlayerPrefs.SetIntData(string.Format(LANVAREX.DataKey.EventStageClearSelectPos, UtilManager.EnumToString(UnitySingleton<DataManager>.instance.GETGameMode)), UnitySingleton<DataManager>.instance.GETBossDungeonStage - 1);
                break;


        }

        UnitySingleton<DataManager>.instance.resultButtonState = DataManager.SelectResultButtonState.Replay;
        PublicButtonEvent();

        quitPanel.gameObject.SetActive(true);

        if (IsInvoking("StageSelectPanelMove"))
        {
            CancelInvoke("StageSelectPanelMove");
        }

        Invoke("StageSelectPanelMove", 0.2f);
    }

    /// <summary>
    /// Infinity mode opens infinityWarSnsPanel and stays on this screen. Other modes mark NextPlay
    /// and leave the same way as the replay button.
    /// </summary>
    public void ResultNextStageButton(GameObject go)
    {
        if (isClosePossible == false)
        {
            return;
        }

        if (UnitySingleton<DataManager>.instance.GETGameMode == LANVAREX.GameMode.Infinity)
        {
            infinityWarSnsPanel.SetActive(true);
        }
        else
        {
            PublicButtonEvent();
            UnitySingleton<DataManager>.instance.resultButtonState = DataManager.SelectResultButtonState.NextPlay;

            quitPanel.gameObject.SetActive(true);

            if (IsInvoking("StageSelectPanelMove"))
            {
                CancelInvoke("StageSelectPanelMove");
            }

            Invoke("StageSelectPanelMove", 0.2f);
        }
    }

    /// <summary>
    /// Experience games go back to the lobby and all others take the next UI action; in-game sound
    /// is turned back on either way. The CancelInvoke clears any duplicate pending call.
    /// </summary>
    void StageSelectPanelMove()
    {
        CancelInvoke("StageSelectPanelMove");

        if (UnitySingleton<DataManager>.instance.GETGameMode == LANVAREX.GameMode.Experience)
        {
            UnitySingleton<UIStateManager>.instance.ActionEvent(UIStateManager.UI_ACTION.ACTION_NEXT_LOBBY);
        }
        else
        {
            UnitySingleton<UIStateManager>.instance.ActionEvent(UIStateManager.UI_ACTION.ACTION_NEXT);
        }

        UnitySingleton<AudioManager>.instance.InGameSoundOn();
    }

    /// <summary>
    /// Returns to the lobby and turns in-game sound back on. While the tutorial is not fully
    /// cleared, it first dismisses the tutorial finger pointer and hides the tutorial panel.
    /// </summary>
    void LobbyPanelMove()
    {
        CancelInvoke("LobbyPanelMove");

        // 튜토리얼 진행안함 이라면 튜토리얼 게임중이므로 클리어후 튜토리얼 슬라이드 UI를 클리어 해줌
        if (CustomPlayerPrefs.GetIntData(LANVAREX.TutorialKey.TutorialAllClear) == 0)
        {
            LobbyController.instance.GETTutorialPanel.ClickedFingerPoint();
            LobbyController.instance.GETTutorialPanel.gameObject.SetActive(false);
        }

        UnitySingleton<UIStateManager>.instance.ActionEvent(UIStateManager.UI_ACTION.ACTION_NEXT_LOBBY);
        UnitySingleton<AudioManager>.instance.InGameSoundOn();
    }

    /// <summary>
    /// Set by RequestGameResult for the current result. A fast clear pays the stage table's gold
    /// and exp with score 0, skips the ranking and the HP quest, treats every star as earned, and
    /// gets a single centred main button.
    /// </summary>
    bool isFastGameClear = false;
    #region [게임 정산]

    /// <summary>
    /// Entry point of the result flow. It silences game sound, disables pausing, sets up the
    /// experience bar, fixes score and money, and sends the outcome to the server with
    /// GameResultCallBack as the reply handler. The tutorial and Experience victories call
    /// GameResultCallBack directly with RET_OK.
    /// </summary>
    public void RequestGameResult(bool isFastClear = false)
    {
        isFastGameClear = isFastClear;

        UnitySingleton<AudioManager>.instance.InGameSoundOff();

        if (UnitySingleton<InGamePlayManager>.instance.GETMainGamePanel != null)
        {
            if (UnitySingleton<InGamePlayManager>.instance.GETMainGamePanel.GETPausePanel != null)
            {
                UnitySingleton<InGamePlayManager>.instance.GETMainGamePanel.GETPausePanel.SetPauseButtonDisable();
            }
        }

        LANVAREX.GameResult gameResult = UnitySingleton<InGamePlayManager>.instance.GETGameResult;

        if (UnitySingleton<DataManager>.instance.GETGameMode != LANVAREX.GameMode.Experience)
        {
            // preLevel is read before the result is shown, so ExpEvent can animate from it.
            preLevel = Singleton<PlayerAccountManager>.instance.CharacterLevel;

            // At or above MaxLevel, the bar is full and the max marker replaces the level label.
            if (Singleton<PlayerAccountManager>.instance.CharacterLevel >= System.Convert.ToInt32(LANVAREX.Common.MaxLevel))
            {
                //최대 레벨 제한
                expProgressBar.value = 1.0f;
                expLevel.gameObject.SetActive(false);
                expLevelMax.SetActive(true);
            }
            else
            {

                expLevel.gameObject.SetActive(true);
                expLevel.text = string.Format("Lv. {0}", preLevel);

                // Share of the current level earned. Cumulative exp for the level minus the
                // character's exp is what is still missing, and the level's size minus that is
                // what has been earned. For example, cumulative 1000, size 300 and exp 850 give
                // 150 missing, 150 earned and a bar of 0.5.
                float preCurrentCumulativeExp = UnitySingleton<DataManager>.instance.GETPCCumulativeExp(UnitySingleton<NetworkTableHelper>.instance.GetUseCharacter().char_id, preLevel);
                float preCurrentMaxExp = UnitySingleton<DataManager>.instance.GETPCNextExp(UnitySingleton<NetworkTableHelper>.instance.GetUseCharacter().char_id, preLevel);

                float preRemainderCumulativeExp = preCurrentCumulativeExp - Singleton<PlayerAccountManager>.instance.GETCharacterExp;
                float preTotalRemainderExp = preCurrentMaxExp - preRemainderCumulativeExp;
                preTotalExp = preTotalRemainderExp / preCurrentMaxExp;
                expProgressBar.value = preTotalExp;
            }
        }
        else
        {
            // Experience mode shows a fixed full bar and level label, and skips all level lookups.
            expProgressBar.value = 1.0f;
            expLevel.text = "Lv. 15";
            expLevel.gameObject.SetActive(true);
            expLevelMax.SetActive(false);
        }

        if (gameResult == LANVAREX.GameResult.EventDungeon)
        {
            ;
        }	
        else
        {
            // Only Normal mode records the stage index here. clearChapter and clearStage get 0 and
            // 1 until GameResultCallBack replaces them on a Normal victory.
            switch (UnitySingleton<DataManager>.instance.GETGameMode)
            {
                case LANVAREX.GameMode.Normal:
                    clearStageIndex = UnitySingleton<DataManager>.instance.GetChangedStageIndex(UnitySingleton<DataManager>.instance.Chapter, UnitySingleton<DataManager>.instance.Stage).ToString();
                    clearChapter = 0;
                    clearStage = 1;
                    break;
            }
        }

        //튜토리얼 예외처리
        if (gameResult == LANVAREX.GameResult.Tutorial)
        {
            // The tutorial gets no server call and a five-second delay before the buttons respond.
            // Kill exp and rush count are zeroed before the result goes straight to
            // GameResultCallBack.
            isCloseState = true;
            currentClosePossibleTime = Time.time;

            // Fills the star-mission labels from consecutive text ids, one per label, as a Normal
            // victory does.
            for (int idx = 0; idx < keyStarQuest.Length; idx++)
            {
                int messageID = 13000051 + idx;
                keyStarQuest[idx].text = UnitySingleton<DataManager>.instance.GetText(messageID);
            }

            UnitySingleton<InGamePlayManager>.instance.GETKillExp = 0;
            UnitySingleton<InGamePlayManager>.instance.RushCount = 0;

            GameResultCallBack("RET_OK", string.Empty);
        }	
        else
        {
            // Results other than the tutorial accept button taps at once.
            isCloseState = false;
            isClosePossible = true;

            InGamePlayManager ipManager = UnitySingleton<InGamePlayManager>.instance;

            EquipItemManager eimanager = UnitySingleton<EquipItemManager>.instance;

            // A fast clear takes gold and exp from the stage table with score 0; a missing table
            // entry gives zero for all three. A normal end instead multiplies score and money by
            // the equipment bonus factors, and the int cast drops any fraction.
            if (isFastGameClear == true)
            {
                LANVAREX.StageInfo? table = UnitySingleton<DataManager>.instance.GetStageInfo(UnitySingleton<DataManager>.instance.Chapter, UnitySingleton<DataManager>.instance.Stage);
                if (table != null)
                {
                    ipManager.SetScore(0);
                    ipManager.SetMoney(table.Value.gold);
                    UnitySingleton<InGamePlayManager>.instance.GETKillExp = table.Value.exp;
                }
                else
                {
                    ipManager.SetScore(0);
                    ipManager.SetMoney(0);
                    UnitySingleton<InGamePlayManager>.instance.GETKillExp = 0;
                }
            }
            else
            {
                ipManager.SetScore((int)(ipManager.Score * eimanager.MoreGetSocrePercent));
                ipManager.SetMoney((int)(ipManager.Money * eimanager.MoreGetMoneyPercent));
            }

            // Copies the adjusted score into the infinity score.
            ipManager.GETInfinityScore = ipManager.GetScore();

            // Runs before the star calculation further down.
            QuestManager.instance.QuestClearConfirm();

            // Daily quests count a clear, the score and the money only for Victory and
            // EventDungeon outside Experience mode.
            switch (gameResult)
            {
                case LANVAREX.GameResult.Victory:
                case LANVAREX.GameResult.EventDungeon:
                    if (UnitySingleton<DataManager>.instance.GETGameMode != LANVAREX.GameMode.Experience)
                    {
                        UnitySingleton<TodayQuestController>.instance.QuestStateCheck(25000002, 1);   //스테이지 클리어
                        UnitySingleton<TodayQuestController>.instance.QuestStateCheck(25000005, ipManager.GetScore());  //점수 획득
                        UnitySingleton<TodayQuestController>.instance.QuestStateCheck(25000006, ipManager.GetMoney());  //돈 획득
                    }
                    break;
            }

            if (gameResult == LANVAREX.GameResult.Victory)  //클리어의 경우에만
            {
                switch (UnitySingleton<DataManager>.instance.GETGameMode)
                {
                    case LANVAREX.GameMode.Normal:
                        UnitySingleton<DataManager>.instance.SetText(resultNextStageButtonLabel, 13001329);

                        for (int idx = 0; idx < keyStarQuest.Length; idx++)
                        {
                            int messageID = 13000051 + idx;
                            keyStarQuest[idx].text = UnitySingleton<DataManager>.instance.GetText(messageID);
                        }


                        #region [스테이지 별 퀘스트 검증 + 단계별 데이터 패킷 전송]

                        // Normal clears that are not fast add this run to the stage's local friend
                        // ranking. The nickname is stored Base64-encoded in preferences and
                        // decoded as UTF-8; Convert.FromBase64String throws on text that is not
                        // Base64.
                        if (isFastGameClear == false)
                        {
                            NetworkPacketProtocol.CStageFriendRankingInfo rankingInfo = new NetworkPacketProtocol.CStageFriendRankingInfo();
                            string nick_name = System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(CustomPlayerPrefs.GetStringData(LANVAREX.NetworkDataKey.nick_name)));
                            rankingInfo.nick_name = nick_name;
                            rankingInfo.score = ipManager.GetScore().ToString();
                            rankingInfo.use_char = UnitySingleton<NetworkTableHelper>.instance.GetUseCharacter().char_id;
                            rankingInfo.user_idx = UnitySingleton<NetworkTableHelper>.instance.GetUseCharacter().user_idx;
                            rankingInfo.country = UnitySingleton<CountryController>.instance.CountryFlag;

                            UnitySingleton<DataManager>.instance.AddFriendranking(System.Convert.ToInt32(clearStageIndex), rankingInfo);

                            if (UnitySingleton<DataManager>.instance.GETGameMode != LANVAREX.GameMode.Infinity)
                            {
                                QuestManager.instance.QuestSuccessCheck(LANVAREX.Quest_Type.RemainderHP, ipManager.GetPlayerInfo.GetHealth);
                            }
                        }

                        // Five flags: indices 1 to 3 are the three stars and index 4 is the
                        // all-star flag. A fast clear keeps all five true; otherwise QuestManager
                        // computes them.
                        bool[] questState = new bool[] { true, true, true, true, true };

                        if (isFastGameClear == false)
                        {
                            questState = QuestManager.instance.ExactCalculation();
                        }

                        // The stored state from earlier clears. Each NEW icon shows only for a
                        // star earned now that was not stored before.
                        bool[] isQuestHistorySwitch = UnitySingleton<DataManager>.instance.GetStageStarClearState(clearStageIndex);
                        NewStateCheck(ref star1New, isQuestHistorySwitch[1], questState[1]);
                        NewStateCheck(ref star2New, isQuestHistorySwitch[2], questState[2]);
                        NewStateCheck(ref star3New, isQuestHistorySwitch[3], questState[3]);

                        //이펙트 처리 조건(NEW): 최초 완료 ,이미 완료할때는 처리 안함

                        var star1MissionEvent = GameClearConfirm(questState[1], isQuestHistorySwitch[1]);
                        // A star counts as held if it is earned now or was earned earlier, and
                        // index 4 becomes true when all three are held. For example, stars 1 and 2
                        // stored plus star 3 earned now sets the all-star flag, even though this
                        // run earned only one star.
                        var star2MissionEvent = GameClearConfirm(questState[2], isQuestHistorySwitch[2]);
                        var star3MissionEvent = GameClearConfirm(questState[3], isQuestHistorySwitch[3]);

                        if (star1MissionEvent == true && star2MissionEvent == true && star3MissionEvent == true)
                        {
                            questState[4] = true;   //모두 완료
                        }

                        // Kept for StarEvent and StarRewardEvent, which run after the server
                        // reply.
                        starMissionCheck.Clear();
                        starMissionCheck.AddRange(questState);

                        // Reports stars 1 to 4, money, score and kill exp. GameResultCallBack
                        // continues the flow when the reply arrives.
                        Singleton<NetworkTableController>.instance.StageEnd(
                            NetworkTableHelper.instance.GetStartStage().index,
                            starMissionCheck[1],
                            starMissionCheck[2],
                            starMissionCheck[3],
                            starMissionCheck[4],
                            ipManager.GetMoney(),
                            ipManager.GetScore(),
                            UnitySingleton<InGamePlayManager>.instance.GETKillExp,
                            gameResult,
                            GameResultCallBack
                            );

                        #endregion

                        break;

                    case LANVAREX.GameMode.Guerrilla:
                        // Event dungeons report result code "1" for a clear, with all values sent
                        // as text.
                        Singleton<NetworkTableController>.instance.EventDungeonEnd(
                            NetworkTableHelper.instance.GetEventDungeonStartStage().index,
                            ipManager.GetMoney().ToString(),
                            ipManager.GetScore().ToString(),
                            UnitySingleton<InGamePlayManager>.instance.GETKillExp.ToString(),
                            "1", //1.클리어 2.클리어실패 3.플레이어 로스트,
                            GameResultCallBack
                            );
                        break;

                    case LANVAREX.GameMode.Boss:
                        Singleton<NetworkTableController>.instance.EventDungeonEnd(
                            NetworkTableHelper.instance.GetEventDungeonStartStage().index,
                            ipManager.GetMoney().ToString(),
                            ipManager.GetScore().ToString(),
                            UnitySingleton<InGamePlayManager>.instance.GETKillExp.ToString(),
                            "1", //1.클리어 2.클리어실패 3.플레이어 로스트,
                            GameResultCallBack
                        );
                        break;

                    // Experience games send nothing and continue locally.
                    case LANVAREX.GameMode.Experience:
                        GameResultCallBack("RET_OK", string.Empty);
                        break;
                }
            }
            else if (gameResult == LANVAREX.GameResult.Fail)
            {
                // A defeat in Normal reports no stars and zero exp, and Guerrilla and Boss report
                // code "2". No other mode has a case here.
                switch (UnitySingleton<DataManager>.instance.GETGameMode)
                {
                    case LANVAREX.GameMode.Normal:
                        Singleton<NetworkTableController>.instance.StageEnd(
                            NetworkTableHelper.instance.GetStartStage().index,
                            false,
                            false,
                            false,
                            false,
                            ipManager.GetMoney(),
                            ipManager.GetScore(),
                            0,
                            gameResult,
                            GameResultCallBack
                            );
                        break;

                    case LANVAREX.GameMode.Guerrilla:
                        Singleton<NetworkTableController>.instance.EventDungeonEnd(NetworkTableHelper.instance.GetEventDungeonStartStage().index,
                                                                                                ipManager.GetMoney().ToString(),
                                                                                                ipManager.GetScore().ToString(),
                                                                                                UnitySingleton<InGamePlayManager>.instance.GETKillExp.ToString(),
                                                                                                "2", //1.클리어 2.클리어실패 3.플레이어 로스트,
                                                                                                GameResultCallBack
                            );
                        break;

                    case LANVAREX.GameMode.Boss:
                        Singleton<NetworkTableController>.instance.EventDungeonEnd(NetworkTableHelper.instance.GetEventDungeonStartStage().index,
                                                                                                ipManager.GetMoney().ToString(),
                                                                                                ipManager.GetScore().ToString(),
                                                                                                UnitySingleton<InGamePlayManager>.instance.GETKillExp.ToString(),
                                                                                                "2", //1.클리어 2.클리어실패 3.플레이어 로스트,
                                                                                                GameResultCallBack
                            );
                        break;

                }
            }
            else if (gameResult == LANVAREX.GameResult.EventDungeon)//이벤트 던전
            {
                // EventDungeon results relabel the next-stage button and report money, score, kill
                // exp and rush count through InfinityStageEnd.
                UnitySingleton<DataManager>.instance.SetText(resultNextStageButtonLabel, 13001540);
                Singleton<NetworkTableController>.instance.InfinityStageEnd(NetworkTableHelper.instance.GetInfinityStartStage().index, ipManager.GetMoney(), ipManager.GetScore(), UnitySingleton<InGamePlayManager>.instance.GETKillExp, UnitySingleton<InGamePlayManager>.instance.RushCount, GameResultCallBack);
            }
        }
    }

    /// <summary>
    /// Returns true when the star is earned now or was earned before. It returns false only when
    /// neither holds.
    /// </summary>
    bool GameClearConfirm(bool isNowClearStar , bool isPreClearStar)
    {
        bool confirmResult = false;

        if (isNowClearStar == true)
        {
            confirmResult = true;
        }
        else if(isPreClearStar == true)
        {
            confirmResult = true;
        }

        return confirmResult;
    }

    /// <summary>
    /// Hides the NEW icon for stars earned before. Otherwise it shows the icon only if the star was
    /// earned in this run.
    /// </summary>
    public void NewStateCheck(ref UISprite newIcon, bool isPreNewHistory, bool isMissionClear)
    {
        if (isPreNewHistory == true)
        {
            newIcon.gameObject.SetActive(false);
        }
        else
        {
            if (isMissionClear == true)
            {
                newIcon.gameObject.SetActive(true);
            }
            else
            {
                newIcon.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Starts the title animation: fades the title in and scales it. ResultSpriteTweenScaleComplete
    /// is named as the finish message on this object, so that method name must not change.
    /// </summary>
    public void ResultSpriteEventStart()
    {
        resultSpriteName.gameObject.SetActive(true);

        TweenAlpha tweenAlpha = resultSpriteName.GetComponent<TweenAlpha>();
        tweenAlpha.enabled = true;

        TweenScale tweenScale = resultSpriteName.GetComponent<TweenScale>();
        tweenScale.eventReceiver = gameObject;
        tweenScale.callWhenFinished = "ResultSpriteTweenScaleComplete";
        tweenScale.enabled = true;
    }

    /// <summary>
    /// Wins flash the white screen and start the mask sweep, while a defeat resets the in-game
    /// score and money. Either way the title is roll-shaken, and SpriteNameShakeEnd continues the
    /// chain.
    /// </summary>
    public void ResultSpriteTweenScaleComplete()
    {
        switch (UnitySingleton<InGamePlayManager>.instance.GETGameResult)
        {
            case LANVAREX.GameResult.Victory:
            case LANVAREX.GameResult.EventDungeon:
            case LANVAREX.GameResult.Tutorial:
                whiteScreen.gameObject.SetActive(true);
                whiteScreen.GetComponent<TweenAlpha>().enabled = true;

                ResultSpriteMaskPanels();
                break;
            case LANVAREX.GameResult.Fail:
                UnitySingleton<InGamePlayManager>.instance.ScoreMoneyReset();
                break;
        }

        resultSpriteName.GetComponent<TweenScale>().enabled = false;

        Singleton<NGUIHelper>.instance.Shake(LANVAREX.CameraShakeType.Roll, resultSpriteName.transform, SpriteNameShakeEnd, false);
    }

    /// <summary>
    /// Starts the title mask fade and, alongside it, scales in the data box, whose finish message
    /// is ResultDataTweenScaleForwardComplete.
    /// </summary>
    void SpriteNameShakeEnd()
    {
        ResultSpriteScaleEventComplete();

        resultDataRoot.gameObject.SetActive(true);
        TweenScale tweenScale = resultDataRoot.GetComponent<TweenScale>();
        tweenScale.eventReceiver = gameObject;
        tweenScale.callWhenFinished = "ResultDataTweenScaleForwardComplete";
        tweenScale.enabled = true;
    }

    /// <summary>
    /// Tweens the data box from the scale it reached back to one, giving a short bounce, and names
    /// ResultDataTweenScaleReverseComplete as the next step.
    /// </summary>
    public void ResultDataTweenScaleForwardComplete()
    {
        TweenScale tweenScale = resultDataRoot.GetComponent<TweenScale>();
        tweenScale.eventReceiver = gameObject;
        tweenScale.callWhenFinished = "ResultDataTweenScaleReverseComplete";

        NGUIHelper.SetTweenScale(tweenScale, tweenScale.to, Vector3.one, tweenScale.duration);
    }

    /// <summary>
    /// Shows the score row and counts up from 0 to the clear score. A zero score skips the count
    /// and goes straight to the money row. isScoreEventState lets a touch skip the count.
    /// </summary>
    public void ResultDataTweenScaleReverseComplete()
    {
        isScoreEventState = true;
        keyScore.gameObject.SetActive(true);
        valueScore.gameObject.SetActive(true);
        valueScore.text = "0";
        int startScore = GetClearNumber(ClearNumberType.Score, UnitySingleton<InGamePlayManager>.instance.GETGameResult);

        if (startScore > 0)
        {
            Singleton<NGUIHelper>.instance.NumberPlusEventStart(valueScore.transform, startScore, ScoreNumberEventComplete);
        }
        else
        {
            ScoreNumberEventComplete();
        }
    }

    /// <summary>
    /// Works like the score step but for money; MoneyNumberEventComplete then starts the experience
    /// step.
    /// </summary>
    void ScoreNumberEventComplete()
    {
        isScoreEventState = false;
        isMoneyEventState = true;
        keyMoney.gameObject.SetActive(true);
        valueMoney.gameObject.SetActive(true);
        valueMoney.text = "0";
        int startMoney = GetClearNumber(ClearNumberType.Money, UnitySingleton<InGamePlayManager>.instance.GETGameResult);

        if (startMoney > 0)
        {
            Singleton<NGUIHelper>.instance.NumberPlusEventStart(valueMoney.transform, startMoney, MoneyNumberEventComplete);
        }
        else
        {
            MoneyNumberEventComplete();
        }
    }

    /// <summary>
    /// Wins use the "_w" variant of the title sprite tinted white, and a defeat uses the plain
    /// sprite tinted black. The mask fades in, and ResultSpriteMaskAlphaForwardComplete runs when
    /// it finishes.
    /// </summary>
    public void ResultSpriteScaleEventComplete()
    {
        switch (UnitySingleton<InGamePlayManager>.instance.GETGameResult)
        {
            case LANVAREX.GameResult.Victory:
            case LANVAREX.GameResult.EventDungeon:
            case LANVAREX.GameResult.Tutorial:
                resultNameMask.spriteName = string.Format("{0}_w", resultTextName);
                resultNameMask.color = Color.white;
                resultNameMask.MakePixelPerfect();
                break;
            case LANVAREX.GameResult.Fail:
                resultNameMask.spriteName = string.Format("{0}", resultTextName);
                resultNameMask.color = Color.black;
                resultNameMask.MakePixelPerfect();
                break;
        }

        resultNameMask.gameObject.SetActive(true);

        TweenAlpha tweenAlpha = resultNameMask.GetComponent<TweenAlpha>();
        tweenAlpha.eventReceiver = gameObject;
        tweenAlpha.callWhenFinished = "ResultSpriteMaskAlphaForwardComplete";
        tweenAlpha.enabled = true;
    }

    /// <summary>
    /// Retargets the finish message to ResultSpriteMaskAlphaReverseComplete and replays the alpha
    /// tween through ResetUITween. The check skips this step when the component is missing.
    /// </summary>
    public void ResultSpriteMaskAlphaForwardComplete()
    {
        TweenAlpha tweenAlpha = resultNameMask.GetComponent<TweenAlpha>();

        if (tweenAlpha)
        {
            tweenAlpha.eventReceiver = gameObject;
            tweenAlpha.callWhenFinished = "ResultSpriteMaskAlphaReverseComplete";
            NGUIHelper.ResetUITween(tweenAlpha, false, false, 0f, true);
        }
    }

    public void ResultSpriteMaskAlphaReverseComplete()
    {
        resultNameMask.gameObject.SetActive(false);
    }

    /// <summary>
    /// Money and score count only for Victory, EventDungeon and Tutorial. Any other result, Fail
    /// included, gives 0, which skips the counting animation.
    /// </summary>
    int GetClearNumber(ClearNumberType clearNumberType, LANVAREX.GameResult gameResult)
    {
        int clearNumber = 0;

        switch (clearNumberType)
        {
            case ClearNumberType.Money:
                if (gameResult == LANVAREX.GameResult.Victory ||
                    gameResult == LANVAREX.GameResult.EventDungeon ||
                    gameResult == LANVAREX.GameResult.Tutorial)
                {
                    clearNumber = UnitySingleton<InGamePlayManager>.instance.GetMoney();
                }
                else
                {
                    clearNumber = 0;
                }
                break;

            case ClearNumberType.Score:
                if (gameResult == LANVAREX.GameResult.Victory ||
                    gameResult == LANVAREX.GameResult.EventDungeon ||
                    gameResult == LANVAREX.GameResult.Tutorial)
                {
                    clearNumber = UnitySingleton<InGamePlayManager>.instance.GetScore();
                }
                else
                {
                    clearNumber = 0;
                }
                break;
        }

        return clearNumber;
    }

    /// <summary>
    /// Compares the character's level with MaxLevel. Below it, ExpEvent runs. At it, ExpEvent runs
    /// only if the level rose in this game, so the level-up still plays; otherwise the bar is set
    /// full and StarEvent starts. Coroutines are started by name, so the names must match the
    /// methods.
    /// </summary>
    void MoneyNumberEventComplete()
    {
        isMoneyEventState = false;

        keyExp.gameObject.SetActive(true);
        expEventRoot.SetActive(true);

        if (UnitySingleton<NetworkTableHelper>.instance.GetUseCharacter().level != LANVAREX.Common.MaxLevel)
        {
            StartCoroutine("ExpEvent");

        }
        else
        {
            var nowLevel = Singleton<PlayerAccountManager>.instance.CharacterLevel;

            if (preLevel < nowLevel)
            {
                StartCoroutine("ExpEvent");
            }
            else
            {
                expProgressBar.value = 1.0f;
                StartCoroutine("StarEvent");
            }
        }
    }

    /// <summary>
    /// Animates the experience bar after the money count. It always ends by starting StarEvent,
    /// except on a repeated start.
    /// </summary>
    private IEnumerator ExpEvent()
    {
        if (isExpEventOnlyOnceInit == true)
        {
            yield break;
        }
        else
        {
            isExpEventOnlyOnceInit = true;
        }

        // Experience mode only sets the fixed level label and goes straight to StarEvent.
        if (UnitySingleton<DataManager>.instance.GETGameMode == LANVAREX.GameMode.Experience)
        {
            expLevel.text = "Lv. 15";
        }
        else
        {
            float nextExp = Singleton<PlayerAccountManager>.instance.GETCharacterExp;
            int nextLevel = Singleton<PlayerAccountManager>.instance.CharacterLevel;
            int convertMaxLevel = System.Convert.ToInt32(LANVAREX.Common.MaxLevel);

            // At or above the maximum level, one level-up animation plays if the level rose,
            // however many levels were gained. Then the bar fills and the max marker replaces the
            // level label.
            if (nextLevel >= convertMaxLevel)
            {
                #region Exp EventLevelUp

                //경험치를 최고 수준만큼 획득했을 경우에도 레벨업 이벤트는 진행해준다.
                if (preLevel < nextLevel)
                {
                    // The bar grows 0.01 per frame, so filling from 0.3 to 1.0 takes about 70
                    // frames.
                    while (expProgressBar.value < 1.0f)
                    {
                        expProgressBar.value += 0.01f;
                        yield return null;
                    }

                    preLevel++;
                    expLevel.text = string.Format("Lv. {0}", preLevel);

                    // Here preLevel is raised before the level-up animation, while the loop
                    // further down raises it after; either way the label shows the new level once
                    // preLevel changes.
                    yield return StartCoroutine("ExpLevelUpEvent");
                    expProgressBar.value = 0.0f;
                }

                while (expProgressBar.value < 1.0f)
                {
                    expProgressBar.value += 0.01f;
                    yield return null;
                }

                expProgressBar.value = 1.0f;
                expLevelMax.SetActive(true);
                expLevel.gameObject.SetActive(false);
                #endregion
            }
            else
            {
                #region Exp EventMax

                expLevelMax.SetActive(false);
                expLevel.gameObject.SetActive(true);

                // Applies the same formula as RequestGameResult to the level after the game.
                float nextCumulativeExp = UnitySingleton<DataManager>.instance.GETPCCumulativeExp(Singleton<PlayerAccountManager>.instance.selectChar, nextLevel);
                float nextMax = UnitySingleton<DataManager>.instance.GETPCNextExp(NetworkTableHelper.instance.GetUseCharacter().char_id, nextLevel);

                float remainderExp = nextCumulativeExp - nextExp;
                float totalRemainderExp = nextMax - remainderExp;
                float currentExp = 0.0f;

                // Each gained level fills the bar to 1, plays ExpLevelUpEvent (about two seconds),
                // raises preLevel and empties the bar. The bar then fills to the share earned in
                // the new level. From level 5 at 0.6 to level 7 at 0.25, that is 0.6 to 1, then 0
                // to 1, then 0 to about 0.25.
                if (nextLevel > preLevel)
                {
                    //레벨 업
                    int upgradeLevel = nextLevel - preLevel;
                    int levelCount = 0;
                    while (levelCount < upgradeLevel)
                    {
                        while (expProgressBar.value < 1.0f)
                        {
                            expProgressBar.value += 0.01f;
                            yield return null;
                        }

                        yield return StartCoroutine("ExpLevelUpEvent");
                        preLevel++;
                        expLevel.text = string.Format("Lv. {0}", preLevel);
                        expProgressBar.value = 0.0f;

                        levelCount++;
                    }

                    // currentExp counts how far the bar has moved from 0, so the loop stops at the
                    // first 0.01 step that reaches the new share.
                    preTotalExp = totalRemainderExp / nextMax;

                    while (currentExp < preTotalExp)
                    {
                        expProgressBar.value += 0.01f;
                        currentExp += 0.01f;

                        yield return null;
                    }
                }
                else
                {
                    //레벨 유지
                    float totalExp = totalRemainderExp / nextMax;
                    // Without a level change only the gain is added. A share of 0.40 before and
                    // 0.65 after moves the bar by 0.25, and a gain of zero or less moves nothing.
                    float resultExp = totalExp - preTotalExp;

                    while (currentExp < resultExp)
                    {
                        expProgressBar.value += 0.01f;
                        currentExp += 0.01f;

                        yield return null;
                    }
                }

                #endregion
            }

            #region Check Character SkillSealOff
            // Finds the first skill whose unlock level the character has reached and whose
            // per-character unlock flag is not yet stored. It stores the flag and shows the popup.
            // The break limits this to one popup per result, so further unlocked skills are
            // announced on later results.
            List<LANVAREX.SkillInfo> skillInfoList = UnitySingleton<DataManager>.instance.GetSkillInfo();

            for (int idx = 0; idx < skillInfoList.Count; idx++)
            {
                if (nextLevel >= skillInfoList[idx].CharacterLevel)
                {
                    //봉인해제
                    string sumSkillSealOffKey = string.Format(NewMarkController.NewMarkSkillInfo.SkillSealOffKey, Singleton<PlayerAccountManager>.instance.GETCharacterID, skillInfoList[idx].CharacterLevel);
                    if (CustomPlayerPrefs.GetBoolData(sumSkillSealOffKey) == false)
                    {
                        CustomPlayerPrefs.SetBool(sumSkillSealOffKey, true);

                        skillSealOffPopupInfo.text = UnitySingleton<DataManager>.instance.GetText(13000050);
                        skillSealOffPopup.gameObject.SetActive(true);
                        NGUIHelper.ResetUITween(skillSealOffPopup.GetComponent<TweenScale>(), true, false);

                        // Pending timers from an earlier popup are cancelled, so the 2-second tap
                        // enable and the 3.5-second auto close are measured from this popup.
                        if (IsInvoking("SkillSealOffDelay"))
                        {
                            CancelInvoke("SkillSealOffDelay");
                        }

                        Invoke("SkillSealOffDelay", 2.0f);

                        if (IsInvoking("SkillSealOffClose"))
                        {
                            CancelInvoke("SkillSealOffClose");
                        }

                        Invoke("SkillSealOffClose", 3.5f);
                        break;
                    }
                }
            }

            #endregion
        }

        // Reached on both the Experience path and the normal path, so the star step always
        // follows.
        StartCoroutine("StarEvent");
    }

    /// <summary>
    /// Wires the tap-to-close listener only after two seconds, so taps made while the popup is
    /// appearing do not close it.
    /// </summary>
    void SkillSealOffDelay()
    {
        Singleton<NGUIHelper>.instance.UIEventListenerConfirm(skillSealOffPopup.gameObject, SkillSealOffPopupButtonClicked, false);
    }

    void SkillSealOffPopupButtonClicked(GameObject go)
    {
        skillSealOffPopup.gameObject.SetActive(false);
    }

    void SkillSealOffClose()
    {
        skillSealOffPopup.gameObject.SetActive(false);
    }

    /// <summary>
    /// Plays the level-up banner in about two seconds. The level label fades out over 0.5 seconds
    /// while the banner scales from 3 to 1 and fades in. After 1 second the banner fades out and
    /// rises from y 17.5 to 45. After another 0.5 seconds the label fades back in, and after a
    /// final 0.5 seconds the banner and its light are hidden.
    /// </summary>
    IEnumerator ExpLevelUpEvent()
    {
        if (levelUpTweenScale == null)
        {
            levelUpTweenScale = expBackGroundLevelup.GetComponent<TweenScale>();
        }

        if (levelUpTweenAlpha == null)
        {
            levelUpTweenAlpha = expBackGroundLevelup.GetComponent<TweenAlpha>();
        }

        if (levelUpTweenPosition == null)
        {
            levelUpTweenPosition = expBackGroundLevelup.GetComponent<TweenPosition>();
        }

        TweenAlpha expLevelTweenAlpha = expLevel.GetComponent<TweenAlpha>();

        if (expLevelTweenAlpha)
        {
            expLevelTweenAlpha.from = 1.0f;
            expLevelTweenAlpha.to = 0.0f;
            expLevelTweenAlpha.duration = 0.5f;
            expLevelTweenAlpha.enabled = true;
            NGUIHelper.SetTweenAlpha(expLevelTweenAlpha, expLevelTweenAlpha.from, expLevelTweenAlpha.to, expLevelTweenAlpha.duration);
        }

        // Resets the banner to its start position, because the previous level-up's position tween
        // left it raised.
        expBackGroundLevelup.transform.localPosition = Vector3.right * -124.0f + Vector3.up * 17.0f;

        //코드로 컨트롤
        expBackGroundLevelUpLight.gameObject.SetActive(true);
        expBackGroundLevelup.gameObject.SetActive(true);

        //레벨 업 이미지 호출
        levelUpTweenScale.from = Vector3.one * 3.0f;
        levelUpTweenScale.to = Vector3.one * 1.0f;
        levelUpTweenScale.enabled = true;
        // The scale tween takes the alpha tween's duration, so both finish together.
        NGUIHelper.SetTweenScale(levelUpTweenScale, levelUpTweenScale.from, levelUpTweenScale.to, levelUpTweenAlpha.duration);

        levelUpTweenAlpha.from = 0.0f;
        levelUpTweenAlpha.to = 1.0f;
        levelUpTweenAlpha.enabled = true;
        NGUIHelper.SetTweenAlpha(levelUpTweenAlpha, levelUpTweenAlpha.from, levelUpTweenAlpha.to, levelUpTweenAlpha.duration);
        yield return new WaitForSeconds(1.0f);

        //레벨 업 이미지 퇴장

        NGUIHelper.SetTweenAlpha(levelUpTweenAlpha, 1.0f, 0.0f, levelUpTweenAlpha.duration);

        levelUpTweenPosition.from = Vector3.right * -124.0f + Vector3.up * 17.5f;
        levelUpTweenPosition.to = Vector3.right * -124.0f + Vector3.up * 45.0f;
        levelUpTweenPosition.enabled = true;

        NGUIHelper.SetTweenPosition(levelUpTweenPosition, levelUpTweenPosition.from, levelUpTweenPosition.to, levelUpTweenPosition.duration);

        yield return new WaitForSeconds(0.5f);

        if (expLevelTweenAlpha)
        {
            expLevelTweenAlpha.from = 0.0f;
            expLevelTweenAlpha.to = 1.0f;
            expLevelTweenAlpha.duration = 0.5f;
            expLevelTweenAlpha.enabled = true;
            NGUIHelper.SetTweenAlpha(expLevelTweenAlpha, expLevelTweenAlpha.from, expLevelTweenAlpha.to, expLevelTweenAlpha.duration);
        }

        yield return new WaitForSeconds(0.5f);

        levelUpTweenAlpha.enabled = false;
        levelUpTweenScale.enabled = false;
        levelUpTweenPosition.enabled = false;
        expBackGroundLevelup.gameObject.SetActive(false);
        expBackGroundLevelUpLight.gameObject.SetActive(false);
    }

    #endregion

    #region Star Event
    /// <summary>
    /// Wins outside Experience reveal the star rows, build the reward list and hand over to
    /// RewardItemEvent. Defeats and Experience games fall through to the code after that block and
    /// end with ButtonSetting.
    /// </summary>
    IEnumerator StarEvent()
    {
        var gameResult = UnitySingleton<InGamePlayManager>.instance.GETGameResult;

        if (gameResult == LANVAREX.GameResult.Victory ||
            gameResult == LANVAREX.GameResult.EventDungeon ||
            gameResult == LANVAREX.GameResult.Tutorial)
        {
            if (UnitySingleton<DataManager>.instance.GETGameMode != LANVAREX.GameMode.Experience)
            {
                // EventDungeon results start at root 1, so the first root stays hidden.
                int starRootIndex = 0;

                if (UnitySingleton<InGamePlayManager>.instance.GETGameResult == LANVAREX.GameResult.Victory || UnitySingleton<InGamePlayManager>.instance.GETGameResult == LANVAREX.GameResult.Tutorial)
                {
                    starRootIndex = 0;
                }
                else if (UnitySingleton<InGamePlayManager>.instance.GETGameResult == LANVAREX.GameResult.EventDungeon)
                {
                    starRootIndex = 1;
                }

                //무한도전은 출력상 예외 처리
                if (UnitySingleton<DataManager>.instance.GETGameMode == LANVAREX.GameMode.Normal
                    || UnitySingleton<DataManager>.instance.GETGameMode == LANVAREX.GameMode.Guerrilla
                    || UnitySingleton<DataManager>.instance.GETGameMode == LANVAREX.GameMode.Infinity
                    || UnitySingleton<DataManager>.instance.GETGameMode == LANVAREX.GameMode.Boss
                    )
                {
                    // Roots appear 0.3 seconds apart.
                    while (starRootIndex < starRoots.Length)
                    {
                        starRoots[starRootIndex].gameObject.SetActive(true);

                        if (UnitySingleton<InGamePlayManager>.instance.GETGameResult == LANVAREX.GameResult.Victory)
                        {
                            switch (UnitySingleton<DataManager>.instance.GETGameMode)
                            {
                                //이벤트 던전은 정상 경로 표시
                                case LANVAREX.GameMode.Normal:
                                    // Chapter 0 hides the star. Otherwise the star shows when
                                    // starMissionCheck holds it at index root + 1; a star not
                                    // earned keeps whatever state the prefab gives it.
                                    if (UnitySingleton<DataManager>.instance.Chapter == 0)
                                    {
                                        starRoots[starRootIndex].transform.FindChild("Star").gameObject.SetActive(false);
                                    }
                                    else if (starMissionCheck[starRootIndex + 1] == true)
                                    {
                                        starRoots[starRootIndex].transform.FindChild("Star").gameObject.SetActive(true);
                                    }

                                    break;
                                case LANVAREX.GameMode.Guerrilla:
                                case LANVAREX.GameMode.Boss:
                                    //별임무 -> 보상 이벤트로 변경 처리
                                    var isResult = EventDungeonEndGameDataClearCountReturn();

                                    // Guerrilla and Boss hide the star graphics and show the
                                    // reward row, whose check mark animates for each threshold the
                                    // game count has reached. isResult has three entries, so
                                    // starRoots can hold at most three roots here.
                                    starRoots[starRootIndex].transform.FindChild("Star").gameObject.SetActive(false);
                                    starRoots[starRootIndex].transform.FindChild(string.Format("Sprite_Star{0}_BackGround", starRootIndex + 1)).gameObject.SetActive(false);

                                    Transform eventDungeonRoot = starRoots[starRootIndex].transform.FindChild("EventDungeon");

                                    if (eventDungeonRoot)
                                    {
                                        eventDungeonRoot.gameObject.SetActive(true);

                                        if (isResult[starRootIndex] == true)                                        
                                        {
                                            var checkSprite = eventDungeonRoot.FindChild(string.Format("Sprite_Reward{0}_Check", (starRootIndex + 1)));
                                            
                                            if (checkSprite)
                                            {
                                                // An EventDungeonController is added to the check
                                                // sprite the first time and reused afterwards;
                                                // StartCheckEvent runs in both cases.
                                                if (checkSprite.gameObject.GetComponent<EventDungeonController>() == null)
                                                {
                                                    checkSprite.gameObject.AddComponent<EventDungeonController>();
                                                    checkSprite.gameObject.GetComponent<EventDungeonController>().StartCheckEvent(checkSprite.gameObject.GetComponent<UISprite>());
                                                }
                                                else
                                                {
                                                    checkSprite.gameObject.GetComponent<EventDungeonController>().StartCheckEvent(checkSprite.gameObject.GetComponent<UISprite>());                                                    
                                                }                                                
                                            }
                                        }
                                    }

                                    break;
                            }
                        }
                        else if (UnitySingleton<InGamePlayManager>.instance.GETGameResult == LANVAREX.GameResult.EventDungeon)
                        {
                            //이벤트 던전은 비정상 경로 표시
                            if (starRootIndex > 1)
                            {
                                // Because the count starts at root 1, root 1 shows the play time
                                // and root 2 shows the kill count.
                                maxKill.gameObject.SetActive(true);
                            }
                            else
                            {
                                playTime.gameObject.SetActive(true);
                            }
                        }

                        yield return new WaitForSeconds(0.3f);
                        starRootIndex++;
                    }
                }

                // The list is rebuilt each time: fixed clear rewards first, then the server's
                // random prizes.
                rewardItemList.Clear();

                switch (UnitySingleton<DataManager>.instance.GETGameMode)
                {
                    case LANVAREX.GameMode.Normal:
                    case LANVAREX.GameMode.Infinity:
                        // Infinity shares this case but adds no clear reward. Only Normal adds
                        // one, taken from the tutorial table in chapter 0.
                        if (UnitySingleton<DataManager>.instance.GETGameMode != LANVAREX.GameMode.Infinity)
                        {
                            #region [클리어 보상]

                            if (UnitySingleton<DataManager>.instance.Chapter == 0)
                            {
                                GetTutorialRewardClearItems();
                            }
                            else
                            {
                                GetRewardClearItems();
                            }

                            #endregion
                        }
                        break;
                    case LANVAREX.GameMode.Guerrilla:
                        GetRewardClearItems(UnitySingleton<DataManager>.instance.GETGuerillaDungeonChapter, UnitySingleton<DataManager>.instance.GETGuerillaDungeonStage);
                        break;
                    case LANVAREX.GameMode.Boss:
                        GetRewardClearItems(UnitySingleton<DataManager>.instance.GETBossDungeonChapter, UnitySingleton<DataManager>.instance.GETBossDungeonStage);
                        break;
                }

                // Server prizes are added for every mode. Exceptions inside are swallowed, so a
                // bad reply only shortens the list.
                GetRewardRandItems(UnitySingleton<DataManager>.instance.GETGameMode);

                StartCoroutine("RewardItemEvent");
                // Ends here so the defeat handling below does not run.
                yield break;
            }
        }

        if (UnitySingleton<DataManager>.instance.GETGameMode == LANVAREX.GameMode.Experience)
        {
            // Experience games hide every root, and defeats show the roots with their stars
            // hidden.
            for (int idx = 0; idx < starRoots.Length; idx++)
            {
                starRoots[idx].gameObject.SetActive(false);
                starRoots[idx].transform.FindChild("Star").gameObject.SetActive(false);
            }
        }
        else
        {
            for (int idx = 0; idx < starRoots.Length; idx++)
            {
                starRoots[idx].gameObject.SetActive(true);
                starRoots[idx].transform.FindChild("Star").gameObject.SetActive(false);
            }
        }

        #region [공통 실패]

        star1New.gameObject.SetActive(false);
        star2New.gameObject.SetActive(false);
        star3New.gameObject.SetActive(false);

        #endregion

        #region [공통 임시 실패]

        if (UnitySingleton<DataManager>.instance.GETGameMode == LANVAREX.GameMode.Experience)
        {
            // Experience games refresh the coin balance; GoodsFlushComplete then offers to buy the
            // character.
            Singleton<NetworkTableController>.instance.UserChargeCoin(GoodsFlushComplete);
        }
        #endregion

        ButtonSetting();

        yield break;
    }

    /// <summary>
    /// Returns which of the three game-count thresholds the current count has reached. With
    /// thresholds of, say, 5, 10 and 15, a count of 12 gives true, true, false.
    /// </summary>
    bool[] EventDungeonEndGameDataClearCountReturn()
    {
        var gameResult = new bool[3];
        
        if (eventDungeonGameCount >= LANVAREX.EventDungeonClearRewardGameCount.reward1Count)
        {
            gameResult[0] = true;
        }
        if (eventDungeonGameCount >= LANVAREX.EventDungeonClearRewardGameCount.reward2Count)
        {
            gameResult[1] = true;
        }
        if (eventDungeonGameCount >= LANVAREX.EventDungeonClearRewardGameCount.rewardLastCount)
        {
            gameResult[2] = true;
        }

        return gameResult;
    }

    /// <summary>
    /// Spawns one reward row per list entry under itemGrid, then enables taps and drag scrolling on
    /// the created rows and resets the grid. Finally it chooses the star-reward, event-reward or
    /// button step according to the mode.
    /// </summary>
    IEnumerator RewardItemEvent()
    {
        List<GameObject> tempRewardItemList = new List<GameObject>();
        tempRewardItemList.Clear();

        int rewardItemIdx = 0;
        // Rows are placed at x 222, starting at y 49 and moving down in steps of 116 (49, -67,
        // -183, and so on), with a star particle on each row.
        float resultItemShowPosX = 49.0f;
        float resultItemScrollPosY = 168.0f;

        while (rewardItemIdx < rewardItemList.Count)
        {
            GameObject resultItem = UnitySingleton<ResourceManager>.instance.LoadPrefap(LANVAREX.NGUIResourcesPath.NGUILobbyPanelPath + "Result_RewardItem", itemGrid.gameObject);
            GameObject starParticle = UnitySingleton<ResourceManager>.instance.LoadPrefap(rewardItemStarParticle, resultItem);
            starParticle.transform.localPosition = Vector3.zero;

            resultItem.transform.localPosition = Vector3.right * 222.0f + Vector3.up * resultItemShowPosX;
            resultItemShowPosX -= 116.0f;

            // A row whose SetItem throws stays on screen but is left out of tempRewardItemList, so
            // its collider and drag scroll are not enabled below.
            try
            {
                resultItem.GetComponent<UIGameResultItem>().SetItem(
                    rewardItemList[rewardItemIdx].itemInventoryType,
                    rewardItemList[rewardItemIdx].iconName,
                    rewardItemList[rewardItemIdx].iconGrade,
                    rewardItemList[rewardItemIdx].iconGradeStar,
                    rewardItemList[rewardItemIdx].itemLevelOrAmount,
                    rewardItemList[rewardItemIdx].itemLabelName);

                tempRewardItemList.Add(resultItem);
            }
            catch
            {
            }

            //행 4개 초과시
            if (rewardItemIdx >= 3)
            {
                // From the fourth row onward, the grid scrolls to y 168, then 284, and so on, so
                // the newest row stays in view. Each of these steps waits 0.6 seconds instead of
                // 0.4.
                NGUIHelper.SetTableReposition(itemGrid.gameObject, Vector3.up * resultItemScrollPosY, 20.0f);
                resultItemScrollPosY += 116.0f;
                yield return new WaitForSeconds(0.6f);
            }
            else
            {
                yield return new WaitForSeconds(0.4f);
            }

            rewardItemIdx++;
        }

        rewardItemIdx = 0;

        // Rows become tappable and draggable only after all of them have appeared, one row per
        // frame.
        while (rewardItemIdx < tempRewardItemList.Count)
        {
            if (tempRewardItemList[rewardItemIdx] != null)
            {
                BoxCollider boxCollider = tempRewardItemList[rewardItemIdx].GetComponent<BoxCollider>();

                if (boxCollider)
                {
                    boxCollider.enabled = true;
                }
            }

            if (tempRewardItemList[rewardItemIdx] != null)
            {
                UIDragScrollView dragScrollView = tempRewardItemList[rewardItemIdx].GetComponent<UIDragScrollView>();

                if (dragScrollView)
                {
                    dragScrollView.enabled = true;
                }
            }

            rewardItemIdx++;
            yield return null;
        }

        ResetGridPosition();
        yield return new WaitForSeconds(1.0f);

        #region 별임무

        switch (UnitySingleton<DataManager>.instance.GETGameMode)
        {
            case LANVAREX.GameMode.Experience:
                ButtonSetting();
                break;
            case LANVAREX.GameMode.Normal:
                if (UnitySingleton<DataManager>.instance.Chapter == 0)
                {
                    ButtonSetting();
                }
                else
                {
                    // The stars are read before StageStarInfoFlush stores this result (that
                    // happens inside ButtonSetting), so index 4 here reflects earlier clears only.
                    var isQuestHistorySwitch = UnitySingleton<DataManager>.instance.GetStageStarClearState(clearStageIndex);

                    if (isQuestHistorySwitch[4] == true)
                    {
                        //모두 완료했으니 패스
                        ButtonSetting();
                    }
                    else
                    {

                        StarRewardStart();
                    }
                }
                break;
            case LANVAREX.GameMode.Infinity:
                ButtonSetting();
                break;
            case LANVAREX.GameMode.Guerrilla:
            case LANVAREX.GameMode.Boss:
                //이벤트 던전에서 보상 이펙트 처리 조건을 만족하면 이벤트 실행
                if (eventDungeonGameCount == LANVAREX.EventDungeonClearRewardGameCount.reward1Count
                    || eventDungeonGameCount == LANVAREX.EventDungeonClearRewardGameCount.reward2Count
                    || eventDungeonGameCount == LANVAREX.EventDungeonClearRewardGameCount.rewardLastCount)
                {
                    // The reward event plays only when the count equals a threshold exactly. The
                    // last threshold is also guarded by a stored flag keyed by mode, stage index,
                    // chapter, stage and count, so its event plays once per key and later hits go
                    // straight to ButtonSetting.
                    if (eventDungeonGameCount == LANVAREX.EventDungeonClearRewardGameCount.rewardLastCount)
                    {
                        //하루에 마지막 보상은 한번 밖에 못받음
                        string registerKey = string.Format(LANVAREX.DataKey.EventStageRewardConfirm,
                                                            UtilManager.EnumToString(UnitySingleton<DataManager>.instance.GETGameMode),
                                                            clearStageIdx, clearChapter, clearStage, eventDungeonGameCount);

                        if (CustomPlayerPrefs.GetBoolData(registerKey) == false)
                        {
                            CustomPlayerPrefs.SetBool(registerKey, true);

                            EventDungeonClearEvent(EventDungeonEventComplete);
                        }
                        else
                        {
                            ButtonSetting();
                        }
                    }
                    else
                    {
                        EventDungeonClearEvent(EventDungeonEventComplete);
                    }
                }
                else
                {
                    ButtonSetting();
                }
                break;
        }

        #endregion
    }

    /// <summary>
    /// Finds the stage reward whose GameCount equals the current count and shows it. Currency and
    /// ticket types use the goods icon for the inventory type, and other types use the item icon
    /// for the prize id. The loop stops at the first match; with no match, nothing is shown and
    /// callBack is not invoked here.
    /// </summary>
    void EventDungeonClearEvent(System.Action callBack)
    {
        LANVAREX.EventDungeonStageReward[] stageRewardScripts = UnitySingleton<DataManager>.instance.GetEventDungeonStageRewardInfo(clearStage);

        for (int idx = 0; idx < stageRewardScripts.Length; idx++)
        {
            if (stageRewardScripts[idx].GameCount == eventDungeonGameCount)
            {
                int rewardInvenType = stageRewardScripts[idx].invenType;
                int rewardPrize = stageRewardScripts[idx].prize;

                //해당 화폐의 갯수를 넣어주자
                int amount = stageRewardScripts[idx].amount;


                switch (rewardInvenType)
                {
                    case (int)LANVAREX.InventoryType.CASH:
                    case (int)LANVAREX.InventoryType.MONEY:
                    case (int)LANVAREX.InventoryType.BOSS_TICKET:
                    case (int)LANVAREX.InventoryType.GUERRILLA_TICKET:
                    case (int)LANVAREX.InventoryType.CLEAR_TICKET:
                    case (int)LANVAREX.InventoryType.GOODS_TICKET:
                    case (int)LANVAREX.InventoryType.GOODS_TICKET2:
                    case (int)LANVAREX.InventoryType.GOODS_TICKET3:
                    case (int)LANVAREX.InventoryType.GOODS_TICKET4:
                    case (int)LANVAREX.InventoryType.GOODS_TICKET5:
                        eventDungeonResultEventPanel.SetItem(Singleton<NGUIHelper>.instance.GetGoodsItemIconName(rewardInvenType), amount.ToString(), callBack);
                        break;
                    default:
                        //던전 보상이 아이템일 경우 바로 나옴.
                        eventDungeonResultEventPanel.SetItem(Singleton<NGUIHelper>.instance.GetItemIconName(rewardPrize), amount.ToString(), callBack);
                        break;
                }

                eventDungeonResultEventPanel.gameObject.SetActive(true);
                eventDungeonResultEventPanel.StartItemEvent();

                break;
            }
        }
    }

    /// <summary>
    /// Continues to ButtonSetting once the event panel reports it is done.
    /// </summary>
    void EventDungeonEventComplete()
    {
        ButtonSetting();
    }

    /// <summary>
    /// Loads the star rewards for clearChapter and clearStage and marks rewards stored earlier as
    /// checked and disabled. It opens the star reward panel only when a star differs between this
    /// run and the stored state. Any exception drops straight to ButtonSetting, so the screen still
    /// gets its buttons.
    /// </summary>
    void StarRewardStart()
    {
        try
        {
            for (int idx = 0; idx < rewardIcons.Length; idx++)
            {
                LANVAREX.TableStuff starRewardInfo = UnitySingleton<DataManager>.instance.GetStarRewardInfo(clearChapter, clearStage, idx);
                rewardIcons[idx].spriteName = starRewardInfo.iconName;
                rewardAmounts[idx].text = starRewardInfo.value;
            }

            // The stored state does not include this run yet; ButtonSetting stores it later.
            var isQuestHistorySwitch = UnitySingleton<DataManager>.instance.GetStageStarClearState(clearStageIndex);

            for (int idx = 0; idx < rewardIcons.Length; idx++)
            {
                int rewardIndex = idx + 1;

                if (isQuestHistorySwitch[rewardIndex] == true)
                {
                    rewardStars[idx].gameObject.SetActive(true);
                    rewardChecked[idx].gameObject.SetActive(true);
                    rewardDisable[idx].gameObject.SetActive(true);
                }
                else
                {
                    rewardStars[idx].gameObject.SetActive(false);
                    rewardChecked[idx].gameObject.SetActive(false);
                    rewardDisable[idx].gameObject.SetActive(false);
                }
            }

            var questState = QuestManager.instance.ExactCalculation();

            if (questState[1] != isQuestHistorySwitch[1] ||
                questState[2] != isQuestHistorySwitch[2] ||
                questState[3] != isQuestHistorySwitch[3])
            {
                starRewardPanel.gameObject.SetActive(true);
                GetRewardStarItems();
            }
            else
            {
                ButtonSetting();
            }
        }
        catch
        {
            ButtonSetting();
        }
    }

    /// <summary>
    /// Chapter 0 closes the panel and returns without calling ButtonSetting. StarRewardStart, the
    /// caller in this class, reaches here only outside chapter 0.
    /// </summary>
    public void GetRewardStarItems()
    {
        if (UnitySingleton<DataManager>.instance.Chapter == 0)
        {
            starRewardPanel.gameObject.SetActive(false);
            return;
        }

        rewardStarInfoLabel.text = UnitySingleton<DataManager>.instance.GetText(13100084);

        var isQuestHistorySwitch = UnitySingleton<DataManager>.instance.GetStageStarClearState(clearStageIndex);

        if (isQuestHistorySwitch[4] == true)
        {
            //모두 완료했으니 패스
            ButtonSetting();
        }
        else
        {
            StartCoroutine("StarRewardEvent");
        }
    }

    /// <summary>
    /// For each slot, a star earned now for the first time fills its check mark at 0.1 per frame
    /// (ten frames), flashes it, plays a sound and waits 0.5 seconds. Stars held before show as
    /// checked and disabled, and stars never earned stay hidden.
    /// </summary>
    IEnumerator StarRewardEvent()
    {
        var dataManager = UnitySingleton<DataManager>.instance;

        var isQuestHistorySwitch = dataManager.GetStageStarClearState(clearStageIndex);
        var isStarResult = QuestManager.instance.ExactCalculation();

        for (int idx = 0; idx < rewardIcons.Length; idx++)
        {
            int rewardIndex = idx + 1;

            if (isStarResult[rewardIndex] == true)
            {
                if (isQuestHistorySwitch[rewardIndex] == true)
                {
                    rewardChecked[idx].gameObject.SetActive(true);
                    rewardStars[idx].gameObject.SetActive(true);
                    rewardDisable[idx].gameObject.SetActive(true);
                    continue;
                }
                else
                {
                    rewardChecked[idx].gameObject.SetActive(true);
                    rewardStars[idx].gameObject.SetActive(true);

                    while (rewardChecked[idx].fillAmount < 1.0f)
                    {
                        rewardChecked[idx].fillAmount += 0.1f;
                        yield return null;
                    }

                    rewardCheckedAlpha[idx].gameObject.SetActive(true);
                    rewardCheckedAlpha[idx].GetComponent<TweenAlpha>().enabled = true;

                    UnitySingleton<AudioManager>.instance.PlaySound("No09", false);

                    yield return new WaitForSeconds(0.5f);
                }
            }
            else
            {
                if (isQuestHistorySwitch[rewardIndex] == false)
                {
                    rewardChecked[idx].gameObject.SetActive(false);
                    rewardStars[idx].gameObject.SetActive(false);
                    continue;
                }
                else
                {
                    rewardChecked[idx].gameObject.SetActive(true);
                    rewardStars[idx].gameObject.SetActive(true);
                    rewardDisable[idx].gameObject.SetActive(true);
                    continue;
                }
            }
        }

        // If every flag holds and index 4 was not stored yet, stores the all-star flag under the
        // stage key with index 4 and shows the all-star reward.
        if (starMissionCheck[0] && starMissionCheck[1] && starMissionCheck[2] && starMissionCheck[3] && isQuestHistorySwitch[4] == false)
        {
            string dataKey = string.Format(LANVAREX.DataKey.GetStarStage, clearStageIndex, 4);
            CustomPlayerPrefs.SetBool(dataKey, true);

            starAllRewardRoot.SetActive(true);
            starAllRewardIcon.spriteName = dataManager.GetStuffInfo(UnitySingleton<InGamePlayManager>.instance.GETCurrentStageInfo.AllStarReward).iconName;
            starAllRewardAmount.text = dataManager.GetStuffInfo(UnitySingleton<InGamePlayManager>.instance.GETCurrentStageInfo.AllStarReward).value;
        }

        ButtonSetting();
        yield break;
    }



    #endregion

    /// <summary>
    /// Starts the result animation that GameResultCallBack triggers after a successful reply.
    /// </summary>
    public void SpikeWallEventStart()
    {
        for (int maxCount = spikeWalls.Length, idx = 0; idx < maxCount; idx++)
        {
            spikeWalls[idx].GetComponent<TweenPosition>().PlayForward();
        }
    }

    /// <summary>
    /// Shakes the spike walls' shared parent vertically, then continues to the cloud through
    /// CloudShowEventDelay.
    /// </summary>
    public void SpikeWallEventComplete()
    {
        Singleton<NGUIHelper>.instance.Shake(LANVAREX.CameraShakeType.Vertical, spikeWalls[0].transform.parent, CloudShowEventDelay, false);
    }

    /// <summary>
    /// Shows the cloud 0.5 seconds after the shake. A pending call is cancelled first, so only one
    /// runs.
    /// </summary>
    void CloudShowEventDelay()
    {
        if (IsInvoking("CloudShowEvent"))
        {
            CancelInvoke("CloudShowEvent");
        }

        Invoke("CloudShowEvent", 0.5f);
    }

    void CloudShowEvent()
    {
        cloudSprite.gameObject.SetActive(true);
        cloudTweenAlpha.enabled = true;
        isCloudEvent = true;
    }

    /// <summary>
    /// Sets the fill to 1 and stops the per-frame sync before starting the title animation.
    /// </summary>
    public void CloudAlphaEventComplete()
    {
        cloudSprite.fillAmount = 1.0f;
        isCloudEvent = false;

        ResultSpriteEventStart();
    }

    /// <summary>
    /// Each frame, this opens the tutorial close gate after the delay, syncs the cloud fill, moves
    /// the mask panels, and lets a touch skip the running number count.
    /// </summary>
    void Update()
    {
        if (isCloseState == true && Time.time - currentClosePossibleTime >= maxClosePossibleTime)
        {
            isCloseState = false;
            isClosePossible = true;
        }

        if (isCloudEvent == true)
        {
            cloudSprite.fillAmount = cloudTweenAlpha.value;
        }

        if (isMaskPanelEvent == true)
        {
            // The sweep is skipped on device models whose name contains "iPad" or "iPod"; the
            // panels then stay at their start position.
            if (SystemInfo.deviceModel.Contains("iPad") == false && SystemInfo.deviceModel.Contains("iPod") == false)
            {
                for (int idx = 0; idx < maskPanels.Length; idx++)
                {
                    if (isMaskPanelWaitState[idx] == false)
                    {
                        // Past its end, a panel snaps back to its start x and parks. Otherwise its
                        // new x is the current x plus MaskPanelMoveSpeed times the frame time.
                        // Parking the panel at index 2 starts the shared wait timer.
                        if (maskPanels[idx].baseClipRegion.x > maskPanelXPosEnd[idx])
                        {
                            maskPanelAddXPos[idx] = maskPanelXPosBegin[idx];
                            maskPanels[idx].baseClipRegion = new Vector4(maskPanelAddXPos[idx], 0.0f, maskPanels[idx].baseClipRegion.z, maskPanels[idx].baseClipRegion.w);

                            isMaskPanelWaitState[idx] = true;

                            if (isMaskPanelWaitState[2] == true)
                            {
                                maskPanelStartTime = Time.time;
                            }
                        }
                        else
                        {
                            maskPanelAddXPos[idx] = maskPanels[idx].baseClipRegion.x;
                            maskPanelAddXPos[idx] += Time.deltaTime * MaskPanelMoveSpeed;
                        }
                    }

                    if (isMaskPanelWaitState[idx] == false)
                    {
                        maskPanels[idx].baseClipRegion = new Vector4(maskPanelAddXPos[idx], 0.0f, maskPanels[idx].baseClipRegion.z, maskPanels[idx].baseClipRegion.w);
                    }
                }

                // MaskPanelWaitDelay seconds after the panel at index 2 parks, all flags are
                // cleared and every parked panel sweeps again. Panels 0 and 1 wait for panel 2 to
                // park before they restart.
                if (isMaskPanelWaitState[2] == true)
                {
                    if (Time.time - maskPanelStartTime > MaskPanelWaitDelay)
                    {
                        for (int idx = 0; idx < isMaskPanelWaitState.Length; idx++)
                        {
                            isMaskPanelWaitState[idx] = false;
                        }
                    }
                }
            }
        }

        // Any touch during a count stops the counter, writes the final value and moves on. The
        // "#,###" format prints 12345 as "12,345" in cultures that group with commas, and prints 0
        // as an empty string, which is why the zero case writes "0" itself.
        int scrollTouchCount = Input.touchCount;

        //숫자 이벤트 정지
        if (scrollTouchCount > 0)
        {
            if (isScoreEventState == true)
            {
                //숫자량 증가 정지
                Singleton<NGUIHelper>.instance.NumberPlusEventStop(valueScore.transform);

                //클리어한 점수가 남아있다면 출력해줌
                int score = 0;
                score = GetClearNumber(ClearNumberType.Score, UnitySingleton<InGamePlayManager>.instance.GETGameResult);

                if (score > 0)
                {
                    valueScore.text = string.Format("{0:#,###}", score);
                    ScoreNumberEventComplete();
                }
                else
                {
                    valueScore.text = "0";
                    ScoreNumberEventComplete();
                }
            }
            else if (isMoneyEventState == true)
            {
                //숫자량 증가 정지
                Singleton<NGUIHelper>.instance.NumberPlusEventStop(valueMoney.transform);

                //클리어한 금액이 남아있다면 출력해줌
                int money = 0;
                money = GetClearNumber(ClearNumberType.Money, UnitySingleton<InGamePlayManager>.instance.GETGameResult);
            
                if (money > 0)
                {
                    valueMoney.text = string.Format("{0:#,###}", money);
                    MoneyNumberEventComplete();
                }
                else
                {
                    valueMoney.text = "0";
                    MoneyNumberEventComplete();
                }
            }
        }
    }

    /// <summary>
    /// Prepares the sweep. Each mask panel needs a child named ResultTextMask, which gets the "_w"
    /// title sprite tinted white for wins or black for a defeat. The start x and its absolute value
    /// are recorded as begin and end before Update may move the panels.
    /// </summary>
    void ResultSpriteMaskPanels()
    {
        maskPanelXPosBegin.Clear();
        maskPanelXPosEnd.Clear();
        maskPanelAddXPos.Clear();

        for (int idx = 0; idx < maskPanels.Length; idx++)
        {
            maskPanelAddXPos.Add(0.0f);

            UISprite findResultTextMask = maskPanels[idx].transform.FindChild("ResultTextMask").GetComponent<UISprite>();
            if (findResultTextMask)
            {
                findResultTextMask.spriteName = string.Format("{0}_w", resultTextName);
                findResultTextMask.MakePixelPerfect();
            }

            switch (UnitySingleton<InGamePlayManager>.instance.GETGameResult)
            {
                case LANVAREX.GameResult.Victory:
                case LANVAREX.GameResult.EventDungeon:
                case LANVAREX.GameResult.Tutorial:
                    maskPanels[idx].transform.FindChild("ResultTextMask").GetComponent<UISprite>().color = Color.white;
                    break;
                case LANVAREX.GameResult.Fail:
                    maskPanels[idx].transform.FindChild("ResultTextMask").GetComponent<UISprite>().color = Color.black;
                    break;
            }

            maskPanelXPosBegin.Add(maskPanels[idx].baseClipRegion.x);
            maskPanelXPosEnd.Add(Mathf.Abs(maskPanels[idx].baseClipRegion.x));
        }

        isMaskPanelEvent = true;
    }

    /// <summary>
    /// Returns the reward grid to its origin after RewardItemEvent has scrolled it.
    /// </summary>
    void ResetGridPosition()
    {
        NGUIHelper.SetTableReposition(false, itemGrid.gameObject, Vector2.zero);
    }

    /// <summary>
    /// Final step of every path. It lays out the buttons by result and mode, stores stage progress
    /// for wins, closes the star reward panel and resets the in-game score and money, which is why
    /// the counting must be finished before it runs.
    /// </summary>
    public void ButtonSetting()
    {
        switch (UnitySingleton<InGamePlayManager>.instance.GETGameResult)
        {
            case LANVAREX.GameResult.EventDungeon:
                //이벤트 던전
                resultMainMoveButton.gameObject.SetActive(true);
                resultMainMoveButton.transform.localPosition = buttonBaseDungeonMainPos;

                resultReplayButton.gameObject.SetActive(true);
                resultReplayButton.transform.localPosition = buttonBaseDungeonReplayPos;

                resultNextStageButton.gameObject.SetActive(true);
                resultNextStageButton.transform.localPosition = buttonBaseDungeonNextStagePos;

                resultNextStageButtonLabel.gameObject.SetActive(true);
                break;
            case LANVAREX.GameResult.Victory:
            case LANVAREX.GameResult.Tutorial:
                switch (UnitySingleton<DataManager>.instance.GETGameMode)
                {
                    case LANVAREX.GameMode.Experience:
                        resultMainMoveButton.SetActive(true);
                        resultMainMoveButton.transform.localPosition = buttonEventDungeonMainPos;

                        resultReplayButton.SetActive(true);
                        resultReplayButton.transform.localPosition = buttonEventDungeonReplayPos;

                        resultNextStageButton.SetActive(false);
                        break;

                    case LANVAREX.GameMode.Normal:

                        // Fast clears show only the main button, centred at x 0, with its label
                        // changed and its handler swapped for ResultMainButtonFast.
                        if (isFastGameClear == true)
                        {
                            resultReplayButton.SetActive(false);
                            resultNextStageButton.SetActive(false);
                            resultMainMoveButton.SetActive(true);
                            Singleton<NGUIHelper>.instance.UIEventListenerChange(resultMainMoveButton, ResultMainButtonFast);
                            UnitySingleton<DataManager>.instance.SetText(resultMainMoveButtonLabel, 38);
                            resultMainMoveButton.transform.localPosition = Vector3.up * buttonEventDungeonMainPos.y;
                        }
                        else
                        {
                            // After the last stage of the last chapter, the next-stage button is
                            // hidden and the two-button row is used.
                            if (clearChapter == LANVAREX.Common.MaxChapter && clearStage == LANVAREX.Common.MaxStage)
                            {
                                //최종 스테이지의 경우 다음 스테이지 버튼 비활성화                            
                                resultMainMoveButton.SetActive(true);
                                resultMainMoveButton.transform.localPosition = buttonEventDungeonMainPos;

                                resultReplayButton.SetActive(true);
                                resultReplayButton.transform.localPosition = buttonEventDungeonReplayPos;

                                resultNextStageButton.SetActive(false);
                            }
                            else
                            {
                                resultMainMoveButton.SetActive(true);
                                resultMainMoveButton.transform.localPosition = buttonBaseDungeonMainPos;

                                resultReplayButton.SetActive(true);
                                resultReplayButton.transform.localPosition = buttonBaseDungeonReplayPos;

                                resultNextStageButton.SetActive(true);
                                resultNextStageButton.transform.localPosition = buttonBaseDungeonNextStagePos;
                            }

                            // A Tutorial result in Normal mode reopens the tutorial panel while
                            // the tutorial is not fully cleared.
                            if (UnitySingleton<InGamePlayManager>.instance.GETGameResult == LANVAREX.GameResult.Tutorial)
                            {
                                //튜토리얼이 돌고 있고 진행중인 튜토리얼이 없다면 이곳으로 옴
                                //결과 창 끄도록 한다.
                                if (CustomPlayerPrefs.GetIntData(LANVAREX.TutorialKey.TutorialAllClear) == 0)
                                {
                                    LobbyController.instance.GETTutorialPanel.gameObject.SetActive(true);
                                    LobbyController.instance.GETTutorialPanel.ExternalCall();
                                }
                            }
                        }


                        break;
                    case LANVAREX.GameMode.Guerrilla:
                    case LANVAREX.GameMode.Boss:
                        resultMainMoveButton.SetActive(true);
                        resultMainMoveButton.transform.localPosition = buttonEventDungeonMainPos;

                        resultReplayButton.SetActive(true);
                        resultReplayButton.transform.localPosition = buttonEventDungeonReplayPos;

                        resultNextStageButton.SetActive(false);
                        break;
                }

                // Stage progress is stored here, after the star reward steps have compared against
                // the old state.
                StageStarInfoFlush();
                break;
            case LANVAREX.GameResult.Fail:
                resultMainMoveButton.gameObject.SetActive(true);
                resultMainMoveButton.transform.localPosition = buttonEventDungeonMainPos;

                resultReplayButton.gameObject.SetActive(true);
                resultReplayButton.transform.localPosition = buttonEventDungeonReplayPos;

                resultNextStageButton.gameObject.SetActive(false);
                break;
        }

        // Runs for every result.
        starRewardPanel.SetClose(true);
        UnitySingleton<InGamePlayManager>.instance.ScoreMoneyReset();
    }

    /// <summary>
    /// Handles the outcome report. On a reply containing RET_OK, it records the confirmation, plays
    /// the result music, awards level achievements for wins, sets up the title, labels and reward
    /// data for the result type, and starts the spike-wall animation. A failed reply with
    /// E_NOT_START sends the player to the intro; other failures leave the screen without the
    /// animation.
    /// </summary>
    void GameResultCallBack(string ret_code, string data)
    {

        if (ret_code.Contains("RET_OK"))
        {
            isStageClearConfirm = true;

            InGamePlayManager ipManager = UnitySingleton<InGamePlayManager>.instance;

            if (ipManager.GETGameResult == LANVAREX.GameResult.EventDungeon ||
                ipManager.GETGameResult == LANVAREX.GameResult.Victory ||
                ipManager.GETGameResult == LANVAREX.GameResult.Tutorial)
            {
                UnitySingleton<AudioManager>.instance.PlayBGM("ResultVictory");

                // Reads the character info that GetUseCharacter returns when the reply arrives; a
                // null result skips the achievements.
                NetworkPacketProtocol.CUserCharList preCharInfo = UnitySingleton<NetworkTableHelper>.instance.GetUseCharacter();

                if (preCharInfo != null)
                {
                    try
                    {
                        // Level brackets pick the achievement: 10-19, 20-29, 30-39, and 40 and
                        // above. For example, level 27 falls in the 20-29 bracket. Levels below 10
                        // award nothing, and a level that does not parse is ignored by the empty
                        // catch.
                        var preMyLevel = System.Int32.Parse(preCharInfo.level);

                        if (preMyLevel >= 10 && preMyLevel < 20)
                        {
                            UnitySingleton<SocialPlayController>.instance.QuestCheck(LANVAREX.GoogleAchievementKey.Achievement_Class_C, true);
                        }
                        else if (preMyLevel >= 20 && preMyLevel < 30)
                        {
                            UnitySingleton<SocialPlayController>.instance.QuestCheck(LANVAREX.GoogleAchievementKey.Achievement_Class_B, true);
                        }
                        else if (preMyLevel >= 30 && preMyLevel < 40)
                        {
                            UnitySingleton<SocialPlayController>.instance.QuestCheck(LANVAREX.GoogleAchievementKey.Achievement_Class_A, true);
                        }
                        else if (preMyLevel >= 40)
                        {
                            UnitySingleton<SocialPlayController>.instance.QuestCheck(LANVAREX.GoogleAchievementKey.Achievement_Class_S, true);
                        }
                    }
                    catch
                    {
                    }
                }

            }
            else
            {
                UnitySingleton<AudioManager>.instance.PlayBGM("ResultFair");
            }

            if (UnitySingleton<InGamePlayManager>.instance.GETGameResult == LANVAREX.GameResult.Tutorial)
            {
                switch (UnitySingleton<CountryController>.instance.Language)
                {
                    case CountryController.LanguageType.KOREAN:
                        resultSpriteName.spriteName = "text_victory";
                        break;
                    case CountryController.LanguageType.ENGLISH:
                        resultSpriteName.spriteName = "text_victory_en";
                        break;
                }

                // Tutorial results reuse the victory title and labels without the quest or stage
                // handling below.
                resultSpriteName.MakePixelPerfect();
                resultTextName = resultSpriteName.spriteName;
                resultIconType.spriteName = "icon_mini_box";
                resultName.text = UnitySingleton<DataManager>.instance.GetText(13100073);
                resultVictoryRoot.SetActive(true);
            }
            else
            {
                // An unfinished global quest has its stored progress counter reset to 0.
                if (QuestManager.instance.GETGlobalQuestBase != null)
                {
                    if (QuestManager.instance.GETGlobalQuestBase.GETCurrentQuestComplete == false)
                    {
                        CustomPlayerPrefs.SetIntData(LANVAREX.DataKey.QuestCurrentAchieveCurrent, 0);
                    }
                }

                switch (UnitySingleton<InGamePlayManager>.instance.GETGameResult)
                {
                    case LANVAREX.GameResult.Victory:
                        switch (UnitySingleton<DataManager>.instance.GETGameMode)
                        {
                            case LANVAREX.GameMode.Normal:
                                // DataManager splits the stage index into chapter and stage. These
                                // values feed ButtonSetting, StarRewardStart and the random-prize
                                // amounts.
                                clearStageIdx = System.Convert.ToInt32(clearStageIndex);
                                clearChapter = UnitySingleton<DataManager>.instance.GetChangedChapter(clearStageIdx);
                                clearStage = UnitySingleton<DataManager>.instance.GetChangedStage(clearStageIdx);

                                if (clearStage == 0)
                                {
                                    //무한도전 클리어시 18-01(튜토리얼 다음 스테이지)로 처리. (튜토리얼마지막 Idx : 17000005) 
                                    clearStage = 1800001;	
                                }

                                #region [스테이지10 클리어 Quest]

                                // Each listed stage index reports its own achievement; any other
                                // index reports nothing.
                                switch (clearStageIdx)
                                {
                                    case 18000010:
                                        UnitySingleton<SocialPlayController>.instance.QuestCheck(LANVAREX.GoogleAchievementKey.Achievement_Clear_1_10, true);
                                        break;
                                    case 18000020:
                                        UnitySingleton<SocialPlayController>.instance.QuestCheck(LANVAREX.GoogleAchievementKey.Achievement_Clear_2_10, true);
                                        break;
                                    case 18000030:
                                        UnitySingleton<SocialPlayController>.instance.QuestCheck(LANVAREX.GoogleAchievementKey.Achievement_Clear_3_10, true);
                                        break;
                                    case 18000040:
                                        UnitySingleton<SocialPlayController>.instance.QuestCheck(LANVAREX.GoogleAchievementKey.Achievement_Clear_4_10, true);
                                        break;
                                    case 18000050:
                                        UnitySingleton<SocialPlayController>.instance.QuestCheck(LANVAREX.GoogleAchievementKey.Achievement_Clear_5_10, true);
                                        break;
                                    case 18000060:
                                        UnitySingleton<SocialPlayController>.instance.QuestCheck(LANVAREX.GoogleAchievementKey.Achievement_Clear_6_10, true);
                                        break;
                                    case 18000070:
                                        UnitySingleton<SocialPlayController>.instance.QuestCheck(LANVAREX.GoogleAchievementKey.Achievement_Clear_7_10, true);
                                        break;
                                    case 18000080:
                                        UnitySingleton<SocialPlayController>.instance.QuestCheck(LANVAREX.GoogleAchievementKey.Achievement_Clear_8_10, true);
                                        break;
                                    case 18000090:
                                        UnitySingleton<SocialPlayController>.instance.QuestCheck(LANVAREX.GoogleAchievementKey.Achievement_Clear_9_10, true);
                                        break;
                                    case 18000100:
                                        UnitySingleton<SocialPlayController>.instance.QuestCheck(LANVAREX.GoogleAchievementKey.Achievement_Clear_10_10, true);
                                        break;
                                }

                                #endregion

                                // After the last stage of a chapter, if the next stage has no
                                // stored entry yet and this is not the last chapter, the stage
                                // select screen gets a popup text id for the next chapter.
                                // Chapters up to 5 add the chapter number to one base id; later
                                // chapters add ChapterConverter's value to another.
                                if (clearStage == LANVAREX.Common.MaxStage &&
                                    UnitySingleton<DataManager>.instance.GetStageStarClearState(clearStageIdx + 1)[0] == false &&
                                    clearChapter != LANVAREX.Common.MaxChapter)
                                {
                                    int stringId = 0;
                                    int nextChapter = clearChapter + 1;
                                    if(nextChapter > 5)
                                    {
                                        stringId = 13001344 + UtilManager.ChapterConverter(nextChapter);
                                    }
                                    else
                                    {
                                        stringId = 13000036 + nextChapter;
                                    }
                                    
                                    UIStageSelectPanel.PopUpStringID = stringId;
                                }

                                break;

                            case LANVAREX.GameMode.Guerrilla:
                            case LANVAREX.GameMode.Boss:


                                if (UnitySingleton<DataManager>.instance.GETGameMode == LANVAREX.GameMode.Guerrilla)
                                {
                                    clearStageIdx = UnitySingleton<DataManager>.instance.GETGuerillaDungeonStageIndex;
                                    clearChapter = UnitySingleton<DataManager>.instance.GETGuerillaDungeonChapter;
                                    clearStage = UnitySingleton<DataManager>.instance.GETGuerillaDungeonStage;
                                }
                                else if (UnitySingleton<DataManager>.instance.GETGameMode == LANVAREX.GameMode.Boss)
                                {
                                    clearStageIdx = UnitySingleton<DataManager>.instance.GETBossDungeonStageIndex;
                                    clearChapter = UnitySingleton<DataManager>.instance.GETBossDungeonChapter;
                                    clearStage = UnitySingleton<DataManager>.instance.GETBossDungeonStage;
                                }

                                // The day's game count comes from the event-dungeon end reply and
                                // decides which reward thresholds StarEvent and RewardItemEvent
                                // show.
                                eventDungeonGameCount = System.Int32.Parse(UnitySingleton<NetworkTableHelper>.instance.GetEventDungeonEndStage().game_count);
                                LANVAREX.EventDungeonStageReward[] stageRewardScripts = UnitySingleton<DataManager>.instance.GetEventDungeonStageRewardInfo(clearStage);

                                // Threshold labels read 5, 10, 15 and so on. stageRewardScripts,
                                // eventDungeonRewardIcons and eventDungeonRewardAmounts must each
                                // have an entry for every keyStarQuest index.
                                int starStageIndex = 5;

                                for (int idx = 0; idx < keyStarQuest.Length; idx++)
                                {
                                    keyStarQuest[idx].text = string.Format(UnitySingleton<DataManager>.instance.GetText(13001548), starStageIndex);
                                    starStageIndex += 5;

                                    eventDungeonRewardAmounts[idx].text = stageRewardScripts[idx].amount.ToString();
                                    int rewardInvenType = stageRewardScripts[idx].invenType;
                                    int rewardPrize = stageRewardScripts[idx].prize;

                                    //던전 내의 3개 보상이 모두 다름.
                                    switch (rewardInvenType)
                                    {
                                        case (int)LANVAREX.InventoryType.CASH:
                                        case (int)LANVAREX.InventoryType.MONEY:
                                        case (int)LANVAREX.InventoryType.BOSS_TICKET:
                                        case (int)LANVAREX.InventoryType.GUERRILLA_TICKET:
                                        case (int)LANVAREX.InventoryType.CLEAR_TICKET:
                                        case (int)LANVAREX.InventoryType.GOODS_TICKET:
                                        case (int)LANVAREX.InventoryType.GOODS_TICKET2:
                                        case (int)LANVAREX.InventoryType.GOODS_TICKET3:
                                        case (int)LANVAREX.InventoryType.GOODS_TICKET4:
                                        case (int)LANVAREX.InventoryType.GOODS_TICKET5:
                                            eventDungeonRewardIcons[idx].spriteName = Singleton<NGUIHelper>.instance.GetGoodsItemIconName(rewardInvenType);
                                            break;
                                        default:
                                            eventDungeonRewardIcons[idx].spriteName = Singleton<NGUIHelper>.instance.GetItemIconName(rewardPrize);
                                            break;
                                    }
                                }

                                break;
                        }

                        // Picks the victory title by language; languages other than Korean and
                        // English keep the sprite name already set.
                        switch (UnitySingleton<CountryController>.instance.Language)
                        {
                            case CountryController.LanguageType.KOREAN:
                                resultSpriteName.spriteName = "text_victory";
                                break;
                            case CountryController.LanguageType.ENGLISH:
                                resultSpriteName.spriteName = "text_victory_en";
                                break;
                        }

                        resultSpriteName.MakePixelPerfect();
                        resultTextName = resultSpriteName.spriteName;
                        resultIconType.spriteName = "icon_mini_box";
                        resultName.text = UnitySingleton<DataManager>.instance.GetText(13100073);
                        resultVictoryRoot.SetActive(true);
                        break;

                    case LANVAREX.GameResult.Fail:
                        switch (UnitySingleton<DataManager>.instance.GETGameMode)
                        {
                            //(BOSS던전) BOSS던전의 경우 저장된게 없기 때문에 갔다온 경험이 넘쳐났음 처리하지 않도록 한다.
                            //최종 보스 던전 도달 번호 저장 : 기존 무한도전 종류 직전에 저장하게 되어 있으나, 보스 던전 전멸시 0으로 데이터가 들어가게 됨. 해당 부분을 1로 수정해 줌
                            case LANVAREX.GameMode.Normal:
                                // A Normal defeat stores this stage index as the final clear
                                // stage.
                                CustomPlayerPrefs.SetIntData(LANVAREX.DataKey.FinalClearStage, System.Convert.ToInt32(clearStageIndex));
                                break;
                        }

                        // Defeats hide all star rows and their backgrounds, so StarEvent has to
                        // turn the roots on again.
                        star1ResultText.gameObject.SetActive(false);
                        star1BaseGround.gameObject.SetActive(false);
                        star1ForeGround.gameObject.SetActive(false);
                        star1BackGround.gameObject.SetActive(false);

                        star2ResultText.gameObject.SetActive(false);
                        star2BaseGround.gameObject.SetActive(false);
                        star2ForeGround.gameObject.SetActive(false);
                        star2BackGround.gameObject.SetActive(false);

                        star3ResultText.gameObject.SetActive(false);
                        star3BaseGround.gameObject.SetActive(false);
                        star3ForeGround.gameObject.SetActive(false);
                        star3BackGround.gameObject.SetActive(false);

                        // The background child is hidden where it exists, then the whole root is
                        // hidden.
                        for (int idx = 0; idx < starRoots.Length; idx++)
                        {
                            Transform findActiveObject = starRoots[idx].transform.FindChild("Sprite_BackGround");

                            if (findActiveObject != null)
                            {
                                findActiveObject.gameObject.SetActive(false);
                            }

                            starRoots[idx].SetActive(false);
                        }

                        switch (UnitySingleton<CountryController>.instance.Language)
                        {
                            case CountryController.LanguageType.KOREAN:
                                resultSpriteName.spriteName = "text_defeat";
                                break;
                            case CountryController.LanguageType.ENGLISH:
                                resultSpriteName.spriteName = "text_defeat_en";
                                break;
                        }

                        resultSpriteName.MakePixelPerfect();
                        resultTextName = resultSpriteName.spriteName;
                        resultIconType.spriteName = "icon_tip";
                        resultName.text = UnitySingleton<DataManager>.instance.GetText(13100074);

                        // The text table stores line breaks as the two characters backslash and n,
                        // which are replaced with real newlines here.
                        string resultText = UnitySingleton<DataManager>.instance.GetText(13000202);
                        resultText = resultText.Replace("\\n", "\n");
                        resultInfoText.gameObject.SetActive(true);
                        resultInfoText.text = resultText;
                        resultFailRoot.SetActive(true);
                        break;

                    case LANVAREX.GameResult.EventDungeon:
                        switch (UnitySingleton<CountryController>.instance.Language)
                        {
                            case CountryController.LanguageType.KOREAN:
                                resultSpriteName.spriteName = "text_result";
                                break;
                            case CountryController.LanguageType.ENGLISH:
                                resultSpriteName.spriteName = "text_result_en";
                                break;
                        }

                        resultSpriteName.MakePixelPerfect();
                        resultTextName = resultSpriteName.spriteName;
                        resultIconType.spriteName = "icon_mini_box";
                        resultName.text = UnitySingleton<DataManager>.instance.GetText(13100073);

                        #region [이벤트 던전 UI변경 처리]

                        // Event-dungeon results drop star row 1 and relabel rows 2 and 3 for the
                        // kill count and the play time. Both values stay hidden until StarEvent
                        // reveals them.
                        star1ResultText.gameObject.SetActive(false);
                        star1BaseGround.gameObject.SetActive(false);
                        star1ForeGround.gameObject.SetActive(false);
                        star1BackGround.gameObject.SetActive(false);

                        star2ResultText.text = UnitySingleton<DataManager>.instance.GetText(13100078);
                        star2ForeGround.gameObject.SetActive(false);
                        star2BackGround.gameObject.SetActive(false);

                        star3ResultText.text = UnitySingleton<DataManager>.instance.GetText(13100079);
                        star3ForeGround.gameObject.SetActive(false);
                        star3BackGround.gameObject.SetActive(false);
                        maxKill.gameObject.SetActive(false);
                        maxKill.text = UnitySingleton<InGamePlayManager>.instance.RushCount.ToString();

                        playTime.gameObject.SetActive(false);

                        // Play time in seconds becomes minutes, plus the seconds left after
                        // subtracting SecondFromMinute(playMinute). Seconds under 10 get a leading
                        // zero, so minute 2 with 5 seconds prints "2 : 05".
                        int playMinute = UnitySingleton<InfinityManager>.instance.GETPlayTime / 60;
                        int playSecond = Mathf.Abs(UnitySingleton<InfinityManager>.instance.GETPlayTime - Singleton<NGUIHelper>.instance.SecondFromMinute(playMinute));

                        if (playSecond < 10)
                        {
                            playTime.text = string.Format("{0} : 0{1}", playMinute, playSecond);
                        }
                        else
                        {
                            playTime.text = string.Format("{0} : {1}", playMinute, playSecond);
                        }
                        #endregion

                        break;

                }
            }

            // Starts the animation chain for every successful reply.
            SpikeWallEventStart();
        }
        else
        {
            if (data.Contains("E_NOT_START"))
            {
                UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.SINGLE, NotStartErrorOK, null, 13100022, 13100020);
            }
        }
    }

    /// <summary>
    /// Leaves to the intro state after the not-started error.
    /// </summary>
    public void NotStartErrorOK(GameObject go)
    {
        UnitySingleton<UIStateManager>.instance.ActionEvent(UIStateManager.UI_ACTION.ACTION_NEXT_INTRO);
    }

    /// <summary>
    /// One reward row for RewardItemEvent. itemLevelOrAmount holds the text shown under the icon,
    /// and the grade fields stay empty for rows that are not equipment.
    /// </summary>
    public struct GameResultItemData
    {
        public LANVAREX.InventoryType itemInventoryType;
        public string itemLevelOrAmount;
        public string iconName;
        public string iconGrade;
        public string iconGradeStar;
        public string itemLabelName;

        public GameResultItemData(LANVAREX.InventoryType invenType, string itemIconName, string itemIconGrade, string itemIconGradeStar, string levelOrAmount, string itemName)
        {
            itemInventoryType = invenType;
            iconName = itemIconName;
            iconGrade = itemIconGrade;
            iconGradeStar = itemIconGradeStar;
            itemLevelOrAmount = levelOrAmount;
            itemLabelName = itemName;
        }
    }

    /// <summary>
    /// Builds the fixed tutorial rewards, only while the tutorial is not fully cleared. The stage
    /// index picks up to three items, each worth its item table value times its count, except item
    /// 7200005, which is fixed at 45 per count. Indexes not listed add nothing. It also stores
    /// tutorial currency values and the save point for DataManager.Stage 1 to 5.
    /// </summary>
    public void GetTutorialRewardClearItems()
    {
        if (CustomPlayerPrefs.GetIntData(LANVAREX.TutorialKey.TutorialAllClear) == 0)
        {
            //튜토리얼 끝낸게 0이면 스테이지 첫화면 이후에 할 수 있는 상태
            //튜토리얼중에는 보상 모두 고정
            //3은 3개의 슬롯
            int[] getItemCount = new int[3];
            int[] getItemID = new int[3];

            int getRewardSlotCount = 0;

            int tempStageIndex = System.Convert.ToInt32(clearStageIndex);

            switch (tempStageIndex)
            {
                case 17000001:
                    getItemID[0] = 7400001;
                    getItemCount[0] = 1;
                    getItemID[1] = 7400002;
                    getItemCount[1] = 1;
                    getItemID[2] = 7400003;
                    getItemCount[2] = 1;

                    getRewardSlotCount = 3;
                    break;
                case 17000002:
                case 17000003:
                    getItemID[0] = 7400001;
                    getItemCount[0] = 1;
                    getItemID[1] = 7400002;
                    getItemCount[1] = 1;
                    getItemID[2] = 7400003;
                    getItemCount[2] = 1;

                    getRewardSlotCount = 3;
                    break;
                case 17000004:
                    //만두는 튜토리얼에 따라서 진행이 되므로 임의로 넣어줌
                    getItemID[0] = 7400015;
                    getItemCount[0] = 1;
                    getRewardSlotCount = 1;

                    CustomPlayerPrefs.SetStringData(LANVAREX.TutorialKey.tutorialMandu, "6");
                    CustomPlayerPrefs.SetStringData(LANVAREX.TutorialKey.tutorialMoney, "0");
                    CustomPlayerPrefs.SetStringData(LANVAREX.TutorialKey.tutorialJewel, "0");
                    CustomPlayerPrefs.SetStringData(LANVAREX.TutorialKey.tutorialUpstone, "1");
                    CustomPlayerPrefs.SetStringData(LANVAREX.TutorialKey.tutorialClearTicket, "0");

                    break;
                case 17000005:
                    getItemID[0] = 7100010;
                    getItemCount[0] = 1;
                    getItemID[1] = 7400015;
                    getItemCount[1] = 1;
                    getItemID[2] = 7200005;
                    getItemCount[2] = 1;

                    getRewardSlotCount = 3;

                    CustomPlayerPrefs.SetStringData(LANVAREX.TutorialKey.tutorialMandu, "6");
                    CustomPlayerPrefs.SetStringData(LANVAREX.TutorialKey.tutorialMoney, "1000");
                    CustomPlayerPrefs.SetStringData(LANVAREX.TutorialKey.tutorialJewel, "45");
                    CustomPlayerPrefs.SetStringData(LANVAREX.TutorialKey.tutorialUpstone, "1");
                    CustomPlayerPrefs.SetStringData(LANVAREX.TutorialKey.tutorialClearTicket, "0");

                    break;
            }

            for (int idx = 0; idx < getRewardSlotCount; idx++)
            {
                // When text1 is "0", the name lookup is skipped and the label stays empty.
                LANVAREX.TableStuff monsterDropMoneyInfo = UnitySingleton<DataManager>.instance.GetStuffInfo(getItemID[idx]);
                string labelName = string.Empty;

                if (monsterDropMoneyInfo.text1 != "0")
                {
                    labelName = UnitySingleton<DataManager>.instance.GetStuffTxtName(monsterDropMoneyInfo.text1);
                }

                int value = 0;

                // For example, an item whose table value is "100" with count 1 shows 100.
                if (getItemID[idx] != 7200005)
                {
                    value = System.Convert.ToInt32(monsterDropMoneyInfo.value) * getItemCount[idx];
                }
                else
                {
                    value = 45 * getItemCount[idx];         
                }

                GameResultItemData gameResultItemData = new GameResultItemData
                    (
                    LANVAREX.InventoryType.STUFF,
                    monsterDropMoneyInfo.iconName,
                    string.Empty,
                    string.Empty,
                    value.ToString(),
                    labelName
                    );

                rewardItemList.Add(gameResultItemData);
            }

            // The save point is chosen by DataManager.Stage, not by the stage index used above.
            switch (UnitySingleton<DataManager>.instance.Stage)
            {
                case 1:
                    UnitySingleton<TutorialSavePointController>.instance.SetSavePoint(LANVAREX.TutorialKey.Act01_TutorialGameComplete, true);
                    break;
                case 2:
                    UnitySingleton<TutorialSavePointController>.instance.SetSavePoint(LANVAREX.TutorialKey.Act02_TutorialGameComplete, true);
                    break;
                case 3:
                    UnitySingleton<TutorialSavePointController>.instance.SetSavePoint(LANVAREX.TutorialKey.Act03_TutorialGameComplete, true);
                    break;
                case 4:
                    UnitySingleton<TutorialSavePointController>.instance.SetSavePoint(LANVAREX.TutorialKey.Act04_TutorialGameComplete, true);
                    break;
                case 5:
                    UnitySingleton<TutorialSavePointController>.instance.SetSavePoint(LANVAREX.TutorialKey.Act05_TutorialGameComplete, true);
                    break;
            }
        }
    }

    /// <summary>
    /// Adds one clear-reward row. When chapter and stage are both nonzero they select the table
    /// entry; otherwise the lookup without arguments is used. Any exception is swallowed, so the
    /// row is simply missing.
    /// </summary>
    public void GetRewardClearItems(int chapter = 0, int stage = 0)
    {
        try
        {
            LANVAREX.TableStuff monsterDropMoneyInfo = new LANVAREX.TableStuff();

            if (chapter != 0 && stage != 0)
            {
                monsterDropMoneyInfo = UnitySingleton<DataManager>.instance.GetClearRewardInfo(chapter, stage);
            }
            else
            {
                monsterDropMoneyInfo = UnitySingleton<DataManager>.instance.GetClearRewardInfo();
            }

            string labelName = string.Empty;

            // When text1 is "0", the label stays empty.
            if (monsterDropMoneyInfo.text1 != "0")
            {
                labelName = UnitySingleton<DataManager>.instance.GetStuffTxtName(monsterDropMoneyInfo.text1);
            }

            GameResultItemData gameResultItemData = new GameResultItemData
                (
                LANVAREX.InventoryType.STUFF,
                monsterDropMoneyInfo.iconName,
                string.Empty,
                string.Empty,
                monsterDropMoneyInfo.value,
                labelName
                );

            rewardItemList.Add(gameResultItemData);
        }
        catch
        {
        }
    }

    /// <summary>
    /// Adds the server's random prizes for the mode. Exceptions are swallowed, so a malformed reply
    /// only removes rows.
    /// </summary>
    public void GetRewardRandItems(LANVAREX.GameMode gameMode)
    {
        try
        {
            switch (gameMode)
            {
                case LANVAREX.GameMode.Infinity:
                    NetworkPacketProtocol.CInfinityStageEnd infinityEnd = NetworkTableHelper.instance.GetInfinityStageEndData();
                    if (infinityEnd != null)
                    {
                        var prize = infinityEnd.stage_prize;
                        SetRewardItemList(prize);
                    }
                    break;
                case LANVAREX.GameMode.Normal:
                    // A tutorial stage replayed after the tutorial is cleared replaces the stored
                    // end data with an empty CStageEnd, so the prizes are read from that empty
                    // reply.
                    if (CustomPlayerPrefs.GetIntData(LANVAREX.TutorialKey.TutorialAllClear) == 1 && UnitySingleton<DataManager>.instance.Chapter == 0)
                    {
                        UnitySingleton<NetworkTableHelper>.instance.SetStageEndData(new NetworkPacketProtocol.CStageEnd());
                    }

                    NetworkPacketProtocol.CStageEnd normalEnd = NetworkTableHelper.instance.GetStageEndData();
                    if (normalEnd != null)
                    {
                        List<NetworkPacketProtocol.CStagePrize> newPrizes = new List<NetworkPacketProtocol.CStagePrize>();
                        newPrizes.Clear();

                        NetworkPacketProtocol.CStagePrize[] prize = normalEnd.stage_prize;
                        newPrizes.AddRange(prize);

                        // A fast clear with drop_clear_ticket "1" appends one extra prize entry
                        // with the fixed type and reward shown.
                        if (NetworkTableHelper.instance.GetStageEndData().drop_clear_ticket == "1" && isFastGameClear == true)
                        {
                            NetworkPacketProtocol.CStagePrize stagePrize = new NetworkPacketProtocol.CStagePrize();
                            stagePrize.inven_type = "20";
                            stagePrize.reward = "1";
                            newPrizes.Add(stagePrize);
                        }

                        SetRewardItemList(newPrizes.ToArray());
                    }
                    break;
                case LANVAREX.GameMode.Guerrilla:
                case LANVAREX.GameMode.Boss:
                    var eventDungeonEnd = NetworkTableHelper.instance.GetEventDungeonEndStage();

                    if (eventDungeonEnd != null)
                    {
                        var prize = eventDungeonEnd.stage_prize;
                        SetRewardItemList(prize);
                    }
                    break;
            }

        }
        catch
        {
        }
    }

    /// <summary>
    /// Turns prize entries into rows. Null entries are skipped, and a type not listed still adds a
    /// row with empty fields.
    /// </summary>
    void SetRewardItemList(NetworkPacketProtocol.CStagePrize[] recvPrizes)
    {
        if (recvPrizes != null && recvPrizes.Length > 0)
        {
            for (int idx = 0; idx < recvPrizes.Length; idx++)
            {
                NetworkPacketProtocol.CStagePrize prize = recvPrizes[idx];

                if (prize != null)
                {
                    string itemIconName = string.Empty;
                    string itemIconGrade = string.Empty;
                    string itemIconGradeStar = string.Empty;
                    string reward = string.Empty;
                    string itemLabelName = string.Empty;

                    // Convert.ToInt32 throws on non-numeric text; the caller's catch then drops
                    // this prize and all later ones.
                    int invenType = System.Convert.ToInt32(prize.inven_type);
                    LANVAREX.InventoryType itemInvenType = (LANVAREX.InventoryType)invenType;

                    switch (itemInvenType)
                    {
                        //재화
                        case LANVAREX.InventoryType.MONEY:
                            itemIconName = "Money";
                            itemIconGrade = string.Empty;
                            itemIconGradeStar = string.Empty;
                            itemLabelName = UnitySingleton<DataManager>.instance.GetText(13100080);
                            // For currencies, the reward field is an id into the stuff table, and
                            // that entry's value is the amount shown. Clear tickets use the reward
                            // text directly.
                            reward = UnitySingleton<DataManager>.instance.GetStuffInfo(recvPrizes[idx].reward).value;
                            break;
                        case LANVAREX.InventoryType.CASH:
                            itemIconName = "Jewel";
                            itemIconGrade = string.Empty;
                            itemIconGradeStar = string.Empty;
                            itemLabelName = UnitySingleton<DataManager>.instance.GetText(13100081);
                            reward = UnitySingleton<DataManager>.instance.GetStuffInfo(recvPrizes[idx].reward).value;
                            break;
                        case LANVAREX.InventoryType.MANDOO:
                            itemIconName = "Mandoo";
                            itemIconGrade = string.Empty;
                            itemIconGradeStar = string.Empty;
                            itemLabelName = UnitySingleton<DataManager>.instance.GetText(13100082);
                            reward = UnitySingleton<DataManager>.instance.GetStuffInfo(recvPrizes[idx].reward).value;
                            break;
                        case LANVAREX.InventoryType.UP_STONE:
                            itemIconName = "icon_upgradestone";
                            itemIconGrade = string.Empty;
                            itemIconGradeStar = string.Empty;
                            itemLabelName = UnitySingleton<DataManager>.instance.GetText(13100083);
                            reward = UnitySingleton<DataManager>.instance.GetStuffInfo(recvPrizes[idx].reward).value;
                            break;
                        case LANVAREX.InventoryType.CLEAR_TICKET:
                            itemIconName = "ClearTicket";
                            itemIconGrade = string.Empty;
                            itemIconGradeStar = string.Empty;
                            itemLabelName = UnitySingleton<DataManager>.instance.GetText(15000065);
                            reward = recvPrizes[idx].reward;
                            break;
                        //아이템
                        case LANVAREX.InventoryType.WEAPON:
                            UnitySingleton<NewMarkController>.instance.SetNewMarkKey(NewMarkController.NewMarkInventoryInfo.InventoryNew, true);

                            reward = "1";
                            // Equipment shows an amount of 1 and is looked up with level text "1";
                            // the armor and card names use a second lookup with "0". Each
                            // equipment row also sets the inventory NEW mark.
                            LANVAREX.TableWeapon parsingWeaponTable = UnitySingleton<DataManager>.instance.GetWeaponInfo(prize.reward, reward);
                            itemIconName = parsingWeaponTable.iconName;
                            itemIconGrade = string.Format("grade_{0}", parsingWeaponTable.grade);
                            itemIconGradeStar = string.Format("star_{0}", parsingWeaponTable.gradeStar);
                            itemLabelName = UnitySingleton<DataManager>.instance.GetWeaponTxtName(parsingWeaponTable.text4);
                            break;
                        case LANVAREX.InventoryType.ARMOR:
                            UnitySingleton<NewMarkController>.instance.SetNewMarkKey(NewMarkController.NewMarkInventoryInfo.InventoryNew, true);

                            reward = "1";
                            LANVAREX.TableArmor parsingArmorTable = UnitySingleton<DataManager>.instance.GetArmorInfo(prize.reward, reward);
                            itemIconName = parsingArmorTable.iconName;
                            itemIconGrade = string.Format("grade_{0}", parsingArmorTable.grade);
                            itemIconGradeStar = string.Format("star_{0}", parsingArmorTable.gradeStar);
                            itemLabelName = UnitySingleton<DataManager>.instance.GetArmorTxtName(UnitySingleton<DataManager>.instance.GetArmorInfo(prize.reward, "0").text5);
                            break;
                        case LANVAREX.InventoryType.CARD:
                            UnitySingleton<NewMarkController>.instance.SetNewMarkKey(NewMarkController.NewMarkInventoryInfo.InventoryNew, true);

                            reward = "1";
                            LANVAREX.TableSkillCard parsingSkillCardTable = UnitySingleton<DataManager>.instance.GetSkillCardInfo(prize.reward, reward);
                            itemIconName = parsingSkillCardTable.iconName;
                            itemIconGrade = string.Format("grade_{0}", parsingSkillCardTable.grade);
                            itemIconGradeStar = string.Format("star_{0}", parsingSkillCardTable.gradeStar);
                            itemLabelName = UnitySingleton<DataManager>.instance.GetSkillCardTxtName(UnitySingleton<DataManager>.instance.GetSkillCardInfo(prize.reward, "0").text1);
                            break;
                        //아이템 & 강화재료
                        case LANVAREX.InventoryType.STUFF:
                            UnitySingleton<NewMarkController>.instance.SetNewMarkKey(NewMarkController.NewMarkInventoryInfo.InventoryNew, true);

                            itemIconName = UnitySingleton<DataManager>.instance.GetStuffInfo(prize.reward).iconName;
                            itemIconGrade = string.Empty;
                            itemIconGradeStar = string.Empty;
                            itemLabelName = UnitySingleton<DataManager>.instance.GetStuffTxtName(UnitySingleton<DataManager>.instance.GetStuffInfo(prize.reward).text1);

                            // Stuff looks its amount up among three random reward slots, in the
                            // infinity table or the stage table. When the prize id matches none of
                            // them, reward stays empty and the row shows no amount.
                            var doubleTryInt = System.Convert.ToInt32(prize.reward);

                            //상황별로 틀림
                            if (UnitySingleton<DataManager>.instance.GETGameMode == LANVAREX.GameMode.Infinity)
                            {
                                // Each slot is checked in turn, and the first matching slot's
                                // amount is used.
                                if (doubleTryInt == UnitySingleton<DataManager>.instance.GetInfinityRandRewardInfo(LANVAREX.InfinityRewardType.Rand1_Reward, doubleTryInt).item1)
                                {
                                    LANVAREX.InfinityRewardInfo infinityInfo = UnitySingleton<DataManager>.instance.GetInfinityRandRewardInfo(LANVAREX.InfinityRewardType.Rand1_Reward, doubleTryInt);
                                    reward = infinityInfo.rewardAmount1.ToString();
                                }
                                else if (doubleTryInt == UnitySingleton<DataManager>.instance.GetInfinityRandRewardInfo(LANVAREX.InfinityRewardType.Rand2_Reward, doubleTryInt).item2)
                                {
                                    LANVAREX.InfinityRewardInfo infinityInfo = UnitySingleton<DataManager>.instance.GetInfinityRandRewardInfo(LANVAREX.InfinityRewardType.Rand2_Reward, doubleTryInt);
                                    reward = infinityInfo.rewardAmount2.ToString();
                                }
                                else if (doubleTryInt == UnitySingleton<DataManager>.instance.GetInfinityRandRewardInfo(LANVAREX.InfinityRewardType.Rand3_Reward, doubleTryInt).item3)
                                {
                                    LANVAREX.InfinityRewardInfo infinityInfo = UnitySingleton<DataManager>.instance.GetInfinityRandRewardInfo(LANVAREX.InfinityRewardType.Rand3_Reward, doubleTryInt);
                                    reward = infinityInfo.rewardAmount3.ToString();
                                }
                            }
                            else
                            {
                                if (doubleTryInt == UnitySingleton<DataManager>.instance.GetStageInfo(clearChapter, clearStage).Value.randReward1)
                                {
                                    LANVAREX.StageInfo stageInfo = UnitySingleton<DataManager>.instance.GetStageInfo(clearChapter, clearStage).Value;
                                    reward = stageInfo.randReward1Amount.ToString();
                                }
                                else if (doubleTryInt == UnitySingleton<DataManager>.instance.GetStageInfo(clearChapter, clearStage).Value.randReward2)
                                {
                                    LANVAREX.StageInfo stageInfo = UnitySingleton<DataManager>.instance.GetStageInfo(clearChapter, clearStage).Value;
                                    reward = stageInfo.randReward2Amount.ToString();
                                }
                                else if (doubleTryInt == UnitySingleton<DataManager>.instance.GetStageInfo(clearChapter, clearStage).Value.randReward3)
                                {
                                    LANVAREX.StageInfo stageInfo = UnitySingleton<DataManager>.instance.GetStageInfo(clearChapter, clearStage).Value;
                                    reward = stageInfo.randReward3Amount.ToString();
                                }
                            }

                            break;
                        //소모품
                        case LANVAREX.InventoryType.B_STUFF_TICKET:
                        case LANVAREX.InventoryType.S_STUFF_TICKET:
                        case LANVAREX.InventoryType.B_CARD_TICKET:
                        case LANVAREX.InventoryType.S_CARD_TICKET:
                            LANVAREX.TableStuff parsingStuffTable = UnitySingleton<DataManager>.instance.GetStuffInfo(recvPrizes[idx].reward);
                            itemIconName = parsingStuffTable.iconName;
                            itemIconGrade = string.Empty;
                            itemIconGradeStar = string.Empty;
                            itemLabelName = UnitySingleton<DataManager>.instance.GetStuffTxtName(parsingStuffTable.text1);
                            reward = parsingStuffTable.value;
                            break;
                    }

                    GameResultItemData gameResultItemData = new GameResultItemData(itemInvenType, itemIconName, itemIconGrade, itemIconGradeStar, reward, itemLabelName);
                    rewardItemList.Add(gameResultItemData);
                }
            }
        }
    }

    /// <summary>
    /// Stores stage progress for Normal wins. Chapters above 0 save the final clear stage,
    /// recompute and store the stars, and create the next stage's entry with only index 0 set,
    /// unless this is the final stage. Chapter 0 writes tutorial progress instead. Event dungeons
    /// and Experience store nothing. OnApplicationQuit also calls this.
    /// </summary>
    void StageStarInfoFlush()
    {
        if (UnitySingleton<InGamePlayManager>.instance.GETGameResult == LANVAREX.GameResult.EventDungeon || 
            UnitySingleton<DataManager>.instance.GETGameMode == LANVAREX.GameMode.Experience ||
            UnitySingleton<DataManager>.instance.GETGameMode == LANVAREX.GameMode.Guerrilla || 
            UnitySingleton<DataManager>.instance.GETGameMode == LANVAREX.GameMode.Boss)
        {
            //이벤트 던전과 체험하기는 스테이지 정보가 없음
            return;
        }

        if (UnitySingleton<DataManager>.instance.Chapter > 0)
        {
            CustomPlayerPrefs.SetIntData(LANVAREX.DataKey.FinalClearStage, System.Convert.ToInt32(clearStageIndex));

            if (isFastGameClear == false)
            {
                QuestManager.instance.QuestSuccessCheck(LANVAREX.Quest_Type.RemainderHP, UnitySingleton<InGamePlayManager>.instance.GetPlayerInfo.GetHealth);
            }

            var questState = QuestManager.instance.ExactCalculation();

            UnitySingleton<DataManager>.instance.StageClearStarAdd(clearStageIndex, questState);

            if (System.Convert.ToInt32(clearStageIndex) < UnitySingleton<DataManager>.instance.GETFinalStageIndex)    //최종 스테이지의 도달이 아닐 경우.
            {
                //다음 스테이지 Key도 만들어줌
                bool[] nextStagequestState = new bool[] { true, false, false, false, false };
                // For example, stage index N creates an entry for N + 1.
                int nextStage = System.Convert.ToInt32(clearStageIndex) + 1;
                UnitySingleton<DataManager>.instance.StageClearStarAdd(nextStage.ToString(), nextStagequestState);
            }
        }
        else
        {
            //튜토리얼은 DataManager에서 결과를 가지고 있지 않기 때문에 예외 처리
            if (CustomPlayerPrefs.GetIntData(LANVAREX.TutorialKey.TutorialAllClear) == 0)
            {
                //튜토리얼 완료체크 0이라면 이전 상황임
                if (clearStageIndex == "17000005")
                {
                    //튜토리얼 마지막 면이라면
                    CustomPlayerPrefs.SetIntData(LANVAREX.DataKey.FinalClearStage, System.Convert.ToInt32("18000001"));
                    // Finishing the last tutorial stage creates the stage entry named here, with
                    // only index 0 set.
                    bool[] questState = new bool[] { true, false, false, false, false };
                    UnitySingleton<DataManager>.instance.StageClearStarAdd("18000001", questState);
                }
                else
                {
                    // Earlier tutorial stages store the next index as the final clear stage.
                    int nextStage = System.Convert.ToInt32(clearStageIndex) + 1;
                    CustomPlayerPrefs.SetIntData(LANVAREX.DataKey.FinalClearStage, nextStage);
                }
            }
            else
            {
                if (clearStageIndex == "17000005")
                {
                    //튜토리얼 마지막 면이라면
                    CustomPlayerPrefs.SetIntData(LANVAREX.DataKey.FinalClearStage, System.Convert.ToInt32("18000001"));
                }
            }
        }
    }

    /// <summary>
    /// If the panel is destroyed while the UI is in the stage select state, game sound and the
    /// stage select music are restored.
    /// </summary>
    public override void OnDestroy()
    {
        base.OnDestroy();

        if (UnitySingleton<UIStateManager>.instance != null)
        {
            if (UnitySingleton<UIStateManager>.instance.FSM != null && UnitySingleton<UIStateManager>.instance.GETCurrentState() == UIStateManager.UI_STATE.STATE_STAGESELECT)
            {
                UnitySingleton<AudioManager>.instance.InGameSoundOn();
                UnitySingleton<AudioManager>.instance.PlayBGM("StageSelect", null, true);
            }
        }
    }

    /// <summary>
    /// 스테이지를 클리어 했을경우 게임 조작도중 앱 종료 하더라도 스테이지 저장 처리 실행.
    /// (스테이지 게임 스타트 -> 강제 종료 -> 재실행시 클리어가 되어 있게 됨.)
    /// </summary>
    private void OnApplicationQuit()
    {
        // Saves only after a confirmed result that is not a defeat. With the tutorial cleared, it
        // reuses StageStarInfoFlush. Otherwise the tutorial save points are tested in order and
        // the first one set wins, storing progress and currency values that match
        // GetTutorialRewardClearItems and StageStarInfoFlush.
        if (isStageClearConfirm == true && UnitySingleton<InGamePlayManager>.instance.GETGameResult != LANVAREX.GameResult.Fail)
        {
            if (CustomPlayerPrefs.GetIntData(LANVAREX.TutorialKey.TutorialAllClear) == 1)
            {
                StageStarInfoFlush();
            }
            else
            {
                if (UnitySingleton<TutorialSavePointController>.instance.GetSavePointBool(LANVAREX.TutorialKey.Act01_TutorialGameComplete)
                    || UnitySingleton<TutorialSavePointController>.instance.GetSavePointBool(LANVAREX.TutorialKey.Act02_TutorialGameComplete)
                    || UnitySingleton<TutorialSavePointController>.instance.GetSavePointBool(LANVAREX.TutorialKey.Act03_TutorialGameComplete))
                {
                    int nextStage = System.Convert.ToInt32(clearStageIndex) + 1;
                    CustomPlayerPrefs.SetIntData(LANVAREX.DataKey.FinalClearStage, nextStage);
                }
                else if (UnitySingleton<TutorialSavePointController>.instance.GetSavePointBool(LANVAREX.TutorialKey.Act04_TutorialGameComplete))
                {
                    CustomPlayerPrefs.SetStringData(LANVAREX.TutorialKey.tutorialMandu, "6");
                    CustomPlayerPrefs.SetStringData(LANVAREX.TutorialKey.tutorialMoney, "0");
                    CustomPlayerPrefs.SetStringData(LANVAREX.TutorialKey.tutorialJewel, "0");
                    CustomPlayerPrefs.SetStringData(LANVAREX.TutorialKey.tutorialUpstone, "1");
                    CustomPlayerPrefs.SetStringData(LANVAREX.TutorialKey.tutorialClearTicket, "0");

                    int nextStage = System.Convert.ToInt32(clearStageIndex) + 1;
                    CustomPlayerPrefs.SetIntData(LANVAREX.DataKey.FinalClearStage, nextStage);
                }
                else if (UnitySingleton<TutorialSavePointController>.instance.GetSavePointBool(LANVAREX.TutorialKey.Act05_TutorialGameComplete))
                {
                    CustomPlayerPrefs.SetStringData(LANVAREX.TutorialKey.tutorialMandu, "6");
                    CustomPlayerPrefs.SetStringData(LANVAREX.TutorialKey.tutorialMoney, "1000");
                    CustomPlayerPrefs.SetStringData(LANVAREX.TutorialKey.tutorialJewel, "45");
                    CustomPlayerPrefs.SetStringData(LANVAREX.TutorialKey.tutorialUpstone, "1");
                    CustomPlayerPrefs.SetStringData(LANVAREX.TutorialKey.tutorialClearTicket, "0");

                    CustomPlayerPrefs.SetIntData(LANVAREX.DataKey.FinalClearStage, System.Convert.ToInt32("18000001"));

                    bool[] questState = new bool[] { true, false, false, false, false };
                    UnitySingleton<DataManager>.instance.StageClearStarAdd("18000001", questState);
                }
            }
        }
    }
}
