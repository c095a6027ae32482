/*
 * Names and texts of a stuff row by id, Korean and English.
 */
namespace LANVAREX
{
	public struct TableStuffTxt
	{
		public int id;

		public string nameTextKr;
		public string nameTextEn;

		public string hanTextKr;
		public string hanTextEn;
	}
}
