/*
 * Closes one friend item: the boxed int index passed to Excute goes to the panel's
 * CloseFriendItem, then the base Excute result is returned.
 */
using UnityEngine;

public class FriendItemCloseCommand : Command
{
    private UIFriendPanel friendPanel;

    public FriendItemCloseCommand(UIFriendPanel panelFriend)
    {
        if (panelFriend != null)
            friendPanel = panelFriend;
    }

    public override bool Excute(object arg)
    {
        int friendIndex = (int)arg;

        friendPanel.CloseFriendItem(friendIndex);

        return base.Excute(arg);
    }
}
