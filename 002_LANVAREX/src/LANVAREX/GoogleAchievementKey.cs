/*
 * Lists achievement identifiers as static readonly strings, each value repeating its field name
 * exactly. They fall into groups: seven kill counts; grade series for class, card, weapon, armor,
 * infinity and real-infinity achievements; ten Clear keys; and three single achievements. Because
 * the fields are static readonly rather than const, code cannot use them as case labels and has to
 * compare them with equality.
 */
namespace LANVAREX
{
	public struct GoogleAchievementKey
	{
		/// <summary>
		/// Kill keys carry their thresholds in the name: 100, 200, 1000, 2000, 8000, 15000 and
		/// 20000.
		/// </summary>
		public static readonly string Achievement_100Kill = "Achievement_100Kill";
		public static readonly string Achievement_200Kill = "Achievement_200Kill";
		public static readonly string Achievement_1000Kill = "Achievement_1000Kill";
		public static readonly string Achievement_2000Kill = "Achievement_2000Kill";
		public static readonly string Achievement_8000Kill = "Achievement_8000Kill";
		public static readonly string Achievement_15000Kill = "Achievement_15000Kill";
		public static readonly string Achievement_20000Kill = "Achievement_20000Kill";
		/// <summary>
		/// The class series here holds C, B, A and S. Its D grade is declared last in the struct,
		/// which changes nothing because field order does not affect these values.
		/// </summary>
		public static readonly string Achievement_Class_C = "Achievement_Class_C";
		public static readonly string Achievement_Class_B = "Achievement_Class_B";
		public static readonly string Achievement_Class_A = "Achievement_Class_A";
		public static readonly string Achievement_Class_S = "Achievement_Class_S";
		/// <summary>
		/// Card and weapon series run D to S, five grades each.
		/// </summary>
		public static readonly string Achievement_Card_D = "Achievement_Card_D";
		public static readonly string Achievement_Card_C = "Achievement_Card_C";
		public static readonly string Achievement_Card_B = "Achievement_Card_B";
		public static readonly string Achievement_Card_A = "Achievement_Card_A";
		public static readonly string Achievement_Card_S = "Achievement_Card_S";
		public static readonly string Achievement_Weapon_D = "Achievement_Weapon_D";
		public static readonly string Achievement_Weapon_C = "Achievement_Weapon_C";
		public static readonly string Achievement_Weapon_B = "Achievement_Weapon_B";
		public static readonly string Achievement_Weapon_A = "Achievement_Weapon_A";
		public static readonly string Achievement_Weapon_S = "Achievement_Weapon_S";
		/// <summary>
		/// Armor has four grades, C to S, with no D key.
		/// </summary>
		public static readonly string Achievement_Armor_C = "Achievement_Armor_C";
		public static readonly string Achievement_Armor_B = "Achievement_Armor_B";
		public static readonly string Achievement_Armor_A = "Achievement_Armor_A";
		public static readonly string Achievement_Armor_S = "Achievement_Armor_S";
		/// <summary>
		/// Ten clear keys share the _10 suffix, with the first number running 1 to 10, as in
		/// Achievement_Clear_7_10.
		/// </summary>
		public static readonly string Achievement_Clear_1_10 = "Achievement_Clear_1_10";
		public static readonly string Achievement_Clear_2_10 = "Achievement_Clear_2_10";
		public static readonly string Achievement_Clear_3_10 = "Achievement_Clear_3_10";
		public static readonly string Achievement_Clear_4_10 = "Achievement_Clear_4_10";
		public static readonly string Achievement_Clear_5_10 = "Achievement_Clear_5_10";
		public static readonly string Achievement_Clear_6_10 = "Achievement_Clear_6_10";
		public static readonly string Achievement_Clear_7_10 = "Achievement_Clear_7_10";
		public static readonly string Achievement_Clear_8_10 = "Achievement_Clear_8_10";
		public static readonly string Achievement_Clear_9_10 = "Achievement_Clear_9_10";
		public static readonly string Achievement_Clear_10_10 = "Achievement_Clear_10_10";
		/// <summary>
		/// Three stand-alone achievements with no grade or number.
		/// </summary>
		public static readonly string Achievement_Rich = "Achievement_Rich";
		public static readonly string Achievement_Circus = "Achievement_Circus";
		public static readonly string Achievement_Dumpling = "Achievement_Dumpling";
		public static readonly string Achievement_Infinity_D = "Achievement_Infinity_D";
		public static readonly string Achievement_Infinity_C = "Achievement_Infinity_C";
		public static readonly string Achievement_Infinity_B = "Achievement_Infinity_B";
		public static readonly string Achievement_Infinity_A = "Achievement_Infinity_A";
		public static readonly string Achievement_Infinity_S = "Achievement_Infinity_S";
		/// <summary>
		/// Real_Infinity keys parallel the Infinity keys above grade for grade, D to S, as distinct
		/// strings.
		/// </summary>
		public static readonly string Achievement_Real_Infinity_D = "Achievement_Real_Infinity_D";
		public static readonly string Achievement_Real_Infinity_C = "Achievement_Real_Infinity_C";
		public static readonly string Achievement_Real_Infinity_B = "Achievement_Real_Infinity_B";
		public static readonly string Achievement_Real_Infinity_A = "Achievement_Real_Infinity_A";
		public static readonly string Achievement_Real_Infinity_S = "Achievement_Real_Infinity_S";
		public static readonly string Achievement_Class_D = "Achievement_Class_D";
	}
}
