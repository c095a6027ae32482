/*
 * Shows the result of equipment making. SetResult reads the server's inventory row, looks the
 * weapon or armor up in the data tables at its level, and fills the item slot and the name label.
 * It also keeps the close callback for the OK tap. OK clears the lobby's making state, moves an
 * unfinished tutorial on, runs that callback and then hides the popup.
 */
using UnityEngine;
using System;
using LANVAREX;
using NetworkPacketProtocol;

/// <summary>
/// The made item (icon, grade, star, level and name); OK closes it and ends the making.
/// </summary>
public class UICreateEquipmentPopupPanel : UIPanelBase
{
	public InventoryItem resultItem;
	public UILabel itemName;
	public GameObject okButton;
	public UILabel okButtonName;

	/// <summary>
	/// Set by SetResult and run once on OK; it may be null.
	/// </summary>
	private Action closed;

	public override void Awake_Init()
	{
		base.Awake_Init();
		Singleton<LobbyController>.instance.SetCreateEquipPopupPanelCache(this);
		UIEventListener.Get(okButton).onClick = OkClick;
	}

	public void SetResult(CUserInvenList item, Action closeAction)
	{
		DataManager dm = UnitySingleton<DataManager>.instance;
		closed = closeAction;
		int id = Convert.ToInt32(item.item_id), level = Convert.ToInt32(item.level);
		InventoryType type = (InventoryType)Convert.ToInt32(item.inven_type);
		// Every type other than WEAPON is looked up as armor.
		if (type == InventoryType.WEAPON)
		{
			TableWeapon w = dm.GetWeaponInfo(id, level);
			// The grade sprite is built from the table row, e.g. grade 3 gives "grade_3".
			resultItem.SetItem(type, id, Convert.ToInt32(item.inven_idx), level, w.gradeStar, w.iconName, string.Format("grade_{0}", w.grade));
			itemName.text = dm.GetWeaponTxtName(w.text4);
		}
		else
		{
			TableArmor a = dm.GetArmorInfo(id, level);
			resultItem.SetItem(type, id, Convert.ToInt32(item.inven_idx), level, a.gradeStar, a.iconName, string.Format("grade_{0}", a.grade));
			itemName.text = dm.GetArmorTxtName(a.text5);
		}
	}

	void OkClick(GameObject go)
	{
		Singleton<LobbyController>.instance.GETIsCreateEquipState = false;
		if (CustomPlayerPrefs.GetIntData(TutorialKey.TutorialAllClear) == 0)
			Singleton<LobbyController>.instance.GETTutorialPanel.ClickedFingerPoint();
		if (closed != null)
			closed();
		UnitySingleton<UIManager>.instance.HidePanel(UI_PANEL.CREATE_EQUIP_POPUP_PANEL);
	}
}
