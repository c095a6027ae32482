using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 아이템 강화 팝업
/// </summary>
public class UIInventoryUpgradePanel : UIPanelBase 
{
	public UISprite itemIcon;							// N[인벤 - 강화] 강화 아이템 이미지				(패널에 표시)
	public UISprite itemGrade;							// N[인벤 - 강화] 강화 아이템 등급					(패널에 표시)
	public UISprite itemStarGrade;						// N[인벤 - 강화] 강화 아이템 별 테두리 등급		(패널에 표시)
	public UISprite itemEffect;							// N[인벤 - 강화] 강화 아이템 이펙트				(패널에 표시)
	public UISprite itemPopup;							// N[인벤 - 강화] 강화 딤드 처리					(패널에 표시)
	public UILabel itemLevel;							// N[인벤 - 강화] 강화 후 레벨						(패널에 표시)
	public UILabel itemPopupInfo;						// N[인벤 - 강화] 강화 후 텍스트					(패널에 표시)

	public UISprite leftItemOutLiner;					// N[인벤 - 강화] 강화 게이지 바 테두리 왼쪽			(패널에 표시)
	public UISprite rightItemOutLiner;					// N[인벤 - 강화] 강화 게이지 바 테두리 오른쪽		(패널에 표시)

	public UISlider upGradeGage;						// 강화 게이지 바

	public GameObject particleMagicRingAura;			// 강화시 출력되는 오라
	public GameObject particleShineAura;				// 강화 성공시 출력되는 오라
	public GameObject particleFireWorks;				// 강화 성공시 출력되는 불꽃놀이
	public GameObject upgradeFireWorksGroup;			// 강화 성공시 출력되는 불꽃놀이를 위한 차일드
	public GameObject failBlackLight;					// 강화 실패시 출력되는 Black light
	public GameObject successWhiteLight;				// 강화 성공시 출력되는 White light

	private GameObject shineAura;						// 강화 성공시 출력되는 오라
	private GameObject magicAura;						// 강화시 출력되는 이펙트(오라)
	private GameObject fireWorks;						// 강화 성공시 출력되는 불꽃놀이 1

	private int itemId;									// 강화하는 아이템의 id
	private int itemIndex;								// 강화하는 아이템의 index

	private bool isResult;								// 강화 성공 여부
	private bool isUpgradeActionState;					// 강화 상태 체크

	private LANVAREX.InventoryType inventoryType;

	private PetShopItem petShopItem;

	public UIInventoryUpgradeTween upgradeEvent;		// 결과에 따른 출력 텍스쳐

	// 강화 성공시 출력되는 불꽃놀이 2(Rocket burning 프리팹이 모두 다르므로 사용)
	private List<GameObject> fireWorksList = new List<GameObject>();							// 강화 성공시 출력되는 불꽃놀이 2

	/// <summary>
	/// Keys for the success and fail phases of the result effects.
	/// </summary>
	public readonly string keySuccessBegin = "SuccessBegin";
	public readonly string keySuccessEnd = "SuccessEnd";
	public readonly string keyFailBegin = "FailBegin";
	public readonly string keyFailEnd = "FailEnd";
	
	protected override void PopupClose(GameObject go) 
	{
	}

	private void OnEnable()
	{
		upgradeEvent.gameObject.SetActive(false);												// 강화 시도 여부 결과 출력물(magic of science)
		failBlackLight.SetActive(false);														// 실패시 출력되는 딤드 백
		successWhiteLight.SetActive(false);														// 성공시 출력되는 화이트 딤드 백
		itemPopup.gameObject.SetActive(false);													// 강화 딤드
		itemPopup.GetComponent<TweenScale>().enabled = false;									// 강화 딤드 트윈

		itemEffect.gameObject.SetActive(true);													// 강화 이펙트 출력
		NGUIHelper.ResetUITween(itemEffect.GetComponent<UITweener>());

		upGradeGage.value = 0;																	// 초기 강화 게이지 출력값 초기화
		// The foreground is moved back to the origin so a new run does not start from where the
		// last bar ended.
		upGradeGage.transform.FindChild("Foreground").localPosition = new Vector3(0f, 0f, 0f);	// 강화 게이지 바의 첫 번째 차일드 첫 위치 초기화
		upGradeGage.gameObject.SetActive(true);													// 강화 게이지 바 출력

		// Cleared each time the panel opens so the gauge callback runs again; once set, it cancels
		// itself.
		isUpgradeActionState = false;															// 강화가 끝났는지의 유무 체크 플래그 초기화

		// 강화시 출력되는 오라 (생성)
		shineAura = UnitySingleton<ResourceManager>.instance.LoadPrefap(particleShineAura, gameObject);
		// Effects are parented to this panel so they move with it; OnDisable destroys them, so
		// every enable builds a fresh set.
		shineAura.transform.parent = this.transform;
		shineAura.transform.localPosition = Vector3.zero;

		shineAura.SetActive(false);

		// 강화시 출력되는 이펙트(오라) (생성)
		magicAura = UnitySingleton<ResourceManager>.instance.LoadPrefap(particleMagicRingAura, gameObject);
		magicAura.transform.parent = this.transform;
		magicAura.transform.localPosition = Vector3.zero;
		
		magicAura.SetActive(true);
		
		// 강화 성공시 출력되는 불꽃놀이 (생성)
		fireWorks = UnitySingleton<ResourceManager>.instance.LoadPrefap(string.Format("{0}{1}", LANVAREX.ParticlesPath.MainGameParicles, "MainGame_Fireworks_RocketBurningTwinkle2"));
		fireWorks.transform.parent = this.transform;
		fireWorks.transform.localPosition = Vector3.up * -315f;
		fireWorks.transform.localScale = Vector3.one;
		
		fireWorks.SetActive(false);
		
		// 강화 성공시 불꽃놀이 출력 (생성)
		fireWorksList.Clear();
		
		// One firework per child of the group, placed at that child's world position; an empty
		// group gives no fireworks.
		for(int i = 0; i < upgradeFireWorksGroup.transform.childCount; ++i)
		{
			fireWorksList.Add(UnitySingleton<ResourceManager>.instance.LoadPrefap(particleFireWorks, gameObject));
			
			fireWorksList[i].transform.parent = this.transform;
			fireWorksList[i].transform.position = upgradeFireWorksGroup.transform.GetChild(i).position;
			fireWorksList[i].SetActive(false);
		}

		// 강화는 튜토리얼이 진행이 된 후 가능하므로 실행
		if(CustomPlayerPrefs.GetIntData(LANVAREX.TutorialKey.TutorialAllClear) == 0)
		{
			// 튜토리얼인 경우 강화석을 강화까지만 보유할 수 있도록 Save
			CustomPlayerPrefs.SetStringData(LANVAREX.TutorialKey.tutorialUpstone, "0");
			
			// LobbyController의 재화 이미지 초기화를 위한 세팅
			Singleton<LobbyController>.instance.SetGoodsFlushInfo("0", "0", "6", "0", "0");
		}
	}

	private void OnDisable()
	{
		// 강화 진행체크(Off)
		failBlackLight.SetActive(false);
		successWhiteLight.SetActive(false);

		// Drops the background click handler so a reopened panel cannot be closed before
		// DelayPanelClose adds it again.
		UIEventListener.ReleaseListener(this.popUpBlackTexture);

		if(this.shineAura != null)
		{
			Destroy(this.shineAura);
		}

		// Null entries are skipped because a firework may already be gone with its parent.
		if(fireWorksList != null && fireWorksList.Count > 0)
		{
			for(int i = 0; i < fireWorksList.Count; ++i)
			{
				if(fireWorksList[i] != null)
				{
					Destroy(fireWorksList[i]);
				}
			}
		}
		
		if(this.magicAura != null)
		{
			Destroy(magicAura);
		}

		if(this.fireWorks != null)
		{
			Destroy(fireWorks);
		}
	}

	/// <summary>
	/// Awake_Init 초기화 
	/// </summary>
	public override void Awake_Init()
	{
		// 부모 함수 실행
		base.Awake_Init();
	}
	
	/// <summary>
	/// 초기화
	/// </summary>
	public override void Init()
	{
		base.Init();
	}

	/// <summary>
	/// 강화 성공 팝업창 출력
	/// </summary>
	void UpgradeSuccess()
	{
		itemPopupInfo.text = UnitySingleton<DataManager>.instance.GetText(13100049);
		// Starts the staggered fireworks by name, half a second apart.
		StartCoroutine("SuccessFireWorksEvent");
		
		upGradeGage.gameObject.SetActive(false);
		magicAura.SetActive(false);
		shineAura.SetActive(true);
		fireWorks.SetActive(true);
		
		successWhiteLight.SetActive(true);
		NGUIHelper.ResetUITween(successWhiteLight.GetComponent<TweenAlpha>());
		successWhiteLight.GetComponent<TweenAlpha>().enabled = true;
	}
	
	IEnumerator SuccessFireWorksEvent()
	{
		int currentIndex = 0;
		
		// E.g. with 4 fireworks, the last starts 1.5 s after the first.
		while(currentIndex < fireWorksList.Count)
		{
			fireWorksList[currentIndex].SetActive(true);

			++currentIndex;
			
			yield return new WaitForSeconds(0.5f);
		}
	}

	/// <summary>
	/// 강화 실패 팝업창 출력
	/// </summary>
	void UpgradeFail(bool isPet)
	{
		int upgradeProbability = 0;
		int maxUpgradeProbability = 0;

		if(isPet == true)
		{
			upgradeProbability = CustomPlayerPrefs.GetIntData(string.Format(LANVAREX.DataKey.UpgradeItem, petShopItem.GETProductCode));
			// Pet levels are parsed from "Lv. N" text on the shop item, not from the "Lv N" text
			// on this panel.
			string petLevel = petShopItem.petLevel.text.Replace("Lv. ", string.Empty);
			
			int currentPetLevel = System.Convert.ToInt32(petLevel);
			
			maxUpgradeProbability = UnitySingleton<DataManager>.instance.GetPetInfo(petShopItem.GETProductCode, currentPetLevel).LevelUpProb;
		}
		else
		{
			upgradeProbability = CustomPlayerPrefs.GetIntData(string.Format(LANVAREX.DataKey.UpgradeItem, itemIndex));
			// Removes only "Lv", so "Lv 3" leaves " 3"; Convert.ToInt32 accepts the leading space.
			string currentLevel = itemLevel.text.Replace("Lv", string.Empty);
			
			int currentLevelValue = System.Convert.ToInt32(currentLevel);
			
			// Only WEAPON, ARMOR and CARD set the maximum; any other type leaves it at 0.
			switch(inventoryType)
			{
			case LANVAREX.InventoryType.WEAPON:
				maxUpgradeProbability = UnitySingleton<DataManager>.instance.GetWeaponInfo(itemId, currentLevelValue).levelUpProbability;
				break;
			case LANVAREX.InventoryType.ARMOR:
				maxUpgradeProbability = UnitySingleton<DataManager>.instance.GetArmorInfo(itemId, currentLevelValue).levelUpProbability;
				break;
			case LANVAREX.InventoryType.CARD:
				maxUpgradeProbability = UnitySingleton<DataManager>.instance.GetSkillCardInfo(itemId, currentLevelValue).levelUpProbability;
				break;
			}
		}
		
		// The text shows the maximum from the level table together with the stored value for this
		// item.
		itemPopupInfo.text = string.Format(UnitySingleton<DataManager>.instance.GetText(13100048),
		                                   maxUpgradeProbability,
		                                   upgradeProbability);
		
		failBlackLight.SetActive(true);
		magicAura.SetActive(false);

		NGUIHelper.ResetUITween(failBlackLight.GetComponent<TweenPosition>());
		failBlackLight.GetComponent<TweenPosition>().enabled = true;

		NGUIHelper.ResetUITween(failBlackLight.GetComponent<TweenAlpha>());
		failBlackLight.GetComponent<TweenAlpha>().enabled = true;
	}

	/// <summary>
	/// 인벤토리 강화 출력
	/// </summary>
	/// <param name="isUpgradeState">If set to <c>true</c> is upgrade state.</param>
	/// <param name="itemIdx">Item index.</param>
	public void SetIcon(bool isUpgradeState, LANVAREX.InventoryType invenType, int itemIdx, int id, string itemIconName, string itemIconGrade, string starGrade, string level)
	{
		inventoryType = invenType;
		// The result is decided by the caller before the gauge starts; the gauge only reveals it.
		isResult = isUpgradeState;
		itemIndex = itemIdx;
		itemId = id;
		
		// N[인벤 - 강화] 강화 아이템 이미지
		itemIcon.spriteName = itemIconName;
		itemIcon.width = 140;
		itemIcon.height = 140;

		// Switching the object off and on makes NGUI rebuild the widget at the new sprite and
		// size.
		itemIcon.gameObject.SetActive(false);					// 크기를 줄여 주고 껏다 컴(원본 크기가 바뀌기 때문에 새로운 이미지 출력을 위한 초기화 작업이 필요)
		itemIcon.gameObject.SetActive(true);					// 크기를 줄여 주고 껏다 컴(원본 크기가 바뀌기 때문에 새로운 이미지 출력을 위한 초기화 작업이 필요)

		// N[인벤 - 강화] 강화 아이템 등급
		itemGrade.spriteName = itemIconGrade;
		itemGrade.width = 140;
		itemGrade.height = 140;

		itemGrade.gameObject.SetActive(false);					// 크기를 줄여 주고 껏다 컴(원본 크기가 바뀌기 때문에 새로운 이미지 출력을 위한 초기화 작업이 필요)
		itemGrade.gameObject.SetActive(true);					// 크기를 줄여 주고 껏다 컴(원본 크기가 바뀌기 때문에 새로운 이미지 출력을 위한 초기화 작업이 필요)

		// N[인벤 - 강화] 강화 아이템 별 테두리 등급
		itemStarGrade.spriteName = starGrade;
		itemStarGrade.width = 140;
		itemStarGrade.height = 25;

		itemStarGrade.gameObject.SetActive(false);				// 크기를 줄여 주고 껏다 컴(원본 크기가 바뀌기 때문에 새로운 이미지 출력을 위한 초기화 작업이 필요)
		itemStarGrade.gameObject.SetActive(true);				// 크기를 줄여 주고 껏다 컴(원본 크기가 바뀌기 때문에 새로운 이미지 출력을 위한 초기화 작업이 필요)

		// N[인벤 - 강화] 강화 후 레벨
		itemLevel.text = level;

		itemLevel.gameObject.SetActive(false);					// 크기를 줄여 주고 껏다 컴(원본 크기가 바뀌기 때문에 새로운 이미지 출력을 위한 초기화 작업이 필요)
		itemLevel.gameObject.SetActive(true);					// 크기를 줄여 주고 껏다 컴(원본 크기가 바뀌기 때문에 새로운 이미지 출력을 위한 초기화 작업이 필요)

		// 인벤토리->강화로 넘어옴
		SetStartInvokeAction("UpGradeGageBarUpdate");
	}

	/// <summary>
	/// Pet version of SetIcon: builds sprite names from the grade and star values and writes the
	/// level as "Lv N".
	/// </summary>
	public void SetOnlyPetIcon(PetShopItem petInfo, bool isUpgradeState, string itemIconName, string itemIconGrade, string starGrade, string level)
	{ 
		petShopItem = petInfo;
		
		isResult = isUpgradeState;

		// N[인벤 - 강화] 강화 아이템 이미지
		itemIcon.spriteName = itemIconName;
		itemIcon.width = 140;
		itemIcon.height = 140;
		
		itemIcon.gameObject.SetActive(false);					// 크기를 줄여 주고 껏다 컴(원본 크기가 바뀌기 때문에 새로운 이미지 출력을 위한 초기화 작업이 필요)
		itemIcon.gameObject.SetActive(true);					// 크기를 줄여 주고 껏다 컴(원본 크기가 바뀌기 때문에 새로운 이미지 출력을 위한 초기화 작업이 필요)
		
		// N[인벤 - 강화] 강화 아이템 등급
		itemGrade.spriteName = string.Format("grade_{0}", itemIconGrade);
		itemGrade.width = 140;
		itemGrade.height = 140;
		
		itemGrade.gameObject.SetActive(false);					// 크기를 줄여 주고 껏다 컴(원본 크기가 바뀌기 때문에 새로운 이미지 출력을 위한 초기화 작업이 필요)
		itemGrade.gameObject.SetActive(true);					// 크기를 줄여 주고 껏다 컴(원본 크기가 바뀌기 때문에 새로운 이미지 출력을 위한 초기화 작업이 필요)
		
		// N[인벤 - 강화] 강화 아이템 별 테두리 등급
		itemStarGrade.spriteName = string.Format("star_{0}", starGrade);
		itemStarGrade.width = 140;
		itemStarGrade.height = 25;
		
		itemStarGrade.gameObject.SetActive(false);				// 크기를 줄여 주고 껏다 컴(원본 크기가 바뀌기 때문에 새로운 이미지 출력을 위한 초기화 작업이 필요)
		itemStarGrade.gameObject.SetActive(true);				// 크기를 줄여 주고 껏다 컴(원본 크기가 바뀌기 때문에 새로운 이미지 출력을 위한 초기화 작업이 필요)
		
		// N[인벤 - 강화] 강화 후 레벨
		itemLevel.text = string.Format("Lv {0}", level);
		
		itemLevel.gameObject.SetActive(false);					// 크기를 줄여 주고 껏다 컴(원본 크기가 바뀌기 때문에 새로운 이미지 출력을 위한 초기화 작업이 필요)
		itemLevel.gameObject.SetActive(true);					// 크기를 줄여 주고 껏다 컴(원본 크기가 바뀌기 때문에 새로운 이미지 출력을 위한 초기화 작업이 필요)
		
		// 인벤토리->강화로 넘어옴
		SetStartInvokeAction("OnlyPetUpGradeGageBarUpdate");
	}

	/// <summary>
	/// 펫 전용 강화 게이지 방식
	/// </summary>
	void OnlyPetUpGradeGageBarUpdate()
	{
		// 강화 중인경우는 여기 처리 방식으로 오는 일 없도록 구현
		if(isUpgradeActionState == true)
		{
			// A repeating invoke can still fire once after the finish, so this return stops a
			// second result pass.
			CancelInvoke("OnlyPetUpGradeGageBarUpdate");
			return;
		}
		
		// 강화 시간 체크(어느시점까지 강화가 완료 되었는지 체크)
		if(upGradeGage.value >= 1f)
		{
			// 강화 게이지 원복
			upGradeGage.value = 1f;

			// 강화 결과 이미지 출력
			upgradeEvent.gameObject.SetActive(true);
			
			// 사운드 처리
			UnitySingleton<AudioManager>.instance.StopSound("No14");
			
			// 강화는 끝났음
			isUpgradeActionState = true;
			
			// 강화 결과 화면 출력
			itemEffect.gameObject.SetActive(false);
			itemPopup.gameObject.SetActive(true);
			
			// 강화 결과 화면 연출 출력
			NGUIHelper.ResetUITween(itemPopup.GetComponent<TweenScale>());
			
			// 인벤토리 강화시 레벨이 표기되므로 추후 레벨 증가에 사용되기 때문에 (Lv 1) 에서 숫자만 떼어 내기 위함
			string	currentItemLevelTemp = itemLevel.text.Replace("Lv ", string.Empty);
			// The level text must stay "Lv N" with a number, or Convert.ToInt32 throws here.
			int		currentItemLevel = System.Convert.ToInt32(currentItemLevelTemp);
			
			if(isResult == true)
			{
				// 강화 메시지 성공시 출력
				UnitySingleton<AudioManager>.instance.PlaySound("No15", false, 0f);
				
				UpgradeSuccess();
				
				// 강화 기호에 레벨 + 1 처리(강화 성공시에만 레벨 +1)
				currentItemLevel += 1;
				
				upgradeEvent.SetResult(true);
			}
			else
			{
				// 강화 메시지 실패시 출력
				UnitySingleton<AudioManager>.instance.PlaySound("No16", false, 0f);
				
				upgradeEvent.SetResult(false);
				
				// 강화 실패시 처리
				UpgradeFail(true);
			}
			
			string nextLevel = currentItemLevel.ToString();
			
			itemLevel.text = string.Format("Lv {0}", nextLevel);

			// The new level is also written to the pet shop item so that list matches.
			petShopItem.SetLevel(nextLevel);
			
			// 강화가 끝난다면 다이얼로그를 출력하지 않도록 만들기 위함
			SetCloseInvokeAction("OnlyPetUpGradeGageBarUpdate");
		}
		else
		{
			// LobbyController, AnimalAnimationController에 있는 timeScale 미적용, 재화가 반영되지 않아서 강제적으로 StartRunTimeItemValue()가 작동하도록 처리
			upGradeGage.value += 0.0033333332f;
		}
		
		// 강화 중에도 재화는 So!! 강제적으로 처리(실시간 강화시 RectSize가 리셋 됨)
		RunTimeFlushInfo();
	}

	/// <summary>
	/// 강화 게이지 방식
	/// </summary>
	void UpGradeGageBarUpdate()
	{
		// 강화 중인경우는 여기 처리 방식으로 오는 일 없도록 구현
		if(isUpgradeActionState == true)
		{
			CancelInvoke("UpGradeGageBarUpdate");
			return;
		}
		
		// 강화 시간 체크(어느시점까지 강화가 완료 되었는지 체크)
		if(upGradeGage.value >= 1f)
		{
			// 강화 게이지 원복
			upGradeGage.value = 1f;

			// 강화 결과 이미지 출력
			upgradeEvent.gameObject.SetActive(true);

			// 사운드 처리
			UnitySingleton<AudioManager>.instance.StopSound("No14");
			
			// 강화는 끝났음
			isUpgradeActionState = true;

			// 강화 결과 화면 출력
			itemEffect.gameObject.SetActive(false);
			itemPopup.gameObject.SetActive(true);

			// 강화 결과 화면 연출 출력
			NGUIHelper.ResetUITween(itemPopup.GetComponent<TweenScale>());
			
			// 인벤토리 강화시 레벨이 표기되므로 추후 레벨 증가에 사용되기 때문에 (Lv 1) 에서 숫자만 떼어 내기 위함
			string	currentItemLevelTemp = itemLevel.text.Replace("Lv ", string.Empty);
			int		currentItemLevel = System.Convert.ToInt32(currentItemLevelTemp);

			if(isResult == true)
			{
				// 강화 메시지 성공시 출력
				UnitySingleton<AudioManager>.instance.PlaySound("No15", false, 0f);

				UpgradeSuccess();

				// 강화 기호에 레벨 + 1 처리(강화 성공시에만 레벨 +1)
				currentItemLevel += 1;

				upgradeEvent.SetResult(true);
			}
			else
			{
				// 강화 메시지 실패시 출력
				UnitySingleton<AudioManager>.instance.PlaySound("No16", false, 0f);

				// 강화 실패시 처리
				UpgradeFail(false);

				upgradeEvent.SetResult(false);
			}

			string nextLevel = currentItemLevel.ToString();

			itemLevel.text = string.Format("Lv {0}", nextLevel);

			// Updates the inventory slot for this item; a missing slot is skipped.
			InventoryItem currentInven = Singleton<CommandManager>.instance.Excute<InventoryItem>(UIInventoryPanel.getInventoryItem, new object[]{itemIndex.ToString()}) as InventoryItem;
			if(currentInven != null)
			{
				currentInven.ItemLevelUp(string.Format("Lv {0}", nextLevel));
			}

			// UIInventory의 출력부를 Flush 시키기 위해 처리
			Singleton<CommandManager>.instance.Excute(UIInventoryEquipInfoPanel.inventoryEquipItemFlush, new object[]{string.Format("Lv {0}", nextLevel), itemId, inventoryType});

			// 강화가 끝난다면 다이얼로그를 출력하지 않도록 만들기 위함
			SetCloseInvokeAction("UpGradeGageBarUpdate");

			// 튜토리얼 강화인 경우 처리
			if(CustomPlayerPrefs.GetIntData(LANVAREX.TutorialKey.TutorialAllClear) == 0 && Singleton<LobbyController>.instance.GETLobbyPanel.inventoryPanel)
			{
				// 일단 가장 강한 무기를 최상위로
				Singleton<LobbyController>.instance.GETLobbyPanel.inventoryPanel.inventorySlotTable.isUseAscendingSort = true;
			}

			// The sort refresh runs after the level change so the slot order uses the new level.
			Singleton<CommandManager>.instance.Excute(UIInventoryPanel.inventorySortFlush);

			// 강화일 경우 Card인 경우만 강화
			Singleton<CommandManager>.instance.Excute(UIInventoryEquipInfoPanel.inventoryCardUpgradeActivate);
		}
		else
		{
			// LobbyController, AnimalAnimationController에 있는 timeScale 미적용, 재화가 반영되지 않아서 강제적으로 StartRunTimeItemValue()가 작동하도록 처리
			upGradeGage.value += 0.0033333332f;
		}

		// 강화 중에도 재화는 So!! 강제적으로 처리(실시간 강화시 RectSize가 리셋 됨)
		RunTimeFlushInfo();
	}

	/// <summary>
	/// 해당 메소드를 호출하면 Invoke가 작동함
	/// </summary>
	/// <param name="invokeName">Invoke name.</param>
	private void SetStartInvokeAction(string invokeName)
	{
		// 강화 게이지 Invoke (강화 게이지 바를 돌림)
		if(IsInvoking(invokeName) == true)
		{
			CancelInvoke(invokeName);
		}
		
		// Starts at once and repeats every 0.01 s; any earlier loop with the same name is
		// cancelled first, so only one runs.
		InvokeRepeating(invokeName, 0f, 0.01f);
		
		// 강화시 사운드가 나올 수 있도록
		UnitySingleton<AudioManager>.instance.PlaySound("No14", false, 0f);
	}

	/// <summary>
	/// 해당 메소드를 호출하면 Invoke가 작동함
	/// </summary>
	/// <param name="invokeName">Invoke name.</param>
	private void SetCloseInvokeAction(string invokeName)
	{
		// A pending close is replaced, so the 4-second wait always counts from the latest finish.
		if(IsInvoking("DelayPanelClose") == true)
		{
			CancelInvoke("DelayPanelClose");
		}
		
		// 강화 완료 팝업창 갱신이나 강화 팝업창이 초기화 되면서 gameObject.SetActive(false)
		// 강화한 레벨 갱신이 늦어 지므로 다이얼로그가 종료되고 나서 갱신되도록 4초 정도의 대기시간 변경, Invoke로 처리
		Invoke("DelayPanelClose", 4f);

		// 강화가 끝난다면 다이얼로그를 출력하지 않도록 만들기 위함
		CancelInvoke(invokeName);
	}

	/// <summary>
	/// 해당 메소드를 호출하면 매 프레임이 지날 때 마다 RectSize가 변경되므로 강제적으로 Flush하도록 설정
	/// </summary>
	private void RunTimeFlushInfo()
	{
		// N[인벤 - 강화] 강화 아이템 이미지
		itemIcon.width = 140;
		itemIcon.height = 140;

		itemIcon.gameObject.SetActive(false);					// 크기를 줄여 주고 껏다 컴(원본 크기가 바뀌기 때문에 새로운 이미지 출력을 위한 초기화 작업이 필요)
		itemIcon.gameObject.SetActive(true);					// 크기를 줄여 주고 껏다 컴(원본 크기가 바뀌기 때문에 새로운 이미지 출력을 위한 초기화 작업이 필요)
		
		// N[인벤 - 강화] 강화 아이템 등급
		itemGrade.width = 140;
		itemGrade.height = 140;

		itemGrade.gameObject.SetActive(false);					// 크기를 줄여 주고 껏다 컴(원본 크기가 바뀌기 때문에 새로운 이미지 출력을 위한 초기화 작업이 필요)
		itemGrade.gameObject.SetActive(true);					// 크기를 줄여 주고 껏다 컴(원본 크기가 바뀌기 때문에 새로운 이미지 출력을 위한 초기화 작업이 필요)
		
		// N[인벤 - 강화] 강화 아이템 별 테두리 등급
		itemStarGrade.width = 140;
		itemStarGrade.height = 25;

		itemStarGrade.gameObject.SetActive(false);				// 크기를 줄여 주고 껏다 컴(원본 크기가 바뀌기 때문에 새로운 이미지 출력을 위한 초기화 작업이 필요)
		itemStarGrade.gameObject.SetActive(true);				// 크기를 줄여 주고 껏다 컴(원본 크기가 바뀌기 때문에 새로운 이미지 출력을 위한 초기화 작업이 필요)
		
		// N[인벤 - 강화] 강화 후 레벨
		itemLevel.gameObject.SetActive(false);					// 크기를 줄여 주고 껏다 컴(원본 크기가 바뀌기 때문에 새로운 이미지 출력을 위한 초기화 작업이 필요)
		itemLevel.gameObject.SetActive(true);					// 크기를 줄여 주고 껏다 컴(원본 크기가 바뀌기 때문에 새로운 이미지 출력을 위한 초기화 작업이 필요)

		// 강화 게이지 바
		upGradeGage.backgroundWidget.width = 256;
		upGradeGage.backgroundWidget.height = 30;

		upGradeGage.backgroundWidget.gameObject.SetActive(false);			// Flush
		upGradeGage.backgroundWidget.gameObject.SetActive(true);			// Flush

		upGradeGage.foregroundWidget.width = 256;
		upGradeGage.foregroundWidget.height = 30;

		upGradeGage.foregroundWidget.gameObject.SetActive(false);			// Flush
		upGradeGage.foregroundWidget.gameObject.SetActive(true);			// Flush

		// 게이지 바 테두리 왼쪽
		leftItemOutLiner.width = 13;
		leftItemOutLiner.height = 32;

		leftItemOutLiner.gameObject.SetActive(false);							// Flush
		leftItemOutLiner.gameObject.SetActive(true);							// Flush

		// 게이지 바 테두리 오른쪽
		rightItemOutLiner.width = 13;
		rightItemOutLiner.height = 32;

		rightItemOutLiner.gameObject.SetActive(false);							// Flush
		rightItemOutLiner.gameObject.SetActive(true);							// Flush
	}

	/// <summary>
	/// 결과 출력후 체크 버튼을 눌렀을 경우 호출되는 메소드
	/// </summary>
	/// <param name="go">Go.</param>
	private void PanelClose(GameObject go)
	{
		// If the tutorial is not done, closing the panel starts the next tutorial step.
		if(CustomPlayerPrefs.GetIntData(LANVAREX.TutorialKey.TutorialAllClear) == 0)
		{
			// 튜토리얼인 경우 튜토리얼 시작
			Singleton<LobbyController>.instance.GETTutorialPanel.gameObject.SetActive(true);
			Singleton<LobbyController>.instance.GETTutorialPanel.ExternalCall();
		}

		// 해당 상태를 푸는 함수가 필요 SI 오류 해결하기 위해 GETIsUpgradeState 를 false해줌
		Singleton<LobbyController>.instance.GETIsUpgradeState = false;

		// Deactivating runs OnDisable, which destroys the spawned effects and removes the
		// background handler.
		gameObject.SetActive(false);
	}

	/// <summary>
	/// 결과 출력 후 백그라운드를 누르면 패널이 닫히도록 이벤트 등록
	/// </summary>
	private void DelayPanelClose()
	{
		// Background clicks close the panel only from this point on.
		UIEventListener.Get(popUpBlackTexture).onClick = PanelClose;
	}
}
