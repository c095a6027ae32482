using UnityEngine;

/// <summary>
/// Boss-dungeon entry: shows the map-name panel and loads the run's resources, as the guerrilla state does.
/// </summary>
public class UIBossState : UIStateBase
{
    UIMapNamePanel mapNamePanel;

    public override void OnEnter(System.Action callback)
    {
        base.OnEnter(callback);

        mapNamePanel = UnitySingleton<UIManager>.instance.ShowPanel(UI_PANEL.MAPNAME_PANEL, true) as UIMapNamePanel;
        ResourcesLoad.instance.ResourcesLoadAll();
    }

    public override void OnLeave(System.Action callback)
    {
        if (mapNamePanel != null)
        {
            mapNamePanel.PlayEndEvent();
        }

        base.OnLeave(callback);
    }
}
