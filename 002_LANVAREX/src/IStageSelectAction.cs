/*
 * Stage-select contract: show or hide its panel, and start a game given a Unity GameObject.
 */
using UnityEngine;

public interface IStageSelectAction
{
    void ShowPanel();

    void HidePanel();

    void GameStart(GameObject go);
}
