// Tests of the network path: NetworkTableController → NetworkManager → WWW → the game server's stand-in → the reply handlers.
using System;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

public class ServerTests
{
	// NetworkUrl is read once a process, so GAME_SERVER_URL names a free loopback port before any test runs, and every test serves it.
	[ModuleInitializer]
	internal static void NameTheServer()
	{
		// A URL already set from outside is kept.
		if (Environment.GetEnvironmentVariable("GAME_SERVER_URL") != null) return;
		// Port 0 makes the OS pick a free loopback port. The probe stops right away, so the server
		// can bind that port later.
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		Environment.SetEnvironmentVariable("GAME_SERVER_URL", "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/");
		probe.Stop();
	}

	static int Serve()
	{
		return GameServer.Server.Start(new Uri(Environment.GetEnvironmentVariable("GAME_SERVER_URL")).Port);
	}

	static string Call(Action<Action<string, string>> send)
	{
		string ret_code = null, data = null;
		send((r, d) => { ret_code = r; data = d; });
		StartTests.Until(() => ret_code != null);
		// Success returns "RET_OK". Any other code returns the reply's data instead, and that is
		// where error codes such as "E_CASH_LACK" arrive.
		return ret_code == "RET_OK" ? ret_code : data;
	}

	static void SignUpAndIn(string device)
	{
		NetworkTableController net = Singleton<NetworkTableController>.instance;
		// user_chk reads "0" before the join and "1" after it.
		Assert.Equal("RET_OK", Call(cb => net.UserChk(device, string.Empty, cb)));
		Assert.Equal("0", Singleton<NetworkTableData>.instance.user_chk.user_chk);
		Assert.Equal("RET_OK", Call(cb => net.UserJoin(device, string.Empty, "n" + device.Substring(0, 8), cb)));
		Assert.Equal("RET_OK", Call(cb => net.UserChk(device, string.Empty, cb)));
		Assert.Equal("1", Singleton<NetworkTableData>.instance.user_chk.user_chk);
		Assert.Equal("RET_OK", Call(cb => net.UserLogin(device, string.Empty, cb)));
		Assert.Equal("RET_OK", Call(cb => net.UserChargeCoin(cb)));
	}

	[Fact]
	public void NewPlayerSignsUpAndInFillingTheCaches()
	{
		PlayerLoop.Reset();
		Serve();
		string device = Guid.NewGuid().ToString("N");
		SignUpAndIn(device);

		NetworkTableData data = Singleton<NetworkTableData>.instance;
		NetworkTableHelper helper = UnitySingleton<NetworkTableHelper>.instance;
		Assert.Equal("n" + device.Substring(0, 8), data.user_info[0].nick_name);
		// Login stores the server's user_idx in the player prefs.
		Assert.Equal(data.user_info[0].user_idx, CustomPlayerPrefs.GetStringData(LANVAREX.NetworkDataKey.user_idx));
		Assert.Equal(data.user_info[0].money, helper.GetGoods().money);
		Assert.Equal(data.user_info[0].cash, helper.GetGoods().cash);
		Assert.NotNull(helper.GetUseCharacter());
		// The starting character comes with a weapon equipped.
		Assert.NotEqual("0", helper.GetUseCharacter().weapon_idx);
	}

	[Fact]
	public void BuyWithTooLittleCurrencyFailsAndChangesNothing()
	{
		PlayerLoop.Reset();
		Serve();
		SignUpAndIn(Guid.NewGuid().ToString("N"));
		NetworkTableHelper helper = UnitySingleton<NetworkTableHelper>.instance;
		// The starting 700 jewels buy character003 and pet P03 (300 each); character002 (200) then costs more than is left.
		Assert.Equal("RET_OK", Call(cb => Singleton<NetworkTableController>.instance.UserCharacterBuy("character003", cb)));
		Assert.Equal("RET_OK", Call(cb => Singleton<NetworkTableController>.instance.PetBuy("P03", cb)));
		string cash = helper.GetGoods().cash, money = helper.GetGoods().money;
		int characters = Singleton<NetworkTableData>.instance.user_char_list.Count;
		Assert.Equal("E_CASH_LACK", Call(cb => Singleton<NetworkTableController>.instance.UserCharacterBuy("character002", cb)));
		// The failed buy leaves cash and the character list unchanged.
		Assert.Equal(cash, helper.GetGoods().cash);
		Assert.Equal(characters, Singleton<NetworkTableData>.instance.user_char_list.Count);

		// Coins were already charged at sign-up. A second charge must change neither cash nor
		// money.
		Assert.Equal("RET_OK", Call(cb => Singleton<NetworkTableController>.instance.UserChargeCoin(cb)));
		Assert.Equal(cash, helper.GetGoods().cash);
		Assert.Equal(money, helper.GetGoods().money);
	}

	[Fact]
	public void FirstTransportFailureRetriesSilentlyAndTheSecondShowsTheRetryPopup()
	{
		PlayerLoop.Reset();
		int port = Serve();
		UIManager ui = UnitySingleton<UIManager>.instance;
		NetworkTableController net = Singleton<NetworkTableController>.instance;
		string ret_code = null, queued = null;
		try
		{
			// With the server down, every send fails at the transport.
			GameServer.Server.Stop(port);
			net.UserChk("offline", string.Empty, (r, d) => ret_code = r);
			// A request queued behind the failing one waits for the retry and is then sent, not dropped.
			net.UserChk("offline", string.Empty, (r, d) => queued = r);
			// Thirty frames pass with no answer and no popup; the first failure is retried
			// silently.
			StartTests.Frames(30);
			Assert.Null(ret_code);
			GameServer.Server.Start(port);
			StartTests.Until(() => ret_code != null);
			Assert.Equal("RET_OK", ret_code);
			StartTests.Until(() => queued != null);
			Assert.Equal("RET_OK", queued);
			Assert.False(ui.PanelActiveSelf(UI_PANEL.POPUP_PANEL));

			// A second failure is also silent for the first 60 frames. Then the retry popup opens,
			// and the callback still has not run.
			GameServer.Server.Stop(port);
			ret_code = null;
			net.UserChk("offline", string.Empty, (r, d) => ret_code = r);
			StartTests.Frames(60);
			Assert.False(ui.PanelActiveSelf(UI_PANEL.POPUP_PANEL));
			StartTests.Until(() => ui.PanelActiveSelf(UI_PANEL.POPUP_PANEL));
			Assert.Null(ret_code);
		}
		finally
		{
			// Restarted in finally, so later tests find a server even when an assert fails.
			GameServer.Server.Start(port);
		}
	}
}
