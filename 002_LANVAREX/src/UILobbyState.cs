/*
 * UI state that loads the lobby scene and shows the lobby panel. Until the tutorial is fully
 * cleared, it also shows the tutorial panel. It then runs a collector coroutine that frees memory
 * every 5 seconds. OnLeave sets a flag and stops the coroutine before hiding the lobby panels, so
 * the collector ends even mid-wait.
 */
using UnityEngine;
using System;
using System.Collections;

public class UILobbyState : UIStateBase {

    /// <summary>
    /// True from OnLeave until the next OnEnter. The collector checks it before and after each
    /// wait.
    /// </summary>
    bool isLobbyStateLeave;

    public override void OnEnter(System.Action callback)
    {
        base.OnEnter(callback);
        isLobbyStateLeave = false;

        UnitySingleton<UtilManager>.instance.LoadLevel("LobbyScene", () =>
        {
            UnitySingleton<UIManager>.instance.ShowPanel(UI_PANEL.LOBBY_PANEL, false);
            // A stored value of 0 means the tutorial is not yet all cleared.
            if (CustomPlayerPrefs.GetIntData(LANVAREX.TutorialKey.TutorialAllClear) == 0)
            {
                UnitySingleton<UIManager>.instance.ShowPanel(UI_PANEL.TUTORIAL_PANEL, false);
            }

            UnitySingleton<UIManager>.instance.LoadingPanelHide();
            StartCoroutine("LobbyCollector");
        });
    }

    void OnResponseResource()
    {
        UnitySingleton<UIManager>.instance.ShowPanel(UI_PANEL.LOBBY_PANEL, false);
        if (CustomPlayerPrefs.GetIntData(LANVAREX.TutorialKey.TutorialAllClear) == 0)
        {
            UnitySingleton<UIManager>.instance.ShowPanel(UI_PANEL.TUTORIAL_PANEL, false);
        }
        UnitySingleton<UIManager>.instance.LoadingPanelHide();
        StartCoroutine("LobbyCollector");
    }

    public override void OnLeave(System.Action callback) 
    {
        isLobbyStateLeave = true;
        StopCoroutine("LobbyCollector");

        if (UnitySingleton<DataManager>.instance.Chapter == 0)
        {
            UnitySingleton<UIManager>.instance.HidePanel(UI_PANEL.TUTORIAL_PANEL);
        }

        UnitySingleton<UIManager>.instance.HidePanel(UI_PANEL.LOBBY_PANEL);
        UnitySingleton<UIManager>.instance.HidePanel(UI_PANEL.GOODS_PANEL);
        UnitySingleton<UIManager>.instance.HidePanel(UI_PANEL.NICK_NAME_PANEL);
        UnitySingleton<UIManager>.instance.HidePanel(UI_PANEL.CHARACTERSHOP_PANEL);
        UnitySingleton<UIManager>.instance.HidePanel(UI_PANEL.TODAY_QUEST_PANEL);

        base.OnLeave(callback);
    }

    /// <summary>
    /// Forces a garbage collection, unloads unused assets, waits 5 s, then restarts itself by name.
    /// Because it restarts by name, the string-based StopCoroutine in OnLeave can stop the chain.
    /// </summary>
    IEnumerator LobbyCollector()
    {
        if (isLobbyStateLeave)
        {
            yield break;
        }

        GC.Collect();
        Resources.UnloadUnusedAssets();

        yield return new WaitForSeconds(5f);

        if (isLobbyStateLeave)
        {
            yield break;
        }
        StartCoroutine("LobbyCollector");
    }
}
