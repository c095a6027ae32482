using System;
using UnityEngine;

/// <summary>
/// Shared part of the stage-select modes (IStageSelectAction components on UIStageSelectPanel):
/// ShowPanel opens the mode's panels and makes the start button call GameStart; GameStart asks the
/// server to start the run and, once it answers RET_OK, closes the panels and moves the screen flow
/// on. A refusal goes to the stage-select panel's GamePlayFail.
/// </summary>
public abstract class DungeonBase : MonoBehaviour, IStageSelectAction
{
    protected abstract UI_PANEL[] Panels { get; }

    protected abstract UIStateManager.UI_ACTION StartAction { get; }

    protected abstract void SendStart(Action<string, string> callBack);

    public virtual void ShowPanel()
    {
        UIStageSelectPanel stagePanel = GetComponent<UIStageSelectPanel>();
        if (stagePanel != null)
            stagePanel.playGameCallBack = GameStart;

        for (int i = 0; i < Panels.Length; i++)
            UnitySingleton<UIManager>.instance.ShowPanel(Panels[i], false);
    }

    public void HidePanel()
    {
        for (int i = 0; i < Panels.Length; i++)
            UnitySingleton<UIManager>.instance.HidePanel(Panels[i]);
    }

    public void GameStart(GameObject go)
    {
        SendStart(StartCallBack);
    }

    protected virtual void StartCallBack(string ret_code, string data)
    {
        if (ret_code == "RET_OK")
        {
            HidePanel();
            UnitySingleton<AudioManager>.instance.StopBGM();
            UnitySingleton<UIStateManager>.instance.ActionEvent(StartAction);
        }
        else
        {
            UIStageSelectPanel stagePanel = GetComponent<UIStageSelectPanel>();
            if (stagePanel != null)
                stagePanel.GamePlayFail(data);
        }
    }
}
