using System;

/// <summary>
/// Refreshes the goods and then the inventory list through the lobby panel; a callback runs at the end.
/// </summary>
public class UILobbyPanelFlushCommand : Command
{
    private UILobbyPanelNew lobbyPanel;

    public UILobbyPanelFlushCommand(UILobbyPanelNew panelLobby)
    {
        lobbyPanel = panelLobby;
    }

    public override bool Excute()
    {
        if (lobbyPanel == null)
            return false;
        lobbyPanel.UpdateLobbyInfo();
        return base.Excute();
    }

    public override bool Excute(Action action)
    {
        if (lobbyPanel == null)
            return false;
        lobbyPanel.UpdateLobbyInfo(action);
        return base.Excute();
    }
}
