/*
 * Stats that PCStat.GetValue reads by index: 0 attack, 1 health, 2 SP.
 */
namespace LANVAREX
{
	public enum PAPCStatType
	{
		ATTACK,
		HP,
		SP
	}
}
