/*
 * Builds the smithy's selectable list and tracks which entry is lit. Awake_Init registers two
 * named commands with the CommandManager, adds one CreateEquipmentItem under the grid for each
 * weapon row and then each armor row, and repositions the grid. The click command is given a
 * GameObject; it lights that entry and dims the others. OnDestroy removes both commands, so they
 * work only while the panel exists.
 */
using UnityEngine;
using System.Collections.Generic;
using LANVAREX;

/// <summary>
/// The smithy's list: one CreateEquipmentItem for every weapon and armor, the tapped one lit.
/// createEquipmentArmor is the first armor's item (the tutorial points at it).
/// </summary>
public class UICreateEquipmentListPanel : UIPanelBase
{
	public static string createEquipmentListClick = "createEquipmentListClick";
	public static string createEquipmentListFinalSelectedNumber = "createEquipmentListFinalSelectedNumber";

	public UIGrid itemGrid;
	public GameObject createEquipmentArmor { get; private set; }

	private List<CreateEquipmentItem> items = new List<CreateEquipmentItem>();
	/// <summary>
	/// Stays -1 until the final-selected-number command stores an int here.
	/// </summary>
	private int selectedNumber = -1;

	public override void Awake_Init()
	{
		base.Awake_Init();
		Singleton<CommandManager>.instance.Add(createEquipmentListClick, new PanelCommand(args => Select((GameObject)args[0])));
		Singleton<CommandManager>.instance.Add(createEquipmentListFinalSelectedNumber, new PanelCommand(args => { selectedNumber = (int)args[0]; return true; }));
		DataManager dm = UnitySingleton<DataManager>.instance;
		foreach (TableWeapon w in dm.GetAllWeaponInfo())
			AddItem(InventoryType.WEAPON, w.id, w.iconName, w.grade, w.gradeStar, w.makeLevel, dm.GetWeaponTxtName(w.text4), dm.GetWeaponTxtInfo(w.text4));
		foreach (TableArmor a in dm.GetAllArmorInfo())
		{
			GameObject go = AddItem(InventoryType.ARMOR, a.id, a.iconName, a.grade, a.gradeStar, a.makeLevel, dm.GetArmorTxtName(a.text5), dm.GetArmorTxtInfo(a.text5));
			// Only the first armor row sets this; it stays null if there are no armor rows.
			if (createEquipmentArmor == null)
				createEquipmentArmor = go;
		}
		itemGrid.Reposition();
	}

	GameObject AddItem(InventoryType type, int id, string icon, string grade, int star, int makeLevel, string name, string info)
	{
		GameObject go = UnitySingleton<ResourceManager>.instance.LoadPrefap(NGUIResourcesPath.NGUILobbyPanelPath + "CreateEquipmentItem", itemGrid.gameObject);
		CreateEquipmentItem item = go.GetComponent<CreateEquipmentItem>();
		// The index is items.Count before the Add, so entries are numbered in list order: with 3
		// weapons, the first armor gets 3.
		item.SetItem(type, id, items.Count, icon, string.Format("grade_{0}", grade), string.Format("star_{0}", star), makeLevel.ToString(), string.Format("Lv {0}", makeLevel), name, info);
		item.itemActivate.gameObject.SetActive(false);
		items.Add(item);
		return go;
	}

	bool Select(GameObject go)
	{
		foreach (CreateEquipmentItem item in items)
		{
			// If go is not in the list, every entry is dimmed.
			item.itemActivate.gameObject.SetActive(item.gameObject == go);
			item.itemDeActivate.gameObject.SetActive(item.gameObject != go);
		}
		// While the tutorial is not all clear, each tap moves the tutorial pointer on.
		if (CustomPlayerPrefs.GetIntData(TutorialKey.TutorialAllClear) == 0)
			Singleton<LobbyController>.instance.GETTutorialPanel.ClickedFingerPoint();
		return true;
	}

	public override void OnDestroy()
	{
		Singleton<CommandManager>.instance.Remove(createEquipmentListClick);
		Singleton<CommandManager>.instance.Remove(createEquipmentListFinalSelectedNumber);
		base.OnDestroy();
	}
}
