/*
 * Builds a floating HUD text for this object on first use. The first read of GetText runs Set,
 * which finds the pivot child, attaches the prefab under HUDRoot.go and adds a UIFollowTarget so
 * the text tracks that pivot.
 */
using UnityEngine;
using LANVAREX;

public class DisplayDamaged : MonoBehaviour {
	public HUDText mText;
	public Transform target;
	public GameObject prefab;
	public GameObject child;
	
	public HUDText GetText
	{
		get
		{
			// Set runs on every read while mText is null; if HUDRoot.go is missing, Set destroys
			// this component and the getter returns null.
			if(mText == null)
			{
				Set();
			}
			return mText;
		}
	}
	
	protected virtual void Set()
	{
		if(target == null)
			target = transform.FindChild("DisplayDamagedPivot");
		if(HUDRoot.go == null)
		{
			Destroy(this);
			return;
		}
		// When the prefab's parent already equals HUDRoot.go's parent, child is not reassigned, so
		// the existing child field is used.
		if(prefab.transform.parent != HUDRoot.go.transform.parent)
			child = NGUITools.NotInstantiateAddChild(HUDRoot.go, prefab);
		mText = child.GetComponentInChildren<HUDText>();
		child.AddComponent<UIFollowTarget>().target = target;
	}
}
