using UnityEngine;

/// <summary>
/// TurorialExplain 이펙트 파트 Scale이펙트 무한 Loop용
/// </summary>
public class TweenScaleCompleteAction : MonoBehaviour {
	
	// 크기전환
	private bool isSwitch = false;
	/// <summary>
	/// NGUI Tween Scale Component
	/// </summary>
	public TweenScale TweenScaleUI;

	/// <summary>
	/// 스킵 시 실행되지 않도록 컨트롤
	/// </summary>
	private void OnEnable()
	{
		// While the tutorial is ONGOING, the object turns itself off as soon as it is enabled and
		// its scale is reset to one, so the loop never runs.
		if(CustomPlayerPrefs.GetIntData(LANVAREX.TutorialKey.TutorialAllClear) == (int)LANVAREX.TutorialAllClear.ONGOING)
		{
			TweenScaleUI.enabled = false;
			gameObject.SetActive(false);
			TweenScaleUI.transform.localScale = Vector3.one;
		}
		else
		{
			// After a completed cycle the original 0.5 to 1.05 scale tween is restored, so the
			// next enable starts the loop from the beginning.
			if(isSwitch)
				NGUIHelper.SetTweenScale(TweenScaleUI, Vector3.one * 0.5f, Vector3.one * 1.05f, TweenScaleUI.duration);

			isSwitch = false;
		}
	}

	/// <summary>
	/// 크기 재조정(Event)
	/// </summary>
	public void TweenScaleComplete()
	{
		if(!isSwitch)
		{
			// The flag lets only the first completion reverse the tween back to scale one. Later
			// completions do nothing until OnEnable resets the flag.
			isSwitch = !isSwitch;
			NGUIHelper.SetTweenScale(TweenScaleUI, TweenScaleUI.to, Vector3.one, TweenScaleUI.duration);
		}
	}
}
