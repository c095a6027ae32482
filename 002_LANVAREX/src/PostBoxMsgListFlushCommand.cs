/*
 * Command that, when executed, has the stored post box panel request its message list again, then
 * returns the base Excute result.
 */
using UnityEngine;

public class PostBoxMsgListFlushCommand : Command
{
    private UIPostBoxPanel postBoxPanel;

	public PostBoxMsgListFlushCommand( UIPostBoxPanel postboxPanel )
    {
        if( postboxPanel != null )
        {
            postBoxPanel = postboxPanel;
        }
    }


    public override bool Excute()
    {
        postBoxPanel.UserMessageList();
        return base.Excute();
    }
}
