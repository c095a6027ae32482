/*
 * Drives one booster entry in the lobby booster panel. SetBoostAds or SetBoostItem stores
 * productCode and lays out the labels, and SetBuyPossible gates clicks. A click shows a
 * confirmation popup. Confirming "buff_00" plays an ad and then asks the server to charge coins,
 * while "buff_01" and "buff_02" send a server purchase. Either success path activates the buff
 * through the lobby's characterBoosterController, hides the jewel icons on packages 1 and 2, and
 * sets the static UICharacterBoosterPanel.remainTime and buyComplete that the panel reads. A setup
 * method must run before any click, because until then productCode is null and no switch case
 * matches.
 */
using UnityEngine;
using System;
using System.Linq;

public class CharacterBoosterItem : MonoBehaviour
{
    public UILabel boostNameLabel;
    public GameObject buyButton;
    public UILabel boostPriceOrAdsLabel;
    public UILabel boostUnderLabel;
    public UISprite boostJewelImage;
    /// <summary>
    /// Set only by SetBoostAds and SetBoostItem. It selects every switch branch below and is the
    /// code sent to the server and the timer.
    /// </summary>
    private string productCode;
    /// <summary>
    /// Defaults to false, so until SetBuyPossible(true) is called a click shows only the
    /// single-button notice and buys nothing.
    /// </summary>
    private bool isPossibleTimer;
    
    void Start()
    {
        UIEventListener.Get(buyButton).onClick = BoosterBuy;
    }

    void BoosterBuy(GameObject go)
    {
        // Blocked clicks stop here with a notice, before any product branch is chosen.
        if (isPossibleTimer == false)
        {
            UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.SINGLE, Ok, null, 0, 13000016, string.Empty, string.Empty);
            return;
        }

        // Each known code gets the same two-button confirmation, differing only in the body text
        // ID. Any other code, including null, shows nothing.
        switch (productCode)
        {
            case "buff_00":
                UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.DOUBLE, BuyOk, BuyCancel, 13001556, 13001552, string.Empty, string.Empty);
                break;
            case "buff_01":
                UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.DOUBLE, BuyOk, BuyCancel, 13001556, 13000017, string.Empty, string.Empty);
                break;
            case "buff_02":
                UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.DOUBLE, BuyOk, BuyCancel, 13001556, 13000018, string.Empty, string.Empty);
                break;
        }
    }

    void BuyOk(GameObject go)
    {
        // "buff_00" skips the server purchase and goes straight to BoostBuyComplete, which plays
        // an ad. The other codes finish in CharacterBoosterBuyCallBack.
        if (productCode == "buff_00")
            BoostBuyComplete();
        else
            Singleton<NetworkTableController>.instance.UserCharacterBoosterBuy(productCode, CharacterBoosterBuyCallBack);
    }
    
    void BuyCancel(GameObject go)
    {
        
    }
    
    void Ok(GameObject go)
    {
        
    }

    /// <summary>
    /// On "RET_OK" this shows the success popup and then applies the booster. Otherwise data is
    /// checked by substring in the order written, and the first match picks the popup. An error
    /// matching none of them shows nothing.
    /// </summary>
    void CharacterBoosterBuyCallBack(string ret_code, string data)
    {
        if (ret_code == "RET_OK")
        {
            UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.SINGLE, Ok, null, 0, 13001361, string.Empty, string.Empty);
            BoostBuyComplete();
        }
        else
        {
            if (data.Contains("E_NOT_PRODUCT"))
            {
                UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.SINGLE, Ok, null, 0, 13001332, string.Empty, string.Empty);
                return;
            }
            else if (data.Contains("E_HAVE_BOOSTER"))
            {
                UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.SINGLE, Ok, null, 0, 13000016, string.Empty, string.Empty);
                return;
            }
            else if (data.Contains("E_CASH_LACK"))
            {
                // Each shortage error offers a two-button popup whose confirm opens the cash shop
                // tab for the missing currency.
                UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.DOUBLE, GoJewelCashShopOk, GoCachShopCancel, 13100100, 13000048, string.Empty, string.Empty);
                return;
            }
            else if (data.Contains("E_MONEY_LACK"))
            {
                UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.DOUBLE, GoMoneyCashShopOk, GoCachShopCancel, 13000054, 13000013, string.Empty, string.Empty);
                return;
            }
            else if (data.Contains("E_UP_STONE_LACK"))
            {
                UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.DOUBLE, GoUpStoneCashShopOk, GoCachShopCancel, 13005100, 13000102, string.Empty, string.Empty);
                return;
            }

        }
    }

    void GoJewelCashShopOk(GameObject go)
    {
        Singleton<LobbyController>.instance.OpenCashShop(LANVAREX.MarketItemType.JEWEL);
    }

    void GoMoneyCashShopOk(GameObject go)
    {
        Singleton<LobbyController>.instance.OpenCashShop(LANVAREX.MarketItemType.MONEY);
    }

    void GoUpStoneCashShopOk(GameObject go)
    {
        Singleton<LobbyController>.instance.OpenCashShop(LANVAREX.MarketItemType.UPSTONE);
    }

    void GoCachShopCancel(GameObject go)
    {
        
    }

    public void StartTimer(int remainTime)
    {
        // Passes the same label that shows the price or ad text, keyed by this entry's
        // productCode.
        UnitySingleton<TimerController>.instance.StartTimer(productCode, boostPriceOrAdsLabel, remainTime, LANVAREX.TimerItemType.BOOSTER);
    }

    /// <summary>
    /// Ad and paid boosters diverge here. "buff_00" only starts an ad, and its effects are applied
    /// later in AdsGoodsFlushComplete. Paid codes are applied immediately.
    /// </summary>
    private void BoostBuyComplete()
    {
        switch (productCode)
        {
            case "buff_00":
                UnitySingleton<UnityAdsController>.instance.ShowAdvertising(AdvertisingComplete);
                break;
            case "buff_01":
            case "buff_02":
                // Records the active paid booster so it can be read back from prefs. The ad path
                // writes "Null" to the same key instead.
                CustomPlayerPrefs.SetStringData(LANVAREX.DataKey.UsingBoosterCode, productCode);
                Singleton<LobbyController>.instance.GETLobbyPanel.characterBoosterController.SetBoosterActivate(true);
                Singleton<LobbyController>.instance.GETLobbyPanel.characterBoosterController.SetBuff(productCode);

                {
                    UICharacterBoosterPanel characterBoosterPanel = Singleton<LobbyController>.instance.GETLobbyPanel.characterBoosterPanel;

                    if (characterBoosterPanel)
                    {
                        // The package array must have at least three entries. Each label gets x =
                        // 0 and y = -127.5, the centred layout SetBoostItem uses for the BUY
                        // state.
                        characterBoosterPanel.characterBoosterPackages[1].boostPriceOrAdsLabel.transform.localPosition = Vector3.zero + Vector3.up * -127.5f;
                        characterBoosterPanel.characterBoosterPackages[1].boostJewelImage.gameObject.SetActive(false);

                        characterBoosterPanel.characterBoosterPackages[2].boostPriceOrAdsLabel.transform.localPosition = Vector3.zero + Vector3.up * -127.5f;
                        characterBoosterPanel.characterBoosterPackages[2].boostJewelImage.gameObject.SetActive(false);
                    }
                }

                NetworkPacketProtocol.CCharacterBooster characterBooster = UnitySingleton<NetworkTableHelper>.instance.GetCharacterBooster();
                // remain_time arrives as a string. int.Parse throws if it is not numeric.
                int remainTime = int.Parse(characterBooster.remain_time);
                // Turns the relative time into an absolute end stamp. For example, a server stamp
                // of 5000 plus a remain_time of 600 stores 5600.
                UICharacterBoosterPanel.remainTime = int.Parse(UtilManager.ReturnServerTimeStamp().ToString()) + remainTime;
                UICharacterBoosterPanel.buyComplete = true;

                UnitySingleton<DataManager>.instance.GETBoostType = LANVAREX.BoostType.BUY;
                break;
        }
    }
    
    void AdvertisingComplete(AdsCallBackType isResult)
    {
        // Resets the time scale to 1 before handling any result.
        Time.timeScale = 1f;
        
        switch (isResult)
        {
            case AdsCallBackType.FINISHED:
                // Only a fully watched ad reaches the server. The booster is applied after the
                // coin charge returns.
                CustomPlayerPrefs.SetStringData(LANVAREX.DataKey.UsingBoosterCode, "Null");
                Singleton<NetworkTableController>.instance.UserChargeCoin(AdsGoodsFlushComplete);
                break;
            
            case AdsCallBackType.NOFINISHED:
                // NOFINISHED, READYING and SHOWING all show the same notice, and nothing is
                // granted.
                UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.SINGLE, AdsOk, null, 0, 13001521, string.Empty, string.Empty);
                break;
            
            case AdsCallBackType.READYING:
                UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.SINGLE, AdsOk, null, 0, 13001521, string.Empty, string.Empty);
                break;
            
            case AdsCallBackType.SHOWING:
                UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.SINGLE, AdsOk, null, 0, 13001521, string.Empty, string.Empty);
                break;
        }
    }

    void AdsOk(GameObject go)
    {
        
    }

    /// <summary>
    /// Applies the ad booster once the server confirms. It repeats the paid path's layout and
    /// activation, but the end time is a fixed offset from the server stamp rather than a
    /// server-sent remaining time.
    /// </summary>
    void AdsGoodsFlushComplete(string ret_code, string data)
    {
        if (ret_code == "RET_OK")
        {
            UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.SINGLE, Ok, null, 0, 13001361, string.Empty, string.Empty);
            
            {
                UICharacterBoosterPanel characterBoosterPanel = Singleton<LobbyController>.instance.GETLobbyPanel.characterBoosterPanel;

                if (characterBoosterPanel)
                {
                    characterBoosterPanel.characterBoosterPackages[1].boostPriceOrAdsLabel.transform.localPosition = Vector3.zero + Vector3.up * -127.5f;
                    characterBoosterPanel.characterBoosterPackages[1].boostJewelImage.gameObject.SetActive(false);

                    characterBoosterPanel.characterBoosterPackages[2].boostPriceOrAdsLabel.transform.localPosition = Vector3.zero + Vector3.up * -127.5f;
                    characterBoosterPanel.characterBoosterPackages[2].boostJewelImage.gameObject.SetActive(false);
                }
            }

            Singleton<LobbyController>.instance.GETLobbyPanel.characterBoosterController.SetBoosterActivate(true);
            Singleton<LobbyController>.instance.GETLobbyPanel.characterBoosterController.SetBuff(productCode);
            // Stores the server stamp plus 1800, so a stamp of 5000 stores 6800.
            CustomPlayerPrefs.SetIntData(
                LANVAREX.DataKey.FreeBoosterAdvertisingTimeStamp,
                int.Parse(UtilManager.ReturnServerTimeStamp().ToString()) + 1800
                );
            // Lays out this entry the same centred way as packages 1 and 2.
            boostJewelImage.gameObject.SetActive(false);
            boostPriceOrAdsLabel.transform.localPosition = Vector3.zero + Vector3.up * -127.5f;
            // Read back from prefs, so the panel's end stamp equals the value just stored.
            UICharacterBoosterPanel.remainTime = CustomPlayerPrefs.GetIntData(LANVAREX.DataKey.FreeBoosterAdvertisingTimeStamp);
            UICharacterBoosterPanel.buyComplete = true;

            UnitySingleton<DataManager>.instance.GETBoostType = LANVAREX.BoostType.ADS;
        }
        else
        {
            // Only an exact "E_NO_USER" is handled; any other failure shows nothing.
            if (data == "E_NO_USER")
            {
                UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.SINGLE, NoCharacter, null, 0, 13000103, string.Empty, string.Empty);
            }
        }
    }
    
    void NoCharacter(GameObject go)
    {
        UnitySingleton<UIStateManager>.instance.ActionEvent(UIStateManager.UI_ACTION.ACTION_NEXT_TITLE);
    }

    public void SetBuyPossible(bool isPossible)
    {
        isPossibleTimer = isPossible;
    }
    
    /// <summary>
    /// Configures the ad entry: the jewel is hidden, the label is centred with the ad text, and the
    /// bottom label gets the ad text ID.
    /// </summary>
    public void SetBoostAds(string code, string name, int remainTime)
    {
        boostJewelImage.gameObject.SetActive(false);
        boostPriceOrAdsLabel.text = UnitySingleton<DataManager>.instance.GetText(13000019);
        boostPriceOrAdsLabel.transform.localPosition = Vector3.zero + Vector3.up * -127.5f;
        productCode = code;
        boostNameLabel.text = name;
        boostUnderLabel.text = UnitySingleton<DataManager>.instance.GetText(13000021);
    }
    
    /// <summary>
    /// BUY hides the jewel and centres the label, leaving its text unchanged. BUY_POSSIBLE shows
    /// the jewel, writes the price, and shifts the label 20 right. Any other state leaves the
    /// visuals as they were, but code, name and the bottom text are still set.
    /// </summary>
    public void SetBoostItem(LANVAREX.BoostState boostState, string code, string name, int priceOrRemainTime)
    {
        if (boostState == LANVAREX.BoostState.BUY)
        {
            boostJewelImage.gameObject.SetActive(false);
            boostPriceOrAdsLabel.transform.localPosition = Vector3.zero + Vector3.up * -127.5f;
        }
        else if (boostState == LANVAREX.BoostState.BUY_POSSIBLE)
        {
            boostJewelImage.gameObject.SetActive(true);
            boostPriceOrAdsLabel.text = priceOrRemainTime.ToString();
            boostPriceOrAdsLabel.transform.localPosition = Vector3.right * 20f + Vector3.up * -127.5f;
        }

        productCode = code;
        boostNameLabel.text = name;
        boostUnderLabel.text = UnitySingleton<DataManager>.instance.GetText(13000022);
    }
}
