/// <summary>
/// Text ids (rows of the language tables) of shared popup texts.
/// </summary>
public enum TEXT
{
    TEXT_AD_RESURRETION_BUTTON = 19000001,
    TEXT_MY_JEWEL = 19000002,
    TEXT_MESSAGE_DISCONNECT = 19000003
}
