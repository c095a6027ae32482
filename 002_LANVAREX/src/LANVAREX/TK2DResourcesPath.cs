/*
 * Builds resource folder paths under the 2DToolkitResources root. The fixed paths are static
 * fields, each extending one declared above it and computed once at type initialization. Most
 * properties instead read the current chapter from UtilManager.ChapterConverter or the DataManager
 * singleton on every get. The chapter-based properties nest, so MapStagesPath feeds
 * MapInfoForStagesPath, which in turn feeds the barricade, field, monster, item, object and boss
 * info paths. Several results are still format templates that need a further string.Format.
 */
using System;

namespace LANVAREX
{
	public struct TK2DResourcesPath
	{
		/// <summary>
		/// These fields are public static but not readonly, and each derived one is computed once
		/// from its base when the type initializes, so assigning TK2DPath later leaves
		/// CharacterPath and the rest unchanged.
		/// </summary>
		public static string TK2DPath = "2DToolkitResources/";

		public static string CharacterPath = TK2DResourcesPath.TK2DPath + "Character/";

		/// <summary>
		/// Unlike CharacterPath, this runs through 2DToolkitCollectionDatas, giving
		/// "2DToolkitResources/2DToolkitCollectionDatas/Character/PC/".
		/// </summary>
		public static string CharacterWeaponPath = TK2DResourcesPath.TK2DPath + "2DToolkitCollectionDatas/Character/PC/";

		/// <summary>
		/// Static initializers run in declaration order, so each base must be declared above the
		/// field that uses it; a base declared below would still be null and would silently drop
		/// out of the concatenation.
		/// </summary>
		public static string CharacterBOSSPath = TK2DResourcesPath.CharacterPath + "BOSS/";

		public static string CharacterNPCPath = TK2DResourcesPath.CharacterPath + "NPC/";

		public static string CharacterPCPath = TK2DResourcesPath.CharacterPath + "PC/";

		public static string WeaponBasePath = TK2DResourcesPath.TK2DPath + "CharacterWeapon/";

		/// <summary>
		/// Template with two arguments, {0} repeated: "X" and "1" give
		/// "2DToolkitResources/CharacterWeapon/X/X1CollectionData/X1Collection". PCWeaponPath below
		/// leaves out the CollectionData folder.
		/// </summary>
		public static string WeaponPath = TK2DResourcesPath.WeaponBasePath + "{0}/{0}{1}CollectionData/{0}{1}Collection";

		public static string PCWeaponPath = TK2DResourcesPath.WeaponBasePath + "{0}/{0}{1}Collection";

		public static string EventPath = TK2DResourcesPath.TK2DPath + "Event/";

		public static string BossEventPath = TK2DResourcesPath.EventPath + "BossEvent/";

		public static string ItemPath = TK2DResourcesPath.TK2DPath + "Item/";

		public static string MapPath = TK2DResourcesPath.TK2DPath + "Map/";

		public static string BackGroundPath = TK2DResourcesPath.TK2DPath + "BackGround/";

		public static string BossFieldPath = TK2DResourcesPath.MapPath + "BossField/";

		/// <summary>
		/// Private, so it serves only as the base for the two barricade paths that follow.
		/// </summary>
		private static string BarricadePath = TK2DResourcesPath.MapPath + "Barricade/";

		public static string Stage123BarricadePath = TK2DResourcesPath.BarricadePath + "BarricadeStage123/";

		public static string Stage45BarricadePath = TK2DResourcesPath.BarricadePath + "BarricadeStage45/";

		public static string EffectBasePath = TK2DResourcesPath.TK2DPath + "Effect/";

		public static string ItemEffectPath = TK2DResourcesPath.EffectBasePath + "Item/";

		public static string NpcEffectPath = TK2DResourcesPath.EffectBasePath + "NPC/";

		public static string PCEffectPath = TK2DResourcesPath.EffectBasePath + "PC/";

		public static string PCCommonEffectPath = TK2DResourcesPath.PCEffectPath + "Common/";

		public static string PCBladeEffectPath = TK2DResourcesPath.PCEffectPath + "BladeEffect/";

		public static string PCBlowEffectPath = TK2DResourcesPath.PCEffectPath + "BlowEffect/";

		public static string PCKuwanwooEffectPath = TK2DResourcesPath.PCEffectPath + "Kuwanwoo/";

		public static string PCJangBiEffectPath = TK2DResourcesPath.PCEffectPath + "JangBi/";

		public static string PCHorseEffectPath = TK2DResourcesPath.PCEffectPath + "Horse/";

		public static string SuperAttackEffectPath = TK2DResourcesPath.PCEffectPath + "SuperAttack/";

		public static string SuperAttackEffectMonsterPath = TK2DResourcesPath.SuperAttackEffectPath + "SkillCard_Monster/";

		public static string SuperAttackChargeEffectPath = TK2DResourcesPath.PCEffectPath + "SuperAttackCharge/";

		public static string FlagEffectPath = TK2DResourcesPath.EffectBasePath + "FLAG/";

		public static string PublicEffectPath = TK2DResourcesPath.EffectBasePath + "PUBLIC/";

		public static string PublicCommonEffectPath = TK2DResourcesPath.PublicEffectPath + "Common/";

		public static string PublicLockOnEffectPath = TK2DResourcesPath.PublicEffectPath + "LockOn/";

		/// <summary>
		/// Each chapter-based property recomputes on every get, so its result follows the chapter
		/// state at the moment of the call rather than when the type loaded.
		/// </summary>
		public static string CharacterNpcForStagesPath
		{
			get
			{
				return string.Format("{0}Stage{1}/", TK2DResourcesPath.CharacterNPCPath, UtilManager.ChapterConverter());
			}
		}

		public static string GuerrillaCharacterNpcForStagesPath
		{
			get
			{
				int stageNumber = 0;
				// Guerrilla chapter 1000 maps to Stage1, 1001 to Stage4 and 1002 to Stage1002. Any
				// other value leaves stageNumber at 0, giving
				// "2DToolkitResources/Character/NPC/Stage0/". The same three-way mapping is
				// repeated in the boss and effect properties below.
				switch (UnitySingleton<DataManager>.instance.GETGuerillaDungeonChapter)
				{
				case 1000:
					stageNumber = 1;
					break;
				case 1001:
					stageNumber = 4;
					break;
				case 1002:
					stageNumber = 1002;
					break;
				}
				return string.Format("{0}Stage{1}/", TK2DResourcesPath.CharacterNPCPath, stageNumber);
			}
		}

		public static string GuerrillaCharacterBossForStagesPath
		{
			get
			{
				int stageNumber = 0;
				switch (UnitySingleton<DataManager>.instance.GETGuerillaDungeonChapter)
				{
				case 1000:
					stageNumber = 1;
					break;
				case 1001:
					stageNumber = 4;
					break;
				case 1002:
					stageNumber = 1002;
					break;
				}
				// Same mapping with a Boss suffix: chapter 1001 gives
				// "2DToolkitResources/Character/NPC/Stage4Boss/".
				return string.Format("{0}Stage{1}Boss/", TK2DResourcesPath.CharacterNPCPath, stageNumber);
			}
		}

		public static string BossCharacterNpcForStagesPath
		{
			get
			{
				int stageNumber = 0;
				int getBossDungeonChapter = UnitySingleton<DataManager>.instance.GETBossDungeonChapter;
				// Only boss chapter 10000 maps to Stage1; every other value gives Stage0.
				if (getBossDungeonChapter == 10000)
				{
					stageNumber = 1;
				}
				return string.Format("{0}Stage{1}/", TK2DResourcesPath.CharacterNPCPath, stageNumber);
			}
		}

		public static string BossCharacterBossForStagesPath
		{
			get
			{
				int stageNumber = 0;
				int getBossDungeonChapter = UnitySingleton<DataManager>.instance.GETBossDungeonChapter;
				if (getBossDungeonChapter == 10000)
				{
					stageNumber = 1;
				}
				return string.Format("{0}Stage{1}Boss/", TK2DResourcesPath.CharacterNPCPath, stageNumber);
			}
		}

		public static string MapStagesPath
		{
			get
			{
				// D2 pads to two digits: chapter 3 gives "2DToolkitResources/Map/Stage03/", while
				// chapter 12 gives Stage12.
				return string.Format("{0}Stage{1:D2}/", TK2DResourcesPath.MapPath, UnitySingleton<DataManager>.instance.Chapter);
			}
		}

		public static string HorseEventPath
		{
			get
			{
				return string.Format("{0}HorseEvent/", TK2DResourcesPath.MapPath);
			}
		}

		public static string MapInfoForStagesPath
		{
			get
			{
				// MapInfo nests under MapStagesPath, and the Barricade, Field, Monster, Item,
				// Object and Boss info paths nest under this, so all of them follow the current
				// chapter.
				return string.Format("{0}MapInfo/", TK2DResourcesPath.MapStagesPath);
			}
		}

		public static string BarricadesInfoForStagesPath
		{
			get
			{
				return string.Format("{0}Barricade/", TK2DResourcesPath.MapInfoForStagesPath);
			}
		}

		public static string FieldsInfoForStagesPath
		{
			get
			{
				return string.Format("{0}Field/", TK2DResourcesPath.MapInfoForStagesPath);
			}
		}

		public static string MonstersInfoForStagesPath
		{
			get
			{
				return string.Format("{0}Monster/", TK2DResourcesPath.MapInfoForStagesPath);
			}
		}

		public static string ItemInfoStagePath
		{
			get
			{
				// The doubled braces are escapes, so the result still holds {0} and {1}: chapter 3
				// gives "2DToolkitResources/Map/Stage03/MapInfo/Item/Stage{0}_{1}_Item", which
				// needs a second string.Format.
				return string.Format("{0}Item/Stage{{0}}_{{1}}_Item", TK2DResourcesPath.MapInfoForStagesPath);
			}
		}

		public static string InfinityMapPath
		{
			get
			{
				// The infinity, guerrilla and boss map paths are fixed and end in a name segment
				// with no trailing slash, unlike the folder paths above.
				return TK2DResourcesPath.MapPath + "InfinityStage/InfinityStage";
			}
		}

		public static string GuerrillaMapPath
		{
			get
			{
				return TK2DResourcesPath.MapPath + "GuerrillaStage/GuerrillaStage";
			}
		}

		public static string BossMapPath
		{
			get
			{
				return TK2DResourcesPath.MapPath + "BossStage/BossStage";
			}
		}

		public static string TutorialObjectInfoPath
		{
			get
			{
				return string.Format("{0}Object/", TK2DResourcesPath.MapInfoForStagesPath);
			}
		}

		public static string TutorialBossInfoPath
		{
			get
			{
				return string.Format("{0}Boss/", TK2DResourcesPath.MapInfoForStagesPath);
			}
		}

		public static string NpcStageEffectPath
		{
			get
			{
				// Uses UtilManager.ChapterConverter like CharacterNpcForStagesPath, and the
				// Special, FinalBoss and MiddleBoss paths below nest under it.
				return string.Format("{0}Stage{1}/", TK2DResourcesPath.NpcEffectPath, UtilManager.ChapterConverter());
			}
		}

		public static string NpcStageSpecialEffectPath
		{
			get
			{
				return string.Format("{0}Special/", TK2DResourcesPath.NpcStageEffectPath);
			}
		}

		public static string NpcStageFinalBossEffectPath
		{
			get
			{
				return string.Format("{0}FinalBoss/", TK2DResourcesPath.NpcStageEffectPath);
			}
		}

		public static string NpcStageMiddleBossEffectPath
		{
			get
			{
				return string.Format("{0}MiddleBoss/", TK2DResourcesPath.NpcStageEffectPath);
			}
		}

		public static string GuerrillaNpcStageEffectPath
		{
			get
			{
				int stageNumber = 0;
				switch (UnitySingleton<DataManager>.instance.GETGuerillaDungeonChapter)
				{
				case 1000:
					stageNumber = 1;
					break;
				case 1001:
					stageNumber = 4;
					break;
				case 1002:
					stageNumber = 1002;
					break;
				}
				return string.Format("{0}Stage{1}/", TK2DResourcesPath.NpcEffectPath, stageNumber);
			}
		}

		public static string BossNpcStageEffectPath
		{
			get
			{
				// Unlike BossCharacterNpcForStagesPath, this inserts the raw boss chapter: 10000
				// gives "2DToolkitResources/Effect/NPC/Stage10000/".
				return string.Format("{0}Stage{1}/", TK2DResourcesPath.NpcEffectPath, UnitySingleton<DataManager>.instance.GETBossDungeonChapter);
			}
		}

		public static string BossNpcStageSpecialEffectPath
		{
			get
			{
				// Spells out the Special folder on the raw chapter instead of nesting on
				// BossNpcStageEffectPath, but yields the same prefix.
				return string.Format("{0}Stage{1}/Special/", TK2DResourcesPath.NpcEffectPath, UnitySingleton<DataManager>.instance.GETBossDungeonChapter);
			}
		}

		public static string GuerrillaNpcStageSpecialEffectPath
		{
			get
			{
				return string.Format("{0}Special/", TK2DResourcesPath.GuerrillaNpcStageEffectPath);
			}
		}

		public static string GuerrillaNpcStageFinalBossEffectPath
		{
			get
			{
				return string.Format("{0}FinalBoss/", TK2DResourcesPath.GuerrillaNpcStageEffectPath);
			}
		}
	}
}
