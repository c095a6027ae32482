/*
 * Drives one entry in the cash shop grid. SetCashShopItem fills the labels and sprites for one
 * market type, chooses which child roots are visible, and wires buyButton's click to
 * ItemAdvertising or ItemBuy. Each purchase then runs as a chain of popup and network callbacks.
 * Jewels go through the in-app billing flow and then a server receipt check; other types go
 * through NetworkTableController.MarketBuyItem; advertising entries play an ad before asking the
 * server for the free reward. itemType, itemAmount, itemPrice and itemProductCode are the state
 * every callback reads, so SetCashShopItem has to run before any button press.
 */
using UnityEngine;
using VoidDelegate = UIEventListener.VoidDelegate;

public class CashShopItem : MonoBehaviour
{
    public UISprite saleSprite;
    public UISprite itemIcon;
    public UILabel itemNameLabel;
    public UILabel itemAmountLabel;
    public UILabel itemBonusInfoLabel;
    public UILabel itemPriceLabel;
    public UISprite itemJewelFirstBuyIcon;
    public GameObject buyRoot;
    public UISprite buyButtonItemIcon;
    public UILabel buyButtonItemAmount;

    public GameObject saleBuyRoot;
    public UILabel preSalePrice;
    public UILabel afterSalePrice;

    public GameObject characterBuyCompleteRoot;
    public UILabel buyCompleteLabel;

    public GameObject adsRoot;
    public UILabel advertisingName;
    public UILabel advertisingRemainTime;

    public GameObject buyButton;

    /// <summary>
    /// Written only by SetCashShopItem. Until then it stays None, and in that state ItemBuy matches
    /// no case and shows nothing.
    /// </summary>
    private LANVAREX.MarketyType itemType = LANVAREX.MarketyType.None;
    /// <summary>
    /// Kept so ItemBuyOk can map a jewel amount to its store product code.
    /// </summary>
    private int itemAmount = 0;
    /// <summary>
    /// Price text shown on the direct buy confirmation for non-jewel types. The jewel confirmation
    /// reads itemPriceLabel.text instead, which SetCashShopItem fills from the same price string.
    /// </summary>
    private string itemPrice = string.Empty;
    /// <summary>
    /// Written at the end of SetCashShopItem, and for jewels overwritten again in ItemBuyOk. The ad
    /// branches, the server requests and the first-buy flag key are all chosen from this value.
    /// </summary>
    public string itemProductCode = string.Empty;

    private void OnEnable()
    {
        // Runs on every enable, so the purchase-complete label text is applied again each time the
        // entry is shown.
        UnitySingleton<DataManager>.instance.SetText(buyCompleteLabel, 15000067);
    }

    private void OnDisable()
    {
        // Only advertising entries start the shared ads timer in SetCashShopItem, so only they
        // stop it here.
        if(itemType == LANVAREX.MarketyType.Advertising)
        {
            // The null check skips StopTimer when the ads controller singleton has no instance.
            if (UnitySingleton<UnityAdsController>.instance != null)
            {
                UnitySingleton<UnityAdsController>.instance.StopTimer();
            }
        }
    }

    private void Start()
    {
        // Placeholder countdown text until RunTimer writes into advertisingRemainTime.
        advertisingRemainTime.text = "00:00";
    }

    /// <summary>
    /// Click handler for advertising entries. When the ads controller reports its wait as complete,
    /// a two-button confirmation leads to AdvertisingOk. The confirmation differs by product code,
    /// and a code other than stage_coin_005 or up_stone_005 shows nothing.
    /// </summary>
    public void ItemAdvertising(GameObject go)
    {
        if (UnityAdsController.instance.GetAdsWaitComplete())
        {
            if (itemProductCode == "stage_coin_005")
            {
                UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.DOUBLE,
                      (VoidDelegate)AdvertisingOk,
                      (VoidDelegate)AdvertisingCancel,
                      13001509,
                      13001508,
                      string.Empty,
                      string.Empty);
            }
            else if(itemProductCode == "up_stone_005")
            {
                UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.DOUBLE,
                      (VoidDelegate)AdvertisingOk,
                      (VoidDelegate)AdvertisingCancel,
                      15000027,
                      15000026,
                      string.Empty,
                      string.Empty);
            }
        }
        else
        {
            // Ad not ready yet: the message is built by formatting GetText(13001520) with the
            // controller's current time, and its only button goes to the no-op AdsOk.
            UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.SINGLE,
                  (VoidDelegate)AdsOk,
                  null,
                  string.Empty,
                  string.Format(UnitySingleton<DataManager>.instance.GetText(13001520), UnityAdsController.instance.GetCurrentTime()),
                  string.Empty,
                  string.Empty);
        }
    }

    private void AdvertisingOk(GameObject go)
    {
        // Plays the ad. The outcome comes back to AdvertisingComplete as an AdsCallBackType.
        UnitySingleton<UnityAdsController>.instance.ShowAdvertising(AdvertisingComplete);
    }

    private void AdvertisingCancel(GameObject go)
    {

    }

    private void AdvertisingComplete(AdsCallBackType isResult)
    {
        // Reset before the switch, so every outcome, handled or not, leaves Time.timeScale at 1.
        Time.timeScale = 1;
        switch (isResult)
        {
            // Only a finished ad grants a reward. The free coin or upstone request is chosen by
            // itemProductCode, and both replies go to AdvertisingCallBack.
            case AdsCallBackType.FINISHED:
                if (itemProductCode == "stage_coin_005")
                {
                    NetworkTableController.instance.AdsFreeBuyCoin(AdvertisingCallBack);
                }
                else if (itemProductCode == "up_stone_005")
                {
                    NetworkTableController.instance.AdsFreeBuyUpstone(AdvertisingCallBack);
                }
                break;
            // NOFINISHED, READYING and SHOWING all show the same single-button notice and grant
            // nothing.
            case AdsCallBackType.NOFINISHED:
                UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.SINGLE,
                    (VoidDelegate)AdsOk,
                    null,
                    0,
                    13001521,
                    string.Empty,
                    string.Empty);
                break;
            case AdsCallBackType.READYING:
                UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.SINGLE,
                    (VoidDelegate)AdsOk,
                    null,
                    0,
                    13001521,
                    string.Empty,
                    string.Empty);
                break;
            case AdsCallBackType.SHOWING:
                UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.SINGLE,
                    (VoidDelegate)AdsOk,
                    null,
                    0,
                    13001521,
                    string.Empty,
                    string.Empty);
                break;
        }
    }

    /// <summary>
    /// Server reply to the free ad reward. On RET_OK the running timer is stopped and, after the
    /// success notice, started again with the same argument SetCashShopItem uses for that product:
    /// "3" for stage_coin_005 and "5" for up_stone_005. Any other ret_code shows the same wait
    /// message that ItemAdvertising shows.
    /// </summary>
    private void AdvertisingCallBack(string ret_code, string data)
    {
        if (ret_code == "RET_OK")
        {
            UnitySingleton<UnityAdsController>.instance.StopTimer();

            if (itemProductCode == "stage_coin_005")
            {
                UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.SINGLE,
                    (VoidDelegate)AdsOk,
                    null,
                    0,
                    13001519,
                    string.Empty,
                    string.Empty);

                UnitySingleton<UnityAdsController>.instance.RunTimer("3",  advertisingName , advertisingRemainTime);
            }
            else if(itemProductCode == "up_stone_005")
            {
                UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.SINGLE,
                    (VoidDelegate)AdsOk,
                    null,
                    0,
                    15000045,
                    string.Empty,
                    string.Empty);

                UnitySingleton<UnityAdsController>.instance.RunTimer("5", advertisingName, advertisingRemainTime);
            }
        }
        else
        {
            UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.SINGLE,
                (VoidDelegate)AdsOk,
                null,
                string.Empty,
                string.Format(UnitySingleton<DataManager>.instance.GetText(13001520), UnityAdsController.instance.GetCurrentTime()),
                string.Empty,
                string.Empty);
        }
    }

    /// <summary>
    /// Shared empty handler, so single-button notices have a callback to run when they close.
    /// </summary>
    private void AdsOk(GameObject go)
    {

    }

    /// <summary>
    /// Click handler for every non-advertising entry. Jewels take an extra step: a single-button
    /// notice whose button opens ItemJewelBuyReady. Money, Mandu, UpStone and Character go straight
    /// to the double confirmation, which shows the "image_jewel" sprite name and itemPrice.
    /// Advertising and None match no case.
    /// </summary>
    public void ItemBuy(GameObject go)
    {
        switch (itemType)
        {
            case LANVAREX.MarketyType.Jewel:
                UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.SINGLE,
                    (VoidDelegate)ItemJewelBuyReady,
                    null,
                    13001429,
                    13001430,
                    string.Empty,
                    string.Empty);
                break;
            case LANVAREX.MarketyType.Money:
                UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.DOUBLE,
                   (VoidDelegate)ItemBuyOk,
                   (VoidDelegate)ItemBuyCancel,
                   13001358,
                   13001359,
                   "image_jewel",
                   itemPrice);
                break;
            case LANVAREX.MarketyType.Mandu:
                UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.DOUBLE,
                   (VoidDelegate)ItemBuyOk,
                   (VoidDelegate)ItemBuyCancel,
                   13001358,
                   13001359,
                   "image_jewel",
                   itemPrice);
                break;
            case LANVAREX.MarketyType.UpStone:
                UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.DOUBLE,
                   (VoidDelegate)ItemBuyOk,
                   (VoidDelegate)ItemBuyCancel,
                   13001358,
                   13001359,
                   "image_jewel",
                   itemPrice);
                break;
            case LANVAREX.MarketyType.Character:
                UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.DOUBLE,
                   (VoidDelegate)ItemBuyOk,
                   (VoidDelegate)ItemBuyCancel,
                   13001358,
                   13001359,
                   "image_jewel",
                   itemPrice);
                break;
        }
    }

    /// <summary>
    /// Second step for jewels. It is the same confirmation the other types get, but it passes
    /// "image_yen" and the label's current text in place of itemPrice.
    /// </summary>
    private void ItemJewelBuyReady(GameObject go)
    {
        UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.DOUBLE,
                   (VoidDelegate)ItemBuyOk,
                   (VoidDelegate)ItemBuyCancel,
                   13001358,
                   13001359,
                   "image_yen",
                   itemPriceLabel.text);
    }

    /// <summary>
    /// Runs once a purchase is confirmed. Jewels are bought through the in-app store; every other
    /// type is sent to the game server through MarketBuyItem, and the reply goes to MarketCallBack.
    /// </summary>
    public void ItemBuyOk(GameObject go)
    {
        if (itemType == LANVAREX.MarketyType.Jewel)
        {
                // The store product is chosen from the jewel amount. For example, an entry set up
                // with amount 154 buys product_003. An amount outside these six leaves
                // itemProductCode as the product_code passed to SetCashShopItem.
                switch (itemAmount)
                {
                    case 42:
                        itemProductCode = "product_001";
                        break;
                    case 70:
                        itemProductCode = "product_002";
                        break;
                    case 154:
                        itemProductCode = "product_003";
                        break;
                    case 322:
                        itemProductCode = "product_004";
                        break;
                    case 840:
                        itemProductCode = "product_005";
                        break;
                    case 1820:
                        itemProductCode = "product_006";
                        break;
                }
            // Billing is switched on before the purchase request. The store result arrives in
            // AndroidProductPurchaseComplete.
            InAppBillingManager.instance.SetBillingSystem(true);
            InAppBillingManager.instance.ProductPurchase(itemProductCode, AndroidProductPurchaseComplete);
        }
        else
        {
            NetworkTableController.instance.MarketBuyItem(itemType, itemProductCode, MarketCallBack);
        }
    }

    /// <summary>
    /// Hides the loading panel whether or not the store purchase succeeded; a failed purchase does
    /// nothing more. On success, the purchase's originalJson and signature are sent with
    /// itemProductCode for server receipt verification.
    /// </summary>
    private void AndroidProductPurchaseComplete(bool isResult, GooglePurchase result)
    {
        UnitySingleton<UIManager>.instance.LoadingPanelHide();
        if (isResult)
        {
            NetworkTableController.instance.MarketBuyGooglePlaySore(itemProductCode, result.originalJson, result.signature, ReceiptVerifyCallBack);
        }
    }

    /// <summary>
    /// On RET_OK, a jewel purchase records a per-product flag under JewelFirstBuyComfirm formatted
    /// with itemProductCode and hides the first-buy badge. SetCashShopItem reads a key built the
    /// same way from its product_code argument.
    /// </summary>
    private void ReceiptVerifyCallBack(string ret_code, string data)
    {
        if (ret_code=="RET_OK")
        {
            if (itemType == LANVAREX.MarketyType.Jewel)
            {
                CustomPlayerPrefs.SetBool(string.Format(LANVAREX.DataKey.JewelFirstBuyComfirm, itemProductCode), true);
                itemJewelFirstBuyIcon.gameObject.SetActive(false);
            }
            UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.SINGLE,
               (VoidDelegate)ProductPurchaseOk,
               null,
               13001511,
               13001512,
               string.Empty,
               string.Empty);
        }
        else
        {
            // Error reasons are matched as substrings of data, in this order, and only the first
            // match shows a popup. Data that matches none of them shows nothing.
            if (data.Contains("E_NOT_PRODUCT"))
            {
                UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.SINGLE,
                    (VoidDelegate)ProductPurchaseOk,
                    null,
                    string.Empty,
                   UnitySingleton<DataManager>.instance.GetText(13001513),
                   string.Empty,
                   string.Empty);
            }
            else if (data.Contains("E_SIGNATURE"))
            {
                UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.SINGLE,
                    (VoidDelegate)ProductPurchaseOk,
                    null,
                    string.Empty,
                   UnitySingleton<DataManager>.instance.GetText(13001514),
                   string.Empty,
                   string.Empty);
            }
            else if (data.Contains("E_BUY_OVER"))
            {
                UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.SINGLE,
                    (VoidDelegate)ProductPurchaseOk,
                    null,
                    string.Empty,
                   UnitySingleton<DataManager>.instance.GetText(13001515),
                   string.Empty,
                   string.Empty);
            }
            else if (data.Contains("E_MARKET_RECEIPT"))
            {
                UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.SINGLE,
                    (VoidDelegate)ProductPurchaseOk,
                    null,
                    string.Empty,
                     UnitySingleton<DataManager>.instance.GetText(13001516),
                   string.Empty,
                    string.Empty);
            }
        }
    }

    /// <summary>
    /// Closing any receipt popup hides the loading panel again.
    /// </summary>
    private void ProductPurchaseOk(GameObject go)
    {
        UnitySingleton<UIManager>.instance.LoadingPanelHide();
    }

    /// <summary>
    /// Cancelling a buy confirmation changes no state, so the entry can simply be pressed again.
    /// </summary>
    public void ItemBuyCancel(GameObject go)
    {

    }

    /// <summary>
    /// Server reply to a non-jewel purchase. Every successful type ends with the same single-button
    /// success popup.
    /// </summary>
    private void MarketCallBack(string ret_code, string data)
    {
        if (ret_code == "RET_OK")
        {
            // A bought character switches to the same completed state that SetCashShopItem builds
            // when isCharacterBuy is true. Releasing the listener makes further clicks do nothing.
            // The cash panel is told which product was bought, and the message list is refreshed.
            if (itemType == LANVAREX.MarketyType.Character)
            {
                buyRoot.SetActive(false);
                characterBuyCompleteRoot.SetActive(true);
                UIEventListener.ReleaseListener(buyButton);
                Singleton<LobbyController>.instance.GETCashPanel.CharacterBuyComplete(itemProductCode);
                Singleton<NetworkTableController>.instance.UserMessageList(UserMessageListCallBack);
            }

            UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.SINGLE,
                   (VoidDelegate)ErrorOk,
                   null,
                   0,
                    13001361,
                   string.Empty,
                   string.Empty);
        }
        else
        {
            // Failure substrings are checked in order. The three max-limit errors share one
            // message, and data that matches no listed reason shows no popup.
            if (data.Contains("E_MAX_MONEY"))
            {
                UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.SINGLE,
                    (VoidDelegate)ErrorOk,
                    null,
                    0,
                    13001360,
                    string.Empty,
                    string.Empty);
            }

            else if (data.Contains("E_MAX_STAGE_COIN"))
            {
                UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.SINGLE,
                    (VoidDelegate)ErrorOk,
                    null,
                    0,
                    13001360,
                    string.Empty,
                    string.Empty);
            }

            else if (data.Contains("E_MAX_UP_STONE"))
            {
                UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.SINGLE,
                    (VoidDelegate)ErrorOk,
                    null,
                    0,
                    13001360,
                    string.Empty,
                    string.Empty);
            }

            else if (data.Contains("E_CASH_LACK"))
            {
                // Lack of cash is the one error that offers a second choice: confirming jumps to
                // the jewel shop through GoJewelCashShopOk.
                UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.DOUBLE,
                    (VoidDelegate)GoJewelCashShopOk,
                    (VoidDelegate)GoCachShopCancel,
                13100100,
                13000014,
                string.Empty,
                    string.Empty);
            }

            else if (data.Contains("E_NOT_PRODUCT"))
            {
                UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.SINGLE,
                    (VoidDelegate)ErrorOk,
                    null,
                    0,
                    13001332,
                    string.Empty,
                    string.Empty);
            }

            else if (data.Contains("E_MAX_INVEN"))
            {
                UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.SINGLE,
                    (VoidDelegate)ErrorOk,
                    null,
                    0,
                    13000108,
                    string.Empty,
                    string.Empty);
            }
        }
    }

    private void GoJewelCashShopOk(GameObject go)
    {
        // Opens the cash shop with the JEWEL item type, passing false as the second argument.
        Singleton<LobbyController>.instance.OpenCashShop(LANVAREX.MarketItemType.JEWEL, false);
    }

    private void GoCachShopCancel(GameObject go)
    {

    }

    private void ErrorOk(GameObject go)
    {

    }

    /// <summary>
    /// Runs after a character purchase. It scans the refreshed messages, and the first one whose
    /// state is "0" sets the new-message key and lights the postbox mark, then the loop stops. With
    /// no such message nothing is changed, so a mark that is already lit stays lit.
    /// </summary>
    private void UserMessageListCallBack(string ret_code, string data)
    {
        if (ret_code == "RET_OK")
        {
            // GetMessages is called for the bound on every pass and again for the element, so each
            // iteration reads the helper's current list.
            for (int i = 0; i < UnitySingleton<NetworkTableHelper>.instance.GetMessages().Count; ++i)
            {
                NetworkPacketProtocol.CMessageList netMessage = UnitySingleton<NetworkTableHelper>.instance.GetMessages()[i];
                if (netMessage.state == "0")
                {
                    UnitySingleton<NewMarkController>.instance.SetNewMarkKey(LANVAREX.DataKey.MsgNew, true);
                    UnitySingleton<NewMarkController>.instance.NewMark(NewMarkController.NewMarkType.POSTBOX, true);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Sets the first-buy badge sprite by language: English and Korean each get their own name, and
    /// any other language leaves spriteName empty. Deactivating only hides the badge and leaves any
    /// tween already on it in place.
    /// </summary>
    public void SetFirstJewelIconActivate(bool isActivate)
    {
        string icon = string.Empty;

        switch (UnitySingleton<CountryController>.instance.Language)
        {
            case CountryController.LanguageType.ENGLISH:
                icon = "label_bonus_en";
                break;
            case CountryController.LanguageType.KOREAN:
                icon = "label_bonus";
                break;
        }

        itemJewelFirstBuyIcon.spriteName = icon;

        if (isActivate)
        {
            // The existing TweenScale is reused when present, so repeated activations do not stack
            // extra components.
            TweenScale tween = (itemJewelFirstBuyIcon.GetComponent<TweenScale>()) ? itemJewelFirstBuyIcon.GetComponent<TweenScale>() : itemJewelFirstBuyIcon.gameObject.AddComponent<TweenScale>();
            tween.style = UITweener.Style.PingPong;
            // The tween is set to ping-pong and passed Vector3.one, Vector3.one * 1.3f and 0.5f.
            NGUIHelper.SetTweenScale(tween, Vector3.one, Vector3.one * 1.3f, 0.5f);
        }

        itemJewelFirstBuyIcon.gameObject.SetActive(isActivate);
    }

    /// <summary>
    /// Configures the entry and has to run before it is clicked. It stores the type and amount,
    /// then each branch decides which roots (ads, buy, character complete) and labels are visible
    /// and which handler buyButton gets. The sale sprite and saleBuyRoot are hidden in every
    /// branch. The icon, name, amount text and product code are filled after the switch for every
    /// type.
    /// </summary>
    public void SetCashShopItem(LANVAREX.MarketyType type, string iconName, string name, int amount, string bonus, string price, string product_code, bool isCharacterBuy = false)
    {
        itemType = type;
        itemAmount = amount;

        switch (itemType)
        {
            // Advertising entries show no price and leave itemPrice unchanged. The countdown
            // starts at once, with an argument chosen by product code that AdvertisingCallBack
            // later reuses. Any other product code gets neither a name nor a timer.
            case LANVAREX.MarketyType.Advertising:
                saleSprite.gameObject.SetActive(false);
                adsRoot.SetActive(true);
                saleBuyRoot.SetActive(false);
                buyRoot.SetActive(false);
                characterBuyCompleteRoot.SetActive(false);
                itemAmountLabel.gameObject.SetActive(true);
                itemBonusInfoLabel.gameObject.SetActive(false);

                // Assigning onClick replaces any earlier handler, so reusing the entry for a
                // different type does not leave ItemBuy attached.
                UIEventListener.Get(buyButton).onClick = ItemAdvertising;

                if (product_code == "stage_coin_005")
                {
                    advertisingName.text = UnitySingleton<DataManager>.instance.GetText(13001551);
                    UnitySingleton<UnityAdsController>.instance.RunTimer("3", advertisingName, advertisingRemainTime);
                }
                else if(product_code == "up_stone_005")
                {
                    advertisingName.text = UnitySingleton<DataManager>.instance.GetText(15000028);
                    UnitySingleton<UnityAdsController>.instance.RunTimer("5", advertisingName, advertisingRemainTime);
                }
                break;
            case LANVAREX.MarketyType.Character:
                saleSprite.gameObject.SetActive(false);
                adsRoot.SetActive(false);
                saleBuyRoot.SetActive(false);
                // isCharacterBuy picks the completed state up front, matching what MarketCallBack
                // does after a successful character purchase.
                if(isCharacterBuy)
                {
                    buyRoot.SetActive(false);
                    characterBuyCompleteRoot.SetActive(true);
                    UIEventListener.ReleaseListener(buyButton);
                }
                else
                {
                    buyRoot.SetActive(true);
                    characterBuyCompleteRoot.SetActive(false);
                    UIEventListener.Get(buyButton).onClick = ItemBuy;
                }               
                itemAmountLabel.gameObject.SetActive(false);
                itemBonusInfoLabel.gameObject.SetActive(false);

                itemPrice = price;
                itemPriceLabel.text = itemPrice;
                // Same price offset as the non-jewel layout in the default branch: 20 units right
                // and 126 down, with the jewel icon shown beside it.
                itemPriceLabel.transform.localPosition = (Vector3.right * 20) + (Vector3.up * -126);
                itemPriceLabel.gameObject.SetActive(true);
                buyButtonItemIcon.spriteName = "image_jewel";
                buyButtonItemIcon.gameObject.SetActive(true);

                // The icon size is set explicitly to 27 by 28 in both price layouts.
                buyButtonItemIcon.width = 27;
                buyButtonItemIcon.height = 28;
                break;
            default:
                adsRoot.SetActive(false);
                saleSprite.gameObject.SetActive(false);
                saleBuyRoot.SetActive(false);
                buyRoot.SetActive(true);
                characterBuyCompleteRoot.SetActive(false);
                itemAmountLabel.gameObject.SetActive(true);
                itemBonusInfoLabel.gameObject.SetActive(true);
                // A bonus of exactly "0" is shown as an empty label; any other string is shown as
                // given.
                itemBonusInfoLabel.text = (bonus == "0") ? string.Empty : bonus;

                UIEventListener.Get(buyButton).onClick = ItemBuy;

                if (type == LANVAREX.MarketyType.Jewel)
                {
                    // The first-buy badge stays visible until the flag written by
                    // ReceiptVerifyCallBack exists for this product_code.
                    if (!CustomPlayerPrefs.GetBoolData(string.Format(LANVAREX.DataKey.JewelFirstBuyComfirm, product_code)))
                    {
                        itemJewelFirstBuyIcon.gameObject.SetActive(true);
                    }
                    else
                    {
                        itemJewelFirstBuyIcon.gameObject.SetActive(false);
                    }
                    // Jewels are priced in real currency on their own label, so the price is
                    // centred and the jewel icon is hidden.
                    itemPriceLabel.transform.localPosition = (Vector3.right * 0) + (Vector3.up * -126);
                    buyButtonItemIcon.gameObject.SetActive(false);
                }
                else
                {
                    itemPriceLabel.transform.localPosition = (Vector3.right * 20) + (Vector3.up * -126);
                    buyButtonItemIcon.spriteName = "image_jewel";
                    buyButtonItemIcon.gameObject.SetActive(true);
                }

                itemPrice = price;
                itemPriceLabel.text = itemPrice;
                itemPriceLabel.gameObject.SetActive(true);
                buyButtonItemIcon.width = 27;
                buyButtonItemIcon.height = 28;
                break;
        }


        // MakePixelPerfect runs after the sprite change, so the icon takes the new sprite's native
        // size.
        itemIcon.spriteName = iconName;
        itemIcon.MakePixelPerfect();
        itemNameLabel.text = name;
        // Money amounts are formatted by NGUIHelper.ReturnNumberAddComma. Every other type shows
        // the raw number followed by GetText(13001412); for example, an amount of 42 is shown as
        // 42 with that text appended.
        if (itemType == LANVAREX.MarketyType.Money)
        {
            itemAmountLabel.text = NGUIHelper.ReturnNumberAddComma(amount);
        }
        else
        {
            itemAmountLabel.text = string.Format("{0}{1}", amount, UnitySingleton<DataManager>.instance.GetText(13001412));
        }
        // Set last, after the branches above have read the product_code parameter directly.
        // ItemBuyOk may overwrite it later for jewels.
        itemProductCode = product_code;
    }
}
