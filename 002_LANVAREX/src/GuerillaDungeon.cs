/*
 * Sets up the guerrilla run on DungeonBase's overrides. After the base panel display, it switches
 * the shared event panel to guerrilla mode. Its start request carries the stored guerrilla stage
 * index as a string.
 */
using System;
using LANVAREX;

/// <summary>
/// Guerrilla (day) dungeon: the event-dungeon panel set to this mode; the start sends the chosen
/// stage (stage_day_start).
/// </summary>
public class GuerillaDungeon : DungeonBase
{
    protected override UI_PANEL[] Panels
    {
        get { return new UI_PANEL[] { UI_PANEL.STAGESELECT_EVENT_PANEL }; }
    }

    protected override UIStateManager.UI_ACTION StartAction
    {
        get { return UIStateManager.UI_ACTION.ACTION_NEXT_GUERRILLA; }
    }

    public override void ShowPanel()
    {
        base.ShowPanel();
        // The as-cast gives null when the panel is missing or of another type, and then no mode is
        // set.
        UIStageSelectEventPanel eventPanel = UnitySingleton<UIManager>.instance.GetPanel(UI_PANEL.STAGESELECT_EVENT_PANEL) as UIStageSelectEventPanel;
        if (eventPanel != null)
            eventPanel.SetEventPanel(GameMode.Guerrilla);
    }

    protected override void SendStart(Action<string, string> callBack)
    {
        Singleton<NetworkTableController>.instance.EventDungeonStart(UnitySingleton<DataManager>.instance.GETGuerillaDungeonStageIndex.ToString(), callBack);
    }
}
