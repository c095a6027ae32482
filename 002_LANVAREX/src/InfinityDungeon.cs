using System;

/// <summary>
/// Infinity mode: its ranking panel (with the difficulty choice) and the tip panel; the start
/// sends the chosen difficulty (infinity_stage_start).
/// </summary>
public class InfinityDungeon : DungeonBase
{
    protected override UI_PANEL[] Panels
    {
        get { return new UI_PANEL[] { UI_PANEL.STAGESELECT_INFINITY_PANEL, UI_PANEL.STAGESELECT_BOOSTER_PANEL }; }
    }

    protected override UIStateManager.UI_ACTION StartAction
    {
        get { return UIStateManager.UI_ACTION.ACTION_NEXT_INFINITY; }
    }

    protected override void SendStart(Action<string, string> callBack)
    {
        Singleton<NetworkTableController>.instance.InfinityStageStart(UnitySingleton<DataManager>.instance.GETInfinityDifficulty.ToString(), callBack);
    }
}
