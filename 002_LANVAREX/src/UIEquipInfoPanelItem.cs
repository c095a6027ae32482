using UnityEngine;

/// <summary>
/// A row of the equipment info list: the item's name, its making chance and its description.
/// </summary>
public class UIEquipInfoPanelItem : MonoBehaviour
{
	public UILabel itemName;
	public UILabel itemProbability;
	public UILabel itemDescription;

	public void SetEquipItem(string name, string probabilityText, string desc)
	{
		itemName.text = name;
		itemProbability.text = probabilityText;
		itemDescription.text = desc;
	}
}
