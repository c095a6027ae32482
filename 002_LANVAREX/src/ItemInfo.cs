// A Table_Item row: miValue holds ID and value.
public class ItemInfo
{
	public string mName;
	public int[] miValue = new int[2];
}
