using UnityEngine;
using System;
using System.Collections.Generic;
using LANVAREX;
using NetworkPacketProtocol;

/// <summary>
/// The inventory: one slot per item of the inventory cache, shown by category (all, weapon,
/// armor, card, stuff). A tap on a slot opens the equip info panel in place of the character
/// info panel (or, while the card merge panel is open, picks the destination card). slotAddButton
/// buys a wider bag (service_001), and slotCount shows the items and the bag's size. The
/// commands of UIInventoryPanel.cs reach it through its keys while it exists.
/// </summary>
public class UIInventoryPanel : UIPanelBase
{
	public static string getInventoryItem = "getInventoryItem";
	public static string inventorySortFlush = "inventorySortFlush";
	public static string revertCharacterInfoPanel = "revertCharacterInfoPanel";
	public static string inventoryCardUpgradeStarGrade = "inventoryCardUpgradeStarGrade";
	public static string inventoryItemRemove = "inventoryItemRemove";

	public UIGrid inventorySlotTable;
	public UIInventoryCharacterInfoPanel characterInfoPanel;
	public UIInventoryEquipInfoPanel equipInfoPanel;
	public UIInventoryCardUpgradePanel cardUpgradePanel;
	public GameObject allTab;
	public GameObject weaponTab;
	public GameObject armorTab;
	public GameObject cardTab;
	public GameObject stuffTab;
	public GameObject slotAddButton;
	public UILabel slotCount;
	public List<Transform> inventoryAllItemList = new List<Transform>();

	private string slotPath = NGUIResourcesPath.NGUILobbyPanelPath + "InventoryItem";
	private InventoryType sortState = InventoryType.ALL;

	public InventoryType GETSortInventoryState { get { return sortState; } }

	public override void Awake_Init()
	{
		base.Awake_Init();
		Singleton<CommandManager>.instance.Add(inventorySortFlush, new InventorySortCommand(this));
		Singleton<CommandManager>.instance.Add(revertCharacterInfoPanel, new InventoryCharacterInfoRevertCommand(this));
		Singleton<CommandManager>.instance.Add(inventoryItemRemove, new InventoryItemRemoveCommand(this));
		Singleton<CommandManager>.instance.Add(getInventoryItem, new InventoryItemCommand(this));
		Singleton<CommandManager>.instance.Add(inventoryCardUpgradeStarGrade, new PanelCommand(args => HasSameStarCard((string)args[0])));
		UIEventListener.Get(allTab).onClick = go => SortSlots(InventoryType.ALL);
		UIEventListener.Get(weaponTab).onClick = go => SortSlots(InventoryType.WEAPON);
		UIEventListener.Get(armorTab).onClick = go => SortSlots(InventoryType.ARMOR);
		UIEventListener.Get(cardTab).onClick = go => SortSlots(InventoryType.CARD);
		UIEventListener.Get(stuffTab).onClick = go => SortSlots(InventoryType.STUFF);
		UIEventListener.Get(slotAddButton).onClick = go => Singleton<NetworkTableController>.instance.UserInventorySlotAdd(MarketProductType.service_001.ToString(), SlotAddCallBack);
	}

	/// <summary>
	/// As the gacha's opening does, the tutorial moves on to its next step.
	/// </summary>
	public override void Init()
	{
		base.Init();
		if (CustomPlayerPrefs.GetIntData(TutorialKey.TutorialAllClear) == 0)
			Singleton<LobbyController>.instance.GETTutorialPanel.ClickedFingerPoint();
	}

	/// <summary>
	/// The bag widened (market_buy_service) or, short of jewels, the offer of the jewel shop as the cash shop makes it.
	/// </summary>
	void SlotAddCallBack(string ret_code, string data)
	{
		if (ret_code != "RET_OK" && data.Contains("E_CASH_LACK"))
			UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.DOUBLE, go => Singleton<LobbyController>.instance.OpenCashShop(MarketItemType.JEWEL), null, 13100100, 13000014);
		ShowSlotCount();
	}

	/// <summary>
	/// The bag's items and its size ("count/size").
	/// </summary>
	void ShowSlotCount()
	{
		slotCount.text = string.Format("{0}/{1}", UnitySingleton<NetworkTableHelper>.instance.GetInventoryMinSize(), UnitySingleton<NetworkTableHelper>.instance.GetInventoryMaxSize());
	}

	/// <summary>
	/// Each opening brings the slots in line with the inventory cache and shows the character info.
	/// </summary>
	void OnEnable()
	{
		FlushSlots();
		SortSlots(sortState);
		OpenCharacterPanel();
	}

	/// <summary>
	/// Each item of the inventory cache shows in its slot (a new item gets one); a slot whose item
	/// is gone is removed.
	/// </summary>
	void FlushSlots()
	{
		List<CUserInvenList> items = UnitySingleton<NetworkTableHelper>.instance.GetInventoryItems();
		foreach (Transform slot in inventoryAllItemList.ToArray())
		{
			if (items.Exists(i => i.inven_idx == slot.GetComponent<InventoryItem>().GETItemIndex.ToString()))
				continue;
			inventoryAllItemList.Remove(slot);
			slot.gameObject.SetActive(false);
			Destroy(slot.gameObject);
		}
		foreach (CUserInvenList info in items)
		{
			InventoryItem slot = GetInventoryPanelItem(info.inven_idx);
			if (slot == null)
			{
				slot = UnitySingleton<ResourceManager>.instance.LoadPrefap(slotPath, inventorySlotTable.gameObject).GetComponent<InventoryItem>();
				inventoryAllItemList.Add(slot.transform);
			}
			SetSlot(slot, info);
		}
	}

	void SetSlot(InventoryItem slot, CUserInvenList info)
	{
		DataManager dm = UnitySingleton<DataManager>.instance;
		InventoryType type = (InventoryType)Convert.ToInt32(info.inven_type);
		int id = Convert.ToInt32(info.item_id);
		int level = Convert.ToInt32(info.level);
		string icon, grade;
		int star = 0;
		switch (type)
		{
			case InventoryType.WEAPON:
				TableWeapon weapon = dm.GetWeaponInfo(id, level);
				icon = weapon.iconName; grade = weapon.grade; star = weapon.gradeStar;
				break;
			case InventoryType.ARMOR:
				TableArmor armor = dm.GetArmorInfo(id, level);
				icon = armor.iconName; grade = armor.grade; star = armor.gradeStar;
				break;
			case InventoryType.CARD:
				TableSkillCard card = dm.GetSkillCardInfo(id, level);
				icon = card.iconName; grade = card.grade; star = card.gradeStar;
				break;
			default:
				TableStuff stuff = dm.GetStuffInfo(id);
				icon = stuff.iconName; grade = stuff.itemGrade; level = Convert.ToInt32(info.amount);
				break;
		}
		Singleton<InventoryController>.instance.SetInventoryItem(slot, type, id, Convert.ToInt32(info.inven_idx), level, star, icon,
			string.Format("grade_{0}", grade), ItemClick, IsEquiping(info.inven_idx), false);
	}

	bool IsEquiping(string invenIdx)
	{
		CUserCharList user = UnitySingleton<NetworkTableHelper>.instance.GetUseCharacter();
		return user != null && (user.weapon_idx == invenIdx || user.armor_idx == invenIdx || user.card_idx == invenIdx);
	}

	/// <summary>
	/// After an equip change: every slot's mark follows the character in use.
	/// </summary>
	public void FlushEquipMarks()
	{
		foreach (Transform t in inventoryAllItemList)
		{
			InventoryItem slot = t.GetComponent<InventoryItem>();
			slot.SetItemEquiping(IsEquiping(slot.GETItemIndex.ToString()), string.Empty, Color.white);
		}
	}

	void ItemClick(GameObject go, InventoryType type, Dictionary<string, string> info)
	{
		InventoryItem slot = go.GetComponent<InventoryItem>();
		if (cardUpgradePanel.gameObject.activeSelf)
		{
			// The merge panel takes another card of the source card's star grade as the destination.
			if (type == InventoryType.CARD
				&& !Singleton<CommandManager>.instance.Excute(UIInventoryCardUpgradePanel.inventoryCardUpgradeDesCardState, slot.GETItemIndex)
				&& Singleton<CommandManager>.instance.Excute(UIInventoryCardUpgradePanel.inventoryCardUpgradeDesCardStarGradeState, slot.GETItemGradeStarNumber))
				cardUpgradePanel.SetCardIcon(UIInventoryCardUpgradePanel.CardUpgradeType.DES_CARD, slot);
			return;
		}
		characterInfoPanel.gameObject.SetActive(false);
		equipInfoPanel.gameObject.SetActive(true);
		equipInfoPanel.SetItem(this, slot);
		if (CustomPlayerPrefs.GetIntData(TutorialKey.TutorialAllClear) == 0)
			Singleton<LobbyController>.instance.GETTutorialPanel.ClickedFingerPoint();
	}

	/// <summary>
	/// Shows the category; with inventorySlotTable.isUseAscendingSort the slots go by star grade,
	/// then level, highest first, otherwise in the order the items were got (inventory index).
	/// </summary>
	void SortSlots(InventoryType type)
	{
		sortState = type;
		inventoryAllItemList.Sort(CompareSlots);
		for (int i = 0; i < inventoryAllItemList.Count; i++)
		{
			InventoryItem slot = inventoryAllItemList[i].GetComponent<InventoryItem>();
			slot.gameObject.SetActive(type == InventoryType.ALL || slot.GETItemInventoryType == type);
			inventoryAllItemList[i].SetSiblingIndex(i);
		}
		inventorySlotTable.Reposition();
		ShowSlotCount();
	}

	int CompareSlots(Transform a, Transform b)
	{
		InventoryItem x = a.GetComponent<InventoryItem>();
		InventoryItem y = b.GetComponent<InventoryItem>();
		int order = 0;
		if (inventorySlotTable.isUseAscendingSort)
		{
			order = y.GETItemGradeStarNumber.CompareTo(x.GETItemGradeStarNumber);
			if (order == 0)
				order = y.GETItemLevelNumber.CompareTo(x.GETItemLevelNumber);
		}
		return order != 0 ? order : x.GETItemIndex.CompareTo(y.GETItemIndex);
	}

	// inventorySortFlush: the slots follow the inventory cache (a merge, a level up), then the category's sort.
	public void ExternalInventoryAllSort() { FlushSlots(); SortSlots(InventoryType.ALL); }
	public void ExternalInventoryWeaponSort() { FlushSlots(); SortSlots(InventoryType.WEAPON); }
	public void ExternalInventoryArmorSort() { FlushSlots(); SortSlots(InventoryType.ARMOR); }
	public void ExternalInventoryCardSort() { FlushSlots(); SortSlots(InventoryType.CARD); }
	public void ExternalInventoryStuffSort() { FlushSlots(); SortSlots(InventoryType.STUFF); }

	public void OpenCharacterPanel()
	{
		equipInfoPanel.gameObject.SetActive(false);
		cardUpgradePanel.gameObject.SetActive(false);
		if (characterInfoPanel.gameObject.activeSelf)
			characterInfoPanel.UpdateCharacterInfo();
		else
			characterInfoPanel.gameObject.SetActive(true);
	}

	/// <summary>
	/// The merge panel in place of the info panels, with this card as its source.
	/// </summary>
	public void OpenCardUpgradePanel(InventoryItem srcCard)
	{
		equipInfoPanel.gameObject.SetActive(false);
		characterInfoPanel.gameObject.SetActive(false);
		cardUpgradePanel.gameObject.SetActive(true);
		cardUpgradePanel.SetCardIcon(UIInventoryCardUpgradePanel.CardUpgradeType.SRC_CARD, srcCard);
	}

	public void ItemRemove(string invenIdx)
	{
		InventoryItem slot = GetInventoryPanelItem(invenIdx);
		if (slot != null)
		{
			inventoryAllItemList.Remove(slot.transform);
			slot.gameObject.SetActive(false);
			Destroy(slot.gameObject);
			SortSlots(sortState);
		}
	}

	public InventoryItem GetInventoryPanelItem(string invenIdx)
	{
		Transform slot = inventoryAllItemList.Find(t => t.GetComponent<InventoryItem>().GETItemIndex.ToString() == invenIdx);
		return slot != null ? slot.GetComponent<InventoryItem>() : null;
	}

	public int GetInventoryCount()
	{
		return inventoryAllItemList.Count;
	}

	/// <summary>
	/// A card can be merged while another card of its star grade is in the inventory.
	/// </summary>
	bool HasSameStarCard(string invenIdx)
	{
		InventoryItem card = GetInventoryPanelItem(invenIdx);
		return card != null && inventoryAllItemList.Exists(t => t != card.transform
			&& t.GetComponent<InventoryItem>().GETItemInventoryType == InventoryType.CARD
			&& t.GetComponent<InventoryItem>().GETItemGradeStarNumber == card.GETItemGradeStarNumber);
	}

	public override void OnDestroy()
	{
		Singleton<CommandManager>.instance.Remove(inventorySortFlush);
		Singleton<CommandManager>.instance.Remove(revertCharacterInfoPanel);
		Singleton<CommandManager>.instance.Remove(inventoryItemRemove);
		Singleton<CommandManager>.instance.Remove(getInventoryItem);
		Singleton<CommandManager>.instance.Remove(inventoryCardUpgradeStarGrade);
		base.OnDestroy();
	}
}
