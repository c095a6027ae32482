/*
 * UI state that shows the map name panel and calls ResourcesLoadAll right away, with no scene
 * load. It plays the panel's end event when left.
 */
using UnityEngine;

public class UIGuerrillaState : UIStateBase
{
    UIMapNamePanel mapNamePanel;

    public override void OnEnter(System.Action callback)
    {
        base.OnEnter(callback);

        mapNamePanel = UnitySingleton<UIManager>.instance.ShowPanel(UI_PANEL.MAPNAME_PANEL, true) as UIMapNamePanel;
        ResourcesLoad.instance.ResourcesLoadAll();
    }

    /// <summary>
    /// Repeats the OnEnter steps and reassigns mapNamePanel.
    /// </summary>
    void OnResponseObjects()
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
