using System;
using System.Collections.Generic;
using LANVAREX;
using NetworkPacketProtocol;

/// <summary>
/// The smithy: the list of weapons and armors to make, the chosen one's info with its create
/// button, and in the centre the materials it needs (owned / needed). Opening merges the stuff
/// stacks (user_inven_merging), and choosing an item merges its materials' stacks (user_inven_plus),
/// so each material is one stack; making sends weapon_create or armor_create with those stacks, then
/// the event panel shows what was made and the materials are read again.
/// </summary>
public class UICreateEquipmentPanel : UIPanelBase
{
	public static string setCenterStuffItemList = "setCenterStuffItemList";

	public UICreateEquipmentListPanel equipmentListPanel;
	public UICreateEquipmentInfoPanel equipmentInfoPanel;
	public UILabel stuffInfo;
	public UICreateEquipmentEventPanel equipmentEventPanel { get; private set; }

	private List<int> stuffIds = new List<int>();
	private List<int> stuffNeeds = new List<int>();

	public override void Awake_Init()
	{
		base.Awake_Init();
		Singleton<CommandManager>.instance.Add(setCenterStuffItemList, new PanelCommand(args => SetCenterStuff((string)args[0], (int)args[1])));
	}

	public override void Init()
	{
		base.Init();
		Singleton<NetworkTableController>.instance.UserInvenMerging((ret_code, data) => ShowStuff());
		// As the gacha's opening does, the tutorial moves on to its next step.
		if (CustomPlayerPrefs.GetIntData(TutorialKey.TutorialAllClear) == 0)
			Singleton<LobbyController>.instance.GETTutorialPanel.ClickedFingerPoint();
	}

	bool SetCenterStuff(string invenType, int itemId)
	{
		stuffIds.Clear();
		stuffNeeds.Clear();
		if (invenType == UtilManager.EnumToString<InventoryType>(InventoryType.WEAPON))
		{
			foreach (TableWeaponMaterial m in UnitySingleton<DataManager>.instance.GetCreateWeaponStuffList(itemId))
			{
				stuffIds.Add(m.meterial);
				stuffNeeds.Add(m.materialValue);
			}
		}
		else
		{
			foreach (TableArmorMaterial m in UnitySingleton<DataManager>.instance.GetCreateArmorStuffList(itemId))
			{
				stuffIds.Add(m.meterial);
				stuffNeeds.Add(m.materialValue);
			}
		}
		ShowStuff();
		UnitySingleton<NetworkTableHelper>.instance.GetCreateEquipmentItemIndexs(stuffIds.ToArray(), stuffNeeds.ToArray());
		return true;
	}

	void ShowStuff()
	{
		string text = string.Empty;
		for (int i = 0; i < stuffIds.Count; i++)
		{
			int owned = 0;
			foreach (CUserInvenList item in UnitySingleton<NetworkTableHelper>.instance.GetInventoryItems())
				if (item.item_id == stuffIds[i].ToString())
					owned += Convert.ToInt32(item.amount);
			text += string.Format("{0} {1}/{2}\n", UnitySingleton<DataManager>.instance.GetStuffTxtName(stuffIds[i]), owned, stuffNeeds[i]);
		}
		stuffInfo.text = text;
	}

	/// <summary>
	/// Sends the make request with, for each material, the stack that holds enough of it.
	/// </summary>
	public void Create(InventoryType invenType, int sendKey)
	{
		List<int> indexes = new List<int>();
		for (int i = 0; i < stuffIds.Count; i++)
		{
			CUserInvenList stack = UnitySingleton<NetworkTableHelper>.instance.GetInventoryItems().Find(
				x => x.item_id == stuffIds[i].ToString() && Convert.ToInt32(x.amount) >= stuffNeeds[i]);
			if (stack != null)
				indexes.Add(Convert.ToInt32(stack.inven_idx));
		}
		Singleton<LobbyController>.instance.GETIsCreateEquipState = true;
		Singleton<NetworkTableController>.instance.UserCreateEquip(invenType, sendKey.ToString(), indexes.ToArray(), CreateCallBack);
	}

	void CreateCallBack(string ret_code, string data)
	{
		if (ret_code != "RET_OK")
		{
			Singleton<LobbyController>.instance.GETIsCreateEquipState = false;
			// As the card merge shows a refusal: a money shortage offers the money shop.
			if (data.Contains("E_MONEY_LACK"))
				UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.DOUBLE, go => Singleton<LobbyController>.instance.OpenCashShop(MarketItemType.MONEY), null, 13000054, 13000013);
			else
				UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.SINGLE, null, null, 0, 13000273);
			return;
		}
		Singleton<CommandManager>.instance.Excute(UIGoodsPanel.goodsPanelFlush);
		Singleton<NetworkTableController>.instance.UserInvenMerging((r, d) => ShowStuff());
		equipmentEventPanel = UnitySingleton<UIManager>.instance.ShowPanel(UI_PANEL.CREATE_EQUIP_EVENT_PANLL, false) as UICreateEquipmentEventPanel;
		if (equipmentEventPanel)
			equipmentEventPanel.Play(UnitySingleton<NetworkTableHelper>.instance.GetCreateEquipmentEquipResult);
		// In the tutorial the made armour joins the tutorial inventory (as the gacha's card does), and
		// the next step points at the result's OK.
		if (CustomPlayerPrefs.GetIntData(TutorialKey.TutorialAllClear) == 0)
		{
			CustomPlayerPrefs.SetBool(TutorialKey.tutorialArmor, true);
			UnitySingleton<NetworkTableHelper>.instance.SetUserTutorialInvenAdd(UnitySingleton<NetworkTableHelper>.instance.GetCreateEquipmentEquipResult);
			Singleton<LobbyController>.instance.GETTutorialPanel.ClickedFingerPoint();
		}
	}

	public override void OnDestroy()
	{
		Singleton<CommandManager>.instance.Remove(setCenterStuffItemList);
		base.OnDestroy();
	}
}
