/*
 * A weapon's name and texts by id, in Korean and English.
 */
namespace LANVAREX
{
	public struct TableWeaponTxt
	{
		public int id;

		public string nameTextKr;
		public string nameTextEn;

		public string hanTextKr;
		public string hanTextEn;
	}
}
