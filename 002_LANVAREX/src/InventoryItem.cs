using UnityEngine;
using System;
using System.Collections.Generic;
using LANVAREX;

/// <summary>
/// An inventory slot: the item's icon, grade frame, star grade and level ("Lv N"; a stuff shows
/// its amount), its equipped mark and its lock. A tap runs the destination-card action when one
/// is set, otherwise the click action with the item's values.
/// </summary>
public class InventoryItem : MonoBehaviour
{
	public UISprite itemIcon;
	public UISprite itemIconGrade;
	public UISprite itemStarGrade;
	public UILabel itemLevel;
	public UILabel equipingLabel;
	public GameObject itemDisable;

	InventoryType inventoryType = InventoryType.NONE;
	int itemId;
	int itemIndex;
	int levelOrNumber;
	int gradeStar;
	bool isEquiping;
	bool isDisable;
	Action<GameObject, InventoryType, Dictionary<string, string>> clickAction;
	Action desCardClick;

	public int GETItemGradeStarNumber { get { return gradeStar; } }
	public int GETItemId { get { return itemId; } }
	public int GETItemIndex { get { return itemIndex; } }
	public int GETItemLevelNumber { get { return levelOrNumber; } }
	public bool GETIsEquiping { get { return isEquiping; } }
	public UISprite GETItemIcon { get { return itemIcon; } }
	public UISprite GETItemIconGrade { get { return itemIconGrade; } }
	public UILabel GETItemLevel { get { return itemLevel; } }
	public InventoryType GETItemInventoryType { get { return inventoryType; } }

	/// <summary>
	/// Empties the slot to the blank card placeholder.
	/// </summary>
	public void SetItem()
	{
		SetItem(InventoryType.CARD, 0, 0, 0, 0, "icon_mini_card", string.Empty);
		itemLevel.text = string.Empty;
	}

	public void SetItem(InventoryType type, int id, int index, int level, int star, string iconName, string iconGrade)
	{
		inventoryType = type;
		itemId = id;
		itemIndex = index;
		levelOrNumber = level;
		gradeStar = star;
		itemIcon.spriteName = iconName;
		itemIconGrade.spriteName = iconGrade;
		itemStarGrade.spriteName = string.Format("star_{0}", star);
		itemStarGrade.gameObject.SetActive(star > 0);
		itemLevel.text = type == InventoryType.STUFF ? level.ToString() : string.Format("Lv {0}", level);
	}

	public void SetItemClickAction(Action<GameObject, InventoryType, Dictionary<string, string>> callBack)
	{
		clickAction = callBack;
		UIEventListener.Get(gameObject).onClick = ItemClick;
	}

	public void SetDesCardClick(Action callBack)
	{
		desCardClick = callBack;
		UIEventListener.Get(gameObject).onClick = ItemClick;
	}

	/// <summary>
	/// An empty label keeps the prefab's equipped text and colour.
	/// </summary>
	public void SetItemEquiping(bool equiping, string label, Color color)
	{
		isEquiping = equiping;
		if (!string.IsNullOrEmpty(label))
		{
			equipingLabel.text = label;
			equipingLabel.color = color;
		}
		equipingLabel.gameObject.SetActive(equiping);
	}

	public void SetItemDisable(bool disable)
	{
		isDisable = disable;
		itemDisable.SetActive(disable);
	}

	/// <summary>
	/// Shows the new level text ("Lv N") and keeps its number.
	/// </summary>
	public void ItemLevelUp(string levelText)
	{
		itemLevel.text = levelText;
		levelOrNumber = Convert.ToInt32(levelText.Replace("Lv ", string.Empty));
	}

	void ItemClick(GameObject go)
	{
		if (isDisable)
			return;
		if (desCardClick != null)
		{
			// A tap on the chosen destination card clears it.
			Action action = desCardClick;
			desCardClick = null;
			SetItem();
			action();
		}
		else if (clickAction != null)
		{
			Dictionary<string, string> info = new Dictionary<string, string>();
			info.Add("item_id", itemId.ToString());
			info.Add("inven_idx", itemIndex.ToString());
			info.Add("level", levelOrNumber.ToString());
			clickAction(gameObject, inventoryType, info);
		}
	}
}
