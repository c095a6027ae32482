// Tests of the lobby screens written from their callers: the inventory, its equip info panel, card merge, the smithy.
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using LANVAREX;
using NetworkPacketProtocol;
using UnityEngine;
using Xunit;

public class ScreensTests
{
	/// <summary>
	/// Builds one cached inventory record. All fields are strings, as in the packet. The amount
	/// defaults to "1" and flag is always "0".
	/// </summary>
	static CUserInvenList Item(string idx, string type, string id, string level, string amount = "1")
	{
		return new CUserInvenList { inven_idx = idx, inven_type = type, item_id = id, level = level, amount = amount, flag = "0" };
	}

	static void Tables()
	{
		// The tables are loaded intro first, then title, and the tutorial is marked cleared before
		// any panel is shown.
		PlayerLoop.Reset();
		UnitySingleton<DataManager>.instance.TableLoadFromIntro();
		UnitySingleton<DataManager>.instance.TableLoadFromTitle();
		CustomPlayerPrefs.SetIntData(TutorialKey.TutorialAllClear, 1);
	}

	// The game-server stand-in (GAME_SERVER_URL set before the client first reads it) and a new player signed in.
	static void SignedIn()
	{
		Tables();
		string url = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
		int port = GameServer.Server.Start(url == null ? 0 : new Uri(url).Port);
		if (url == null)
			Environment.SetEnvironmentVariable("GAME_SERVER_URL", "http://127.0.0.1:" + port + "/");
		// A fresh device id makes each call sign up a new player. Its nickname is "n" plus the
		// first eight hex characters.
		string device = Guid.NewGuid().ToString("N");
		NetworkTableController net = Singleton<NetworkTableController>.instance;
		// Join must come before login. Each request waits for its own reply and must get RET_OK
		// before the next is sent.
		foreach (Action<Action<string, string>> send in new Action<Action<string, string>>[] {
			cb => net.UserJoin(device, string.Empty, "n" + device.Substring(0, 8), cb), cb => net.UserLogin(device, string.Empty, cb) })
		{
			// Reset for each request, so the wait below ends on this request's reply and not the
			// previous one.
			string ret_code = null;
			send((r, d) => ret_code = r);
			StartTests.Until(() => ret_code != null);
			Assert.Equal("RET_OK", ret_code);
		}
	}

	// Gives the signed-in player's record in the game-server stand-in an item, as the server's own rewards do.
	static void ServerGives(long invenType, string id, long amount)
	{
		// Reaches the server's non-public Handlers type by reflection. It finds the user whose idx
		// equals the client's stored user_idx; Single throws if there is none or more than one.
		Type handlers = typeof(GameServer.Server).Assembly.GetType("GameServer.Handlers");
		string idx = CustomPlayerPrefs.GetStringData(NetworkDataKey.user_idx);
		object user = ((IEnumerable)handlers.GetField("users", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null)).Cast<object>()
			.Single(u => (string)u.GetType().GetField("idx").GetValue(u) == idx);
		// Give takes the user, inventory type, item id and amount. A negative amount takes items
		// away, as the refused-craft test does with -9.
		handlers.GetMethod("Give", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { user, invenType, id, amount });
	}

	[Fact]
	public void InventoryListsTheCachedItemsAndSortsACategoryAsItsSortSays()
	{
		Tables();
		NetworkTableData data = Singleton<NetworkTableData>.instance;
		// The cache is replaced by five items: three of type 10, one of type 11 and a stack of
		// four of type 13.
		data.user_inven_list.Clear();
		data.user_inven_list.AddRange(new[] { Item("11", "10", "4010001", "1"), Item("12", "11", "5000001", "1"), Item("13", "10", "4010002", "3"), Item("14", "10", "4020001", "2"), Item("15", "13", "7300001", "1", "4") });
		UIInventoryPanel panel = UnitySingleton<UIManager>.instance.ShowPanel(UI_PANEL.INVENTORY_PANEL) as UIInventoryPanel;
		PlayerLoop.Frame(0.1f);
		// The All list keeps insertion order by inven_idx. For the stacked item, the level label
		// shows its amount, 4, not its level, 1.
		Assert.Equal(new[] { 11, 12, 13, 14, 15 }, panel.inventoryAllItemList.Select(t => t.GetComponent<InventoryItem>().GETItemIndex));
		Assert.Equal("4", panel.GetInventoryPanelItem("15").GETItemLevel.text);

		UICamera.Tap(panel.weaponTab);
		panel.inventorySlotTable.isUseAscendingSort = true;
		// The flush command re-sorts with the ascending flag set. Items of other types stay in the
		// list but are deactivated, hence the activeSelf filter. The expected 13, 14, 11 runs
		// through levels 3, 2, 1.
		Singleton<CommandManager>.instance.Excute(UIInventoryPanel.inventorySortFlush);
		Assert.Equal(InventoryType.WEAPON, panel.GETSortInventoryState);
		Assert.Equal(new[] { 13, 14, 11 }, panel.inventoryAllItemList.Where(t => t.gameObject.activeSelf).Select(t => t.GetComponent<InventoryItem>().GETItemIndex));
	}

	[Fact]
	public void EquippingFromTheEquipInfoPanelSendsItsKeyAndMarksItEquipped()
	{
		SignedIn();
		UIInventoryPanel panel = UnitySingleton<UIManager>.instance.ShowPanel(UI_PANEL.INVENTORY_PANEL) as UIInventoryPanel;
		PlayerLoop.Frame(0.1f);
		// A new player's first armor starts equipped.
		InventoryItem armor = panel.inventoryAllItemList.Select(t => t.GetComponent<InventoryItem>()).First(s => s.GETItemInventoryType == InventoryType.ARMOR);
		Assert.True(armor.GETIsEquiping);

		UICamera.Tap(armor.gameObject);
		Assert.True(panel.equipInfoPanel.gameObject.activeSelf);
		// The first tap unequips, which sends armor_idx "0". The second tap re-equips the same
		// inven_idx. Each change waits for the server's reply.
		UICamera.Tap(panel.equipInfoPanel.equipButton.gameObject);
		StartTests.Until(() => !armor.GETIsEquiping);
		Assert.Equal("0", UnitySingleton<NetworkTableHelper>.instance.GetUseCharacter().armor_idx);
		UICamera.Tap(panel.equipInfoPanel.equipButton.gameObject);
		StartTests.Until(() => armor.GETIsEquiping);
		Assert.Equal(armor.GETItemIndex.ToString(), UnitySingleton<NetworkTableHelper>.instance.GetUseCharacter().armor_idx);
	}

	[Fact]
	public void CraftingSendsTheCreateKeyWithTheChosenMaterials()
	{
		SignedIn();
		UICreateEquipmentPanel panel = UnitySingleton<UIManager>.instance.ShowPanel(UI_PANEL.CREATE_EQUIP_PANEL) as UICreateEquipmentPanel;
		NetworkManager network = UnitySingleton<NetworkManager>.instance;
		// The private request queue is read by reflection, so the test can see exactly what would
		// be sent.
		ICollection queue = (ICollection)typeof(NetworkManager).GetField("networkMessageQueue", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(network);
		PlayerLoop.Frame(0.1f);
		// The requests made at sign-in and by the panel must drain first; otherwise they would be
		// counted below.
		StartTests.Until(() => queue.Count == 0 && !network.IsQueueCalcState);
		string stack = Singleton<NetworkTableData>.instance.user_inven_list.First(i => i.item_id == "7300001").inven_idx;

		UICamera.Tap(panel.equipmentListPanel.createEquipmentArmor);
		UICamera.Tap(panel.equipmentInfoPanel.createItemButton);
		// The create button only opens a confirmation; nothing is queued until OK is tapped.
		Assert.Empty(queue);
		UICamera.Tap(Singleton<LobbyController>.instance.GETPopupPanel.OKButton.gameObject);
		object request = queue.Cast<object>().Single();
		Assert.Equal("armor_create", request.GetType().GetField("url").GetValue(request));
		Hashtable packet = (Hashtable)request.GetType().GetField("sendPacket").GetValue(request);
		Assert.Equal("5000001", packet[NetworkDataKey.create_Idx]);
		IDictionary materials = (IDictionary)packet[NetworkDataKey.indexs];
		Assert.Single(materials);
		// Materials are keyed index1, index2 and so on, and hold the stack's inven_idx as an int,
		// so the cached string is converted before comparing.
		Assert.Equal(Convert.ToInt32(stack), materials[NetworkDataKey.index + "1"]);
		StartTests.Until(() => queue.Count == 0 && !network.IsQueueCalcState);
		// After the reply, the cached inventory and goods reflect the craft.
		Assert.Equal(2, Singleton<NetworkTableData>.instance.user_inven_list.Count(i => i.item_id == "5000001"));
		Assert.Equal("9000", UnitySingleton<NetworkTableHelper>.instance.GetGoods().money);
	}

	[Fact]
	public void ACraftLowersTheMaterialCountAndARefusedCraftShowsItsMessage()
	{
		SignedIn();
		ServerGives(13, "7300001", -9);	// one of the starting ten left
		UICreateEquipmentPanel panel = UnitySingleton<UIManager>.instance.ShowPanel(UI_PANEL.CREATE_EQUIP_PANEL) as UICreateEquipmentPanel;
		PlayerLoop.Frame(0.1f);
		UICamera.Tap(panel.equipmentListPanel.createEquipmentArmor);
		// The label reads owned/needed, so one of one is enough to craft.
		StartTests.Until(() => panel.stuffInfo.text.Contains(" 1/1"));
		UICamera.Tap(panel.equipmentInfoPanel.createItemButton);
		UICamera.Tap(Singleton<LobbyController>.instance.GETPopupPanel.OKButton.gameObject);
		StartTests.Until(() => panel.stuffInfo.text.Contains(" 0/1"));

		// Hides the popup left by the first craft, so the second tap reaches the create button.
		UnitySingleton<UIManager>.instance.HidePanel(UI_PANEL.CREATE_EQUIP_POPUP_PANEL);
		UICamera.Tap(panel.equipmentInfoPanel.createItemButton);
		UICamera.Tap(Singleton<LobbyController>.instance.GETPopupPanel.OKButton.gameObject);
		// With no material left, the server refuses, and its message key shows in the popup.
		StartTests.Until(() => Singleton<LobbyController>.instance.GETPopupPanel != null && Singleton<LobbyController>.instance.GETPopupPanel.ExplanationLabel.text == "#13000273");
	}
}
