using UnityEngine;

/// <summary>
/// Infinity Wave 갱신시 정보 표시 UI Panel
/// </summary>
public class UIWavePanel : UIPanelBase
{
	#region Wave Parts
	/// <summary>
	/// 각각의 Wave미터별로 분류(단위, 십단위, 100단위)
	/// </summary>
	public GameObject[] waves;
	public enum WaveCountType { WaveCount_1, WaveCount_10, WaveCount_100 }

	/// <summary>
	/// 단위 위치의 Wave Counter숫자
	/// </summary>
	public UISprite wave1Sprite;

	/// <summary>
	/// 단위 'Wave'텍스트
	/// </summary>
	public UISprite waveText1;

	/// <summary>
	/// 10단위 위치의 Wave Counter숫자
	/// </summary>
	public UISprite[] wave10Sprite;

	/// <summary>
	/// 10단위 'Wave'텍스트
	/// </summary>
	public UISprite waveText10;

	/// <summary>
	/// 100단위 위치의 Wave Counter숫자
	/// </summary>
	public UISprite[] wave100Sprite;

	/// <summary>
	/// 100단위 'Wave'텍스트
	/// </summary>
	public UISprite waveText100;
	#endregion

	/// <summary>
	/// UIPanelBase Init
	/// </summary>
	public override void Init()
	{
		base.Init();

		ShowWave();
	}

	/// <summary>
	/// Wave숫자에 따른 UI 표시
	/// </summary>
	public void ShowWave()
	{
		// Achievements unlock only when the wave count equals exactly 10, 30, 50, 70 or 100, so a
		// wave that is skipped never reports its milestone. Any difficulty other than NORMAL
		// reports the Real_Infinity key for the same wave.
		switch (UnitySingleton<InGamePlayManager>.instance.GETCurrentInfinityWaveCount)
		{
		case 10:
			if (UnitySingleton<DataManager>.instance.GETInfinityDifficulty == (int)LANVAREX.InfinityWarDifficulty.Normal)
				UnitySingleton<SocialPlayController>.instance.QuestCheck(LANVAREX.GoogleAchievementKey.Achievement_Infinity_D, true);
			else
				UnitySingleton<SocialPlayController>.instance.QuestCheck(LANVAREX.GoogleAchievementKey.Achievement_Real_Infinity_D, true);
			break;
		case 30:
			if (UnitySingleton<DataManager>.instance.GETInfinityDifficulty == (int)LANVAREX.InfinityWarDifficulty.Normal)
				UnitySingleton<SocialPlayController>.instance.QuestCheck(LANVAREX.GoogleAchievementKey.Achievement_Infinity_C, true);
			else
				UnitySingleton<SocialPlayController>.instance.QuestCheck(LANVAREX.GoogleAchievementKey.Achievement_Real_Infinity_C, true);
			break;
		case 50:
			if (UnitySingleton<DataManager>.instance.GETInfinityDifficulty == (int)LANVAREX.InfinityWarDifficulty.Normal)
				UnitySingleton<SocialPlayController>.instance.QuestCheck(LANVAREX.GoogleAchievementKey.Achievement_Infinity_B, true);
			else
				UnitySingleton<SocialPlayController>.instance.QuestCheck(LANVAREX.GoogleAchievementKey.Achievement_Real_Infinity_B, true);
			break;
		case 70:
			if (UnitySingleton<DataManager>.instance.GETInfinityDifficulty == (int)LANVAREX.InfinityWarDifficulty.Normal)
				UnitySingleton<SocialPlayController>.instance.QuestCheck(LANVAREX.GoogleAchievementKey.Achievement_Infinity_A, true);
			else
				UnitySingleton<SocialPlayController>.instance.QuestCheck(LANVAREX.GoogleAchievementKey.Achievement_Real_Infinity_A, true);
			break;
		case 100:
			if (UnitySingleton<DataManager>.instance.GETInfinityDifficulty == (int)LANVAREX.InfinityWarDifficulty.Normal)
				UnitySingleton<SocialPlayController>.instance.QuestCheck(LANVAREX.GoogleAchievementKey.Achievement_Infinity_S, true);
			else
				UnitySingleton<SocialPlayController>.instance.QuestCheck(LANVAREX.GoogleAchievementKey.Achievement_Real_Infinity_S, true);
			break;
		}
		
		// The digit display runs after the achievement check, so every wave shows its number
		// whether or not it is a milestone.
		WaveCounterAction(WaveChangeBeginCallBack);
	}

	/// <summary>
	/// Wave 숫자 등장/등장 완료 Callback
	/// </summary>
	/// <param name="type">표시되는 숫자</param>
	private void WaveChangeBeginCallBack(WaveCountType type)
	{
		switch (type)
		{
		case WaveCountType.WaveCount_1:
			SetWave(wave1Sprite);
			// Only the 'Wave' text tween names a finish method, so FadeInComplete fires once per
			// show rather than once for each digit.
			SpriteFadeEvent(wave1Sprite, 0, 1, 0.5f, string.Empty);
			SpriteFadeEvent(waveText1, 0, 1, 0.5f, "FadeInComplete");
			// The group is activated after its tweens are set up. The hide path never deactivates
			// it; the fade to alpha 0 is the only thing that hides it.
			waves[0].SetActive(true);
			break;
		case WaveCountType.WaveCount_10:
			SetWave(wave10Sprite);
			SpriteFadeEvent(wave10Sprite[0], 0, 1, 0.5f, string.Empty);
			SpriteFadeEvent(wave10Sprite[1], 0, 1, 0.5f, string.Empty);
			SpriteFadeEvent(waveText10, 0, 1, 0.5f, "FadeInComplete");
			waves[1].SetActive(true);
			break;
		case WaveCountType.WaveCount_100:
			SetWave(wave100Sprite);
			SpriteFadeEvent(wave100Sprite[0], 0, 1, 0.5f, string.Empty);
			SpriteFadeEvent(wave100Sprite[1], 0, 1, 0.5f, string.Empty);
			SpriteFadeEvent(wave100Sprite[2], 0, 1, 0.5f, string.Empty);
			SpriteFadeEvent(waveText100, 0, 1, 0.5f, "FadeInComplete");
			waves[2].SetActive(true);
			break;
		}
	}

	public void HideWave()
	{
		WaveCounterAction(WaveChangeEndCallBack);
	}

	/// <summary>
	/// Wave 숫자 사라짐/사라짐 완료 Callback
	/// </summary>
	/// <param name="type">사라질 숫자</param>
	private void WaveChangeEndCallBack(WaveCountType type)
	{
		switch (type)
		{
		case WaveCountType.WaveCount_1:
			SetWave(wave1Sprite);
			// Hiding sets the sprite names again from the current wave count. If the count changed
			// while the number was on screen, the new digits are the ones that fade out.
			SpriteFadeEvent(wave1Sprite, 1, 0, 0.5f, string.Empty);
			SpriteFadeEvent(waveText1, 1, 0, 0.5f, "FadeOutComplete");
			break;
		case WaveCountType.WaveCount_10:
			SetWave(wave10Sprite);
			SpriteFadeEvent(wave10Sprite[0], 1, 0, 0.5f, string.Empty);
			SpriteFadeEvent(wave10Sprite[1], 1, 0, 0.5f, string.Empty);
			SpriteFadeEvent(waveText10, 1, 0, 0.5f, "FadeOutComplete");
			break;
		case WaveCountType.WaveCount_100:
			SetWave(wave100Sprite);
			SpriteFadeEvent(wave100Sprite[0], 1, 0, 0.5f, string.Empty);
			SpriteFadeEvent(wave100Sprite[1], 1, 0, 0.5f, string.Empty);
			SpriteFadeEvent(wave100Sprite[2], 1, 0, 0.5f, string.Empty);
			SpriteFadeEvent(waveText100, 1, 0, 0.5f, "FadeOutComplete");
			break;
		}
	}

	/// <summary>
	/// 현재 Wave에 따라 표시되는 숫자 자리 분류
	/// </summary>
	/// <param name="callBack">콜 백</param>
	private void WaveCounterAction(System.Action<WaveCountType> callBack = null)
	{
		// The count picks the digit group: 0-9 uses one sprite, 10-99 uses two, and anything from
		// 100 up uses three. For example, 57 goes to WaveCount_10.
		int waveCount = UnitySingleton<InGamePlayManager>.instance.GETCurrentInfinityWaveCount;

		// 1 Wave
		if (waveCount < 10)
		{
			if (callBack != null)
				callBack(WaveCountType.WaveCount_1);
		}
		// 10 Wave
		else if (waveCount >= 10 && waveCount <= 99)
		{
			if (callBack != null)
				callBack(WaveCountType.WaveCount_10);
		}
		// 100 Wave
		else
		{
			if (callBack != null)
				callBack(WaveCountType.WaveCount_100);
		}

		// This clears only the local parameter, so the caller's delegate is unaffected.
		callBack = null;
	}

	/// <summary>
	/// Fade In/Out를 위한 NGUI Tween Alpha 설정(설정 초기화 -> 설정 -> Event On -> Play)
	/// </summary>
	/// <param name="target">Target Sprite</param>
	/// <param name="from">Start Alpha Value</param>
	/// <param name="to">End Alpha Value</param>
	/// <param name="duration">진행 시간</param>
	/// <param name="completeAction">Complete Callback</param>
	private void SpriteFadeEvent(UISprite target, float from, float to, float duration, string completeAction)
	{
		// The target is activated first, because a tween on an inactive object would not advance.
		target.gameObject.SetActive(true);
		TweenAlpha fadeTween = target.GetComponent<TweenAlpha>();

		fadeTween.from = from;
		fadeTween.to = to;
		fadeTween.duration = duration;
		fadeTween.ignoreTimeScale = false;
		fadeTween.enabled = true;

		// Fields are set directly and then passed again through NGUIHelper.SetTweenAlpha, so the
		// tween restarts from 'from'. ignoreTimeScale is false, so pausing time scale also stalls
		// the fade.
		NGUIHelper.SetTweenAlpha(fadeTween, from, to, duration);
		fadeTween.eventReceiver = gameObject;
		// An empty action name leaves callWhenFinished as it already was, so a name assigned
		// earlier to this same tween stays in place.
		if (!UtilManager.StringNullCheck(completeAction))
			fadeTween.callWhenFinished = completeAction;
	}

	/// <summary>
	/// Wave숫자에 따른 Sprite setting(단일 Wave)
	/// </summary>
	/// <param name="waveSprites">Wave UISprite GameObject</param>
	public void SetWave(UISprite waveSprites)
	{
		string waveIndex = UnitySingleton<InGamePlayManager>.instance.GETCurrentInfinityWaveCount.ToString();

		// The name is "wave_0" followed by the whole count, so wave 7 gives "wave_07". This
		// overload suits single-digit counts only.
		waveSprites.spriteName = string.Format("wave_0{0}", waveIndex);
		waveSprites.MakePixelPerfect();
	}

	/// <summary>
	/// Wave숫자에 따른 Sprite setting(다중 Wave, 10미터단위 이상인 경우)
	/// </summary>
	/// <param name="waveSprites">Wave UISprite GameObject</param>
	public void SetWave(UISprite[] waveSprites)
	{
		int waveCount = UnitySingleton<InGamePlayManager>.instance.GETCurrentInfinityWaveCount;

		string waveIndex = waveCount.ToString();

		if (waveCount < 10)
		{
			waveSprites[0].spriteName = string.Format("wave_0{0}", waveIndex);
			waveSprites[0].MakePixelPerfect();
		}
		else if (waveCount >= 10 && waveCount <= 99)
		{
			// Each character of the decimal string selects one digit sprite. For example, 42 gives
			// "wave_04" and "wave_02".
			waveSprites[0].spriteName = string.Format("wave_0{0}", waveIndex[0]);
			waveSprites[1].spriteName = string.Format("wave_0{0}", waveIndex[1]);
			waveSprites[0].MakePixelPerfect();
			waveSprites[1].MakePixelPerfect();
		}
		else if (waveCount >= 100 && waveCount <= 999)
		{
			waveSprites[0].spriteName = string.Format("wave_0{0}", waveIndex[0]);
			waveSprites[1].spriteName = string.Format("wave_0{0}", waveIndex[1]);
			waveSprites[2].spriteName = string.Format("wave_0{0}", waveIndex[2]);
			waveSprites[0].MakePixelPerfect();
			waveSprites[1].MakePixelPerfect();
			waveSprites[2].MakePixelPerfect();
		}
	}

	/// <summary>
	/// Wave숫자 등장 종료(Event)
	/// </summary>
	private void FadeInComplete()
	{
		// Cancelling first keeps a single pending hide, which runs 1 second after the latest
		// fade-in finishes.
		CancelInvoke("HideWave");
		Invoke("HideWave", 1);
	}

	/// <summary>
	/// Wave숫자 사라짐 종료(Event)
	/// </summary>
	private void FadeOutComplete()
	{
		// Reporting the end of the animation waits until the fade-out finishes.
		AnimationEndSuccess();
	}
}
