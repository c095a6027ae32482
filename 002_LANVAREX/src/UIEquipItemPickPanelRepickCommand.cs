/*
 * Wraps a UIEquipItemPickPanel. Excute() reports whether the panel still exists, and Excute(arg)
 * repicks using the GachaType parsed from arg.
 */
using LANVAREX;

public class UIEquipItemPickPanelRepickCommand : Command
{
	private UIEquipItemPickPanel mPanel;

	public UIEquipItemPickPanelRepickCommand(UIEquipItemPickPanel panel)
	{
		mPanel = panel;
	}

	public override bool Excute()
	{
		if ((bool)mPanel)
		{
			return true;
		}
		return false;
	}

	public override bool Excute(object arg)
	{
		mPanel.Repick(UtilManager.StringToEnum<GachaType>(arg as string));
		return base.Excute(arg);
	}
}
