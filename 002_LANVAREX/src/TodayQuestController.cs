/*
 * Adds progress to the quest recorded as today's playing quest, keeping counts per quest id in
 * CustomPlayerPrefs and capping them at the stored maximum. After each update it has the today
 * quest panel refreshed through CommandManager. It also reports whether all of today's quests are
 * done and holds a plain quest-clear flag.
 */
using UnityEngine;
using LANVAREX;
using NetworkPacketProtocol;

public class TodayQuestController : UnitySingleton<TodayQuestController>
{
    bool isQuestClearState = false;

    public bool IsQuestClear
    {
        get
        {
            return isQuestClearState;
        }
        set
        {
            isQuestClearState = value;
        }
    }

    protected override void AwakeInit()
    {
        base.AwakeInit();
    }

    protected override void Init()
    {
        base.Init();
    }

    /// <summary>
    /// Ignores progress while the tutorial-all-clear value is 0 or the game is in Experience mode,
    /// and counts it only for the quest stored as todayPlayingQuestID.
    /// </summary>
    public void QuestStateCheck(int questID, int archive)
    {
        if (CustomPlayerPrefs.GetIntData(TutorialKey.TutorialAllClear) == 0 ||
            UnitySingleton<DataManager>.instance.GETGameMode == GameMode.Experience)
        {
            return;
        }

        if (CustomPlayerPrefs.GetIntData(TodayQuestKey.todayPlayingQuestID) == questID)
        {
            QuestArchiveSum(questID, archive);
        }
    }

    /// <summary>
    /// Example: current 8, max 10 and archive 5 first writes 13 and then 10. The flush command runs
    /// whether or not the cap was reached.
    /// </summary>
    private void QuestArchiveSum(int questID, int archive)
    {
        int currentArchive = CustomPlayerPrefs.GetIntData(string.Format(TodayQuestKey.todayQuestCurrentArchive, questID));
        int maxArchive = CustomPlayerPrefs.GetIntData(string.Format(TodayQuestKey.todayQuestMaxArchive, questID));

        currentArchive += archive;
        CustomPlayerPrefs.SetIntData(string.Format(TodayQuestKey.todayQuestCurrentArchive, questID), currentArchive);

        if (currentArchive >= maxArchive)
        {
            CustomPlayerPrefs.SetIntData(string.Format(TodayQuestKey.todayQuestCurrentArchive, questID), maxArchive);
        }

        Singleton<CommandManager>.instance.Excute(UITodayQuestPanel.todayQuestFlush);
    }

    /// <summary>
    /// True only when NetworkTableHelper returns exactly three entries; any other length, including
    /// more than three, gives false.
    /// </summary>
    public bool AllQuestComplete()
    {
        CTodayQuest[] todayQuest = UnitySingleton<NetworkTableHelper>.instance.GetTodayQuest();
        if (todayQuest.Length == 3)
        {
            return true;
        }
        return false;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
    }
}
