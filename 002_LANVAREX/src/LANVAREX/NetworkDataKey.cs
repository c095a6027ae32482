/*
 * Holds parameter names in lowercase snake case as static readonly strings. Each value equals its
 * field name except create_Idx, whose value is "create_idx" in lowercase. For that reason the
 * value, not the field name, gives the exact text.
 */
namespace LANVAREX
{
	public struct NetworkDataKey
	{
		public static readonly string user_key = "user_key";

		public static readonly string facebook_oauth = "facebook_oauth";

		public static readonly string user_idx = "user_idx";

		public static readonly string nick_name = "nick_name";

		public static readonly string session_key = "session_key";

		public static readonly string access_token = "access_token";

		public static readonly string devices_id = "devices_id";

		/// <summary>
		/// index, index2 and indexs are three distinct names, as are star1 to star4.
		/// </summary>
		public static readonly string index = "index";

		public static readonly string char_id = "char_id";

		public static readonly string index2 = "index2";

		public static readonly string indexs = "indexs";

		public static readonly string star1 = "star1";

		public static readonly string star2 = "star2";

		public static readonly string star3 = "star3";

		public static readonly string star4 = "star4";

		/// <summary>
		/// money and coin are separate keys with different text.
		/// </summary>
		public static readonly string money = "money";

		public static readonly string kill = "kill";

		public static readonly string score = "score";

		public static readonly string exp = "exp";

		public static readonly string flag = "flag";

		public static readonly string stage_idx = "stage_idx";

		public static readonly string amount = "amount";

		public static readonly string create_Idx = "create_idx";

		public static readonly string product_code = "product_code";

		public static readonly string friend_idx = "friend_idx";

		public static readonly string receipt = "receipt";

		public static readonly string signature = "signature";

		public static readonly string is_sandbox = "is_sandbox";

		public static readonly string tb_otp = "tb_otp";

		public static readonly string os_type = "os_type";

		public static readonly string os_version = "os_version";

		/// <summary>
		/// version and os_version are different keys; version alone has no prefix.
		/// </summary>
		public static readonly string version = "version";

		public static readonly string coin = "coin";

		public static readonly string wave_count = "wave_count";

		public static readonly string game_mode = "game_mode";

		public static readonly string prize_no = "prize_no";

		public static readonly string point = "point";

		public static readonly string re_buy = "re_buy";

		public static readonly string country = "country";

		public static readonly string pet_id = "pet_id";

		public static readonly string use_chk = "use_chk";
	}
}
