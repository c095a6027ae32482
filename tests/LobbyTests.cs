// Lobby jobs through the start's scene (StartTests' helpers): a new player opens attendance, skill info and quests, draws a
// card and closes its result, levels up until refused, merges a card and closes the merge screen, and ends the tutorial
// from its last saved step; a player brought in by device transfer (the game's own way past the tutorial) buys a character
// booster; a player back after the tutorial (its save point set) has a day of daily quests and the monthly-pass offer, takes
// mails, buys a hero and pets, and makes, gifts and deletes a friend.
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

	// The popup's text once it shows (the text expected, when given), closed with its OK button.
	static string PopupText(string expected = null)
	{
		UILabel label = null;
		for (int i = 0; i < 3000 && (label == null || (expected != null && label.text != expected)); i++, Frames(1)) label = GameObject.Find("UIPopUpPanel/ExplanationLabel")?.GetComponent<UILabel>();
		Tap("UIPopUpPanel/OKButton");
		return label.text;
	}

	[Fact]
	public void ADayOpensWithNoDailyQuestDoneTheFirstClaimPaysOnceAndTheBannerOffersTheMonthlyPass()
	{
		InOwnDataFolder(() =>
		{
			UIGoodsPanel goods = PastTheTutorial();
			UITodayQuestPanel quests = Object.FindObjectOfType<UITodayQuestPanel>();
			Assert.StartsWith("#25", quests.questInfoLabel.text);
			Assert.NotNull(GameObject.Find("firstJewelPerMonthBuy"));
			int quest = CustomPlayerPrefs.GetIntData(LANVAREX.TodayQuestKey.todayPlayingQuestID);
			UnitySingleton<TodayQuestController>.instance.QuestStateCheck(quest, 99);
			Tap("getButton");
			Until(() => goods.money.text == "10,100");
			// Claimed: the button is gray and a second tap pays nothing.
			Until(() => quests.getButtonSprite.spriteName == "button_get_off");
			Scene.Command("tap getButton");
			Frames(30);
			Assert.Equal("10,100", goods.money.text);
		});
	}

	[Fact]
	public void MailsTakenOneByOneAndTheRestAllAtOnceLeaveTheBoxEmpty()
	{
		InOwnDataFolder(() =>
		{
			PastTheTutorial();
			int answers = 0;
			foreach (string network in new[] { "1", "2" }) Singleton<NetworkTableController>.instance.UserSnsReward(network, (r, d) => answers++);
			for (int i = 0; i < 3000 && answers < 2; i++) Frames(1);
			UIPostBoxPanel box = Panel<UIPostBoxPanel>("messageButton");
			Until(() => box.postBoxGrid.transform.childCount == 3);
			Tap("postBoxItem1/rewardGet");
			for (int i = 0; i < 3000 && box.postBoxGrid.transform.childCount != 2; i++) Frames(1);
			Tap("allRewardGetButton");
			Until(() => box.postBoxGrid.transform.childCount == 0);
			Assert.Null(GameObject.Find("UIPopUpPanel/ExplanationLabel"));
		});
	}

	[Fact]
	public void AHeroAndTwoPetsAreBoughtFromTheStartingJewelsAndTheHeroIsUsed()
	{
		InOwnDataFolder(() =>
		{
			UIGoodsPanel goods = PastTheTutorial();
			Panel<UIPetShopPanel>("eggButton");
			Buy(goods, "petBuyRoot", "600");
			Buy(goods, "petBuyRoot", "400");
			Assert.Equal(2, UnitySingleton<NetworkTableHelper>.instance.GetUserPetList().Length);
			Tap("UIPetShopPanel/closeButton");
			Panel<UICashShopPanel>("shopButton");
			Tap("CharacterTap");
			Buy(goods, "LobbyShop_Item/buyButton", "300");
			Tap("UICashShopPanel/closeButton");
			// The hero chosen on the hero select, which saves it as it closes.
			Panel<UIBuyCharacterPanel>("characterButton");
			Frames(20);
			Tap("3020001");
			Tap("UIBuyCharacterPanel/closeButton");
			Until(() => GameObject.Find("nickNameCharacterIcon").GetComponent<UISprite>().spriteName == "icon_kuwanwoo_on");
			NetworkPacketProtocol.CUserCharList hero = UnitySingleton<NetworkTableHelper>.instance.GetUseCharacter();
			Assert.Equal("3020001", hero.char_id);
			Assert.Equal("4020001", UnitySingleton<NetworkTableHelper>.instance.GetInventoryItem(hero.weapon_idx).item_id);
		});
	}

	[Fact]
	public void AFriendRequestFromAnotherDeviceIsAcceptedGiftedAndDeleted()
	{
		InOwnDataFolder(() =>
		{
			string hero = NewPlayer();
			Lobby();
			Scene.Command("quit");
			InOwnDataFolder(() =>
			{
				NewPlayer();
				Lobby();
				Panel<UIFriendPanel>("friendButton").friendIDLabel.text = hero;
				Tap("friendIDSearchButton");
				for (int i = 0; i < 3000 && GameObject.Find("friendNickName")?.GetComponent<UILabel>().text != hero; i++) Frames(1);
				Tap("rightFriendButton");
				Assert.Equal("#13000288", PopupText("#13000288"));
			});
			Scene.Build();
			Tap("gameLabel");
			Lobby();
			Panel<UIFriendPanel>("friendButton");
			// Accepted ("0": the friend-made text), a gift of mandu sent, the friend deleted after the confirm.
			Tap("friendAccept");
			Tap("leftFriendButton");
			Assert.Equal("#13000284", PopupText("#13000284"));
			Tap("friendList");
			Tap("leftFriendButton");
			Assert.Equal("#13000289", PopupText("#13000289"));
			Tap("rightFriendButton");
			PopupText("#13001301");
			Assert.Equal("#13000287", PopupText("#13000287"));
		});
	}

	// Buy, confirm (the popup with a cancel button), wait for the jewels left, and close the notice.
	static void Buy(UIGoodsPanel goods, string button, string cashLeft)
	{
		Tap(button);
		for (int i = 0; i < 3000 && GameObject.Find("UIPopUpPanel/CancelButton") == null; i++) Frames(1);
		Tap("UIPopUpPanel/OKButton");
		Until(() => goods.cash.text == cashLeft);
		PopupText();
		Frames(20);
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
				Until(() => goods.cash.text == "700");
				Panel<UICharacterBoosterPanel>("characterBoosterButton");
				Frames(20);
				Assert.Equal("10", GameObject.Find("characterBoosterPackages[1]/boostPriceOrAdsLabel").GetComponent<UILabel>().text);
				Tap("characterBoosterPackages[1]/buyButton");
				Frames(20);
				Tap("UIPopUpPanel/OKButton");
				Until(() => goods.cash.text == "690");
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
			foreach (string name in new[] { "tapCardNormal", "buttonCardBase/Sprite_Button", "UIPopUpPanel/OKButton" })
				Tap(name);
			Until(() => Object.FindObjectOfType<UICardResultPanel>() != null);
			Tap("BlurTexture");
			Until(() => Object.FindObjectOfType<UIGachaResultPanel>() != null);
			Tap("UIEquipItemPickInfoPanel/closeButton");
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
			Restart();
			for (int i = 0; i < 100 && Object.FindObjectOfType<UIAttendancePanel>() == null; i++)
			{
				Frames(8);
				GameObject ground = GameObject.Find("tutorialNoTouchGround") ?? GameObject.Find("tutorialBackGround");
				if (ground != null) UICamera.Tap(ground);
			}
			Assert.NotNull(Object.FindObjectOfType<UIAttendancePanel>());
			Restart();
			// The server kept the tutorial's end (user_tutorial), and its sign-in answer says so.
			Assert.Equal("1", UnitySingleton<NetworkTableHelper>.instance.GetTutorialClear());
			Frames(40);
			Assert.Null(GameObject.Find("UITutorial"));
		});
	}

	[Fact]
	public void LevelUpsBringTheInventoryDataUpToDateUntilARefusalShowsItsMessage()
	{
		InOwnDataFolder(() =>
		{
			PastTheTutorial();
			UIInventoryPanel inventory = Panel<UIInventoryPanel>("inventoryButton");
			UICamera.Tap(inventory.inventoryAllItemList.Select(t => t.GetComponent<InventoryItem>()).First(s => s.GETItemInventoryType == LANVAREX.InventoryType.WEAPON).gameObject);
			NetworkTableHelper helper = UnitySingleton<NetworkTableHelper>.instance;
			System.Func<string> level = () => helper.GetInventoryItem(helper.GetUseCharacter().weapon_idx).level;
			// Until the server refuses (the top level, or the gold or stones run out), each level up's result reaches the inventory data.
			System.Func<UIPopUpPanel> refusal = () => Object.FindObjectsOfType<UIPopUpPanel>().FirstOrDefault(p => p.ExplanationLabel.text != string.Empty);
			UIInventoryUpgradePanel shown = null;
			for (int i = 0; i < 12 && refusal() == null; i++)
			{
				string before = level();
				Tap("upGradeButton");
				Tap("UIInventoryPopupPanel/okButton");
				for (int j = 0; j < 3000 && refusal() == null && Object.FindObjectsOfType<UIInventoryUpgradePanel>().All(p => p == shown); j++) Frames(1);
				if (refusal() != null) break;
				// Each level up's panel takes the place of the one before it.
				shown = Object.FindObjectsOfType<UIInventoryUpgradePanel>().Single();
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
			PastTheTutorial();
			// The starting record's level-3 card, a second card of its star, the material (Table_CardUpgrade) and the gold.
			UIInventoryPanel inventory = Panel<UIInventoryPanel>("inventoryButton");
			InventoryItem[] slots = inventory.inventoryAllItemList.Select(t => t.GetComponent<InventoryItem>()).ToArray();
			InventoryItem src = slots.Single(s => s.GETItemInventoryType == LANVAREX.InventoryType.CARD && s.GETItemLevelNumber == 3);
			foreach (GameObject go in new[] { src.gameObject, inventory.equipInfoPanel.cardUpgradeButton.gameObject, slots.Single(s => s.GETItemId == 6000003).gameObject })
			{
				UICamera.Tap(go);
				Frames(1);
			}
			UICamera.Tap(inventory.cardUpgradePanel.cardUpgradeButton.gameObject);
			// The cards meet on the path, the white screen and the result card show; the background then closes it.
			Tap("UICardUpgradePanel/BlurTexture");
			Until(() => Object.FindObjectOfType<UICardUpgradePanel>() == null);
			Assert.Equal(1f, Time.timeScale);
			NetworkTableHelper helper = UnitySingleton<NetworkTableHelper>.instance;
			Assert.Equal("6000002:1", helper.GetInventoryItem(src.GETItemIndex.ToString()).item_id + ":" + helper.GetInventoryItem(src.GETItemIndex.ToString()).level);
			Assert.Equal("9", Singleton<NetworkTableData>.instance.user_inven_list.Single(i => i.item_id == "7300001").amount);
			Assert.Equal("9000", helper.GetGoods().money);
			// The inventory's slots follow: the merged card shows, the spent one is gone.
			Assert.Equal(new[] { 6000001, 6000002 }, inventory.inventoryAllItemList.Select(t => t.GetComponent<InventoryItem>()).Where(x => x.GETItemInventoryType == LANVAREX.InventoryType.CARD).Select(x => x.GETItemId).OrderBy(x => x));
		});
	}

	[Fact]
	public void ARunLeftByPauseLeavesTheLobbyAtNormalSpeed()
	{
		InOwnDataFolder(() =>
		{
			PastTheTutorial();
			foreach (string name in new[] { "gameStartButton", "slowDungeonButton", "gameStartButton" }) Tap(name);
			for (int i = 0; i < 3000 && !UnitySingleton<InGamePlayManager>.instance.GETAllGameStateRun; i++) Frames(1);
			Tap("pauseButton");
			Tap("exitButton");
			Lobby();
			Assert.Equal(1f, Time.timeScale);
		});
	}
}
