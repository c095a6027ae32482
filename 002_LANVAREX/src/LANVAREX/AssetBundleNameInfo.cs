/*
 * Names the asset bundles the game loads, as shared static strings on a struct that carries no
 * instance data. Most entries are fixed names. Those containing {0} are templates that need
 * string.Format with a stage, boss, guerrilla or other number before use. The stage, boss,
 * guerrilla and infinity families repeat the same Barricade, Field, FieldFlow and Monster
 * suffixes. Because they are static readonly rather than const, none of these can serve as a
 * switch case label or attribute argument.
 */
namespace LANVAREX
{
	public struct AssetBundleNameInfo
	{
		/// <summary>
		/// Four weapon collection bundles follow one pattern, InGame plus a name plus
		/// WeaponCollectionData, and each is a fixed name with no placeholder.
		/// </summary>
		public static readonly string InGameChosunWeaponCollectionData = "InGameChosunWeaponCollectionData";

		public static readonly string InGameJounWeaponCollectionData = "InGameJounWeaponCollectionData";

		public static readonly string InGameJangbiWeaponCollectionData = "InGameJangbiWeaponCollectionData";

		public static readonly string InGameKuwanwooWeaponCollectionData = "InGameKuwanwooWeaponCollectionData";

		public static readonly string BannerTextures = "BannerTextures";

		public static readonly string BossTextures = "BossTextures";

		public static readonly string CartoonTextures = "CartoonTextures";

		public static readonly string CharacterAtlas = "CharacterAtlas";

		public static readonly string EndingTextures = "EndingTextures";

		public static readonly string EventDungeonTextures = "EventDungeonTextures";

		public static readonly string FontResources = "FontResources";

		public static readonly string GameTables = "GameTables";

		/// <summary>
		/// Template: string.Format with 3 gives "InGameAndLobbyStage3BackGround".
		/// </summary>
		public static readonly string InGameAndLobbyStageBackGround = "InGameAndLobbyStage{0}BackGround";

		/// <summary>
		/// InGameBarricadeStage123 and InGameBarricadeStage45 are fixed names with no placeholder,
		/// unlike the per-stage InGameBarricade template further down.
		/// </summary>
		public static readonly string InGameBarricadeStage123 = "InGameBarricadeStage123";

		public static readonly string InGameBarricadeStage45 = "InGameBarricadeStage45";

		public static readonly string InGameBossBarricade = "InGameBoss{0}Barricade";

		public static readonly string InGameBossField = "InGameBoss{0}Field";

		public static readonly string InGameBossFieldFlow = "InGameBoss{0}FieldFlow";

		public static readonly string InGameBossMonster = "InGameBoss{0}Monster";

		/// <summary>
		/// The bare boss template shares its prefix with the four above it, so formatting it with 2
		/// gives "InGameBoss2", which the others extend with Barricade, Field, FieldFlow or
		/// Monster.
		/// </summary>
		public static readonly string InGameBoss = "InGameBoss{0}";

		public static readonly string InGameEtcEffect = "InGameEtcEffect";

		public static readonly string InGameEtcResources = "InGameEtcResources";

		public static readonly string InGameEvent = "InGameEvent";

		public static readonly string InGameGuerrillaBarricade = "InGameGuerrilla{0}Barricade";

		public static readonly string InGameGuerrillaField = "InGameGuerrilla{0}Field";

		public static readonly string InGameGuerrillaFieldFlow = "InGameGuerrilla{0}FieldFlow";

		public static readonly string InGameGuerrillaMonster = "InGameGuerrilla{0}Monster";

		public static readonly string InGameHorseEvent = "InGameHorseEvent";

		/// <summary>
		/// The 0 before {0} is literal text and string.Format adds no padding, so 1 gives
		/// "InGameInfinity01" while 10 gives "InGameInfinity010".
		/// </summary>
		public static readonly string InGameInfinityBarricade = "InGameInfinity0{0}Barricade";

		public static readonly string InGameInfinityField = "InGameInfinity0{0}Field";

		public static readonly string InGameInfinityFieldFlow = "InGameInfinity0{0}FieldFlow";

		public static readonly string InGameInfinityMonster = "InGameInfinity0{0}Monster";

		public static readonly string InGameItem = "InGameItem";

		public static readonly string InGameItemEffect = "InGameItemEffect";

		public static readonly string InGameNPCEffect = "InGameNPCEffect";

		public static readonly string InGameNPCStage = "InGameNPCStage{0}";

		public static readonly string InGamePCEffect = "InGamePCEffect";

		public static readonly string InGamePCnWeapon = "InGamePCnWeapon";

		public static readonly string InGamePet = "InGamePet";

		public static readonly string InGamePublicEffect = "InGamePublicEffect";

		public static readonly string InGameBarricade = "InGameStage{0}Barricade";

		public static readonly string InGameField = "InGameStage{0}Field";

		public static readonly string InGameFieldFlow = "InGameStage{0}FieldFlow";

		public static readonly string InGameMonster = "InGameStage{0}Monster";

		/// <summary>
		/// This is not the same family as InGameBossField: 2 gives "InGameStage2BossField" here but
		/// "InGameBoss2Field" there.
		/// </summary>
		public static readonly string InGameBossGameField = "InGameStage{0}BossField";

		public static readonly string InGameStageEvent = "InGameStageEvent";

		public static readonly string InGameSuperAttack = "InGameSuperAttack";

		public static readonly string InGameSuperAttackCharge = "InGameSuperAttackCharge";

		public static readonly string InGameSuperAttackMonster = "InGameSuperAttackMonster";

		public static readonly string ParticleInGameResources = "ParticleInGameResources";

		public static readonly string ParticleLobbyResources = "ParticleLobbyResources";

		public static readonly string PetAtlas = "PetAtlas";

		/// <summary>
		/// The value, not the field name, is what names the bundle; this value matches
		/// SoundResourcesPath.SOUNDPath without its trailing slash.
		/// </summary>
		public static readonly string SoundResources = "SoundResocurces";

		public static readonly string UIEquipPickTextures = "UIEquipPickTexture";

		public static readonly string UILobbyCardTextures = "UILobbyCardTextures";

		public static readonly string UIPanelResources = "UIPanelResources";

		public static readonly string TutorialTextures = "TutorialTextures";
	}
}
