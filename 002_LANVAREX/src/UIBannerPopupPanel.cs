using UnityEngine;
using System;

// 배너 팝업 판넬
public class UIBannerPopupPanel : UIPanelBase
{
	/// <summary>
	/// PlayerPrefs key marking that the monthly pass guide has been shown once.
	/// </summary>
	public const string stackPurchaseConfirm = "stackPurchaseConfirm";

	// 배너 상위
	public GameObject[] bannerRoots;
	public UISprite[] banners;

	public UITexture[] bannersInSpriteKrs;
	public UITexture[] bannersInSpriteEns;

	// 닫기 버튼 상위
	public GameObject[] closeButtons;

	// 젬 샵가기 버튼
	public GameObject firstJewelGoShopButton;

	// 월 이용권
	public UILabel monthPurchaseTitle;
	public UILabel monthPurchaseInfo1;
	public UILabel monthPurchaseInfo2;
	public UILabel monthPurchaseInfoUnder;
	public GameObject monthPurchaseButton;
	public GameObject firstJewelPerMonthBuy;
	public UILabel monthPurchaseLabel;

	// 월 이용권 누적 표시용
	public GameObject stackJewelPerMonthBuy;
	public UILabel stackJewelPerMonthTopLabel;
	public UILabel stackJewelPerMonthBottomLabel;

	// 캐쉬샵으로 가는 버튼 라벨
	public UILabel moveShopLabel;

	protected override void PopupClose(GameObject go) { }

	private void OnEnable()
	{
		// Set on every enable so the label follows the current language.
		UnitySingleton<DataManager>.instance.SetText(this.moveShopLabel, 15000072);
	}

	public override void Awake_Init()
	{
		base.Awake_Init();

		switch (UnitySingleton<CountryController>.instance.Language)
		{
			case CountryController.LanguageType.KOREAN:
			{
				// Korean and English arrays are indexed together, so both must be at least as long
				// as the array being looped.
				for (int i = 0; i < bannersInSpriteKrs.Length; i++)
				{
					bannersInSpriteKrs[i].gameObject.SetActive(true);
					bannersInSpriteEns[i].gameObject.SetActive(false);
				}
			}
			break;
			case CountryController.LanguageType.ENGLISH:
			{
				for (int i = 0; i < bannersInSpriteEns.Length; i++)
				{
					bannersInSpriteKrs[i].gameObject.SetActive(false);
					bannersInSpriteEns[i].gameObject.SetActive(true);
				}
			}
			break;
		}

		for (int i = 0; i < closeButtons.Length; i++)
		{
			UIEventListener.Get(closeButtons[i]).onClick = CloseButtonClicked;
		}

		// 배너 클릭시 배너 정보 제공
		for (int i = 0; i < banners.Length; i++)
		{
			UIEventListener.Get(banners[i].gameObject).onClick = BannerClicked;
		}

		UIEventListener.Get(firstJewelGoShopButton).onClick = BannerClicked;
	}

	/// <summary>
	/// 전체 배너 설정
	/// </summary>
	/// <param name="imagesName"></param>
	public void SetBanner(string[] imagesName)
	{
		// 판넬 켜기
		OpenShop("Set1", true);

		// Slots past imagesName keep their old sprite; more names than banners throws.
		for (int i = 0; i < imagesName.Length; i++)
		{
			// 넣어준 명칭에 해당하는 스프라이트 있으면 대체
			banners[i].spriteName = imagesName[i];
			UIEventListener.Get(banners[i].gameObject).onClick = BannerClicked;
		}
	}

	/// <summary>
	/// 숍 열기
	/// </summary>
	/// <param name="name"></param>
	/// <param name="isActive"></param>
	public void OpenShop(string name, bool isActive)
	{
		switch(name)
		{
			case "Set3":
			{	// 월 이용권 버튼 처리 && 남은 보상일 있는지 체크
				// A non-empty remaining day string means a pass is active, so the counter is shown
				// instead of the buy button.
				string remainRewardDay = UnitySingleton<NetworkTableHelper>.instance.GetJewelPerMonthRemainDay();
				if (UtilManager.StringNullCheck(remainRewardDay) == false)
				{	// 첫달 무료 버튼 표시
					this.firstJewelPerMonthBuy.SetActive(false);
					// 누적 재화량 표시
					this.stackJewelPerMonthBuy.SetActive(true);
					this.stackJewelPerMonthTopLabel.text = UnitySingleton<DataManager>.instance.GetText(15000069);
					this.stackJewelPerMonthBottomLabel.text = string.Format(UnitySingleton<DataManager>.instance.GetText(15000070), remainRewardDay);
				}
				else
				{	// 월 이용권 구매 버튼 표시
					this.firstJewelPerMonthBuy.SetActive(true);
					this.stackJewelPerMonthBuy.SetActive(false);

					if(UnitySingleton<InAppBillingManager>.instance.GETMontlyFee != null)
					{
						// Store price from Google Play when product details are loaded, else a
						// fixed Korean won text.
						this.monthPurchaseLabel.text = UnitySingleton<InAppBillingManager>.instance.GETMontlyFee.price;
					}
					else
					{
						this.monthPurchaseLabel.text = "￦ 4,400";
					}
				}
				// The buy button routes through BannerClicked by its name MonthPurchaseButton.
				UIEventListener.Get(monthPurchaseButton).onClick = BannerClicked;
			}
			break;
			case "Set4":
			{
				this.monthPurchaseTitle.text = UnitySingleton<DataManager>.instance.GetText(13000031);
				this.monthPurchaseInfo2.text = UnitySingleton<DataManager>.instance.GetText(13000033);
				this.monthPurchaseInfoUnder.text = UnitySingleton<DataManager>.instance.GetText(13000034);

				this.monthPurchaseInfo1.text = string.Format(UnitySingleton<DataManager>.instance.GetText(13000032), UnitySingleton<NetworkTableHelper>.instance.GetJewelPerMonthRemainDay());

				// 처리
				JewelPerMonthBuyAction();
			}
			break;
		}
		
		// 요청한 판넬 설정
		for (int i = 0; i < bannerRoots.Length; i++)
		{
			// Panels are matched by GameObject name, so root names must equal the Set names passed
			// in.
			if (bannerRoots[i].name == name)
			{	// 요청한 숍
				bannerRoots[i].SetActive(isActive);

				firstJewelGoShopButton.SetActive(isActive);
			}
		}
	}

	/// <summary>
	/// 클릭시 닫기 팝업
	/// </summary>
	/// <param name="go"></param>
	private void CloseButtonClicked(GameObject go)
	{
		// Close buttons name their panel as CloseButton_ plus the Set name; only Set1 closes the
		// whole popup.
		string name = go.name.Replace("CloseButton_", string.Empty);
		for (int i = 0; i < bannerRoots.Length; i++)
		{
			if (bannerRoots[i].name == name)
			{
				bannerRoots[i].SetActive(false);
				break;
			}
		}

		if (name == "Set1")
		{
			// 판넬 닫기
			UnitySingleton<UIManager>.instance.HidePanel(UI_PANEL.BANNER_POPUP_PANEL);
		}
	}

	#region JewelPerMonth
	/// <summary>
	/// 월 이용권 구매
	/// </summary>
	/// <param name="go"></param>
	public void JewelPerMonthPurchase(GameObject go)
	{
		UnitySingleton<InAppBillingManager>.instance.SetBillingSystem(true);
		// Product id must match the id checked by the server in the receipt call below.
		UnitySingleton<InAppBillingManager>.instance.ProductPurchase("month_01", AndroidProductPurchaseComplete);
	}

	/// <summary>
	/// 상품 구매 
	/// </summary>
	/// <param name="isResult"></param>
	/// <param name="result"></param>
	private void AndroidProductPurchaseComplete(bool isResult, GooglePurchase result)
	{
		// Hidden on both outcomes; a failed or cancelled purchase shows nothing more.
		UnitySingleton<UIManager>.instance.LoadingPanelHide();

		if (isResult)
		{	// 결제하기 
			// Server checks the raw Google receipt and its signature before granting the pass.
			Singleton<NetworkTableController>.instance.MarketBuyMonthGooglePlaySore("month_01", result.originalJson, result.signature, ReceiptVerifyCallBack);
		}
	}

	/// <summary>
	/// 상품 구매 확인
	/// </summary>
	/// <param name="ret_code"></param>
	/// <param name="data"></param>
	private void ReceiptVerifyCallBack(string ret_code, string data)
	{
		if (ret_code == "RET_OK")
		{	// 첫 구매시 월 이용권 안내 표시
			// The guide panel Set4 appears only after the first verified purchase on this device.
			if(CustomPlayerPrefs.GetBoolData(stackPurchaseConfirm) == false)
			{
				CustomPlayerPrefs.SetBool(stackPurchaseConfirm, true);
				OpenShop("Set4", true);
			}

			JewelPerMonthBuyAction();

			// 월 통합 이용권으로 구매하신 보상을(를) 우편함에서 확인해주세요.
			UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.SINGLE, ProductPurchaseOk, null, 13001511, 13001512, string.Empty, string.Empty);
		}
		else
		{
			// Error codes are matched by substring of data; an unknown code shows no popup.
			if (data.Contains("E_INVALID_SESSION"))
			{	// 계정정보 오류
				UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.SINGLE, InvalideSessionErrorOk, null, 13100022, 13100024, string.Empty, string.Empty);
			}
			else if (data.Contains("E_NOT_PRODUCT"))
			{	// 의문의 상품입니다.
				UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.SINGLE, ProductPurchaseOk, null, string.Empty, UnitySingleton<DataManager>.instance.GetText(13001513), string.Empty, string.Empty);
			}
			else if (data.Contains("E_SIGNATURE"))
			{	// 구매서명 검증에 실패하였습니다. 네트워크 상태가 좋지 않으니 다시 시도해 주시기 바랍니다.
				UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.SINGLE, ProductPurchaseOk, null, string.Empty, UnitySingleton<DataManager>.instance.GetText(13001514), string.Empty, string.Empty);
			}
			else if (data.Contains("E_BUY_OVER"))
			{	// 이미 구매가 완료된 상품입니다.
				UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.SINGLE, ProductPurchaseOk, null, string.Empty, UnitySingleton<DataManager>.instance.GetText(13001515), string.Empty, string.Empty);
			}
			else if (data.Contains("E_MARKET_RECEIPT"))
			{	// 결제 정보가 없습니다. 다시 시도해 주시기 바랍니다.
				UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.SINGLE, ProductPurchaseOk, null, string.Empty, UnitySingleton<DataManager>.instance.GetText(13001516), string.Empty, string.Empty);
			}
		}
	}

	/// <summary>
	/// 표시 갱신
	/// </summary>
	private void JewelPerMonthBuyAction()
	{
		// 처리 상황체크
		string remainRewardDay = UnitySingleton<NetworkTableHelper>.instance.GetJewelPerMonthRemainDay();
		if (UtilManager.StringNullCheck(remainRewardDay) == false)
		{	// 첫달 무료 버튼 표시
			this.firstJewelPerMonthBuy.SetActive(false);
			// 누적 재화량 표시
			this.stackJewelPerMonthBuy.SetActive(true);
			this.stackJewelPerMonthTopLabel.text = UnitySingleton<DataManager>.instance.GetText(15000069);
			this.stackJewelPerMonthBottomLabel.text = string.Format(UnitySingleton<DataManager>.instance.GetText(15000070), remainRewardDay);
		}
	}
	#endregion

	/// <summary>
	/// 계정정보 오류시 게임 종료
	/// </summary>
	/// <param name="go"></param>
	private void InvalideSessionErrorOk(GameObject go)
	{
		// A session error ends the app rather than letting play continue.
		Application.Quit();
	}

	private void ProductPurchaseOk(GameObject go)
	{

	}

	/// <summary>
	/// 배너 클릭시 어떤 상점으로 이동할지 체크
	/// </summary>
	/// <param name="go"></param>
	private void BannerClicked(GameObject go)
	{
		// Routing is by GameObject name, so renaming a banner or button in the scene breaks its
		// action.
		switch(go.name)
		{
			case "banner_1": 
			{
				this.OpenShop("Set3", true);
			}
			break;

			case "banner_2":
			{
				// 부스터 상점 노출
				if (Singleton<LobbyController>.instance.GETGoodsPanel != null)
				{
					// Booster panel opens only after goods refresh finishes; with no goods panel
					// the click does nothing.
					Singleton<LobbyController>.instance.GETGoodsPanel.UpdateExternalGoods(GoodsFlushCompleteFromBooster);
				}
			}
			break;
			case "banner_3":
			{	// 이달의 캐릭터
				Singleton<LobbyController>.instance.OpenCashShop(LANVAREX.MarketItemType.CHARACTER, false);
			}
			break;
			case "banner_4": 
			{
				// 신캐 나왓음 이벤트
				OpenShop("Set2", true);
			}
			break;
			case "MoveShopButton": 
			{
				Singleton<LobbyController>.instance.OpenCashShop(LANVAREX.MarketItemType.JEWEL, false);
			}
			break;
			// JewelPerMonth
			case "MonthPurchaseButton":
			{
				UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.SINGLE, JewelPerMonthPurchase, null, 0, 13001359, string.Empty, string.Empty);
			}
			break;
		}
	}

	private void GoodsFlushCompleteFromBooster()
	{
		UnitySingleton<UIManager>.instance.ShowPanel(UI_PANEL.CHARACTER_BOOSTER_PANEL, true);
	}
}
