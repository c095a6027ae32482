/// <summary>
/// Handles an event through OnEvent and exposes a settable IsEnabled flag.
/// </summary>
public interface IEventHandler
{
    bool IsEnabled { get; set; }

    void OnEvent(IBaseEvent evt);
}
