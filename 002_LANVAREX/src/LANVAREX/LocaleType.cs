namespace LANVAREX
{
	/// <summary>
	/// Text ids (rows of the language tables) of the characters' names.
	/// </summary>
	public enum LocaleType
	{
		Common_Joun = 19000301,
		Common_Kuwan = 19000302,
		Common_Jangbi = 19000303,
		Common_Chosun = 19000304
	}
}
