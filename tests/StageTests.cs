// Stages played from stage select through the start's scene. Play itself needs physics (monsters' hits, the end flag's
// trigger), so the run's end is reached the way its hosts call it: FlagEvent's victory walk, or a monster's hits.
using UnityEngine;
using Xunit;

public class StageTests
{
	static UIStateManager.UI_STATE State { get { return UnitySingleton<UIStateManager>.instance.GETCurrentState(); } }

	static InGamePlayManager Game { get { return UnitySingleton<InGamePlayManager>.instance; } }

	static void Until(System.Func<bool> done)
	{
		for (int i = 0; i < 300 && !done(); i++) StartTests.Frames(1);
	}

	// tutorialCleared: as the tutorial's end saves it, with stage 1-1 open.
	static void ToStageSelect(bool tutorialCleared)
	{
		StartTests.NewPlayer();
		StartTests.Lobby();
		if (tutorialCleared)
		{
			DataManager data = UnitySingleton<DataManager>.instance;
			UnitySingleton<TutorialSavePointController>.instance.SetSavePoint(LANVAREX.TutorialKey.TutorialAllClear, 1);
			data.StageClearStarAdd(data.GetChangedStageIndex(1, 1).ToString(), new[] { true, false, false, false, false });
		}
		StartTests.Frames(20);
		StartTests.Tap("gameStartButton");
		StartTests.Frames(20);
	}

	[Fact]
	public void NewPlayersTutorialStageRunsFromStageSelectToTheResult()
	{
		StartTests.InOwnDataFolder(() =>
		{
			ToStageSelect(false);
			StartTests.Tap("0 - 1");
			StartTests.Tap("gameStartButton");
			Until(() => Game.GETAllGameStateRun);
			Assert.Equal(UIStateManager.UI_STATE.STATE_MAINGAME, State);
			Assert.Equal("joun", Game.GetPlayer.name);
			Assert.Null(GameObject.Find("UIStageSelectPanel"));
			Assert.Null(GameObject.Find("UIMapNamePanel"));
			Game.GetPlayer.GameClearVictoryEvent();
			Until(() => GameObject.Find("UIGameResultPanel") != null);
			Assert.Equal(UIStateManager.UI_STATE.STATE_RESULT, State);
		});
	}

	[Fact]
	public void AQuickClearOfAStageWithoutAllStarsIsRefusedAndAnInfinityRunTakesItsMandu()
	{
		StartTests.InOwnDataFolder(() =>
		{
			ToStageSelect(true);
			StartTests.Tap("rightButton");
			StartTests.Frames(10);
			StartTests.Tap("fastDungeonButton");
			Until(() => GameObject.Find("UIPopUpPanel/ExplanationLabel") != null);
			Assert.Equal("#15000063", GameObject.Find("UIPopUpPanel/ExplanationLabel").GetComponent<UILabel>().text);
			StartTests.Tap("UIPopUpPanel/OKButton");
			StartTests.Tap("stageSelectInfinityButton");
			StartTests.Tap("gameStartButton");
			Until(() => UnitySingleton<NetworkTableHelper>.instance.GetInfinityStartStage().resources != null);
			Assert.Equal("4", UnitySingleton<NetworkTableHelper>.instance.GetInfinityStartStage().resources.coin);
		});
	}

	[Fact]
	public void StageWithTwoBoostersPaysThemPausesResumesAndEndsWithStageEndOnTheResult()
	{
		StartTests.InOwnDataFolder(() =>
		{
			ToStageSelect(true);
			StartTests.Tap("rightButton");
			StartTests.Frames(10);
			StartTests.Tap("slowDungeonButton");
			StartTests.Frames(10);
			StartTests.Tap("StageItem001");
			StartTests.Tap("StageItem002");
			StartTests.Tap("gameStartButton");
			Until(() => Game.GETAllGameStateRun);
			Assert.Equal(UIStateManager.UI_STATE.STATE_MAINGAME, State);
			// Two boosters of 500 gold each (Table_Market) paid at the start.
			Assert.Equal("9000", UnitySingleton<NetworkTableHelper>.instance.GetStartStage().resources.money);
			Assert.Equal(1, UnitySingleton<DataManager>.instance.Chapter);
			StartTests.Tap("pauseButton");
			Assert.Equal(0f, Time.timeScale);
			Assert.NotNull(GameObject.Find("exitButton"));
			StartTests.Tap("rePlayButton");
			Until(() => Time.timeScale > 0f);
			Game.GetPlayer.TakeDamaged(Game.GetPlayer.GETStatInfo.GetMaxHealth);
			Until(() => GameObject.Find("resultSpriteName") != null && GameObject.Find("resultSpriteName").GetComponent<UISprite>().spriteName == "text_defeat_en");
			Assert.Equal(UIStateManager.UI_STATE.STATE_RESULT, State);
			Assert.Equal("text_defeat_en", GameObject.Find("resultSpriteName").GetComponent<UISprite>().spriteName);
			StartTests.Tap("resultMainMoveButton");
			StartTests.Lobby();
		});
	}
}
