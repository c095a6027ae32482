/*
 * One skill card upgrade row; every field, numbers included, is kept as a string.
 */
namespace LANVAREX
{
	public struct TableSkillCardUpgrade
	{
		public string beforeID;
		public string afterID;
		public string needMoney;
		public string stuffID;
		public string stuffValue;
		public string preUpgradeCardName;
		public string afterUpgradeCardName;
	}
}
