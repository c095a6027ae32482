/*
 * Holds three event-dungeon clear reward game counts: 5, 10 and 15.
 */
namespace LANVAREX
{
	public struct EventDungeonClearRewardGameCount
	{
		public static readonly int reward1Count = 5;

		public static readonly int reward2Count = 10;

		public static readonly int rewardLastCount = 15;
	}
}
