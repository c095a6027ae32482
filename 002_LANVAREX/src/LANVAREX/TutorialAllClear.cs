namespace LANVAREX
{
	// Value of the saved flag TutorialKey.TutorialAllClear; the readers compare ONGOING with 0.
	public enum TutorialAllClear
	{
		ONGOING = 0
	}
}
