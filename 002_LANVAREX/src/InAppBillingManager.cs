/*
 * Runs Google Play in-app billing for one purchase at a time. Each ProductPurchase rebuilds a
 * listener object wired to this class's handlers, starts a 10-second timeout and initialises
 * billing. When billing is supported, the listed SKUs are queried. The query handler sorts them by
 * price, splits off the monthly SKU, consumes owned purchases and, if SetBillingSystem(true) was
 * called, starts the purchase. A successful purchase is then consumed, and the consume-success
 * handler hands the result to the caller's callback once. inAppState tells that handler which step
 * asked for the consume.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

    #region Ingame Purhcase

        public class InAppBillingManager : UnitySingleton<InAppBillingManager>
        {
            /// <summary>
            /// Copy of the "month_01" SKU taken out of skuList by the inventory success handler;
            /// null until such a query has found it.
            /// </summary>
            private GoogleSkuInfo skuMonthlyFee;

            /// <summary>
            /// Written only by SetBillingSystem; while false, a successful inventory query does not
            /// start the purchase.
            /// </summary>
            private bool isInAppBillingInit = false;

            /// <summary>
            /// Caller's result callback; the shown code calls it only with true after a purchase's
            /// consume succeeds, then clears it so it runs at most once.
            /// </summary>
            private Action<bool, GooglePurchase> purchaseComplete;

            /// <summary>
            /// Reset to Initilize by InAppBillingBeforeInit and set to Purchase only by
            /// PurchaseSucceededEvent, so consumes issued during the inventory step never reach the
            /// caller's callback.
            /// </summary>
            private InAppBillingState inAppState = InAppBillingState.None;
            
            /// <summary>
            /// Static event raised with true after each successful inventory query and with false
            /// when the query fails.
            /// </summary>
            public static event Action<bool> queryComplete;
            
            private enum InAppBillingState : int
            {
                Initilize = 0,
                InventoryQuery,
                Purchase,
                Consume,
                None
            }
            
            /// <summary>
            /// 플레이 스토어에 퍼블리싱된 어플리케이션의 구글 라이센스 (Base64에 Safe64 처리)
            /// </summary>
            private string googlePlayPublicKey = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
            
            /// <summary>
            /// 판매되는 상품의 ID, 플레이 스토어에서 상품의 ID를 생성해 줌
            /// </summary>
            private string[] googlePlayAndroidSkus = new string[] {
                "product_001",
                "product_002",
                "product_003",
                "product_004",
                "product_005",
                "product_006",
                "month_01"
            };
            
            /// <summary>
            /// Reset to empty by InAppBillingBeforeInit, then set by ProductPurchase; read when the
            /// inventory query succeeds and again when the user retries after a failed purchase.
            /// </summary>
            private string buyRequestProductID = string.Empty;

            private List<GoogleSkuInfo> skuList = new List<GoogleSkuInfo>();
            /// <summary>
            /// Hands out the live list, not a copy; each successful query clears that list object
            /// and replaces the field with the sorted result minus the monthly SKU.
            /// </summary>
            public List<GoogleSkuInfo> GETSkuList
            {
                get
                {
                    if(null != skuList)
                        return skuList;
                    else
                        return null;
                }
            }

            public GoogleSkuInfo GETMontlyFee
            {
                get
                {
                    if(null != skuMonthlyFee)
                        return skuMonthlyFee;
                    else
                        return null;
                }
            }

			protected override void AwakeInit()
			{
                base.AwakeInit();
			}
            
            protected override void Init()
            {
                base.Init();
            }

            /// <summary>
            /// Destroys any existing "IABListener" object and builds a new one, so the handlers
            /// below are bound to this instance. It also clears the pending product ID and
            /// callback, which is why ProductPurchase sets both only after calling it.
            /// </summary>
            public void InAppBillingBeforeInit()
            {
                UnitySingleton<UIManager>.instance.ShowPanel(UI_PANEL.LITTLE_LOADING_PANEL, false);
                // 비인가 앱을 상대로, 구매처리를 방지하기 위한 설정
                GoogleIAB.setAutoVerifySignatures(true);

                inAppState = InAppBillingState.Initilize;
                
                buyRequestProductID = string.Empty;

                if(null != purchaseComplete)
                    purchaseComplete = null;
                
                string IABListener = "IABListener";
                
                // Destroy takes effect at the end of the frame, so the old and new listener
                // objects can exist together briefly; the new object has no listener yet, so
                // AddComponent is the branch taken.
                if(GameObject.Find(IABListener))
                    GameObject.Destroy(GameObject.Find(IABListener));
                
                GameObject go = new GameObject(IABListener);
                GoogleIABEventListener eventListner = null;
                
                if(null == go.GetComponent<GoogleIABEventListener>())
                    eventListner = go.AddComponent<GoogleIABEventListener>();
                else
                    eventListner = go.GetComponent<GoogleIABEventListener>();
                
                eventListner.ExternalBillingSupportedEvent = null;
                eventListner.ExternalBillingSupportedEvent = new Action(BillingSupportedEvent);

                eventListner.ExternalBillingNotSupportedEvent = null;
                eventListner.ExternalBillingNotSupportedEvent = new Action<string>(BillingNotSupportedEvent);

                eventListner.ExternalQueryInventorySucceededEvent = null;
                eventListner.ExternalQueryInventorySucceededEvent = new Action<List<GooglePurchase>, List<GoogleSkuInfo>>(QueryInventorySucceededEvent);
                
                eventListner.ExternalQueryInventoryFailedEvent = null;
                eventListner.ExternalQueryInventoryFailedEvent = new Action<string>(QueryInventoryFailedEvent);

                eventListner.ExternalPurchaseCompleteAwaitingVerificationEvent = null;
                eventListner.ExternalPurchaseCompleteAwaitingVerificationEvent = new Action<string, string>(PurchaseCompleteAwaitingVerificationEvent);

                eventListner.ExternalPurchaseSucceededEvent = null;
                eventListner.ExternalPurchaseSucceededEvent = new Action<GooglePurchase>(PurchaseSucceededEvent);

                eventListner.ExternalPurchaseFailedEvent = null;
                eventListner.ExternalPurchaseFailedEvent = new Action<string, int>(PurchaseFailedEvent);

                eventListner.ExternalConsumePurchaseSucceededEvent = null;
                eventListner.ExternalConsumePurchaseSucceededEvent = new Action<GooglePurchase>(ConsumePurchaseSucceededEvent);

                eventListner.ExternalConsumePurchaseFailedEvent = null;
                eventListner.ExternalConsumePurchaseFailedEvent = new Action<string>(ConsumePurchaseFailedEvent);
            }
            
            /// <summary>
            /// Must run after InAppBillingBeforeInit, because the supported or not-supported result
            /// of init arrives through the listener wired there.
            /// </summary>
            public void InAppBillingAfterInit()
            {
                GoogleIAB.init(googlePlayPublicKey);
            }
            
            public void SetBillingSystem(bool isResult)
            {
                isInAppBillingInit = isResult;
            }
            
            /// <summary>
            /// 클래스 외부에서 접근하는 상품 구매 처리 메소드, 구매 성공 또는 실패 시 request파라미터로 받은 메소드가 호출 된다.
            /// </summary>
            /// <param name="productID">구입을 원하는 상품의 ID, googlePlayAndroidSkus 배열 참조</param>
            /// <param name="response">결과값을 반환받는 리턴</param>
            public void ProductPurchase(string productID, Action<bool, GooglePurchase> response)
            {
                // Called first because it clears the product ID and callback assigned on the next
                // lines; a null response leaves no callback at all.
                InAppBillingBeforeInit();
                buyRequestProductID = productID;

                if(null != response)
                {
                    purchaseComplete = null;
                    purchaseComplete = response;
                }

                // Only one timeout runs at a time. If neither billing-supported nor
                // billing-not-supported arrives within 10 seconds, RequestPreWaitComplete shows
                // its popup.
                if(IsInvoking("RequestPreWaitComplete"))
                    CancelInvoke("RequestPreWaitComplete");

                Invoke("RequestPreWaitComplete", 10f);

                InAppBillingAfterInit();
            }

            private void RequestPreWaitComplete()
            {
                // The timeout only hides the loading panel and shows a popup; it does not stop
                // billing, so a late supported event still queries and purchases.
                CancelInvoke("RequestPreWaitComplete");
                UnitySingleton<UIManager>.instance.LoadingPanelHide();
                UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.SINGLE, null, null, 0, 9);
            }

            /// <summary>
            /// 외부에서 직접 호출하지 않음. Initilize시 실행되는 플레이스토어 연동 초기화 완료 시 반응하는 메소드
            /// </summary>
            private void BillingSupportedEvent()
            {
                // From here on no timer guards the inventory query or the purchase.
                CancelInvoke("RequestPreWaitComplete");
                GoogleIAB.queryInventory(googlePlayAndroidSkus);
            }

            /// <summary>
            /// 외부에서 직접 호출하지 않음. Initilize시 실행되는 플레이스토어 연동 초기화 오류 발생 시 반응하는 메소드
            /// </summary>
            private void BillingNotSupportedEvent(string error)
            {
                CancelInvoke("RequestPreWaitComplete");
                UnitySingleton<UIManager>.instance.LoadingPanelHide();
                // The raw error string is the popup's message; SupportedConfirm does nothing when
                // the popup closes.
                UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.SINGLE, SupportedConfirm, null, string.Empty, error);
            }

            private void SupportedConfirm(GameObject go)
            {
            }
            
            /// <summary>
            /// 외부에서 직접 호출하지 않음. 구매 예정 상품이 Available items에 존재하는지 등을 체크 후 반응하는 메소드
            /// 선행 처리 확인 후 상품 구매 실행 비 인가 어플리케이션의 경우 (배포전 링크를 통해 설치된 어플리케이션 등의 경우) 결제 오류 발생
            /// </summary>
            private void QueryInventorySucceededEvent(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
            {
                if(null == skuList)
                    skuList = new List<GoogleSkuInfo>();

                // Clear empties the old list object, which GETSkuList callers may still hold,
                // before the field is pointed at the query's list; the sort then reorders that
                // list in place.
                skuList.Clear();
                skuList = skus;
                SortByPriceAscending(ref skuList);

                for(int i = 0; i < skuList.Count; i++)
                {
                    // The monthly SKU is copied field by field through a dictionary into a new
                    // GoogleSkuInfo kept in skuMonthlyFee, and removed from skuList so it is not
                    // listed among the products.
                    if(skuList[i].productId == "month_01")
                    {
                        Dictionary<string, object> tempGoogle = new Dictionary<string, object>();
                        tempGoogle.Clear();

                        tempGoogle.Add("title", skuList[i].title);
                        tempGoogle.Add("price", skuList[i].price);
                        tempGoogle.Add("type", skuList[i].type);
                        tempGoogle.Add("description", skuList[i].description);
                        tempGoogle.Add("productId", skuList[i].productId);
                        tempGoogle.Add("price_currency_code", skuList[i].priceCurrencyCode);
                        tempGoogle.Add("price_amount_micros", skuList[i].priceAmountMicros);
                        
                        skuMonthlyFee = new GoogleSkuInfo(tempGoogle);

                        skuList.Remove(skuList[i]);
                    }
                }

                List<string> itemList = new List<string>();
                itemList.Clear();

                // Only purchases in the Purchased state are consumed; since inAppState is still
                // Initilize, their consume results do not fire the caller's callback.
                for(int i = 0; i < purchases.Count; i++)
                {
                    if(purchases[i].purchaseState == GooglePurchase.GooglePurchaseState.Purchased)
                        itemList.Add(purchases[i].productId);
                }
                
                if(null != itemList && itemList.Count > 0)
                    GoogleIAB.consumeProducts(itemList.ToArray());

                // The purchase request is issued before queryComplete fires, and
                // queryComplete(true) fires whether or not a purchase was started.
                if(isInAppBillingInit == true)
                {
                    GoogleIAB.purchaseProduct(buyRequestProductID);
                }
                
                if(queryComplete != null)
                    queryComplete(true);
            }
            
            /// <summary>
            /// 오름차순 정렬
            /// </summary>
            public void SortByPriceAscending(ref List<GoogleSkuInfo> skusList)
            {
                // Exchange sort: each position i is compared with every later j, and the pair is
                // swapped when the left price is higher, so after pass i that position holds the
                // cheapest of the rest. Prices are compared by their digits only: "$0.99" becomes
                // "099", which is 99, and "$1.99" becomes 199. A pair with a null entry is left as
                // it is. A price with no digits makes Convert.ToInt32 throw FormatException, and
                // more digits than int holds makes it throw OverflowException.
                int i = 0;
                int j = 0;
                GoogleSkuInfo temp = null;

                for(i = 0;i < skusList.Count - 1; i++)
                {
                    for(j = i + 1;j < skusList.Count;j++)
                    {
                        if(skusList[i] != null && skusList[j] != null)
                        {
                            string leftString = Regex.Replace(skusList[i].price,@"\D",string.Empty);
                            string rightString= Regex.Replace(skusList[j].price,@"\D",string.Empty);
                            
                            int leftInt = Convert.ToInt32(leftString);
                            int rightInt = Convert.ToInt32(rightString);

                            if(leftInt > rightInt)
                            {
                                temp = skusList[i];
                                skusList[i] = skusList[j];
                                skusList[j] = temp;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// 외부에서 직접 호출하지 않음. 구매 예정 상품이 Available items에 존재하는지 등을 체크를 실패한 경우 반응하는 메소드
            /// </summary>
            private void QueryInventoryFailedEvent(string error)
            {
                // On failure the loading panel is hidden, listeners get false, and consumption is
                // requested for every listed SKU ID, not only for owned ones.
                UnitySingleton<UIManager>.instance.LoadingPanelHide();

                if(queryComplete != null)
                    queryComplete(false);

                GoogleIAB.consumeProducts(googlePlayAndroidSkus);
            }
            
            /// <summary>
            /// 외부에서 직접 호출하지 않음. App 내부의 공개키로 이중 서명이 요구될 경우 사용하는 메소드,  
            /// GoogleIAB.setAutoVerifySignatures(true); 로 이중 서명을 수행하지 않음. 해당 메소드 사용하지 않음.
            /// </summary>
            private void PurchaseCompleteAwaitingVerificationEvent(string purchaseData, string signature)
            {
            }

            /// <summary>
            /// 외부에서 직접 호출하지 않음. 상품 구매 성공 시 반응하는 메소드
            /// </summary>
            private void PurchaseSucceededEvent(GooglePurchase purchases)
            {
                // Marks the state so that the consume success that follows is passed on to the
                // caller.
                inAppState = InAppBillingState.Purchase;
                GoogleIAB.consumeProduct(purchases.productId);
            }


            /// <summary>
            /// 외부에서 직접 호출하지 않음. 상품 구매 실패 시 반응하는 메소드
            /// </summary>
            private void PurchaseFailedEvent(string error, int response)
            {
                UnitySingleton<UIManager>.instance.LoadingPanelHide();
                // Closing this popup opens a two-button popup; its OK button retries
                // purchaseProduct with the same product ID directly, without running init again or
                // restarting the timeout.
                UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.SINGLE, PurchaseFailedOk, null, 13000029, 13000030);
            }

            private void PurchaseFailedOk(GameObject go)
            {
                UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.DOUBLE, NetworkErrorPurchaseOk, NetworkErrorPurchaseCancel, 13100022, 13100023);
            }

            private void NetworkErrorPurchaseOk(GameObject go)
            {
                GoogleIAB.purchaseProduct(buyRequestProductID);
            }

            private void NetworkErrorPurchaseCancel(GameObject go)
            {
            }

            /// <summary>
            /// 외부에서 직접 호출하지 않음. 상품 소비 상태로 변경 성공 시 반응하는 메소드
            /// </summary>
            private void ConsumePurchaseSucceededEvent(GooglePurchase purchase)
            {
                // Only a consume that follows a purchase reaches the callback; clearing it
                // afterwards keeps a second consume success from calling it again.
                switch(inAppState)
                {
                    case InAppBillingState.Purchase :
                        if(null != purchaseComplete)
                        {
                            purchaseComplete(true, purchase);
                            purchaseComplete = null;
                        }

                        break;
                }
            }

            /// <summary>
            /// 외부에서 직접 호출하지 않음. 상품 소비 상태로 변경 실패 시 반응하는 메소드
            /// </summary>
            private void ConsumePurchaseFailedEvent(string error)
            {
            }

			protected override void OnDestroy()
			{
                inAppState = InAppBillingState.None;

				base.OnDestroy();
			}
            
            /// <summary>
            /// Unlike OnDestroy, quitting also unbinds the billing service before the base class
            /// runs.
            /// </summary>
            public override void OnApplicationQuit()
            {
                inAppState = InAppBillingState.None;
                GoogleIAB.unbindService();
                base.OnApplicationQuit();
            }
        }

    #endregion
