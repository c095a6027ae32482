/*
 * Holds tutorial progress keys: completion flags for acts 01 to 06, with a game-complete flag for
 * acts 01 to 05. These are followed by keys for tutorial items, currencies, the last played text
 * ID, a one-time init flag and an all-clear flag. All values are fixed strings with no templates.
 */
namespace LANVAREX
{
	public struct TutorialKey
	{
		public static readonly string Act01_TutorialLobbyComplete = "Act01_TutorialLobbyComplete";

		public static readonly string Act01_TutorialGameComplete = "Act01_TutorialGameComplete";

		public static readonly string Act02_TutorialLobbyComplete = "Act02_TutorialLobbyComplete";

		public static readonly string Act02_TutorialGameComplete = "Act02_TutorialGameComplete";

		public static readonly string Act03_TutorialLobbyComplete = "Act03_TutorialLobbyComplete";

		public static readonly string Act03_TutorialGameComplete = "Act03_TutorialGameComplete";

		public static readonly string Act04_TutorialLobbyComplete = "Act04_TutorialLobbyComplete";

		/// <summary>
		/// Act04 adds armor create and equip steps between its lobby and game flags, Act05 adds a
		/// weapon upgrade step, and Act06 adds card gacha, card equip and notice steps.
		/// </summary>
		public static readonly string Act04_TutorialLobbyArmorCreateComplete = "Act04_TutorialLobbyArmorCreateComplete";

		public static readonly string Act04_TutorialLobbyArmorEquipComplete = "Act04_TutorialLobbyArmorEquipComplete";

		public static readonly string Act04_TutorialGameComplete = "Act04_TutorialGameComplete";

		public static readonly string Act05_TutorialLobbyComplete = "Act05_TutorialLobbyComplete";

		public static readonly string Act05_TutorialWeaponUpgradeComplete = "Act05_TutorialWeaponUpgradeComplete";

		public static readonly string Act05_TutorialGameComplete = "Act05_TutorialGameComplete";

		public static readonly string Act06_TutorialLobbyComplete = "Act06_TutorialLobbyComplete";

		public static readonly string Act06_TutorialCardGachaComplete = "Act06_TutorialCardGachaComplete";

		public static readonly string Act06_TutorialCardEquipComplete = "Act06_TutorialCardEquipComplete";

		public static readonly string Act06_NoticeComplete = "Act06_NoticeComplete";

		/// <summary>
		/// Field names starting with a capital can still hold lowercase values: this one holds
		/// "tutorialLatestPlayTextID", and TutorialAllClear holds "tutorialAllClear".
		/// </summary>
		public static readonly string TutorialLatestPlayTextID = "tutorialLatestPlayTextID";

		public static readonly string tutorialWeapon = "tutorialWeapon";

		public static readonly string tutorialArmor = "tutorialArmor";

		public static readonly string tutorialSkillCard = "tutorialSkillCard";

		public static readonly string tutorialSkillCardItemID = "tutorialSkillCardItemID";

		public static readonly string tutorialSkillCardItemIndex = "tutorialSkillCardItemIndex";

		/// <summary>
		/// These five currency keys share their currency names with DataKey's goodsPanel keys but
		/// carry a tutorial prefix, so the two sets never share a key.
		/// </summary>
		public static readonly string tutorialMoney = "tutorialMoney";

		public static readonly string tutorialJewel = "tutorialJewel";

		public static readonly string tutorialUpstone = "tutorialUpstone";

		public static readonly string tutorialMandu = "tutorialMandu";

		public static readonly string tutorialClearTicket = "tutorialClearTicket";

		public static readonly string tutorialOnlyOnceInit = "tutorialOnlyOnceInit";

		public static readonly string TutorialAllClear = "tutorialAllClear";
	}
}
