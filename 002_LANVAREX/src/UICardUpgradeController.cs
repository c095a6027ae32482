/*
 * Sets its UISprite to a Korean or English image on each enable, and runs a stored callback once
 * when ResultScaleComplete is called.
 */
using UnityEngine;

public class UICardUpgradeController : MonoBehaviour
{
	private System.Action callBack = null;
	private void OnEnable()
	{
		switch(UnitySingleton<CountryController>.instance.Language)
		{
			case CountryController.LanguageType.KOREAN:
				GetComponent<UISprite>().spriteName = "text_awakening_ko";
				break;
			case CountryController.LanguageType.ENGLISH:
				GetComponent<UISprite>().spriteName = "text_awakening_en";
				break;
		}
	}

	public void SetAction(System.Action response = null)
	{
		callBack = response;
	}

	/// <summary>
	/// 카드 스케일링 종료 후, 액션처리
	/// </summary>
	public void ResultScaleComplete()
	{
		// Clearing after the call makes a second completion do nothing until SetAction is called
		// again.
		if(callBack != null)
		{
			callBack();
			callBack = null;
		}
	}
}
