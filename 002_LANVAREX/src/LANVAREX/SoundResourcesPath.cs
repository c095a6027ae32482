/*
 * Joins BGM/, SFX/ and VOICE/ to one root folder; reassigning SOUNDPath later leaves those three
 * unchanged.
 */
namespace LANVAREX
{
	public struct SoundResourcesPath
	{
		public static string SOUNDPath = "SoundResocurces/";

		public static string BGMPath = SoundResourcesPath.SOUNDPath + "BGM/";

		public static string SFXPath = SoundResourcesPath.SOUNDPath + "SFX/";

		public static string VOICEPath = SoundResourcesPath.SOUNDPath + "VOICE/";
	}
}
