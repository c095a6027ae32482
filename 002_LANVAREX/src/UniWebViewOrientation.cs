/// <summary>
/// Web view orientation: Portrait is 0 and LandScape is 1.
/// </summary>
public enum UniWebViewOrientation
{
    Portrait = 0,
    LandScape = 1
}
