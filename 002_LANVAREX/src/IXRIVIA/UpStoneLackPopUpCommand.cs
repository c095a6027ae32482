/*
 * Excute shows the shared popup panel with two texts looked up by id and sets OkChargeUpStone as
 * its OK callback, which opens the cash shop at the UPSTONE item type. If the panel is missing or
 * not a UIPopUpPanel, nothing is set. The base Command result is returned in every case.
 */
using UnityEngine;

namespace IXRIVIA
{
    /// <summary>
    /// 강화석이 부족할때 충전 팝업을 띄운다.
    /// </summary>
    public class UpStoneLackPopUpCommand : Command
    {
        public override bool Excute()
        {
            UIPanelBase panel = UnitySingleton<UIManager>.instance.ShowPanel(UI_PANEL.POPUP_PANEL, false);
            if (panel)
            {
                UIPopUpPanel popUpPanel = panel as UIPopUpPanel;
                if (popUpPanel)
                {
                    DataManager dataManager = UnitySingleton<DataManager>.instance;
                    popUpPanel.SetData(UIPopUpPanel.PopUpType.None, UIPopUpPanel.PopupPanelType.Network, OkChargeUpStone, null, null,
                                       new object[] { dataManager.GetText(13005100), dataManager.GetText(13000102) });
                }
            }
            return base.Excute();
        }

        void OkChargeUpStone(GameObject go)
        {
            Singleton<LobbyController>.instance.OpenCashShop(LANVAREX.MarketItemType.UPSTONE, false);
        }
    }
}
