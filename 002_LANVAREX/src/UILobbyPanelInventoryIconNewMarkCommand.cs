/// <summary>
/// Shows the new mark on the lobby's inventory button.
/// </summary>
public class UILobbyPanelInventoryIconNewMarkCommand : Command
{
    private UILobbyPanelNew lobbyPanel;

    public UILobbyPanelInventoryIconNewMarkCommand(UILobbyPanelNew panelLobby)
    {
        lobbyPanel = panelLobby;
    }

    public override bool Excute()
    {
        if (lobbyPanel == null)
            return false;
        lobbyPanel.InventoryIconNewMarkActivate();
        return base.Excute();
    }
}
