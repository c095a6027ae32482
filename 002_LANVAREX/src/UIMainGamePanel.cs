using System;
using UnityEngine;
using LANVAREX;

/// <summary>
/// The in-game HUD panel: it opens the pause panel beside it, shows the bought boosters (children
/// of BoosterItems named after their ThumBoosterType), the X mark, the global quest's progress, the
/// run's score and gold, and the HP and SP bars (their StateBarControllers). A tap on the touch area
/// is the player's normal attack; the super attack button and the skill buttons (Skill_N) attack too.
/// An infinity run shows its time left (infinityTimer's InfinityTimeText); a boss's HP bar shows when
/// its fight comes.
/// </summary>
public class UIMainGamePanel : UIPanelBase
{
	public GameObject xMark;
	public UILabel questAchieveLabel;
	public GameObject questCompleteMark;
	public GameObject touchArea;
	public UISuperAttackButton superAttackButton;
	public UISkillAttackButton[] skillButtons;
	public UILabel scoreLabel;
	public UILabel moneyLabel;
	public GameObject bossHpBar;
	public InfinityDisplayDamaged infinityTimer;
	public UILabel infinityTimeText;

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

		UIEventListener.Get(touchArea).onClick = go => Player(player => player.NormalAttack());
		UIEventListener.Get(superAttackButton.gameObject).onClick = go => Player(player => player.SuperAttack());
		foreach (UISkillAttackButton skill in skillButtons)
		{
			UISkillAttackButton button = skill;
			UIEventListener.Get(button.gameObject).onClick = go => Player(player => player.SkillAttack(button));
		}
	}

	static void Player(Action<PCBehavior> act)
	{
		PCBehavior player = UnitySingleton<InGamePlayManager>.instance.GetPlayer;
		if (player != null)
		{
			act(player);
		}
	}

	void Update()
	{
		InGamePlayManager manager = UnitySingleton<InGamePlayManager>.instance;
		scoreLabel.text = manager.GetScore().ToString();
		moneyLabel.text = manager.GetMoney().ToString();
		bool isInfinity = UnitySingleton<DataManager>.instance.GETGameMode == GameMode.Infinity;
		infinityTimer.gameObject.SetActive(isInfinity);
		if (isInfinity)
		{
			infinityTimeText.text = Math.Ceiling(UnitySingleton<InfinityManager>.instance.GETRemainTime).ToString();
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
