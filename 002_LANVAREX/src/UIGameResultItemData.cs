/*
 * Holds one result item's six values as strings plus an inventory type; SetResultItemData takes
 * the same parameters in the same order as UIGameResultItem.SetItem, and the getters return them
 * unchanged.
 */
using UnityEngine;

public class UIGameResultItemData : MonoBehaviour 
{
	private string itemLevelOrAmount;
	private string iconName;
	private string iconGrade;
	private string iconGradeStar;
	private string itemLabelName;
	
	/// <summary>
	/// NONE until SetResultItemData is called.
	/// </summary>
	private LANVAREX.InventoryType itemInventoryType = LANVAREX.InventoryType.NONE;
	
	public string GETLevelOrAmount
	{
		get{return itemLevelOrAmount;}
	}
	
	public string GETIconName
	{
		get{return iconName;}
	}
	
	public string GETIconGrade
	{
		get{return iconGrade;}
	}

	public string GETIconGradeStar
	{
		get{return iconGradeStar;}
	}
	
	public string GETItemName
	{
		get{return itemLabelName;}
	}
	
	public LANVAREX.InventoryType GETInvenType
	{
		get{return itemInventoryType;}
	}

	public void SetResultItemData(LANVAREX.InventoryType invenType, string icon, string grade, string gradeStar, string levelOrAmount, string itemName)
	{
		itemInventoryType = invenType;

		iconName = icon;
		iconGrade = grade;
		iconGradeStar = gradeStar;

		itemLevelOrAmount = levelOrAmount;
		itemLabelName = itemName;
	}
}
