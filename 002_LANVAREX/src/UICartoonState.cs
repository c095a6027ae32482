/*
 * UI state that loads the cartoon scene and shows the cartoon panel once loading finishes. It
 * hides the panel again on leave.
 */
using UnityEngine;

public class UICartoonState : UIStateBase
{
    public override void OnEnter(System.Action callback)
    {
        base.OnEnter(callback);

        UnitySingleton<UtilManager>.instance.LoadLevel("CartoonScene", () =>
        {
            UnitySingleton<UIManager>.instance.ShowPanel(UI_PANEL.CARTOON_PANEL, false);
       });
    }

    /// <summary>
    /// Does the same as the load callback in OnEnter.
    /// </summary>
    void OnResponseResource()
    {
        UnitySingleton<UIManager>.instance.ShowPanel(UI_PANEL.CARTOON_PANEL, false);
    }

    public override void OnLeave(System.Action callback)
    {
        UnitySingleton<UIManager>.instance.HidePanel(UI_PANEL.CARTOON_PANEL);
        base.OnLeave(callback);
    }
}
