/// <summary>
/// Refreshes the lobby's friend-request new mark.
/// </summary>
public class UILobbyPanelFriendNewMarkFlushCommand : Command
{
    private UILobbyPanelNew lobbyPanel;

    public UILobbyPanelFriendNewMarkFlushCommand(UILobbyPanelNew panelLobby)
    {
        lobbyPanel = panelLobby;
    }

    public override bool Excute()
    {
        // A command built with no panel returns false and refreshes nothing.
        if (lobbyPanel == null)
            return false;
        lobbyPanel.FriendNewMarkFlush();
        // After the refresh, it returns whatever the base Excute returns.
        return base.Excute();
    }
}
