/*
 * Three commands wrap a UITodayQuestPanel so other code can show, hide or refresh it through
 * CommandManager by key, and UITodayQuestPanel.Init registers them. Each Excute returns false and
 * does nothing when the command was built with a null panel.
 */
using UnityEngine;

public class TodayQuestActiveCommand : Command {
	UITodayQuestPanel mPanel;
	
	public TodayQuestActiveCommand(UITodayQuestPanel panel) {
		mPanel = panel;
	}
	
	public override bool Excute() {
		if(mPanel == null) return false;
		
		mPanel.Active(true);
		return true;
	}
}

public class TodayQuestDeActiveCommand : Command {
	UITodayQuestPanel mPanel;
	
	public TodayQuestDeActiveCommand(UITodayQuestPanel panel) {
		mPanel = panel;
	}
	
	public override bool Excute() {
		if(mPanel == null) return false;

		mPanel.Active(false);
		return true;
	}
}

public class TodayQuestFlushCommand : Command {
	UITodayQuestPanel mPanel;

	public TodayQuestFlushCommand(UITodayQuestPanel panel) {
		mPanel = panel;
	}

	public override bool Excute() {
		if(mPanel == null)	return false;
		
		mPanel.TodayQuestConfirm();
		return true;
	}
}
