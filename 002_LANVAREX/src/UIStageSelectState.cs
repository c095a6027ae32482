/*
 * UI state that loads the stage select scene and shows the stage select panel. Until the tutorial
 * is fully cleared, it also shows the tutorial panel. It then runs a collector coroutine every 5
 * seconds. OnLeave sets the leave flag and stops the coroutine by name before hiding the stage
 * select, display, goods and nickname panels.
 */
using UnityEngine;
using System.Collections;

public class UIStageSelectState : UIStateBase {
    /// <summary>
    /// Set true in OnLeave and false in OnEnter. The collector checks it before collecting and
    /// after its wait.
    /// </summary>
    bool isStageSelectStateLeave;

    public override void OnEnter(System.Action callback)
    {
        base.OnEnter(callback);
        isStageSelectStateLeave = false;

        UnitySingleton<UtilManager>.instance.LoadLevel("StageSelectScene", () =>
        {
            UnitySingleton<UIManager>.instance.ShowPanel(UI_PANEL.STAGESELECT_PANEL, false);
            if (CustomPlayerPrefs.GetIntData(LANVAREX.TutorialKey.TutorialAllClear) == 0)
            {
                UnitySingleton<UIManager>.instance.ShowPanel(UI_PANEL.TUTORIAL_PANEL, false);
            }            

            UnitySingleton<UIManager>.instance.LoadingPanelHide();
            StartCoroutine("StageSelectCollector");
        });
    }

    void OnResponseResource()
    {
        UnitySingleton<UIManager>.instance.ShowPanel(UI_PANEL.STAGESELECT_PANEL, false);
        if (CustomPlayerPrefs.GetIntData(LANVAREX.TutorialKey.TutorialAllClear) == 0)
        {
            UnitySingleton<UIManager>.instance.ShowPanel(UI_PANEL.TUTORIAL_PANEL, false);
        }
        UnitySingleton<UIManager>.instance.LoadingPanelHide();
        StartCoroutine("StageSelectCollector");
    }

    public override void OnLeave(System.Action callback)
    {
        isStageSelectStateLeave = true;
        StopCoroutine("StageSelectCollector");

        // The tutorial panel is hidden here only when the chapter is 0.
        if (UnitySingleton<DataManager>.instance.Chapter == 0)
        {
            UnitySingleton<UIManager>.instance.HidePanel(UI_PANEL.TUTORIAL_PANEL);
        }

        UnitySingleton<UIManager>.instance.HidePanel(UI_PANEL.STAGESELECT_DISPLAY_PANEL);
        UnitySingleton<UIManager>.instance.HidePanel(UI_PANEL.STAGESELECT_PANEL);
        UnitySingleton<UIManager>.instance.HidePanel(UI_PANEL.GOODS_PANEL);
        UnitySingleton<UIManager>.instance.HidePanel(UI_PANEL.NICK_NAME_PANEL);
        base.OnLeave(callback);
    }

    /// <summary>
    /// Each run forces a garbage collection, unloads unused assets, waits 5 s and starts itself
    /// again by name.
    /// </summary>
    IEnumerator StageSelectCollector()
    {
        if (isStageSelectStateLeave)
        {
            yield break;
        }

        System.GC.Collect();
        Resources.UnloadUnusedAssets();

        yield return new WaitForSeconds(5f);

        if (isStageSelectStateLeave)
        {
            yield break;
        }
        StartCoroutine("StageSelectCollector");
    }
}
