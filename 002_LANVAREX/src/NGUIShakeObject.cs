using System;
using System.Collections;
using UnityEngine;
using LANVAREX;

/// <summary>
/// Shakes a UI object: Vertical and Horizontal move it along y or x, Roll turns it, with the
/// swing fading out over shakeTime real seconds (customStrength instead of strength when asked);
/// then it is back in place and the callback runs. A looping shake starts again each time.
/// </summary>
public class NGUIShakeObject : MonoBehaviour
{
	public float strength = 10f;
	public float customStrength = 20f;
	public float shakeTime = 0.5f;

	public void ShakeObject(CameraShakeType shakeType, bool isLoop, Action callBack)
	{
		ShakeObject(shakeType, isLoop, false, callBack);
	}

	public void ShakeObject(CameraShakeType shakeType, bool isLoop, bool isCustom, Action callBack)
	{
		StopAllCoroutines();
		StartCoroutine(Shake(shakeType, isLoop, isCustom ? customStrength : strength, callBack));
	}

	IEnumerator Shake(CameraShakeType shakeType, bool isLoop, float power, Action callBack)
	{
		Vector3 basePos = transform.localPosition;
		Quaternion baseRotation = transform.localRotation;
		do
		{
			for (float time = 0; time < shakeTime; time += RealTime.deltaTime)
			{
				float swing = UnityEngine.Random.Range(-power, power) * (1f - time / shakeTime);
				switch (shakeType)
				{
					case CameraShakeType.Vertical: transform.localPosition = basePos + Vector3.up * swing; break;
					case CameraShakeType.Horizontal: transform.localPosition = basePos + Vector3.right * swing; break;
					default: transform.localRotation = baseRotation * Quaternion.Euler(0, 0, swing); break;
				}
				yield return null;
			}
			transform.localPosition = basePos;
			transform.localRotation = baseRotation;
			if (callBack != null)
			{
				callBack();
			}
		}
		while (isLoop);
	}
}
