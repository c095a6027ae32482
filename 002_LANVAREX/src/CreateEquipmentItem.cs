/*
 * A clickable equipment entry in a crafting list: SetItem fills its fields and widgets, and a
 * click announces the selection through CommandManager commands so the info, list, lobby and
 * crafting panels update. On a click it reads the stored id and type to look up name and
 * description text from DataManager, and it picks a send key by weapon or armor. It also passes
 * along the sprite names and level text shown in its widgets. SetItem must run before a click,
 * since the click reads the values it stores.
 */
using UnityEngine;

public class CreateEquipmentItem : MonoBehaviour
{
	public int itemid;
	public int number;
	public UISprite	itemIcon;
	public UISprite	itemIconGrade;
	public UISprite itemStarGrade;
	public UISprite	itemActivate;
	public UISprite	itemDeActivate;
	public UILabel	itemLevel;
	public UILabel	itemName;
	public UILabel	itemInfo;
	/// <summary>
	/// Set only by SetItem; chooses which DataManager tables ItemClick reads and which send-key
	/// lookup it uses.
	/// </summary>
	private LANVAREX.InventoryType invenType;
	
	void Start()
	{
		// Registers the click handler at start; the handler receives this GameObject as go, which
		// is forwarded as the clicked list entry.
		UIEventListener.Get(gameObject).onClick = ItemClick;
	}

	public void ItemClick(GameObject go)
	{
		Singleton<CommandManager>.instance.Excute(UICreateEquipmentInfoPanel.EquipmentItemDetailButton, true);
		
		Singleton<CommandManager>.instance.Excute(UICreateEquipmentListPanel.createEquipmentListClick, go);
		Singleton<CommandManager>.instance.Excute(UICreateEquipmentListPanel.createEquipmentListFinalSelectedNumber, number);

		string itemname = string.Empty;
		string iteminfo = string.Empty;

		// Only WEAPON and ARMOR are handled; for any other type both strings stay empty and are
		// passed on empty.
		switch (invenType)
		{
		case LANVAREX.InventoryType.WEAPON:
			itemname = UnitySingleton<DataManager>.instance.GetWeaponTxtName(UnitySingleton<DataManager>.instance.GetWeaponInfo(itemid, 0).text4);
			iteminfo = UnitySingleton<DataManager>.instance.GetWeaponTxtInfo(UnitySingleton<DataManager>.instance.GetWeaponInfo(itemid, 0).text4);
			break;
		case LANVAREX.InventoryType.ARMOR:
			itemname = UnitySingleton<DataManager>.instance.GetArmorTxtName(UnitySingleton<DataManager>.instance.GetArmorInfo(itemid, 0).text5);
			iteminfo = UnitySingleton<DataManager>.instance.GetArmorTxtInfo(UnitySingleton<DataManager>.instance.GetArmorInfo(itemid, 0).text5);
			break;
		}

		Singleton<CommandManager>.instance.Excute(UILobbyPanelNew.lobbyNewMarkFlush);
		Singleton<CommandManager>.instance.Excute(UICreateEquipmentPanel.setCenterStuffItemList, UtilManager.EnumToString<LANVAREX.InventoryType>(invenType), itemid);

		// Turns literal backslash-n sequences from the table text into real line breaks before the
		// text is displayed.
		iteminfo = iteminfo.Replace("\\n", "\n");
		
		string equipInventoryType = UtilManager.EnumToString<LANVAREX.InventoryType>(invenType);
		
		// Any type other than WEAPON falls through to the armor send-key lookup.
		int sendKey = (invenType == LANVAREX.InventoryType.WEAPON) ? UnitySingleton<DataManager>.instance.GetCreateWeaponSendKey(itemid) :
		UnitySingleton<DataManager>.instance.GetCreateArmorSendKey(itemid);
		
		Singleton<CommandManager>.instance.Excute(UICreateEquipmentInfoPanel.setEquipmentItemInfo,
		                                          equipInventoryType, // 무기(Weapon) / 방어구(Armor)
		                                          itemid, // 무기 아이템ID / 방어구 아이템ID
		                                          sendKey, // 제작 무기SendKey / 제작 방어구SendKey
		                                          itemIcon.spriteName, // 아이콘 스프라이트
		                                          itemIconGrade.spriteName, // 아이콘 등급 스프라이트
		                                          itemStarGrade.spriteName, // 별 등급 스프라이트
		                                          itemLevel.text, // 레벨
		                                          itemname, iteminfo);
	}
	
	
	/// <summary>
	/// Stores the id, count and type that ItemClick uses, and writes the display values straight
	/// into the widgets; ItemClick later reads the sprite names and level text back from these
	/// widgets.
	/// </summary>
	public void SetItem(LANVAREX.InventoryType inventoryType, int itemID, int itemCount , string iconName, string iconGrade, string iconStarGrade, string makeLevel, string level, string name, string info)
	{
		itemid = itemID;
		number = itemCount;
		invenType = inventoryType;
		itemIcon.spriteName = iconName;
		itemIconGrade.spriteName = iconGrade;
		itemStarGrade.spriteName = iconStarGrade;
		itemLevel.text = level;
		itemName.text = name;
		itemInfo.text = info;
	}
}
