/*
 * Shows one item picked in UIInventoryPanel and sends its actions to the server. SetItem copies
 * the slot into equipItem and keeps the slot and its owning panel, so SetItem must run before any
 * button tap. Equip, level up and sell each call NetworkTableController with a callback here. The
 * view changes only on RET_OK, except that a level-up refusal may show a popup. Level up also
 * keeps a per-item bonus chance in CustomPlayerPrefs that grows with each failure.
 */
using UnityEngine;
using LANVAREX;

/// <summary>
/// The inventory's item panel: the chosen item with its name, and its actions: equip (armor and
/// card also take off), level up (the upgrade popup, then the upgrade panel), sell, and for a
/// card that can be merged the card merge panel.
/// </summary>
public class UIInventoryEquipInfoPanel : UIPanelBase
{
	/// <summary>
	/// These keys are registered in Awake_Init and removed in OnDestroy, so other code reaches this
	/// panel through CommandManager only while it exists.
	/// </summary>
	public static string inventoryEquipItemFlush = "inventoryEquipItemFlush";
	public static string inventoryCardUpgradeActivate = "inventoryCardUpgradeActivate";

	/// <summary>
	/// This is a separate display filled from the chosen slot's values; the slot itself stays in
	/// the inventory list.
	/// </summary>
	public InventoryItem equipItem;
	public UILabel itemName;
	public UIButton equipButton;
	public UILabel equipButtonLabel;
	public UIButton upGradeButton;
	public UIButton sellButton;
	public UIButton cardUpgradeButton;

	/// <summary>
	/// Set by SetItem; it is used to refresh the equip marks and to switch panels.
	/// </summary>
	private UIInventoryPanel inventoryPanel;
	/// <summary>
	/// This is the list's own slot. The handlers and callbacks read it when they run, and
	/// SellCallBack sets it to null after a sale.
	/// </summary>
	private InventoryItem selectItem;

	public override void Awake_Init()
	{
		base.Awake_Init();
		Singleton<CommandManager>.instance.Add(inventoryEquipItemFlush, new EquipPanelEquipLevelUpCommand(this));
		Singleton<CommandManager>.instance.Add(inventoryCardUpgradeActivate, new InventoryCardUpgradeButtonActiveCommand(this));
		UIEventListener.Get(equipButton.gameObject).onClick = EquipClick;
		UIEventListener.Get(upGradeButton.gameObject).onClick = UpGradeClick;
		UIEventListener.Get(sellButton.gameObject).onClick = SellClick;
		// The lambda reads selectItem at tap time, so the source card is whatever SetItem kept
		// last.
		UIEventListener.Get(cardUpgradeButton.gameObject).onClick = go => inventoryPanel.OpenCardUpgradePanel(selectItem);
	}

	void OnEnable()
	{
		// This runs on every enable rather than once at Awake.
		Singleton<LobbyController>.instance.SetInventoryEquipPanelCache(this);
	}

	public void SetItem(UIInventoryPanel panel, InventoryItem item)
	{
		DataManager dm = UnitySingleton<DataManager>.instance;
		inventoryPanel = panel;
		selectItem = item;
		InventoryType type = item.GETItemInventoryType;
		equipItem.SetItem(type, item.GETItemId, item.GETItemIndex, item.GETItemLevelNumber, item.GETItemGradeStarNumber, item.GETItemIcon.spriteName, item.GETItemIconGrade.spriteName);
		equipItem.SetItemEquiping(item.GETIsEquiping, string.Empty, Color.white);
		// Weapon, armor and card names come from their table rows by id alone; any other type is
		// named as stuff.
		switch (type)
		{
			case InventoryType.WEAPON: itemName.text = dm.GetWeaponTxtName(dm.GetWeaponInfo(item.GETItemId).text4); break;
			case InventoryType.ARMOR: itemName.text = dm.GetArmorTxtName(dm.GetArmorInfo(item.GETItemId).text5); break;
			case InventoryType.CARD: itemName.text = dm.GetSkillCardTxtName(dm.GetSkillCardInfo(item.GETItemId).text1); break;
			default: itemName.text = dm.GetStuffTxtName(item.GETItemId); break;
		}
		// Stuff gets no equip or upgrade button. Sell hides while the item is equipped, so an item
		// must be taken off before it can be sold.
		equipButton.gameObject.SetActive(type != InventoryType.STUFF);
		upGradeButton.gameObject.SetActive(type != InventoryType.STUFF);
		sellButton.gameObject.SetActive(!item.GETIsEquiping);
		// This runs last because it reads the selectItem set above.
		ExternalCardUpgradeButtonActive();
	}

	public void ExternalCardUpgradeButtonActive()
	{
		// The button shows only for a selected card that the network helper reports as mergeable.
		cardUpgradeButton.gameObject.SetActive(selectItem != null && selectItem.GETItemInventoryType == InventoryType.CARD
			&& UnitySingleton<NetworkTableHelper>.instance.IsCardUpgradePossible(selectItem.GETItemIndex.ToString()));
	}

	/// <summary>
	/// args: the new level text ("Lv N"), the item id and its InventoryType; the shown item takes
	/// the level when it is that item.
	/// </summary>
	public void ItemLevelUp(object[] args)
	{
		// The match is by item id and type, not by inventory index, so another copy of the same
		// item levelling up also updates this view. args[1] must be a boxed int and args[2] an
		// InventoryType, or the casts throw.
		if (selectItem != null && selectItem.GETItemId == (int)args[1] && selectItem.GETItemInventoryType == (InventoryType)args[2])
			equipItem.ItemLevelUp((string)args[0]);
	}

	void EquipClick(GameObject go)
	{
		string index = selectItem.GETItemIndex.ToString();
		string charId = UnitySingleton<NetworkTableHelper>.instance.GetUseCharacter().char_id;
		// flag 1 asks to equip and 0 to take off; for example, an equipped armor sends 0.
		int flag = selectItem.GETIsEquiping ? 0 : 1;
		// Stuff sends no request, but TutorialNext still runs.
		switch (selectItem.GETItemInventoryType)
		{
			// A weapon is only changed, never taken off.
			case InventoryType.WEAPON: if (flag == 1) Singleton<NetworkTableController>.instance.WeaponEquip(index, EquipCallBack); break;
			case InventoryType.ARMOR: Singleton<NetworkTableController>.instance.ArmorEquip(charId, index, flag, EquipCallBack); break;
			case InventoryType.CARD: Singleton<NetworkTableController>.instance.CardEquip(charId, index, flag, EquipCallBack); break;
		}
		// The tutorial advances on the tap, before the server answers.
		TutorialNext();
	}

	void EquipCallBack(string ret_code, string data)
	{
		// Any other code changes nothing and shows nothing.
		if (ret_code == "RET_OK")
		{
			// The marks are refreshed first so every slot, this one included, follows the
			// character before selectItem's equip state is read below.
			inventoryPanel.FlushEquipMarks();
			equipItem.SetItemEquiping(selectItem.GETIsEquiping, string.Empty, Color.white);
			sellButton.gameObject.SetActive(!selectItem.GETIsEquiping);
		}
	}

	void UpGradeClick(GameObject go)
	{
		DataManager dm = UnitySingleton<DataManager>.instance;
		// prob, stone and coin stay 0 for stuff.
		int id = selectItem.GETItemId, level = selectItem.GETItemLevelNumber, prob = 0, stone = 0, coin = 0;
		switch (selectItem.GETItemInventoryType)
		{
			case InventoryType.WEAPON: TableWeapon w = dm.GetWeaponInfo(id, level); prob = w.levelUpProbability; stone = w.manaStone; coin = w.levelUpCoin; break;
			case InventoryType.ARMOR: TableArmor a = dm.GetArmorInfo(id, level); prob = a.levelUpProbability; stone = a.manaStone; coin = a.levelUpCoin; break;
			case InventoryType.CARD: TableSkillCard c = dm.GetSkillCardInfo(id, level); prob = c.levelUpProbability; stone = c.manaStone; coin = c.levelUpCoin; break;
		}
		// Both bonus keys are formatted with this index, so each item keeps its own bonus.
		// Example: table chance 30, failure bonus 10 and ads bonus 5 give 45 in the popup.
		string index = selectItem.GETItemIndex.ToString();
		// As for pets: the table chance plus the bonus kept from failures and from ads.
		prob += CustomPlayerPrefs.GetIntData(string.Format(DataKey.UpgradeItem, index)) + CustomPlayerPrefs.GetIntData(string.Format(DataKey.UpgradeAdsItem, index));
		// If the shown panel is not a UIInventoryPopupPanel, the cast gives null, nothing is set,
		// and the tutorial still moves on.
		UIInventoryPopupPanel popup = UnitySingleton<UIManager>.instance.ShowPanel(UI_PANEL.INVENTORY_POPUP_PANEL, false) as UIInventoryPopupPanel;
		if (popup)
			popup.SetUpGradePopup(index, prob, stone, coin, LevelUp);
		TutorialNext();
	}

	/// <summary>
	/// When isAds is false, the normal level-up request is sent for any type. When it is true, the
	/// ad request for the item's type is sent, and any type other than weapon or armor uses the
	/// card request.
	/// </summary>
	void LevelUp(bool isAds)
	{
		UnitySingleton<UIManager>.instance.HidePanel(UI_PANEL.INVENTORY_POPUP_PANEL);
		// As the gacha's draw does, the tutorial is hidden until the upgrade panel's close brings it back.
		if (CustomPlayerPrefs.GetIntData(TutorialKey.TutorialAllClear) == 0)
		{
			Singleton<LobbyController>.instance.GETTutorialPanel.HidePreEventObject();
			Singleton<LobbyController>.instance.GETTutorialPanel.gameObject.SetActive(false);
		}
		NetworkTableController net = Singleton<NetworkTableController>.instance;
		InventoryType type = selectItem.GETItemInventoryType;
		if (!isAds)
			net.EquipmentLevelup(type, selectItem.GETItemIndex.ToString(), LevelUpCallBack);
		else if (type == InventoryType.WEAPON)
			net.AdsFreeWeaponLevelUp(selectItem.GETItemIndex, LevelUpCallBack);
		else if (type == InventoryType.ARMOR)
			net.AdsFreeArmorLevelUp(selectItem.GETItemIndex, LevelUpCallBack);
		else
			net.AdsFreeCardLevelUp(selectItem.GETItemIndex, LevelUpCallBack);
	}

	/// <summary>
	/// The failure bonus and ad keys change only after an answered request.
	/// </summary>
	void LevelUpCallBack(string ret_code, string data)
	{
		// Refusals as the pet shop shows them.
		if (ret_code != "RET_OK")
		{
			// Only these three codes get a popup; any other refusal returns quietly. The two
			// shortage popups open the cash shop on UPSTONE or MONEY.
			if (data == "E_MAX_LEVEL")
				UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.SINGLE, null, null, 0, 15000053);
			else if (data == "E_UP_STONE_LACK")
				UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.DOUBLE, go => Singleton<LobbyController>.instance.OpenCashShop(MarketItemType.UPSTONE), null, 13005100, 13000102);
			else if (data == "E_MONEY_LACK")
				UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.DOUBLE, go => Singleton<LobbyController>.instance.OpenCashShop(MarketItemType.MONEY), null, 13000054, 13000013);
			return;
		}
		string index = selectItem.GETItemIndex.ToString();
		// The outcome is read from the network helper, not from data.
		bool success = UnitySingleton<NetworkTableHelper>.instance.GetEquipmentLevelUpResult();
		// Success clears the failure bonus, and a failure adds 5. Example: after two failures, a
		// table chance of 30 shows 40 next time.
		if (success)
			CustomPlayerPrefs.DeleteRegistKey(string.Format(DataKey.UpgradeItem, index));
		else
			CustomPlayerPrefs.SetIntData(string.Format(DataKey.UpgradeItem, index), CustomPlayerPrefs.GetIntData(string.Format(DataKey.UpgradeItem, index)) + 5);
		// Both ad keys are cleared after every answered level up, whether it succeeded or failed.
		CustomPlayerPrefs.DeleteRegistKey(string.Format(DataKey.UpgradeAdsItem, index));
		CustomPlayerPrefs.DeleteRegistKey(string.Format(DataKey.UpgradeItemAdsConfirm, index));
		Singleton<CommandManager>.instance.Excute(UIGoodsPanel.goodsPanelFlush);
		Singleton<CommandManager>.instance.Excute(UILobbyPanelNew.lobbyPanelInventoryListFlush);
		// The upgrade state is set before the upgrade panel opens.
		Singleton<LobbyController>.instance.GETIsUpgradeState = true;
		UIInventoryUpgradePanel upgradePanel = UnitySingleton<UIManager>.instance.ShowPanel(UI_PANEL.UPGRADE_PANEL, false) as UIInventoryUpgradePanel;
		// A star sprite name is built only for a positive count, e.g. 3 gives "star_3"; 0 passes
		// an empty string.
		if (upgradePanel)
			upgradePanel.SetIcon(success, selectItem.GETItemInventoryType, selectItem.GETItemIndex, selectItem.GETItemId, selectItem.GETItemIcon.spriteName,
				selectItem.GETItemIconGrade.spriteName, selectItem.GETItemGradeStarNumber > 0 ? string.Format("star_{0}", selectItem.GETItemGradeStarNumber) : string.Empty, selectItem.GETItemLevel.text);
	}

	void SellClick(GameObject go)
	{
		string index = selectItem.GETItemIndex.ToString();
		// For stuff, UIInventoryPanel.SetSlot stores the amount in the level number, so the amount
		// is what is sent here.
		if (selectItem.GETItemInventoryType == InventoryType.STUFF)
			Singleton<NetworkTableController>.instance.UserInventoryStuffSell(index, selectItem.GETItemLevelNumber.ToString(), SellCallBack);
		else
			Singleton<NetworkTableController>.instance.EquipmentSell(selectItem.GETItemInventoryType, index, SellCallBack);
	}

	void SellCallBack(string ret_code, string data)
	{
		// The order is: drop the item from the cache, remove its slot by the same index, refresh
		// the goods, then return to the character panel.
		if (ret_code == "RET_OK")
		{
			string index = selectItem.GETItemIndex.ToString();
			UnitySingleton<NetworkTableHelper>.instance.SetInventoryItemRemove(index);
			Singleton<CommandManager>.instance.Excute(UIInventoryPanel.inventoryItemRemove, (object)index);
			Singleton<CommandManager>.instance.Excute(UIGoodsPanel.goodsPanelFlush);
			// It is cleared before the switch so a later ExternalCardUpgradeButtonActive finds no
			// item.
			selectItem = null;
			inventoryPanel.OpenCharacterPanel();
		}
	}

	/// <summary>
	/// Each tap handler calls this only while the tutorial is unfinished.
	/// </summary>
	void TutorialNext()
	{
		if (CustomPlayerPrefs.GetIntData(TutorialKey.TutorialAllClear) == 0)
			Singleton<LobbyController>.instance.GETTutorialPanel.ClickedFingerPoint();
	}

	public override void OnDestroy()
	{
		// Both keys are removed before base.OnDestroy unloads unused assets.
		Singleton<CommandManager>.instance.Remove(inventoryEquipItemFlush);
		Singleton<CommandManager>.instance.Remove(inventoryCardUpgradeActivate);
		base.OnDestroy();
	}
}
