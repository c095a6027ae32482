using UnityEngine;
using LANVAREX;

/// <summary>
/// An object placed on the map (an item, a box): ShowObject shows it with its full colour again
/// after it was taken from its pool. An item (Item_&lt;name&gt;, "Item_Drink (2)" too, with a
/// Table_Item row for its name) is taken when the player's body touches it (not while the player
/// is down): its itemType gets the row's value, and it goes back to its pool.
/// </summary>
public class MapObjectInfo : MonoBehaviour
{
	public InGameItemType itemType;

	public void ShowObject()
	{
		gameObject.SetActive(true);
		tk2dSprite sprite = GetComponent<tk2dSprite>();
		if (sprite != null)
		{
			sprite.color = Color.white;
		}
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		string itemName = name.Split(' ')[0];
		if (other.gameObject.layer != LayerNumber.PCBodyLayer || !itemName.StartsWith("Item_") || UnitySingleton<InGamePlayManager>.instance.GetPlayer.DieConfirm())
		{
			return;
		}
		ItemInfo info = UnitySingleton<DataManager>.instance.GetItemInfo(itemName.Substring("Item_".Length));
		if (info == null)
		{
			return;
		}
		UnitySingleton<ItemManager>.instance.AcquisitionItem(itemType, info.miValue[1]);
		ResourceManager.HidePoolItem(gameObject);
	}
}
