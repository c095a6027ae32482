/*
 * Collects the string keys under which the game records settings, progress, currencies, quests,
 * item fields and one-off confirmations, along with the booster product codes. Each field is
 * static readonly on a struct with no instance data. The fixed values all differ from one another,
 * but the templates holding {0} to {4} yield keys only after string.Format, and a template's
 * output can equal a fixed key. Field names and values often differ, so a key seen at run time has
 * to be searched for by its value.
 */
namespace LANVAREX
{
	public struct DataKey
	{
		/// <summary>
		/// The event-dungeon date is split into separate year, month and day keys rather than one
		/// combined value.
		/// </summary>
		public static readonly string EventDungeon7DaysAgo = "EventDungeon7DaysAgo";

		public static readonly string EventDungeon7DaysYear = "EventDungeon7DaysYear";

		public static readonly string EventDungeon7DaysMonth = "EventDungeon7DaysMonth";

		public static readonly string EventDungeon7DaysDay = "EventDungeon7DaysDay";

		/// <summary>
		/// Booster codes are booster_01 and booster_02 for normal and special stuff, booster_03 and
		/// booster_04 for normal and special cards, and booster_05 and booster_06 for the card
		/// sets; the fields are not declared in that order.
		/// </summary>
		public static readonly string GachaNormalStuff = "booster_01";

		public static readonly string GachaSpecialStuff = "booster_02";

		public static readonly string GachaSpecialCard = "booster_04";

		public static readonly string GachaSpecialCardSet = "booster_06";

		public static readonly string GachaNormalCard = "booster_03";

		public static readonly string GachaNormalCardSet = "booster_05";

		public static readonly string InfinityContinueNeedJewel = "InfinityContinueNeedJewel";

		public static readonly string InfinityWarTodayNumber_Normal = "InfinityWarTodayNumber_Normal";

		public static readonly string InfinityWarTodayNumber_Hard = "InfinityWarTodayNumber_Hard";

		public static readonly string GuerrillaDungeonNumber = "GuerrillaDungeonNumber";

		public static readonly string BossDungeonNumber = "BossDungeonNumber";

		public static readonly string DisplayedCartoons = "DisplayedCartoons";

		public static readonly string OnlyOnceNewMarkRemoveConfirm = "OnlyOnceNewMarkRemoveConfirm";

		public static readonly string gameVersion = "gameVersion";

		public static readonly string firstAttendance = "firstAttendance";

		public static readonly string goodsPanelMoney = "goodsPanelMoney";

		public static readonly string goodsPanelJewel = "goodsPanelJewel";

		public static readonly string goodsPanelUpstone = "goodsPanelUpstone";

		public static readonly string goodsPanelMandu = "goodsPanelMandu";

		public static readonly string goodsPanelManduTime = "goodsPanelManduTime";

		public static readonly string goodsPanelClearTicket = "goodsPanelClearTicket";

		public static readonly string invalidSessionError = "invalidSessionError";

		public static readonly string deviceChangeSuccess = "deviceChangeSuccess";

		public static readonly string DebugLevelUpUse = "DebugLevelUpUse";

		public static readonly string DebugNeedLevel = "DebugNeedLevel";

		/// <summary>
		/// Here and elsewhere the value differs from the field name (finalClearStageSetting holds
		/// "finalClearStageSettings", itemDisable holds "isDisable"). Renaming a field keeps the
		/// key, but editing the string makes a different key.
		/// </summary>
		public static readonly string finalClearStageSetting = "finalClearStageSettings";

		public static readonly string promiseConfirm = "promiseConfirm";

		public static readonly string attendanceRewardConfirm = "attendanceRewardConfirm";

		public static readonly string loginFacebook = "loginFacebook";

		public static readonly string loginEvleno = "loginEvleno";

		public static readonly string firstOrPressUserConfirm = "firstOrPressUserConfirm";

		public static readonly string deviceChange = "deviceChange";

		public static readonly string facebookLoginState = "facebookLoginState";

		public static readonly string changeDeviceComplete = "changeDeviceComplete";

		public static readonly string friendMaxSize = "friendMaxSize";

		/// <summary>
		/// The item keys are short generic words such as "name", "level" and "grade", with no item
		/// prefix in the value.
		/// </summary>
		public static readonly string itemID = "itemID";

		public static readonly string itemDisable = "isDisable";

		public static readonly string itemIdx = "itemIdx";

		public static readonly string itemIconName = "itemIconName";

		public static readonly string itemLevel = "level";

		public static readonly string itemNumber = "number";

		public static readonly string itemGrade = "grade";

		public static readonly string itemStarGrade = "starGrade";

		public static readonly string itemName = "name";

		public static readonly string itemInfo = "info";

		public static readonly string itemSmallInfo1 = "smallInfo1";

		public static readonly string itemSmallInfo1Value = "smallInfo1Value";

		public static readonly string itemSmallInfo2 = "smallInfo2";

		public static readonly string itemSmallInfo2Value = "smallInfo2Value";

		public static readonly string itemBigPlaceInfo = "bigPlaceInfo";

		public static readonly string itemSmallPlaceInfo = "smallPlaceInfo";

		public static readonly string itemCardUpgrade = "cardUpgrade";

		public static readonly string UserNetKey = "UserNetKey";

		/// <summary>
		/// The value ends in Final, which the field name does not show; any other value would be a
		/// separate key from this one.
		/// </summary>
		public static readonly string AllGameInfoOnlyOnceInit = "allGameInfoOnlyOnceInitFinal";

		public static readonly string QuestPlaying = "QuestPlaying";

		public static readonly string QuestCurrentID = "QuestCurrentID";

		public static readonly string QuestCurrentAchieveCurrent = "QuestCurrentAchieveCurrent";

		public static readonly string QuestCurrentAchieveMax = "QuestCurrentAchieveMax";

		public static readonly string QuestCurrentRewardID = "QuestCurrentRewardID";

		/// <summary>
		/// Quest wait and complete keys take a slot number: string.Format with 2 gives
		/// "QuestWaitID2", and the ID, AchieveCurrent and AchieveMax keys for one slot share that
		/// number, while the current quest uses the fixed keys above.
		/// </summary>
		public static readonly string QuestWaitID = "QuestWaitID{0}";

		public static readonly string QuestWaitAchieveCurrent = "QuestWaitAchieveCurrent{0}";

		public static readonly string QuestWaitAchieveMax = "QuestWaitAchieveMax{0}";

		public static readonly string QuestCompleteID = "QuestCompleteID{0}";

		public static readonly string QuestCompleteAchieveCurrent = "QuestCompleteAchieveCurrent{0}";

		public static readonly string QuestCompleteAchieveMax = "QuestCompleteAchieveMax{0}";

		public static readonly string QuestCompleteObtainedItem = "QuestCompleteObtainedItem{0}";

		public static readonly string QuestNew = "QuestNew";

		public static readonly string MsgNew = "MsgNew";

		public static readonly string friendRequestNew = "friendRequestNew";

		public static readonly string createEquipWeaponNewConfirm = "createEquipWeaponNewConfirm";

		public static readonly string createEquipArmorNewConfirm = "createEquipArmorNewConfirm";

		public static readonly string createEquipPossibleLevel = "createEquipPossibleLevel";

		/// <summary>
		/// BGM and SFXVOICE are bare keys with no Save_ prefix, unlike the currency keys below.
		/// </summary>
		public static readonly string BGM = "BGM";

		public static readonly string SFXVOICE = "SFXVOICE";

		public static readonly string StuffTicketN = "Save_S_Ticket_N";

		public static readonly string StuffTicketS = "Save_S_Ticket_S";

		public static readonly string CardTicketN = "Save_C_Ticket_N";

		public static readonly string CardTicketS = "Save_C_Ticket_S";

		public static readonly string Money = "Save_Coin";

		public static readonly string Jewel = "Save_Jewel";

		public static readonly string Mandu = "Save_Mandu";

		public static readonly string Upstone = "Save_Upstone";

		public static readonly string UserExp = "Save_UserExp";

		/// <summary>
		/// Generic save key: string.Format with "Coin" gives "Save_Coin", the same key as Money
		/// above, so an argument that repeats a fixed currency name addresses that currency's key.
		/// </summary>
		public static readonly string SaveOther = "Save_{0}";

		public static readonly string NextPlayStage = "Save_NextPlayStage";

		public static readonly string ClearTutorialStage = "ClearTutorialStage";

		public static readonly string ClearStage = "ClearStage";

		/// <summary>
		/// Takes two numbers: 2 and 5 give "Stage_2_5", and the New variant below gives
		/// "Stage_2_5_New" for the same pair, a separate key.
		/// </summary>
		public static readonly string GetStarStage = "Stage_{0}_{1}";

		public static readonly string GetNewStarStage = "Stage_{0}_{1}_New";

		public static readonly string Mandu_ChargeTime = "Save_Mandu_ChageTime";

		public static readonly string Tutorial = "Tutorial_Success";

		public static readonly string FinalClearStage = "FinalClearStage";

		public static readonly string GetStuffStage = "GetStuffStage";

		public static readonly string GetBossDungeonStuffStage = "GetBossDungeonStuffStage";

		/// <summary>
		/// Prefix templates such as this put the argument first: an argument X gives "X_Level".
		/// </summary>
		public static readonly string Level = "{0}_Level";

		public static readonly string SelcetChar = "SelcetChar";

		public static readonly string SelectSkill = "{0}Skill_Select";

		/// <summary>
		/// Equipment keys take a slot number in the middle: 1 gives "Equip_Weapon1_ID", and weapon,
		/// armor and treasure slots use separate templates.
		/// </summary>
		public static readonly string EquipWeaponID = "Equip_Weapon{0}_ID";

		public static readonly string EquipArmorID = "Equip_Armor{0}_ID";

		public static readonly string EquipTreasureID = "Equip_Treasure{0}_ID";

		public static readonly string FallDeathCount = "{0}_FallDeathCount";

		public static readonly string UpgradeItem = "Upgrade_{0}";

		public static readonly string UpgradeAdsItem = "UpgradeAdsItem_{0}";

		public static readonly string UpgradeItemAdsConfirm = "UpgradeAdsConfirm_{0}";

		/// <summary>
		/// Needs five arguments, {0} to {4}; string.Format throws FormatException if given fewer,
		/// since the highest index must have a matching argument.
		/// </summary>
		public static readonly string EventStageRewardConfirm = "{0}StageRewardConfirm_{1}_{2}_{3}_{4}";

		public static readonly string EventStageTodayConfirm = "{0}StageTodayConfirm";

		public static readonly string EventStageClearSelectPos = "{0}StageClearSelectPos";

		public static readonly string UsingBoosterCode = "UsingBoosterCode";

		public static readonly string FreeBoosterAdvertisingTimeStamp = "FreeBoosterAdvertisingTimeStamp";

		public static readonly string DayBannerPopupConfirm = "DayBannerPopupConfirm";

		public static readonly string EventDungeonPopupConfirm = "EventDungeonPopupConfirm";

		/// <summary>
		/// The argument comes first: X gives "X_JewelFirstBuyComfirm", one confirmation key per
		/// argument value.
		/// </summary>
		public static readonly string JewelFirstBuyComfirm = "{0}_JewelFirstBuyComfirm";

		public static readonly string SelectedContry = "SelectedContry";

		public static readonly string SelectedContryFlag = "SelectedContryFlag";

		public static readonly string SelectedContryConfirm = "SelectedContryConfirm";

		/// <summary>
		/// Country and language each have a selection key and a separate Confirm key.
		/// </summary>
		public static readonly string SelectedLanguage = "SelectedLanguage";

		public static readonly string SelectedLanguageConfirm = "SelectedLanguageConfirm";
	}
}
