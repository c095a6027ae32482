/// <summary>
/// Four values an ad callback can take, READYING through NOFINISHED.
/// </summary>
public enum AdsCallBackType
{
	READYING,
	SHOWING,
	FINISHED,
	NOFINISHED
}
