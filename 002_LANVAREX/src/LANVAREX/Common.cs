/*
 * Holds shared values as static readonly fields on member-less structs, read through the type
 * name: super-attack command strings, chapter and stage limits, two paired start and end values
 * for dungeon windows, and ad item keys.
 */
using UnityEngine;

namespace LANVAREX
{
	public struct Common
	{
		public static readonly string PCSuperAttackCommandString = "SuperAttack_Start";
		public static readonly string PCStartSuperAttackEffectCommandString = "Start_SuperAttackEffect";
		public static readonly string PCStopSuperAttackEffectCommandString = "Stop_SuperAttackEffect";

		public static readonly int ChapterDivision = 100;
		/// <summary>
		/// UIStageBar hides its right line on the bar whose chapter equals this value.
		/// </summary>
		public static readonly int MaxChapter = 10;
		public static readonly int MaxChapterHalf = 6;
		public static readonly int MaxStage = 10;
		public static readonly int MaxStageHalf = 5;
		
		/// <summary>
		/// Kept as a string, unlike the other limits.
		/// </summary>
		public static readonly string MaxLevel = "40";
	}
	
	public struct DungeonOpenCloseTime
	{	
		public static readonly int guerrillaStartTime_1 = 12;
		public static readonly int guerrillaEndTime_1 = 14;

		public static readonly int guerrillaStartTime_2 = 19;
		public static readonly int guerrillaEndTime_2 = 21;
	}

    public struct AdsItemKeyInfo
    {
        public static readonly string Buff00 = "buff_00";
        public static readonly string Buff01 = "buff_01";
        public static readonly string Buff02 = "buff_02";
        public static readonly string FreePresent = "FreeAdsItem";
    }
}
