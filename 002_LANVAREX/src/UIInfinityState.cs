/*
 * Same flow as the guerrilla state. On enter, it shows the map name panel and calls
 * ResourcesLoadAll without a scene change. On leave, it plays the panel's end event if the panel
 * was obtained.
 */
using UnityEngine;

public class UIInfinityState : UIStateBase
{
    UIMapNamePanel mapNamePanel;

    public override void OnEnter(System.Action callback)
    {
        base.OnEnter(callback);

        mapNamePanel = UnitySingleton<UIManager>.instance.ShowPanel(UI_PANEL.MAPNAME_PANEL, true) as UIMapNamePanel;
        ResourcesLoad.instance.ResourcesLoadAll();
    }

    void OnResponseResource()
    {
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
