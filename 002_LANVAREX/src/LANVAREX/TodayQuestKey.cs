/*
 * Holds keys for daily quests: an only-once init flag, the previous day as separate year, month
 * and day keys, and per-slot templates. Formatting the slot templates with one index, such as 2,
 * gives matching keys like "todayQuestID_2" and "todayQuestReward_2".
 */
namespace LANVAREX
{
	public struct TodayQuestKey
	{
		public static readonly string todayQuestOnlyOnceInit = "todayQuestOnlyOnceInit";

		public static readonly string dayBeforeYear = "dayBeforeYear";

		public static readonly string dayBeforeMonth = "dayBeforeMonth";

		public static readonly string dayBeforeDay = "dayBeforeDay";

		public static readonly string todayPlayingQuestID = "todayPlayingQuestID";

		public static readonly string todayQuestID = "todayQuestID_{0}";

		public static readonly string todayQuestText = "todayQuestText_{0}";

		public static readonly string todayQuestReward = "todayQuestReward_{0}";

		public static readonly string todayQuestRewardType = "todayQuestRewardType_{0}";

		public static readonly string todayQuestRewardAmount = "todayQuestRewardAmount_{0}";

		public static readonly string todayQuestCurrentArchive = "todayQuestCurrentArchive_{0}";

		public static readonly string todayQuestMaxArchive = "todayQuestMaxArchive_{0}";
	}
}
