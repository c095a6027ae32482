/*
 * Full loading panel that adds nothing to the base panel's setup.
 */
using UnityEngine;

public class UILoadingPanel : UIPanelBase {

	public override void Awake_Init()
	{
		base.Awake_Init ();
	}

	public override void Init()
	{
		base.Init ();
	}
}
