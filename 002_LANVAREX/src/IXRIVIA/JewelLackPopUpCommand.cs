/*
 * Shows the shared popup panel with two DataManager texts and OkChargeJewel as a handler, which
 * opens the LobbyController's cash shop at the JEWEL items. Excute returns the base Command's
 * result whether or not the popup appeared.
 */
using UnityEngine;

namespace IXRIVIA
{
    /// <summary>
    /// Shows the charge popup when jewels run short.
    /// </summary>
    public class JewelLackPopUpCommand : Command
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
                    popUpPanel.SetData(UIPopUpPanel.PopUpType.None, UIPopUpPanel.PopupPanelType.Network, OkChargeJewel, null, null,
                                       new object[] { dataManager.GetText(13100100), dataManager.GetText(13000048) });
                }
            }
            return base.Excute();
        }

        /// <summary>
        /// Opens the cash shop at the JEWEL items.
        /// </summary>
        void OkChargeJewel(GameObject go)
        {
            Singleton<LobbyController>.instance.OpenCashShop(LANVAREX.MarketItemType.JEWEL, false);
        }
    }
}
