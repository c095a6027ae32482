/*
 * Drives one pet entry in the pet shop. SetItem fills productCode, icon, name and price.
 * SetPetButtonType shows exactly one of the buy, equip or equipped roots and binds its click.
 * SetLevel shows the level and stats, caches petInfo, and picks the level-up button state. Buy,
 * equip/unequip and level-up each send a NetworkTableController request and handle the reply in a
 * callback, and successful buys and changes refresh the shop through PetShopSetting and
 * SetEquipAction. Level-up chance bonuses are kept in prefs keyed per productCode. SetItem should
 * run before SetLevel, which reads productCode, and SetPetButtonType before SetLevel, which reads
 * petBuyRoot.activeSelf.
 */
using UnityEngine;

public class PetShopItem : MonoBehaviour {

    public UILabel petName;
    public UISprite petIcon;
    public UILabel petAttackStat;
    public GameObject petBuyRoot;
    public UILabel petBuyPrice;
    public GameObject petEquipRoot;
    public UILabel petEquipLabel;
    public GameObject petEquippedRoot;
    public UILabel petEquippedLabel;
    public UISprite petLevelUpButton;
    public UILabel petLevel;
    /// <summary>
    /// Set only by SetItem. Every prefs key and server request in this entry is built from it.
    /// </summary>
    private string productCode;
    /// <summary>
    /// Starts empty and is replaced in SetLevel. The level-up popup and the result panel read its
    /// probability, costs, icon, grade and level.
    /// </summary>
    private LANVAREX.PetStatInfo petInfo = new LANVAREX.PetStatInfo();

    /// <summary>
    /// Read-only access to the code set by SetItem.
    /// </summary>
    public string GETProductCode { get { return productCode; } }    

    void OnEnable()
    {
        // Reapplied on every enable, so the button texts follow the current language data.
        UnitySingleton<DataManager>.instance.SetText(petEquipLabel, 13000209);          //"장착하기"
        UnitySingleton<DataManager>.instance.SetText(petEquippedLabel, 15000048);       //"장착중"
    }

    void Awake()
    {

    }

    /// <summary>
    /// Besides toggling visibility, this releases the listeners on the two hidden roots so a reused
    /// entry cannot fire a stale handler. An enum value not listed changes nothing.
    /// </summary>
    public void SetPetButtonType(LANVAREX.PetBuyType petBuyType)
    {
        switch(petBuyType)
        {
            case LANVAREX.PetBuyType.BUY:
                petBuyRoot.SetActive(true);
                UIEventListener.ReleaseListener(petEquipRoot);
                UIEventListener.ReleaseListener(petEquippedRoot);
                UIEventListener.Get(petBuyRoot).onClick = PetBuy;
                petEquipRoot.SetActive(false);
                petEquippedRoot.SetActive(false);
                break;

            case LANVAREX.PetBuyType.EQUIP:
                petBuyRoot.SetActive(false);
                petEquipRoot.SetActive(true);
                UIEventListener.ReleaseListener(petBuyRoot);
                UIEventListener.ReleaseListener(petEquippedRoot);
                UIEventListener.Get(petEquipRoot).onClick = PetEquip;
                petEquippedRoot.SetActive(false);
                break;

            case LANVAREX.PetBuyType.EQUIPPED:
                petBuyRoot.SetActive(false);
                petEquipRoot.SetActive(false);
                UIEventListener.ReleaseListener(petBuyRoot);
                UIEventListener.ReleaseListener(petEquipRoot);
                // Unequip sends the same PetChange request as equip. The server call decides the
                // outcome, and both share PetChangeCallBack.
                UIEventListener.Get(petEquippedRoot).onClick = PetUnEquip;
                petEquippedRoot.SetActive(true);
                break;
        }
    }

    /// <summary>
    /// Only NO_MAX_POSSIBLE binds a click. NO_MAX_IMPOSSIBLE looks the same but releases the
    /// listener, and MAX also swaps the sprite and hides the level text.
    /// </summary>
    public void SetPetLevelButtonType(LANVAREX.PetLevelType petLevelType)
    {
        switch (petLevelType)
        {
            case LANVAREX.PetLevelType.NO_MAX_IMPOSSIBLE:
                petLevel.gameObject.SetActive(true);
                petLevelUpButton.spriteName = "petLV_yellow";
                UIEventListener.ReleaseListener(petLevelUpButton.gameObject);
                break;
            case LANVAREX.PetLevelType.NO_MAX_POSSIBLE:
                petLevel.gameObject.SetActive(true);
                petLevelUpButton.spriteName = "petLV_yellow";
                UIEventListener.Get(petLevelUpButton.gameObject).onClick = LevelUpButtonClicked;
                break;
            case LANVAREX.PetLevelType.MAX:
                petLevel.gameObject.SetActive(false);
                petLevelUpButton.spriteName = "petLV_max";
                UIEventListener.ReleaseListener(petLevelUpButton.gameObject);
                break;
        }
    }

    public void SetItem(string code, int price)
    {
        productCode = code;
        // Icon and name are looked up by code, so productCode is assigned first.
        petIcon.spriteName = UnitySingleton<DataManager>.instance.GetPetIcon(productCode);
        petBuyPrice.text = price.ToString();
        petName.text = UnitySingleton<DataManager>.instance.GetPetName(productCode);
    }

    public void SetLevel(string level)
    {
        petLevel.text = string.Format("Lv. {0}", level);
        // level must be numeric text; Int32.Parse throws otherwise.
        int petLevelValue = System.Int32.Parse(level);
        petAttackStat.text = UnitySingleton<DataManager>.instance.GetPetStatInfo(productCode, petLevelValue);
        petInfo = UnitySingleton<DataManager>.instance.GetPetInfo(productCode, petLevelValue);

        // Level 10 or more is treated as max. For example, "3" with the buy root still showing
        // (pet not owned) gets a yellow button that cannot be clicked, while "3" after purchase
        // gets a clickable one.
        if (petLevelValue >= 10)
        {
            SetPetLevelButtonType(LANVAREX.PetLevelType.MAX);
        }
        else
        {
            if (petBuyRoot.activeSelf)
                SetPetLevelButtonType(LANVAREX.PetLevelType.NO_MAX_IMPOSSIBLE);
            else
                SetPetLevelButtonType(LANVAREX.PetLevelType.NO_MAX_POSSIBLE);
        }
    }

    void PetBuy(GameObject go)
    {
        // The confirmation shows the price text next to a jewel image, and the pet's name is
        // formatted into the message.
        UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.DOUBLE, BuyOk, null, string.Empty, string.Format(UnitySingleton<DataManager>.instance.GetText(15000054), petName.text), "image_jewel", petBuyPrice.text);
    }

    void BuyOk(GameObject go)
    {
        Singleton<NetworkTableController>.instance.PetBuy(productCode, PetBuyCallBack);
    }

    /// <summary>
    /// Failures are matched by exact string, and any value not listed shows nothing.
    /// </summary>
    void PetBuyCallBack(string ret_code, string data)
    {
        if (ret_code == "RET_OK")
        {
            UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.SINGLE, null, null, 0, 15000052, string.Empty, string.Empty);         //"펫등록"
            Singleton<LobbyController>.instance.GETLobbyPanel.PetShopSetting();
            Singleton<LobbyController>.instance.GETPetShopPanel.SetEquipAction();
            // Refreshes the shop, then makes this entry's level-up button clickable right away,
            // since the pet is now owned.
            SetPetLevelButtonType(LANVAREX.PetLevelType.NO_MAX_POSSIBLE);
        }
        else
        {
            if (data == "E_INVALID_SESSION")
            {
                // Confirming this popup quits the application.
                UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.SINGLE, InvalideSessionErrorOk, null, 13100022, 13100024, string.Empty, string.Empty);
                return;
            }
            else if (data == "E_NOT_PRODUCT")
            {
                UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.SINGLE, ErrorOk, null, 0, 13001332, string.Empty, string.Empty);
                return;
            }
            else if (data == "E_HAVE_PET")
            {
                UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.SINGLE, ErrorOk, null, 0, 15000051, string.Empty, string.Empty);
                return;
            }
            else if (data == "E_CASH_LACK")
            {
                UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.DOUBLE, GoJewelCashShopOk, GoCashShopCancel, 13100100, 13000048, string.Empty, string.Empty);
                return;
            }

        }
    }

    void PetEquip(GameObject go)
    {
        // Equip and unequip both send PetChange with this code.
        Singleton<NetworkTableController>.instance.PetChange(productCode, PetChangeCallBack);
    }

    /// <summary>
    /// Shared by equip and unequip. Success only refreshes the shop, and unlisted errors show
    /// nothing.
    /// </summary>
    void PetChangeCallBack(string ret_code, string data)
    {
        if (ret_code == "RET_OK")
        {
            Singleton<LobbyController>.instance.GETLobbyPanel.PetShopSetting();
            Singleton<LobbyController>.instance.GETPetShopPanel.SetEquipAction();
        }
        else
        {
            if (data == "E_INVALID_SESSION")
            {
                UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.SINGLE, InvalideSessionErrorOk, null, 13100022, 13100024, string.Empty, string.Empty);
                return;
            }
            else if (data == "E_NOT_PET")
            {
                UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.SINGLE, ErrorOk, null, 0, 13000112, string.Empty, string.Empty);
                return;
            }
        }
    }

    public void PetUnEquip(GameObject go)
    {
        Singleton<NetworkTableController>.instance.PetChange(productCode, PetChangeCallBack);
    }

    private void LevelUpButtonClicked(GameObject go)
    {
        //레벨업과 팝업은 동시에 불가능
        if (UnitySingleton<UIManager>.instance.GetActivePanel(UI_PANEL.INVENTORY_POPUP_PANEL))
        {
            return;
        }

        // The returned panel may be null or of another type, so both checks below guard before
        // use.
        UIPanelBase inventoryPopupPanel = UnitySingleton<UIManager>.instance.ShowPanel(UI_PANEL.INVENTORY_POPUP_PANEL, false);

        if (inventoryPopupPanel)
        {
            UIInventoryPopupPanel myInventoryPopupPanel = inventoryPopupPanel as UIInventoryPopupPanel;

            if (myInventoryPopupPanel)
            {
                int ItemdisplayUpgradeProb = CustomPlayerPrefs.GetIntData(string.Format(LANVAREX.DataKey.UpgradeItem, productCode));
				int itemDisplayUpgradeAdsProv = CustomPlayerPrefs.GetIntData(string.Format(LANVAREX.DataKey.UpgradeAdsItem, productCode));
				// Chance = ads bonus + stored failure bonus + the pet's base LevelUpProb. For
				// example, a base of 30 after two failures (bonus 10) and no ads bonus gives 40.
				int totalUpgradeProv = itemDisplayUpgradeAdsProv + ItemdisplayUpgradeProb + petInfo.LevelUpProb;

                // Passes the bool overload of PetLevelUp as the popup's confirm action.
                myInventoryPopupPanel.SetUpGradePopup(productCode, totalUpgradeProv, petInfo.ManaStone, petInfo.LevelUpCoin, PetLevelUp);
            }
        }

    }

    /// <summary>
    /// Closes the popup first, then sends either the ad-based or the normal request. The PetLevelUp
    /// passed as a callback resolves to the (string, string) overload by its delegate signature.
    /// </summary>
    private void PetLevelUp(bool isAds)
    {
        //업그레이드 팝업창 닫기
        UnitySingleton<UIManager>.instance.HidePanel(UI_PANEL.INVENTORY_POPUP_PANEL);

        if (isAds)
        {
            Singleton<NetworkTableController>.instance.AdsFreePetLevelUp(productCode, PetLevelUp);
        }
        else
        {
            Singleton<NetworkTableController>.instance.PetLevelUp(productCode, PetLevelUp);
        }            
    }

    private void PetLevelUp(string ret_code, string data)
    {
        if (ret_code == "RET_OK")
        {
            // The same helper result is queried again below to choose the panel's success or
            // failure display.
            if (UnitySingleton<NetworkTableHelper>.instance.GetPetLevelUpResult())
            {
                //펫레벤업 성공
                // 저장되어있던 업그레이드 확률 초기화
                CustomPlayerPrefs.DeleteRegistKey(string.Format(LANVAREX.DataKey.UpgradeItem, productCode));                
            }
            else
            {
                // 확률재조정
                int ItemdisplayUpgradeProb = CustomPlayerPrefs.GetIntData(string.Format(LANVAREX.DataKey.UpgradeItem, productCode));
                // Each failed attempt adds 5 to the stored bonus: 0, then 5, then 10.
                ItemdisplayUpgradeProb += 5;
                CustomPlayerPrefs.SetIntData(string.Format(LANVAREX.DataKey.UpgradeItem, productCode), ItemdisplayUpgradeProb);
            }

            // 저장되어있던 무료강화 확률 초기화
            CustomPlayerPrefs.DeleteRegistKey(string.Format(LANVAREX.DataKey.UpgradeAdsItem, productCode));
            // 광고 보여주기 여부 재설정
            CustomPlayerPrefs.DeleteRegistKey(string.Format(LANVAREX.DataKey.UpgradeItemAdsConfirm, productCode));

            // Shows the upgrade result panel with this entry and petInfo's icon, grade and level.
            UIPanelBase panelBase = UnitySingleton<UIManager>.instance.ShowPanel(UI_PANEL.UPGRADE_PANEL, false);
            if (panelBase)
            {
                UIInventoryUpgradePanel myInventoryUpgradePanel = panelBase as UIInventoryUpgradePanel;
                if (myInventoryUpgradePanel)
                {
                    myInventoryUpgradePanel.SetOnlyPetIcon(
                        this,
                        UnitySingleton<NetworkTableHelper>.instance.GetPetLevelUpResult(),
                        petInfo.IconName,
                        petInfo.Grade,
                        petInfo.GradeStar,
                        petInfo.Level.ToString());
                }
            }
        }
        else
        {
            if (data == "E_NO_PET")
            {
                UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.SINGLE, ErrorOk, null, 0, 13000112, string.Empty, string.Empty);
                return;
            }
            else if (data == "E_MAX_LEVEL")
            {
                UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.SINGLE, ErrorOk, null, 0, 15000053, string.Empty, string.Empty);        //"최대 레벨까지 달성 하였습니다."
                // Reaching max level clears all three per-pet keys, so no bonus carries over.
                CustomPlayerPrefs.DeleteRegistKey(string.Format(LANVAREX.DataKey.UpgradeItem, productCode));
                CustomPlayerPrefs.DeleteRegistKey(string.Format(LANVAREX.DataKey.UpgradeAdsItem, productCode));
                CustomPlayerPrefs.DeleteRegistKey(string.Format(LANVAREX.DataKey.UpgradeItemAdsConfirm, productCode));
                return;
            }
            else if (data == "E_UP_STONE_LACK")
            {
                // Shortage errors offer the cash shop tab matching the missing currency.
                UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.DOUBLE, GoUpStoneCashShopOk, GoCashShopCancel, 13005100, 13000102, string.Empty, string.Empty);
                return;
            }
            else if (data == "E_MONEY_LACK")
            {
                UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.DOUBLE, GoMoneyCashShopOk, GoCashShopCancel, 13000054, 13000013, string.Empty, string.Empty);
                return;
            }
        }
    }

    void InvalideSessionErrorOk(GameObject go)
    {
        // Session errors end the application rather than returning to the shop.
        Application.Quit();
    }

    void ErrorOk(GameObject go)
    {

    }

    void GoUpStoneCashShopOk(GameObject go)
    {
        Singleton<LobbyController>.instance.OpenCashShop(LANVAREX.MarketItemType.UPSTONE);
    }

    void GoMoneyCashShopOk(GameObject go)
    {
        Singleton<LobbyController>.instance.OpenCashShop(LANVAREX.MarketItemType.MONEY);
    }

    void GoJewelCashShopOk(GameObject go)
    {
        Singleton<LobbyController>.instance.OpenCashShop(LANVAREX.MarketItemType.JEWEL);
    }

    void GoCashShopCancel(GameObject go)
    {

    }
}
