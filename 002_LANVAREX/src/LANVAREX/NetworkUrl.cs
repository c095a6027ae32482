namespace LANVAREX
{
	public struct NetworkUrl
	{
		/// <summary>
		/// The base address ends with a slash so request paths can be appended directly. The setting
		/// GAME_SERVER_URL, where it is set, names the server in place of the address below.
		/// </summary>
		public static readonly string IpAddress = (System.Environment.GetEnvironmentVariable("GAME_SERVER_URL") ?? "http://203.0.113.10/").TrimEnd('/') + "/";
	}
}
