/*
 * Shows an upgrade's success or failure image, then flashes an overlay over it. OnEnable points
 * the overlay's alpha tween at ResultAlphaComplete, SetResult picks both sprites by language and
 * outcome, ResultScaleComplete fades the overlay from 1 to 0, and OnDisable hides both sprites
 * again.
 */
using UnityEngine;

public class UIInventoryUpgradeTween : MonoBehaviour 
{
	public UISprite resultSprite;				// 강화 여부 출력 Sprite
	public UISprite resultWhiteSprite;			// 각 이미시의 White 이미지 출력 Sprite

	private TweenAlpha resultWhiteAlpha;		// 끝납시의 Callback

	void OnEnable()
	{
		// The callback is re-registered on every enable because ResultAlphaComplete clears it
		// after each fade.
		this.resultWhiteAlpha = this.resultWhiteSprite.GetComponent<TweenAlpha>();
		
		if(this.resultWhiteAlpha)
		{
			this.resultWhiteAlpha.eventReceiver = gameObject;
			this.resultWhiteAlpha.callWhenFinished = "ResultAlphaComplete";
		}
	}

	private void OnDisable()
	{
		this.resultSprite.gameObject.SetActive(false);
		
		this.resultWhiteSprite.gameObject.SetActive(false);
		this.resultWhiteSprite.enabled = false;
	}

	/// <summary>
	/// 강화 결과에 대한 결과 텍스쳐 출력
	/// </summary>
	/// <param name="isSuccess">If set to <c>true</c> is success.</param>
	public void SetResult(bool isSuccess)
	{
		if(isSuccess == true)
		{
			// Only ENGLISH and KOREAN are handled; any other language keeps the previous sprite
			// names.
			switch(UnitySingleton<CountryController>.instance.Language)
			{
			case CountryController.LanguageType.ENGLISH :
				this.resultSprite.spriteName = "upgrade_success_en";
				this.resultWhiteSprite.spriteName = "upgrade_success_en_white";
				break;
			case CountryController.LanguageType.KOREAN :
				this.resultSprite.spriteName = "upgrade_success_ko";
				this.resultWhiteSprite.spriteName = "upgrade_success_ko_white";
				break;
			}
			
			this.resultWhiteSprite.color = Color.white;
		}
		else
		{
			switch(UnitySingleton<CountryController>.instance.Language)
			{
			case CountryController.LanguageType.ENGLISH :
				this.resultSprite.spriteName = "upgrade_fail_en";
				// Failure uses one sprite for both; the overlay's look comes from the black color
				// below.
				this.resultWhiteSprite.spriteName = "upgrade_fail_en";
				break;
			case CountryController.LanguageType.KOREAN :
				this.resultSprite.spriteName = "upgrade_fail_ko";
				this.resultWhiteSprite.spriteName = "upgrade_fail_ko";
				break;
			}

			this.resultWhiteSprite.color = Color.black;
		}
		
		// Resizes to the newly named sprite's native size, so it must follow the name changes.
		this.resultSprite.MakePixelPerfect();
		this.resultWhiteSprite.MakePixelPerfect();
		
		this.resultSprite.gameObject.SetActive(true);
	}

	/// <summary>
	/// Flash를 구현하기 위해 Alpha를 1->0으로 진행
	/// </summary>
	public void ResultScaleComplete()
	{
		this.resultWhiteSprite.gameObject.SetActive(true);
		this.resultWhiteSprite.enabled = true;
		
		NGUIHelper.SetTweenAlpha(this.resultWhiteAlpha, 1f, 0f, 0.5f);
	}

	private void ResultAlphaComplete()
	{
		if(this.resultWhiteAlpha)
		{
			// Stops the finished callback repeating until OnEnable sets it again.
			this.resultWhiteAlpha.callWhenFinished = string.Empty;
		}
	}
}
