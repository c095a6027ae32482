using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Inventory build Controller
/// </summary>
public class InventoryController : Singleton<InventoryController> {

	#region Create Item
	/// <summary>
	/// SlotSelector GameObject변수
	/// </summary>
	private GameObject inventorySelector;

	/// <summary>
	/// SlotSelector Prefab path
	/// </summary>
	private string invenSelectorPath = string.Format("{0}{1}", LANVAREX.NGUIResourcesPath.NGUILobbyPanelPath, "LobbyInven_Slot_Selector");

	/// <summary>
	/// SlotSelector GameObject접근자
	/// </summary>
	public GameObject GETInventorySelector
	{
		// The selector prefab is loaded on first use and then reused as one shared object for
		// every slot.
		get
		{
			//선택한 아이템 표시 UI
			if(inventorySelector == null)
				inventorySelector = UnitySingleton<ResourceManager>.instance.LoadPrefap(invenSelectorPath);
			return inventorySelector;
		}
	}

	/// <summary>
	/// Inventory Item 설정
	/// </summary>
	/// <param name="itemComponent">Inventory Item Script Component</param>
	/// <param name="itemInvenType">어둠무기 정보</param>
	/// <param name="itemId">아이템 Table id(없으면 0)</param>
	/// <param name="itemIndex">Invenotory Slot index</param>
	/// <param name="itemLevelOrNumber">아이템 레벨</param>
	/// <param name="itemIconGradeStar">아이템 등급</param>
	/// <param name="itemIconName">아이템 아이콘 이름</param>
	/// <param name="itemIconGrade">아이템 슬롯 등급 이름</param>
	/// <param name="callBack">CallBack</param>
	/// <param name="isEquiping">착용 유무</param>
	/// <param name="isDisable">슬롯 활성 유무(잠금 슬롯)</param>
	/// <param name="equipingLabel">착용시 표출될 글</param>
	/// <param name="equipingColor">착용 슬롯 텍스트 색상</param>
	public void SetInventoryItem(InventoryItem itemComponent, LANVAREX.InventoryType itemInvenType, int itemId, int itemIndex, int itemLevelOrNumber, 
								int itemIconGradeStar, string itemIconName, string itemIconGrade, System.Action<GameObject, LANVAREX.InventoryType, Dictionary<string, string>>callBack, bool isEquiping, 
								bool isDisable, string equipingLabel = "", Color equipingColor = default( Color ))
	{
		if(itemComponent)
		{
			itemComponent.SetItem(itemInvenType, itemId, itemIndex, itemLevelOrNumber, itemIconGradeStar, itemIconName, itemIconGrade);
			itemComponent.SetItemClickAction(callBack);
			// While the tutorial is ONGOING, the equipped flag for ARMOR and CARD comes from the
			// tutorial save points, whatever the caller passed. Other types keep the caller's
			// value.
			if(CustomPlayerPrefs.GetIntData(LANVAREX.TutorialKey.TutorialAllClear) == (int)LANVAREX.TutorialAllClear.ONGOING)
			{
				if(itemInvenType == LANVAREX.InventoryType.ARMOR)
				{
					if(UnitySingleton<TutorialSavePointController>.instance.GetSavePointBool(LANVAREX.TutorialKey.Act04_TutorialLobbyArmorEquipComplete))
						isEquiping = true;
					else
						isEquiping = false;
				}
				else if(itemInvenType == LANVAREX.InventoryType.CARD)
				{
					if(UnitySingleton<TutorialSavePointController>.instance.GetSavePointBool(LANVAREX.TutorialKey.Act06_TutorialCardEquipComplete))
						isEquiping = true;
					else
						isEquiping = false;
				}
				itemComponent.SetItemEquiping(isEquiping, equipingLabel, equipingColor);
			}
			else
				itemComponent.SetItemEquiping(isEquiping, equipingLabel, equipingColor);
			itemComponent.SetItemDisable(isDisable);
		}
	}

	/// <summary>
	/// 슬롯 표시 GameObject 활성화/비활성화 및 위치 조정
	/// </summary>
	/// <param name="parent">GameObject를 위치시킬 Parent Transform</param>
	/// <param name="isActivate">SlotSelector Activate여부</param>
	/// <param name="callBack">CallBack</param>
	public void SetSelectorActivate(GameObject parent, bool isActivate, System.Action callBack = null)
	{
		if(parent != null)
			NGUITools.NotInstantiateAddChild(parent, GETInventorySelector, Vector3.zero, 1);

		GETInventorySelector.SetActive(isActivate);

		// The callback runs after the selector's active state has been applied.
		if(callBack != null)
			callBack();
	}	
	#endregion

	/// <summary>
	/// 어둠무기 탄환에 대한 파편의 결합에 따른 개조 레벨 설정 
	/// </summary>
	/// <param name="skillCardTable">Table Data Script Component</param>
	/// <returns>개조 레벨에 딸 파편의 개조 내용(Table Script Component 의 referenceText1에 기술된 곳으로부터 Value1 혹은 Value2까지 받아옴)</returns>
	public string SetSkillCardStatInfo(LANVAREX.TableSkillCard skillCardTable)
	{
		string resultString = string.Empty;
		float resultCardValue = 0;
		// If referenceText1 contains "Tresure_Value1", the last format value is tresure_Value1;
		// otherwise it is max_Tresure_Value.
		if(skillCardTable.referenceText1.Contains("Tresure_Value1"))
		{
			resultCardValue = skillCardTable.tresure_Value1;
		}
		else
		{
			resultCardValue = skillCardTable.max_Tresure_Value;
		}

		List<int> descriptionValueList = new List<int>();
		descriptionValueList.Clear();

		List<string> descriptionValueStringArray = new List<string>();
		descriptionValueStringArray.Clear();

		// Stats that are zero are skipped, so the nonzero ones move up to fill the lower indices.
		// For example, with health 0 and mana 5, mana becomes {0} and the treasure value becomes
		// {1}.
		if(skillCardTable.health != 0)
			descriptionValueList.Add(skillCardTable.health);

		if(skillCardTable.mana != 0)
			descriptionValueList.Add(skillCardTable.mana);

		if(skillCardTable.damage1 != 0)
			descriptionValueList.Add(skillCardTable.damage1);

		if(skillCardTable.critical != 0)
			descriptionValueList.Add(skillCardTable.critical);

		for(int i = 0; i < descriptionValueList.Count; i++)
		{
			if(descriptionValueList[i] != 0)
				descriptionValueStringArray.Add(descriptionValueList[i].ToString());
		}

		// The treasure value is always added last, so its index equals the number of nonzero
		// stats.
		descriptionValueStringArray.Add(resultCardValue.ToString());

		resultString = UnitySingleton<DataManager>.instance.GetSkillCardTxtInfo(skillCardTable.text1);
		// A table text that holds a literal backslash followed by n becomes a real line break
		// here.
		resultString = resultString.Replace("\\n", "\n");

		// The text's placeholders must fit this list. A placeholder index beyond the list makes
		// string.Format throw FormatException.
		resultString = string.Format(resultString, descriptionValueStringArray.ToArray());
		
		return resultString;
	}
}
