/*
 * Publishes this panel's GameObject in a static field on init and destroys it again on teardown.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Examples/HUD Root")]
public class HUDRoot : UIPanelBase
{
	static public GameObject go;

	public override void Awake_Init()
	{
		base.Awake_Init();
		go = gameObject;
	}

	public override void OnDestroy()
	{
		base.OnDestroy();
		if (go != null)
			Object.Destroy(go);
	}
}
