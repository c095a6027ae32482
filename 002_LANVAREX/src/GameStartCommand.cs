/*
 * Command that starts a normal game on its panel, returning false when it was given no panel.
 */
using UnityEngine;

public class GameStartCommand : Command {
	private UIStageSelectPanel mPanel;

	public GameStartCommand(UIStageSelectPanel panel)
	{
		this.mPanel = panel;
	}

	public override bool Excute ()
	{
		if(mPanel== null)
			return false;
		
		mPanel.StartNormalGame(null);
		return true;
	}

}
