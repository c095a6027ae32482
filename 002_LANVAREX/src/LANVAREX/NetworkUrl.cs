namespace LANVAREX
{
	public struct NetworkUrl
	{
		/// <summary>
		/// The base address ends with a slash so request paths can be appended directly.
		/// </summary>
		public static readonly string IpAddress = "http://203.0.113.10/";
	}
}
