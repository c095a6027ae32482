/*
 * UI state that loads the experience scene, then shows the map name panel and starts loading all
 * resources.
 */
using UnityEngine;

public class UIExperienceState : UIStateBase
{
    /// <summary>
    /// Stays null until the scene load callback or OnResponseObjects sets it. While it is null,
    /// OnLeave skips PlayEndEvent.
    /// </summary>
    UIMapNamePanel mapNamePanel;

    public override void OnEnter(System.Action callback)
    {
        base.OnEnter(callback);
        UnitySingleton<UtilManager>.instance.LoadLevel("ExperienceScene", () =>
        {
            mapNamePanel = UnitySingleton<UIManager>.instance.ShowPanel(UI_PANEL.MAPNAME_PANEL, true) as UIMapNamePanel;
            ResourcesLoad.instance.ResourcesLoadAll();
        });
    }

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
