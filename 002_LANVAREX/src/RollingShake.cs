using System.Collections;
using UnityEngine;

/// <summary>
/// Shakes an object: every shake delay it jumps to a random spot within shakeRange ×
/// revertShakeScaling of its place, once or until stopped. With isRevertBasePos it goes back to its
/// place when the shake stops.
/// </summary>
public class RollingShake : MonoBehaviour
{
	public float revertShakeScaling = 0.3f;
	public bool isRevertBasePos = true;
	public float shakeRange = 10f;

	float shakeDelay = 0.05f;
	Vector3 basePos;
	RollingShake shakeTarget;

	public float SETShakeDelay { set { shakeDelay = value; } }

	public void StartShake(RollingShake target, bool isLoop)
	{
		shakeTarget = target;
		basePos = target.transform.localPosition;
		StopAllCoroutines();
		StartCoroutine(Shake(isLoop));
	}

	IEnumerator Shake(bool isLoop)
	{
		float range = shakeRange * revertShakeScaling;
		do
		{
			shakeTarget.transform.localPosition = basePos + new Vector3(Random.Range(-range, range), Random.Range(-range, range), 0);
			yield return new WaitForSeconds(shakeDelay);
		}
		while (isLoop);
		AllStopShake();
	}

	/// <summary>
	/// Stops the shake after delay seconds.
	/// </summary>
	public void StopShake(float delay)
	{
		if (delay <= 0)
		{
			AllStopShake();
		}
		else
		{
			Invoke("AllStopShake", delay);
		}
	}

	void AllStopShake()
	{
		StopAllCoroutines();
		if (isRevertBasePos && shakeTarget != null)
		{
			shakeTarget.transform.localPosition = basePos;
		}
	}
}
