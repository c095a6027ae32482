/*
 * UI state that loads the login scene, shows the title panel and hides the loading panel. On
 * leave, it resets and hides the title panel.
 */
using UnityEngine;

public class UILoginState : UIStateBase {

    UIPanelBase titlePanelBase;

    public override void OnEnter(System.Action callback) {
        base.OnEnter(callback);
        UnitySingleton<UtilManager>.instance.LoadLevel("LoginScene", () =>
        {
            UnitySingleton<UIManager>.instance.ShowPanel(UI_PANEL.TITLE_PANEL, true);
            UnitySingleton<UIManager>.instance.LoadingPanelHide();
        });
    }

    /// <summary>
    /// Does the same as the load callback in OnEnter.
    /// </summary>
    void OnResponseResource()
    {
        UnitySingleton<UIManager>.instance.ShowPanel(UI_PANEL.TITLE_PANEL, true);
        UnitySingleton<UIManager>.instance.LoadingPanelHide();
    }

    public override void OnLeave(System.Action callback) 
    {                
        MomoryReset(titlePanelBase);
        UnitySingleton<UIManager>.instance.HidePanel(UI_PANEL.TITLE_PANEL);

        base.OnLeave(callback);
    }
}
