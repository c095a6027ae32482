namespace LANVAREX
{
	/// <summary>
	/// Resources folders of the particle effect prefabs.
	/// </summary>
	public struct ParticlesPath
	{
		public static string ParticlesRoot = "Particles/";

		public static string MainGameParicles = ParticlesPath.ParticlesRoot + "MainGame/";
	}
}
