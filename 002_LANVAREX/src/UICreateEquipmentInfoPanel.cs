using UnityEngine;
using LANVAREX;

/// <summary>
/// The smithy's detail of the chosen item (icon, grade, star, level, name, text), its create
/// button, which asks the smithy to make it, and its info button, which lists what the making
/// can give with each one's chance (UIEquipInfoPanel).
/// </summary>
public class UICreateEquipmentInfoPanel : UIPanelBase
{
	public static string EquipmentItemDetailButton = "EquipmentItemDetailButton";
	public static string setEquipmentItemInfo = "setEquipmentItemInfo";

	public GameObject detail;
	public GameObject createItemButton;
	public GameObject equipInfoButton;
	public UISprite itemIcon;
	public UISprite itemIconGrade;
	public UISprite itemStarGrade;
	public UILabel itemLevel;
	public UILabel itemName;
	public UILabel itemInfo;

	private InventoryType invenType;
	private int itemId;
	private int sendKey;

	public override void Awake_Init()
	{
		base.Awake_Init();
		Singleton<CommandManager>.instance.Add(EquipmentItemDetailButton, new PanelCommand(args => { detail.SetActive((bool)args[0]); return true; }));
		Singleton<CommandManager>.instance.Add(setEquipmentItemInfo, new PanelCommand(SetInfo));
		UIEventListener.Get(createItemButton).onClick = CreateClick;
		UIEventListener.Get(equipInfoButton).onClick = EquipInfoClick;
		detail.SetActive(false);
	}

	/// <summary>
	/// args: type name, item id, send key, icon, grade and star sprites, level, name, text.
	/// </summary>
	bool SetInfo(object[] args)
	{
		// As CreateEquipmentItem takes its send key: any type but a weapon is an armour (the tutorial's
		// copy of an item has lost its private type).
		invenType = (string)args[0] == UtilManager.EnumToString<InventoryType>(InventoryType.WEAPON) ? InventoryType.WEAPON : InventoryType.ARMOR;
		itemId = (int)args[1];
		sendKey = (int)args[2];
		itemIcon.spriteName = (string)args[3];
		itemIconGrade.spriteName = (string)args[4];
		itemStarGrade.spriteName = (string)args[5];
		itemLevel.text = (string)args[6];
		itemName.text = (string)args[7];
		itemInfo.text = (string)args[8];
		return true;
	}

	void CreateClick(GameObject go)
	{
		if (!detail.activeSelf)
			return;
		// As the gacha does: the game's popup asks first, then the tutorial points at its OK.
		UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.DOUBLE, ok => GetComponentInParent<UICreateEquipmentPanel>().Create(invenType, sendKey), null,
			UnitySingleton<DataManager>.instance.GetText(13100057), itemName.text);
		if (CustomPlayerPrefs.GetIntData(TutorialKey.TutorialAllClear) == 0)
			Singleton<LobbyController>.instance.GETTutorialPanel.ClickedFingerPoint();
	}

	void EquipInfoClick(GameObject go)
	{
		if (!detail.activeSelf)
			return;
		UIEquipInfoPanel panel = UnitySingleton<UIManager>.instance.ShowPanel(UI_PANEL.EQUIP_INFO_PANEL, false) as UIEquipInfoPanel;
		if (!panel)
			return;
		panel.SetItem(itemName.text, itemIcon.spriteName, itemIconGrade.spriteName, itemStarGrade.spriteName);
		if (invenType == InventoryType.WEAPON)
			panel.SetItemList(UnitySingleton<DataManager>.instance.GetTargetWeaponList(itemId));
		else
			panel.SetItemList(UnitySingleton<DataManager>.instance.GetTargetArmorList(itemId));
	}

	public override void OnDestroy()
	{
		Singleton<CommandManager>.instance.Remove(EquipmentItemDetailButton);
		Singleton<CommandManager>.instance.Remove(setEquipmentItemInfo);
		base.OnDestroy();
	}
}
