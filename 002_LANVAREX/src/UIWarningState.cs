/*
 * UI state that shows the warning panel on enter, and on leave hides it before the base leave
 * runs.
 */
using UnityEngine;

public class UIWarningState : UIStateBase {

    public override void OnEnter(System.Action callback) {
        base.OnEnter(callback);
        UnitySingleton<UIManager>.instance.ShowPanel(UI_PANEL.WARNING_PANEL, true);
    }

    public override void OnLeave(System.Action callback) {
        UnitySingleton<UIManager>.instance.HidePanel(UI_PANEL.WARNING_PANEL);
        base.OnLeave(callback);
    }
}
