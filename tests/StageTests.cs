// Stages played from stage select through the start's scene: the tutorial stage's end is reached the way its host calls
// it (FlagEvent's victory walk), a normal stage is played to its flag by taps and lost by waiting while monsters strike.
using UnityEngine;
using Xunit;

public class StageTests
{
	static UIStateManager.UI_STATE State { get { return UnitySingleton<UIStateManager>.instance.GETCurrentState(); } }

	static InGamePlayManager Game { get { return UnitySingleton<InGamePlayManager>.instance; } }

	static int Gold()
	{
		// Parses the goods label with thousands separators allowed; for example, "12,345" gives
		// 12345.
		return int.Parse(GameObject.Find("UIGoodsPanel").GetComponent<UIGoodsPanel>().money.text, System.Globalization.NumberStyles.AllowThousands);
	}

	[Fact]
	public void NewPlayersTutorialStageRunsFromStageSelectToTheResult()
	{
		StartTests.InOwnDataFolder(() =>
		{
			StartTests.NewPlayer();
			StartTests.Lobby();
			StartTests.Frames(20);
			StartTests.Tap("gameStartButton");
			// Stage 0-1 is the tutorial stage.
			StartTests.Tap("0 - 1");
			StartTests.Tap("gameStartButton");
			StartTests.Until(() => Game.GETAllGameStateRun);
			Assert.Equal(UIStateManager.UI_STATE.STATE_MAINGAME, State);
			Assert.Equal("joun", Game.GetPlayer.name);
			// Once the run is up, the stage select and map name panels are gone.
			Assert.Null(GameObject.Find("UIStageSelectPanel"));
			Assert.Null(GameObject.Find("UIMapNamePanel"));
			Game.GetPlayer.GameClearVictoryEvent();
			StartTests.Until(() => GameObject.Find("UIGameResultPanel") != null);
			Assert.Equal(UIStateManager.UI_STATE.STATE_RESULT, State);
		});
	}

	[Fact]
	public void AQuickClearOfAStageWithoutAllStarsIsRefused()
	{
		StartTests.InOwnDataFolder(() =>
		{
			StartTests.PastTheTutorial();
			StartTests.Tap("gameStartButton");
			StartTests.Tap("fastDungeonButton");
			StartTests.Until(() => GameObject.Find("UIPopUpPanel/ExplanationLabel") != null);
			// The quick clear is refused with this message key.
			Assert.Equal("#15000063", GameObject.Find("UIPopUpPanel/ExplanationLabel").GetComponent<UILabel>().text);
		});
	}

	[Fact]
	public void StageWithTwoBoostersPaysThemPausesResumesAndEndsWithStageEndOnTheResult()
	{
		StartTests.InOwnDataFolder(() =>
		{
			StartTests.PastTheTutorial();
			StartTests.Tap("gameStartButton");
			// The normal stage, with two boosters chosen before start.
			StartTests.Tap("slowDungeonButton");
			StartTests.Frames(10);
			StartTests.Tap("StageItem001");
			StartTests.Tap("StageItem002");
			StartTests.Tap("gameStartButton");
			StartTests.Until(() => Game.GETAllGameStateRun);
			Assert.Equal(UIStateManager.UI_STATE.STATE_MAINGAME, State);
			// Two boosters of 500 gold each (Table_Market) paid at the start.
			Assert.Equal("9000", UnitySingleton<NetworkTableHelper>.instance.GetStartStage().resources.money);
			Assert.Equal(1, UnitySingleton<DataManager>.instance.Chapter);
			StartTests.Tap("pauseButton");
			// Pausing sets the time scale to 0, and the resume tap restores it.
			Assert.Equal(0f, Time.timeScale);
			Assert.NotNull(GameObject.Find("exitButton"));
			StartTests.Tap("rePlayButton");
			StartTests.Until(() => Time.timeScale > 0f);
			// With no taps after resuming, monsters kill the player, and the result shows defeat.
			StartTests.Until(() => GameObject.Find("resultSpriteName") != null && GameObject.Find("resultSpriteName").GetComponent<UISprite>().spriteName == "text_defeat_en");
			Assert.True(Game.GetPlayer.DieConfirm());
			Assert.Equal(UIStateManager.UI_STATE.STATE_RESULT, State);
			Assert.Equal("text_defeat_en", GameObject.Find("resultSpriteName").GetComponent<UISprite>().spriteName);
			StartTests.Tap("resultMainMoveButton");
			StartTests.Lobby();
		});
	}

	[Fact]
	public void ALostStageClosedOnItsResultOpensNoNextStage()
	{
		StartTests.InOwnDataFolder(() =>
		{
			StartTests.PastTheTutorial();
			StartTests.Tap("gameStartButton");
			StartTests.Tap("slowDungeonButton");
			StartTests.Frames(10);
			StartTests.Tap("gameStartButton");
			StartTests.Until(() => Game.GETAllGameStateRun);
			// No taps at all, so waiting ends the run in Fail.
			StartTests.Until(() => GameObject.Find("resultMainMoveButton") != null);
			Assert.Equal(LANVAREX.GameResult.Fail, Game.GETGameResult);
			// The app is closed while the defeat's result shows.
			StartTests.Restart();
			DataManager data = UnitySingleton<DataManager>.instance;
			// After the restart, stage 1-2's star key with index 0 is still unset.
			Assert.False(CustomPlayerPrefs.GetBoolData(string.Format(LANVAREX.DataKey.GetStarStage, data.GetChangedStageIndex(1, 2), 0)));
		});
	}

	[Fact]
	public void ABoosterWonByAnAdAfterItsPopupReachesTheRunFreeAndTheStartTakesOneMandu()
	{
		StartTests.InOwnDataFolder(() =>
		{
			StartTests.PastTheTutorial();
			StartTests.Tap("gameStartButton");
			StartTests.Tap("slowDungeonButton");
			StartTests.Frames(10);
			StartTests.Tap("moveAdsOrGoldBuyButton");
			StartTests.Tap("StageItem002");
			// The ad offer's popup (#15000001) hides all panels; the ad then finishes.
			StartTests.Tap("UIPopUpPanel/OKButton");
			// The selector appears on the booster once the ad has finished.
			StartTests.Until(() => GameObject.Find("StageItem002/Selector") != null);
			StartTests.Tap("gameStartButton");
			StartTests.Until(() => Game.GETAllGameStateRun);
			Assert.Null(GameObject.Find("UIStageSelectBoosterPanel"));
			// Only the ad booster is active, and it sets the double-attack flag.
			Assert.Equal(new[] { LANVAREX.ThumBoosterType.StageItem002 }, Game.GETThumBoosterList);
			Assert.True(Game.GETThumBoosterAttackX2);
			NetworkPacketProtocol.CStageStart start = UnitySingleton<NetworkTableHelper>.instance.GetStartStage();
			// Gold stays at 10000, against 9000 when two boosters were bought, so the ad booster
			// was free. Coin reads 5 after the start.
			Assert.Equal("10000", start.resources.money);
			Assert.Equal("5", start.resources.coin);
		});
	}

	[Fact]
	public void NormalStageIsPlayedByTapsToItsFlagAndItsGoldReachesTheGoods()
	{
		StartTests.InOwnDataFolder(() =>
		{
			StartTests.PastTheTutorial();
			// Gold is read before the run, so the lobby total can be checked against it.
			int goods = Gold();
			StartTests.Tap("gameStartButton");
			StartTests.Tap("slowDungeonButton");
			StartTests.Frames(10);
			StartTests.Tap("gameStartButton");
			StartTests.Until(() => Game.GETAllGameStateRun);
			// Taps every third frame for at most 600 frames, stopping as soon as the run leaves
			// main-game state.
			for (int i = 0; i < 600 && State == UIStateManager.UI_STATE.STATE_MAINGAME; i++)
			{
				if (i % 3 == 0) Scene.Command("tap touchArea");
				StartTests.Frames(1);
			}
			Assert.Equal(LANVAREX.GameResult.Victory, Game.GETGameResult);
			Assert.True(Game.GetScore() > 0 && Game.GetMoney() > 0);
			// The run's gold, the stage's clear reward (1-1: 7100010, 1000 gold), as the result lists it, and the first goal's star reward
			// (the same row) when the run met that goal.
			DataManager data = UnitySingleton<DataManager>.instance;
			// Index 1 of ExactCalculation is the first goal. For example, 150 gold from the run
			// plus the 1000 clear reward, plus the star reward only if that goal was met.
			int money = Game.GetMoney() + int.Parse(data.GetClearRewardInfo(1, 1).value) + (QuestManager.instance.ExactCalculation()[1] ? int.Parse(data.GetStarRewardInfo(1, 1, 0).value) : 0);
			StartTests.Until(() => GameObject.Find("resultMainMoveButton") != null);
			StartTests.Tap("resultMainMoveButton");
			StartTests.Lobby();
			// Waits for the lobby's label to catch up with the paid rewards.
			StartTests.Until(() => Gold() == goods + money);
			Assert.Equal(goods + money, Gold());
		});
	}
}
