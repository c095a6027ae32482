/*
 * Runs the card upgrade screen, where one inventory card is chosen as the source and one as the
 * destination. SetCardIcon copies a chosen card into a slot. A source fills the cost labels and
 * colours the material count red when too few are owned. A destination turns the upgrade button on
 * when materials suffice. The button sends both slot indexes to the server, and on success the
 * goods panel is refreshed before the upgrade result panel opens. Three commands let other code
 * read the source card through CommandManager; OnDestroy removes them all.
 */
using UnityEngine;
using LANVAREX;

public class UIInventoryCardUpgradePanel : UIPanelBase
{
    public InventoryItem invenItemSrc; // 강화카드 << 합쳐지는 카드
    public InventoryItem invenItemDes; // 강화할 카드 << 자기자신

    public UISprite needStuffIcon;
    public UILabel goodsNeedValue;
    public UILabel stuffNeedValue;

    public UIButton cardUpgradeButton;
    public UISprite cardUpgradeButtonBG;
    public UIButton cardUpgradePanelClose;
    public UILabel cardTitleName;
    public UILabel cardInfo;
    public UILabel cardUpgradeButtonName;
    public UILabel desCardTitleName;


    /// <summary>
    /// Command names registered with CommandManager; other code executes them to compare or read
    /// the source card's index and star grade.
    /// </summary>
    public static string inventoryCardUpgradeDesCardState = "inventoryCardUpgradeDesCardState";
    public static string inventoryCardUpgradeDesCardStarGradeState = "inventoryCardUpgradeDesCardStarGradeState";
    public static string inventoryCardUpgradeSrcCardGradeStar = "inventoryCardUpgradeSrcCardGradeStar";


    public enum CardUpgradeType
    {
        SRC_CARD,
        DES_CARD,
    }

    /// <summary>
    /// Each enable resets the labels, refreshes the destination slot and disables the button until
    /// a destination card is chosen through SetCardIcon; it also adds the source star-grade
    /// command.
    /// </summary>
    private void OnEnable()
    {
        UnitySingleton<DataManager>.instance.SetText(cardTitleName, 13000270);
        UnitySingleton<DataManager>.instance.SetText(cardUpgradeButtonName, 13000271);
        UnitySingleton<DataManager>.instance.SetText(cardInfo, 13000272);
        UnitySingleton<DataManager>.instance.SetText(desCardTitleName, 13000272);
        
        if (invenItemDes != null)
        {
            invenItemDes.SetItem();
        }
        CardUpgradeButtonState(false);
        Singleton<CommandManager>.instance.Add(inventoryCardUpgradeSrcCardGradeStar, new CardUpgradePanelSrcCardStarGradeCommand(this));
    }

    public override void Awake_Init()
    {
        base.Awake_Init();
    }
    public override void Init()
    {
        base.Init();
        // Init wires the two buttons and adds the two destination commands; OnDestroy removes
        // every command this panel adds.
        UIEventListener.Get(cardUpgradeButton.gameObject).onClick = UpgradeButtonClick;
        UIEventListener.Get(cardUpgradePanelClose.gameObject).onClick = CloseClick;

        // DES 카드 데이터
        Singleton<CommandManager>.instance.Add(inventoryCardUpgradeDesCardState, new CardUpgradePanelDesCardCommand(this));
        Singleton<CommandManager>.instance.Add(inventoryCardUpgradeDesCardStarGradeState, new CardUpgradePanelDesCardStarGradeCommand(this));
    }

    void CloseClick(GameObject go)
    {
        // Closing runs the inventory's revert and sort-flush commands; this method does not hide
        // or destroy the panel itself.
        Singleton<CommandManager>.instance.Excute(UIInventoryPanel.revertCharacterInfoPanel);
        Singleton<CommandManager>.instance.Excute(UIInventoryPanel.inventorySortFlush);
    }

    void UpgradeButtonClick(GameObject go)
    {
        // The request is sent only when the destination slot shows a card rather than the
        // icon_mini_card sprite and neither cost label is coloured red; otherwise the click does
        // nothing.
        if (invenItemDes.GETItemIcon.spriteName != "icon_mini_card" && goodsNeedValue.color != Color.red && stuffNeedValue.color != Color.red)
        {
            Singleton<NetworkTableController>.instance.CardEvol(invenItemSrc.GETItemIndex.ToString(), invenItemDes.GETItemIndex.ToString(), CardUpgradeCallBack);
        }
    }

    void CardUpgradeCallBack(string ret_code, string data)
    {
        // On success the goods panel is refreshed first, and GoodsPanelFlushComplete runs as its
        // completion callback to open the result panel.
        if (ret_code == "RET_OK")
        {
            Singleton<CommandManager>.instance.Excute(UIGoodsPanel.goodsPanelFlush, GoodsPanelFlushComplete);
        }
        else
        {
            // A server reply containing E_MONEY_LACK offers the money cash shop; any other failure
            // shows a single-button notice.
            if (data.Contains("E_MONEY_LACK"))
            {
                UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.DOUBLE, GoMoneyCashShopOk, GoCashShopCancel, 13000054, 13000013);
            }
            else
            {
                UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.SINGLE, NotUpgradeCardOk, null, 0, 13000273);
            }
        }
    }
    void NotUpgradeCardOk(GameObject go)
    {

    }
    void GoMoneyCashShopOk(GameObject go)
    {
        Singleton<LobbyController>.instance.OpenCashShop(MarketItemType.MONEY);
    }
    void GoCashShopCancel(GameObject go)
    {
    }

    void GoodsPanelFlushComplete()
    {
        // Passes the source id, both card image paths (the card path prefix plus each slot's icon
        // sprite name) and both localized card names to the result panel.
        UICardUpgradePanel cardUpgradePanel = UnitySingleton<UIManager>.instance.ShowPanel(UI_PANEL.CARDUPGRADE_PANEL, false) as UICardUpgradePanel;
        if (cardUpgradePanel)
        {
            cardUpgradePanel.SetCardEvent(invenItemSrc.GETItemId.ToString(), string.Format("{0}{1}",NGUIResourcesPath.NGUICardPath,invenItemSrc.GETItemIcon.spriteName), UnitySingleton<DataManager>.instance.GetSkillCardTxtName(UnitySingleton<DataManager>.instance.GetSkillCardInfo(invenItemSrc.GETItemId).text1),
                string.Format("{0}{1}",NGUIResourcesPath.NGUICardPath,invenItemDes.GETItemIcon.spriteName),
                UnitySingleton<DataManager>.instance.GetSkillCardTxtName(UnitySingleton<DataManager>.instance.GetSkillCardInfo(invenItemDes.GETItemId).text1));
        }
    }

    public void SetCardIcon(CardUpgradeType cardUpgradeType, InventoryItem invenItem)
    {
        // The level is read back from the slot's label text, so "Lv 12" becomes 12; text that is
        // not a number after removing "Lv " makes Convert.ToInt32 throw.
        string cardLv = invenItem.GETItemLevel.text.Replace("Lv ", string.Empty);
        switch (cardUpgradeType)
        {
            case CardUpgradeType.SRC_CARD:
                invenItemSrc.SetItem(InventoryType.CARD, invenItem.GETItemId, invenItem.GETItemIndex, System.Convert.ToInt32(cardLv),
                    invenItem.GETItemGradeStarNumber, invenItem.GETItemIcon.spriteName, invenItem.GETItemIconGrade.spriteName);
                invenItemSrc.SetItemDisable(false);

                // Cost comes from the upgrade table row for the source card id: needMoney gives
                // the gold, stuffID gives the material icon and owned count, and stuffValue gives
                // the needed count.
                string goldValue = UnitySingleton<NetworkTableHelper>.instance.GetSkillCardUpgradeInfo(invenItem.GETItemId.ToString()).needMoney;
                string spriteName = UnitySingleton<DataManager>.instance.GetStuffInfo(UnitySingleton<NetworkTableHelper>.instance.GetSkillCardUpgradeInfo(invenItem.GETItemId.ToString()).stuffID).iconName;
                string stuffNeedCount = UnitySingleton<NetworkTableHelper>.instance.GetSkillCardUpgradeInfo(invenItem.GETItemId.ToString()).stuffValue;
				int myHadStuffCount = UnitySingleton<NetworkTableHelper>.instance.GetInventoryItemNumber(UnitySingleton<NetworkTableHelper>.instance.GetSkillCardUpgradeInfo(invenItem.GETItemId.ToString()).stuffID);
                Color stuffCountColor = Color.white;
                // Example: 3 owned against a need of 5 gives the label 3/5 in red, which also
                // blocks UpgradeButtonClick.
                if (myHadStuffCount < System.Convert.ToInt32(stuffNeedCount))
                {
                    stuffCountColor = Color.red;
                }
                else
                {
                    stuffCountColor = Color.white;
                }
                SetCardUpgradeNeedIcons(goldValue, spriteName, string.Format("{0}/{1}", myHadStuffCount, stuffNeedCount), stuffCountColor);
                break;
            case CardUpgradeType.DES_CARD:
                invenItemDes.SetItem(InventoryType.CARD, invenItem.GETItemId, invenItem.GETItemIndex, System.Convert.ToInt32(cardLv),
                    invenItem.GETItemGradeStarNumber, invenItem.GETItemIcon.spriteName, invenItem.GETItemIconGrade.spriteName);
                invenItemDes.SetItemDisable(false);
                // Clicking the filled destination slot calls DesCardClickState, which disables the
                // button and shows the prompt title again.
                invenItemDes.SetDesCardClick(DesCardClickState);
                desCardTitleName.gameObject.SetActive(false);
                // Enabling rechecks the source card's materials, so the button stays disabled when
                // too few are owned.
                CardUpgradeButtonState(true);
                break;
        }
    }

    void DesCardClickState()
    {
        CardUpgradeButtonState(false);
        desCardTitleName.gameObject.SetActive(true);
    }
    /// <summary>
    /// Enables the button only when isActive is true and the owned material count for the source
    /// card reaches the needed count; false always disables it. Both the UIButton component and its
    /// look change.
    /// </summary>
    public void CardUpgradeButtonState(bool isActive)
    {
        if (isActive)
        {
            string stuffNeedValue = UnitySingleton<NetworkTableHelper>.instance.GetSkillCardUpgradeInfo(invenItemSrc.GETItemId.ToString()).stuffValue;
			int myStuffCount = UnitySingleton<NetworkTableHelper>.instance.GetInventoryItemNumber(UnitySingleton<NetworkTableHelper>.instance.GetSkillCardUpgradeInfo(invenItemSrc.GETItemId.ToString()).stuffID);
            if (myStuffCount < System.Convert.ToInt32(stuffNeedValue))
            {
                cardUpgradeButton.enabled = false;
                UpgradeButtonState(false);
            }
            else
            {
                cardUpgradeButton.enabled = true;
                UpgradeButtonState(true);
            }
        }
        else
        {
            cardUpgradeButton.enabled = false;
            UpgradeButtonState(false);
        }
    }

    /// <summary>
    /// Only the look changes here: the background sprite and the label gradient, given as 0 to 255
    /// channel values divided by 255.
    /// </summary>
    void UpgradeButtonState(bool isEnabled)
    {
        if(isEnabled)
        {
            cardUpgradeButtonBG.spriteName = "button_58red";
            cardUpgradeButtonName.gradientBottom = new Color(236f / 255f, 169f / 255f, 55f / 255f, 1f);
            cardUpgradeButtonName.gradientTop = new Color(255f / 255f, 243f / 255f, 253f / 255f, 1f);
        }
        else
        {
            cardUpgradeButtonBG.spriteName = "button_unable_h188";
            cardUpgradeButtonName.gradientBottom = new Color(111f / 255, 98f / 255, 59f / 255, 1f);
            cardUpgradeButtonName.gradientTop = new Color(195f / 255, 182f / 255, 141f / 255, 1f);
        }
    }

    public void SetCardUpgradeNeedIcons(string goodsValue, string stuffIconName, string stuffValue, Color color)
    {
        goodsNeedValue.text = goodsValue;
        needStuffIcon.spriteName = stuffIconName;
        stuffNeedValue.text = stuffValue;
        stuffNeedValue.color = color;
    }

    public override void OnDestroy()
    {
        // Removes all three commands from the command manager before the base teardown runs.
        Singleton<CommandManager>.instance.Remove(inventoryCardUpgradeDesCardState);
        Singleton<CommandManager>.instance.Remove(inventoryCardUpgradeDesCardStarGradeState);
        Singleton<CommandManager>.instance.Remove(inventoryCardUpgradeSrcCardGradeStar);
        base.OnDestroy();

    }
}
