/*
 * UI state for the end of a game. It shows the result panel, asks it for the game result, and
 * disables multi-touch. On leave, it frees in-game objects, turns off the tk2d camera and hides
 * the game panels.
 */
using UnityEngine;

public class UIResultState : UIStateBase {
    
    public override void OnEnter(System.Action callback) {
        base.OnEnter(callback);
        UIPanelBase result = UnitySingleton<UIManager>.instance.ShowPanel(UI_PANEL.RESULT_PANEL,false);
        if(result)
        {
            // The cast and the checks skip the request if the panel is missing or of another type.
            UIGameResultPanel resultPanel = result as UIGameResultPanel;
            if(resultPanel)
            {
                resultPanel.RequestGameResult(false);
            }
        }

        GameObject uiCamera = UnitySingleton<UIManager>.instance.UICamera;
        if (uiCamera)
        {
            UICamera uiCameraScript = uiCamera.GetComponent<UICamera>();
            if (uiCameraScript)
            {
                uiCameraScript.allowMultiTouch = false;
            }
        }
    }

    public override void OnLeave(System.Action callback) {

        // In-game objects are released before the camera is switched off and the panels are
        // hidden.
        UnitySingleton<InGamePlayManager>.instance.ReleaseObjectFromMemory();
        UnitySingleton<TK2DHelper>.instance.TK2DCameraController(
                LANVAREX.TK2DCameraSwitch.OFF);

        UnitySingleton<UIManager>.instance.HidePanel(UI_PANEL.BLACK_BACKGROUND_PANEL);
        UnitySingleton<UIManager>.instance.HidePanel(UI_PANEL.MAINGAME_PANEL);
        UnitySingleton<UIManager>.instance.HidePanel(UI_PANEL.RESULT_PANEL);                   

        base.OnLeave(callback);
    }
}
