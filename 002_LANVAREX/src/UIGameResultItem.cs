/*
 * Shows one result item: SetItem stores the inventory type and fills the icon, grade, star and
 * name, and the getters expose the widgets.
 */
using UnityEngine;

public class UIGameResultItem : MonoBehaviour 
{
	public UILabel equipLevel;
	public UILabel stuffAmount;

	public UISprite iconName;
	public UISprite iconGrade;
	public UISprite iconGradeStar;

	public UILabel itemNameLebel;

	/// <summary>
	/// Stays NONE until SetItem runs.
	/// </summary>
	private LANVAREX.InventoryType itemInventoryType = LANVAREX.InventoryType.NONE;

	public UILabel GETEquipLevel
	{
		get{return equipLevel;}
	}

	public UILabel GETStuffAmount
	{
		get{return stuffAmount;}
	}

	public UISprite GETIconName
	{
		get{return iconName;}
	}

	public UISprite GETIconGrade
	{
		get{return iconGrade;}
	}

	public UISprite GETIconGradeStar
	{
		get{return iconGradeStar;}
	}
	
	public UILabel GETItemNameLabel
	{
		get{return itemNameLebel;}
	}

	public LANVAREX.InventoryType GETInvenType
	{
		get{return itemInventoryType;}
	}

	public void SetItem(LANVAREX.InventoryType invenType, string icon, string grade, string gradeStar, string levelOrAmount, string itemName)
	{
		itemInventoryType = invenType;
		equipLevel.text = levelOrAmount;
		stuffAmount.text = levelOrAmount;

		// A single string serves as both level and amount; WEAPON, ARMOR and CARD show it in the
		// level label, and every other type in the amount label.
		if(invenType == LANVAREX.InventoryType.WEAPON ||
		   invenType == LANVAREX.InventoryType.ARMOR ||
		   invenType == LANVAREX.InventoryType.CARD)
		{
			stuffAmount.gameObject.SetActive(false);
			equipLevel.gameObject.SetActive(true);
		}
		else
		{
			stuffAmount.gameObject.SetActive(true);
			equipLevel.gameObject.SetActive(false);
		}

		iconName.spriteName = icon;
		iconGrade.spriteName = grade;
		iconGradeStar.spriteName = gradeStar;

		itemNameLebel.text = itemName;
	}
}
