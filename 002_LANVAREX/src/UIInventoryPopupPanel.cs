using UnityEngine;

/// <summary>
/// UIInventory upgradepop.
/// </summary>
public class UIInventoryPopupPanel : UIPanelBase 
{
	public UIButton okButton; 												// 확인 버튼
	public UIButton cancelButton; 											// 취소 버튼
	public GameObject adsButton;											// 광고 버튼
	public UILabel okButtonLabel; 											// 확인 버튼 레이블
	public UILabel labelSuccessProbability;									// 성공 확률
	public UILabel labelUpStone;											// 사용되는 강화석
	public UILabel labelUpCoin;												// 사용되는 골드
	public UILabel labelAds;												// 광고 레이블

	public UILabel labelTitle;												// 타이틀
	public UILabel labelInfo;												// 처리 설명
	public UILabel labelUpgradeButtonName;									// 강화 버튼 레이블
	public UILabel labelProbabilityInfo;									// 처리 설명

	public UISprite upstoneImage;											// 세트될 강화석 이미지
	public UISprite coinImage;												// 세트될 코인 이미지
	public UISprite backGroundBlack;										// 다른 화면을 가리기 위한 백그라운드 블랙

	private	System.Action<bool> ok;										// 확인 눌렀을 경우 처리		
	private string inventoryItemIndex = string.Empty;						// 아이템 강화 확률의 기본 설정 인덱스

	private int currentSuccessProb;											// 현재 팝업에 쓰여진 확률

	protected override void PopupClose(GameObject go) 
	{

	}

	private void OnEnable()
	{
		Singleton<LobbyController>.instance.SetInventoryWeaponPopupPanelCache(this);					// 강화 팝업

		// NGUI에 차일드로 붙여진 Dynamic 폰트 출력
		UnitySingleton<DataManager>.instance.SetText(labelTitle, 13000225);								// ~로 진행해야합니다. 강화석을 사용하면 확률이 올라갑니다.
		UnitySingleton<DataManager>.instance.SetText(labelInfo, 13000224);								// 강화정보
		UnitySingleton<DataManager>.instance.SetText(labelUpgradeButtonName, 13000222);					// 강화진행 확인 버튼
		UnitySingleton<DataManager>.instance.SetText(labelProbabilityInfo, 13000223);					// 예상 성공율
		UnitySingleton<DataManager>.instance.SetText(labelAds, 13001522);								// 강화 올림 광고
	}

	/// <summary>
	/// Awake_Init 초기화 
	/// </summary>
	public override  void Awake_Init()
	{
		// 부모 함수 실행
		base.Awake_Init();
	}

	/// <summary>
	/// 초기화
	/// </summary>
	public override void Init()
	{
		// 부모 함수 실행
		base .Init();
	}

	/// <summary>
	/// 팝업 세팅을 위한 함수(UIInventoryWeaponPanel)
	/// </summary>
	/// <param name="successProbability">Success probability.</param>
	/// <param name="upStone">Up stone.</param>
	/// <param name="upCoin">Up coin.</param>
	/// <param name="okEvent">Ok event.</param>
	/// <param name="cancelEvent">Cancel event.</param>
	public void SetUpGradePopup(string itemIndex, int successProbability, int upStone, int upCoin, System.Action<bool> okEvent, UIEventListener.VoidDelegate cancelEvent = null)
	{
		// The index is the suffix of both per-item ad keys, so it must be set before anything
		// reads or clears them.
		inventoryItemIndex = itemIndex;
		// Kept as a field so a later ad reward can add to the shown value; it is clamped to 100
		// only after SetPopup runs.
		currentSuccessProb = successProbability;

		// Icon and label positions are fixed here on every call, so the layout does not depend on
		// how the prefab was left.
		SetPopup();

		// 올림 횟수만큼 + @되있는걸 출력해줌
		if(currentSuccessProb >= 100)
		{
			// A probability of 150 shows as "100%"; the clamp affects only the display and the ad
			// bonus base, not the upStone or upCoin labels.
			currentSuccessProb = 100;
		}

		// 출력되는 성공 확률을 세팅 (초기 세팅)
		labelSuccessProbability.text = currentSuccessProb.ToString() + "%";
		labelUpStone.text = upStone.ToString();
		labelUpCoin.text = upCoin.ToString();

		// 확인 버튼 눌렸을 경우 이벤트
		ok = okEvent;
		// Assigning onClick replaces any earlier handler, so calling this method twice does not
		// stack clicks.
		UIEventListener.Get(okButton.gameObject).onClick = OkButtonClick;

		// 취소 버튼 눌렸을 경우 이벤트
		UIEventListener.Get(cancelButton.gameObject).onClick = CancelButtonClick;

		// 광고 버튼 눌렸을 경우 이벤트
		UIEventListener.Get(adsButton).onClick = AdsButtonClick;

		// 광고시 적용 UI
		UnitySingleton<UnityAdsController>.instance.SetResetTime();										// 유니티 광고 관리 예외 처리(광고 팝업창 이동시)
		// Tags the next ad with this popup's target type so the ads controller can tell which
		// screen asked for it.
		UnitySingleton<UnityAdsController>.instance.SetAdsTargetType("4");								// 유니티 광고 관리에서 구분짓기 위한 메소드

		// If an ad was already watched for this item, the ad button starts disabled so the bonus
		// can be earned only once per item until the keys are cleared.
		if(CustomPlayerPrefs.GetBoolData(string.Format(LANVAREX.DataKey.UpgradeItemAdsConfirm, inventoryItemIndex)) == true)
		{
			adsButton.GetComponent<UISprite>().spriteName = "button_unable_h188";
			// Disabling the collider is what actually blocks the click; the sprite and gradient
			// only change the look.
			adsButton.GetComponent<BoxCollider>().enabled = false;
			labelAds.gradientTop = CustomColor.NguiAdsDeActiveTopColor;
			labelAds.gradientBottom = CustomColor.NguiAdsDeActiveBottomColor;
		}
		else
		{
			adsButton.GetComponent<UISprite>().spriteName = "button_brown_w188";
			adsButton.GetComponent<BoxCollider>().enabled = true;
			labelAds.gradientTop = CustomColor.NguiAdsActiveTopColor;
			labelAds.gradientBottom = CustomColor.NguiAdsActiveBottomColor;
		}
	}

	/// <summary>
	/// 강화 처리시 UI 조정
	/// </summary>
	private void SetPopup()
	{
		upstoneImage.gameObject.transform.localPosition = (Vector3.right * -122f + Vector3.up * 2f);
		coinImage.gameObject.transform.localPosition = (Vector3.right * 40f + Vector3.up * 2f);
		labelUpStone.gameObject.transform.localPosition = Vector3.right * -52f + Vector3.up * 0f;
		labelUpCoin.gameObject.transform.localPosition = Vector3.right * 112f + Vector3.up * 0f;
		backGroundBlack.height = 130;
	}

	/// <summary>
	/// 확인 버튼 누르면 팝업창 사라짐
	/// </summary>
	/// <param name="go">Go.</param>
	private void OkButtonClick(GameObject go)
	{
		// The callback gets whether the ad bonus was earned, read from the stored flag rather than
		// from this popup's state.
		if(ok != null)
		{
			// 광고 보여지는 여부
			if(CustomPlayerPrefs.GetBoolData(string.Format(LANVAREX.DataKey.UpgradeItemAdsConfirm, inventoryItemIndex)) == true)
			{
				// 광고 보여진 상태
				ok(true);
			}
			else
			{
				// 광고 보여지지 않는 상태
				ok(false);
			}
		}

		// Marks the lobby as upgrading before the popup destroys itself; the upgrade panel clears
		// this flag when it closes.
		Singleton<LobbyController>.instance.GETIsUpgradeState = true;
		gameObject.SetActive(false);
		Destroy(gameObject);
	}

	/// <summary>
	/// 취소 버튼 눌렀을 경우 처리 메소드
	/// </summary>
	/// <param name="go">Go.</param>
	private void CancelButtonClick(GameObject go)
	{
		// Cancelling clears both the watched flag and the stored bonus, so a later popup for the
		// same item offers the ad again with no bonus.
		CustomPlayerPrefs.DeleteRegistKey(string.Format(LANVAREX.DataKey.UpgradeItemAdsConfirm, inventoryItemIndex));
		CustomPlayerPrefs.DeleteRegistKey(string.Format(LANVAREX.DataKey.UpgradeAdsItem, inventoryItemIndex));

		gameObject.SetActive(false);
		Destroy(gameObject);
	}

	/// <summary>
	/// 강화 올림 광고
	/// </summary>
	/// <param name="go">Go.</param>
	private void AdsButtonClick(GameObject go)
	{
		// Asks for confirmation first; the ad runs only from AdvertisingOk.
		UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.DOUBLE,
		                                                   new UIEventListener.VoidDelegate(AdvertisingOk),
		                                                   new UIEventListener.VoidDelegate(AdvertisingCancel),
		                                                   13001522,
		                                                   13001523,
		                                                   string.Empty,
		                                                   string.Empty);
	}

	/// <summary>
	/// 광고 보기 확인 버튼 눌렀을경우
	/// </summary>
	/// <param name="go">Go.</param>
	private void AdvertisingOk(GameObject go)
	{
		// The result arrives later in AdvertisingComplete, which may run after the ad has paused
		// the game.
		UnitySingleton<UnityAdsController>.instance.ShowAdvertising(AdvertisingComplete);
	}
	
	/// <summary>
	/// 광고 보기 취소 버튼 눌렀을경우
	/// </summary>
	/// <param name="go">Go.</param>
	private void AdvertisingCancel(GameObject go)
	{
		
	}
	
	/// <summary>
	/// 광고 완료
	/// </summary>
	private void AdvertisingComplete(AdsCallBackType isResult)
	{
		// 광고를 완료하였으니 timeScale를 원복시키자.
		Time.timeScale = 1;
		
		// Only FINISHED grants the bonus; skipped, not-ready and already-showing results just show
		// a message.
		switch(isResult)
		{
		case AdsCallBackType.FINISHED :
			// 광고를 완료 하였음
			adsButton.GetComponent<UISprite>().spriteName = "button_unable_h188";
			adsButton.GetComponent<BoxCollider>().enabled = false;
			labelAds.gradientTop = CustomColor.NguiAdsDeActiveTopColor;
			labelAds.gradientBottom = CustomColor.NguiAdsDeActiveBottomColor;

			// The flag is saved before the bonus so a reopened popup sees the ad as used even if
			// the game stops mid-step.
			CustomPlayerPrefs.SetBool(string.Format(LANVAREX.DataKey.UpgradeItemAdsConfirm, inventoryItemIndex), true);

			int currentUpgradeProb = CustomPlayerPrefs.GetIntData(string.Format(LANVAREX.DataKey.UpgradeAdsItem, inventoryItemIndex));
			// The stored bonus grows by 10 for each finished ad, e.g. 0 becomes 10; the disabled
			// button keeps it to one ad per item in normal use.
			currentUpgradeProb += 10;
			CustomPlayerPrefs.SetIntData(string.Format(LANVAREX.DataKey.UpgradeAdsItem, inventoryItemIndex), currentUpgradeProb);

			// 성공확률에 10 추가
			currentSuccessProb += 10;
			
			// 출력되는 성공 확률을 세팅 (초기 광고 성공시 세팅)
			if(currentSuccessProb >= 100)
			{
				// E.g. 95 + 10 = 105 shows as "100%"; the stored bonus itself is not clamped.
				currentSuccessProb = 100;
			}

			labelSuccessProbability.text = currentSuccessProb.ToString() + "%";

			UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.SINGLE,
			                                                   new UIEventListener.VoidDelegate(AdsSuccessOk),
			                                                   null,
			                                                   string.Empty,
			                                                   string.Format(UnitySingleton<DataManager>.instance.GetText(13001510), 10),	// 강화 확률이 0% xx%만큼 상승되었습니다.
			                                                   string.Empty,
			                                                   string.Empty);
			break;
		case AdsCallBackType.NOFINISHED :
			// 광고를 스키핑 하였음
			UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.SINGLE,
			                                                   new UIEventListener.VoidDelegate(AdsFailedOk),
			                                                   null,
			                                                   0,
			                                                   13001521,
			                                                   string.Empty,
			                                                   string.Empty);
			break;
		case AdsCallBackType.READYING :
			// 준비 중
			UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.SINGLE,
			                                                   new UIEventListener.VoidDelegate(AdsFailedOk),
			                                                   null,
			                                                   0,
			                                                   13001526,
			                                                   string.Empty,
			                                                   string.Empty);
			break;
		case AdsCallBackType.SHOWING :
			// 광고 보여지는 중
			UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.SINGLE,
			                                                   new UIEventListener.VoidDelegate(AdsFailedOk),
			                                                   null,
			                                                   0,
			                                                   13001527,
			                                                   string.Empty,
			                                                   string.Empty);
			break;
		}
	}
	
	/// <summary>
	/// Ads성공후 확인 버튼
	/// </summary>
	/// <param name="go">Go.</param>
	private void AdsSuccessOk(GameObject go)
	{
		
	}

	/// <summary>
	/// Ads실패후 확인 버튼
	/// </summary>
	/// <param name="go">Go.</param>
	private void AdsFailedOk(GameObject go)
	{
	}

	/// <summary>
	/// 파괴시
	/// </summary>
	public override void OnDestroy()
	{
		// Cancel and OK both destroy the popup, so this runs after either one.
		base.OnDestroy();
	}
}
