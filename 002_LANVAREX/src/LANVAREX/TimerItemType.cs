/*
 * Kinds of timed items: a booster or an ad.
 */
namespace LANVAREX
{
	public enum TimerItemType
	{
		BOOSTER,
		ADS
	}
}
