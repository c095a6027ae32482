/*
 * Shows the shared popup panel through UIManager and fills it with header and body text, an
 * optional goods icon and value, and OK and Cancel handlers. The overloads differ in how the text
 * arrives: as DataManager text ids, as a TEXT value with an alignment, or as ready-made strings.
 * The first overload wires in this class's own handlers instead of the caller's. Each successful
 * call keeps the shown panel in popup, and SetDepth and the alignment overload act on that most
 * recent popup. SINGLE passes PopUpType.Message with no cancel handler; DOUBLE passes
 * PopUpType.None with the cancel handler.
 */
using UnityEngine;

public class PopupController : UnitySingleton<PopupController>
{
    /// <summary>
    /// The most recent panel returned by ShowPanel. It stays null until a ShowPopup call succeeds
    /// and keeps its old value when a later ShowPanel returns nothing.
    /// </summary>
    private UIPopUpPanel popup;

    /// <summary>
    /// A no-op before any popup has been shown. Otherwise it writes the depth directly to the
    /// popup's UIPanel component.
    /// </summary>
    public void SetDepth(int depth)
    {
        if (popup != null)
        {
           UIPanel panel = popup.GetComponent<UIPanel>();
           panel.depth = depth;
        }
    }

    /// <summary>
    /// Header and body are looked up by text id in DataManager. An empty goodsIconName, which is
    /// the default, picks YesOkOnly; any other value picks PurchaseResultOk. OK goes to
    /// PopupPanelOK, whose body is empty. In DOUBLE mode, Cancel goes to PopupPanelCancel, which
    /// quits the application.
    /// </summary>
    public void ShowPopup(
        POPUP_BUTTON_TYPE popupButtonType,
        int headerTextIndex,
        int bodyTextIndex,
        string goodsIconName = "",
        string goodsValue = "")
    {

		UIPanelBase panelBase = UnitySingleton<UIManager>.instance.ShowPanel(UI_PANEL.POPUP_PANEL);

		if(panelBase)
		{
		    popup = panelBase as UIPopUpPanel;

		    if (popup)
		    {
		        DataManager dataManager = UnitySingleton<DataManager>.instance;
		        string headerText = dataManager.GetText(headerTextIndex);
		        string bodyText = dataManager.GetText(bodyTextIndex);

                // A button type other than SINGLE or DOUBLE leaves the panel shown but without
                // SetData being called, and the same holds in the other overloads.
                switch (popupButtonType)
                {
                    case POPUP_BUTTON_TYPE.SINGLE:

                        // The data array is ordered header, body, icon name, goods value, and
                        // every overload builds it in that order.
                        popup.SetData(UIPopUpPanel.PopUpType.Message,
                            goodsIconName == string.Empty ? UIPopUpPanel.PopupPanelType.YesOkOnly : UIPopUpPanel.PopupPanelType.PurchaseResultOk,
                            PopupPanelOK, null, null, new object[] { headerText,
                                                                     bodyText,
                                                                     goodsIconName,
                                                                     goodsValue });
                        break;

                    case POPUP_BUTTON_TYPE.DOUBLE:

                        popup.SetData(UIPopUpPanel.PopUpType.None,
                            goodsIconName == string.Empty ? UIPopUpPanel.PopupPanelType.YesOkOnly : UIPopUpPanel.PopupPanelType.PurchaseResultOk,
                            PopupPanelOK, PopupPanelCancel, null, new object[] { headerText,
                                                                                 bodyText,
                                                                                 goodsIconName,
                                                                                 goodsValue });

                        break;
                }
            }
		}
	}

    /// <summary>
    /// Works like the text-id overload but with handlers supplied by the caller. id1 and id2
    /// default to 0, so ids that are left unset look up text 0.
    /// </summary>
    public void ShowPopup(POPUP_BUTTON_TYPE popupButtonType,
                          UIEventListener.VoidDelegate ok,
                          UIEventListener.VoidDelegate cancel,
                          int id1 = 0,
                          int id2 = 0,
                          string goodsIconName = "",
                          string goodsValue = "")
    {
		UIPanelBase panelBase = UnitySingleton<UIManager>.instance.ShowPanel(UI_PANEL.POPUP_PANEL);
		
		if(panelBase)
		{
		    popup = panelBase as UIPopUpPanel;

		    if (popup)
		    {
		        DataManager dataManager = UnitySingleton<DataManager>.instance;
		        string headerText = dataManager.GetText(id1);
		        string bodyText = dataManager.GetText(id2);

                switch (popupButtonType)
                {
                    case POPUP_BUTTON_TYPE.SINGLE:

                        popup.SetData(UIPopUpPanel.PopUpType.Message,
                            goodsIconName == string.Empty ? UIPopUpPanel.PopupPanelType.YesOkOnly : UIPopUpPanel.PopupPanelType.PurchaseResultOk,
                            ok, null, null, new object[] { headerText,
                                                           bodyText,
                                                           goodsIconName,
                                                           goodsValue });
                        break;

                    case POPUP_BUTTON_TYPE.DOUBLE:

                        popup.SetData(UIPopUpPanel.PopUpType.None,
                            goodsIconName == string.Empty ? UIPopUpPanel.PopupPanelType.YesOkOnly : UIPopUpPanel.PopupPanelType.PurchaseResultOk,
                            ok, cancel, null, new object[] { headerText,
                                                             bodyText,
                                                             goodsIconName,
                                                             goodsValue });
                        break;
                }
            }
		}
    }

    /// <summary>
    /// A text id as the body under the default header (text 0), the body aligned as asked.
    /// </summary>
    public void ShowPopup(POPUP_BUTTON_TYPE popupButtonType,
                          UIEventListener.VoidDelegate ok,
                          UIEventListener.VoidDelegate cancel,
                          TEXT_ALIGN_TYPE alignType,
                          TEXT bodyText)
    {
        // Reuses the id overload with header id 0 and the enum's numeric value as the body id,
        // then applies the alignment once that call returns.
        ShowPopup(popupButtonType, ok, cancel, 0, (int)bodyText);
        // The cast maps TEXT_ALIGN_TYPE onto NGUIText.Alignment by numeric value, so the values of
        // the two enums must correspond.
        if (popup)
            popup.ExplanationLabel.alignment = (NGUIText.Alignment)alignType;
    }

    /// <summary>
    /// Takes the header and body as ready-made strings and skips the DataManager lookup; otherwise
    /// it matches the overload above.
    /// </summary>
    public void ShowPopup(POPUP_BUTTON_TYPE popupButtonType,
                          UIEventListener.VoidDelegate ok,
                          UIEventListener.VoidDelegate cancel,
                          string headerText,
                          string bodyText,
                          string goodsIconName = "",
                          string goodsValue = "")
    {
		UIPanelBase panelBase = UnitySingleton<UIManager>.instance.ShowPanel(UI_PANEL.POPUP_PANEL);
		
		if(panelBase)
		{
		    popup = panelBase as UIPopUpPanel;

		    if (popup)
		    {
                switch (popupButtonType)
                {
                    case POPUP_BUTTON_TYPE.SINGLE:

                        popup.SetData(UIPopUpPanel.PopUpType.Message,
                            goodsIconName == string.Empty ? UIPopUpPanel.PopupPanelType.YesOkOnly : UIPopUpPanel.PopupPanelType.PurchaseResultOk,
                            ok, null, null, new object[] { headerText,
                                                           bodyText,
                                                           goodsIconName,
                                                           goodsValue });
                        break;

                    case POPUP_BUTTON_TYPE.DOUBLE:

                        popup.SetData(UIPopUpPanel.PopUpType.None,
                            goodsIconName == string.Empty ? UIPopUpPanel.PopupPanelType.YesOkOnly : UIPopUpPanel.PopupPanelType.PurchaseResultOk,
                            ok, cancel, null, new object[] { headerText,
                                                             bodyText,
                                                             goodsIconName,
                                                             goodsValue });
                        break;
                }
            }
		}
    }

    private void PopupPanelOK(GameObject go)
    {
    }

    /// <summary>
    /// Serves as the Cancel handler for the first ShowPopup overload, so declining a DOUBLE popup
    /// there ends the application.
    /// </summary>
    private void PopupPanelCancel(GameObject go)
    {
        Application.Quit();
    }
}
