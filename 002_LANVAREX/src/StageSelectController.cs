/*
 * Caches the stage select panel so that SetGamePlayMandu can write the mandu count into its
 * display. A non-null argument is stored directly, while null falls back to the panel UIManager
 * already holds. SetUIStageSelectPanel must have stored a panel before SetGamePlayMandu runs,
 * because that method dereferences the panel without a check.
 */
using UnityEngine;

public class StageSelectController : UnitySingleton<StageSelectController>
{
    UIStageSelectPanel uiStageSelectPanel;

    #region Stage Method

    public void SetUIStageSelectPanel(UIStageSelectPanel stageSelectPanel)
    {
        if (stageSelectPanel != null) { uiStageSelectPanel = stageSelectPanel; return; }

        UIPanelBase panelBase = UnitySingleton<UIManager>.instance.GetPanel(UI_PANEL.STAGESELECT_PANEL);

        if (panelBase)
        {
            uiStageSelectPanel = panelBase as UIStageSelectPanel;
        }
    }

    public void SetGamePlayMandu(int number)
    {
        uiStageSelectPanel.GETStageSelectDisplayPanel.SetUseMandu(number.ToString());
    }
    #endregion

    protected override void OnDestroy()
    {
        base.OnDestroy();

        if (uiStageSelectPanel != null)
        {
            uiStageSelectPanel = null;
        }
    }
}
