/*
 * Shows the shared popup panel with two DataManager texts and OkChargeMoney as a handler, which
 * opens the LobbyController's cash shop at the MONEY items. Excute returns the base Command's
 * result whether or not the popup appeared.
 */
using UnityEngine;

namespace IXRIVIA
{
    /// <summary>
    /// Shows the charge popup when money runs short.
    /// </summary>
    public class MoneyLackPopUpCommand : Command
    {
        public override bool Excute()
        {
            UIPanelBase panel = UnitySingleton<UIManager>.instance.ShowPanel(UI_PANEL.POPUP_PANEL, false);
            if (panel)
            {
                UIPopUpPanel popUpPanel = panel as UIPopUpPanel;
                // If the panel shown is not a UIPopUpPanel, the as-cast gives null and no data is
                // set.
                if (popUpPanel)
                {
                    DataManager dataManager = UnitySingleton<DataManager>.instance;
                    popUpPanel.SetData(UIPopUpPanel.PopUpType.None, UIPopUpPanel.PopupPanelType.Network, OkChargeMoney, null, null,
                                       new object[] { dataManager.GetText(13000054), dataManager.GetText(13000013) });
                }
            }
            return base.Excute();
        }

        /// <summary>
        /// Opens the cash shop at the MONEY items.
        /// </summary>
        void OkChargeMoney(GameObject go)
        {
            Singleton<LobbyController>.instance.OpenCashShop(LANVAREX.MarketItemType.MONEY, false);
        }
    }
}
