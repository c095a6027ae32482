/// <summary>
/// Alignment of a popup's body text; numbered as NGUIText.Alignment.
/// </summary>
public enum TEXT_ALIGN_TYPE
{
    LEFT_ALIGN = 1,
    CENTER_ALIGN = 2,
    RIGHT_ALIGN = 3
}
