namespace LANVAREX
{
	/// <summary>
	/// Resources folder of the XML and JSON tables.
	/// </summary>
	public struct TablePath
	{
		public static string Table = "Table/";
	}
}
