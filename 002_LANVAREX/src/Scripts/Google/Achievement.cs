/*
 * Holds string constants for achievement identifiers and one bundle identifier in a static class,
 * so callers refer to names instead of repeating literals.
 */
namespace Scripts.Google {

	/// <summary>
	/// Static with only const members, so it can't be instantiated; each const value is compiled
	/// into the code that uses it, so changing one means rebuilding those callers.
	/// </summary>
	public static class Achievement 
	{
		public const string achievement_610_ = "ACHIEVEMENT_610_ID";
		public const string achievement_2_ = "ACHIEVEMENT_2_ID";
		/// <summary>
		/// Unlike the numbered fields, achievement_, achievement__ and achievement___ hold letter
		/// IDs A, B and C, told apart only by underscore count.
		/// </summary>
		public const string achievement__ = "ACHIEVEMENT_B_ID";
		public const string achievement_310_ = "ACHIEVEMENT_310_ID";
		public const string achievement_710_ = "ACHIEVEMENT_710_ID";
		public const string achievement_1_ = "ACHIEVEMENT_1_ID";
		public const string achievement_100_ = "ACHIEVEMENT_100_ID";
		public const string achievement_210_ = "ACHIEVEMENT_210_ID";
		public const string achievement_1010_ = "ACHIEVEMENT_1010_ID";
		public const string achievement_1000_ = "ACHIEVEMENT_1000_ID";
		public const string achievement_2000_ = "ACHIEVEMENT_2000_ID";
		/// <summary>
		/// The only constant here that is not an achievement ID.
		/// </summary>
		public const string BUNDLE_ID = "com.evleno.heroesrush";
		public const string achievement_200_ = "ACHIEVEMENT_200_ID";
		public const string achievement_110_ = "ACHIEVEMENT_110_ID";
		public const string achievement_910_ = "ACHIEVEMENT_910_ID";
		public const string achievement_810_ = "ACHIEVEMENT_810_ID";
		public const string achievement_8000_ = "ACHIEVEMENT_8000_ID";
		public const string achievement_20000_ = "ACHIEVEMENT_20000_ID";
		public const string achievement_5_ = "ACHIEVEMENT_5_ID";
		public const string achievement_ = "ACHIEVEMENT_A_ID";
		public const string achievement_410_ = "ACHIEVEMENT_410_ID";
		public const string achievement_4_ = "ACHIEVEMENT_4_ID";
		public const string achievement___ = "ACHIEVEMENT_C_ID";
		public const string achievement_15000_ = "ACHIEVEMENT_15000_ID";
		public const string achievement_510_ = "ACHIEVEMENT_510_ID";
		public const string achievement_3_ = "ACHIEVEMENT_3_ID";
	}
}
