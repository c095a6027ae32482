// A Table_ItemCount row: miValue holds ID, ItemIndex and Count.
public class InGameItemGetProbability
{
	public string mName;
	public int[] miValue = new int[3];
}
