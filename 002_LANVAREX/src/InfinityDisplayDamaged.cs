/*
 * Damage-text setup that anchors to a direct child named InfinityTimeText instead of the
 * DisplayDamagedPivot child the base class searches for.
 */
using UnityEngine;

public class InfinityDisplayDamaged : DisplayDamaged {
	
	protected override void Set()
	{
		// Setup runs only while target is null, so a target assigned beforehand leaves mText null
		// and GetText calls Set again on every read.
		if(target == null)
		{
			for(int i = 0; i < gameObject.transform.childCount; i++)
			{
				if(gameObject.transform.GetChild(i).name == "InfinityTimeText")
				{
					target = gameObject.transform.GetChild(i);
					break;
				}
			}
			if(HUDRoot.go == null)
			{
				Destroy(this);
				return;
			}
			if(prefab.transform.parent != HUDRoot.go.transform.parent)
				child = NGUITools.NotInstantiateAddChild(HUDRoot.go, prefab);
			mText = child.GetComponentInChildren<HUDText>();
			child.AddComponent<UIFollowTarget>().target = target;
		}
	}
}
