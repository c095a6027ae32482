/*
 * UI state for gameplay. It shows the main game panel, prepares the player's damage text display,
 * turns on the tk2d camera with FitVisible scaling, and enables multi-touch on the UI camera.
 */
using UnityEngine;
using System;
using System.Collections;

public class UIMainGameState : UIStateBase {

    public override void OnEnter(System.Action callback) {
        base.OnEnter(callback);
        UnitySingleton<UIManager>.instance.ShowPanel(UI_PANEL.MAINGAME_PANEL, false);

        // Adds an initial entry to the damage text. If the player or its display is not ready, any
        // exception hands the same call to a coroutine instead.
        try
        {
            UnitySingleton<InGamePlayManager>.instance.GetPlayer.GetDisplayDamaged.GetText.Add
                (1, Color.white, 0.1f, default(Color), default(Color));
        }
        catch
        {
            StartCoroutine("SetDisplayDamageHud");
        }

        UnitySingleton<TK2DHelper>.instance.TK2DCameraController(
            LANVAREX.TK2DCameraSwitch.ON);

        if(UnitySingleton<TK2DHelper>.instance.GetTk2dCamera() != null)
        {
            UnitySingleton<TK2DHelper>.instance.GetTk2dCamera().CurrentResolutionOverride.autoScaleMode
                = tk2dCameraResolutionOverride.AutoScaleMode.FitVisible;
        }

        // Multi-touch is on only during play; the result state turns it off again.
        GameObject uiCamera = UnitySingleton<UIManager>.instance.UICamera;
        if (uiCamera)
        {
            UICamera uiCameraScript = uiCamera.GetComponent<UICamera>();
            if (uiCameraScript)
            {
                uiCameraScript.allowMultiTouch = true;
            }
        }
    }

    /// <summary>
    /// Polls each frame until the player and its damage display exist, then adds the entry. It
    /// gives up if the text holder is null.
    /// </summary>
    IEnumerator SetDisplayDamageHud()
    {
        while (UnitySingleton<InGamePlayManager>.instance.GetPlayer == null)
        {
            yield return null;
        }

        while (UnitySingleton<InGamePlayManager>.instance.GetPlayer.GetDisplayDamaged == null)
        {
            yield return null;
        }

        if(UnitySingleton<InGamePlayManager>.instance.GetPlayer.GetDisplayDamaged.GetText == null)
        {
            yield break;
        }

        UnitySingleton<InGamePlayManager>.instance.GetPlayer.GetDisplayDamaged.GetText.Add
                (1, Color.white, 0.1f, default(Color), default(Color));
    }


    public override void OnLeave(System.Action callback) {

        base.OnLeave(callback);
    }
}
