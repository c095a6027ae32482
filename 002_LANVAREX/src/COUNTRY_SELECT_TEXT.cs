/// <summary>
/// Text ids (rows of the language tables) of the country choice's buttons.
/// </summary>
public enum COUNTRY_SELECT_TEXT
{
    OK = 19000201,
    CANCEL = 19000202
}
