namespace LANVAREX
{
	/// <summary>
	/// Unity layers of the player's body and weapon colliders.
	/// </summary>
	public struct LayerNumber
	{
		public static int PCBodyLayer = 8;

		public static int PCWeapoLayer = 9;
	}
}
