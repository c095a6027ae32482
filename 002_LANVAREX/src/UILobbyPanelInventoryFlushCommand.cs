using System;

/// <summary>
/// Reloads the inventory list from the server through the lobby panel; a callback runs once the list is in.
/// </summary>
public class UILobbyPanelInventoryFlushCommand : Command
{
    private UILobbyPanelNew lobbyPanel;

    public UILobbyPanelInventoryFlushCommand(UILobbyPanelNew panelLobby)
    {
        lobbyPanel = panelLobby;
    }

    public override bool Excute()
    {
        if (lobbyPanel == null)
            return false;
        lobbyPanel.UpdateInventoryItemList();
        return base.Excute();
    }

    public override bool Excute(Action action)
    {
        if (lobbyPanel == null)
            return false;
        lobbyPanel.UpdateInventoryItemList(action);
        return base.Excute();
    }
}
