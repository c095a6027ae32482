namespace LANVAREX
{
	/// <summary>
	/// Resources folders of the NGUI prefabs and textures. Fields are built in textual order, so
	/// NGUIPath and NGUIAtlasPath come before the paths built from them.
	/// </summary>
	public struct NGUIResourcesPath
	{
		public static string NGUIPath = "NGUIResources/";

		public static string NGUILobbyPanelPath = NGUIResourcesPath.NGUIPath + "Panel/Lobby/";

		public static string NGUIPublicPanelPath = NGUIResourcesPath.NGUIPath + "Panel/Public/";

		public static string NGUIInGamePanelPath = NGUIResourcesPath.NGUIPath + "Panel/InGame/";

		public static string NGUIStageSelectItemPath = NGUIResourcesPath.NGUIPath + "StageSelect/";

		public static string NGUIAtlasPath = NGUIResourcesPath.NGUIPath + "Atlas/";

		public static string NGUICharAtlasPath = NGUIResourcesPath.NGUIAtlasPath + "Character/";

		public static string NGUIFinalBossAtlasPath = NGUIResourcesPath.NGUIAtlasPath + "FinalBoss/";

		public static string NGUICardPath = NGUIResourcesPath.NGUIPath + "Texture/Card/";

		public static string NGUIEquipPickPath = NGUIResourcesPath.NGUIPath + "Texture/EquipPick/";

		public static string NGUIEventDungeonPath = NGUIResourcesPath.NGUIPath + "Texture/EventDungeon/";

		public static string NGUIFlagPath = NGUIResourcesPath.NGUIPath + "Texture/Flag/";
	}
}
