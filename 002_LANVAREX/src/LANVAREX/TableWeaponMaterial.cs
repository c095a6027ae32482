/*
 * Links a weapon by weaponKey to a meterial and its materialValue.
 */
namespace LANVAREX
{
	public struct TableWeaponMaterial
	{
		public int id;
		public int weaponKey;
		public int meterial;
		public int materialValue;
	}
}
