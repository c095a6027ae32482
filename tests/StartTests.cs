// The start's scene driven through the player loop in game time, with the game-server stand-in on loopback: a new player
// from boot to the lobby (and to stage select and back), and a returning player from boot to the lobby with the saved sign-in.
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Threading;
using UnityEngine;
using Xunit;

public class StartTests
{
	internal static void Frames(int count)
	{
		for (int i = 0; i < count; i++)
		{
			PlayerLoop.Frame(0.1f);
			Thread.Sleep(1);
		}
	}

	// Lets the game run until the named object is active and listens for taps, then taps it.
	internal static void Tap(string name)
	{
		for (int i = 0; i < 3000 && !Tappable(GameObject.Find(name)); i++) Frames(1);
		Scene.Command("tap " + name);
	}

	// Lets the game run a frame at a time until done (at most the given frames), and asserts that it came.
	internal static void Until(Func<bool> done, int frames = 3000)
	{
		for (int i = 0; i < frames && !done(); i++) Frames(1);
		Assert.True(done());
	}

	static bool Tappable(GameObject go)
	{
		UIEventListener listener = go != null ? go.GetComponent<UIEventListener>() : null;
		return listener != null && listener.onClick != null;
	}

	internal static UIGoodsPanel Lobby()
	{
		for (int i = 0; i < 3000 && (GameObject.Find("UILobbyPanel_New") == null || GameObject.Find("UIGoodsPanel") == null); i++) Frames(1);
		Assert.Equal(UIStateManager.UI_STATE.STATE_LOBBY, UnitySingleton<UIStateManager>.instance.GETCurrentState());
		return GameObject.Find("UIGoodsPanel").GetComponent<UIGoodsPanel>();
	}

	// The app closed and started again, as far as the lobby with the saved sign-in.
	internal static UIGoodsPanel Restart()
	{
		Scene.Command("quit");
		PlayerLoop.Reset();
		Scene.Build();
		Tap("gameLabel");
		return Lobby();
	}

	// A new player whose tutorial is saved as cleared, with the given stage open (and selected on stage select) as the
	// result of the stage before opens it, back with the saved sign-in: the lobby with the server's goods, its entry
	// requests answered.
	internal static UIGoodsPanel PastTheTutorial(int chapter = 1, int stage = 1)
	{
		// As in a new process: none of an earlier test's answers (a pet list, say) cached.
		typeof(Singleton<NetworkTableData>).GetField("m_Instance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
		NewPlayer();
		Lobby();
		DataManager data = UnitySingleton<DataManager>.instance;
		UnitySingleton<TutorialSavePointController>.instance.SetSavePoint(LANVAREX.TutorialKey.TutorialAllClear, 1);
		data.StageClearStarAdd(data.GetChangedStageIndex(chapter, stage).ToString(), new[] { true, false, false, false, false });
		CustomPlayerPrefs.SetIntData(LANVAREX.DataKey.FinalClearStage, data.GetChangedStageIndex(chapter, stage));
		UIGoodsPanel goods = Restart();
		Until(() => goods.money.text == "10,000");
		// The goods' answer sends the day's own login (UIGoodsPanel.BeforeDayAndTodaySameConfirm), which opens the attendance board.
		NetworkManager network = UnitySingleton<NetworkManager>.instance;
		ICollection queue = (ICollection)typeof(NetworkManager).GetField("networkMessageQueue", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(network);
		Until(() => queue.Count == 0 && !network.IsQueueCalcState);
		Frames(30);
		return goods;
	}

	// Answers the nickname, new for each player, as the server takes a name once.
	internal static string NewPlayer()
	{
		string nickName = "P" + Guid.NewGuid().ToString("N").Substring(0, 8);
		GameServer.Server.Start(new Uri(Environment.GetEnvironmentVariable("GAME_SERVER_URL")).Port);
		PlayerLoop.Reset();
		Scene.Build();
		foreach (string name in new[] { "buttonEnglish", "OKButton", "gameLabel", "technoOkButton", "joinGalreLor", "firstGameStartButton", "regionFlagGrid/0", "countryButtonOk" })
			Tap(name);
		Scene.Command("type nickNameInput " + nickName);
		foreach (string name in new[] { "nickNameOkButton", "touchScreen", "touchScreen", "touchScreen" })
			Tap(name);
		return nickName;
	}

	internal static void InOwnDataFolder(Action play)
	{
		string old = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
		Environment.SetEnvironmentVariable("GAME_DATA_PATH", Path.Combine(Path.GetTempPath(), "start-test-" + Guid.NewGuid().ToString("N")));
		try { play(); }
		finally
		{
			Environment.SetEnvironmentVariable("GAME_DATA_PATH", old);
			PlayerLoop.Reset();
		}
	}

	[Fact]
	public void NewPlayerBootsThroughIntroTitleAndComicToTheLobbyAndStageSelect()
	{
		InOwnDataFolder(() =>
		{
			string nickName = NewPlayer();
			Lobby();
			Frames(20);
			Tap("gameStartButton");
			Tap("revertButton");
			UIGoodsPanel goods = Lobby();
			Assert.Equal("6", goods.mandoo.text);
			Assert.Equal("0", goods.money.text);
			Assert.Equal(nickName, GameObject.Find("nickNameName").GetComponent<UILabel>().text);
		});
	}

	[Fact]
	public void ReturningPlayerBootsToTheLobbyWithTheSavedSignIn()
	{
		InOwnDataFolder(() =>
		{
			string nickName = NewPlayer();
			Lobby();
			UIGoodsPanel goods = Restart();
			Assert.Equal("6", goods.mandoo.text);
			Assert.Equal(nickName, GameObject.Find("nickNameName").GetComponent<UILabel>().text);
		});
	}
}
