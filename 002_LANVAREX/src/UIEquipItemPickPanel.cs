/*
 * Runs the gacha pick panel. Three tabs switch between special card, normal card and equipment
 * (stuff) picks, and each tab shows its own main texture and pick buttons. A pick button stores
 * the pick type in currentGachaType and the booster code in repickButtonName, then opens a price
 * confirmation. Confirming calls GachaOk, which sends UserGacha, and GachaCallBack uses the stored
 * type to open the matching result panel or an error popup. A separate advertisement button gives
 * a free basic equipment pick once the server accepts the request and the ad finishes. Closing
 * waits for a fresh inventory list before the panel hides.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Overrides Awake_Init, Init, PopupClose and OnDestroy from UIPanelBase. Awake_Init builds the tab
/// textures and selects the first tab, and Init wires every button and registers the repick
/// command.
/// </summary>
public class  UIEquipItemPickPanel : UIPanelBase
{
	/// <summary>
	/// Wired in Init to CloseEvent, which hides the panel only after the inventory list request
	/// succeeds.
	/// </summary>
	public GameObject	buttonClose;
	public GameObject	button04Parent;

    // 장비
    public GameObject   buttonStuffBase;
    /// <summary>
    /// Name labels for the pick buttons are filled from DataManager text ids in OnEnable, each time
    /// the panel is enabled.
    /// </summary>
    public UILabel buttonStuffBaseName;
    public GameObject   buttonStuffSpecial;
    public UILabel buttonStuffSpecialName;
    /// <summary>
    /// Takes clicks through StuffAdvertisingClick and is also passed as a UISprite to
    /// UnityAdsController.RunTimer together with stuffAdvertisingLabel. It is visible only on the
    /// equipment tab.
    /// </summary>
    public GameObject buttonStuffAdvertising;
    public UILabel stuffAdvertisingLabel;
    public UILabel stuffAdvertisingName;
    public UISprite stuffAdvertisingSprite;

    // 카드
    public GameObject buttonCardBase;
    public UILabel buttonCardBaseName;
    public GameObject buttonCardSpecial;
    public UILabel buttonCardSpecialName;
    /// <summary>
    /// Multiple-pick buttons; OnEnable sets both of their name labels from the same text id,
    /// 15000017.
    /// </summary>
    public GameObject buttonCardMultipleBase;
    public UILabel buttonCardMultipleBaseName;
    public GameObject buttonCardMultipleSpecial;
    public UILabel buttonCardMultipleSpecialName;

	/// <summary>
	/// Key under which Init registers a UIEquipItemPickPanelRepickCommand for this panel in
	/// CommandManager; OnDestroy removes it with the same key.
	/// </summary>
	public static readonly string RepickCommand = "UIEquipItemPickPanelRepickCommand";

    /// <summary>
    /// Tab buttons. TapClicked hides the selected tab's own button and shows the other two, and
    /// Init sets their sprite names by language.
    /// </summary>
    public GameObject tapCardSpecial;
    public GameObject tapCardNormal;
    public GameObject tapStuff;
    /// <summary>
    /// Single UITexture shared by all tabs; TapClicked swaps its mainTexture using entries from
    /// pickUpTextureTable.
    /// </summary>
    public UITexture      equipPickMainTexture;

    /// <summary>
    /// Set by each pick handler and by AdvertisingComplete, and read by GachaCallBack to choose the
    /// quest id and the result panel. Awake_Init resets it to NONE.
    /// </summary>
    private LANVAREX.GachaType currentGachaType = LANVAREX.GachaType.NONE;
    /// <summary>
    /// Booster code sent to UserGacha and used as the gacha table lookup key; the pick handlers and
    /// Repick set it.
    /// </summary>
    private string repickButtonName = string.Empty;

    /// <summary>
    /// Filled once in Awake_Init with one texture per tab, and emptied in OnDestroy.
    /// </summary>
    private Dictionary<TapType, Texture2D> pickUpTextureTable = new Dictionary<TapType, Texture2D>();         // 이미지

    /// <summary>
    /// Order matters: Awake_Init casts the texture list index to TapType, so indexes 0, 1 and 2
    /// must stay TAP_CARD_SPECIAL, TAP_CARD_NORMAL and TAP_STUFF. NONE gets no texture.
    /// </summary>
    public enum TapType
    {
        TAP_CARD_SPECIAL,
        TAP_CARD_NORMAL,
        TAP_STUFF,
        NONE
    }

    /// <summary>
    /// Zeroes the six saved gacha counters. It is called on enable and on disable, and GachaOk
    /// repeats the same six calls inline.
    /// </summary>
    private void InitBoosterKey()
    {
        CustomPlayerPrefs.SetIntData(LANVAREX.DataKey.GachaNormalStuff, 0);              // 장비_일반
        CustomPlayerPrefs.SetIntData(LANVAREX.DataKey.GachaSpecialStuff, 0);              // 장비_특별
        CustomPlayerPrefs.SetIntData(LANVAREX.DataKey.GachaNormalCard, 0);                // 카드_일반
        CustomPlayerPrefs.SetIntData(LANVAREX.DataKey.GachaSpecialCard, 0);               // 카드_특별
        CustomPlayerPrefs.SetIntData(LANVAREX.DataKey.GachaNormalCardSet, 0);             // 카드_일반_연속
        CustomPlayerPrefs.SetIntData(LANVAREX.DataKey.GachaSpecialCardSet, 0);            // 카드_특별_연속
    }

	/// <summary>
	/// Runs each time the panel becomes active. It resets the counters, hands this instance to
	/// LobbyController, refreshes the labels and, once the tutorial is cleared, restarts the ad
	/// cooldown timer.
	/// </summary>
	private void OnEnable()
	{
		InitBoosterKey();

		Singleton<LobbyController>.instance.SetEquipItemPickPanelCache(this);

        UnitySingleton<DataManager>.instance.SetText(buttonStuffSpecialName, 15000012);
        UnitySingleton<DataManager>.instance.SetText(buttonStuffBaseName, 15000013);
        UnitySingleton<DataManager>.instance.SetText(stuffAdvertisingName, 15000014);
        UnitySingleton<DataManager>.instance.SetText(buttonCardBaseName, 15000015);
        UnitySingleton<DataManager>.instance.SetText(buttonCardSpecialName, 15000016);
        UnitySingleton<DataManager>.instance.SetText(buttonCardMultipleBaseName, 15000017);
        UnitySingleton<DataManager>.instance.SetText(buttonCardMultipleSpecialName, 15000017);

        // The ad timer runs only when the saved tutorial flag is 1. StopTimer is called first, so
        // RunTimer always starts from a stopped timer.
        if (CustomPlayerPrefs.GetIntData(LANVAREX.TutorialKey.TutorialAllClear) == 1)
		{
            UnitySingleton<UnityAdsController>.instance.StopTimer();
			UnitySingleton<UnityAdsController>.instance.RunTimer("1", null, stuffAdvertisingLabel, buttonStuffAdvertising.GetComponent<UISprite>(), null);
		}
	}

    private void OnDisable()
    {
        InitBoosterKey();
        // The null check on the UnityAdsController instance covers a disable that happens when
        // that singleton is null.
        if (CustomPlayerPrefs.GetIntData(LANVAREX.TutorialKey.TutorialAllClear) == 1 && UnitySingleton<UnityAdsController>.instance != null)
        {
            UnitySingleton<UnityAdsController>.instance.StopTimer();
        }
    }

    public override void Awake_Init()
    {
        base.Awake_Init();

        // 텍스쳐 정보 입력
        if (pickUpTextureTable == null)
        {
            pickUpTextureTable = new Dictionary<TapType, Texture2D>();
            pickUpTextureTable.Clear();
        }

        // The table is built only while it is empty. Repeated Awake_Init calls therefore never Add
        // an existing key, which would throw ArgumentException.
        if (pickUpTextureTable.Count <= 0)
        {
            string country = string.Empty;

            // Only English and Korean get a suffix. Any other language leaves country empty, so
            // names end bare, for example EquipPick_Stuff.
            switch (UnitySingleton<CountryController>.instance.Language)
            {
                case CountryController.LanguageType.ENGLISH:
                        country = "En";
                    break;
                case CountryController.LanguageType.KOREAN:
                    country = "Kr";
                    break;
            }

            string[] teims_list =
            {
                string.Format("EquipPick_CardSpecial{0}", country),
                string.Format("EquipPick_CardNormal{0}", country),
                string.Format("EquipPick_Stuff{0}", country),
            };

            // Example: for Korean, i = 2 loads NGUIEquipPickPath followed by EquipPick_StuffKr and
            // stores the texture under TapType.TAP_STUFF.
            for (int i = 0; i < teims_list.Length; i++)
            {
                Texture2D tex = Singleton<LobbyController>.instance.GetCardFromPath(string.Format("{0}{1}", LANVAREX.NGUIResourcesPath.NGUIEquipPickPath, teims_list[i]));
                var type = (TapType)i;
                pickUpTextureTable.Add(type, tex);
            }
        }

        // currentGachaType starts at NONE and the background alpha is raised to 1 while open;
        // UserInventoryListCallBack lowers it back to 0.6 when the panel closes.
        currentGachaType = LANVAREX.GachaType.NONE;

        // 일단 백그라운드 어둡게
        baseBgAlpha = 1f;

        // Every Awake_Init opens on the special card tab, which relies on the table above holding
        // that key.
        TapClicked(TapType.TAP_CARD_SPECIAL);
    }

	public override void Init()
	{
		base.Init();

		UIEventListener.Get(buttonClose).onClick = CloseEvent;

		// Each pick button's listener sits on its child named Sprite_Button. If that child is
		// missing, FindChild returns null and the .gameObject access throws.
		UIEventListener.Get(buttonStuffBase.transform.FindChild("Sprite_Button").gameObject).onClick = StuffBasePick;
		UIEventListener.Get(buttonStuffSpecial.transform.FindChild("Sprite_Button").gameObject).onClick = StuffSpecialPick;

		UIEventListener.Get(buttonCardBase.transform.FindChild("Sprite_Button").gameObject).onClick = CardBasePick;
		UIEventListener.Get(buttonCardSpecial.transform.FindChild("Sprite_Button").gameObject).onClick = CardSpecialPick;
		UIEventListener.Get(buttonCardMultipleBase.transform.FindChild("Sprite_Button").gameObject).onClick = CardMultipleNormalPick;
		UIEventListener.Get(buttonCardMultipleSpecial.transform.FindChild("Sprite_Button").gameObject).onClick = CardMultipleSpecialPick;

		// The advertisement button takes the click on itself, not on a child.
		UIEventListener.Get(buttonStuffAdvertising).onClick = StuffAdvertisingClick;

        // 탭 버튼들 연결
        UIEventListener.Get(tapCardSpecial).onClick = ClickedSpecialCard;
        UIEventListener.Get(tapCardNormal).onClick = ClickedNormalCard;
        UIEventListener.Get(tapStuff).onClick = ClickedStuff;

        Singleton<CommandManager>.instance.Add(RepickCommand, new UIEquipItemPickPanelRepickCommand(this));

        string locale_info = string.Empty;

        // Tab sprites use the suffixes ko and En, unlike the Kr and En used for the textures. Any
        // other language yields names such as tabbutton_1_.
        switch (UnitySingleton<CountryController>.instance.Language)
        {
            case CountryController.LanguageType.KOREAN:
                locale_info = "ko";
                break;
            case CountryController.LanguageType.ENGLISH:
                locale_info = "En";
                break;
        }

        tapCardSpecial.GetComponent<UISprite>().spriteName = string.Format("tabbutton_1_{0}", locale_info);
        tapCardNormal.GetComponent<UISprite>().spriteName = string.Format("tabbutton_2_{0}", locale_info);
        tapStuff.GetComponent<UISprite>().spriteName = string.Format("tabbutton_3_{0}", locale_info);

        // While the saved tutorial flag is 0, the tutorial panel's ClickedFingerPoint is called.
        // CardSpecialPick and the close callback do the same.
        if (CustomPlayerPrefs.GetIntData(LANVAREX.TutorialKey.TutorialAllClear) == 0)
        {
            Singleton<LobbyController>.instance.GETTutorialPanel.ClickedFingerPoint();
        }
    }

    private void ClickedSpecialCard(GameObject go)
    {
        TapClicked(TapType.TAP_CARD_SPECIAL);
    }

    private void ClickedNormalCard(GameObject go)
    {
        TapClicked(TapType.TAP_CARD_NORMAL);
    }

    private void ClickedStuff(GameObject go)
    {
        TapClicked(TapType.TAP_STUFF);
    }

    /// <summary>
    /// Shows one tab. Each of the three cases sets every pick button and every advertisement part,
    /// so the result never depends on the previous tab. tapType must be a key of
    /// pickUpTextureTable; TapType.NONE is not a key, so the indexer would throw
    /// KeyNotFoundException.
    /// </summary>
    public void TapClicked(TapType tapType)
    {
        // 일단 메인 텍스쳐 전부 잠재움
        foreach (TapType key in pickUpTextureTable.Keys)
        {
            // Each pass overwrites mainTexture and deactivates the object, so after the loop only
            // the final assignment below decides what is shown.
            equipPickMainTexture.mainTexture = pickUpTextureTable[key];
            equipPickMainTexture.gameObject.SetActive(false);
        }

        // 선택한것만 보이게
        equipPickMainTexture.mainTexture = pickUpTextureTable[tapType];
        equipPickMainTexture.gameObject.SetActive(true);

        // Example: on TAP_STUFF, tapStuff is hidden while tapCardSpecial and tapCardNormal are
        // shown, and all four card pick buttons are hidden.
        switch (tapType)
        {
            case TapType.TAP_CARD_SPECIAL:
                tapCardSpecial.SetActive(false);
                tapCardNormal.SetActive(true);
                tapStuff.SetActive(true);

                buttonCardSpecial.SetActive(true);
                buttonCardMultipleSpecial.SetActive(true);

                buttonCardBase.SetActive(false);
                buttonStuffSpecial.SetActive(false);
                buttonStuffBase.SetActive(false);
                buttonStuffAdvertising.SetActive(false);
                stuffAdvertisingSprite.gameObject.SetActive(false);
                stuffAdvertisingLabel.gameObject.SetActive(false);
                stuffAdvertisingName.gameObject.SetActive(false);
                buttonCardMultipleBase.SetActive(false);
                break;
            case TapType.TAP_CARD_NORMAL:
                tapCardSpecial.SetActive(true);
                tapCardNormal.SetActive(false);
                tapStuff.SetActive(true);

                buttonCardBase.SetActive(true);
                buttonCardMultipleBase.SetActive(true);

                buttonCardSpecial.SetActive(false);
                buttonStuffSpecial.SetActive(false);
                buttonStuffBase.SetActive(false);
                buttonStuffAdvertising.SetActive(false);
                stuffAdvertisingSprite.gameObject.SetActive(false);
                stuffAdvertisingLabel.gameObject.SetActive(false);
                stuffAdvertisingName.gameObject.SetActive(false);
                buttonCardMultipleSpecial.SetActive(false);
                break;
            // Only the equipment tab shows the advertisement button along with its sprite, label
            // and name.
            case TapType.TAP_STUFF:
                tapCardSpecial.SetActive(true);
                tapCardNormal.SetActive(true);
                tapStuff.SetActive(false);

                buttonStuffBase.SetActive(true);
                buttonStuffSpecial.SetActive(true);
                buttonStuffAdvertising.SetActive(true);
                stuffAdvertisingSprite.gameObject.SetActive(true);
                stuffAdvertisingLabel.gameObject.SetActive(true);
                stuffAdvertisingName.gameObject.SetActive(true);

                buttonCardSpecial.SetActive(false);
                buttonCardBase.SetActive(false);
                buttonCardMultipleBase.SetActive(false);
                buttonCardMultipleSpecial.SetActive(false);
                break;
        }
    }

	/// <summary>
	/// Empty override, so whatever the base class does in PopupClose does not run for this panel.
	/// Closing goes through CloseEvent instead.
	/// </summary>
	protected override void PopupClose(GameObject go)
	{

	}

	/// <summary>
	/// Sends a pick for the given type with booster count "1", where GachaOk sends "0", and routes
	/// the reply to GachaCallBack. It does not change currentGachaType, so the callback branches on
	/// the type set by the last pick handler or the ad. A type with no case leaves boosterCount
	/// empty and repickButtonName unchanged.
	/// </summary>
	public void Repick(LANVAREX.GachaType type)
	{
		string boosterCount = string.Empty;

		switch(type)
		{
			case LANVAREX.GachaType.STUFF_BASE:
				boosterCount = "1";
				repickButtonName = "booster_01";
			break;
			case LANVAREX.GachaType.STUFF_SPECIAL:
				boosterCount = "1";
				repickButtonName = "booster_02";
			break;
			case LANVAREX.GachaType.CARD_BASE:
				boosterCount = "1";
				repickButtonName = "booster_03";
			break;
			case LANVAREX.GachaType.CARD_SPECIAL:
				boosterCount = "1";
				repickButtonName = "booster_04";
			break;
			case LANVAREX.GachaType.CARD_BASE_MULTIPLEPICK:
				boosterCount = "1";
				repickButtonName = "booster_05";
			break;
			case LANVAREX.GachaType.CARD_SPECIAL_MULTIPLEPICK:
				boosterCount = "1";
				repickButtonName = "booster_06";
			break;
		}

		Singleton<NetworkTableController>.instance.UserGacha(repickButtonName, boosterCount, GachaCallBack);
	}

    /// <summary>
    /// Gold-priced basic equipment pick: it reads money from the booster_01 gacha table row and
    /// shows a two-button popup whose confirm is GachaOk. No request is sent until the player
    /// confirms.
    /// </summary>
    private void StuffBasePick(GameObject go)
    {
        currentGachaType = LANVAREX.GachaType.STUFF_BASE;
        repickButtonName = "booster_01";

        LANVAREX.TableGacha tableinfo = UnitySingleton<DataManager>.instance.GetGachaTableInfo(repickButtonName);
        UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.DOUBLE, GachaOk, null, 13100058, 13000204, "image_gold", tableinfo.money.ToString());
    }

    /// <summary>
    /// Uses a dedicated popup panel instead of the generic popup. If ShowPanel returns null or a
    /// different panel type, no data is set and GachaOk is never attached.
    /// </summary>
    private void StuffSpecialPick(GameObject go)
    {
        currentGachaType = LANVAREX.GachaType.STUFF_SPECIAL;
        repickButtonName = "booster_02";

        LANVAREX.TableGacha tableinfo = UnitySingleton<DataManager>.instance.GetGachaTableInfo(repickButtonName);
        UIPanelBase panel = UnitySingleton<UIManager>.instance.ShowPanel(UI_PANEL.POPUP_GACHA_SPECIAL_STUFF_PANEL);

        if(panel)
        {
            UIGachaSpecialStuffPopupPanel ptPanel = panel as UIGachaSpecialStuffPopupPanel;
            if(ptPanel)
            {
                // Three text lines handed to the popup in this order, after the title from text id
                // 13100058.
                string[] target_ing_value = { UnitySingleton<DataManager>.instance.GetText(13000205), UnitySingleton<DataManager>.instance.GetText(13001438), UnitySingleton<DataManager>.instance.GetText(13001439) };
                ptPanel.SetData(UnitySingleton<DataManager>.instance.GetText(13100058), target_ing_value, "image_gold", tableinfo.money.ToString(), GachaOk, null);
            }
        }
    }

    /// <summary>
    /// 광고 버튼
    /// </summary>
    /// <param name="go"></param>
    private void StuffAdvertisingClick(GameObject go)
    {
        // GetAdsWaitComplete decides between offering the ad and showing the remaining wait. The
        // time from GetCurrentTime is formatted into text 13001520.
        if (UnitySingleton<UnityAdsController>.instance.GetAdsWaitComplete())
        {
            UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.DOUBLE, AdvertisingOk, AdvertisingCancel, 13001517, 13001518);
        }
        else
        {
            UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.SINGLE, AdsOk, null, string.Empty, string.Format(UnitySingleton<DataManager>.instance.GetText(13001520), UnitySingleton<UnityAdsController>.instance.GetCurrentTime()));
        }
    }

    /// <summary>
    /// Asks the server for the free booster before any ad plays; the ad is shown only from the
    /// callback.
    /// </summary>
    private void AdvertisingOk(GameObject go)
    {
        Singleton<NetworkTableController>.instance.AdsFreeBuyBooster(AdvertisingCallBack);
    }

    private void AdvertisingCancel(GameObject go)
    {

    }


    /// <summary>
    /// On RET_OK the ad plays and its result goes to AdvertisingComplete. On failure, data
    /// containing E_MAX_INVEN shows text 13000108, the same id GachaCallBack uses for that code;
    /// any other failure shows the wait-time popup.
    /// </summary>
    private void AdvertisingCallBack(string ret_code, string data)
    {
        if (ret_code == "RET_OK")
        {
            UnitySingleton<UnityAdsController>.instance.ShowAdvertising((isResult) =>
            {
                AdvertisingComplete(isResult);
            });
        }
        else
        {
            if(data.Contains("E_MAX_INVEN"))
            {
                UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.SINGLE, AdsOk, null, 0, 13000108);
            }
            else
            {
                UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.SINGLE, AdsOk, null, string.Empty, string.Format(UnitySingleton<DataManager>.instance.GetText(13001520), UnitySingleton<UnityAdsController>.instance.GetCurrentTime()));
            }
            
        }
    }

    /// <summary>
    /// Time.timeScale is set back to 1 for every result, before the switch runs.
    /// </summary>
    private void AdvertisingComplete(AdsCallBackType isResult)
    {
        Time.timeScale = 1;

        switch(isResult)
        {
            // 광고보기가 끝까지 성공했다.
            case  AdsCallBackType.FINISHED:
                // FINISHED restarts the cooldown timer and counts quest 25000021, which a paid
                // basic equipment pick also counts. It then opens the equipment result panel with
                // external call and ads gacha set to true, where GachaCallBack passes false.
                UnitySingleton<UnityAdsController>.instance.StopTimer();
                UnitySingleton<UnityAdsController>.instance.RunTimer("1", null, stuffAdvertisingLabel, buttonStuffAdvertising.GetComponent<UISprite>(), null);
                UnitySingleton<TodayQuestController>.instance.QuestStateCheck(25000021, 1);

                UIEquipItemPickResultPanel resultPanel = UnitySingleton<UIManager>.instance.ShowPanel(UI_PANEL.EQUOPPICKRESULT_PANEL) as UIEquipItemPickResultPanel;
                if (resultPanel)
                {
                    // Overwrites currentGachaType, so a later Repick callback branches as
                    // STUFF_BASE.
                    currentGachaType = LANVAREX.GachaType.STUFF_BASE;
                    resultPanel.SetQuality(currentGachaType);
                    resultPanel.SetGachaType(currentGachaType);
                    resultPanel.SetExternalCall(true);
                    resultPanel.SetAdsGacha(true);
                }
                break;
            // NOFINISHED, READYING and SHOWING all show the same single popup with text 13001521;
            // any other value does nothing.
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
    /// Empty confirm target for the single-button ad popups.
    /// </summary>
    private void AdsOk(GameObject go)
    {
       
    }


    /// <summary>
    /// Card picks are priced from price1 and shown with the jewel icon, while equipment picks use
    /// money and the gold icon.
    /// </summary>
    private void CardBasePick(GameObject go)
    {
        currentGachaType = LANVAREX.GachaType.CARD_BASE;
        repickButtonName = "booster_03";

        LANVAREX.TableGacha tableinfo = UnitySingleton<DataManager>.instance.GetGachaTableInfo(repickButtonName);
        int intPrice = tableinfo.price1;
        UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.DOUBLE, GachaOk, null, 13100058, 13000206, "image_jewel", intPrice.ToString());
    }

    private void CardSpecialPick(GameObject go)
    {
        currentGachaType = LANVAREX.GachaType.CARD_SPECIAL;
        repickButtonName = "booster_04";

        LANVAREX.TableGacha tableinfo = UnitySingleton<DataManager>.instance.GetGachaTableInfo(repickButtonName);
        int intPrice = tableinfo.price1;

        UIPanelBase panel = UnitySingleton<UIManager>.instance.ShowPanel(UI_PANEL.POPUP_GACHA_SPECIAL_CARD_PANEL);
        if (panel)
        {
            UIGachaSpecialCardPopupPanel ptPanel = panel as UIGachaSpecialCardPopupPanel;
            if (ptPanel)
            {
                string[] target_ing_value = { UnitySingleton<DataManager>.instance.GetText(13000207), UnitySingleton<DataManager>.instance.GetText(13001436), UnitySingleton<DataManager>.instance.GetText(13001437) };
                ptPanel.SetData(UnitySingleton<DataManager>.instance.GetText(13100058), target_ing_value, "image_jewel", intPrice.ToString(), GachaOk, null);
            }
        }

        // During the tutorial the special card pick also calls ClickedFingerPoint, after the popup
        // panel is shown.
        if (CustomPlayerPrefs.GetIntData(LANVAREX.TutorialKey.TutorialAllClear) == 0)
        {
            Singleton<LobbyController>.instance.GETTutorialPanel.ClickedFingerPoint();
        }
    }

    /// <summary>
    /// Uses the same popup and text id 13000206 as CardBasePick; only the booster code and the type
    /// differ.
    /// </summary>
    private void CardMultipleNormalPick(GameObject go)
    {
        currentGachaType = LANVAREX.GachaType.CARD_BASE_MULTIPLEPICK;
        repickButtonName = "booster_05";

        LANVAREX.TableGacha tableinfo = UnitySingleton<DataManager>.instance.GetGachaTableInfo(repickButtonName);
        int multiPrice = tableinfo.price1;
        UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.DOUBLE, GachaOk, null, 13100058, 13000206, "image_jewel", multiPrice.ToString());
    }

    /// <summary>
    /// Shares POPUP_GACHA_SPECIAL_CARD_PANEL and its three text ids with CardSpecialPick, but has
    /// no tutorial step.
    /// </summary>
    private void CardMultipleSpecialPick(GameObject go)
    {
        currentGachaType = LANVAREX.GachaType.CARD_SPECIAL_MULTIPLEPICK;
        repickButtonName = "booster_06";

        LANVAREX.TableGacha tableinfo = UnitySingleton<DataManager>.instance.GetGachaTableInfo(repickButtonName);
        int intPrice = tableinfo.price1;

        UIPanelBase panel = UnitySingleton<UIManager>.instance.ShowPanel(UI_PANEL.POPUP_GACHA_SPECIAL_CARD_PANEL);
        if (panel)
        {
            UIGachaSpecialCardPopupPanel ptPanel = panel as UIGachaSpecialCardPopupPanel;
            if (ptPanel)
            {
                string[] target_ing_value = { UnitySingleton<DataManager>.instance.GetText(13000207), UnitySingleton<DataManager>.instance.GetText(13001436), UnitySingleton<DataManager>.instance.GetText(13001437) };
                ptPanel.SetData(UnitySingleton<DataManager>.instance.GetText(13100058), target_ing_value, "image_jewel", intPrice.ToString(), GachaOk, null);
            }
        }
    }

    /// <summary>
    /// Confirm target for every paid pick popup. It resets the saved counters and marks
    /// LobbyController's gacha state true, which GachaCallBack sets back to false only on failure.
    /// During the tutorial it hides the tutorial panel, then sends the stored booster code with
    /// count "0".
    /// </summary>
    private void GachaOk(GameObject go)
    {
        CustomPlayerPrefs.SetIntData(LANVAREX.DataKey.GachaNormalStuff, 0);              // 장비_일반
        CustomPlayerPrefs.SetIntData(LANVAREX.DataKey.GachaSpecialStuff, 0);              // 장비_특별
        CustomPlayerPrefs.SetIntData(LANVAREX.DataKey.GachaNormalCard, 0);                // 카드_일반
        CustomPlayerPrefs.SetIntData(LANVAREX.DataKey.GachaSpecialCard, 0);               // 카드_특별
        CustomPlayerPrefs.SetIntData(LANVAREX.DataKey.GachaNormalCardSet, 0);             // 카드_일반_연속
        CustomPlayerPrefs.SetIntData(LANVAREX.DataKey.GachaSpecialCardSet, 0);            // 카드_특별_연속

        Singleton<LobbyController>.instance.GETIsGachaState = true;

        if (CustomPlayerPrefs.GetIntData(LANVAREX.TutorialKey.TutorialAllClear) == 0)
        {
            Singleton<LobbyController>.instance.GETTutorialPanel.gameObject.SetActive(false);
        }

        Singleton<NetworkTableController>.instance.UserGacha(repickButtonName, "0", GachaCallBack);
    }

	/// <summary>
	/// Handles replies for both GachaOk and Repick. On RET_OK during the tutorial it first records
	/// save point Act06_TutorialCardGachaComplete, stores tutorialUpstone as "0" and passes fixed
	/// values to SetGoodsFlushInfo. It then branches on currentGachaType; NONE or any value without
	/// a case opens no result panel.
	/// </summary>
	private void GachaCallBack(string ret_code, string data)
	{
		if(ret_code == "RET_OK")
		{
            // 기초강화석 꼴랑 준거
            if (CustomPlayerPrefs.GetIntData(LANVAREX.TutorialKey.TutorialAllClear) == 0)
            {
                UnitySingleton<TutorialSavePointController>.instance.SetSavePoint(LANVAREX.TutorialKey.Act06_TutorialCardGachaComplete, true);

                if (CustomPlayerPrefs.GetIntData(LANVAREX.TutorialKey.TutorialAllClear) == 0)
                {
                    CustomPlayerPrefs.SetStringData(LANVAREX.TutorialKey.tutorialUpstone, "0");
                    Singleton<LobbyController>.instance.SetGoodsFlushInfo("1000", "0", "6", "1", "0");
                }
            }
            
            switch (currentGachaType)
			{
				// Quest 25000021 counts basic equipment picks and 25000020 special ones. Both open
				// the equipment result panel with external call and ads gacha set to false.
				case LANVAREX.GachaType.STUFF_BASE:
				case LANVAREX.GachaType.STUFF_SPECIAL:
                    if(currentGachaType == LANVAREX.GachaType.STUFF_BASE)
                    {
                        UnitySingleton<TodayQuestController>.instance.QuestStateCheck(25000021, 1);
                    }
                    else if(currentGachaType == LANVAREX.GachaType.STUFF_SPECIAL)
                    {
                        UnitySingleton<TodayQuestController>.instance.QuestStateCheck(25000020, 1);
                    }
                    
					UIEquipItemPickResultPanel resultPanel = UnitySingleton<UIManager>.instance.ShowPanel(UI_PANEL.EQUOPPICKRESULT_PANEL) as UIEquipItemPickResultPanel;
					if(resultPanel)
					{
						resultPanel.SetQuality(currentGachaType);
						resultPanel.SetGachaType(currentGachaType);
						resultPanel.SetExternalCall(false);
                        resultPanel.SetAdsGacha(false);
                    }
				break;
				// Card quests are 25000022 for basic and 25000023 for special, the same ids the
				// multiple picks count. The card result panel is then set to REPICK and Reset.
				case LANVAREX.GachaType.CARD_BASE:
				case LANVAREX.GachaType.CARD_SPECIAL:
                    if (currentGachaType == LANVAREX.GachaType.CARD_BASE)
                    {
                        UnitySingleton<TodayQuestController>.instance.QuestStateCheck(25000022, 1);
                    }
                    else if (currentGachaType == LANVAREX.GachaType.CARD_SPECIAL)
                    {
                        UnitySingleton<TodayQuestController>.instance.QuestStateCheck(25000023, 1);
                    }
                    UICardResultPanel cardPanel = UnitySingleton<UIManager>.instance.ShowPanel(UI_PANEL.CARDPICKRESUTL_PANEL) as UICardResultPanel;
					if(cardPanel)
					{
						cardPanel.SetGachaType (currentGachaType);
						cardPanel.SetExternalCall(LANVAREX.GachaButtonType.REPICK);
                        cardPanel.Reset();
					}
				break;
				case LANVAREX.GachaType.CARD_BASE_MULTIPLEPICK:
				case LANVAREX.GachaType.CARD_SPECIAL_MULTIPLEPICK:
                    if (currentGachaType == LANVAREX.GachaType.CARD_BASE_MULTIPLEPICK)
                    {
                        UnitySingleton<TodayQuestController>.instance.QuestStateCheck(25000022, 1);
                    }
                    else if (currentGachaType == LANVAREX.GachaType.CARD_SPECIAL_MULTIPLEPICK)
                    {
                        UnitySingleton<TodayQuestController>.instance.QuestStateCheck(25000023, 1);
                    }

                    UICardResultPanel multiCardPanel = null;

                    // An already active card result panel is reused; otherwise ShowPanel opens
                    // one. Either way it is set to REMAINDER_REPICK and Reset after the pick count
                    // is passed in.
                    Transform cardResultTransform = UnitySingleton<UIManager>.instance.GetActivePanel(UI_PANEL.CARDPICKRESUTL_PANEL);
                    if (cardResultTransform)
                    {
                        multiCardPanel = cardResultTransform.GetComponent<UICardResultPanel>();
                    }
                    else
                    {
                        multiCardPanel = UnitySingleton<UIManager>.instance.ShowPanel(UI_PANEL.CARDPICKRESUTL_PANEL) as UICardResultPanel;
                    }
						
					multiCardPanel.SetMultipleGachaCount(UnitySingleton<NetworkTableHelper>.instance.GetBoosterLog().Length - 1); // 배열 2개 = 결과 1개
					multiCardPanel.SetGachaType (currentGachaType);
					multiCardPanel.SetExternalCall(LANVAREX.GachaButtonType.REMAINDER_REPICK);
                    multiCardPanel.Reset();
				break;
			}
		}
		else
		{
            // Failure clears the gacha state that GachaOk set. The data string is tested in order
            // and the first match picks the popup: E_CASH_LACK offers the jewel shop and
            // E_MONEY_LACK the money shop. A code not listed shows no popup.
            Singleton<LobbyController>.instance.GETIsGachaState = false;

            if (data.Contains("E_NOT_BOOSTER_CODE"))
                UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.SINGLE, Ok, null, 0, 13000106);
            else if (data.Contains("E_CASH_LACK"))
                UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.DOUBLE, GoJewelCashShopOk, GoCashShopCancel, 13100100, 13000048);
            else if (data.Contains("E_MONEY_LACK"))
                UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.DOUBLE, GoMoneyCashShopOk, GoCashShopCancel, 13000054, 13000013);
            else if(data.Contains("E_MAX_INVEN"))
                UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.SINGLE, Ok, null, 0, 13000108);
        }
	}

    /// <summary>
    /// Empty confirm target for the single-button error popups.
    /// </summary>
    private void Ok(GameObject go)
    {

    }

    /// <summary>
    /// Confirm target of the E_MONEY_LACK popup; opens the cash shop with MarketItemType.MONEY.
    /// </summary>
    private void GoMoneyCashShopOk(GameObject go)
    {
        Singleton<LobbyController>.instance.OpenCashShop(LANVAREX.MarketItemType.MONEY, false);
    }
    /// <summary>
    /// Confirm target of the E_CASH_LACK popup; opens the cash shop with MarketItemType.JEWEL.
    /// </summary>
    private void GoJewelCashShopOk(GameObject go)
    {
        Singleton<LobbyController>.instance.OpenCashShop(LANVAREX.MarketItemType.JEWEL, false);
    }
    /// <summary>
    /// Shared cancel for both shop popups; takes no action.
    /// </summary>
    private void GoCashShopCancel(GameObject go)
    {
    }

    /// <summary>
    /// Removes the command registered under RepickCommand in Init and empties the texture table
    /// before the base OnDestroy runs.
    /// </summary>
    public override void OnDestroy()
    {
		Singleton<CommandManager>.instance.Remove(RepickCommand);

        // 텍스쳐 지운다
        if (pickUpTextureTable != null)
        {
            if (pickUpTextureTable.Count > 0)
            {
                pickUpTextureTable.Clear();
            }
        }

        base.OnDestroy();
    }

    /// <summary>
    /// Closing first requests the inventory list, and the panel stays open until
    /// UserInventoryListCallBack sees RET_OK.
    /// </summary>
    private void CloseEvent(GameObject go)
    {
        Singleton<NetworkTableController>.instance.UserInventoryList(UserInventoryListCallBack);
    }

    /// <summary>
    /// Acts only on RET_OK: it lowers baseBgAlpha to 0.6 and deactivates the panel, which runs
    /// OnDisable to reset the counters and stop the ad timer. It then sets the inventory new mark
    /// and executes the lobbyNewMarkFlush command. Any other code leaves the panel open with no
    /// message.
    /// </summary>
    private void UserInventoryListCallBack(string ret_code, string data)
    {
        if (ret_code == "RET_OK")
        {
            baseBgAlpha = 0.6f;
            gameObject.SetActive(false);
            UnitySingleton<NewMarkController>.instance.SetNewMarkKey(NewMarkController.NewMarkInventoryInfo.InventoryNew, true);
            Singleton<CommandManager>.instance.Excute(UILobbyPanelNew.lobbyNewMarkFlush);

            // During the tutorial, ClickedFingerPoint is called once more after the panel hides.
            if (CustomPlayerPrefs.GetIntData(LANVAREX.TutorialKey.TutorialAllClear) == 0)
            {
                Singleton<LobbyController>.instance.GETTutorialPanel.ClickedFingerPoint();
            }
        }
    }
}
