/*
 * Shows the player's goods counts and the mandoo countdown in a top bar, and moves that bar aside
 * while another lobby panel is shown. Until the tutorial is cleared the counts come from tutorial
 * preferences. After that they come from a UserChargeCoin server request, whose callbacks fill the
 * labels, restart the per-second countdown, refresh the post box badge and run the daily quest
 * check. Label texts are saved to preferences in OnDestroy and restored in Awake_Init, so the bar
 * shows the last known values before the server answers. GoodsRightMove records the shown panel,
 * destroy flag and revert action and shifts the layout; RevertLobbyButtonClick uses that state to
 * undo it. Other code reaches the panel through the goodsPanelFlush command registered in Init and
 * the LobbyController cache set in OnEnable.
 */
using UnityEngine;

public class UIGoodsPanel : UIPanelBase {
    #region Public member
    public UIButton messageButton;
    public UIButton optionButton;
    public UIButton revertButton;
    public UILabel currentPanelLabel;

    public UILabel mandoo;
    public UILabel mandooTimer;
    public GameObject mandooButton;
    public UILabel money;
    public GameObject moneyButton;
    public UILabel cash;
    public GameObject cashButton;
    public UILabel upStone;
    public GameObject upstoneButton;

    public UILabel clearTicket;
    /// <summary>
    /// Hidden by GoodsRightMove(true) in the lobby state and shown again by GoodsRightMove(false).
    /// </summary>
    public GameObject clearTicketRoot;

    public GameObject goodsParent;
    public GameObject goodsButton;

    public GameObject optionsParent;

    #endregion
    #region Private member

    /// <summary>
    /// Countdown state written by ManduRemainTimeCheck, stepped once a second by UpdateMandooTimer
    /// and read through RemainMaxManduTimeMin and RemainMaxManduTimeSec.
    /// </summary>
    private int mandooMin = 0;
    private int mandooSec = 0;

    /// <summary>
    /// Panel recorded by GoodsRightMove; RevertLobbyButtonClick deactivates it or ends its
    /// animation, and MessageButtonClick hides it.
    /// </summary>
    private UIPanelBase currentShowPanel;

    /// <summary>
    /// Created once through UIManager on first use, then reactivated on later clicks instead of
    /// being shown again.
    /// </summary>
    private UIPostBoxPanel messagePanel;
    private UIOptionPanel optionPanel;
    /// <summary>
    /// Set only by GoodsRightMove when a non-null action is passed, and run at the end of every
    /// revert without being cleared, so one action repeats until it is replaced.
    /// </summary>
    System.Action revertAction = null;
    /// <summary>
    /// Chooses whether a revert deactivates currentShowPanel or calls its AnimationEndSuccess; each
    /// GoodsRightMove call overwrites it.
    /// </summary>
    private bool isDestroyPanel;
    #endregion

    /// <summary>
    /// Pending caller action run once after goods are refreshed, either directly on the tutorial
    /// path or from UserChargeCoinThumCallBack on success, then cleared.
    /// </summary>
    private System.Action receiveCallBack = null;
    #region command name
    /// <summary>
    /// Key under which Init registers the flush command and OnDestroy removes it again.
    /// </summary>
    public static string goodsPanelFlush = "goodsPanelFlush";
    #endregion
    public GameObject todayQuestRoot;
    #region event param
    private void OnEnable() {
        // Re-registers on every enable, so the LobbyController cache points at this instance
        // whenever it is active.
        Singleton<LobbyController>.instance.SetGoodsPanelCache(this);
    }
    #endregion

    #region unity life cycle
    public override void Awake_Init() {
        base.Awake_Init();
        // Only once the tutorial flag is 1 are the labels filled with the texts that OnDestroy
        // saved, so an earlier panel's values show until the server reply replaces them.
        if (CustomPlayerPrefs.GetIntData(LANVAREX.TutorialKey.TutorialAllClear) == 1) {
            this.money.text = CustomPlayerPrefs.GetStringData(LANVAREX.DataKey.goodsPanelMoney);
            this.cash.text = CustomPlayerPrefs.GetStringData(LANVAREX.DataKey.goodsPanelJewel);
            this.mandoo.text = CustomPlayerPrefs.GetStringData(LANVAREX.DataKey.goodsPanelMandu);
            this.mandooTimer.text = CustomPlayerPrefs.GetStringData(LANVAREX.DataKey.goodsPanelManduTime);
            this.upStone.text = CustomPlayerPrefs.GetStringData(LANVAREX.DataKey.goodsPanelUpstone);
            this.clearTicket.text = CustomPlayerPrefs.GetStringData(LANVAREX.DataKey.goodsPanelClearTicket);
        }
        // Starts in the unshifted layout: no revert button, no panel title, goods visible.
        this.revertButton.gameObject.SetActive(false);
        this.currentPanelLabel.gameObject.SetActive(false);
        this.goodsParent.SetActive(true);
    }

    public override void Init() {
        base.Init();
        UIEventListener.Get(this.messageButton.gameObject).onClick = MessageButtonClick;
        UIEventListener.Get(this.optionButton.gameObject).onClick = OptionButtonClick;

        UIEventListener.Get(this.cashButton).onClick = JewelButtonClick;
        UIEventListener.Get(this.moneyButton).onClick = MoneyButtonClick;
        UIEventListener.Get(this.mandooButton).onClick = ManduButtonClick;
        UIEventListener.Get(this.upstoneButton).onClick = UpstoneButtonClick;

        UIEventListener.Get(this.revertButton.gameObject).onClick = RevertLobbyButtonClick;

        // The registered command lets other code trigger UpdateExternalGoods through
        // goodsPanelFlush; OnDestroy removes this entry.
        Singleton<CommandManager>.instance.Add(goodsPanelFlush, new UIGoodsPanelFlushCommand(this));
    }
    #endregion

    public void StopManduTimer() {
        // CancelInvoke is skipped when the object is inactive, but the label is reset to "00:00"
        // either way.
        if (this.gameObject != null && this.gameObject.activeSelf) {
            this.CancelInvoke("UpdateMandooTimer");
        }
        this.mandooTimer.text = "00:00";
    }

    public void PostBoxNewMarkFlush() {
        // The preference is written first and then read back, so the badge always follows the
        // value just stored: a result containing "0" hides the New child, anything else shows it.
        if (NetworkTableHelper.instance.GetNewMessage().Contains("0")) {
            CustomPlayerPrefs.SetBool(LANVAREX.DataKey.MsgNew, false);
        }
        else {
            CustomPlayerPrefs.SetBool(LANVAREX.DataKey.MsgNew, true);
        }

        if (CustomPlayerPrefs.GetBoolData(LANVAREX.DataKey.MsgNew)) {
            this.messageButton.transform.FindChild("New").gameObject.SetActive(true);
        }
        else {
            this.messageButton.transform.FindChild("New").gameObject.SetActive(false);
        }
    }
    #region Today Quest Gernerate Logic
    public void BeforeDayAndTodaySameConfirm() {
        // Runs only after the tutorial is cleared; on a new day the quest is generated and the
        // user logs in again, on the same day the quest panel is simply refreshed.
        if (CustomPlayerPrefs.GetIntData(LANVAREX.TutorialKey.TutorialAllClear) == 1) {
            bool isSame = UtilManager.IsDayBeforeAndTodaySameConfirm();

            if (!isSame) {
                StartGenerateEvent();
            }
            else {
                LoginAfterActionFromTodayQuest();
            }
        }
    }

    private void StartGenerateEvent() {
        // The quest panel is refreshed from the CreateTodayQuest callback; UserLogin is called
        // right after CreateTodayQuest returns, without waiting for that callback.
        UnitySingleton<DataManager>.instance.CreateTodayQuest(() => {
            LoginAfterActionFromTodayQuest();
        });
        Singleton<NetworkTableController>.instance.UserLogin
            (
                CustomPlayerPrefs.GetStringData(LANVAREX.NetworkDataKey.devices_id),
                CustomPlayerPrefs.GetStringData(LANVAREX.NetworkDataKey.facebook_oauth),
                LoginCallBack
            );
    }

    private void LoginCallBack(string ret_code, string data) {
        // On success the attendance panel is shown only in the lobby state, and any exception from
        // that call is swallowed. Any other result code opens a two-button popup.
        if(ret_code == "RET_OK") {
            if (UnitySingleton<UIStateManager>.instance.GETCurrentState() == UIStateManager.UI_STATE.STATE_LOBBY)
            {
                try
                {
                    Singleton<LobbyController>.instance.GETLobbyPanel.ExternalCallShowAttendancePanel();
                }
                catch {}
            }
        }
        else {
            UnitySingleton<PopupController>.instance.ShowPopup(
                   POPUP_BUTTON_TYPE.DOUBLE,
                   LoginNetworkErrorOk,
                   LoginNetworkErrorCancel,
                   0,
                   15,
                   string.Empty,
                   string.Empty
               );
        }
    }

    private void LoginNetworkErrorOk(GameObject go) {
        // Retries with the same stored device and oauth values and the same callback, so a
        // repeated failure brings the popup back until the user cancels.
        Singleton<NetworkTableController>.instance.UserLogin
            (
                CustomPlayerPrefs.GetStringData(LANVAREX.NetworkDataKey.devices_id),
                CustomPlayerPrefs.GetStringData(LANVAREX.NetworkDataKey.facebook_oauth),
                LoginCallBack
            );
    }

    private void LoginNetworkErrorCancel(GameObject go) {
        // Cancelling the login error popup ends the application.
        Application.Quit();
    }

    private void LoginAfterActionFromTodayQuest() {
        // Nothing is shown while the quest panel is open.
        bool isActiveMagicUp = UnitySingleton<UIManager>.instance.PanelActiveSelf(UI_PANEL.QUEST_PANEL);
        if (isActiveMagicUp) {
            return;
        }

        if (UnitySingleton<UIStateManager>.instance.GETCurrentState() == UIStateManager.UI_STATE.STATE_LOBBY) {
            Transform getTodayQuest = UnitySingleton<UIManager>.instance.GetActivePanel(UI_PANEL.TODAY_QUEST_PANEL);
            UITodayQuestPanel todayQuestPanel = null;
            // An active today quest panel is reused and refreshed with SetQuest; otherwise the
            // panel is shown through UIManager and refreshed if the result casts to
            // UITodayQuestPanel.
            if (getTodayQuest)
            {
                todayQuestPanel = getTodayQuest.GetComponent<UITodayQuestPanel>();
                if (todayQuestPanel)
                {
                    todayQuestPanel.SetQuest();
                }
            }
            else
            {
                UIPanelBase panelBase = null;
                panelBase = UnitySingleton<UIManager>.instance.ShowPanel(UI_PANEL.TODAY_QUEST_PANEL, true);
                if (panelBase) {
                    todayQuestPanel = panelBase as UITodayQuestPanel;
                    if (todayQuestPanel) {
                        todayQuestPanel.SetQuest();
                    }
                }
            }
        }
    }
    #endregion

    #region unity Finish
    public override void OnDestroy() {
        // Stops the countdown and unregisters the command before the labels are saved, so nothing
        // updates the panel after destruction.
        CancelInvoke("UpdateMandooTimer");
        Singleton<CommandManager>.instance.Remove(goodsPanelFlush);
        // Saves the label texts only after the tutorial is cleared; Awake_Init restores them under
        // the same condition.
        if (CustomPlayerPrefs.GetIntData(LANVAREX.TutorialKey.TutorialAllClear) == 1) {
            CustomPlayerPrefs.SetStringData(LANVAREX.DataKey.goodsPanelMoney, this.money.text);
            CustomPlayerPrefs.SetStringData(LANVAREX.DataKey.goodsPanelJewel, this.cash.text);
            CustomPlayerPrefs.SetStringData(LANVAREX.DataKey.goodsPanelMandu, this.mandoo.text);
            CustomPlayerPrefs.SetStringData(LANVAREX.DataKey.goodsPanelManduTime, this.mandooTimer.text);
            CustomPlayerPrefs.SetStringData(LANVAREX.DataKey.goodsPanelUpstone, this.upStone.text);
            CustomPlayerPrefs.SetStringData(LANVAREX.DataKey.goodsPanelClearTicket, this.clearTicket.text);
        }
        base.OnDestroy();
    }
    #endregion

    #region command

    #endregion

    #region event
    private void JewelButtonClick(GameObject go) {
        // Each shop button opens the cash shop on its own item type, always passing false.
        Singleton<LobbyController>.instance.OpenCashShop(LANVAREX.MarketItemType.JEWEL, false);
    }
    private void MoneyButtonClick(GameObject go) {
        Singleton<LobbyController>.instance.OpenCashShop(LANVAREX.MarketItemType.MONEY, false);
    }
    private void ManduButtonClick(GameObject go) {
        Singleton<LobbyController>.instance.OpenCashShop(LANVAREX.MarketItemType.MANDU, false);
    }
    private void UpstoneButtonClick(GameObject go) {
        Singleton<LobbyController>.instance.OpenCashShop(LANVAREX.MarketItemType.UPSTONE, false);
    }

    private void MessageButtonClick(GameObject go) {
        // The badge is cleared before the early return, so a click also removes the New mark when
        // the post box is already open.
        CustomPlayerPrefs.SetBool(LANVAREX.DataKey.MsgNew, false);
        this.messageButton.transform.FindChild("New").gameObject.SetActive(false);     

        if (messagePanel != null && messagePanel.gameObject.activeSelf) {
            return;
        }

        bool get = UnitySingleton<UIManager>.instance.PanelActiveSelf(UI_PANEL.CHARACTERINFO_PANEL);
        if (get)
        {
            // While character info is open, the characterChange command is given ShowMessageBox as
            // its callback instead of showing the box here.
            Singleton<CommandManager>.instance.Excute(UIBuyCharacterPanel.characterChange, new System.Action(ShowMessageBox));
        }
        else
        {
            // Otherwise the skill info, friend and recorded panels are hidden and the bar is
            // reverted first, so the post box opens over the plain lobby layout.
            if (UnitySingleton<UIManager>.instance.PanelActiveSelf(UI_PANEL.SKILLINFO_PANEL))
            {
                UnitySingleton<UIManager>.instance.HidePanel(UI_PANEL.SKILLINFO_PANEL);
            }

            if (UnitySingleton<UIManager>.instance.PanelActiveSelf(UI_PANEL.FRIEND_PANEL))
            {
                UnitySingleton<UIManager>.instance.HidePanel(UI_PANEL.FRIEND_PANEL);
            }
            if (currentShowPanel != null)
            {
                UnitySingleton<UIManager>.instance.HidePanel(currentShowPanel);
            }
            if (this.revertButton != null && this.revertButton.gameObject != null)
            {
                this.RevertLobbyButtonClick(this.revertButton.gameObject);
            }
            ShowMessageBox();
        }
    }
    private void ShowMessageBox()
    {
        if (messagePanel == null)
        {
            messagePanel = UnitySingleton<UIManager>.instance.ShowPanel(UI_PANEL.POSTBOX_PANEL, false) as UIPostBoxPanel;
        }
        else
        {
            messagePanel.gameObject.SetActive(true);
        }
    }
    private void OptionButtonClick(GameObject go) {
        // An already visible option panel is left as it is; otherwise the cached instance is
        // reused or created once.
        if (optionPanel != null && optionPanel.gameObject.activeSelf) {
            return;
        }

        if (optionPanel == null) {
            optionPanel = UnitySingleton<UIManager>.instance.ShowPanel(UI_PANEL.OPTION_PANEL, false) as UIOptionPanel;
        }
        else {
            optionPanel.gameObject.SetActive(true);
        }
    }
    public void ExternalCallRevertLobbyButton() {
        // Lets other code run the same revert as a click on the revert button.
        this.RevertLobbyButtonClick(this.revertButton.gameObject);
    }
    private void RevertLobbyButtonClick(GameObject go) {
        // The behaviour depends on the UI state machine: the lobby state restores the full layout,
        // the stage select state only hides the title and button, and other states skip straight
        // to the tutorial and revertAction steps.
        switch (UnitySingleton<UIStateManager>.instance.FSM.Current_State) {
            case UIStateManager.UI_STATE.STATE_LOBBY: {
                    if (this.currentPanelLabel != null) {
                        this.currentPanelLabel.gameObject.SetActive(false);
                    }

                    // A null sender falls back to hiding revertButton itself.
                    if (go != null) {
                        go.SetActive(false);
                    }
                    else {
                        this.revertButton.gameObject.SetActive(false);
                    }
            
                    // Passing isDestroyPanel keeps the flag unchanged, because GoodsRightMove
                    // writes its isDestroy argument back into that field.
                    GoodsRightMove(false, isDestroyPanel);
                    if (currentShowPanel != null) {
                        if (!isDestroyPanel) {
                            currentShowPanel.gameObject.SetActive(false);
                        }
                        else {
                            currentShowPanel.AnimationEndSuccess();
                        }
                    }
                    // Resets the lobby character to the idle state and then asks the same command
                    // for the character object so it can be shown again, along with the exp
                    // controller.
                    Singleton<CommandManager>.instance.Excute(UICharacterControllPanel.characterEquipmentChange, null, Vector3.zero, LANVAREX.CharacterLobbyState.STATE_IDLE, string.Empty);
                    GameObject characterInstance = Singleton<CommandManager>.instance.Excute<GameObject>(UICharacterControllPanel.characterEquipmentChange) as GameObject;
                    if (characterInstance != null)
                    {
                        characterInstance.SetActive(true);
                    }
                    GameObject controller = Singleton<CommandManager>.instance.Excute<GameObject>(UILobbyExpController.expControllerActivate) as GameObject;
                    if(controller != null)
                    {
                        controller.SetActive(true);
                    }
                }
                break;
            case UIStateManager.UI_STATE.STATE_STAGESELECT: {
                    this.currentPanelLabel.gameObject.SetActive(false);
                    this.revertButton.gameObject.SetActive(false);
                }
                break;
        }
        // While the tutorial is not cleared (flag 0), the revert also advances the tutorial finger
        // pointer.
        if (CustomPlayerPrefs.GetIntData(LANVAREX.TutorialKey.TutorialAllClear) == 0) {
            Singleton<LobbyController>.instance.GETTutorialPanel.ClickedFingerPoint();
        }

        if (revertAction != null) {
            revertAction();
        }
    }

    // 로비 패널 리버트 버튼 무빙 처리
    public void GoodsRightMove(bool isMove, bool isDestroy = false, UIPanelBase showingPanel = null, System.Action leftMoveAction = null) {
        // A null action or panel keeps the previously recorded one, but isDestroy is always
        // replaced.
        if (leftMoveAction != null) {
            revertAction = leftMoveAction;
        }
        if (showingPanel != null) {
            currentShowPanel = showingPanel;
        }
        isDestroyPanel = isDestroy;
        // When shifting, the revert button and title appear. In the lobby state the message button
        // takes the option button's world position and the option button hides. In the stage
        // select state both buttons hide. Goods move 160 units right in any state.
        if (isMove) {
            this.revertButton.gameObject.SetActive(true);
            if (this.currentPanelLabel.gameObject.activeSelf == false) {
                this.currentPanelLabel.gameObject.SetActive(true);
            }

            switch (UnitySingleton<UIStateManager>.instance.FSM.Current_State) {
                case UIStateManager.UI_STATE.STATE_LOBBY:
                    this.clearTicketRoot.gameObject.SetActive(false);
                    this.messageButton.transform.position = optionButton.transform.position;
                    this.optionButton.gameObject.SetActive(false);
                    break;
                case UIStateManager.UI_STATE.STATE_STAGESELECT:
                    messageButton.gameObject.SetActive(false);
                    optionButton.gameObject.SetActive(false);
                    break;
            }
            this.goodsParent.transform.localPosition = Vector3.right * 160.0f + Vector3.up * 0f;
        }
        else {
            // Undoing the shift resets the goods position only in the lobby and stage select
            // states. In the lobby state the message button returns to local position (461, 291).
            switch (UnitySingleton<UIStateManager>.instance.FSM.Current_State)
            {
                case UIStateManager.UI_STATE.STATE_LOBBY:
                    this.clearTicketRoot.gameObject.SetActive(true);
                    this.messageButton.transform.localPosition = Vector3.right * 461 + Vector3.up * 291;
                    this.optionButton.gameObject.SetActive(true);
                    this.goodsParent.transform.localPosition = Vector3.zero; 
                    break;
                case UIStateManager.UI_STATE.STATE_STAGESELECT:
                    this.messageButton.gameObject.SetActive(true);
                    this.goodsParent.transform.localPosition = Vector3.zero;
                    this.optionButton.gameObject.SetActive(true);
                    break;
            }
        }
    }
    public void RevertLobbyStateFlush(int changeLabelId) {
        this.currentPanelLabel.gameObject.SetActive(true);
        // The title text comes from DataManager's text table by id.
        this.currentPanelLabel.text = UnitySingleton<DataManager>.instance.GetText(changeLabelId);
    }
    
    void UpdateGoods() {
        // A tutorial flag of 0 fills the labels from tutorial preferences with comma formatting
        // and a "00:00" timer. Any other value asks the server and is completed in
        // UserChargeCoinCallBack.
        if (CustomPlayerPrefs.GetIntData(LANVAREX.TutorialKey.TutorialAllClear) == 0) {
            mandoo.text     = NGUIHelper.ReturnNumberAddComma(CustomPlayerPrefs.GetStringData(LANVAREX.TutorialKey.tutorialMandu));
            mandooTimer.text = "00:00";
            money.text      = NGUIHelper.ReturnNumberAddComma(CustomPlayerPrefs.GetStringData(LANVAREX.TutorialKey.tutorialMoney)); 
            cash.text       = NGUIHelper.ReturnNumberAddComma(CustomPlayerPrefs.GetStringData(LANVAREX.TutorialKey.tutorialJewel));
            upStone.text    = NGUIHelper.ReturnNumberAddComma(CustomPlayerPrefs.GetStringData(LANVAREX.TutorialKey.tutorialUpstone));
            clearTicket.text = NGUIHelper.ReturnNumberAddComma(CustomPlayerPrefs.GetStringData(LANVAREX.TutorialKey.tutorialClearTicket));
        }
        else {
            // The reply is handled by UserChargeCoinCallBack, which does not run receiveCallBack.
            Singleton<NetworkTableController>.instance.UserChargeCoin(UserChargeCoinCallBack);
        }
    }

    /// <summary>
    /// Same as UpdateGoods, but the server reply goes to UserChargeCoinThumCallBack, so a stored
    /// receiveCallBack runs after the refresh.
    /// </summary>
    public void UpdateExternalGoods() {
        if (CustomPlayerPrefs.GetIntData(LANVAREX.TutorialKey.TutorialAllClear) == 0) {
            mandoo.text = NGUIHelper.ReturnNumberAddComma(CustomPlayerPrefs.GetStringData(LANVAREX.TutorialKey.tutorialMandu));
            mandooTimer.text = "00:00";
            money.text = NGUIHelper.ReturnNumberAddComma(CustomPlayerPrefs.GetStringData(LANVAREX.TutorialKey.tutorialMoney));
            cash.text = NGUIHelper.ReturnNumberAddComma(CustomPlayerPrefs.GetStringData(LANVAREX.TutorialKey.tutorialJewel));
            upStone.text = NGUIHelper.ReturnNumberAddComma(CustomPlayerPrefs.GetStringData(LANVAREX.TutorialKey.tutorialUpstone));
            clearTicket.text = NGUIHelper.ReturnNumberAddComma(CustomPlayerPrefs.GetStringData(LANVAREX.TutorialKey.tutorialClearTicket));
        }
        else {
            Singleton<NetworkTableController>.instance.UserChargeCoin(UserChargeCoinThumCallBack);
        }
    }

    public void UpdateExternalGoods(System.Action action) {
        // A null action keeps any earlier pending action instead of clearing it.
        if(action != null) {
            receiveCallBack = action;
        }
        if (CustomPlayerPrefs.GetIntData(LANVAREX.TutorialKey.TutorialAllClear) == 0) {
            mandoo.text = NGUIHelper.ReturnNumberAddComma(CustomPlayerPrefs.GetStringData(LANVAREX.TutorialKey.tutorialMandu));
            mandooTimer.text = "00:00";
            money.text = NGUIHelper.ReturnNumberAddComma(CustomPlayerPrefs.GetStringData(LANVAREX.TutorialKey.tutorialMoney));
            cash.text = NGUIHelper.ReturnNumberAddComma(CustomPlayerPrefs.GetStringData(LANVAREX.TutorialKey.tutorialJewel));
            upStone.text = NGUIHelper.ReturnNumberAddComma(CustomPlayerPrefs.GetStringData(LANVAREX.TutorialKey.tutorialUpstone));
            clearTicket.text = NGUIHelper.ReturnNumberAddComma(CustomPlayerPrefs.GetStringData(LANVAREX.TutorialKey.tutorialClearTicket));
            if(receiveCallBack != null) {
                receiveCallBack();
                receiveCallBack = null;
            }
        }
        else {
            Singleton<NetworkTableController>.instance.UserChargeCoin(UserChargeCoinThumCallBack);
        }
    }


    void UserChargeCoinThumCallBack(string ret_code, string data) {
        // Any exception inside the try, such as a failing int.Parse, stops the remaining steps
        // silently; the friend badge flush after the try still runs. Failures other than an
        // E_NO_USER data value do nothing.
        if (ret_code == "RET_OK") {
            try {
                ManduRemainTimeCheck();
                NetworkPacketProtocol.CGoodsResources resourcs = NetworkTableHelper.instance.GetGoods();

                int totalMandoo = int.Parse(resourcs.coin);
                int plusMandoo  = int.Parse(resourcs.plus_coin);
                // The mandoo label shows coin plus plus_coin without comma formatting, for example
                // coin 3 and plus_coin 2 give "5".
                int totalAndPlus = totalMandoo + plusMandoo;
                mandoo.text     = totalAndPlus.ToString();
                money.text      = NGUIHelper.ReturnNumberAddComma(int.Parse(resourcs.money));
                cash.text       = NGUIHelper.ReturnNumberAddComma(int.Parse(resourcs.cash));
                upStone.text    = NGUIHelper.ReturnNumberAddComma(int.Parse(resourcs.up_stone));
                clearTicket.text = NGUIHelper.ReturnNumberAddComma(int.Parse(resourcs.clear_ticket));
                if(receiveCallBack != null) {
                    receiveCallBack();
                    receiveCallBack = null;
                }
                PostBoxNewMarkFlush();
                BeforeDayAndTodaySameConfirm();
            }
            catch { }
            Singleton<CommandManager>.instance.Excute(UILobbyPanelNew.lobbyFriendNewMarkFlush);
        }
        else if (data == "E_NO_USER") {
            // A missing user gets a single-button popup whose OK handler, NotCharacter, moves the
            // UI to the title.
            UnitySingleton<PopupController>.instance.ShowPopup(
                POPUP_BUTTON_TYPE.SINGLE,
                NotCharacter,
                null,
                0,
                13000103,
                string.Empty,
                string.Empty
            );
        }
    }

    /// <summary>
    /// Same as UserChargeCoinThumCallBack except that the friend badge flush is inside the try, and
    /// no receiveCallBack is run.
    /// </summary>
    void UserChargeCoinCallBack(string ret_code, string data) {
        if (ret_code == "RET_OK") {
            try {
                ManduRemainTimeCheck();
                NetworkPacketProtocol.CGoodsResources resourcs = NetworkTableHelper.instance.GetGoods();

                int totalMandoo = int.Parse(resourcs.coin);
                int plusMandoo  = int.Parse(resourcs.plus_coin);
                int totalAndPlus = totalMandoo + plusMandoo;
                mandoo.text     = totalAndPlus.ToString();
                money.text      = NGUIHelper.ReturnNumberAddComma(int.Parse(resourcs.money));
                cash.text       = NGUIHelper.ReturnNumberAddComma(int.Parse(resourcs.cash));
                upStone.text    = NGUIHelper.ReturnNumberAddComma(int.Parse(resourcs.up_stone));
                clearTicket.text = NGUIHelper.ReturnNumberAddComma(int.Parse(resourcs.clear_ticket));
                Singleton<CommandManager>.instance.Excute(UILobbyPanelNew.lobbyFriendNewMarkFlush);
                PostBoxNewMarkFlush();
                BeforeDayAndTodaySameConfirm();
            }
            catch { }
        }
        else if (data == "E_NO_USER") {
            UnitySingleton<PopupController>.instance.ShowPopup(
                POPUP_BUTTON_TYPE.SINGLE,
                NotCharacter,
                null,
                0,
                13000103,
                string.Empty,
                string.Empty
            );
        }
    }

    void ManduRemainTimeCheck() {
        // Stops any running countdown first, so each call restarts it from the latest server
        // values.
        CancelInvoke("UpdateMandooTimer");

        NetworkPacketProtocol.CGoodsResources resourcs = NetworkTableHelper.instance.GetGoods();

        int totalMandoo = int.Parse(resourcs.coin);
        int plusMandoo = int.Parse(resourcs.plus_coin);
        int totalAndPlus = totalMandoo + plusMandoo;
        // At 6 or more the countdown stays stopped and shows "00:00".
        if (totalAndPlus >= 6) {
            mandooTimer.text = "00:00";
        }
        else {
            int coin_charge_time    = System.Convert.ToInt32(resourcs.coin_charge_time);
            int db_time             = System.Convert.ToInt32(resourcs.db_time);
            // The next charge is taken as coin_charge_time plus 6 * 60, less db_time, in the units
            // that the division by 60 turns into minutes. For example, charge 1000 and db 1200
            // give 1360 - 1200 = 160, so mandooMin is 2.
            int resultPlusTime = coin_charge_time + 6 * 60;
            int resultTime = resultPlusTime - db_time;
            mandooMin = resultTime / 60;

            // The countdown starts only on an active object, so an inactive panel keeps its
            // previous timer text.
            if (this.gameObject != null && this.gameObject.activeSelf) {
                if (IsInvoking("UpdateMandooTimer")) {
                    mandooMin = 5;
                    mandooSec = 59;
                    mandooTimer.text = "05:59";
                }
                else {
                    // The seconds are the absolute difference between SecondFromMinute(mandooMin)
                    // and resultTime. The label has no leading zero on the minutes: 2 minutes and
                    // 5 seconds shows "2:05".
                    mandooSec =  Mathf.Abs(NGUIHelper.instance.SecondFromMinute(mandooMin) - resultTime);
                    mandooTimer.text = string.Format("{0}:{1}{2}", mandooMin, mandooSec < 10 ? "0" : string.Empty, mandooSec);
                    if (IsInvoking("UpdateMandooTimer")) {
                        this.CancelInvoke("UpdateMandooTimer");
                    }
                    // Ticks immediately and then every second, running UpdateMandooTimer.
                    this.InvokeRepeating("UpdateMandooTimer", 0.0f, 1.0f);
                }
            }
        }
    }

    public int RemainMaxManduTimeMin()
    {
        return this.mandooMin;
    }
    /// <summary>
    /// Between ticks this is one below the displayed seconds, because UpdateMandooTimer decrements
    /// after drawing.
    /// </summary>
    public int RemainMaxManduTimeSec()
    {
        return this.mandooSec;
    }
    void NotCharacter(GameObject go) {
        // OK handler for the missing-user popup.
        UnitySingleton<UIStateManager>.instance.ActionEvent(UIStateManager.UI_ACTION.ACTION_NEXT_TITLE);
    }

    void UpdateMandooTimer() {
        // Each tick draws and then decrements. From 1:00 the ticks show "01:00", then "00:59"
        // after the minute rolls over, down to "00:00". The next tick finds minutes at 0 and
        // seconds at -1 and calls UpdateGoods, which restarts the countdown from the server.
        if (mandooMin <= 0 && mandooSec < 0) {
            UpdateGoods();
        }
        else {
            if (mandooSec < 0) {
                mandooMin--;
                mandooSec = 59;
            }
            // Here the minutes get a fixed "0" prefix, so a single digit shows as "01:05".
            mandooTimer.text = string.Format("0{0}:{1}{2}", mandooMin, mandooSec < 10 ? "0" : string.Empty, mandooSec);
            
        }
        mandooSec--;
    }

    private void OnApplicationFocus(bool isFocused) {
        if (isFocused) {
            // Refocusing refreshes nothing while the cash shop or friend panel is open; otherwise
            // the countdown stops and UpdateGoods reloads the counts.
            bool isCashShopPanel = UnitySingleton<UIManager>.instance.PanelActiveSelf(UI_PANEL.CASH_SHOP_PANEL);
            if (isCashShopPanel) {
                return;
            }

            isCashShopPanel = UnitySingleton<UIManager>.instance.PanelActiveSelf(UI_PANEL.FRIEND_PANEL);
            if (isCashShopPanel) {
                return;
            }
            if (IsInvoking("UpdateMandooTimer")) {
                CancelInvoke("UpdateMandooTimer");
            }
            UpdateGoods();
        }
    }
    #endregion
}
