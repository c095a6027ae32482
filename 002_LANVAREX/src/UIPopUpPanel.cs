/*
 * Drives a reusable NGUI popup with title, explanation, optional currency icon and amount, and up
 * to three buttons (OK, cancel, advertisement). SetData re-binds the buttons and fills labels by
 * argument count. It then calls NetworkPopup for layout, sets button visibility and stores the
 * three callbacks. Each button handler runs its callback and then closes the popup through
 * AnimationEndSuccess. Layout state (positions, sizes, visibility) persists between calls, so each
 * SetData builds on what the previous one left.
 */
using UnityEngine;

using LANVAREX;

public class UIPopUpPanel : UIPanelBase {

    public enum PopUpType
    {
        None,
        Message,
        AdvertisingMessage,
    }

    public enum PopupPanelType
    {
        CharacterResurrection,
        CharcterBuy,
        StuffSell,
        EquipmentLevelup,
        EquipmentCreate,
        CashShop,

        GoodsLack,
        Network,
        YesOkOnly,
        PurchaseResultOk,
        
        None
    }

    /// <summary>
    /// Sprite names compared against iconGoods.spriteName. yen hides the icon and centres the
    /// amount, jewel adds the owned-jewel line, and upstone gets a wider icon.
    /// </summary>
    public const string money = "image_gold";
    public const string jewel = "image_jewel";
    public const string mandu = "image_mandu";
    public const string upstone = "image_upstone";
    public const string yen = "image_yen";

    public UIButton OKButton;
    public UIButton CancelButton;

    public GameObject AdvertisingButton;
    public UILabel advertisingName;
    public UILabel advertisingRemainTime;

    public UILabel TitleLabel;
    public UILabel ExplanationLabel;

    public UISprite backGroundBase;

    public UISprite backGroundBlack;

    public UISprite iconGoods;
    public UILabel goodsValue;

    //jewel remainder
    public UILabel remainderJewel;

    #region button event param

    /// <summary>
    /// Set at the end of SetData and called by the matching click handler before the popup closes.
    /// </summary>
    private UIEventListener.VoidDelegate mEvent;
    private UIEventListener.VoidDelegate mCancelEvent;
    private UIEventListener.VoidDelegate mAdvertisingEvent;

    #endregion

    public TweenScaleCompleteAction tweenScaleResponse;

    /// <summary>
    /// Registers with LobbyController on every enable, not only the first.
    /// </summary>
    private void OnEnable()
    {
        Singleton<LobbyController>.instance.SetPopupPanelCache(this);
    }

    /// <summary>
    /// SetData binds the buttons again. Since onClick is assigned rather than added, this leaves
    /// one handler per button.
    /// </summary>
    public override void Awake_Init ()
    {
        base.Awake_Init ();
        PopupButtonInit();
    }

    protected override void PopupClose(GameObject go)
    {
    }

    private void PopupButtonInit()
    {
        UIEventListener.Get(OKButton.gameObject).onClick = ClickEvent;
        UIEventListener.Get(CancelButton.gameObject).onClick = CancelClickEvent;
        UIEventListener.Get (AdvertisingButton).onClick = AdvertisingClickEvent;

        UnitySingleton<DataManager>.instance.SetText(advertisingName, (int)TEXT.TEXT_AD_RESURRETION_BUTTON);
    }

    public void SetDepth(int depth)
    {
    }

    public void SetData(PopUpType _type, PopupPanelType popupPanelType ,
        UIEventListener.VoidDelegate _event, UIEventListener.VoidDelegate _cancelEvnet, UIEventListener.VoidDelegate _advertisingAction , params object[] popupInfo)
    {
        PopupButtonInit();
        // An empty popupInfo changes nothing, not even the callbacks, so callbacks from the
        // previous SetData stay bound.
        if (popupInfo.Length > 0)
        {
            if (_type == PopUpType.AdvertisingMessage)
            {                
                // The running timer is stopped before the resurrection countdown starts, so only
                // one countdown drives the advertisement label, time label and sprite.
                UnitySingleton<UnityAdsController>.instance.StopTimer();
                UnitySingleton<UnityAdsController>.instance.RunTimerResurrection("2", advertisingName, advertisingRemainTime, AdvertisingButton.GetComponent<UISprite>());
            }

            // Argument count picks the content: title, explanation, goods sprite name, amount.
            // With fewer than four, goodsValue is left empty.
            goodsValue.text = string.Empty;
            switch (popupInfo.Length)
            {
                // Arguments are cast with as, so a non-string title or explanation becomes null.
                case 1:                    
                    TitleLabel.text = popupInfo[0] as string;
                    break;
                
                case 2:
                    TitleLabel.text = popupInfo[0] as string;
                    ExplanationLabel.text = popupInfo[1] as string;
                    break;
                
                case 3: 
                    TitleLabel.text = popupInfo[0] as string;
                    ExplanationLabel.text = popupInfo[1] as string;
                    string goodsIcon = popupInfo[2] as string;
                    iconGoods.spriteName = goodsIcon;

                    if(goodsIcon == yen)
                    {
                        iconGoods.gameObject.SetActive(false);
                    }
                    else
                    {
                        iconGoods.gameObject.SetActive(true);
                    }
                    break;

                case 4: 
                    TitleLabel.text = popupInfo[0] as string;
                    ExplanationLabel.text = popupInfo[1] as string;
                    string goodsIcon2 = popupInfo[2] as string;
                    iconGoods.spriteName = goodsIcon2;

                    if(goodsIcon2 == yen)
                    {
                        iconGoods.gameObject.SetActive(false);
                    }
                    else
                    {
                        iconGoods.gameObject.SetActive(true);
                    }
                    // Only the amount accepts any object; it is formatted through its ToString, so
                    // 150 shows as 150.
                    goodsValue.text = string.Format("{0}", popupInfo[3]);
                break;
            }

            // Lengths above four match no case and keep the title, explanation and icon sprite
            // from the previous call. The explanation box is set to 545 by 120 every time.
            ExplanationLabel.width = 545;
            ExplanationLabel.height = 120;


            // goodsValue.text decides whether the amount and dark background show; with fewer than
            // four arguments it is empty.
            NetworkPopup(_type, popupPanelType == PopupPanelType.Network  ? true : false, goodsValue.text);
            // This runs after NetworkPopup, which turns the icon on whenever the sprite is not
            // yen, even a sprite left over from an earlier call.
            if (popupInfo.Length < 3)
            {
                iconGoods.gameObject.SetActive(false);
            }

            // PopUpType has three values, and each one sets all three buttons, matching what
            // NetworkPopup already did.
            switch (_type)
            {
                case PopUpType.Message :                    
                    OKButton.gameObject.SetActive(true);
                    CancelButton.gameObject.SetActive(false);
                    AdvertisingButton.SetActive (false);                    
                break;

                case PopUpType.None:
                    OKButton.gameObject.SetActive(true);
                    CancelButton.gameObject.SetActive(true);
                    AdvertisingButton.SetActive(false);

                break;

                case PopUpType.AdvertisingMessage:
                    OKButton.gameObject.SetActive(true);
                    CancelButton.gameObject.SetActive(true);
                    AdvertisingButton.SetActive(true);

                break;
            }
            mEvent = _event;                        
            mCancelEvent = _cancelEvnet;
            mAdvertisingEvent = _advertisingAction;
        }
    }

    /// <summary>
    /// Has two layouts: a compact network layout, and a full one with styled title and explanation
    /// text, a jewel balance line and a fixed row of buttons at y -145. Positions are local units.
    /// After the branch, the yen check and the amount check apply to both layouts, and the final
    /// switch places buttons by popup type.
    /// </summary>
    void NetworkPopup(PopUpType _type, bool isNetwork, string goodsAmount)
    {
        if (isNetwork)
        {                        
            OKButton.transform.localPosition = Vector3.right * 0f + Vector3.up * -100f;
            
            ExplanationLabel.transform.localPosition = Vector3.zero;
            
            backGroundBase.width = 625;
            // The dark strip behind the amount is sized and shown only when there is an amount.
            if(goodsAmount != string.Empty)
            {
                if(iconGoods.spriteName == upstone)
                {
                    iconGoods.width = 50;
                    iconGoods.height = 44;
                }
                else
                {
                    iconGoods.width = 44;
                    iconGoods.height = 44;
                }
                backGroundBlack.transform.localPosition = Vector3.right * 0f + Vector3.up * 5f;
                
                backGroundBlack.width = 625;
                backGroundBlack.height = 125;
            }
            else
            {
                backGroundBlack.gameObject.SetActive(false);
            }            
        }
        else
        {
            OKButton.transform.localPosition = Vector3.right * 105f + Vector3.up * -145f;
            CancelButton.transform.localPosition = Vector3.right * -102f + Vector3.up * -145f;

            TitleLabel.transform.localPosition = Vector3.right * 0f + Vector3.up * 166f;
            TitleLabel.fontSize = 30;
            TitleLabel.color = new Color(1f, 0.827451f, 0.5254902f, 1f);

            ExplanationLabel.transform.localPosition = Vector3.right * 0f + Vector3.up * 54f;
            ExplanationLabel.fontSize = 24;
            ExplanationLabel.color = new Color(0.80784315f, 0.73333335f, 0.63529414f, 1f);

            iconGoods.transform.localPosition = Vector3.right * -140f + Vector3.up * -58f;

            // For jewel prices the amount moves left to make room for the owned-jewel line, filled
            // from the text template and the player's cash.
            if (iconGoods.spriteName == jewel)
            {
                goodsValue.transform.localPosition = Vector3.right * -46f + Vector3.up * -58f;
                remainderJewel.transform.localPosition = Vector3.right * 161f + Vector3.up * -58f;
                
                remainderJewel.fontSize = 20;
                remainderJewel.color = new Color(0.80784315f, 0.73333335f, 0.63529414f, 1f);


                remainderJewel.text = string.Format(UnitySingleton<DataManager>.instance.GetText((int)TEXT.TEXT_MY_JEWEL), UnitySingleton<NetworkTableHelper>.instance.GetGoods().cash);
                remainderJewel.gameObject.SetActive(true);
            }
            else
            {
                if(iconGoods.spriteName == upstone)
                {
                    iconGoods.width = 50;
                    iconGoods.height = 44;
                }
                else
                {
                    iconGoods.width = 44;
                    iconGoods.height = 44;
                }
                goodsValue.transform.localPosition = Vector3.right * 103f + Vector3.up * -58f;
                remainderJewel.gameObject.SetActive(false);
            }
            backGroundBase.width = 620;
            backGroundBase.height = 407;

            backGroundBlack.transform.localPosition = Vector3.right * 0f + Vector3.up * -58f;


            backGroundBlack.width = 460;
            backGroundBlack.height = 55;
        }

        // Yen always hides the icon and centres the amount at (0, -58), in either layout.
        if (iconGoods.spriteName != yen)
        {
            iconGoods.gameObject.SetActive(true);
        }
        else
        {
            goodsValue.transform.localPosition = Vector3.right * 0f + Vector3.up * -58f;
            iconGoods.gameObject.SetActive(false);
        }

        // The amount label shows only when SetData had a fourth argument.
        if (goodsAmount != string.Empty)        
        {
            goodsValue.gameObject.SetActive(true);
        }
        else
        {
            goodsValue.gameObject.SetActive(false);
        }
        
        switch (_type)
        {
           case PopUpType.Message :
                OKButton.gameObject.SetActive(true);
                CancelButton.gameObject.SetActive(false);
                AdvertisingButton.SetActive (false);
            break;
            
            case PopUpType.None:
                OKButton.gameObject.SetActive(true);
                CancelButton.gameObject.SetActive(true);                
                AdvertisingButton.SetActive(false);
                // OK mirrors the cancel button's x. With cancel at (-102, -145) from the full
                // layout, OK goes to (102, -145).
                OKButton.transform.localPosition = Vector3.right * Mathf.Abs(CancelButton.transform.localPosition.x) + Vector3.up * CancelButton.transform.localPosition.y;
                break;
            
            case PopUpType.AdvertisingMessage:                
                // Three buttons in one row: advertisement at x -198, cancel at 0, OK at 198.
                // Cancel and OK keep their current y.
                OKButton.transform.localPosition = Vector3.right * 198f + Vector3.up * OKButton.transform.localPosition.y;
                CancelButton.transform.localPosition = Vector3.right * 0f + Vector3.up * CancelButton.transform.localPosition.y;
                AdvertisingButton.transform.localPosition = Vector3.right * -198f + Vector3.up * -145f;

                OKButton.gameObject.SetActive(true);
                CancelButton.gameObject.SetActive(true);                
                AdvertisingButton.SetActive(true);                
            break;
        }
    }

    /// <summary>
    /// Must be called after SetData, because the full layout in NetworkPopup resets the explanation
    /// font size to 24.
    /// </summary>
    public void SetFontSize(int size)
    {
        ExplanationLabel.fontSize = size;
    }

    /// <summary>
    /// All three click handlers close the popup after the callback, even when no callback was
    /// given.
    /// </summary>
    private void ClickEvent(GameObject go)
    {
        if(mEvent != null)
        {
            mEvent(go);
        }
        AnimationEndSuccess();
    }

    private void CancelClickEvent(GameObject go)
    {
        if(mCancelEvent != null)
        {
            mCancelEvent(go);
        }
        AnimationEndSuccess();
    }

    private void AdvertisingClickEvent(GameObject go)
    {
        if(mAdvertisingEvent != null)
        {
            mAdvertisingEvent(go);
        }
        AnimationEndSuccess();
    }
}
