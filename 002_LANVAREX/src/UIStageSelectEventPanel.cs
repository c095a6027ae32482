/*
 * Drives an event-dungeon stage selection panel for two modes, Guerrilla and Boss. SetEventPanel
 * hides the panel, caches the child widgets under each select button, resets their reward displays
 * and asks the network controller for the day's clear counts. The callback
 * EventDungeonClearCountComplete uses local time and weekday to decide whether the mode is open,
 * stores a dungeon number in CustomPlayerPrefs and computes endTime. FlushEventPanel then fills in
 * counts, reward boxes, progress bars and stage labels and makes the panel visible. A repeating
 * one-second invoke re-checks that the mode is open and updates the countdown; once it is closed,
 * TimerExit shows a popup whose button goes back.
 */
using UnityEngine;
using System.Collections.Generic;
using LANVAREX;
using System;
public class UIStageSelectEventPanel : UIPanelBase
{
    /// <summary>
    /// Button i stands for stage i + 1, and every private array below is created with this array's
    /// length and indexed the same way.
    /// </summary>
    public GameObject[] selectButtons;
    public UITexture eventDungeonImage;
    /// <summary>
    /// Filled in SetEventPanel from the children named "Background", "StageText", "RewardInfoText",
    /// "RewardClearCountText" and "ArchiveProgress/FG" under each button.
    /// </summary>
    private UISprite[] selectButtonBGs;
    private UILabel[] selectButtonLabels;
    private UILabel[] selectButtonRemainLabels;
    public UILabel stageReminderTimeLabel;

    private UILabel[] rewardInfoLabels;
    private UILabel[] rewardClearCountLabels;
    private UISprite[] rewardProgressForeGrounds;
    /// <summary>
    /// Keyed by button index and holds that button's "RewardBoxes" child. SetEventPanel clears it
    /// first, so a second call does not make Add throw on a duplicate key.
    /// </summary>
    private Dictionary<int, GameObject> rewardBoxTable = new Dictionary<int, GameObject>();

    /// <summary>
    /// The chapter and stage chosen in FlushEventPanel. SelectedStageButton reads chapter, so a
    /// stage can only be selected correctly after FlushEventPanel has set it.
    /// </summary>
    private StageInfo stageInfo;
    private int chapter;
    private int stage;

    /// <summary>
    /// Always computed as endTime minus localTime: once in the server callback, then again on every
    /// Timer tick.
    /// </summary>
    private TimeSpan remainDateTimeSpan;
    /// <summary>
    /// Re-read from UtilManager.ReturnLocalTimeStamp in the callback, in FlushEventPanel and in
    /// GuerrillaDungeonTimer. Timer moves it forward one second per tick.
    /// </summary>
    private DateTime localTime;
    private DateTime endTime;
    private int currentChapter;

    /// <summary>
    /// Stays MAX until SetEventPanel runs. No switch in this class has a MAX case, so no
    /// mode-specific work happens before then.
    /// </summary>
    private GameMode currentGameMode = GameMode.MAX;
    private int selectedStageIndex;

    protected override void PopupClose(GameObject go)
    {
    }

    /// <summary>
    /// Entry point for the panel. It must run before the callback, FlushEventPanel or
    /// SelectedStageButton, because it creates the arrays they index.
    /// </summary>
    public void SetEventPanel(GameMode gameMode)
    {
        // Keeps the panel invisible until FlushEventPanel sets alpha back to 1. If the request
        // fails, or Guerrilla turns out to be closed in the callback, the panel stays hidden.
        GetComponent<UIPanel>().alpha = 0;

        this.currentGameMode = gameMode;

        selectButtonBGs = new UISprite[selectButtons.Length];
        selectButtonLabels = new UILabel[selectButtons.Length];
        rewardInfoLabels = new UILabel[selectButtons.Length];
        rewardClearCountLabels = new UILabel[selectButtons.Length];

        rewardProgressForeGrounds = new UISprite[selectButtons.Length];

        rewardBoxTable.Clear();

        for (int i = 0; i < selectButtons.Length; i++)
        {
            // Every button shares one handler. SelectedStageButton finds the clicked button by its
            // GameObject name, so each button needs a distinct name.
            UIEventListener.Get(selectButtons[i]).onClick = SelectedStageButton;

            Transform t = selectButtons[i].transform;
            // Uses Unity's object-to-bool conversion. When it is false, that index's cached
            // widgets and its rewardBoxTable entry are left unset.
            if (t)
            {
                // Each named child must exist, because FindChild's result is used directly, with
                // no null check, for GetComponent.
                selectButtonBGs[i] = t.FindChild("Background").GetComponent<UISprite>();
                selectButtonLabels[i] = t.FindChild("StageText").GetComponent<UILabel>();
                rewardInfoLabels[i] = t.FindChild("RewardInfoText").GetComponent<UILabel>();
                rewardInfoLabels[i].text = DataManager.instance.GetText(13001546);

                rewardClearCountLabels[i] = t.FindChild("RewardClearCountText").GetComponent<UILabel>();
                // Text 13001547 is a format string. It starts at a count of 0 in white, and
                // FlushEventPanel later overwrites it with the real count.
                rewardClearCountLabels[i].text = string.Format(DataManager.instance.GetText(13001547), 0);
                rewardClearCountLabels[i].color = Color.white;

                rewardProgressForeGrounds[i] = t.FindChild("ArchiveProgress").FindChild("FG").GetComponent<UISprite>();
                rewardProgressForeGrounds[i].fillAmount = 0;

                rewardBoxTable.Add(i, t.FindChild("RewardBoxes").gameObject);

                // All three boxes start closed. FlushEventPanel only opens them, so this reset is
                // the only thing that closes them again.
                rewardBoxTable[i].transform.FindChild("RewardBox1").GetComponent<UISprite>().spriteName = "result_nomalbox_close";
                rewardBoxTable[i].transform.FindChild("RewardBox2").GetComponent<UISprite>().spriteName = "result_nomalbox_close";
                rewardBoxTable[i].transform.FindChild("RewardBox3").GetComponent<UISprite>().spriteName = "result_lastbox_close";
                
                
            }
        }

      // Asynchronous request. The panel is filled in only when EventDungeonClearCountComplete is
      // called back.
      Singleton<NetworkTableController>.instance.EventDunGeonClearCount(EventDungeonClearCountComplete);
    }
    /// <summary>
    /// Any ret_code other than "RET_OK" does nothing, which leaves the panel at alpha 0 and starts
    /// no timer.
    /// </summary>
    private void EventDungeonClearCountComplete(string ret_code, string data)
    {
        if (ret_code == "RET_OK")
        {

            localTime = UtilManager.ReturnLocalTimeStamp();

            switch (this.currentGameMode)
            {
                case GameMode.Guerrilla:
                    // Open when the hour falls in either half-open window [start, end). With a
                    // window from 12 to 13, for example, 12:59 is open and 13:00 is closed.
                    if (localTime.Hour >= DungeonOpenCloseTime.guerrillaStartTime_1 && localTime.Hour < DungeonOpenCloseTime.guerrillaEndTime_1 ||
                        localTime.Hour >= DungeonOpenCloseTime.guerrillaStartTime_2 && localTime.Hour < DungeonOpenCloseTime.guerrillaEndTime_2)
                    {
                        if (localTime.Hour >= DungeonOpenCloseTime.guerrillaStartTime_1 && localTime.Hour < DungeonOpenCloseTime.guerrillaEndTime_1)
                        {
                            // The window ends on the hour of today's date. At 12:40 with an end
                            // hour of 13, the remaining span is 20 minutes.
                            endTime = new DateTime(localTime.Year, localTime.Month, localTime.Day, DungeonOpenCloseTime.guerrillaEndTime_1, 0, 0);
                        }
                        else if (localTime.Hour >= DungeonOpenCloseTime.guerrillaStartTime_2 && localTime.Hour < DungeonOpenCloseTime.guerrillaEndTime_2)
                        {
                            endTime = new DateTime(localTime.Year, localTime.Month, localTime.Day, DungeonOpenCloseTime.guerrillaEndTime_2, 0, 0);
                        }

                        this.remainDateTimeSpan = endTime - localTime;
                        // Maps weekday to dungeon number: Monday and Thursday give 1, Tuesday and
                        // Friday give 2, Wednesday, Saturday and Sunday give 3. FlushEventPanel
                        // turns 1, 2 and 3 into chapters 1000, 1001 and 1002.
                        var dayOfWeek = UtilManager.GetDay();
                        switch (dayOfWeek)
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
                    }
                    else
                    {
                        // A dungeon number of 0 means closed. Returning here skips
                        // FlushEventPanel, so only the exit popup is shown.
                        CustomPlayerPrefs.SetIntData(DataKey.GuerrillaDungeonNumber, 0);
                        this.TimerExit(GameMode.Guerrilla);
                        return;
                    }
                    break;
                case GameMode.Boss:
                    // Boss is open only on Saturday and Sunday. On weekdays it stores 0 and exits
                    // before FlushEventPanel.
                    var dayOfWeek2 = UtilManager.GetDay();
                    switch (dayOfWeek2)
                    {
                        case DayOfWeek.Monday:
                        case DayOfWeek.Tuesday:
                        case DayOfWeek.Wednesday:
                        case DayOfWeek.Thursday:
                        case DayOfWeek.Friday:
                            CustomPlayerPrefs.SetIntData(DataKey.BossDungeonNumber, 0);
                            this.TimerExit(GameMode.Boss);
                            return;
                        case DayOfWeek.Sunday:
                        case DayOfWeek.Saturday:
                            
                            // The countdown runs to 23:59:59 on Sunday. On Saturday, tomorrow's
                            // date comes from DateTime.Today rather than localTime; for example,
                            // Saturday at 10:00:00 leaves 1 day 13:59:59.
                            endTime = localTime;
                            if (dayOfWeek2 == DayOfWeek.Saturday)
                            {
                                DateTime tommorw = DateTime.Today.AddDays(1);
                                endTime = new DateTime(tommorw.Year, tommorw.Month, tommorw.Day, 23, 59, 59);
                            }
                            else if (dayOfWeek2 == DayOfWeek.Sunday)
                            {
                                endTime = new DateTime(localTime.Year, localTime.Month, localTime.Day, 23, 59, 59);
                            }
                            this.remainDateTimeSpan = endTime - localTime;
                            CustomPlayerPrefs.SetIntData(DataKey.BossDungeonNumber, 1);
                            break;
                    }
                    break;
            }
            // Reached only when the mode is open, or when currentGameMode matches neither case.
            this.FlushEventPanel();
        }
    }

    /// <summary>
    /// Advances localTime by one second rather than re-reading the clock. For Boss, whose tick
    /// never re-reads it, the countdown therefore depends on ticks arriving once a second.
    /// </summary>
    private void Timer()
    {
        localTime = localTime.AddSeconds(1);
        this.remainDateTimeSpan = endTime - localTime;

        // These are components of the span, not totals: a span of 1 day 13:59:59 shows as day 1,
        // hour 13, minute 59, second 59.
        var remainSec = this.remainDateTimeSpan.Seconds;
        var remainmin = this.remainDateTimeSpan.Minutes;
        var remainHour = this.remainDateTimeSpan.Hours;
        var remainDay = this.remainDateTimeSpan.Days;

        if(stageReminderTimeLabel != null)
        {
            // Text 13001558 takes the four components in the order days, hours, minutes, seconds.
            stageReminderTimeLabel.text = string.Format(DataManager.instance.GetText(13001558), remainDay, remainHour, remainmin, remainSec);
        }
    }

    /// <summary>
    /// Refreshes everything shown from the stored counts and the dungeon number the callback wrote,
    /// picks the chapter, starts the per-second ticker and restores a stage selection, then makes
    /// the panel visible.
    /// </summary>
    private void FlushEventPanel()
    {
        localTime = UtilManager.ReturnLocalTimeStamp();
        string gameModestr = UtilManager.EnumToString(this.currentGameMode);
        // A per-mode key remembers the last day as year_month_day without zero padding. On the
        // first refresh of a new day, the saved button position is reset to 0 and the
        // reward-confirm flags are cleared.
        string todayByDungeon = CustomPlayerPrefs.GetStringData(string.Format(DataKey.EventStageTodayConfirm, gameModestr));
        if (todayByDungeon != string.Format("{0}_{1}_{2}", localTime.Year, localTime.Month, localTime.Day))
        {
            CustomPlayerPrefs.SetIntData(string.Format(DataKey.EventStageClearSelectPos, gameModestr), 0);
            CustomPlayerPrefs.SetStringData(string.Format(DataKey.EventStageTodayConfirm, gameModestr), string.Format("{0}_{1}_{2}", localTime.Year, localTime.Month, localTime.Day));

            // 만두 보상 정보 지우기
            foreach (var chapterKey in DataManager.instance.GETStageTable.Keys)
            {
                var chapter = DataManager.instance.GETStageTable[chapterKey];

                foreach (var stageKey in chapter.Keys)
                {
                    // The flag key combines mode, stage ID, chapter key, stage key and
                    // rewardLastCount, and is deleted only when its stored flag is true.
                    string dataKey = string.Format(DataKey.EventStageRewardConfirm, gameModestr, chapter[stageKey].StageID, chapterKey, stageKey, EventDungeonClearRewardGameCount.rewardLastCount);
                    if(CustomPlayerPrefs.GetBoolData(dataKey))
                    {
                        CustomPlayerPrefs.DeleteRegistKey(dataKey);

                    }
                }
            }
        }
        // When this or its day_stage_count is null, the per-stage counts, boxes and bars keep the
        // values SetEventPanel set.
        var currentDayClearCounts = NetworkTableHelper.instance.GetEventDungeonDayCount();

        if (currentDayClearCounts != null)
        {
            if (currentDayClearCounts.day_stage_count != null)
            {
                for (int i = 0; i < currentDayClearCounts.day_stage_count.Length; i++)
                {
                    // Stage numbers arrive as 1-based strings. Stage "2" goes to button index 1.
                    // int.Parse throws on non-numeric text, and a stage larger than the button
                    // count indexes past the arrays.
                    int stageIndex = int.Parse(currentDayClearCounts.day_stage_count[i].stage);
                    int stage = stageIndex - 1; // 버튼 번호를 추출&일치
                    var clearCount = int.Parse(currentDayClearCounts.day_stage_count[i].game_count);

                    // Clamps the count, so neither the label nor the progress bar goes past the
                    // final reward. A count of 7 with a last count of 5 shows 5.
                    if (clearCount >= EventDungeonClearRewardGameCount.rewardLastCount)
                        clearCount = EventDungeonClearRewardGameCount.rewardLastCount;

                    this.rewardClearCountLabels[stage].text = string.Format(DataManager.instance.GetText(13001547), clearCount);
                    
                    // The thresholds are cumulative: each box opens once its own count is reached,
                    // and reaching the last count also turns the label orange.
                    if (clearCount >= EventDungeonClearRewardGameCount.reward1Count)
                        this.rewardBoxTable[stage].transform.FindChild("RewardBox1").GetComponent<UISprite>().spriteName = "result_nomalbox_open";
                    if (clearCount >= EventDungeonClearRewardGameCount.reward2Count)
                        this.rewardBoxTable[stage].transform.FindChild("RewardBox2").GetComponent<UISprite>().spriteName = "result_nomalbox_open";
                    if (clearCount >= EventDungeonClearRewardGameCount.rewardLastCount)
                    {
                        this.rewardBoxTable[stage].transform.FindChild("RewardBox3").GetComponent<UISprite>().spriteName = "result_lastbox_open";
                        this.rewardClearCountLabels[stage].color = CustomColor.NguiOrange;
                    }

                    // Because clearCount was clamped, the fill never goes above 1.
                    this.SetProgressBar(this.rewardProgressForeGrounds[stage], clearCount, EventDungeonClearRewardGameCount.rewardLastCount);

                }
            }
            
            
         
        }


        switch (this.currentGameMode)
        {
            case GameMode.Guerrilla:

                // The Guerrilla dungeon number is re-read here, so values written by the callback
                // or by a later tick decide the chapter. Even after TimerExit, this method still
                // sets alpha to 1 at the end.
                if (CustomPlayerPrefs.GetIntData(DataKey.GuerrillaDungeonNumber) == 0)
                {
                    this.TimerExit(GameMode.Guerrilla);
                }
                else
                {
                    if (CustomPlayerPrefs.GetIntData(DataKey.GuerrillaDungeonNumber) == 1)
                    {
                        // A dungeon number other than 1, 2 or 3 keeps the chapter DataManager
                        // already held.
                        UnitySingleton<DataManager>.instance.GETGuerillaDungeonChapter = 1000; // 월,목
                    }
                    else if (CustomPlayerPrefs.GetIntData(DataKey.GuerrillaDungeonNumber) == 2)
                    {
                        UnitySingleton<DataManager>.instance.GETGuerillaDungeonChapter = 1001; // 화,금
                    }
                    else if (CustomPlayerPrefs.GetIntData(DataKey.GuerrillaDungeonNumber) == 3)
                    {
                        UnitySingleton<DataManager>.instance.GETGuerillaDungeonChapter = 1002; // 수,토,일
                    }
                    this.chapter = UnitySingleton<DataManager>.instance.GETGuerillaDungeonChapter;
                    this.stage = 1;


                    // The cast from the nullable result throws if the chapter has no stage 1. The
                    // display image is taken from that stage.
                    this.stageInfo = (StageInfo)UnitySingleton<DataManager>.instance.GetStageInfo(UnitySingleton<DataManager>.instance.GETGuerillaDungeonChapter, this.stage);
                    this.eventDungeonImage.mainTexture = (Texture)Singleton<LobbyController>.instance.GetCardFromPath(NGUIResourcesPath.NGUIEventDungeonPath + UnitySingleton<DataManager>.instance.GetStageDisplayImageName(this.stageInfo));
                    // Labels each button with its 1-based stage text. A missing stage only logs an
                    // error and leaves that label's previous text.
                    for (int i = 0; i < selectButtons.Length; i++)
                    {
                        int stage = i + 1;
                        StageInfo? stageInfo = UnitySingleton<DataManager>.instance.GetStageInfo(UnitySingleton<DataManager>.instance.GETGuerillaDungeonChapter, stage);

                        if (stageInfo != null)
                        {
                            this.selectButtonLabels[i].text = UnitySingleton<DataManager>.instance.GetStageTextInfo(StageTextType.STAGE_BUTTON_INFO, UnitySingleton<DataManager>.instance.GETGuerillaDungeonChapter, stage);

                        }
                        else
                        {
                            Debug.LogError("stageInfo is not add value");
                        }
                    }

                    // FlushEventPanel runs again each time focus returns, so any existing invoke
                    // is cancelled first to keep only one ticker running.
                    if (IsInvoking("GuerrillaDungeonTimer"))
                        this.CancelInvoke("GuerrillaDungeonTimer");
                    // The first tick comes after one second, and then one comes every second.
                    this.InvokeRepeating("GuerrillaDungeonTimer", 1, 1);

                    // Restores the saved button position, which the day change above resets to 0.
                    // It must be less than the number of buttons.
                    int stageSelectPos = CustomPlayerPrefs.GetIntData(string.Format(DataKey.EventStageClearSelectPos, gameModestr));
                    this.SelectedStageButton(selectButtons[stageSelectPos]);
                }


                break;
            case GameMode.Boss:
                // Dungeon number 1 means open, and the chapter is fixed at 10000. Otherwise the
                // setup follows the same steps as Guerrilla.
                if (CustomPlayerPrefs.GetIntData(DataKey.BossDungeonNumber) == 1)
                {
                    UnitySingleton<DataManager>.instance.GETBossDungeonChapter = 10000;

                    this.chapter = UnitySingleton<DataManager>.instance.GETBossDungeonChapter;
                    this.stage = 1;


                    this.stageInfo = (StageInfo)UnitySingleton<DataManager>.instance.GetStageInfo(UnitySingleton<DataManager>.instance.GETBossDungeonChapter, this.stage);
                    this.eventDungeonImage.mainTexture = (Texture)Singleton<LobbyController>.instance.GetCardFromPath(NGUIResourcesPath.NGUIEventDungeonPath + UnitySingleton<DataManager>.instance.GetStageDisplayImageName(this.stageInfo));
                    for (int i = 0; i < selectButtons.Length; i++)
                    {
                        int stage = i + 1;
                        StageInfo? stageInfo = UnitySingleton<DataManager>.instance.GetStageInfo(UnitySingleton<DataManager>.instance.GETBossDungeonChapter, stage);

                        if (stageInfo != null)
                        {
                            this.selectButtonLabels[i].text = UnitySingleton<DataManager>.instance.GetStageTextInfo(StageTextType.STAGE_BUTTON_INFO, UnitySingleton<DataManager>.instance.GETBossDungeonChapter, stage);

                        }
                        else
                        {
                            Debug.LogError("stageInfo is not add value");
                        }
                    }

                    if (IsInvoking("BossDungeonTimer"))
                        this.CancelInvoke("BossDungeonTimer");
                    this.InvokeRepeating("BossDungeonTimer", 1, 1);

                    // 보스 레이드 일 시 바로 우측 스테이지 이벤트 보여 질 수 있게 해달라는 요청건
                    if(UnitySingleton<DataManager>.instance.resultButtonState == DataManager.SelectResultButtonState.BossStagePlay)
                    {
                        // The result-screen flag is consumed here by resetting it to None, so only
                        // the first refresh after a boss stage jumps to that stage.
                        UnitySingleton<DataManager>.instance.resultButtonState = DataManager.SelectResultButtonState.None;
                        int bossStageIndex = CustomPlayerPrefs.GetIntData(DataKey.GetBossDungeonStuffStage);
                        // The stored boss stage is 1-based, so 1 is subtracted to get the button
                        // index.
                        this.SelectedStageButton(selectButtons[bossStageIndex - 1]);
                    }
                    else
                    {
                        int stageSelectPos = CustomPlayerPrefs.GetIntData(string.Format(DataKey.EventStageClearSelectPos, gameModestr));
                        this.SelectedStageButton(selectButtons[stageSelectPos]);
                    }
                    
                }
                else if (CustomPlayerPrefs.GetIntData(DataKey.BossDungeonNumber) == 0)
                {
                    // Values other than 0 and 1 do neither, leaving the panel without a chapter
                    // setup or ticker.
                    this.TimerExit(GameMode.Boss);
                }

                break;
        }


        this.GetComponent<UIPanel>().alpha = 1;
    }
    /// <summary>
    /// Fill is current divided by max, worked out as (1 / max) * current. For example, 3 of 5 gives
    /// 0.6. archiveMaxCount must be above zero, or the divisor is infinite.
    /// </summary>
    private void SetProgressBar(UISprite foreGround, int archiveCurrentCount, int archiveMaxCount)
    {
        float max = (float)archiveMaxCount;
        float divideValue = 1.0f / max;
        float currentCount = divideValue * archiveCurrentCount;
        foreGround.fillAmount = currentCount;
    }

    /// <summary>
    /// Stops only the given mode's ticker and shows a single-button popup. Its confirm callback,
    /// MoveLobby, leaves the panel.
    /// </summary>
    private void TimerExit(GameMode gameMode)
    {
        switch (gameMode)
        {
            case GameMode.Guerrilla:
                this.CancelInvoke("GuerrillaDungeonTimer");
                // Text 13001559 is formatted with the mode's display name, which is 13001531 here
                // and 13001530 for Boss.
                UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.SINGLE, MoveLobby, null, string.Empty, string.Format(DataManager.instance.GetText(13001559), DataManager.instance.GetText(13001531)));
                break;
            case GameMode.Boss:
                this.CancelInvoke("BossDungeonTimer");
                UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.SINGLE, MoveLobby, null, string.Empty, string.Format(DataManager.instance.GetText(13001559), DataManager.instance.GetText(13001530)));
                break;
        }
    }

    private void MoveLobby(GameObject go)
    {
        // Sends the back action to UIStateManager, so where the panel returns to is decided there.
        UnitySingleton<UIStateManager>.instance.ActionEvent(UIStateManager.UI_ACTION.ACTION_BACK);
    }

    /// <summary>
    /// Each tick re-reads the clock and re-checks both windows. endTime is not recomputed, so the
    /// countdown still targets the end of the window found by the callback.
    /// </summary>
    private void GuerrillaDungeonTimer()
    {
        localTime = UtilManager.ReturnLocalTimeStamp();
        if (localTime.Hour >= DungeonOpenCloseTime.guerrillaStartTime_1 && localTime.Hour < DungeonOpenCloseTime.guerrillaEndTime_1 ||
           localTime.Hour >= DungeonOpenCloseTime.guerrillaStartTime_2 && localTime.Hour < DungeonOpenCloseTime.guerrillaEndTime_2)
        {
            // The dungeon number is rewritten on every tick with the same weekday mapping as the
            // callback. FlushEventPanel only picks it up as a chapter on its next run.
            var dayOfWeek = UtilManager.GetDay();
            switch (dayOfWeek)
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
            Timer();
        }
        else
        {
            // Closing during a session stores 0, cancels this ticker and shows the exit popup.
            CustomPlayerPrefs.SetIntData(DataKey.GuerrillaDungeonNumber, 0);
            this.TimerExit(GameMode.Guerrilla);
        }
    }

    /// <summary>
    /// Checks only the weekday. Moving into Monday on the device date cancels the ticker and shows
    /// the popup.
    /// </summary>
    private void BossDungeonTimer()
    {
        var dayOfWeek = UtilManager.GetDay();
        switch (dayOfWeek)
        {
            case DayOfWeek.Monday:
            case DayOfWeek.Tuesday:
            case DayOfWeek.Wednesday:
            case DayOfWeek.Thursday:
            case DayOfWeek.Friday:
                CustomPlayerPrefs.SetIntData(DataKey.BossDungeonNumber, 0);
                this.TimerExit(GameMode.Boss);
                return;
            case DayOfWeek.Sunday:
            case DayOfWeek.Saturday:
                CustomPlayerPrefs.SetIntData(DataKey.BossDungeonNumber, 1);
                Timer();
                break;
        }
    }

    /// <summary>
    /// Highlights the clicked button with "list_on" and turns every other button to "list_off". It
    /// writes the 1-based stage and its StageID into DataManager for the current mode, then sends
    /// the stage details to the shared display panel.
    /// </summary>
    void SelectedStageButton(GameObject go)
    {
        StageInfo? stageInfo = new StageInfo();
        for (int i = 0; i < selectButtons.Length; i++)
        {
            // Matching is by name, so buttons with the same name would all be highlighted and
            // handled.
            if (selectButtons[i].name == go.name)
            {
                selectButtonBGs[i].spriteName = "list_on";

                string stageText = string.Empty;

                switch (this.currentGameMode)
                {
                    case GameMode.Guerrilla:
                        // Stores the stage as a 1-based number, then looks it up in the chapter
                        // FlushEventPanel chose.
                        UnitySingleton<DataManager>.instance.GETGuerillaDungeonStage = i + 1;
                        stageInfo = UnitySingleton<DataManager>.instance.GetStageInfo(this.chapter, UnitySingleton<DataManager>.instance.GETGuerillaDungeonStage);
                        UnitySingleton<DataManager>.instance.GETGuerillaDungeonStageIndex = stageInfo.Value.StageID;
                        stageText = UnitySingleton<DataManager>.instance.GetStageTextInfo(StageTextType.STAGE, this.chapter, UnitySingleton<DataManager>.instance.GETGuerillaDungeonStage);
                        break;
                    case GameMode.Boss:
                        UnitySingleton<DataManager>.instance.GETBossDungeonStage = i + 1;
                        stageInfo = UnitySingleton<DataManager>.instance.GetStageInfo(this.chapter, UnitySingleton<DataManager>.instance.GETBossDungeonStage);
                        UnitySingleton<DataManager>.instance.GETBossDungeonStageIndex = stageInfo.Value.StageID;
                        stageText = UnitySingleton<DataManager>.instance.GetStageTextInfo(StageTextType.STAGE, this.chapter, UnitySingleton<DataManager>.instance.GETBossDungeonStage);
                        break;
                }

                if (stageInfo != null)
                {
                    string levelText = string.Format(DataManager.instance.GetText(13001557), stageInfo.Value.PlayLevel);
                    string manduNumText = ((StageInfo)stageInfo).Mandu.ToString();
                    // Four icon slots: the clear reward, then three random rewards. An empty icon
                    // name is replaced by "icon_emptyslot".
                    string[] itemIconNameList =
                    {
                        Singleton<NGUIHelper>.instance.GetItemIconName(((StageInfo)stageInfo).ClearRewardID) != string.Empty ? Singleton<NGUIHelper>.instance.GetItemIconName(((StageInfo)stageInfo).ClearRewardID) : "icon_emptyslot",
                        Singleton<NGUIHelper>.instance.GetItemIconName(((StageInfo)stageInfo).randReward1) != string.Empty ? Singleton<NGUIHelper>.instance.GetItemIconName(((StageInfo)stageInfo).randReward1) : "icon_emptyslot",
                        Singleton<NGUIHelper>.instance.GetItemIconName(((StageInfo)stageInfo).randReward2) != string.Empty ? Singleton<NGUIHelper>.instance.GetItemIconName(((StageInfo)stageInfo).randReward2) : "icon_emptyslot",
                        Singleton<NGUIHelper>.instance.GetItemIconName(((StageInfo)stageInfo).randReward3) != string.Empty ? Singleton<NGUIHelper>.instance.GetItemIconName(((StageInfo)stageInfo).randReward3) : "icon_emptyslot",
                    };

                    StageSelectDisplayStageInfo stageSelectDisplayStageInfo = new StageSelectDisplayStageInfo(stageText, levelText, manduNumText, itemIconNameList);
                    Singleton<LobbyController>.instance.GETStageSelectPanel.GETStageSelectDisplayPanel.SetStageInfo(stageSelectDisplayStageInfo);
                    // This panel always switches the boss reward slot off, showing the empty icon.
                    Singleton<LobbyController>.instance.GETStageSelectPanel.GETStageSelectDisplayPanel.SetBossReward(false, "icon_emptyslot");
                }
                else
                {
                    Debug.LogError("stageInfo is not add value");
                }
            }
            else
            {
                selectButtonBGs[i].spriteName = "list_off";
            }
        }


    }

    /// <summary>
    /// Active only once the tutorial flag reads 1. Losing focus cancels both tickers. Regaining
    /// focus re-requests the counts, which runs the full check and refresh again through the
    /// callback and restarts the ticker.
    /// </summary>
    private void OnApplicationFocus(bool isFocus)
    {
        if (CustomPlayerPrefs.GetIntData(TutorialKey.TutorialAllClear) == 1)
        {
            if (isFocus)
            {
                Singleton<NetworkTableController>.instance.EventDunGeonClearCount(EventDungeonClearCountComplete);
            }
            else
            {
                this.CancelInvoke("GuerrillaDungeonTimer");
                this.CancelInvoke("BossDungeonTimer");
            }
        }
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
    }
}
