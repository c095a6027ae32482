// Stand-in for UnionAssets.FLE.CEvent (Stan's Assets event library): the event that DataEventHandlerFunction receives; no file reads its members.
namespace UnionAssets.FLE
{
    public class CEvent
    {
    }
}
