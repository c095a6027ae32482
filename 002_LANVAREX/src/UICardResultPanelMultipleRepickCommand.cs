/*
 * Command that calls Reset on its UICardResultPanel, returning false when the panel is null.
 */
using UnityEngine;

public class UICardResultPanelMultipleRepickCommand : Command
{
	private UICardResultPanel mPanel;

	public UICardResultPanelMultipleRepickCommand(UICardResultPanel panel)
	{
		mPanel = panel;
	}

	public override bool Excute()
	{
		if (mPanel == null)
		{
			return false;
		}
		
		mPanel.Reset();

		return true;
	}
}
