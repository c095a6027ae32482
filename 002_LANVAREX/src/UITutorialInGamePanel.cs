using UnityEngine;
using LANVAREX;

/// <summary>
/// The in-game tutorial pages: each texture with its info text, the next button turning the page.
/// After the last page the panel closes, and starts the run when its flow has not started yet (the
/// tutorial stage waits for it).
/// </summary>
public class UITutorialInGamePanel : UIPanelBase
{
	public UITexture tutorialTexture;
	public UILabel tutorialInfo;
	public GameObject nextButton;

	private string[] textures = new string[0];
	private string[] infos = new string[0];
	private int page;

	public override void Awake_Init()
	{
		base.Awake_Init();
		UIEventListener.Get(nextButton).onClick = go => ShowPage(page + 1);
	}

	public void GetTutorialTextureEvent(string[] textureNames, string[] textureInfos)
	{
		textures = textureNames ?? new string[0];
		infos = textureInfos ?? new string[0];
		ShowPage(0);
	}

	void ShowPage(int number)
	{
		page = number;
		if (page >= textures.Length)
		{
			InGamePlayManager game = UnitySingleton<InGamePlayManager>.instance;
			if (LANVAREX.FlowSpeed.flowSpeedMultiple <= 0f)
			{
				UnitySingleton<UtilManager>.instance.GameBackGroundFlowStart(true, 1f);
				game.GetPlayer.PlayRunAnimation();
			}
			UnitySingleton<UIManager>.instance.HidePanel(UI_PANEL.TUTORIAL_GAME_PANEL);
			return;
		}
		tutorialTexture.mainTexture = UnitySingleton<ResourceManager>.instance.LoadPrefabSpecial<Texture2D>(NGUIResourcesPath.NGUIAtlasPath + "Tutorial/" + textures[page]) as Texture2D;
		tutorialInfo.text = page < infos.Length ? infos[page] : string.Empty;
	}
}
