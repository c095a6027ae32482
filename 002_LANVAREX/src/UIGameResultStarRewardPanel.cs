/*
 * A result panel that ignores close requests until SetClose(true) has been called, then closes
 * through the base panel.
 */
using UnityEngine;

public class UIGameResultStarRewardPanel : UIPanelBase
{
	private bool isClose;

	public UIGameResultStarRewardPanel()
	{

	}
	
	public override void Awake_Init()
	{
		base.Awake_Init();

	}
	
	public override void Init()
	{
		base.Init();
	}
	
	protected override void PopupClose(GameObject go)
	{
		if (isClose)
		{
			base.PopupClose(go);
		}
	}
	
	public void SetClose(bool isPanelClose)
	{
		isClose = isPanelClose;
	}
}
