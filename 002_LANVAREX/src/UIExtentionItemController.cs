/*
 * Formats localized text 15000068 with min and max into the label.
 */
using UnityEngine;

public class UIExtentionItemController : MonoBehaviour 
{
	public UILabel extentionLabel;
	
	public void SetInventoryState(int min, int max)
	{
		extentionLabel.text = string.Format(UnitySingleton<DataManager>.instance.GetText(15000068), min, max);
	}
	// Use this for initialization
	void Start () 
	{
	
	}
}
