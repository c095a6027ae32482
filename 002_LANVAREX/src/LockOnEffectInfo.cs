using System.Collections;
using UnityEngine;

/// <summary>
/// The lock-on mark a boss puts on its target: it moves from start to end at moveVelocity, grows
/// by scaleVelocity a second, and hides after liveTime seconds.
/// </summary>
public class LockOnEffectInfo : UnitySingleton<LockOnEffectInfo>
{
	public string effectName = "LockOn";

	public void LockOnPlayTranslate(Vector3 startPos, Vector3 endPos, float moveVelocity, float scaleVelocity, float liveTime)
	{
		GameObject mark = UnitySingleton<EffectManager>.instance.ShowEffect(effectName, startPos);
		if (mark != null)
		{
			StartCoroutine(Translate(mark.transform, endPos, moveVelocity, scaleVelocity, liveTime));
		}
	}

	IEnumerator Translate(Transform mark, Vector3 endPos, float moveVelocity, float scaleVelocity, float liveTime)
	{
		float time = 0;
		while (time < liveTime && mark != null)
		{
			mark.position = Vector3.MoveTowards(mark.position, endPos, moveVelocity * Time.deltaTime);
			mark.localScale += Vector3.one * scaleVelocity * Time.deltaTime;
			time += Time.deltaTime;
			yield return null;
		}
		if (mark != null)
		{
			mark.gameObject.SetActive(false);
		}
	}
}
