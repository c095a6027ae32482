// Lobby jobs through the start's scene (StartTests' helpers): a new player opens attendance, skill info and quests, draws a
// card and closes its result, merges a card and closes the merge screen, and ends the tutorial from its last saved step; a
// player brought in by device transfer (the game's own way past the tutorial) buys a character booster.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static StartTests;

public class LobbyTests
{
	// Lets the lobby settle (its entry requests and popups), taps the button and waits for the panel.
	static T Panel<T>(string button) where T : Component
	{
		Frames(300);
		Tap(button);
		for (int i = 0; i < 3000 && Object.FindObjectOfType<T>() == null; i++) Frames(1);
		return Object.FindObjectOfType<T>();
	}

	// A new player in the lobby, past the tutorial. The first goods refresh past the tutorial signs in again for the day's
	// quests; its attendance panel shows it done.
	static void NewPlayerPastTheTutorial()
	{
		NewPlayer();
		Lobby();
		UnitySingleton<TutorialSavePointController>.instance.SetSavePoint(LANVAREX.TutorialKey.TutorialAllClear, 1);
		Singleton<CommandManager>.instance.Excute(UIGoodsPanel.goodsPanelFlush);
		for (int i = 0; i < 3000 && Object.FindObjectOfType<UIAttendancePanel>() == null; i++) Frames(1);
	}

	[Fact]
	public void AttendanceShowsTheHalfMonthOfRewardsAndItsBackgroundClosesIt()
	{
		InOwnDataFolder(() =>
		{
			NewPlayer();
			Lobby();
			UIAttendancePanel panel = Panel<UIAttendancePanel>("AttendanceButton");
			Assert.Equal(15, panel.attendanceRewardItems.Count(x => x.GetComponent<UISprite>().spriteName == "Mandoo"));
			// Its background closes it, once today's check has played.
			for (int i = 0; i < 100 && panel != null; i++, Frames(10)) Scene.Command("tap UIAttendancePanel/popUpBlackTexture");
			Assert.True(panel == null);
		});
	}

	[Fact]
	public void SkillInfoNamesTheCharactersSkills()
	{
		InOwnDataFolder(() =>
		{
			NewPlayer();
			Lobby();
			Assert.Equal("#Skill1_1", Panel<UISkillInfoPanel>("skillButton").skillName[0].text);
		});
	}

	[Fact]
	public void QuestPanelListsTheQuests()
	{
		InOwnDataFolder(() =>
		{
			NewPlayer();
			Lobby();
			Panel<UIQuestPanel>("qeustButton");
			Assert.Equal("#24000006", GameObject.Find("table/0").GetComponent<UIQuestBar>().questInfo.text);
		});
	}

	[Fact]
	public void DeviceTransferBringsThePlayerPastTheTutorialAndABoosterIsBought()
	{
		InOwnDataFolder(() =>
		{
			NewPlayer();
			Lobby();
			foreach (string name in new[] { "optionButton", "phoneChangeButton", "promiseButton" }) Tap(name);
			UILabel code = null;
			for (int i = 0; i < 3000 && (code == null || code.text == string.Empty); i++, Frames(1)) code = Object.FindObjectOfType<UIPhoneChangeDisplayPanel>()?.codeLabel;
			string otp = code.text;
			InOwnDataFolder(() =>
			{
				PlayerLoop.Reset();
				Scene.Build();
				foreach (string name in new[] { "buttonEnglish", "OKButton", "gameLabel", "technoOkButton", "joinGalreLor", "flowGameStartButton" }) Tap(name);
				Scene.Command("type changeDeviceInput " + otp);
				foreach (string name in new[] { "changeDeviceOkButton", "touchScreen", "touchScreen", "touchScreen" }) Tap(name);
				UIGoodsPanel goods = Lobby();
				Assert.Equal(1, CustomPlayerPrefs.GetIntData(LANVAREX.TutorialKey.TutorialAllClear));
				for (int i = 0; i < 3000 && goods.cash.text != "30"; i++) Frames(1);
				Assert.Equal("30", goods.cash.text);
				Panel<UICharacterBoosterPanel>("characterBoosterButton");
				Frames(20);
				Assert.Equal("10", GameObject.Find("characterBoosterPackages[1]/boostPriceOrAdsLabel").GetComponent<UILabel>().text);
				Tap("characterBoosterPackages[1]/buyButton");
				Frames(20);
				Tap("UIPopUpPanel/OKButton");
				for (int i = 0; i < 3000 && goods.cash.text != "20"; i++) Frames(1);
				Assert.Equal("20", goods.cash.text);
			});
		});
	}

	[Fact]
	public void CardDrawReachesTheResultAndBothPanelsClose()
	{
		InOwnDataFolder(() =>
		{
			NewPlayer();
			Lobby();
			CustomPlayerPrefs.SetIntData(LANVAREX.TutorialKey.TutorialAllClear, 1);
			Panel<UIEquipItemPickPanel>("gachaButton");
			foreach (string name in new[] { "tapCardNormal", "buttonCardBase/Sprite_Button", "UIPopUpPanel/OKButton", "BlurTexture", "UIEquipItemPickInfoPanel/closeButton" })
				Tap(name);
			Frames(20);
			Assert.Null(Object.FindObjectOfType<UICardResultPanel>());
			Assert.Null(Object.FindObjectOfType<UIGachaResultPanel>());
		});
	}

	[Fact]
	public void TutorialsLastStepsSendUserTutorialAndARestartSkipsIt()
	{
		InOwnDataFolder(() =>
		{
			NewPlayer();
			Lobby();
			CustomPlayerPrefs.SetIntData(LANVAREX.TutorialKey.TutorialLatestPlayTextID, 99);
			Scene.Command("quit");
			PlayerLoop.Reset();
			Scene.Build();
			Tap("gameLabel");
			Lobby();
			for (int i = 0; i < 100 && Object.FindObjectOfType<UIAttendancePanel>() == null; i++)
			{
				Frames(8);
				GameObject ground = GameObject.Find("tutorialNoTouchGround") ?? GameObject.Find("tutorialBackGround");
				if (ground != null) UICamera.Tap(ground);
			}
			Assert.NotNull(Object.FindObjectOfType<UIAttendancePanel>());
			Scene.Command("quit");
			PlayerLoop.Reset();
			Scene.Build();
			Tap("gameLabel");
			Lobby();
			Frames(40);
			Assert.Null(GameObject.Find("UITutorial"));
		});
	}

	[Fact]
	public void LevelUpsBringTheInventoryDataUpToDateUntilARefusalShowsItsMessage()
	{
		InOwnDataFolder(() =>
		{
			NewPlayerPastTheTutorial();
			UIInventoryPanel inventory = Panel<UIInventoryPanel>("inventoryButton");
			UICamera.Tap(inventory.inventoryAllItemList.Select(t => t.GetComponent<InventoryItem>()).First(s => s.GETItemInventoryType == LANVAREX.InventoryType.WEAPON).gameObject);
			NetworkTableHelper helper = UnitySingleton<NetworkTableHelper>.instance;
			System.Func<string> level = () => helper.GetInventoryItem(helper.GetUseCharacter().weapon_idx).level;
			// Until the server refuses (the top level, or the gold or stones run out), each level up's result reaches the inventory data.
			System.Func<UIPopUpPanel> refusal = () => Object.FindObjectsOfType<UIPopUpPanel>().FirstOrDefault(p => p.ExplanationLabel.text != string.Empty);
			for (int i = 0, panels = 0; i < 12 && refusal() == null; i++)
			{
				string before = level();
				Tap("upGradeButton");
				Tap("UIInventoryPopupPanel/okButton");
				for (int j = 0; j < 3000 && refusal() == null && Object.FindObjectsOfType<UIInventoryUpgradePanel>().Length == panels; j++) Frames(1);
				if (refusal() != null) break;
				panels++;
				string after = (System.Convert.ToInt32(before) + (helper.GetEquipmentLevelUpResult() ? 1 : 0)).ToString();
				for (int j = 0; j < 3000 && level() != after; j++) Frames(1);
				Assert.Equal(after, level());
			}
			Assert.Contains(refusal().ExplanationLabel.text, new[] { "#15000053", "#13000102", "#13000013" });
		});
	}

	[Fact]
	public void ALevelThreeCardMergesWithACardOfItsStarAndTheMergeScreenCloses()
	{
		InOwnDataFolder(() =>
		{
			NewPlayerPastTheTutorial();
			// A level-3 card, a second card of its star and the merge's material (Table_CardUpgrade; the gold is the start's).
			Dictionary<string, string> card = ScreensTests.ServerGives(12, "6000001", 1)[0];
			card["level"] = "3";
			string src = card["inven_idx"];
			ScreensTests.ServerGives(12, "6000003", 1);
			ScreensTests.ServerGives(13, "7300001", 1);
			UIInventoryPanel inventory = Panel<UIInventoryPanel>("inventoryButton");
			InventoryItem[] slots = inventory.inventoryAllItemList.Select(t => t.GetComponent<InventoryItem>()).ToArray();
			foreach (GameObject go in new[] { slots.Single(s => s.GETItemIndex.ToString() == src).gameObject, inventory.equipInfoPanel.cardUpgradeButton.gameObject,
				slots.Last(s => s.GETItemInventoryType == LANVAREX.InventoryType.CARD).gameObject })
			{
				UICamera.Tap(go);
				Frames(1);
			}
			UICamera.Tap(inventory.cardUpgradePanel.cardUpgradeButton.gameObject);
			// The cards meet on the path, the white screen and the result card show; the background then closes it.
			Tap("UICardUpgradePanel/BlurTexture");
			for (int i = 0; i < 3000 && Object.FindObjectOfType<UICardUpgradePanel>() != null; i++) Frames(1);
			Assert.Null(Object.FindObjectOfType<UICardUpgradePanel>());
			Assert.Equal(1f, Time.timeScale);
			Assert.Equal("6000002", UnitySingleton<NetworkTableHelper>.instance.GetInventoryItem(src).item_id);
		});
	}

	[Fact]
	public void ARunLeftByPauseLeavesTheLobbyAtNormalSpeed()
	{
		InOwnDataFolder(() =>
		{
			StageTests.ToStageSelect(true);
			foreach (string name in new[] { "rightButton", "slowDungeonButton", "gameStartButton" }) Tap(name);
			for (int i = 0; i < 3000 && !UnitySingleton<InGamePlayManager>.instance.GETAllGameStateRun; i++) Frames(1);
			Tap("pauseButton");
			Tap("exitButton");
			Lobby();
			Assert.Equal(1f, Time.timeScale);
		});
	}
}
