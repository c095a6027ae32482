// The other runs played from stage select through the start's scene: an infinity run's waves, its end and its share, a
// guerrilla run in its hours, a chapter's boss stage, the weekend boss dungeon (started as its event panel starts it),
// stage 5-10's ending comic and the hero trial.
using System;
using LANVAREX;
using UnityEngine;
using Xunit;

public class RunTests
{
	static UIStateManager.UI_STATE State { get { return UnitySingleton<UIStateManager>.instance.GETCurrentState(); } }

	static InGamePlayManager Game { get { return UnitySingleton<InGamePlayManager>.instance; } }

	static string Text(string path)
	{
		GameObject go = GameObject.Find(path);
		return go != null ? go.GetComponent<UILabel>().text : null;
	}

	// Taps the touch area (and the super attack) while the run goes on; a boss's dialog is tapped through.
	static void Fight(bool superAttack, int frames = 1500)
	{
		for (int i = 0; i < frames && State == UIStateManager.UI_STATE.STATE_MAINGAME && Game.GETGameResult == GameResult.None; i++)
		{
			if (i % 3 == 0) Scene.Command("tap touchArea");
			if (superAttack && i % 15 == 0) Scene.Command("tap superAttackButton");
			if (i % 10 == 0 && GameObject.Find("touchBG") != null) Scene.Command("tap touchBG");
			StartTests.Frames(1);
		}
	}

	// The boss's opening dialog tapped through, until its HP bar shows.
	static void BossHpBar()
	{
		StartTests.Until(() =>
		{
			if (GameObject.Find("touchBG") != null) Scene.Command("tap touchBG");
			return GameObject.Find("bossHpBar") != null;
		});
	}

	// A boss stage after stage select: the warning, the boss's entrance, then the fight, in which the boss hurts the player.
	// Standing still first (frames), the boss's axes hurt only the player: its summoned monster does not fall to them.
	static void BossFight(bool superAttack, int standStill = 0)
	{
		StartTests.Until(() => Game.GETAllGameStateRun);
		StartTests.Until(() => GameObject.Find("UIWarningPanel") != null);
		StartTests.Until(() => GameObject.Find("UIBossAppearPanel") != null);
		Assert.Equal("MaengHoek", Game.GETBoss.name);
		BossHpBar();
		StartTests.Frames(standStill);
		Assert.Equal(0, Game.GetScore());
		int health = Game.GetPlayerInfo.GetHealth;
		Fight(superAttack);
		Assert.True(Game.GETBossBehavior.DieConfirm());
		Assert.True(Game.GetPlayerInfo.GetHealth < health);
		Assert.Equal(GameResult.Victory, Game.GETGameResult);
		StartTests.Until(() => GameObject.Find("resultMainMoveButton") != null);
	}

	static void ToStage(int chapter, int stage)
	{
		StartTests.PastTheTutorial(chapter, stage);
		StartTests.Tap("gameStartButton");
		StartTests.Frames(20);
		StartTests.Tap(chapter + " - " + stage);
		StartTests.Frames(10);
		StartTests.Tap("gameStartButton");
	}

	[Fact]
	public void InfinityRunComesInWavesUntilItsTimeRunsOutThenItsScoreIsRankedAndShared()
	{
		StartTests.InOwnDataFolder(() =>
		{
			StartTests.PastTheTutorial();
			StartTests.Tap("gameStartButton");
			StartTests.Tap("stageSelectInfinityButton");
			StartTests.Tap("gameStartButton");
			StartTests.Until(() => Game.GETAllGameStateRun);
			Assert.Equal(1, Game.GETCurrentInfinityWaveCount);
			Assert.Equal(2, UnitySingleton<MonsterMananger>.instance.GetActiveMonsterList().Count);
			for (int i = 0; i < 600 && Game.GETCurrentInfinityWaveCount < 2; i++)
			{
				if (i % 3 == 0) Scene.Command("tap touchArea");
				StartTests.Frames(1);
			}
			Assert.Equal(3, UnitySingleton<MonsterMananger>.instance.GetActiveMonsterList().Count);
			Assert.NotNull(GameObject.Find("UIWavePanel"));
			StartTests.Until(() => Game.GETGameResult != GameResult.None);
			Assert.Equal(0f, UnitySingleton<InfinityManager>.instance.GETRemainTime);
			Assert.False(Game.GetPlayer.DieConfirm());
			Assert.Equal(GameResult.EventDungeon, Game.GETGameResult);
			int score = Game.GetScore();
			StartTests.Tap("resultNextStageButton");
			StartTests.Tap("snsTwitterButton");
			StartTests.Until(() => Text("UIPopUpPanel/ExplanationLabel") != null);
			Assert.Equal("#13001544", Text("UIPopUpPanel/ExplanationLabel"));
			Assert.Equal(score, Game.GETInfinityScore);
			StartTests.Tap("UIPopUpPanel/OKButton");
			StartTests.Tap("infinityWarSnsPanel/closeButton");
			StartTests.Tap("resultReplayButton");
			StartTests.Until(() => Text("rankPanelGrid/0/waveAndKillCount") == "WAVE : 2\nKILL : 2");
			Assert.Equal("WAVE : 2\nKILL : 2", Text("rankPanelGrid/0/waveAndKillCount"));
		});
	}

	[Fact]
	public void GuerrillaRunInItsHoursIsPlayedToItsFlagAndEndsWithStageDayEnd()
	{
		// A time zone where it is now 12 o'clock, the first of the guerrilla hours.
		string zone = Environment.GetEnvironmentVariable("TZ");
		int offset = DungeonOpenCloseTime.guerrillaStartTime_1 - DateTime.UtcNow.Hour;
		Environment.SetEnvironmentVariable("TZ", "Etc/GMT" + (offset > 0 ? "-" : "+") + Math.Abs(offset));
		TimeZoneInfo.ClearCachedData();
		try
		{
			StartTests.InOwnDataFolder(() =>
			{
				StartTests.PastTheTutorial();
				StartTests.Tap("gameStartButton");
				StartTests.Tap("stageSelectGuerrillaButton");
				StartTests.Until(() => GameObject.Find("UIStageSelectEventPanel").GetComponent<UIPanel>().alpha == 1f);
				StartTests.Tap("selectButtons[1]");
				StartTests.Tap("gameStartButton");
				StartTests.Until(() => Game.GETAllGameStateRun);
				Assert.Equal(GameMode.Guerrilla, UnitySingleton<DataManager>.instance.GETGameMode);
				Assert.Equal(3, UnitySingleton<MonsterMananger>.instance.GetActiveMonsterList().Count);
				Fight(false);
				Assert.Equal(GameResult.Victory, Game.GETGameResult);
				StartTests.Until(() => GameObject.Find("resultMainMoveButton") != null);
				Assert.Equal("1", UnitySingleton<NetworkTableHelper>.instance.GetEventDungeonEndStage().game_count);
				Assert.Equal("200", Text("starRoots[1]/EventDungeon/eventDungeonRewardAmount"));
			});
		}
		finally
		{
			Environment.SetEnvironmentVariable("TZ", zone);
			TimeZoneInfo.ClearCachedData();
		}
	}

	[Fact]
	public void ChaptersBossStageIsFoughtToTheBossFallAndEndsWithStageEnd()
	{
		StartTests.InOwnDataFolder(() =>
		{
			ToStage(1, 5);
			BossFight(false, 160);
			Assert.Equal(UnitySingleton<DataManager>.instance.GetChangedStageIndex(1, 5).ToString(), UnitySingleton<NetworkTableHelper>.instance.GetStartStage().index.Split('_')[1]);
			Assert.Equal(UIStateManager.UI_STATE.STATE_RESULT, State);
			Assert.Equal("text_victory_en", GameObject.Find("resultSpriteName").GetComponent<UISprite>().spriteName);
		});
	}

	[Fact]
	public void WeekendBossDungeonStartedAsItsEventPanelStartsItTakesItsBossStatsAndEndsWithStageBossEnd()
	{
		StartTests.InOwnDataFolder(() =>
		{
			StartTests.PastTheTutorial();
			StartTests.Tap("gameStartButton");
			StartTests.Frames(20);
			DataManager data = UnitySingleton<DataManager>.instance;
			// What the event panel sets on a weekend day for its first stage.
			data.GETGameMode = GameMode.Boss;
			data.GETBossDungeonChapter = 10000;
			data.GETBossDungeonStage = 1;
			data.GETBossDungeonStageIndex = data.GetStageInfo(10000, 1).Value.StageID;
			GameObject.Find("UIStageSelectPanel").GetComponent<BossDungeon>().GameStart(null);
			BossFight(true);
			Assert.Equal(data.GETBossStat(10000, 1).health, Game.GETBossBehavior.GETStatInfo.GetMaxHealth);
			Assert.Equal("21100001", UnitySingleton<NetworkTableHelper>.instance.GetEventDungeonStartStage().index.Split('_')[1]);
			Assert.Equal("1", UnitySingleton<NetworkTableHelper>.instance.GetEventDungeonEndStage().game_count);
		});
	}

	[Fact]
	public void ClearingStage5To10ShowsTheEndingComicThenTheResult()
	{
		StartTests.InOwnDataFolder(() =>
		{
			ToStage(5, 10);
			StartTests.Until(() => Game.GETBoss != null);
			BossHpBar();
			Game.GETBossBehavior.TakeDamaged(Game.GETBossBehavior.GETStatInfo.GetHealth);
			StartTests.Until(() => GameObject.Find("touchBG") != null);
			StartTests.Tap("skipButton");
			StartTests.Until(() => Text("UIGameEnding0510Panel/textGo") == "#1", 1000);
			Assert.Equal("#1", Text("UIGameEnding0510Panel/textGo"));
			Assert.NotNull(GameObject.Find("UIGameEnding0510Panel/Ending_1"));
			Assert.Equal(GameResult.None, Game.GETGameResult);
			// The player never struck: the run's gold is the boss's coins, taken while the comic plays.
			Assert.True(Game.GetMoney() > 0);
			StartTests.Tap("UIGameEnding0510Panel/skipButton");
			StartTests.Until(() => GameObject.Find("resultSpriteName") != null);
			Assert.Null(GameObject.Find("UIGameEnding0510Panel"));
			Assert.Equal(GameResult.Victory, Game.GETGameResult);
			Assert.Equal(UIStateManager.UI_STATE.STATE_RESULT, State);
		});
	}

	[Fact]
	public void HeroTrialPlaysItsBossStageWithTheChosenHeroToTheResult()
	{
		StartTests.InOwnDataFolder(() =>
		{
			StartTests.PastTheTutorial();
			StartTests.Tap("characterButton");
			StartTests.Frames(10);
			StartTests.Tap("3020001");
			StartTests.Frames(10);
			StartTests.Tap("characterExperienceButton");
			StartTests.Frames(10);
			StartTests.Tap("UIPopUpPanel/OKButton");
			StartTests.Until(() => Game.GETAllGameStateRun);
			Assert.Equal("kuwan", Game.GetPlayer.name);
			BossFight(true);
			Assert.Equal(UIStateManager.UI_STATE.STATE_RESULT, State);
			Assert.Equal(GameMode.Experience, UnitySingleton<DataManager>.instance.GETGameMode);
		});
	}

	[Fact]
	public void WonStageGivesTheStarsOfTheGoalsItsRunMet()
	{
		StartTests.InOwnDataFolder(() =>
		{
			ToStage(1, 1);
			StartTests.Until(() => Game.GETAllGameStateRun);
			// Taps quick enough that each hit comes within a second of the last, through 1-1's stream of monsters.
			for (int i = 0; i < 1500 && Game.GETGameResult == GameResult.None; i++)
			{
				if (i % 2 == 0) Scene.Command("tap touchArea");
				StartTests.Frames(1);
			}
			Assert.Equal(GameResult.Victory, Game.GETGameResult);
			StartTests.Until(() => GameObject.Find("resultMainMoveButton") != null);
			// The combo (30 hits in a row), the kills (90% of the monsters) and the health left (80%): all clear.
			foreach (string star in new[] { "starRoots[0]/Star", "starRoots[1]/Star", "starRoots[2]/Star" })
				Assert.NotNull(GameObject.Find(star));
			DataManager data = UnitySingleton<DataManager>.instance;
			Assert.Equal(new[] { true, true, true, true, true }, data.GetStageStarClearState(data.GetChangedStageIndex(1, 1)));
			Assert.Equal("45", GameObject.Find("starRewardPanel/starAllRewardRoot/starAllRewardAmount").GetComponent<UILabel>().text);
			// The star rewards are paid: the third star's and the all-star reward are 45 jewels each, on the starting 700.
			StartTests.Tap("resultMainMoveButton");
			UIGoodsPanel goods = StartTests.Lobby();
			StartTests.Until(() => goods.cash.text == "790");
		});
	}
}
