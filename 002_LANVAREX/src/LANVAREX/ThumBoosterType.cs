/*
 * Booster ids; NormalDungeon parses the bought booster strings into these names.
 */
namespace LANVAREX
{
	public enum ThumBoosterType
	{
		StageItem001,
		StageItem002,
		StageItem003,
		StageItem004,
		StageItem005
	}
}
