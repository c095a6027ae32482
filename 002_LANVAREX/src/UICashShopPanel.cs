/*
 * Runs the lobby cash shop. A fixed pool of shop item prefabs is loaded into a grid once, and each
 * tab fills that pool from the market table for one product type. ShowCashShop wires the tab
 * buttons and records which type to open. It then either selects that tab at once or, on the first
 * call, waits for the grid's reposition callback to do it. Selecting a tab highlights it through
 * CashShopSelectorActivate and then calls SetItemType; the jewel tab first runs an in-app billing
 * query and fills only when that query reports back. The panel stays transparent from OnEnable
 * until SetItemType finishes, and closing it runs any callback stored for in-game use.
 */
using System;
using System.Collections.Generic;
using LANVAREX;
using UnityEngine;

public class UICashShopPanel : UIPanelBase {
   /// <summary>
   /// Size of the item pool built on the first ShowCashShop. SetItemType fills one slot per shown
   /// product, so a tab whose table yields more visible products than the pool holds indexes past
   /// the end of the list.
   /// </summary>
   private const int maxShopItem = 10;
   private readonly string cashShopItemPath = NGUIResourcesPath.NGUILobbyPanelPath + "LobbyShop_Item";
   public UIScrollView cashScrollView;
   public UIGrid cashGrid;
   /// <summary>
   /// Pool of shop item components under the grid, reused by every tab. An empty list is how
   /// ShowCashShop tells that the pool has not been built yet.
   /// </summary>
   private List<CashShopItem> cashShopItemList = new List<CashShopItem>();
   public GameObject[] cashShopTapButtons;

   public GameObject closeButton;
   public GameObject jewelButton;
   public GameObject characterButton;
   public GameObject moneyButton;
   public GameObject manduButton;
   public GameObject upStoneButton;

   /// <summary>
   /// Type requested by the last ShowCashShop, kept so that the deferred SortComplete can pick the
   /// same tab. OnDisable resets it to NONE.
   /// </summary>
   private MarketItemType openMarketType = MarketItemType.NONE;
   /// <summary>
   /// Callback run once when the panel is disabled. ShowCashShop clears it, so SetActionFromInGame
   /// has to be called after ShowCashShop for the callback to survive.
   /// </summary>
   private Action actionFromInGame = null;
   /// <summary>
   /// Null until the first fill, then holds the grid's original x, so the shift is always taken
   /// from the same base instead of adding up.
   /// </summary>
   private float? cashGridBaseX = null;
   public UIScrollBar scrollBar;
   public UISprite jewelSaleSprite;

   protected override void PopupClose(GameObject go) {}

   public override void Awake_Init() {
      base.Awake_Init();
   }

   public override void Init() {
      base.Init();
   }

   void OnEnable() {
      // Hidden on enable; SetItemType sets alpha back to 1 once the slots are filled, so a
      // half-filled list is not shown.
      GetComponent<UIPanel>().alpha = 0.0f;
      for (int i = 0; i < cashShopTapButtons.Length; i++)
         cashShopTapButtons[i].transform.FindChild("Label").GetComponent<UILabel>().text = UnitySingleton<DataManager>.instance.GetText(15000006 + i);
   }

   void OnDisable() {
      openMarketType = MarketItemType.NONE;
      if (actionFromInGame != null) {
         actionFromInGame();
         actionFromInGame = null;
      }
   }

   /// <summary>
   /// A null argument is ignored, so this cannot clear a callback that is already stored.
   /// </summary>
   public void SetActionFromInGame(Action action = null) {
      if (action != null)
         actionFromInGame = action;
   }

   public void ShowCashShop(MarketItemType itemType, bool isInGame = false) {
      jewelSaleSprite.gameObject.SetActive(false);
      actionFromInGame = null;
      // Handlers are registered again on every call; each tab handler highlights its button and
      // then fills the list.
      Singleton<NGUIHelper>.instance.UIEventListenerConfirm(jewelButton, JewelTapClicked);
      Singleton<NGUIHelper>.instance.UIEventListenerConfirm(moneyButton, MoneyTapClicked);
      Singleton<NGUIHelper>.instance.UIEventListenerConfirm(manduButton, ManduTapClicked);
      Singleton<NGUIHelper>.instance.UIEventListenerConfirm(upStoneButton, UpstoneTapClicked);
      Singleton<NGUIHelper>.instance.UIEventListenerConfirm(characterButton, CharacterTapClicked);
      Singleton<NGUIHelper>.instance.UIEventListenerConfirm(closeButton, CloseClicked);

      openMarketType = itemType;
      // The field initializer creates the list, so this really tests whether the pool was already
      // built; a built pool can be filled right away.
      if (cashShopItemList != null && cashShopItemList.Count > 0) {
         SetOpenCashShopType();
      }
      else {
         cashShopItemList.Clear();
         for (var i = 0; i < maxShopItem; i++) {
            // Each prefab load is given the grid as parent. A result without a CashShopItem
            // component is not added to the pool, which can then hold fewer than maxShopItem
            // slots.
            UnityEngine.GameObject go = UnitySingleton<ResourceManager>.instance.LoadPrefap(cashShopItemPath, cashGrid.gameObject);
            CashShopItem cashShopItem = go.GetComponent<CashShopItem>();
            if (cashShopItem) {
               cashShopItemList.Add(cashShopItem);
            }
         }
         // On the first build, the tab is picked only after the grid has laid out the new slots,
         // through SortComplete. SetItemType later clears this callback so that its own reposition
         // request does not pick the tab again and loop.
         cashGrid.onReposition = SortComplete;
         cashGrid.repositionNow = true;
      }
      // In game, only the tab named JewelTap is shown and drawn as selected, and every other tab
      // is hidden; which list is filled still follows openMarketType.
      if (isInGame) {
         for (var i = 0; i < cashShopTapButtons.Length; i++) {
            if (cashShopTapButtons[i].name == "JewelTap") {
               cashShopTapButtons[i].SetActive(true);
               cashShopTapButtons[i].transform.FindChild("Selector").gameObject.SetActive(true);
               cashShopTapButtons[i].transform.FindChild("Label").GetComponent<UILabel>().effectColor = new Color(141 / 255.0f, 101 / 255.0f, 15 / 255.0f, 255 / 255.0f);
            }
            else {
               cashShopTapButtons[i].SetActive(false);
               cashShopTapButtons[i].transform.FindChild("Selector").gameObject.SetActive(false);
               cashShopTapButtons[i].transform.FindChild("Label").GetComponent<UILabel>().effectColor = new Color(99 / 255.0f, 99 / 255.0f, 99 / 255.0f, 255 / 255.0f);
            }
         }
      }
      else {
         // Outside the game every tab is shown, and highlighting is left to
         // CashShopSelectorActivate.
         for (var i = 0; i < cashShopTapButtons.Length; i++)
            cashShopTapButtons[i].SetActive(true);
      }
   }

   /// <summary>
   /// Routes the stored type to the matching tab handler, with NONE falling back to the jewel tab.
   /// An enum value not listed here fills nothing and only resets the scroll bar.
   /// </summary>
   private void SetOpenCashShopType() {
      switch (openMarketType) {
         case MarketItemType.JEWEL:
            JewelTapClicked(jewelButton.gameObject);
            break;
         case MarketItemType.MONEY:
            MoneyTapClicked(moneyButton.gameObject);
            break;
         case MarketItemType.MANDU:
            ManduTapClicked(manduButton.gameObject);
            break;
         case MarketItemType.UPSTONE:
            UpstoneTapClicked(upStoneButton.gameObject);
            break;
         case MarketItemType.CHARACTER:
            CharacterTapClicked(characterButton.gameObject);
            break;
         case MarketItemType.NONE:
            JewelTapClicked(jewelButton.gameObject);
            break;
      }
      // Moves the list back to its start after a tab change.
      if (scrollBar != null)
         scrollBar.value = 0.0f;
   }

   void SortComplete() {
      SetOpenCashShopType();
   }

   void CloseClicked(GameObject go) {
      gameObject.SetActive(false);
   }

   /// <summary>
   /// The query-complete handler is attached before the billing init calls, so a result raised
   /// during InAppBillingAfterInit is still caught. In this tab the list is filled only from
   /// JewelTapComplete.
   /// </summary>
   void JewelTapClicked(GameObject go) {
      CashShopSelectorActivate(go);
      UnitySingleton<InAppBillingManager>.instance.InAppBillingBeforeInit();
      InAppBillingManager.queryComplete += JewelTapComplete;
      UnitySingleton<InAppBillingManager>.instance.SetBillingSystem(false);
      UnitySingleton<InAppBillingManager>.instance.InAppBillingAfterInit();
   }

   /// <summary>
   /// Removes itself from the static event so that one query fills the list once. The list is
   /// filled whether or not the query succeeded, and an empty SKU list makes SetItemType fall back
   /// to table prices.
   /// </summary>
   void JewelTapComplete(bool isQuerySuccess) {
      UnitySingleton<UIManager>.instance.LoadingPanelHide();
      InAppBillingManager.queryComplete -= JewelTapComplete;
      SetItemType(MarketyType.Jewel);
   }

   void MoneyTapClicked(GameObject go) {
      CashShopSelectorActivate(go);
      SetItemType(MarketyType.Money);
   }

   void ManduTapClicked(GameObject go) {
      CashShopSelectorActivate(go);
      SetItemType(MarketyType.Mandu);
   }

   void UpstoneTapClicked(GameObject go) {
      CashShopSelectorActivate(go);
      SetItemType(MarketyType.UpStone);
   }

   void CharacterTapClicked(GameObject go) {
      CashShopSelectorActivate(go);
      SetItemType(MarketyType.Character);
   }

   void JewelReadyOk(GameObject go) {

   }

   void JewelReadyCancel(GameObject go) {

   }

   /// <summary>
   /// Fills the pool for one product type in two passes: first at most one advertising product,
   /// then every purchasable product in table order, each taking the next free slot counted by
   /// itemListCnt. Example: a table of stage_coin_005, buff_00 and two coin packs puts the ad in
   /// slot 0 and the packs in slots 1 and 2, and hides slots 3 to 9.
   /// </summary>
   private void SetItemType(MarketyType itemType) {
      TableMarket[] cashInfo = null;
      var itemListCnt = 0;
      cashInfo = UnitySingleton<DataManager>.instance.GetMarketTablesInfo(itemType);
      //광고 구현을 위한 상품 Add.
      for (int i = 0; i < cashInfo.Length; i++) {
         // The break stops at the first advertising row, so only one ad slot is shown even if both
         // codes are in the table; its price text comes from the cash column.
         if (cashInfo[i].product_code == "stage_coin_005" || cashInfo[i].product_code == "up_stone_005") {
            cashShopItemList[itemListCnt].SetFirstJewelIconActivate(false);
            cashShopItemList[itemListCnt].gameObject.SetActive(true);
            cashShopItemList[itemListCnt].SetCashShopItem(MarketyType.Advertising, cashInfo[i].product_icon, UnitySingleton<DataManager>.instance.GetMarketTableName(cashInfo[i].product_code), cashInfo[i].amount, cashInfo[i].bonus, cashInfo[i].cash.ToString(), cashInfo[i].product_code, false);
            itemListCnt++;
            break;
         }
      }
      
      //광고 이외의 구매 상품들만 나오게 함.
      for (var i = 0; i < cashInfo.Length; i++) {
         // Advertising and buff rows are skipped here, so buff rows never appear in this list.
         if (cashInfo[i].product_code != "stage_coin_005" &&
             cashInfo[i].product_code != "up_stone_005" &&
             cashInfo[i].product_code != "buff_00" &&
             cashInfo[i].product_code != "buff_01" &&
             cashInfo[i].product_code != "buff_02") {                    
            bool charBuyWarning = false;
            // Each pair of character codes is tied to one character id. The warning flag is raised
            // when the user already owns that character and is passed on to the slot.
            switch (cashInfo[i].product_code) {
               case "character001":
               case "character004":
                  if (UnitySingleton<NetworkTableHelper>.instance.GetUserCharacterCheck("3020001"))
                     charBuyWarning = true;
                  break;
               case "character002":
               case "character005":
                  if (UnitySingleton<NetworkTableHelper>.instance.GetUserCharacterCheck("3030001"))
                     charBuyWarning = true;
                  break;
               case "character003":
               case "character006":
                  if (UnitySingleton<NetworkTableHelper>.instance.GetUserCharacterCheck("3040001"))
                     charBuyWarning = true;
                  break;
            }

            string cashString = string.Empty;
            if (itemType == MarketyType.Jewel) {
               // A product already recorded in local prefs hides the first-buy icon. Otherwise the
               // server's first-cash list is searched: a match is saved to prefs and hides the
               // icon, while no match shows it.
               if (CustomPlayerPrefs.GetBoolData(string.Format(DataKey.JewelFirstBuyComfirm, cashInfo[i].product_code))) {
                  cashShopItemList[itemListCnt].SetFirstJewelIconActivate(false);
               }
               else {
                  var jewelActivate = false;
                  NetworkPacketProtocol.CFirstCash[] fisrtCashItem = UnitySingleton<NetworkTableHelper>.instance.GetFirstCash();
                  for (int j = 0; j < fisrtCashItem.Length; j++) {
                     // Null entries in the server array are skipped.
                     if (fisrtCashItem[j] != null) {
                        if ((fisrtCashItem[j]).product_code == cashInfo[i].product_code) {
                           CustomPlayerPrefs.SetBool(string.Format(DataKey.JewelFirstBuyComfirm, cashInfo[i].product_code), true);
                           jewelActivate = true;
                           break;
                        }
                     }
                  }
                  if (!jewelActivate)
                     cashShopItemList[itemListCnt].SetFirstJewelIconActivate(true);
                  else
                     cashShopItemList[itemListCnt].SetFirstJewelIconActivate(false);
               }
               // SKU prices are read at the table index i, not at the slot index, so advertising
               // and buff rows still count toward the position.
               if (UnitySingleton<InAppBillingManager>.instance.GETSkuList != null && UnitySingleton<InAppBillingManager>.instance.GETSkuList.Count > 0) {
                  // 인앱을 이용한 가격 체크는 리스트 순서가 상품 순서와 같음.
                  cashString = UnitySingleton<InAppBillingManager>.instance.GETSkuList[i].price;
               }
               else {
                  // Without SKU data, the price falls back to the krw column when it is above
                  // zero, else the cash column; for example, krw 0 and cash 50 shows 50.
                  cashString = cashInfo[i].krw > 0 ? cashInfo[i].krw.ToString() : cashInfo[i].cash.ToString();
               }
            }
            else {
               // Non-jewel tabs show the cash column and never show the first-buy icon.
               cashString = cashInfo[i].cash.ToString();
               cashShopItemList[itemListCnt].SetFirstJewelIconActivate(false);
            }

            cashShopItemList[itemListCnt].gameObject.SetActive(true);

            cashShopItemList[itemListCnt].SetCashShopItem(itemType, UnitySingleton<DataManager>.instance.GetMarketTableIconName(cashInfo[i].product_code), UnitySingleton<DataManager>.instance.GetMarketTableName(cashInfo[i].product_code), cashInfo[i].amount, cashInfo[i].bonus, cashString, cashInfo[i].product_code, charBuyWarning);

            itemListCnt++;
         }
      }
      // Slots left over from a longer previous tab are hidden.
      for (int i = itemListCnt; i < cashShopItemList.Count; i++) {
         cashShopItemList[i].gameObject.SetActive(false);
      }
      // Cleared before the reposition request so that this layout pass does not call SortComplete
      // and refill the list.
      cashGrid.onReposition = null;
      cashGrid.repositionNow = true;
      // Places the grid 60 units left of its starting x on every fill, after the reposition request.
      if (cashGrid != null) {
         // Example: a grid first seen at x 100 is set to x 40 on this fill and every later one,
         // keeping its current y, with z set to 0.
         if (cashGridBaseX == null) cashGridBaseX = cashGrid.transform.localPosition.x;
         cashGrid.transform.localPosition = Vector3.right * (cashGridBaseX.Value - 60) + Vector3.up * cashGrid.transform.localPosition.y;
      }
      if (scrollBar != null) scrollBar.value = 0.0f;
      // Reveals the panel that OnEnable hid, now that the slots are filled.
      GetComponent<UIPanel>().alpha = 1.0f;
   }

   /// <summary>
   /// Finds the partner product code of the bought character and switches the first active slot
   /// showing that partner to the bought state, releasing its buy button listener. Example: buying
   /// character002 updates the slot for character005. A code outside the six leaves calcdProd
   /// empty.
   /// </summary>
   public void CharacterBuyComplete(string productCode) {
      string calcdProd = string.Empty;
      switch (productCode) {
         case "character001":
            calcdProd = "character004";
            break;
         case "character002":
            calcdProd = "character005";
            break;
         case "character003":
            calcdProd = "character006";
            break;
         case "character004":
            calcdProd = "character001";
            break;
         case "character005":
            calcdProd = "character002";
            break;
         case "character006":
            calcdProd = "character003";
            break;
      }

      for (int i = 0; i < cashShopItemList.Count; i++) {
         if (cashShopItemList[i].gameObject.activeSelf && cashShopItemList[i].itemProductCode == calcdProd) {
            cashShopItemList[i].buyRoot.SetActive(false);
            cashShopItemList[i].characterBuyCompleteRoot.SetActive(true);
            UIEventListener.ReleaseListener(cashShopItemList[i].buyButton);
            break;
         }
      }
   }

   /// <summary>
   /// Highlights the tab whose button object is the same reference as go and dims the rest; a go
   /// that is not in cashShopTapButtons dims every tab.
   /// </summary>
   void CashShopSelectorActivate(GameObject go) {
      for (var i = 0; i < cashShopTapButtons.Length; i++) {
         if (cashShopTapButtons[i] == go) {
            cashShopTapButtons[i].transform.FindChild("Selector").gameObject.SetActive(true);
            cashShopTapButtons[i].transform.FindChild("Label").GetComponent<UILabel>().effectColor = new Color(141 / 255.0f, 101 / 255.0f, 15 / 255.0f, 255 / 255.0f);
         }
         else {
            cashShopTapButtons[i].transform.FindChild("Selector").gameObject.SetActive(false);
            cashShopTapButtons[i].transform.FindChild("Label").GetComponent<UILabel>().effectColor = new Color(99 / 255.0f, 99 / 255.0f, 99 / 255.0f, 255 / 255.0f);
         }
      }
   }

   public override void OnDestroy() {
      base.OnDestroy();
   }

}
