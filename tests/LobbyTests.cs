// Lobby jobs through the start's scene (StartTests' helpers): a new player opens attendance, skill info and quests; a player
// brought in by device transfer (the game's own way past the tutorial) buys a character booster.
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

	[Fact]
	public void AttendanceShowsTheHalfMonthOfRewards()
	{
		InOwnDataFolder(() =>
		{
			NewPlayer();
			Lobby();
			UIAttendancePanel panel = Panel<UIAttendancePanel>("AttendanceButton");
			Assert.Equal(15, panel.attendanceRewardItems.Count(x => x.GetComponent<UISprite>().spriteName == "Mandoo"));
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
			Assert.Equal("#24000001", GameObject.Find("table/0").GetComponent<UIQuestBar>().questInfo.text);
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
				for (int i = 0; i < 3000 && goods.cash.text != "700"; i++) Frames(1);
				Assert.Equal("700", goods.cash.text);
				Panel<UICharacterBoosterPanel>("characterBoosterButton");
				Frames(20);
				Tap("characterBoosterPackages[1]/buyButton");
				Frames(20);
				Tap("UIPopUpPanel/OKButton");
				for (int i = 0; i < 3000 && goods.cash.text != "690"; i++) Frames(1);
				Assert.Equal("690", goods.cash.text);
			});
		});
	}
}
