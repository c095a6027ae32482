/// <summary>
/// Minimal event contract: every event carries a settable integer eventID.
/// </summary>
public interface IBaseEvent
{
    int eventID { get; set; }
}
