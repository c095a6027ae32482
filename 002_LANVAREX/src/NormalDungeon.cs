using System;
using System.Collections.Generic;
using LANVAREX;

/// <summary>
/// Normal stages: the friend ranking and the one-use booster panel; the start spends the stage's
/// mandu (stage_start) with the bought boosters (not those won by an ad); the run applies all chosen.
/// </summary>
public class NormalDungeon : DungeonBase
{
    private List<string> boosters = new List<string>();

    protected override UI_PANEL[] Panels
    {
        get { return new UI_PANEL[] { UI_PANEL.STAGESELECT_NORMAL_PANEL, UI_PANEL.STAGESELECT_BOOSTER_PANEL }; }
    }

    protected override UIStateManager.UI_ACTION StartAction
    {
        get { return UIStateManager.UI_ACTION.ACTION_NEXT; }
    }

    protected override void SendStart(Action<string, string> callBack)
    {
        boosters.Clear();
        UIStageSelectThumBoosterPanel boosterPanel = UnitySingleton<UIManager>.instance.GetPanel(UI_PANEL.STAGESELECT_BOOSTER_PANEL) as UIStageSelectThumBoosterPanel;
        if (boosterPanel != null)
            boosters.AddRange(boosterPanel.GETBoosterItemBuyList);

        DataManager dataManager = UnitySingleton<DataManager>.instance;
        Singleton<NetworkTableController>.instance.StageStart(dataManager.GetChangedStageIndex(dataManager.Chapter, dataManager.Stage), boosterPanel != null && boosterPanel.GETIsAdsState ? new string[0] : boosters.ToArray(), "0", callBack);
    }

    protected override void StartCallBack(string ret_code, string data)
    {
        if (ret_code == "RET_OK")
        {
            List<ThumBoosterType> thumBoosters = UnitySingleton<InGamePlayManager>.instance.GETThumBoosterList;
            thumBoosters.Clear();
            for (int i = 0; i < boosters.Count; i++)
                thumBoosters.Add(UtilManager.StringToEnum<ThumBoosterType>(boosters[i]));
        }
        base.StartCallBack(ret_code, data);
    }
}
