/// <summary>
/// Refreshes the lobby's nickname badge (name, level, exp).
/// </summary>
public class UILobbyPanelNickNameCommand : Command
{
    private UILobbyPanelNew lobbyPanel;

    public UILobbyPanelNickNameCommand(UILobbyPanelNew panelLobby)
    {
        lobbyPanel = panelLobby;
    }

    public override bool Excute()
    {
        if (lobbyPanel == null || lobbyPanel.nickNamePanel == null)
            return false;
        lobbyPanel.nickNamePanel.SetNickNameInfo();
        return base.Excute();
    }
}
