/*
 * Shows the character booster packages. Each package's state and its price or remaining time come
 * from the server's cached booster time and a locally stored advertising timestamp. Every package
 * timer then starts from the shared static remainTime. A purchase is signalled through the static
 * buyComplete flag, which Update turns into locked buying and restarted timers on the next frame
 * while the panel is active.
 */
using LANVAREX;
using UnityEngine;

public class UICharacterBoosterPanel : UIPanelBase {
   public GameObject closeButton;
   public CharacterBoosterItem[] characterBoosterPackages;

   /// <summary>
   /// Any code can set this flag; Update consumes it only while this panel is active.
   /// </summary>
   public static bool buyComplete = false;
   public static int remainTime;

   protected override void PopupClose(GameObject go) {}

   void OnEnable() {
      Singleton<LobbyController>.instance.SetCharacterBoosterPackPanelCache(this);
      NetworkPacketProtocol.CCharacterBooster cachedBooster = UnitySingleton<NetworkTableHelper>.instance.GetCharacterBooster();
      // A null remain_time counts as no booster time; any other text must parse as an int.
      int cachedBoosterTime = cachedBooster.remain_time == null ? 0 : int.Parse(cachedBooster.remain_time);
      int advertisingTime = CustomPlayerPrefs.GetIntData(DataKey.FreeBoosterAdvertisingTimeStamp);
      TableMarket[] marketTable = UnitySingleton<DataManager>.instance.GetMarketTablesInfo(MarketyType.CharacterBooster);

      // The market table is read by package index, so it needs at least as many rows as there are
      // packages.
      for (int i = 0; i < characterBoosterPackages.Length; i++) {
         // The state starts as 0 with no booster time and as 1 otherwise. A state of 0 is then
         // replaced by BUY when an advertising timestamp is stored, or by NO_BUY when none is.
         var boosterState = (BoostState)(cachedBoosterTime == 0 ? 0 : 1);
         if (marketTable[i].product_code == "buff_00") {
            characterBoosterPackages[i].SetBoostAds(marketTable[i].product_code, UnitySingleton<DataManager>.instance.GetMarketTableName(marketTable[i].product_code), advertisingTime);
         }
         else {
            if (boosterState == 0) {
               if (advertisingTime > 0) {
                  boosterState = BoostState.BUY;
               }
               else
                  boosterState = BoostState.NO_BUY;
            }
            // Shows the table's cash price when no booster time remains, otherwise the remaining
            // time.
            characterBoosterPackages[i].SetBoostItem(boosterState, marketTable[i].product_code, UnitySingleton<DataManager>.instance.GetMarketTableName(marketTable[i].product_code), cachedBoosterTime == 0 ? marketTable[i].cash : cachedBoosterTime);
         }
         // Buying is offered only when no advertising timestamp is stored and the state is not
         // BUY.
         characterBoosterPackages[i].SetBuyPossible((advertisingTime == 0 && boosterState != BoostState.BUY));
      }

      // A stored advertising timestamp takes precedence over the server booster time.
      if (CustomPlayerPrefs.GetIntData(DataKey.FreeBoosterAdvertisingTimeStamp) > 0) {
         remainTime = CustomPlayerPrefs.GetIntData(DataKey.FreeBoosterAdvertisingTimeStamp);
         AllActiveTimer();
      }
      else if (cachedBoosterTime > 0) {
         // Example: a server timestamp of 1000 plus 300 cached gives 1300 for every timer.
         remainTime = int.Parse(UtilManager.ReturnServerTimeStamp().ToString()) + cachedBoosterTime;
         AllActiveTimer();
      }
   }

   public override void Awake_Init() {
      base.Awake_Init();
      UIEventListener.Get(closeButton).onClick = CloseClicked;
   }

   public override void Init() {
      base.Init();
   }

   void Update() {
      if (buyComplete) {
         AllImpossibleBuyBooster();
         // Timers restart with the current remainTime before it is reset to 0, so this order
         // matters.
         AllActiveTimer();
         buyComplete = false;
         remainTime = 0;
      }
   }

   private void AllImpossibleBuyBooster() {
      for (int i = 0; i < characterBoosterPackages.Length; i++) {
         characterBoosterPackages[i].SetBuyPossible(false);
      }
   }

   public void AllPossibleBuyBooster() {
      for (int i = 0; i < characterBoosterPackages.Length; i++) {
         characterBoosterPackages[i].SetBuyPossible(true);
      }
   }

   private void AllActiveTimer() {
      for (int i = 0; i < characterBoosterPackages.Length; i++) {
         characterBoosterPackages[i].StartTimer(remainTime);
      }
   }

   void CloseClicked(GameObject go) {
      gameObject.SetActive(false);
   }

   public override void OnDestroy() {
      base.OnDestroy();
   }
}
