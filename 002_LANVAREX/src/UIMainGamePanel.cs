using System;
using UnityEngine;
using LANVAREX;

/// <summary>
/// The in-game HUD panel: it opens the pause panel beside it, shows the bought boosters (children
/// of BoosterItems named after their ThumBoosterType), the X mark and the global quest's progress.
/// </summary>
public class UIMainGamePanel : UIPanelBase
{
	public GameObject xMark;
	public UILabel questAchieveLabel;
	public GameObject questCompleteMark;

	Transform boosterItemRoot { get { return transform.Find("BoosterItems"); } }

	UIGamePausePanel pausePanel;
	public UIGamePausePanel GETPausePanel { get { return pausePanel; } }

	public override void Init()
	{
		base.Init();
		pausePanel = UnitySingleton<UIManager>.instance.ShowPanel(UI_PANEL.MAINGAME_PAUSE_PANEL, false) as UIGamePausePanel;

		xMark.SetActive(false);
		questCompleteMark.SetActive(false);
		var boosters = UnitySingleton<InGamePlayManager>.instance.GETThumBoosterList;
		foreach (Transform item in boosterItemRoot)
		{
			item.gameObject.SetActive(Enum.IsDefined(typeof(ThumBoosterType), item.name) && boosters.Contains((ThumBoosterType)Enum.Parse(typeof(ThumBoosterType), item.name)));
		}
	}

	public void BoosterItemDeActive(string itemName)
	{
		Transform item = boosterItemRoot.Find(itemName);
		if (item != null)
		{
			item.gameObject.SetActive(false);
		}
	}

	public void SetXMark(bool isShow)
	{
		xMark.SetActive(isShow);
	}

	/// <summary>
	/// Sent by QuestManager with the quest's running total.
	/// </summary>
	void GlobalQuestAchieveFlush(int achieveCurrent)
	{
		questAchieveLabel.text = achieveCurrent.ToString();
	}

	void GlobalQuestComplete()
	{
		questCompleteMark.SetActive(true);
	}
}
