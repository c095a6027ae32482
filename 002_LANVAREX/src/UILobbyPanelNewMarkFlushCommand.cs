/// <summary>
/// Refreshes the lobby's new marks.
/// </summary>
public class UILobbyPanelNewMarkFlushCommand : Command
{
    private UILobbyPanelNew lobbyPanel;

    public UILobbyPanelNewMarkFlushCommand(UILobbyPanelNew panelLobby)
    {
        lobbyPanel = panelLobby;
    }

    public override bool Excute()
    {
        // With no panel, the command returns false without calling NewMarkFlush.
        if (lobbyPanel == null)
            return false;
        lobbyPanel.NewMarkFlush();
        // The result after the refresh is the base Excute's.
        return base.Excute();
    }
}
