/*
 * Keeps one shared set of references to the lobby UI panels. Other code stores each panel through
 * a Set...Cache method and reads it back through the matching GET... property, which yields null
 * until a panel has been stored. Each setter ignores null, so a cached reference is replaced only
 * by another non-null panel. The cash shop and pet shop panels have no setter: OpenCashShop and
 * OpenPetShop create them through UIManager on first use and reuse them afterwards. The class also
 * writes currency counts into the goods panel, loads card textures and holds three plain flags for
 * the upgrade, equipment-creation and gacha states.
 */
using UnityEngine;
using System;
using LANVAREX;
using NetworkPacketProtocol;

public class LobbyController : Singleton<LobbyController>
{
    //LobbyPanel
    UILobbyPanelNew uiLobbyPanel;
    //GoodsPanel
    UIGoodsPanel uiGoodsPanel;
    //StageSelectPanel
    UIStageSelectPanel uiStageSelectPanel;
    //TutorialPanel
    UITutorialPanel uiTutorialPanel;
    //GameResult
    UIGameResultPanel uiGameResultPanel;
    //PopupPanel
    UIPopUpPanel uiPopupPanel;
    //GachaPanel
    UIGachaSpecialCardPopupPanel uiGachaSpecialCardPopupPanel;
    UIGachaSpecialStuffPopupPanel uiGachaSpecialStuffPopupPanel;
    UICreateEquipmentPopupPanel uiCreateEquipmentPopupPanel;
    UIInventoryEquipInfoPanel uiInventoryEquipPanel;
    UIInventoryPopupPanel uiInventoryWeaponPopupPanel;
    UIEquipItemPickPanel uiEquipItemPickPanel;
    UIGachaResultPanel uiCardResultPanel;
    //CashShopPanel
    UICashShopPanel uiCashPanel;
    //CashBoosterPanel
    UICharacterBoosterPanel uiCharacterBoosterPanel;
    //BuyCharacterPanel
    UIBuyCharacterPanel uiBuyCharacterPanel;
    //CharacterInfoPanel
    UIInventoryCharacterInfoPanel uiInventoryCharacterInfoPanel;
    UIBuyCharacterInfoPanel uiBuyCharacterInfoPanel;
    //PetShopPanel
    UIPetShopPanel uiPetShopPanel;
    //NickName
    UINickNamePanel uiNickNamePanel;
    
    /// <summary>
    /// Exposed through GETIsUpgradeState, GETIsCreateEquipState and GETIsGachaState. Nothing in
    /// this class reads or sets these flags itself, so what they mean rests with the callers.
    /// </summary>
    private bool isUpgradeState = false;
    private bool isCreateEquipState = false;
    private bool isGachaState = false;

    #region Lobby Get/Set

    #region Panel Get
    /// <summary>
    /// Returns null until SetLobbyPanelCache has stored a panel. The truth test relies on Unity's
    /// bool conversion for objects, so a panel that has been destroyed also yields null.
    /// </summary>
    public UILobbyPanelNew GETLobbyPanel
    {
        get
        {
            if (uiLobbyPanel) return uiLobbyPanel;
            return null;
        }
    }

    /// <summary>
    /// NewMarkController.NewMark dereferences this for the postbox badge without a check, so
    /// SetGoodsPanelCache must have run before that badge is toggled.
    /// </summary>
    public UIGoodsPanel GETGoodsPanel
    {
        get
        {
            if (uiGoodsPanel) return uiGoodsPanel;
            return null;
        }
    }

    /// <summary>
    /// This getter and the ones below return the cached field, or null when nothing has been stored
    /// for it.
    /// </summary>
    public UIStageSelectPanel GETStageSelectPanel
    {
        get
        {
            if (uiStageSelectPanel != null) return uiStageSelectPanel;
            return null;
        }
    }

    public UITutorialPanel GETTutorialPanel
    {
        get
        {
            if (uiTutorialPanel != null) return uiTutorialPanel;
            return null;
        }
    }
    public UIGameResultPanel GETGameResultPanel
    {
        get
        {
            if (uiGameResultPanel != null) return uiGameResultPanel;
            return null;
        }
    }

    public UIPopUpPanel GETPopupPanel
    {
        get
        {
            if (uiPopupPanel != null) return uiPopupPanel;
            return null;
        }
    }

    public UIGachaSpecialCardPopupPanel GETGachaSpecialCardPopupPanel
    {
        get
        {
            if (uiGachaSpecialCardPopupPanel != null) return uiGachaSpecialCardPopupPanel;
            return null;
        }
    }

    public UIGachaSpecialStuffPopupPanel GETGachaSpecialStuffPopupPanel
    {
        get
        {
            if (uiGachaSpecialStuffPopupPanel != null) return uiGachaSpecialStuffPopupPanel;
            return null;
        }
    }

    public UICreateEquipmentPopupPanel GETCreateEquipmentPopupPanel
    {
        get
        {
            if (uiCreateEquipmentPopupPanel != null) return uiCreateEquipmentPopupPanel;
            return null;
        }
    }

    public UIInventoryEquipInfoPanel GETInventoryEquipPanel
    {
        get
        {
            if (uiInventoryEquipPanel != null) return uiInventoryEquipPanel;
            return null;
        }
    }

    public UIInventoryPopupPanel GETInventoryWeaponPopupPanel
    {
        get
        {
            if (uiInventoryWeaponPopupPanel != null) return uiInventoryWeaponPopupPanel;
            return null;
        }
    }

    public UIEquipItemPickPanel GETEquipItemPickPanel
    {
        get
        {
            if (uiEquipItemPickPanel != null) return uiEquipItemPickPanel;
            return null;
        }
    }

    public UIGachaResultPanel GETCardResultPanel
    {
        get
        {
            if (uiCardResultPanel != null) return uiCardResultPanel;
            return null;
        }
    }

    /// <summary>
    /// Has no setter. It stays null until OpenCashShop has run once, and from then on it holds the
    /// panel that call created.
    /// </summary>
    public UICashShopPanel GETCashPanel
    {
        get
        {
            if (uiCashPanel != null) return uiCashPanel;
            return null;
        }
    }

    public UICharacterBoosterPanel GETCharacterBoosterPanel
    {
        get
        {
            if (uiCharacterBoosterPanel != null) return uiCharacterBoosterPanel;
            return null;
        }
    }

    public UIBuyCharacterPanel GETBuyCharacterPanel
    {
        get
        {
            if (uiBuyCharacterPanel != null) return uiBuyCharacterPanel;
            return null;
        }
    }

    public UIInventoryCharacterInfoPanel GETCharacterInfoPanel
    {
        get
        {
            if (uiInventoryCharacterInfoPanel != null) return uiInventoryCharacterInfoPanel;
            return null;
        }
    }

    public UIBuyCharacterInfoPanel GETBuyCharacterInfoPanel
    {
        get
        {
            if (uiBuyCharacterInfoPanel != null) return uiBuyCharacterInfoPanel;
            return null;
        }
    }

    /// <summary>
    /// Like the cash shop panel, this is filled only by OpenPetShop and is null until the pet shop
    /// has been opened once.
    /// </summary>
    public UIPetShopPanel GETPetShopPanel
    {
        get
        {
            if (uiPetShopPanel != null) return uiPetShopPanel;
            return null;
        }
    }

    public UINickNamePanel GETNickNamePanel
    {
        get
        {
            if (uiNickNamePanel != null) return uiNickNamePanel;
            return null;
        }
    }
    #endregion

    #region Panel Set
    /// <summary>
    /// Every setter in this region keeps the current reference when passed null, so a panel cannot
    /// be uncached through them. A non-null argument replaces any earlier one.
    /// </summary>
    public void SetNickNamePanelCache(UINickNamePanel nickNamePanel)
    {
        if (nickNamePanel != null) { uiNickNamePanel = nickNamePanel; return; }
    }

    public void SetLobbyPanelCache(UILobbyPanelNew lobbyPanel)
    {
        if (lobbyPanel != null) { uiLobbyPanel = lobbyPanel; return; }
    }

    public void SetGoodsPanelCache(UIGoodsPanel goodsPanel)
    {
        if (goodsPanel != null) { uiGoodsPanel = goodsPanel; return; }
    }

    public void SetStagePanelCache(UIStageSelectPanel stageSelectPanel)
    {
        if (stageSelectPanel != null) { uiStageSelectPanel = stageSelectPanel; return; }
    }

    public void SetTutorialPanelCache(UITutorialPanel tutorialPanel)
    {
        if (tutorialPanel != null) { uiTutorialPanel = tutorialPanel; return; }
     }

    /// <summary>
    /// Despite its name, this stores the panel returned by GETGameResultPanel.
    /// </summary>
    public void SetStageClearPanelCache(UIGameResultPanel gameResult)
    {
        if (gameResult != null) { uiGameResultPanel = gameResult; return; }
    }

    public void SetPopupPanelCache(UIPopUpPanel popupPanel)
    {
        if (popupPanel != null) { uiPopupPanel = popupPanel; return; }
    }

    public void SetGachaCardPopupPanelCache(UIGachaSpecialCardPopupPanel gachaCardPopupPanel)
    {
        if (gachaCardPopupPanel != null) { uiGachaSpecialCardPopupPanel = gachaCardPopupPanel; return; }
    }
    public void SetGachaStuffPopupPanelCache(UIGachaSpecialStuffPopupPanel gachaStuffPopupPanel)
    {
        if (gachaStuffPopupPanel != null) { uiGachaSpecialStuffPopupPanel = gachaStuffPopupPanel; return; }
    }

    public void SetCreateEquipPopupPanelCache(UICreateEquipmentPopupPanel createEquipPopupPanel)
    {
        if (createEquipPopupPanel != null) { uiCreateEquipmentPopupPanel = createEquipPopupPanel; return; }
    }

    public void SetInventoryEquipPanelCache(UIInventoryEquipInfoPanel inventoryEquipPanel)
    {
        if (inventoryEquipPanel != null) { uiInventoryEquipPanel = inventoryEquipPanel; return; }
    }

    public void SetInventoryWeaponPopupPanelCache(UIInventoryPopupPanel inventoryPopupPanel)
    {
        if (inventoryPopupPanel != null) { uiInventoryWeaponPopupPanel = inventoryPopupPanel; return; }
    }

    public void SetEquipItemPickPanelCache(UIEquipItemPickPanel gachaPickPanel)
    {
        if (gachaPickPanel != null) { uiEquipItemPickPanel = gachaPickPanel; return; }
    }

    public void SetCardResultPanelCache(UIGachaResultPanel cardResultPanel)
    {
        if (cardResultPanel != null) { uiCardResultPanel = cardResultPanel; return; }
    }

    public void SetCharacterBoosterPackPanelCache(UICharacterBoosterPanel characterBoosterPanel)
    {
        if (characterBoosterPanel != null) { uiCharacterBoosterPanel = characterBoosterPanel; return; }
    }

    public void SetCharacterBuyPanelCache(UIBuyCharacterPanel buyCharacterPanel)
    {
        if (buyCharacterPanel != null) { uiBuyCharacterPanel = buyCharacterPanel; return; }
    }

    /// <summary>
    /// Fills the panel that GETCharacterInfoPanel returns.
    /// </summary>
    public void SetInventoryCharacterInfoPanel(UIInventoryCharacterInfoPanel inventoryCharacterInfoPanel)
    {
        if (inventoryCharacterInfoPanel != null) { uiInventoryCharacterInfoPanel = inventoryCharacterInfoPanel; return; }
    }

    /// <summary>
    /// Despite its name, this fills uiBuyCharacterInfoPanel, which GETBuyCharacterInfoPanel reads,
    /// and not the inventory character info panel.
    /// </summary>
    public void SetCharacterInfoPanel(UIBuyCharacterInfoPanel buyCharacterInfoPanel)
    {
        if (buyCharacterInfoPanel != null) { uiBuyCharacterInfoPanel = buyCharacterInfoPanel; return; }
    }
    #endregion

    #region Goods Method
    /// <summary>
    /// Does nothing when the goods panel is not cached. Each count arrives as a string and goes
    /// through Convert.ToInt32 before NGUIHelper formats it. A null string converts to 0, while a
    /// non-numeric or out-of-range string throws from here and leaves the later labels unchanged.
    /// </summary>
    public void SetGoodsFlushInfo(string money, string jewel, string mandu, string upStone, string clearTicket)
    {
        if (uiGoodsPanel != null)
        {
            uiGoodsPanel.money.text = NGUIHelper.ReturnNumberAddComma(Convert.ToInt32(money));
            uiGoodsPanel.cash.text = NGUIHelper.ReturnNumberAddComma(Convert.ToInt32(jewel));
            uiGoodsPanel.mandoo.text = NGUIHelper.ReturnNumberAddComma(Convert.ToInt32(mandu));
            uiGoodsPanel.upStone.text = NGUIHelper.ReturnNumberAddComma(Convert.ToInt32(upStone));
            uiGoodsPanel.clearTicket.text = NGUIHelper.ReturnNumberAddComma(Convert.ToInt32(clearTicket));
            // The mandu count is parsed a second time to decide the timer: 6 or more stops it, so
            // "6" stops the timer and "5" leaves it running. Because Convert.ToInt32 above has
            // already accepted the value, the catch is reached mainly for a null mandu, which
            // shows as 0 and leaves the timer as it was.
            try
            {
                int manduInt = int.Parse(mandu);
                if (manduInt >= 6)
                {
                    uiGoodsPanel.StopManduTimer();
                }
            }
            catch { }
        }
    }
    #endregion

    #region CashShop Method
    /// <summary>
    /// The first call creates the panel through UIManager.ShowPanel, passing false as the second
    /// argument, and caches it. Later calls reactivate the cached GameObject instead. Either way,
    /// ShowCashShop then fills the panel for the item type, with isInGame passed through.
    /// </summary>
    public void OpenCashShop(MarketItemType itemType, bool isInGame = false)
    {
        if (uiCashPanel == null)
        {
            uiCashPanel = UnitySingleton<UIManager>.instance.ShowPanel(UI_PANEL.CASH_SHOP_PANEL, false) as UICashShopPanel;
        }
        else
        {
            uiCashPanel.gameObject.SetActive(true);
        }
        uiCashPanel.ShowCashShop(itemType, isInGame);
    }
    #endregion

    #region PetShop Method

    /// <summary>
    /// Follows the same pattern as OpenCashShop: it creates and caches the panel on the first call,
    /// reactivates it after that, and then calls ShowPetShop.
    /// </summary>
    public void OpenPetShop()
    {
        if (uiPetShopPanel == null)
        {
            uiPetShopPanel = UnitySingleton<UIManager>.instance.ShowPanel(UI_PANEL.PET_SHOP, false) as UIPetShopPanel;
        }
        else
        {
            uiPetShopPanel.gameObject.SetActive(true);
        }

        uiPetShopPanel.ShowPetShop();
    }

    #endregion

    #region Gacha Method
    /// <summary>
    /// Loads through ResourceManager.LoadPrefabSpecial with no parent and zero vectors. The as cast
    /// gives null when the loaded object is not a Texture2D.
    /// </summary>
    public UnityEngine.Texture2D GetCardFromPath(string path)
    {
        Texture2D cardLoad = UnitySingleton<ResourceManager>.instance.LoadPrefabSpecial<Texture2D>(path, null, Vector3.zero, Vector3.zero) as Texture2D;
        return cardLoad;
    }
    #endregion

    #endregion

    /// <summary>
    /// A plain read/write wrapper over isUpgradeState with no side effects. The next two properties
    /// do the same for their own flags.
    /// </summary>
    public bool GETIsUpgradeState
    {
        get 
        {
            return isUpgradeState; 
        }
        set 
        {
            isUpgradeState = value; 
        }
    }

    public bool GETIsCreateEquipState
    {
        get
        {
            return isCreateEquipState;
        }
        set
        {
            isCreateEquipState = value;
        }
    }
    
    public bool GETIsGachaState
    {
        get
        {
            return isGachaState;
        }
        set
        {
            isGachaState = value;
        }
    }
}
