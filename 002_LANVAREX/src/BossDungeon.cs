/*
 * Boss-dungeon variant of DungeonBase. Its only panel is the event stage select, which is switched
 * to boss mode after it opens. A RET_OK answer to the start request moves the screen flow on with
 * ACTION_NEXT_BOSS.
 */
using System;
using LANVAREX;

/// <summary>
/// Boss dungeon: the event-dungeon panel set to this mode; the start sends the chosen
/// stage (stage_boss_start).
/// </summary>
public class BossDungeon : DungeonBase
{
    protected override UI_PANEL[] Panels
    {
        get { return new UI_PANEL[] { UI_PANEL.STAGESELECT_EVENT_PANEL }; }
    }

    protected override UIStateManager.UI_ACTION StartAction
    {
        get { return UIStateManager.UI_ACTION.ACTION_NEXT_BOSS; }
    }

    public override void ShowPanel()
    {
        base.ShowPanel();
        // This runs after base.ShowPanel has opened the panel; if the lookup or the cast fails,
        // the panel's mode stays as it was.
        UIStageSelectEventPanel eventPanel = UnitySingleton<UIManager>.instance.GetPanel(UI_PANEL.STAGESELECT_EVENT_PANEL) as UIStageSelectEventPanel;
        if (eventPanel != null)
            eventPanel.SetEventPanel(GameMode.Boss);
    }

    protected override void SendStart(Action<string, string> callBack)
    {
        // The chosen stage index is sent as a decimal string, and the server's answer reaches
        // DungeonBase.StartCallBack.
        Singleton<NetworkTableController>.instance.EventDungeonStart(UnitySingleton<DataManager>.instance.GETBossDungeonStageIndex.ToString(), callBack);
    }
}
