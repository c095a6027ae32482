/*
 * A weapon table row. PCStat's operators add and take away its health, mana, chritical, damage1
 * and special_Damage1; the other fields hold making, selling, level-up and display data.
 */
namespace LANVAREX
{
	public struct TableWeapon
	{
		public int id;
		public string name;
		public int health;
		public int mana;
		public int chritical;
		public int damage1;
		public int special_Damage1;
		public int makeLevel;
		public int makeCoin;
		public int sell;
		public int manaStone;
		public int levelUpCoin;
		public int levelUpProbability;
		public int level;
		public string inGameNameKr;
		public string inGameNameEn;

		public int text1;
		public string ReferenceText1;
		public int text2;
		public int text3;
		public string ReferenceText3;
		public int text4;
		public int text5;

		public int type;
		public string iconName;
		public string grade;
		public int charterType;
		public int gradeStar;
	}
}
