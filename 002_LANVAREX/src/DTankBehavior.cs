/// <summary>
/// The tank boss. Pets tell it apart to set the hit region (Head/Body) before they strike; its
/// fight is the BossBehavior one.
/// </summary>
public class DTankBehavior : BossBehavior
{
}
