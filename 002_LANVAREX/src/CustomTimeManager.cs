using System.Collections;
using UnityEngine;
using LANVAREX;

/// <summary>
/// The game's speed: each GameSpeed is the time scale its name says (X0 stops, X1 is normal,
/// X1_5 half as fast again … X4; the negative steps stop too), and slow motion for a while in
/// real time.
/// </summary>
public class CustomTimeManager : UnitySingleton<CustomTimeManager>
{
	public void SetGameSpeed(GameSpeed speed)
	{
		StopAllCoroutines();
		Time.timeScale = speed <= GameSpeed.X0 ? 0f : ((int)speed - (int)GameSpeed.X0 + 1) * 0.5f;
	}

	/// <summary>
	/// After delay real seconds the game runs at slowScale for slowTime real seconds, then at 1.
	/// </summary>
	public void PlaySlowMotion(float delay, float slowTime, float slowScale)
	{
		StopAllCoroutines();
		StartCoroutine(SlowMotion(delay, slowTime, slowScale));
	}

	IEnumerator SlowMotion(float delay, float slowTime, float slowScale)
	{
		float start = Time.realtimeSinceStartup;
		while (Time.realtimeSinceStartup - start < delay)
		{
			yield return null;
		}
		Time.timeScale = slowScale;
		start = Time.realtimeSinceStartup;
		while (Time.realtimeSinceStartup - start < slowTime)
		{
			yield return null;
		}
		Time.timeScale = 1f;
	}
}
