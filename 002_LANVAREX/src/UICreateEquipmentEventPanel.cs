using NetworkPacketProtocol;

/// <summary>
/// Shown when an item has been made: it opens the result popup, and goes with it.
/// </summary>
public class UICreateEquipmentEventPanel : UIPanelBase
{
	public UICreateEquipmentPopupPanel createEquipmentPopup { get; private set; }

	public void Play(CUserInvenList madeItem)
	{
		createEquipmentPopup = UnitySingleton<UIManager>.instance.ShowPanel(UI_PANEL.CREATE_EQUIP_POPUP_PANEL, false) as UICreateEquipmentPopupPanel;
		if (createEquipmentPopup)
			createEquipmentPopup.SetResult(madeItem, () => UnitySingleton<UIManager>.instance.HidePanel(UI_PANEL.CREATE_EQUIP_EVENT_PANLL));
	}
}
