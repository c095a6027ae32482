/*
 * UI state that shows the small loading panel on enter and hides it on leave.
 */
using UnityEngine;

public class UILittleLoadingState : UIStateBase {

    public override void OnEnter(System.Action callback) {
        base.OnEnter(callback);
        UnitySingleton<UIManager>.instance.ShowPanel(UI_PANEL.LITTLE_LOADING_PANEL, true);
    }

    public override void OnLeave(System.Action callback) {

        UnitySingleton<UIManager>.instance.HidePanel(UI_PANEL.LITTLE_LOADING_PANEL);
        base.OnLeave(callback);
    }
}
