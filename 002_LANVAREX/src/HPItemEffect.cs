using UnityEngine;

/// <summary>
/// The "+N" shown over the player when health is restored; it hides itself after showTime.
/// </summary>
public class HPItemEffect : EffectBase
{
	public float showTime = 1f;

	public void SetString(int value)
	{
		tk2dTextMesh text = GetComponentInChildren<tk2dTextMesh>();
		if (text != null)
		{
			text.text = "+" + value;
		}
		CancelInvoke("HideEffect");
		Invoke("HideEffect", showTime);
	}
}
