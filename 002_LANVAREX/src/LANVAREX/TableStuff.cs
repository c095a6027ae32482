/*
 * A stuff table row: id and grade are ints, value and sell strings.
 */
namespace LANVAREX
{
	public struct TableStuff
	{
		public int id;
		public string type;
		public string typeName;
		public string value;
		public string iconName;
		public string text1;
		public string text2;
		public int grade;
		public string sell;
		public string itemGrade;
	}
}
