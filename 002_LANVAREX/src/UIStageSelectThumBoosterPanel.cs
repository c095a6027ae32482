/*
 * Booster selection panel shown before a stage. OnEnable resets state and lays out one of two
 * modes: Infinity mode shows a tip and hides the items, while Normal and other modes list the
 * items with names and prices plus a toggle button. In buy mode, clicks add or remove item names
 * in boosterItemBuyList. In ad mode, a click offers an ad, and a finished ad adds the item through
 * AdvertisingComplete. SetBooster flips between the modes, clears the list and redraws prices.
 * Other code reads the list and the mode through the GET properties.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIStageSelectThumBoosterPanel : UIPanelBase
{
    public UILabel boosterTitle;

    /// <summary>
    /// Each item's GameObject name must parse as a MarketProductType and is the string stored in
    /// the buy list. The click handlers expect a child named "Selector".
    /// </summary>
    public GameObject[] boosterItems;                   // item prefabs

    // 1. title
    public UISprite titleIcon;
    public UILabel infinityInfoLabel;                   // 던전에 들어가면 영원의 결정의 개수가 줄어듭니다.

    public UILabel gameStartLabel;

    // 2. Item Shop
    public GameObject itemShop;
    public UILabel itemShopLabel;
    private string originalManduNumber; // 기본 지급 만두 숫자

    public GameObject moveAdsOrGoldBuyButton;
    public UILabel moveAdsOrGoldBuyLabel;

    /// <summary>
    /// false means buy mode with prices; true means ad mode, where items are free once an ad is
    /// watched.
    /// </summary>
    private bool isAdsState;

    /// <summary>
    /// Selector of the last item clicked in ad mode, which AdvertisingComplete turns on when the ad
    /// finishes.
    /// </summary>
    private Transform selector;
    /// <summary>
    /// Names of the selected items. Each name appears at most once, and the most recently selected
    /// item is at the end.
    /// </summary>
    private List<string> boosterItemBuyList = new List<string>();

    /// <summary>
    /// Returns the list itself, so callers see later changes and can modify it.
    /// </summary>
    public List<string> GETBoosterItemBuyList
    {
        get
        {
            return boosterItemBuyList;
        }
    }

    /// <summary>
    /// Name of the item waiting for an ad result, set in BoosterItemAdsClick and read in
    /// AdvertisingComplete.
    /// </summary>
    private string freeCompleteItemName;

    public bool GETIsAdsState
    {
        get
        {
            return isAdsState;
        }
    }

    /// <summary>
    /// Back and close requests are ignored, so the panel stays until other code hides it.
    /// </summary>
    protected override void PopupClose(GameObject go)
    {
    }

    public void SetGameStartLabel(Vector3 showLocalPosition, int fontsize, int width, int heght)
    {
        gameStartLabel.transform.localPosition = showLocalPosition;
        gameStartLabel.fontSize = fontsize;
        gameStartLabel.width = width;
        gameStartLabel.height = heght;
    }

    /// <summary>
    /// Every enable starts in buy mode with an empty list, whatever mode the panel was left in.
    /// </summary>
    void OnEnable()
    {
        isAdsState = false;
        freeCompleteItemName = string.Empty;
        selector = null;
        moveAdsOrGoldBuyButton.gameObject.SetActive(false);
        moveAdsOrGoldBuyLabel.gameObject.SetActive(false);

        boosterItemBuyList.Clear();

        for ( int i = 0; i < boosterItems.Length; i++ )
        {
            if ( boosterItems[i] != null )
            {
                UIEventListener.Get( boosterItems[i] ).onClick = BoosterItemClick;
            }
            else
            {
                Debug.LogError( "boosterItems[ " + i + " ]is Null" );
            }
        }

        // 2. 항아리 상점
        UnitySingleton<DataManager>.instance.SetText( itemShopLabel, 13000216 );                                    // 항아리 상점
        Singleton<NGUIHelper>.instance.UIEventListenerConfirm(itemShop, CashShopButtonClick, false);


        switch ( UnitySingleton<DataManager>.instance.GETGameMode )
        {
            case LANVAREX.GameMode.Infinity:
                #region 무한던전
                UnitySingleton<DataManager>.instance.SetText( gameStartLabel, 13000250 );                                   // 던전시작
                gameStartLabel.gameObject.SetActive( true );
                SetGameStartLabel( Vector3.right * 415.85f + Vector3.up * -227.5f, 50, 134, 64 );

                itemShop.SetActive( false );
                titleIcon.spriteName = "icon_tip";
                boosterTitle.text = UnitySingleton<DataManager>.instance.GetText( 13000200 );                              // tip

                UnitySingleton<DataManager>.instance.SetText( infinityInfoLabel, 13001314 );                                // 영원의 결정의 개수가 줄어듭니다

                infinityInfoLabel.gameObject.SetActive( true );

                for ( int i = 0; i < boosterItems.Length; i++ )
                {
                    if ( boosterItems[i] != null )
                    {
                        boosterItems[i].SetActive( false );
                    }
                }
                #endregion

                break;

            case LANVAREX.GameMode.Normal:
            // Any mode other than Infinity falls through to the Normal layout.
            default:
                #region 일단 광고 프리
                moveAdsOrGoldBuyButton.GetComponent<UISprite>().spriteName = "button_purple_158_47";

                moveAdsOrGoldBuyButton.gameObject.SetActive( true );

                UIEventListener.Get(moveAdsOrGoldBuyButton).onClick = AdsOrGoldBuyClicked;

                moveAdsOrGoldBuyLabel.gameObject.SetActive( true );
                moveAdsOrGoldBuyLabel.text = UnitySingleton<DataManager>.instance.GetText( 15000011 );

                UnitySingleton<DataManager>.instance.SetText( gameStartLabel, 13000221 );                                   // 일반던전
                gameStartLabel.gameObject.SetActive( true );
                SetGameStartLabel( Vector3.right * 360f + Vector3.up * -228f, 43, 258, 96 );

                itemShop.SetActive( true );
                itemShop.transform.FindChild( "Feel" ).gameObject.SetActive( false );
                titleIcon.spriteName = "icon_mini_disposable";
                boosterTitle.text = UnitySingleton<DataManager>.instance.GetText( 13000113 );                              // 일회용 아이템
                infinityInfoLabel.gameObject.SetActive( false );

                for ( int i = 0; i < boosterItems.Length; i++ )
                {
                    if ( boosterItems[i] != null )
                    {
                        boosterItems[i].SetActive( true );

                        #region product TableInfo 추출하여 Replcae
                        // The item's GameObject name selects its market table row.
                        LANVAREX.MarketProductType itemType = UtilManager.StringToEnum<LANVAREX.MarketProductType>( boosterItems[i].name );
                        LANVAREX.TableMarket rStuffProduct = UnitySingleton<DataManager>.instance.GetMarketTableInfo( itemType );
                        Transform marker = boosterItems[i].transform.FindChild( "Selector" );
                        if ( marker != null )
                        {
                            marker.gameObject.SetActive( false );
                        }

                        Transform itemName = boosterItems[i].transform.FindChild( "ItemName" );
                        if ( itemName != null )
                        {
                            itemName.GetComponent<UILabel>().text = UnitySingleton<DataManager>.instance.GetMarketTableName( itemType );
                        }

                        Transform price = boosterItems[i].transform.FindChild( "Price" );
                        if ( price != null )
                        {
                            int iapPrice = rStuffProduct.krw;
                            int cashPrice = rStuffProduct.cash;
                            int moneyPrice = rStuffProduct.money;
                            // Price precedence: KRW if nonzero, else cash if nonzero, else money.
                            // With krw 0, cash 30 and money 500, the label shows 30.
                            int priceValue = iapPrice != 0 ? iapPrice : cashPrice != 0 ? cashPrice : moneyPrice;
                            price.GetComponent<UILabel>().text = priceValue.ToString();
                        }
                        #endregion
                    }
                }
                #endregion
                break;
        }

        // Resizes the title icon to the sprite that was just chosen for the mode.
        titleIcon.MakePixelPerfect();
    }

    /// <summary>
    /// Toggles between buy and ad mode. Leaving ad mode asks for confirmation (text 15000002) when
    /// any item is already selected, because SetBooster clears the list and the markers. Entering
    /// ad mode switches at once with the red button.
    /// </summary>
    private void AdsOrGoldBuyClicked(GameObject go)
    {
        freeCompleteItemName = string.Empty;
        selector = null;

        // Ad mode: first check whether any item already has its Selector shown.
        if ( isAdsState )
        {
            bool isCheck = false;
            for ( int i = 0; i < boosterItems.Length; i++ )
            {
                if ( boosterItems[i] != null )
                {
                    Transform slector = boosterItems[i].transform.FindChild( "Selector" );

                    if ( slector.gameObject.activeSelf )
                    {
                        isCheck = true;
                        break;
                    }
                }
            }

            if ( isCheck )
            {
                UnitySingleton<PopupController>.instance.ShowPopup( POPUP_BUTTON_TYPE.DOUBLE, RemoveGettingItemOk, null, 0, 15000002 );
            }
            else
            {
                moveAdsOrGoldBuyButton.GetComponent<UISprite>().spriteName = "button_purple_158_47";

                moveAdsOrGoldBuyLabel.text = UnitySingleton<DataManager>.instance.GetText( 15000011 );

                RemoveGettingItemOk( null );
            }
        }
        else
        {
            // Buy mode: the button turns red with text 15000018, and SetBooster switches to ad
            // mode.
            moveAdsOrGoldBuyButton.GetComponent<UISprite>().spriteName = "button_red_158_47";

            moveAdsOrGoldBuyLabel.text = UnitySingleton<DataManager>.instance.GetText( 15000018 );

            SetBooster();
        }
    }

    /// <summary>
    /// Confirm callback from the popup, also called directly with null. It restores the purple
    /// button and leaves ad mode through SetBooster.
    /// </summary>
    private void RemoveGettingItemOk( GameObject go )
    {
        moveAdsOrGoldBuyButton.GetComponent<UISprite>().spriteName = "button_purple_158_47";

        moveAdsOrGoldBuyLabel.text = UnitySingleton<DataManager>.instance.GetText( 15000011 );

        SetBooster();
    }

    /// <summary>
    /// Each call inverts isAdsState, so two calls return to the starting mode. It clears the buy
    /// list, hides every marker, and rebinds item clicks to the handler for the new mode.
    /// </summary>
    public void SetBooster()
    {
        isAdsState = !isAdsState;

        boosterItemBuyList.Clear();

        for ( int i = 0; i < boosterItems.Length; i++ )
        {
            if ( boosterItems[i] != null )
            {
                if ( isAdsState )
                {
                    Singleton<NGUIHelper>.instance.UIEventListenerChange( boosterItems[i], BoosterItemAdsClick );
                }
                else
                {
                    Singleton<NGUIHelper>.instance.UIEventListenerChange( boosterItems[i], BoosterItemClick );
                }
            }
            else
            {
                Debug.LogError( "boosterItems[ " + i + " ]is Null" );
            }
        }

        // Redraws each item. Ad mode hides "Image" and centres the price label showing the free
        // text. Buy mode shows the image and the price at x 15.
        for ( int i = 0; i < boosterItems.Length; i++ )
        {
            if ( boosterItems[i] != null )
            {
                boosterItems[i].SetActive( true );

                #region product TableInfo 추출하여 Replcae
                LANVAREX.MarketProductType itemType = UtilManager.StringToEnum<LANVAREX.MarketProductType>( boosterItems[i].name );
                LANVAREX.TableMarket rStuffProduct = UnitySingleton<DataManager>.instance.GetMarketTableInfo( itemType );
                Transform marker = boosterItems[i].transform.FindChild( "Selector" );
                if ( marker != null )
                {
                    marker.gameObject.SetActive( false );
                }

                Transform itemName = boosterItems[i].transform.FindChild( "ItemName" );
                if ( itemName != null )
                {
                    itemName.GetComponent<UILabel>().text = UnitySingleton<DataManager>.instance.GetMarketTableName( itemType );
                }

                Transform image = boosterItems[i].transform.FindChild( "Image" );
                if ( image != null )
                {
                    if ( isAdsState )
                    {
                        image.gameObject.SetActive( false );
                    }
                    else
                    {
                        image.gameObject.SetActive( true );
                    }
                }

                Transform price = boosterItems[i].transform.FindChild( "Price" );
                if ( price != null )
                {
                    int iapPrice = rStuffProduct.krw;
                    int cashPrice = rStuffProduct.cash;
                    int moneyPrice = rStuffProduct.money;
                    int priceValue = iapPrice != 0 ? iapPrice : cashPrice != 0 ? cashPrice : moneyPrice;

                    if ( isAdsState )
                    {
                        price.localPosition = Vector3.right * 0f + Vector3.up * price.localPosition.y;

                        price.GetComponent<UILabel>().text = UnitySingleton<DataManager>.instance.GetText( 15000004 ); // 무료
                    }
                    else
                    {
                        price.localPosition = Vector3.right * 15f + Vector3.up * price.localPosition.y;
                        price.GetComponent<UILabel>().text = priceValue.ToString(); // 가격
                    }
                }
                #endregion
            }
        }
    }


    /// <summary>
    /// Toggles the item's marker. Selecting adds the name, and reselecting a listed name moves it
    /// to the end. Deselecting removes the name.
    /// </summary>
    public void BoosterItemClick( GameObject go )
    {
        selector = go.transform.FindChild( "Selector" );

        if ( selector.gameObject.activeSelf )
        {
            selector.gameObject.SetActive( false );

            // 개수를 넣을 떄 특정 번호 숫자의 int를 이용하여 더해줄 것이기 때문에 remove만 하면 된다. 
            if (boosterItemBuyList.Contains(go.name))
            {
                boosterItemBuyList.Remove(go.name);
            }
            else
            {
                Debug.LogError( "Coudn't not be found : Selector of boosterItem" );
            }
        }
        else
        {
            selector.gameObject.SetActive( true );

            if (boosterItemBuyList.Contains(go.name))
            {
                boosterItemBuyList.Remove( go.name );
                boosterItemBuyList.Add( go.name );
            }
            else
            {
                boosterItemBuyList.Add( go.name );
            }
        }
    }

    /// <summary>
    /// Saves the item name and marker first so the ad callback knows which item to grant. An item
    /// whose marker is already on only gets an info popup (15000003). Otherwise the user is asked
    /// to watch an ad (15000001).
    /// </summary>
    public void BoosterItemAdsClick( GameObject go )
    {
        freeCompleteItemName = go.name;

        selector = go.transform.FindChild( "Selector" );
        if ( selector.gameObject.activeSelf )
        {
            UnitySingleton<PopupController>.instance.ShowPopup( POPUP_BUTTON_TYPE.SINGLE, GetItemComplete, null, 0, 15000003 );
        }
        else
        {
            UnitySingleton<PopupController>.instance.ShowPopup( POPUP_BUTTON_TYPE.DOUBLE, FreeAdsOk, null, 0, 15000001 );
        }
    }

    private void GetItemComplete( GameObject go )
    {
    }


    /// <summary>
    /// When an ad is ready, shows the black background with a 5000-unit box collider, added only
    /// once, to catch clicks. ShowAdvertising is called either way, and its result comes back
    /// through AdvertisingComplete.
    /// </summary>
    private void FreeAdsOk( GameObject go )
    {
        if ( UnitySingleton<UnityAdsController>.instance.GETIsReady )
        {
            UIPanelBase panel = UnitySingleton<UIManager>.instance.ShowPanel( UI_PANEL.BLACK_BACKGROUND_PANEL, false );
            // Uses Unity's object bool conversion, which is false for null or destroyed panels.
            if ( ( bool )panel )
            {
                UIBlackBackGroundPanel bgpanel = panel as UIBlackBackGroundPanel;
                if ( bgpanel && bgpanel.blackTexture.GetComponent<BoxCollider>() == null )
                    bgpanel.blackTexture.gameObject.AddComponent<BoxCollider>().size = Vector3.one * 5000f;
            }
        }

        UnitySingleton<UnityAdsController>.instance.ShowAdvertising( AdvertisingComplete );
    }


    /// <summary>
    /// Removes the background and sets timeScale back to 1. Only FINISHED grants the item by
    /// showing its marker and adding its name once, at the end of the list. Every other result
    /// shows the failure popup 13001521.
    /// </summary>
    private void AdvertisingComplete( AdsCallBackType isResult )
    {
        UnitySingleton<UIManager>.instance.HidePanel( UI_PANEL.BLACK_BACKGROUND_PANEL );
        Time.timeScale = 1f;

        switch ( isResult )
        {
            case AdsCallBackType.FINISHED:
                {
                    selector.gameObject.SetActive( true );

                    if ( boosterItemBuyList.Contains( freeCompleteItemName ) )
                    {
                        boosterItemBuyList.Remove( freeCompleteItemName );
                        boosterItemBuyList.Add( freeCompleteItemName );
                    }
                    else
                    {
                        boosterItemBuyList.Add( freeCompleteItemName );
                    }

                    break;
                }
            case AdsCallBackType.NOFINISHED:
                {
                    UnitySingleton<PopupController>.instance.ShowPopup( POPUP_BUTTON_TYPE.SINGLE, AdsOk, null, 0, 13001521 ); // 광고가 실패하였습니다                 
                    break;
                }
            case AdsCallBackType.READYING:
                {
                    UnitySingleton<PopupController>.instance.ShowPopup( POPUP_BUTTON_TYPE.SINGLE, AdsOk, null, 0, 13001521 ); // 광고가 실패하였습니다
                    break;
                }
            case AdsCallBackType.SHOWING:
                {
                    UnitySingleton<PopupController>.instance.ShowPopup( POPUP_BUTTON_TYPE.SINGLE, AdsOk, null, 0, 13001521 ); // 광고가 실패하였습니다
                    break;
                }
        }
    }

    private void AdsOk( GameObject go )
    {
    }

    // event panel -> shop panel
    private void CashShopButtonClick( GameObject go )
    {
        // Opens the cash shop at the JEWEL category.
        Singleton<LobbyController>.instance.OpenCashShop( LANVAREX.MarketItemType.JEWEL, false );
    }

    public override void Awake_Init()
    {
        base.Awake_Init();
    }

    public override void Init()
    {
        base.Init();
    }
}
