using UnityEngine;

/// <summary>
/// An object placed on the map (an item, a box): ShowObject shows it with its full colour again
/// after it was taken from its pool.
/// </summary>
public class MapObjectInfo : MonoBehaviour
{
	public void ShowObject()
	{
		gameObject.SetActive(true);
		tk2dSprite sprite = GetComponent<tk2dSprite>();
		if (sprite != null)
		{
			sprite.color = Color.white;
		}
	}
}
