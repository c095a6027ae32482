/*
 * A daily quest row: texts by language, its reward kind and amount, and goal.
 */
namespace LANVAREX
{
	public struct TodayQuestInfo
	{
		public int questID;
		public string questTextKor;
		public string questTextEn;
		public string questReward;
		public int questRewardType;
		public int questRewardAmount;
		public int questMaxArchive;
		public string questUnit;
	}
}
