/*
 * Counts down a remaining time for one product code and can show it on an NGUI label or a fill
 * sprite. A caller first stores the code, the display target and the raw time with SetTimer, then
 * calls StartTimer. StartTimer works out the end time from server time, draws the first value and
 * schedules Timer once per second with InvokeRepeating. Each tick moves a local copy of server
 * time forward one second and redraws. When no whole second is left, StopTimer cancels the ticks,
 * clears boost state and a saved key, refreshes lobby panels, destroys the object and unregisters
 * it from TimerController.
 */
using LANVAREX;
using UnityEngine;
using System;

public class TimerObject : MonoBehaviour {

    UILabel remainTimeDisplayLabel;
    UISprite remainTimeDisplaySprite;
    /// <summary>
    /// Raw time set by SetTimer. For BOOSTER it is read as a Unix timestamp of the end; for ADS it
    /// is read as a number of seconds from now.
    /// </summary>
    public int remainTime;

    /// <summary>
    /// Server time is read once in StartTimer and then advanced by one second in each Timer call
    /// instead of being read again.
    /// </summary>
    DateTime serverTime;
    DateTime endTime;
    TimeSpan remainDateTimeSpan;
    /// <summary>
    /// Components of remainDateTimeSpan, refreshed by StartTimer and by each Timer call; the stop
    /// test and the label text use these fields, not the span itself.
    /// </summary>
    int second;
    int minute;
    int hour;
    int day;

    TimerItemType type;
    string productCode = string.Empty;

    /// <summary>
    /// Clearing the span makes GetRemainTime return 0, so IsPlaying stays true only while the Timer
    /// invoke is still scheduled.
    /// </summary>
    void OnDisable() {
        remainDateTimeSpan = new TimeSpan();
    }

    public void SetName(string code) {
        productCode = code;
    }

    public string GetName() {
        return productCode;
    }

    public double GetRemainTime() {
        return remainDateTimeSpan.TotalSeconds;
    }

    public bool IsPlaying() {
        return IsInvoking("Timer") || remainDateTimeSpan.TotalSeconds > 0;
    }

    /// <summary>
    /// Stops ticking and unregisters from TimerController only. Unlike StopTimer, it keeps the
    /// GameObject and runs none of the lobby or saved-data updates.
    /// </summary>
    public void NowStopTimer() {
        if(IsInvoking("Timer"))
            CancelInvoke("Timer");

        UnitySingleton<TimerController>.instance.RemoveTimer(GetName());
    }

    public void SetTimer(string code, int rt) {
        productCode = code;
        // With both targets cleared, StartTimer and Timer only track time and draw nothing.
        remainTimeDisplayLabel = null;
        remainTimeDisplaySprite = null;
        remainTime = rt;
    }

    public void SetTimer(string code, UILabel displayLabel, int rt) {
        productCode = code;
        // Only the label target is replaced here; the sprite target keeps whatever it held before.
        remainTimeDisplayLabel = displayLabel;
        remainTime = rt;
    }

    //used for 'Sprite display'
    public void SetTimer(string code, UISprite displayImage, int rt) {
        productCode = code;
        remainTimeDisplaySprite = displayImage;
        remainTime = rt;
    }

    /// <summary>
    /// Fill amount taken off the ADS sprite on each tick; StartTimer sets it only when a sprite is
    /// attached.
    /// </summary>
    float onlyAdsUseTime;

    /// <summary>
    /// Works from the remainTime stored by SetTimer, so SetTimer must run first; the type defaults
    /// to BOOSTER.
    /// </summary>
    public void StartTimer(TimerItemType itemType = TimerItemType.BOOSTER) {
        type = itemType;

        switch(type) {
            case TimerItemType.BOOSTER:
                serverTime = UtilManager.ReturnServerDateTime();
                // Example: a timestamp 90 seconds past server time gives 0 days, 0 hours, 1 minute
                // and 30 seconds.
                endTime = UtilManager.ConvertFromUnixTimestamp(remainTime);
                remainDateTimeSpan = endTime - serverTime;

                day = remainDateTimeSpan.Days;
                hour = remainDateTimeSpan.Hours;
                minute = remainDateTimeSpan.Minutes;
                second = remainDateTimeSpan.Seconds;
                break;

            case TimerItemType.ADS:
                serverTime = UtilManager.ReturnServerDateTime();
                endTime = serverTime.AddSeconds(remainTime);
                // The span here equals remainTime seconds; for example, 3700 gives 1 hour, 1
                // minute and 40 seconds.
                remainDateTimeSpan = endTime - serverTime;

                day = remainDateTimeSpan.Days;
                hour = remainDateTimeSpan.Hours;
                minute = remainDateTimeSpan.Minutes;
                second = remainDateTimeSpan.Seconds;
                break;
        }

        // TimeSpan components share the span's sign, so this holds once less than one whole second
        // is left or the end has already passed.
        if(day <= 0 && hour <= 0 && minute <= 0 && second <= 0) {
            StopTimer();
            return;
        }

        if(remainTimeDisplayLabel != null) {
            // With a day or more left, the label shows only the day count through the localized
            // format text; otherwise it shows hours, minutes and seconds.
            if(day > 0) {
                remainTimeDisplayLabel.text = string.Format(UnitySingleton<DataManager>.instance.GetText(15000056), day);
            } else {
                // Each part below 10 gets a leading zero, so hour 5, minute 7 and second 3 give
                // 05:07:03.
                remainTimeDisplayLabel.text = string.Format((((hour >= 10) ? "{0}" : "0{0}") + ":") + ((minute >= 10) ? "{1}" : "0{1}") + ":" + ((second >= 10) ? "{2}" : "0{2}"), hour, minute, second);
            }
        }

        if(type == TimerItemType.ADS) {
            if(remainTimeDisplaySprite != null) {
                if(hour > 0) {
                    minute = Singleton<NGUIHelper>.instance.GetMinuteFromHour(hour);
                    remainTimeDisplaySprite.fillAmount = ((float)minute / hour) * 60;
                } else {
                    // Under one hour the fill is the minute fraction of an hour; for example, 30
                    // minutes gives 0.5.
                    remainTimeDisplaySprite.fillAmount = minute / 60.0F;
                }

                int interval = Singleton<NGUIHelper>.instance.GetSecondFromMinute(60);
                // The per-tick step is the reciprocal of the value NGUIHelper returns for 60.
                onlyAdsUseTime = 1 / (float)interval;
            }
        }

        // Cancelling first stops a restart from stacking a second repeating invoke.
        if(IsInvoking("Timer"))
            CancelInvoke("Timer");

        // The first tick comes one second after start, then one follows each second.
        InvokeRepeating("Timer", 1, 1);
    }

    void NoCharacter(GameObject go) {
        // Moves the UI state machine to the next-title action; the GameObject argument is not
        // read.
        UnitySingleton<UIStateManager>.instance.ActionEvent(UIStateManager.UI_ACTION.ACTION_NEXT_TITLE);
    }

    void Timer() {
        // Adds exactly one second per call, so the countdown follows how many times Timer ran, not
        // the real time that has passed.
        serverTime = serverTime.AddSeconds(1);
        remainDateTimeSpan = endTime - serverTime;

        second = remainDateTimeSpan.Seconds;
        minute = remainDateTimeSpan.Minutes;
        hour = remainDateTimeSpan.Hours;
        day = remainDateTimeSpan.Days;

        // Same stop test as in StartTimer; the tick that reaches it redraws nothing.
        if(day <= 0 && hour <= 0 && minute <= 0 && second <= 0) {
            StopTimer();
            return;
        }

        if(remainTimeDisplayLabel != null) {
            if(day > 0) {
                remainTimeDisplayLabel.text = string.Format(UnitySingleton<DataManager>.instance.GetText(15000056), day);
            } else {
                remainTimeDisplayLabel.text = string.Format((((hour >= 10) ? "{0}" : "0{0}") + ":") + ((minute >= 10) ? "{1}" : "0{1}") + ":" + ((second >= 10) ? "{2}" : "0{2}"), hour, minute, second);
            }
        }

        if(type == TimerItemType.ADS) {
            if(remainTimeDisplaySprite != null) {
                // The fill shrinks by a fixed step on each tick, apart from the recomputed time.
                remainTimeDisplaySprite.fillAmount -= onlyAdsUseTime;
            }
        }
    }

    void StopTimer() {
        if(IsInvoking("Timer"))
            CancelInvoke("Timer");

        // Resets the shared boost type and deletes the saved ad-booster timestamp for every
        // product code this timer may track.
        UnitySingleton<DataManager>.instance.GETBoostType = BoostType.NONE;

        CustomPlayerPrefs.DeleteRegistKey(DataKey.FreeBoosterAdvertisingTimeStamp);

        // Lobby refreshes and the per-product label changes run only for timers that show a label.
        if(remainTimeDisplayLabel != null) {
            // In the lobby state each LobbyController panel is skipped when it is null; the last
            // three are also skipped when inactive.
            if(UnitySingleton<UIStateManager>.instance.GETCurrentState() == UIStateManager.UI_STATE.STATE_LOBBY) {
                if(Singleton<LobbyController>.instance.GETCharacterBoosterPanel != null)
                    Singleton<LobbyController>.instance.GETCharacterBoosterPanel.AllPossibleBuyBooster();

                if(Singleton<LobbyController>.instance.GETBuyCharacterPanel != null) {
                    if(Singleton<LobbyController>.instance.GETBuyCharacterPanel.gameObject.activeSelf)
                        Singleton<LobbyController>.instance.GETBuyCharacterPanel.UpdateCharacterInfo();
                }

                if(Singleton<LobbyController>.instance.GETCharacterInfoPanel != null) {
                    if(Singleton<LobbyController>.instance.GETCharacterInfoPanel.gameObject.activeSelf)
                        Singleton<LobbyController>.instance.GETCharacterInfoPanel.UpdateCharacterInfo();
                }

                if(Singleton<LobbyController>.instance.GETBuyCharacterInfoPanel != null) {
                    if(Singleton<LobbyController>.instance.GETBuyCharacterInfoPanel.gameObject.activeSelf)
                        Singleton<LobbyController>.instance.GETBuyCharacterInfoPanel.UpdateEquipingEquipmentInfo();
                }
            }

            // buff_00 shows a localized text. buff_01 and buff_02 store "Null" as the booster
            // code, show a fixed number, move the label and turn on the jewel image of package 1
            // or 2.
            switch(productCode) {
                case "buff_00":
                    if(UnitySingleton<UIStateManager>.instance.GETCurrentState() == UIStateManager.UI_STATE.STATE_LOBBY)
                        remainTimeDisplayLabel.text = UnitySingleton<DataManager>.instance.GetText(13000019);
                    break;

                case "buff_01":
                    CustomPlayerPrefs.SetStringData(DataKey.UsingBoosterCode, "Null");
                    if(UnitySingleton<UIStateManager>.instance.GETCurrentState() == UIStateManager.UI_STATE.STATE_LOBBY) {
                        remainTimeDisplayLabel.text = "10";
                        remainTimeDisplayLabel.transform.localPosition = Vector3.right * 20 + Vector3.up * -127.5F;
                        Singleton<LobbyController>.instance.GETLobbyPanel.characterBoosterPanel.characterBoosterPackages[1].boostJewelImage.gameObject.SetActive(true);
                    }
                    break;

                case "buff_02":
                    CustomPlayerPrefs.SetStringData(DataKey.UsingBoosterCode, "Null");
                    if(UnitySingleton<UIStateManager>.instance.GETCurrentState() == UIStateManager.UI_STATE.STATE_LOBBY) {
                        remainTimeDisplayLabel.text = "50";
                        remainTimeDisplayLabel.transform.localPosition = Vector3.right * 20 + Vector3.up * -127.5F;
                        Singleton<LobbyController>.instance.GETLobbyPanel.characterBoosterPanel.characterBoosterPackages[2].boostJewelImage.gameObject.SetActive(true);
                    }
                    break;
            }
        }

        switch(productCode) {
            // When an ad item timer ends, its sprite is hidden.
            case "FreeAdsItem":
                if(remainTimeDisplaySprite != null) 
                    remainTimeDisplaySprite.gameObject.SetActive(false);
                break;
        }

        // Turns off booster activation in the lobby whatever the product code.
        if(UnitySingleton<UIStateManager>.instance.GETCurrentState() == UIStateManager.UI_STATE.STATE_LOBBY)
            Singleton<LobbyController>.instance.GETLobbyPanel.characterBoosterController.SetBoosterActivate(false);

        //Destroy
        Destroy(gameObject);

        // Destroy takes effect at the end of the frame, so this unregistering still runs on the
        // live object.
        UnitySingleton<TimerController>.instance.RemoveTimer(GetName());
    }
}
