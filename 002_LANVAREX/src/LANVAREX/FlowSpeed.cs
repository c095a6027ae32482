/*
 * Holds a fixed flow translation speed and a writable shared multiplier.
 */
namespace LANVAREX
{
	public struct FlowSpeed
	{
		public static readonly float flowTranslateSpeed = 4.5f;

		public static float flowSpeedMultiple = 1f;
	}
}
