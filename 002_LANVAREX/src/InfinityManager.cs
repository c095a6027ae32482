using UnityEngine;

/// <summary>
/// The Infinity run's play time: the watch starts when the run starts and counts game time.
/// </summary>
public class InfinityManager : UnitySingleton<InfinityManager>
{
	float startTime = -1f;

	public void StartTimeWatch()
	{
		startTime = Time.time;
	}

	/// <summary>
	/// Whole seconds since StartTimeWatch (0 before it).
	/// </summary>
	public int GETPlayTime
	{
		get { return startTime < 0 ? 0 : (int)(Time.time - startTime); }
	}
}
