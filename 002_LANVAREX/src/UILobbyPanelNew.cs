/*
 * Runs the lobby screen. OnEnable sets the label texts, caches this panel in LobbyController,
 * shows the nickname panel and refreshes the "New" badges. Init wires the button clicks, registers
 * command objects under the static key strings, and asks the goods panel to refresh. That refresh
 * ends in GoodsFlushComplete, which sets up booster timers, the free-gift timer, banner popups and
 * the event dungeon popup. Sub-panels are created through UIManager on first use, cached in fields
 * and reactivated later. Several of them are passed to goodsPanel.GoodsRightMove as
 * currentShowPanel. The game start button stays inert until Update sees gameStartDelayTime pass
 * after Init.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Security.Cryptography;
using System.Collections.Generic;
using LANVAREX;
/// <summary>
/// Lobby panel built on UIPanelBase. The base class calls Awake_Init and Init, and this class
/// overrides OnDestroy to undo its command registrations.
/// </summary>
public class UILobbyPanelNew : UIPanelBase
{
	public UIButton characterButton;
	public UILabel characterLabel;
	
	public UIButton inventoryButton;
	public UILabel inventoryLabel;
	
	public UIButton smityButton;
	public UILabel smityLabel;
	
	public UIButton gachaButton;
	public UILabel gachaLabel;

	public UIButton shopButton; //상점
	public UILabel shopLabel; //Label
	
	public UIButton skillButton;
	public UILabel skillLabel;
	
	public UIButton friendButton;
	public UILabel friendLabel;
	
	public UIButton AttendanceButton;
	public UILabel attendanceLabel;
	
	public UIButton qeustButton;
	public UILabel questLabel; //Label

	public UnityEngine.GameObject gameStartButton;
	public UILabel gameStartLabel;
	public UnityEngine.GameObject characterBoosterButton;
	public UILabel characterBoosterLabel;

	public UnityEngine.GameObject eggButton;
	public UILabel eggLabel;

	public UnityEngine.GameObject freeGiftButton;

	public UISprite freeGiftGrayButton;

	public UnityEngine.GameObject googleButton;

	public UILabel googleLabelButton;

	public UISprite bottomLayer;
	public UnityEngine.GameObject labelsParent;

	public UnityEngine.GameObject mapsParent;
	public UnityEngine.GameObject characters;
	
	/// <summary>
	/// Stored by UpdateInventoryItemList, run once by UserInventoryListCallBack and then cleared,
	/// so each stored callback fires at most once.
	/// </summary>
	private Action externalInvenListCallBack;
	
	/// <summary>
	/// Holds the panel most recently opened by the character, inventory, smithy or quest handlers;
	/// each of them hands it to goodsPanel.GoodsRightMove.
	/// </summary>
	private UIPanelBase currentShowPanel;
	
	/// <summary>
	/// Command keys registered with CommandManager in Init; other code runs the matching
	/// UILobbyPanel*Command objects by calling Excute with these strings.
	/// </summary>
	public static string lobbyPanelInventoryListFlush = "lobbyPanelInventoryListFlush";
	
	public static string lobbyPanelFlush = "lobbyPanelFlush";
	
	public static string lobbyNickName = "lobbyNickName";

	public static string lobbyNewMarkFlush = "lobbyNewMarkFlush";
	public static string lobbyFriendNewMarkFlush = "lobbyFriendNewMarkFlush";

	public static string lobbyInventoryNewMark = "lobbyInventoryNewMark";
	
	[HideInInspector]
	public UIInventoryPanel inventoryPanel;
	
	[HideInInspector]
	public UIBuyCharacterPanel characterPanel;
	
	[HideInInspector]
	public UIEquipItemPickPanel equipPickPanel;
	
	[HideInInspector]
	public UIQuestPanel questPanel;
	
	[HideInInspector]
	public UICreateEquipmentPanel equipPanel;
	
	[HideInInspector]
	public UISkillInfoPanel skillPanel;
	
	[HideInInspector]
	public UIFriendPanel friendPanel;
	
	[HideInInspector]
	public UIAttendancePanel attendancePanel;
	
	[HideInInspector]
	public UICharacterBoosterPanel characterBoosterPanel;
	
	[HideInInspector]
	public UIGoodsPanel goodsPanel;
	
	[HideInInspector]
	public UINickNamePanel nickNamePanel;
	
	public UnityEngine.GameObject cloundFront;
	
	public UnityEngine.GameObject cloundBack;
	
	/// <summary>
	/// Callback saved by UpdateLobbyInfo and passed on to the inventory flush command once the
	/// goods flush completes.
	/// </summary>
	private Action goodsActionCallBack;
	
	/// <summary>
	/// True from the end of Init until Update has seen gameStartDelayTime pass; Update then clears
	/// it and enables game start.
	/// </summary>
	private bool isOnlyOnceStartInit = false;
	
	/// <summary>
	/// GameStartButtonClick returns at once while this is false.
	/// </summary>
	private bool isGameStartPossible = false;
	
	/// <summary>
	/// Seconds between Init and the start button responding: if Init runs at Time.time 5.0, the
	/// first frame after 6.0 enables it.
	/// </summary>
	private float gameStartDelayTime = 1f;
	
	private float gameStartCurrentTime = 0f;
	
	public CharacterBoosterController characterBoosterController;
	
	public UnityEngine.GameObject pet;

	/// <summary>
	/// Per-frame angle step and vertical scale used by the StandMoveUp and StandMoveDown coroutines
	/// to bob the pet.
	/// </summary>
	public float angleAddedValue = 0f;
	public float range = 10f;
	/// <summary>
	/// Captured in Init from the pet's position; PetShopSetting moves the pet back here before
	/// restarting the bob.
	/// </summary>
	private Vector3 petBasePos = new Vector3();
	/// <summary>
	/// Turn-around heights, one world unit above and below the pet's starting y, set in Init.
	/// </summary>
	private float limiteYUp = 0f;
	private float limiteYDown = 0f;
	
	public TodayRewardBoxController rewardBoxController;
	
	/// <summary>
	/// Intentionally empty override; this panel does nothing when a popup closes.
	/// </summary>
	protected override void PopupClose(UnityEngine.GameObject go)
	{
		
	}
	
	/// <summary>
	/// Runs on every enable, not just once, so label texts, the character id, the nickname panel
	/// and the badges are refreshed each time the lobby comes back.
	/// </summary>
	void OnEnable ()
	{
		// Writes 10 to InfinityContinueNeedJewel on every enable, overwriting any stored value.
		CustomPlayerPrefs.SetIntData(LANVAREX.DataKey.InfinityContinueNeedJewel, 10);
		
		UIPanel currentPanel = GetComponent<UIPanel>();
		if(currentPanel)
		{
			currentPanel.Refresh();
		}
		
		// Registers this instance with LobbyController so other code can reach the lobby panel
		// through it.
		Singleton<LobbyController>.instance.SetLobbyPanelCache(this);
		
		// Each label gets its text from DataManager by the numeric id beside it.
		UnitySingleton<DataManager>.instance.SetText(characterLabel, 13000212);
		UnitySingleton<DataManager>.instance.SetText(inventoryLabel, 13000213);
		UnitySingleton<DataManager>.instance.SetText(smityLabel, 13000214);
		UnitySingleton<DataManager>.instance.SetText(gachaLabel, 13000215);
		UnitySingleton<DataManager>.instance.SetText(shopLabel, 13000216);
		UnitySingleton<DataManager>.instance.SetText(friendLabel, 13000217);//친구
		UnitySingleton<DataManager>.instance.SetText(skillLabel, 13000218);
		UnitySingleton<DataManager>.instance.SetText(questLabel, 13000219);//도전과제
		UnitySingleton<DataManager>.instance.SetText(attendanceLabel, 13000220);
		UnitySingleton<DataManager>.instance.SetText(gameStartLabel, 13000221);
		UnitySingleton<DataManager>.instance.SetText(characterBoosterLabel, 15000024);
		UnitySingleton<DataManager>.instance.SetText(eggLabel, 15000049);
		UnitySingleton<DataManager>.instance.SetText(googleLabelButton, 15000079);

		// Updates the account's character id before NewMarkFlush below runs, because the skill
		// badge keys are built from that id.
		NetworkPacketProtocol.CUserCharList charinfi = UnitySingleton<NetworkTableHelper>.instance.GetUseCharacter();
		if(charinfi !=  null)
		{
			Singleton<PlayerAccountManager>.instance.GETCharacterID = charinfi.char_id;
		}

		
		// The cast yields null if the panel returned is not a UINickNamePanel, hence the check.
		nickNamePanel = UnitySingleton<UIManager>.instance.ShowPanel(UI_PANEL.NICK_NAME_PANEL) as UINickNamePanel;
		if(nickNamePanel)
		{
			nickNamePanel.SetNickNameInfo();
		}
		
		NewMarkFlush();

		
		// The game start click is wired here rather than in Init, so it is reassigned on every
		// enable; the handler still checks isGameStartPossible.
		UIEventListener.Get(gameStartButton).onClick = GameStartButtonClick;

		// Only Korean and English change the free-gift sprites; any other language keeps the
		// sprite names set on the objects.
		switch(UnitySingleton<CountryController>.instance.Language)
		{
			case CountryController.LanguageType.KOREAN:
				freeGiftButton.GetComponent<UISprite>().spriteName = "icon_freegift_ko";
				freeGiftGrayButton.GetComponent<UISprite>().spriteName = "icon_freegift_ko";
				break;
			case CountryController.LanguageType.ENGLISH:
				freeGiftButton.GetComponent<UISprite>().spriteName = "icon_freegift_en";
				freeGiftGrayButton.GetComponent<UISprite>().spriteName = "icon_freegift_en";
				break;
		}
	}
	
	public override void Awake_Init()
	{
		base.Awake_Init();
	}
	
	/// <summary>
	/// One-time setup. It resets LobbyController's mode flags, wires the menu clicks, registers
	/// commands, starts ads and social services, and asks the goods panel to refresh. It also
	/// starts the game-start delay and positions the pet.
	/// </summary>
	public override void Init()
	{
		base.Init();
		
		// Clears LobbyController's create-equip, gacha and upgrade flags when the lobby starts.
		Singleton<LobbyController>.instance.GETIsCreateEquipState = false;
		Singleton<LobbyController>.instance.GETIsGachaState = false;
		Singleton<LobbyController>.instance.GETIsUpgradeState = false;
		
		UIEventListener.Get(characterButton.gameObject).onClick = CharacterButtonClick;
		UIEventListener.Get(inventoryButton.gameObject).onClick = InventoryButtonClick;
		
		UIEventListener.Get(smityButton.gameObject).onClick = SmityButtonClick;
		UIEventListener.Get(gachaButton.gameObject).onClick = GachaButtonClick;
		
		UIEventListener.Get(shopButton.gameObject).onClick = ShopButtonClick;
		UIEventListener.Get(skillButton.gameObject).onClick = SkillButtonClick;
		
		UIEventListener.Get(friendButton.gameObject).onClick = FriendButtonClick;
		
		UIEventListener.Get(AttendanceButton.gameObject).onClick = AttendanceButtonClick;
		UIEventListener.Get(qeustButton.gameObject).onClick = QuestButtonClick;

		UIEventListener.Get(freeGiftButton.gameObject).onClick = FreeGiftClicked;
		UIEventListener.Get(freeGiftGrayButton.gameObject).onClick = FreeGiftGrayClicked;
		
		UIEventListener.Get(characterBoosterButton).onClick = CharacterBoosterButtonClicked;

		UIEventListener.Get(googleButton).onClick = GoogleClicked;
		
		// Registers six commands against this instance; OnDestroy removes entries by the same
		// keys.
		Singleton<CommandManager>.instance.Add(lobbyPanelInventoryListFlush, new UILobbyPanelInventoryFlushCommand(this));
		Singleton<CommandManager>.instance.Add(lobbyPanelFlush, new UILobbyPanelFlushCommand(this));
		Singleton<CommandManager>.instance.Add(lobbyNickName, new UILobbyPanelNickNameCommand(this));
		Singleton<CommandManager>.instance.Add(lobbyNewMarkFlush, new UILobbyPanelNewMarkFlushCommand(this));
		Singleton<CommandManager>.instance.Add(lobbyFriendNewMarkFlush, new UILobbyPanelFriendNewMarkFlushCommand(this));
		Singleton<CommandManager>.instance.Add(lobbyInventoryNewMark, new UILobbyPanelInventoryIconNewMarkCommand(this));
		
		UnitySingleton<UnityAdsController>.instance.AdsInit();
		
		UnitySingleton<SocialPlayController>.instance.Initialize();
		
		// Turns on the character object and its UICharacterControllPanel component when they are
		// present.
		if(characters != null)
		{
			characters.SetActive(true);
			
			UICharacterControllPanel controll = characters.GetComponent<UICharacterControllPanel>();
			
			if(controll != null)
			{
				controll.enabled = true;
			}
		}
		
		// Opens the attendance panel at once when the tutorial is cleared and the server's
		// attendance confirm value is the string "1".
		if(CustomPlayerPrefs.GetIntData(TutorialKey.TutorialAllClear) == 1 && UnitySingleton<NetworkTableHelper>.instance.GetAttendanceRewardConfirm() == "1")
		{
			AttendanceButtonClick(AttendanceButton.gameObject);
		}

		// GoodsFlushComplete is handed in as the completion callback, so booster, timer and popup
		// setup only happens after the goods refresh finishes.
		goodsPanel = UnitySingleton<UIManager>.instance.ShowPanel(UI_PANEL.GOODS_PANEL) as UIGoodsPanel;
		goodsPanel.UpdateExternalGoods(GoodsFlushComplete);

		UnitySingleton<AudioManager>.instance.PlayBGM("Lobby_Intro", "Lobby_Loop");
		
		// Starts the game-start delay; Update compares Time.time against this value.
		isOnlyOnceStartInit = true;
		gameStartCurrentTime = Time.time ;

		// In Experience mode the character panel opens right away. The null argument is fine
		// because CharacterButtonClick ignores it.
		if(UnitySingleton<DataManager>.instance.GETGameMode == LANVAREX.GameMode.Experience)
		{
			CharacterButtonClick(null);
		}

		// Must run before PetShopSetting, which moves the pet back to petBasePos.
		petBasePos = pet.transform.position;

		limiteYUp = pet.transform.position.y + 1f;
		limiteYDown = pet.transform.position.y - 1f;

		PetShopSetting();
	}

	private void GoogleClicked(GameObject go)
	{
		UnitySingleton<SocialPlayController>.instance.ShowAchievementsUI();
	}

	/// <summary>
	/// Shows either the active pet or the egg button. The pet is shown only when the server pet
	/// list is non-empty and a used pet is returned; every other case goes to NoPet. The egg label
	/// is turned on in both cases.
	/// </summary>
	public void PetShopSetting()
	{
		eggLabel.gameObject.SetActive(true);

		NetworkPacketProtocol.CPetList[] petList = UnitySingleton<NetworkTableHelper>.instance.GetUserPetList();

		if(petList != null && petList.Length > 0)
		{

			string currentActivatedPetCode = string.Empty;

			NetworkPacketProtocol.CPetList petData = UnitySingleton<NetworkTableHelper>.instance.GetUsedPet();
			if(petData != null)
			{
				currentActivatedPetCode = petData.pet_id;
				pet.SetActive(true);
				eggButton.SetActive(false);

				// Adds the sprite animation component the first time it is missing, so repeated
				// calls reuse it.
				UICustomSpriteAnimation petAnimation = pet.GetComponent<UICustomSpriteAnimation>();

				if(petAnimation == null)
				{
					petAnimation = pet.AddComponent<UICustomSpriteAnimation>();
				}

				// Builds the animation prefix from the pet id; a pet_id of "P1" gives "P1_Idle".
				petAnimation.SetNamePrefix(string.Format("{0}_Idle", currentActivatedPetCode));
				petAnimation.SetFramesPerSecond(10);
				petAnimation.ResetToBeginning();
				pet.GetComponent<UISprite>().MakePixelPerfect();

				// Moves the click handler from the egg to the pet; NoPet does the reverse.
				UIEventListener.ReleaseListener(eggButton);
				UIEventListener.Get(pet).onClick = PetButtonClick;

				pet.transform.position = petBasePos;

				// Both bob coroutines were started by name, so stopping them by name before
				// restarting keeps repeated calls from stacking loops.
				StopCoroutine("StandMoveUp");
				StopCoroutine("StandMoveDown");
				StartCoroutine("StandMoveUp");
				//ë™„ ë‘¥ë‘¥ ì§„í–‰
				
			}
			else
			{
				NoPet();
			}

			
		}
		else
		{
			NoPet();
		}
	}

	/// <summary>
	/// Hides the pet, shows the egg, plays its Animation component, and sends egg clicks to the pet
	/// shop.
	/// </summary>
	private void NoPet()
	{
		pet.SetActive(false);
		eggButton.SetActive(true);
		eggButton.GetComponent<Animation>().Play();
		UIEventListener.ReleaseListener(pet);
		UIEventListener.Get(eggButton).onClick = PetButtonClick;
	}

	/// <summary>
	/// Each frame adds sin(angle)*range upward, with angle starting at 0 and growing by
	/// angleAddedValue. It stops once y reaches limiteYUp and then starts StandMoveDown. With
	/// angleAddedValue 0.1 and range 0.01, the first step is about 0.001. Once angle passes pi the
	/// sine turns negative and the step moves the other way.
	/// </summary>
	IEnumerator StandMoveUp()
	{
		var angle = 0f;
		while(pet.transform.position.y < limiteYUp)
		{
			angle += angleAddedValue;
			pet.transform.position += Vector3.up*Mathf.Sin(angle) * range;
			yield return null;
		}
		StartCoroutine("StandMoveDown");
	}
	
	/// <summary>
	/// Mirror of StandMoveUp: it subtracts the same sine step until y drops to limiteYDown and then
	/// restarts StandMoveUp, so the two coroutines alternate for as long as the component runs.
	/// </summary>
	IEnumerator StandMoveDown()
	{
		var angle = 0f;
		while(pet.transform.position.y > limiteYDown)
		{
			angle += angleAddedValue;
			pet.transform.position -= Vector3.up*Mathf.Sin(angle) * range;
			yield return null;
		}
		StartCoroutine("StandMoveUp");
	}


	/// <summary>
	/// Shows the banner popup at most once per server day. It stores year_month_day (no zero
	/// padding) under DayBannerPopupConfirm and compares against it. Separately, it opens the
	/// "Set4" shop in the same popup whenever the monthly jewel purchase is available.
	/// </summary>
	private void BannerPopupTodayPopup()
	{
		UIPanelBase todayPanelBase = null;
		UIBannerPopupPanel todayBannerPopupPanel = null;
		
		var currentEventQuestTime = UtilManager.ReturnServerDateTime();
		var test = CustomPlayerPrefs.GetStringData(DataKey.DayBannerPopupConfirm);
		// The key is saved before the popup opens, so the banners are not shown again that day
		// even if opening the panel fails.
		if(test != string.Format("{0}_{1}_{2}", currentEventQuestTime.Year, currentEventQuestTime.Month, currentEventQuestTime.Day))
		{
			CustomPlayerPrefs.SetStringData(DataKey.DayBannerPopupConfirm, string.Format("{0}_{1}_{2}", currentEventQuestTime.Year, currentEventQuestTime.Month, currentEventQuestTime.Day));
			
			List<string> banners = new List<string>();
			banners.Clear();
			
			var locale = string.Empty;
			
			// Languages other than Korean and English leave locale empty, which gives banner names
			// such as "banner1_".
			switch(UnitySingleton<CountryController>.instance.Language)
			{
				case CountryController.LanguageType.KOREAN:
					locale = "kr";
					break;
				case CountryController.LanguageType.ENGLISH:
					locale = "en";
					break;
			}
			
			banners.Add(string.Format("banner1_{0}",locale));
			banners.Add(string.Format("banner2_{0}",locale));
			banners.Add(string.Format("banner3_{0}",locale));
			banners.Add(string.Format("banner4_{0}",locale));

			todayPanelBase = UnitySingleton<UIManager>.instance.ShowPanel(UI_PANEL.BANNER_POPUP_PANEL);
			
			if(todayPanelBase)
			{
				todayBannerPopupPanel = todayPanelBase as UIBannerPopupPanel;
				
				if(todayBannerPopupPanel)
				{
					todayBannerPopupPanel.SetBanner(banners.ToArray());
				}
				
			}
		}

		if(UnitySingleton<NetworkTableHelper>.instance.GetJewelPerMonthPossible())
		{
			// Reuses the popup opened above when there is one; otherwise it opens the banner popup
			// just for the shop.
			if(todayPanelBase == null)
			{
				todayPanelBase = UnitySingleton<UIManager>.instance.ShowPanel(UI_PANEL.BANNER_POPUP_PANEL);
				todayBannerPopupPanel = todayPanelBase as UIBannerPopupPanel;
			}
			
			todayBannerPopupPanel.OpenShop("Set4", true);
		}
	}
	
	/// <summary>
	/// Runs after the goods refresh. It does nothing until the tutorial is cleared. Everything sits
	/// inside a try whose catch only logs a fixed message, so one exception skips the rest of the
	/// sequence, including the banner and event popups.
	/// </summary>
	private void GoodsFlushComplete()
	{
		if(CustomPlayerPrefs.GetIntData(TutorialKey.TutorialAllClear) == 1)
		{
			try
			{
				FreePresentRemainTimeCheck();

				
				// A zero ads timestamp means no ad-granted booster, so the booster state comes
				// from the server. A non-zero value means the ad booster (Buff00) is active.
				if(CustomPlayerPrefs.GetIntData(DataKey.FreeBoosterAdvertisingTimeStamp) == 0)
				{
					NetworkPacketProtocol.CCharacterBooster temp = UnitySingleton<NetworkTableHelper>.instance.GetCharacterBooster();
					
					// A null remain_time counts as 0, which turns the booster off.
					int remainTime = temp.remain_time == null ? 0 : int.Parse(temp.remain_time);
					
					if(remainTime == 0)
					{
						UnitySingleton<DataManager>.instance.GETBoostType = BoostType.NONE;
						characterBoosterController.SetBoosterActivate(false);
					}
					else
					{
						UnitySingleton<DataManager>.instance.GETBoostType = BoostType.BUY;
						characterBoosterController.SetBoosterActivate(true);
						
						characterBoosterController.SetBuff(CustomPlayerPrefs.GetStringData(DataKey.UsingBoosterCode));
						
						// Passes a point in time, not a duration: 600 seconds remaining at server
						// timestamp 1000 gives 1600. The ads branch below passes its stored
						// timestamp as is.
						StartTimer(remainTime + int.Parse(UtilManager.ReturnServerTimeStamp().ToString()));
					}
				}
				else
				{
					UnitySingleton<DataManager>.instance.GETBoostType = BoostType.ADS;
					
					characterBoosterController.SetBoosterActivate(true);
					characterBoosterController.SetBuff(AdsItemKeyInfo.Buff00);
					
					StartTimer(CustomPlayerPrefs.GetIntData(DataKey.FreeBoosterAdvertisingTimeStamp));
				}


				// Opens the banner panel only when it is not already active, so repeated calls do
				// not stack it.
				if(UnitySingleton<UIManager>.instance.GetActivePanel(UI_PANEL.BANNER_PANEL) == null)
				{
					UnitySingleton<UIManager>.instance.ShowPanel(UI_PANEL.BANNER_PANEL);
				}

				BannerPopupTodayPopup();

				//ì´ë²¤íŠ¸ ë³¸ì´ ê³µì§€ì‚¬í•­
				var currentEventQuestTime = UtilManager.ReturnServerDateTime();
				// Same once-per-server-day pattern as the banner popup, stored under
				// EventDungeonPopupConfirm.
				var eventDungeonConfirmValue = CustomPlayerPrefs.GetStringData(DataKey.EventDungeonPopupConfirm);
				if(eventDungeonConfirmValue != string.Format("{0}_{1}_{2}", currentEventQuestTime.Year, currentEventQuestTime.Month, currentEventQuestTime.Day))
				{
					CustomPlayerPrefs.SetStringData(DataKey.EventDungeonPopupConfirm, string.Format("{0}_{1}_{2}", currentEventQuestTime.Year, currentEventQuestTime.Month, currentEventQuestTime.Day));

					// When the 7-days flag is set, the popup waits until the stored date is less
					// than a day away. The target is that date at 23:59:59 minus the local time.
					// TimeSpan.Days truncates toward zero, so any gap under 24 hours, or a past
					// date, counts as 0; that clears the stored date keys and the flag and shows
					// the popup.
					if(CustomPlayerPrefs.GetBoolData(DataKey.EventDungeon7DaysAgo))
					{
						int eventDungeon7DaysAgoYearValue = CustomPlayerPrefs.GetIntData(DataKey.EventDungeon7DaysYear);
						int eventDungeon7DaysAgoMonthValue = CustomPlayerPrefs.GetIntData(DataKey.EventDungeon7DaysMonth);
						int eventDungeon7DaysAgoDayValue = CustomPlayerPrefs.GetIntData(DataKey.EventDungeon7DaysDay);
						// If the stored year, month or day is zero or out of range, DateTime
						// throws here and the catch above absorbs it.
						var eventDungeonAgoTime = new DateTime(eventDungeon7DaysAgoYearValue, eventDungeon7DaysAgoMonthValue, eventDungeon7DaysAgoDayValue, 23, 59, 59);
						var localTime = UtilManager.ReturnLocalTimeStamp();

						// If the gap is still a day or more, the popup is skipped, and since
						// today's confirm key is already saved it is not rechecked until the next
						// server day.
						var calc = eventDungeonAgoTime - localTime;
						if(calc.Days <= 0)
						{
							CustomPlayerPrefs.DeleteRegistKey(DataKey.EventDungeon7DaysYear);
							CustomPlayerPrefs.DeleteRegistKey(DataKey.EventDungeon7DaysMonth);
							CustomPlayerPrefs.DeleteRegistKey(DataKey.EventDungeon7DaysDay);
							CustomPlayerPrefs.SetBool(DataKey.EventDungeon7DaysAgo, false);

							EventDungeonConfirm();
						}
					}
					else
					{
						EventDungeonConfirm();
					}
				}
			}
			catch
			{
				Debug.LogError("UILobbyPanelNew In GoodsFlushComplete Error");
			}
		}
	}

	/// <summary>
	/// Opens the event dungeon panel and, when the cast succeeds, tells it to show its texture.
	/// </summary>
	private void EventDungeonConfirm()
	{
		UIEventDungeonPanel eventDungeonPanel = UnitySingleton<UIManager>.instance.ShowPanel(UI_PANEL.EVENT_DUNGEON_PANEL) as UIEventDungeonPanel;

		if(eventDungeonPanel)
		{
			eventDungeonPanel.ShowEventDungeonTexture();
		}
	}
	
	/// <summary>
	/// Starts BOOSTER timers for all three buff keys with the same value.
	/// </summary>
	private void StartTimer(int remainTime)
	{
		UnitySingleton<TimerController>.instance.StartTimer(AdsItemKeyInfo.Buff00, remainTime, TimerItemType.BOOSTER);
		UnitySingleton<TimerController>.instance.StartTimer(AdsItemKeyInfo.Buff01, remainTime, TimerItemType.BOOSTER);
		UnitySingleton<TimerController>.instance.StartTimer(AdsItemKeyInfo.Buff02, remainTime, TimerItemType.BOOSTER);
	}
	
	/// <summary>
	/// Public entry that reruns the whole GoodsFlushComplete sequence, popups and timers included.
	/// </summary>
	public void RequestEventSwitchState()
	{
		GoodsFlushComplete();
	}
	
	private void EventOk(UnityEngine.GameObject go)
	{
		UnitySingleton<PopupController>.instance.SetDepth(10000);
	}
	
	/// <summary>
	/// Saves the confirm flag as true and opens the character panel; CharacterBuyCancel saves it as
	/// false.
	/// </summary>
	private void CharacterBuyOk(UnityEngine.GameObject go)
	{
		CustomPlayerPrefs.SetBool("CharacterBuyChosunSelectConfirm",true);
		CharacterButtonClick(null);
	}

	private void CharacterBuyCancel(UnityEngine.GameObject go)
	{
		CustomPlayerPrefs.SetBool("CharacterBuyChosunSelectConfirm",false);
	}

	public void ExternalCallShowAttendancePanel()
	{
		AttendanceButtonClick(AttendanceButton.gameObject);
	}
	
	/// <summary>
	/// Returns the cached goods panel, which is null until Init or CharacterBoosterButtonClicked
	/// has set it.
	/// </summary>
	public UIGoodsPanel GetGoodsPanel()
	{
		if(goodsPanel != null)
		{
			return goodsPanel;
		}
		else
		{
			return null;
		}
	}
	
	/// <summary>
	/// ì¸ë²¤í† ë¦¬ë¡œê³ ìž¥ ê°±ì‹  -> ì§‘ê³„ê°±ì‹ -> íŒ¨ë„ ê°±ì‹ 
	/// </summary>
	/// <param name="action">Action.</param>
	public void UpdateLobbyInfo(Action action = null)
	{
		if(goodsActionCallBack != null)
		{
			goodsActionCallBack = null;
		}
		
		if(action != null)
		{
			goodsActionCallBack = action;
		}
		
		Singleton<CommandManager>.instance.Excute(UIGoodsPanel.goodsPanelFlush, GoodsPanelFlushComplete);
	}
	
	/// <summary>
	/// Second step of UpdateLobbyInfo; it passes the saved callback, possibly null, on to the
	/// inventory flush command.
	/// </summary>
	private void GoodsPanelFlushComplete()
	{
		Singleton<CommandManager>.instance.Excute(lobbyPanelInventoryListFlush, goodsActionCallBack);
	}
	
	/// <summary>
	/// ë©”ë‰´ì˜ ìŠ¤í”„ë¼ì´íŠ¸ë¥¼ ìˆ¨ê¸°ëŠ” í•¨ìˆ˜
	/// </summary>
	/// <param name="isActive">If set to <c>true</c> is active.</param>
	private void MenuActivate(bool isActive)
	{
		characterButton.gameObject.SetActive(isActive);
		inventoryButton.gameObject.SetActive(isActive);
		smityButton.gameObject.SetActive(isActive);
		gachaButton.gameObject.SetActive(isActive);
		shopButton.gameObject.SetActive(isActive);
		skillButton.gameObject.SetActive(isActive);
		friendButton.gameObject.SetActive(isActive);
		AttendanceButton.gameObject.SetActive(isActive);
		qeustButton.gameObject.SetActive(isActive);
		
		gameStartButton.SetActive(isActive);
		
		bottomLayer.gameObject.SetActive (isActive);
		labelsParent.SetActive (isActive);
	}
	
	/// <summary>
	/// Scrolls both cloud layers left at 6 local units per second. Past x = -1024 a layer jumps to
	/// x = 1024 with the same y and z reset to 0, so one 2048-unit cycle takes about 341 seconds.
	/// </summary>
	void Update ()
	{
		if(cloundFront != null)
		{
			cloundFront.transform.localPosition += Vector3.left * 6f * Time.deltaTime;
			if(cloundFront.transform.localPosition.x < -1024)
			{
				cloundFront.transform.localPosition = Vector3.right * 1024f + Vector3.up * cloundFront.transform.localPosition.y;
			}
		}
		
		if(cloundBack != null)
		{
			cloundBack.transform.localPosition += Vector3.left * 6f * Time.deltaTime;
			if(cloundBack.transform.localPosition.x < -1024)
			{
				cloundBack.transform.localPosition = Vector3.right * 1024f + Vector3.up * cloundBack.transform.localPosition.y;
			}
		}
		
		// One-shot gate: after the delay it flips the flags once, and from then on the check fails
		// on isOnlyOnceStartInit.
		if(isOnlyOnceStartInit && Time.time - gameStartCurrentTime > gameStartDelayTime)
		{
			isOnlyOnceStartInit = false;
			isGameStartPossible = true;
		}
	}
	
	/// <summary>
	/// Only ever turns the inventory "New" badge on, and only when the button and its "New" child
	/// exist; NewMarkFlush is what turns it off.
	/// </summary>
	public void InventoryIconNewMarkActivate()
	{
		if(inventoryButton != null && inventoryButton.transform != null)
		{
			var newMarkObject = inventoryButton.transform.FindChild("New");
			
			if(newMarkObject != null)
			{
				inventoryButton.transform.FindChild("New").gameObject.SetActive(true);
			}
		}


	}

	public void FriendNewMarkFlush()
	{
		// If the server value contains the character "0", the stored friend-request flag is
		// cleared; any other value sets it. The badge then follows the stored flag.
		var friendRequestValue = UnitySingleton<NetworkTableHelper>.instance.GetFriendRequest();

		
		if(friendRequestValue.Contains("0"))
		{
			CustomPlayerPrefs.SetBool(LANVAREX.DataKey.friendRequestNew, false);
		}
		else
		{
			CustomPlayerPrefs.SetBool(LANVAREX.DataKey.friendRequestNew, true);
		}
		
		if(CustomPlayerPrefs.GetBoolData(LANVAREX.DataKey.friendRequestNew))
		{
			friendButton.transform.FindChild("New").gameObject.SetActive(true);
		}
		else
		{
			friendButton.transform.FindChild("New").gameObject.SetActive(false);
		}


	}
	
	
	/// <summary>
	/// Recomputes the skill, quest, inventory and message badges from stored flags. It expects each
	/// button to have a child named "New".
	/// </summary>
	public void NewMarkFlush()
	{
		//ìŠ¤í‚¬ë‰´ë§ˆí¬
		var skillInfos = UnitySingleton<DataManager>.instance.GetSkillInfo();
		// The skill badge ends up shown if any skill has its seal-off flag set and no matching
		// confirm flag; otherwise it is hidden. The loop breaks on the first match so later
		// entries cannot hide it again. An empty skill list leaves the badge as it was.
		for(int i = 0; i < skillInfos.Count; i++)
		{
			var characterNo = Singleton<PlayerAccountManager>.instance.GETCharacterID;
			var classType = skillInfos[i].CharacterLevel;
			
			if(CustomPlayerPrefs.GetBoolData(string.Format(NewMarkController.NewMarkSkillInfo.SkillSealOffKey, characterNo, classType)))
			{
				var newMarkKey = string.Format(NewMarkController.NewMarkSkillInfo.SkillSealOffConfirmKey, characterNo, classType);
				
				if(CustomPlayerPrefs.GetBoolData(newMarkKey) == false)
				{
					//ë‰´ë§ˆí¬ í‘œì‹œ
					skillButton.transform.FindChild("New").gameObject.SetActive(true);
					break;
				}
				else
				{
					skillButton.transform.FindChild("New").gameObject.SetActive(false);
				}
			}
			else
			{
				skillButton.transform.FindChild("New").gameObject.SetActive(false);
			}
			
			
		}

		if(CustomPlayerPrefs.GetBoolData(LANVAREX.DataKey.QuestNew) == true)
		{
			qeustButton.transform.FindChild("New").gameObject.SetActive(true);
		}
		else
		{
			qeustButton.transform.FindChild("New").gameObject.SetActive(false);
		}
		
		//ì¸ë²¤ ë‰´ ë§ˆí¬
		UnitySingleton<NewMarkController>.instance.OpenInventoryPanelNewMark();
		
		if(CustomPlayerPrefs.GetBoolData(NewMarkController.NewMarkInventoryInfo.InventoryNew))
		{
			inventoryButton.transform.FindChild("New").gameObject.SetActive(true);
		}
		else
		{
			inventoryButton.transform.FindChild("New").gameObject.SetActive(false);
		}
		

		
		//Git ìƒì  ë‰´ë§ˆí¬
		if(Singleton<LobbyController>.instance.GETGoodsPanel != null)
		{
			
			if(CustomPlayerPrefs.GetBoolData(LANVAREX.DataKey.MsgNew) == true)
			{
				Singleton<LobbyController>.instance.GETGoodsPanel.messageButton.transform.FindChild("New").gameObject.SetActive(true);
			}
			else
			{
				Singleton<LobbyController>.instance.GETGoodsPanel.messageButton.transform.FindChild("New").gameObject.SetActive(false);
			}
			
		}
	}
	
	/// <summary>
	/// Asks for confirmation with a two-button popup; OK starts the server free-present request in
	/// AdvertisingOk, and Cancel does nothing.
	/// </summary>
	public void FreeGiftClicked(GameObject go)
	{
		UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.DOUBLE, AdvertisingOk, AdvertisingCancel, 15000057, 15000058);
	}
	
	public void FreeGiftGrayClicked(GameObject go)
	{
		// Formats the remaining free-present seconds as mm:ss, adding a leading zero only below
		// 10. If the helpers give 2 minutes for 125 seconds and 120 seconds for 2 minutes, second
		// is 5 and the text is 02:05.
		var sTimeString = UnitySingleton<TimerController>.instance.GetRemainTime(AdsItemKeyInfo.FreePresent);
		var minit = Singleton<NGUIHelper>.instance.GetMinuteFromSecond(sTimeString);
		var second = sTimeString - Singleton<NGUIHelper>.instance.GetSecondFromMinute(minit);
		
		//ë¬¸ìžì—´ ì¶œë ¥ìš©
		var time = string.Format((minit >= 10 ? "{0}" : "0{0}") + ":" + (second >= 10 ? "{1}" : "0{1}"), minit, second);
		UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.SINGLE, AdsOk, null, string.Empty, string.Format(UnitySingleton<DataManager>.instance.GetText(13001520), time));
	}
	
	private void AdvertisingOk(GameObject go)
	{
		Singleton<NetworkTableController>.instance.AdsFreePresent(AdvertisingCallBack);
	}
	
	private void AdvertisingCancel(GameObject go)
	{
		
	}
	
	/// <summary>
	/// Server reply to the free-present request. On RET_OK the ad is shown. When the ad is ready, a
	/// black background panel goes up first, and a 5000-unit BoxCollider is added once so that
	/// panel catches touches. An inventory-full error gets its own popup; any other failure shows
	/// the wait-time popup.
	/// </summary>
	private void AdvertisingCallBack(string ret_code, string data)
	{
		if(ret_code == "RET_OK")
		{
			if(UnitySingleton<UnityAdsController>.instance.GETIsReady)
			{
				UIPanelBase go = UnitySingleton<UIManager>.instance.ShowPanel(UI_PANEL.BLACK_BACKGROUND_PANEL);
				
				if(go)
				{
					UIBlackBackGroundPanel back = go as UIBlackBackGroundPanel;
					
					if(back)
					{						
						if(back.blackTexture.GetComponent<BoxCollider>() == null)
						{
							back.blackTexture.gameObject.AddComponent<BoxCollider>().size = Vector3.one * 5000f;
						}
					}
				}
			}
			
			// Called on RET_OK whether or not GETIsReady was true; AdvertisingComplete handles the
			// READYING result.
			UnitySingleton<UnityAdsController>.instance.ShowAdvertising(AdvertisingComplete);
			
		}
		else if(data.Contains("E_MAX_INVEN"))
		{
			UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.SINGLE, AdsOk, null, 0, 13000108); //ì¸ë²¤ì˜ ê°€ì§ˆìˆ˜ ìžˆëŠ” ì•„ì´í…œ ê°¯ìˆ˜ë¥¼ ì´ˆê³¼í–ˆìŠµë‹ˆë‹¤.
		}
		else
		{
			UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.SINGLE, AdsOk, null, string.Empty, string.Format(UnitySingleton<DataManager>.instance.GetText(13001520), UnitySingleton<UnityAdsController>.instance.GetCurrentTime()));
		}
	}
	
	/// <summary>
	/// Hides the black background and restores Time.timeScale to 1 before handling the result. Only
	/// FINISHED grants the reward box and restarts the free-present timer. NOFINISHED, READYING and
	/// SHOWING all show the same popup, and any other value does nothing.
	/// </summary>
	private void AdvertisingComplete(AdsCallBackType isResult)
	{
		UnitySingleton<UIManager>.instance.HidePanel(UI_PANEL.BLACK_BACKGROUND_PANEL);
		
		Time.timeScale = 1f;
		
		switch (isResult)
		{
			case AdsCallBackType.FINISHED:
				SetRewardInfo();

				rewardBoxController.gameObject.SetActive(true);
				
				FreePresentRemainTimeCheck();
				break;
			case AdsCallBackType.NOFINISHED:
				UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.SINGLE, AdsOk, null, 0, 13001521);
				break;
			case AdsCallBackType.READYING:
				UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.SINGLE, AdsOk, null, 0, 13001521);
				break;
			case AdsCallBackType.SHOWING:
				UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.SINGLE, AdsOk, null, 0, 13001521);
				break;
		}
	}

	/// <summary>
	/// Fills the reward box from the server's free-booster log. reward_type strings "1", "2", "3",
	/// "4" and "20" each pick an icon sprite, and any other type leaves the icon unchanged. A null
	/// log leaves only the text set.
	/// </summary>
	private void SetRewardInfo()
	{
		var rewardBoxString = UnitySingleton<DataManager>.instance.GetText(15000059);
		rewardBoxController.SetText(rewardBoxString);
		
		var temp = UnitySingleton<NetworkTableHelper>.instance.GetFreeBoosterLog();

		if(temp != null)
		{
			rewardBoxController.SetAmount(temp.amount);

			switch(temp.reward_type)
			{
				case "1":
					rewardBoxController.SetIcon("Money");
					break;
				case "2":
					rewardBoxController.SetIcon("Jewel");
					break;
				case "3":
					rewardBoxController.SetIcon("Mandoo");
					break;
				case "4":
					rewardBoxController.SetIcon("icon_upgradestone");
					break;
				case "20":
					rewardBoxController.SetIcon("ClearTicket");
					break;
			}
			
		}


	}
	
	/// <summary>
	/// Empty click handler used as the OK action of single-button popups.
	/// </summary>
	private void AdsOk(GameObject go)
	{
	}

	/// <summary>
	/// Uses the first free-content entry whose contents_type is "6" to start the free-present ADS
	/// timer, bound to the gray button. The gray button is shown only when such an entry exists.
	/// </summary>
	private void FreePresentRemainTimeCheck()
	{
		bool isCheck = false;
		
		var temp = UnitySingleton<NetworkTableHelper>.instance.GetFreeContentsTimes();
		for(int i = 0; i < temp.Length; i++)
		{
			if(temp[i].contents_type == "6")
			{
				isCheck = true;
				UnitySingleton<TimerController>.instance.StartTimer(AdsItemKeyInfo.FreePresent, freeGiftGrayButton, int.Parse(temp[i].remain_time), TimerItemType.ADS);
				
				break;
			}
		}
		
		if(isCheck)
		{
			freeGiftGrayButton.gameObject.SetActive(true);
		}
		else
		{
			freeGiftGrayButton.gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Refreshes the goods panel first and opens the booster panel from the completion callback,
	/// creating the goods panel if it is still null.
	/// </summary>
	private void CharacterBoosterButtonClicked(GameObject go)
	{
		if(goodsPanel == null)
		{
			goodsPanel = UnitySingleton<UIManager>.instance.ShowPanel(UI_PANEL.GOODS_PANEL) as UIGoodsPanel;
		}

		goodsPanel.UpdateExternalGoods(GoodsFlushCompleteFromBooster);
	}
	
	/// <summary>
	/// Creates the booster panel on first use and reactivates the cached one after that.
	/// </summary>
	private void GoodsFlushCompleteFromBooster()
	{
		if(characterBoosterPanel == null)
		{
			characterBoosterPanel = UnitySingleton<UIManager>.instance.ShowPanel(UI_PANEL.CHARACTER_BOOSTER_PANEL) as UICharacterBoosterPanel;
		}
		else
		{
			characterBoosterPanel.gameObject.SetActive(true);
		}
	}
	
	/// <summary>
	/// Pattern shared by the main menu panels: show the menu, call RevertLobbyStateFlush with a
	/// text id, create the panel or reactivate the cached one, record it as currentShowPanel, then
	/// call GoodsRightMove.
	/// </summary>
	private void CharacterButtonClick (GameObject go)
	{
		MenuActivate(true);
		goodsPanel.RevertLobbyStateFlush(13100055);
		
		if(characterPanel == null)
		{
			characterPanel = UnitySingleton<UIManager>.instance.ShowPanel(UI_PANEL.CHARACTERSHOP_PANEL) as UIBuyCharacterPanel;
		}
		else
		{
			characterPanel.gameObject.SetActive (true);
		}
		
		currentShowPanel = characterPanel;
		goodsPanel.GoodsRightMove(true, false, currentShowPanel);
	}
	
	/// <summary>
	/// Before the tutorial is cleared, the inventory opens straight away without a server inventory
	/// flush, and the tutorial finger and pre-event object are hidden. Afterwards it first runs the
	/// inventory flush command and opens the panel in InventoryListCompleteEquip.
	/// </summary>
	private void InventoryButtonClick(GameObject go)
	{
		NewMarkFlush();
		//íŠœí† ë¦¬ì–¼ì—ì„œ ì¸ë²¤ì—´ê¸°ë‰´ë§ˆí¬ì‹¤í–‰x
		if(CustomPlayerPrefs.GetIntData(TutorialKey.TutorialAllClear) == 0)
		{
			MenuActivate(true);
			goodsPanel.RevertLobbyStateFlush(13100056);
			
			if(inventoryPanel == null)
			{
				inventoryPanel = UnitySingleton<UIManager>.instance.ShowPanel(UI_PANEL.INVENTORY_PANEL) as UIInventoryPanel;
			}
			else
			{
				inventoryPanel.gameObject.SetActive (true);
			}
			
			currentShowPanel = inventoryPanel;
			goodsPanel.GoodsRightMove(true, false, currentShowPanel);
			
			Singleton<LobbyController>.instance.GETTutorialPanel.FingerActivate(false);
			Singleton<LobbyController>.instance.GETTutorialPanel.HidePreEventObject();
		}
		else
		{
			Singleton<CommandManager>.instance.Excute(lobbyPanelInventoryListFlush, InventoryListCompleteEquip);
		}
	}
	
	/// <summary>
	/// Completion of the inventory flush; opens the inventory with the same steps as the tutorial
	/// branch, minus the tutorial calls.
	/// </summary>
	private void InventoryListCompleteEquip()
	{
		MenuActivate(true);
		goodsPanel.RevertLobbyStateFlush(13100056);
		
		if(inventoryPanel == null)
		{
			inventoryPanel = UnitySingleton<UIManager>.instance.ShowPanel(UI_PANEL.INVENTORY_PANEL) as UIInventoryPanel;
		}
		else
		{
			inventoryPanel.gameObject.SetActive (true);
		}
		
		currentShowPanel = inventoryPanel;
		goodsPanel.GoodsRightMove(true, false, currentShowPanel);
	}
	
	/// <summary>
	/// The smithy always refreshes the inventory list before opening.
	/// </summary>
	private void SmityButtonClick (GameObject go)
	{
		NewMarkFlush();
		
		Singleton<CommandManager>.instance.Excute(lobbyPanelInventoryListFlush, InventoryListCompleteCreateEquip);
	}
	
	private void InventoryListCompleteCreateEquip()
	{
		MenuActivate(true);
		goodsPanel.RevertLobbyStateFlush(13100057);
		
		// Unlike the other menu panels, this one is requested from UIManager on every click
		// instead of reusing the cached field. GoodsRightMove is also called with true as its
		// second argument here.
		equipPanel = UnitySingleton<UIManager>.instance.ShowPanel(UI_PANEL.CREATE_EQUIP_PANEL) as UICreateEquipmentPanel;
		
		currentShowPanel = equipPanel;
		goodsPanel.GoodsRightMove(true, true, currentShowPanel);
	}
	
	/// <summary>
	/// The gacha panel is shown without GoodsRightMove or MenuActivate.
	/// </summary>
	private void GachaButtonClick (GameObject go)
	{
		if(equipPickPanel == null)
		{
			equipPickPanel = UnitySingleton<UIManager>.instance.ShowPanel(UI_PANEL.EQUIPPICK_PANEL) as UIEquipItemPickPanel;
		}
		else
		{
			equipPickPanel.gameObject.SetActive (true);
		}
	}

	private void PetButtonClick (GameObject go)
	{
		Singleton<LobbyController>.instance.OpenPetShop();
	}
	
	private void ShopButtonClick(GameObject go)
	{
		Singleton<LobbyController>.instance.OpenCashShop(MarketItemType.JEWEL);
	}
	
	/// <summary>
	/// Sets the confirm flag for every skill whose seal-off flag is set, then hides the skill badge
	/// before opening the panel. The keys here are built directly as id_level and id_level_Confirm.
	/// </summary>
	private void SkillButtonClick(GameObject go)
	{
		//ìŠ¤í‚¬ë‰´ë§ˆí¬
		
		var skillInfos = UnitySingleton<DataManager>.instance.GetSkillInfo();
		for(int i = 0; i < skillInfos.Count; i++)
		{
			if(CustomPlayerPrefs.GetBoolData(Singleton<PlayerAccountManager>.instance.GETCharacterID + "_" + skillInfos[i].CharacterLevel) == true)
			{
				var boolValue = string.Format("{0}_{1}_Confirm",Singleton<PlayerAccountManager>.instance.GETCharacterID,skillInfos[i].CharacterLevel);
				
				if(CustomPlayerPrefs.GetBoolData(boolValue) == false)
				{
					CustomPlayerPrefs.SetBool(boolValue, true);
				}
			}
			
		}
		
		skillButton.transform.FindChild("New").gameObject.SetActive(false);
		
		if(skillPanel == null)
		{
			skillPanel = UnitySingleton<UIManager>.instance.ShowPanel(UI_PANEL.SKILLINFO_PANEL) as UISkillInfoPanel;
		}
		else
		{
			skillPanel.gameObject.SetActive (true);
		}
	}
	
	private void FriendButtonClick(GameObject go)
	{
		
		// Hides only the badge object; the stored friendRequestNew flag stays as it is until
		// FriendNewMarkFlush runs.
		friendButton.transform.FindChild("New").gameObject.SetActive(false);
		if(friendPanel == null)
		{
			friendPanel = UnitySingleton<UIManager>.instance.ShowPanel(UI_PANEL.FRIEND_PANEL) as UIFriendPanel;
		}
		else
		{
			friendPanel.gameObject.SetActive (true);
		}
		
	}
	
	private void AttendanceButtonClick(GameObject go)
	{
		if(attendancePanel == null)
		{
			attendancePanel = UnitySingleton<UIManager>.instance.ShowPanel(UI_PANEL.ATTENDANCE_PANEL) as UIAttendancePanel;
		}
		else
		{
			attendancePanel.gameObject.SetActive (true);
		}
	}
	
	/// <summary>
	/// Turns the quest badge off, then clears the lobby for a full-screen quest view. It hides the
	/// equipment-change and exp objects returned by commands, the maps, the menu, the nickname
	/// panel and today's quests. QuestPanelCloseCallBack brings back the maps, menu, nickname panel
	/// and today's quests when the panel closes.
	/// </summary>
	private void QuestButtonClick(GameObject go)
	{
		CustomPlayerPrefs.SetBool(LANVAREX.DataKey.QuestNew, false);
		NewMarkFlush();
		
		// The command returns the object to hide; a null result is skipped.
		UnityEngine.GameObject tData = Singleton<CommandManager>.instance.Excute<UnityEngine.GameObject>(UICharacterControllPanel.characterEquipmentChange) as UnityEngine.GameObject;
		if(tData != null)
		{
			tData.SetActive(false);
		}
		
		UnityEngine.GameObject expController = Singleton<CommandManager>.instance.Excute<UnityEngine.GameObject>(UILobbyExpController.expControllerActivate) as GameObject;
		if(expController != null)
		{
			expController.SetActive(false);
		}
		

		mapsParent.SetActive(false);
		
		MenuActivate(false);


		if(nickNamePanel != null)
		{
			nickNamePanel.gameObject.SetActive(false);
		}
		
		Singleton<CommandManager>.instance.Excute(UITodayQuestPanel.todayQuestDeActive);

		goodsPanel.RevertLobbyStateFlush(13100060);
		
		if(questPanel == null)
		{
			questPanel = UnitySingleton<UIManager>.instance.ShowPanel(UI_PANEL.QUEST_PANEL) as UIQuestPanel;
		}
		else
		{
			questPanel.gameObject.SetActive (true);
		}
		
		currentShowPanel = questPanel;
		goodsPanel.GoodsRightMove(true, true, currentShowPanel, QuestPanelCloseCallBack);
	}
	
	/// <summary>
	/// Passed to GoodsRightMove and run when the quest panel closes.
	/// </summary>
	private void QuestPanelCloseCallBack()
	{
		mapsParent.SetActive(true);
		
		MenuActivate(true);

		if(nickNamePanel != null)
		{
			nickNamePanel.gameObject.SetActive(true);
		}
		
		Singleton<CommandManager>.instance.Excute(UITodayQuestPanel.todayQuestActive);
	}
	
	
	
	/// <summary>
	/// Ignores clicks until the start delay has passed. During the tutorial it also advances the
	/// tutorial finger. It then stops the lobby music and moves the UI state machine to its next
	/// state.
	/// </summary>
	private void GameStartButtonClick(GameObject go)
	{
		if(isGameStartPossible == false)
		{
			return;
		}

		if(CustomPlayerPrefs.GetIntData(TutorialKey.TutorialAllClear) == 0)
		{
			Singleton<LobbyController>.instance.GETTutorialPanel.ClickedFingerPoint();
		}

		UnitySingleton<AudioManager>.instance.StopBGM();
		
		UnitySingleton<UIStateManager>.instance.ActionEvent(UIStateManager.UI_ACTION.ACTION_NEXT);
	}
	
	/// <summary>
	/// ì™¸ë¶€ì—ì„œ ì¸ë²¤í† ë¦¬ ì •ë³´ë¥¼ ë³€ê²½ í›„ ê°œë³„ëª…ë ¹ì„ ì›í• ë•Œ ì‚¬ìš©. internalCallBackì— ì½œë°±í•¨ìˆ˜ë¥¼ ë“±ë¡.
	/// </summary>
	/// <param name="internalCallBack">Internal call back.</param>
	public void UpdateInventoryItemList(Action internalCallBack = null)
	{
		if(internalCallBack != null)
		{
			externalInvenListCallBack = internalCallBack;
		}
		
		Singleton<NetworkTableController>.instance.UserInventoryList(UserInventoryListCallBack);
	}
	
	/// <summary>
	/// Runs the stored callback whatever ret_code the server returned, then clears it.
	/// </summary>
	private void UserInventoryListCallBack(string ret_code, string data)
	{
		if(externalInvenListCallBack != null)
		{
			externalInvenListCallBack();
			
			//ì½œë°±ì´ ì™„ë£Œë˜ë©´ ì½œë°±í•¨ìˆ˜ í•´ì œ
			externalInvenListCallBack = null;
		}
	}
	
	/// <summary>
	/// Moves the UI state machine to the title state.
	/// </summary>
	void Ok(GameObject go)
	{
		UnitySingleton<UIStateManager>.instance.ActionEvent(UIStateManager.UI_ACTION.ACTION_NEXT_TITLE); 
	}
	
	/// <summary>
	/// Unregisters commands by key and zeroes the gacha counters before the base class cleanup.
	/// </summary>
	public override void OnDestroy()
	{
		Singleton<CommandManager>.instance.Remove(lobbyPanelInventoryListFlush);
		Singleton<CommandManager>.instance.Remove(lobbyPanelFlush);
		Singleton<CommandManager>.instance.Remove(lobbyNickName);
		Singleton<CommandManager>.instance.Remove(lobbyNewMarkFlush);
		Singleton<CommandManager>.instance.Remove(lobbyFriendNewMarkFlush);

		CloseEvent();
		
		base.OnDestroy();
	}
	
	/// <summary>
	/// Also deletes the ad booster timestamp, so on the next launch GoodsFlushComplete reads 0 and
	/// takes the server booster path.
	/// </summary>
	void OnApplicationQuit()
	{
		CloseEvent();

		CustomPlayerPrefs.DeleteRegistKey(DataKey.FreeBoosterAdvertisingTimeStamp);
	}

	/// <summary>
	/// Resets the six stored gacha counters to 0; called both on destroy and on application quit.
	/// </summary>
	private void CloseEvent()
	{
		CustomPlayerPrefs.SetIntData(DataKey.GachaNormalStuff, 0);
		CustomPlayerPrefs.SetIntData(DataKey.GachaSpecialStuff, 0);
		CustomPlayerPrefs.SetIntData(DataKey.GachaNormalCard, 0);
		CustomPlayerPrefs.SetIntData(DataKey.GachaSpecialCard, 0);
		CustomPlayerPrefs.SetIntData(DataKey.GachaNormalCardSet, 0);
		CustomPlayerPrefs.SetIntData(DataKey.GachaSpecialCardSet, 0);
	}
}
