/*
 * Queues requests to the game server and sends them one at a time, each as an AES-encrypted JSON
 * form post. Callers give Send an endpoint name, key/value data and a callback. The data is copied
 * into a NetworkMessageInfo and queued. A 0.1 s repeating timer started in AwakeInit dequeues one
 * message whenever no request is in flight, and runs SendPOST as a coroutine. The endpoint name is
 * also the CommandManager key that Init registers, and SendPOST hands the decrypted reply and the
 * callback to that command. Transport errors and server RET_FAIL replies store the request for a
 * retry, and GameExit unregisters the commands and stops the queue work.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Network Singleton
/// 
/// 두개의 큐에 들어가는 데이터 타입 (NetworkMessageInfo)
/// 서버에서 URL 단위로 처리하기에 url, sendPacket, callBack로 Message 공통화
/// </summary>
public class NetworkManager : UnitySingleton<NetworkManager>
{
    // base network queue //
    private Queue<NetworkMessageInfo> networkMessageQueue = new Queue<NetworkMessageInfo>();

    // network error message 임시 저장 객체 //
    private NetworkErrorPreMessageInfo networkErrorPreMessageInfo;

    /// <summary>
    /// Scratch table that both Send overloads clear and refill on each call. Reusing it does not
    /// change requests already queued, because SetNetMessageInfo queues a copy of it.
    /// </summary>
    private Hashtable packet = new Hashtable();

    /// <summary>
    /// Set after a transport error has been retried automatically, and cleared by the next response
    /// that arrives. A second error in a row shows the retry/quit popup instead of retrying again.
    /// </summary>
    private bool isErrorOccured = false;

    /// <summary>
    /// Set true only after a request gets a transport success. SendPOST reads it to decide whether
    /// to hide the loading panel.
    /// </summary>
    private bool isConnecting = false;

    private bool isQueueCalcState = false;

    /// <summary>
    /// is network connecting
    /// </summary>
    public bool IsConnecting { get { return this.isConnecting; } set { this.isConnecting = value; } }

    #region Base Network Message Queue 구현 메소드 그룹 - SetNetMessageInfo, NetworkMessageContainer, SendMessage

    /// <summary>
    /// Lets other code see whether a request is dequeued and not yet finished. The setter has an
    /// empty body, so only this class changes the value, through the field.
    /// </summary>
    public bool IsQueueCalcState { get { return isQueueCalcState; } private set { } }   

    #endregion
    
    /// <summary>
    /// Runs each time the component is enabled. It empties the scratch packet and resets the
    /// consecutive-error flag, so the first transport error after re-enabling is retried without a
    /// popup.
    /// </summary>
    void OnEnable()
    {
        if (packet == null)
            packet = new Hashtable();
        packet.Clear();
        isErrorOccured = false;
    }
    
    #region Network Setting

    protected override void AwakeInit()
    {
        base.AwakeInit();

        // Cancels any timer that is already running, so a repeat of AwakeInit never leaves two
        // timers draining the queue.
        if (this.IsInvoking("NetworkMessageContainer"))
            this.CancelInvoke("NetworkMessageContainer");

        // Polls the queue every 0.1 s, first after 0.1 s. Each tick dequeues at most one message,
        // so the queue drains at no more than ten requests per second, and only while nothing is
        // in flight.
        this.InvokeRepeating("NetworkMessageContainer", 0.1f, 0.1f);
    }

    /// <summary>
    /// Maps each endpoint name to the command object that handles its reply. SendPOST looks up the
    /// handler with the same string that built the URL, so a name used with Send must also be
    /// registered here.
    /// </summary>
    protected override void Init()
    {
        base.Init();
        
        // User
        CommandManager.instance.Add("user_chk", new NetworkTableController.user_chk_command());
        CommandManager.instance.Add("user_join", new NetworkTableController.user_join_command());
        CommandManager.instance.Add("user_login", new NetworkTableController.user_login_command());
        CommandManager.instance.Add("user_out", new NetworkTableController.user_out_command());
        CommandManager.instance.Add("user_charge_coin", new NetworkTableController.user_charge_coin_command());
        CommandManager.instance.Add("user_inven_list", new NetworkTableController.user_inven_list_command());

        // Stage Send
        CommandManager.instance.Add("stage_start", new NetworkTableController.stage_start_command());
        CommandManager.instance.Add("stage_end", new NetworkTableController.stage_end_command());

        // Infinity Stage
        CommandManager.instance.Add("infinity_stage_start", new NetworkTableController.infinity_stage_start_command());
        CommandManager.instance.Add("infinity_stage_end", new NetworkTableController.infinity_stage_end_command());

        // Message Send
        CommandManager.instance.Add("user_message_list", new NetworkTableController.user_message_list_command());
        CommandManager.instance.Add("user_msg_booster", new NetworkTableController.user_msg_booster_command());
        CommandManager.instance.Add("user_msg_get", new NetworkTableController.user_message_get_command());

        // Equip Manage Send
        NetworkTableController.equipment_equipped_command ec = new NetworkTableController.equipment_equipped_command();
        CommandManager.instance.Add("weapon_equip", ec);
        CommandManager.instance.Add("armor_equip", ec);
        CommandManager.instance.Add("card_equip", ec);

        NetworkTableController.equipment_sell_command se = new NetworkTableController.equipment_sell_command();
        CommandManager.instance.Add("weapon_sell", se);
        CommandManager.instance.Add("armor_sell", se);
        CommandManager.instance.Add("card_sell", se);

        NetworkTableController.equipment_levelup_command le = new NetworkTableController.equipment_levelup_command();
        CommandManager.instance.Add("weapon_levelup", le);
        CommandManager.instance.Add("armor_levelup", le);
        CommandManager.instance.Add("card_levelup", le);

        CommandManager.instance.Add("user_inven_sell", new NetworkTableController.user_inven_sell_command());
        CommandManager.instance.Add("user_inven_plus", new NetworkTableController.user_inven_plus_command());
        CommandManager.instance.Add("user_character_change", new NetworkTableController.user_character_change_command());
        
        // Equipment create
        NetworkTableController.user_equip_create_command uec = new NetworkTableController.user_equip_create_command();
        CommandManager.instance.Add("weapon_create", uec);
        CommandManager.instance.Add("armor_create", uec);

        // Market Send
        CommandManager.instance.Add("market_buy_booster", new NetworkTableController.market_buy_booster_command());
        CommandManager.instance.Add("market_buy_money", new NetworkTableController.market_buy_money_command());
        CommandManager.instance.Add("market_buy_coin", new NetworkTableController.market_buy_coin_command());
        CommandManager.instance.Add("market_buy_upstone", new NetworkTableController.market_buy_upstone_command());
        
        NetworkTableController.stage_resurrection_command src = new NetworkTableController.stage_resurrection_command();
        CommandManager.instance.Add("stage_resurrection", src);
        CommandManager.instance.Add("infinity_stage_restart", src);
        

        CommandManager.instance.Add("market_buy_character", new NetworkTableController.markey_buy_character_command());
        CommandManager.instance.Add("market_buy_service", new NetworkTableController.markey_buy_service_command());

        // Quest
        CommandManager.instance.Add("quest_prize", new NetworkTableController.quest_prize_command());

        // Card Evol
        CommandManager.instance.Add("card_evol", new NetworkTableController.card_evol_command());

        // Friends Send
        CommandManager.instance.Add("user_friend_list", new NetworkTableController.user_friend_list_command());
        CommandManager.instance.Add("user_friend_push", new NetworkTableController.user_friend_push_command());
        CommandManager.instance.Add("user_friend_search", new NetworkTableController.user_friend_search_command());
        CommandManager.instance.Add("user_friend_send", new NetworkTableController.user_friend_send_command());
        CommandManager.instance.Add("user_friend_accept", new NetworkTableController.user_friend_accept_command());
        CommandManager.instance.Add("user_friend_del", new NetworkTableController.user_friend_del_command());
        CommandManager.instance.Add("user_friend_prize", new NetworkTableController.user_friend_prize_command());

        // friend ranking
        CommandManager.instance.Add("stage_friend_ranking", new NetworkTableController.stage_friend_ranking_command());

        // SNS 보상
        CommandManager.instance.Add("user_sns_reward", new NetworkTableController.user_sns_reward_command());

        // 아이템 합성
        CommandManager.instance.Add("user_inven_merging", new NetworkTableController.user_inven_merging_command());

        // 디바이스 이동 ( out - 아웃, in - 입력 )
        CommandManager.instance.Add("user_devices_out", new NetworkTableController.user_devices_out_command());
        CommandManager.instance.Add("user_devices_in", new NetworkTableController.user_devices_In_command());

		// 구글 & 애플 결제
		CommandManager.instance.Add("market_buy_google", new NetworkTableController.market_buy_google_command());
        CommandManager.instance.Add("market_buy_apple", new NetworkTableController.market_buy_apple_command());
        CommandManager.instance.Add("user_tutorial", new NetworkTableController.user_tutorial_command());

        // 일일 퀘스트
        CommandManager.instance.Add("user_day_quest_clear", new NetworkTableController.user_day_quest_clear_command());

        // 무한대전 Ranking..
        CommandManager.instance.Add("infinity_stage_ranking", new NetworkTableController.infinity_stage_ranking_command());

        CommandManager.instance.Add("free_stage_resurrection", new NetworkTableController.free_stage_resurrection_command());
        CommandManager.instance.Add("free_buy_coin", new NetworkTableController.free_buy_coin_command());
        CommandManager.instance.Add("free_weapon_levelup", new NetworkTableController.free_weapon_levelup_command());
        CommandManager.instance.Add("free_armor_levelup", new NetworkTableController.free_armor_levelup_command());
        CommandManager.instance.Add("free_card_levelup", new NetworkTableController.free_card_levelup_command());
        CommandManager.instance.Add("free_pet_levelup", new NetworkTableController.free_pet_levelup_command());
        CommandManager.instance.Add("free_buy_booster", new NetworkTableController.free_buy_booster_command());
        CommandManager.instance.Add("free_buy_upstone", new NetworkTableController.free_buy_upstone_command());
        CommandManager.instance.Add("free_main_reward", new NetworkTableController.free_main_reward_command());

        // 타임 이벤트
        CommandManager.instance.Add("stage_day_start", new NetworkTableController.stage_eventdungeon_start_command());
        CommandManager.instance.Add("stage_boss_start", new NetworkTableController.stage_eventdungeon_start_command());
        CommandManager.instance.Add("stage_day_end", new NetworkTableController.stage_eventdungeon_end_command());
        CommandManager.instance.Add("stage_boss_end", new NetworkTableController.stage_eventdungeon_end_command());
        CommandManager.instance.Add("stage_day_count", new NetworkTableController.stage_eventdungeon_count_command());
        CommandManager.instance.Add("stage_boss_count", new NetworkTableController.stage_eventdungeon_count_command());

        CommandManager.instance.Add("market_buy_character_booster", new NetworkTableController.markey_buy_character_booster_command());

        CommandManager.instance.Add("user_facebook_in", new NetworkTableController.user_facebook_in_command());
		CommandManager.instance.Add("market_buy_month_google", new NetworkTableController.market_buy_month_google_command());
        CommandManager.instance.Add("market_buy_pet", new NetworkTableController.market_buy_pet_command());
        CommandManager.instance.Add("user_pet_change", new NetworkTableController.pet_change_command());
        CommandManager.instance.Add("pet_levelup", new NetworkTableController.pet_level_up_command());
    }

    #endregion
	
	#region public interface

    /// <summary>
    /// Copies every dictionary entry into the shared table and queues it. The request is only
    /// queued here and is sent on a later timer tick, so the callback always runs after this method
    /// has returned.
    /// </summary>
    public void Send(string url, Dictionary<object, object> sendPacket, System.Action<string, string> callBack)
    {
        packet.Clear();
        foreach (KeyValuePair<object, object> p in sendPacket)
            packet.Add(p.Key, p.Value);

        SetNetMessageInfo(url, packet, callBack);
    }

    /// <summary>
    /// Pairs keys and values by index. sendPacketValues must be at least as long as sendPacketKeys.
    /// A repeated key makes Hashtable.Add throw before anything is queued.
    /// </summary>
    public void Send(string url, string[] sendPacketKeys, string[] sendPacketValues, System.Action<string, string> callBack)
    {
        packet.Clear();
        for (int i = 0; i < sendPacketKeys.Length; i++)
            packet.Add(sendPacketKeys[i], sendPacketValues[i]);

        SetNetMessageInfo(url, packet, callBack);
    }

    // Network 호출 메소드
    private void SetNetMessageInfo(string url, Hashtable sendPacket, System.Action<string, string> callBack)
    {
        // The copy gives each queued message its own table, so later Send calls can clear the
        // shared packet without changing requests that are still waiting.
        NetworkMessageInfo networkMessageInfo = new NetworkMessageInfo(url, new Hashtable(sendPacket), callBack);
        this.networkMessageQueue.Enqueue(networkMessageInfo);
    }

    /// <summary>
    /// Base Netwotk Call Method
    /// - change version
    /// </summary>
    private void NetworkMessageContainer()
    {
        // Only one request is in flight at a time. The flag is set when a message is dequeued and
        // cleared only by SendPOST at its end, once a request gets a transport success.
        if (isQueueCalcState == true)
            return;

        if (this.networkMessageQueue != null)
        {
            if (this.networkMessageQueue.Count > 0)
            {
                // Set before the message is dequeued, so the next tick returns early while this
                // request is being sent.
                isQueueCalcState = true;
                NetworkMessageInfo data = this.networkMessageQueue.Dequeue();
                SendMessage(data.url, data.sendPacket, data.callBack);
            }
        }
    }

    private void SendMessage(string url, Hashtable packetInfo, System.Action<string, string> callBack)
    {
		// The endpoint name is passed twice: as the command key and as part of the address. For
		// example, "user_login" becomes IpAddress + "user_login.php".
		this.StartCoroutine(SendPOST(url, string.Format("{0}{1}{2}", LANVAREX.NetworkUrl.IpAddress, url, ".php"), packetInfo, callBack));
    }

    /// <summary>
    /// 네트워크 통신 메소드
    /// </summary>
    /// <param name="sendKey"> 응답 후 호출 될 함수의 키 </param>
    /// <param name="url"> 서버 URL </param>
    /// <param name="packetInfo"> 전송 해쉬 테이블 </param>
    /// <param name="callBack"> 결과값 반환 후 호출 될 함수 </param>
    /// <returns></returns>
    private IEnumerator SendPOST(string sendKey, string url, Hashtable packetInfo, System.Action<string, string> callBack)
    {
        // Both purchase endpoints show the small loading panel with its label turned on. Every
        // other endpoint shows the panel without changing the label.
        if (sendKey == "market_buy_apple" || sendKey == "market_buy_google")
        {
            UILittleLoadingPanel littleLowBeat = UnitySingleton<UIManager>.instance.ShowPanel(UI_PANEL.LITTLE_LOADING_PANEL, false).GetComponent<UILittleLoadingPanel>();
            littleLowBeat.SetLabelActivate(true);
        }
        else
            UnitySingleton<UIManager>.instance.ShowPanel(UI_PANEL.LITTLE_LOADING_PANEL, false);

        // The whole table is serialized to JSON and AES-encrypted, and the encrypted text is sent
        // as the single form field "json_data". The server's reply is decrypted the same way
        // below.
        string json_data = XJsonHelper.Serialize(packetInfo);

        string encryptedData = EDCrypt.EncryptedAES(json_data);

        WWWForm form = new WWWForm();
        form.AddField("json_data", encryptedData);

        // Reset before the request, so the panel stays up unless this request gets a transport
        // success.
        IsConnecting = false;
        WWW www = new WWW(url, form);

        // Checks the request once per frame until it finishes. No timeout is set here, so a
        // request that never completes keeps the queue blocked.
        while (www.isDone == false)
        {
            yield return null;
        }

        if (www.isDone == false || string.IsNullOrEmpty(www.error) == false)
        {
            // On a transport error the queued requests stay in the queue. The failed request is
            // kept for a retry.
            // Kept set through the 6 s wait and the retry, so queued requests wait until the
            // retry ends.
            isQueueCalcState = true;

            Debug.LogError(string.Format("www error is\n{0}", www.error));
            yield return new WaitForSeconds(6.0f);

            // Stores the failed request so NetworkErrorOk, or the popup's OK button, can send it
            // again with the same key, data and callback.
            networkErrorPreMessageInfo.networkErrorPreSendKey = sendKey;
            networkErrorPreMessageInfo.networkErrorPreInfo = packetInfo;
            networkErrorPreMessageInfo.networkErrorPreCallBack = callBack;

            // First error in a row: retry at once, after the 6 s wait, without asking the user.
            // Second error in a row: ask the user to retry or quit.
            if (isErrorOccured == false)
            {
                isErrorOccured = true;
                // NetworkErrorOk starts a new SendPOST directly, not through the queue, so this
                // retry runs ahead of any messages still waiting.
                NetworkErrorOk(null);
            }
            else
            {
                UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.DOUBLE, NetworkErrorOk, NetworkErrorCancel, 10, 11, string.Empty, string.Empty);
                UnitySingleton<UIManager>.instance.LoadingPanelHide();
            }

            // Kept false on the error path so the loading panel is not closed here. The queue stays
            // held, and the retry's own SendPOST releases it.
            IsConnecting = false;
            yield break;
        }
        else
        {
            // Any response that arrives resets the count of consecutive errors, even if it later
            // fails to decrypt or parse.
            isErrorOccured = false;

            string wwwText = string.Empty;

            // The try covers reading, decrypting, parsing and the command call. Any exception here
            // is only logged, and the code then goes on to hide the panel and release the queue.
            try
            {
                wwwText = www.text;
                wwwText = UtilManager.SubGap(wwwText);
                string decryptedText = EDCrypt.DecryptedAES(wwwText);

                // Every reply is first parsed as the common base type. The command registered for
                // sendKey reads the rest of the reply from it.
                NetworkPacketProtocol.json_recv_base recv_result = XJsonHelper.Deserialize<NetworkPacketProtocol.json_recv_base>(decryptedText);
                
                if (recv_result != null)
                {
                    // Contains also covers the exact "RET_FAIL" match. A null ret_code throws here
                    // and ends in the catch block below.
                    if (recv_result.ret_code == "RET_FAIL" || recv_result.ret_code.Contains("RET_FAIL"))
                    {
                        networkErrorPreMessageInfo.networkErrorPreSendKey = sendKey;
                        networkErrorPreMessageInfo.networkErrorPreInfo = packetInfo;
                        networkErrorPreMessageInfo.networkErrorPreCallBack = callBack;
                        // Stores the request first, so that MaintenanceOK can send it again.
                        NetworkFaildAction(recv_result.data);
                    }

                    // Every reply except maintenance goes to its command, including RET_FAIL
                    // replies with other error codes. The command and the callback therefore see
                    // the failed reply too.
                    if (recv_result.data != "E_SERVER_MAINTENANCE")
                    {
                        CommandManager.instance.Excute(sendKey, recv_result, callBack);
                    }
                }
                else
                {
                    Debug.LogError("network error is = " + decryptedText);
                    Debug.LogError("network error is = " + wwwText);
                }
            }
            catch (System.Exception e)
            {
                Debug.Log(e.Message);
                Debug.LogError("1. Send Url is = " + url + "\n2. Send Key is = " + sendKey + "\n3. Send Data is = " + json_data + "\n4. Recieve Error is = " + wwwText);
            }
            // Reached after a transport success even when parsing failed, so the panel is still
            // hidden and the queue is still released.
            IsConnecting = true;
        }

        if (IsConnecting == true)
            UnitySingleton<UIManager>.instance.LoadingPanelHide();

        // Lets the next timer tick dequeue a message. Only a request that got through transport
        // reaches this line.
        isQueueCalcState = false;

        yield break;
    }

    #region 오류 처리용 함수 그룹

    /// <summary>
    /// Handles two server error codes and ignores the others. An invalid session stores a flag in
    /// CustomPlayerPrefs and shows a single-button popup whose button quits the app. Maintenance
    /// shows a popup that lets the user retry or quit.
    /// </summary>
    private void NetworkFaildAction(string result)
    {
        if (result == "E_INVALID_SESSION")
        {// 계정 불일치
            // The flag is saved before the popup appears, so it is stored even if the app closes
            // before the button is pressed.
            CustomPlayerPrefs.SetBool(LANVAREX.DataKey.invalidSessionError, true);
            UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.SINGLE, InvalideSessionErrorOk, null, 10, 12, string.Empty, string.Empty);
        }
        else if (result == "E_SERVER_MAINTENANCE")
        { // 서버 점검 중
            UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.DOUBLE, MaintenanceOK, MaintenanceCancel, 13, 14, string.Empty, string.Empty);
        }
    }

    /// <summary>
    /// OK on the invalid-session popup only quits; the request is not sent again.
    /// </summary>
    private void InvalideSessionErrorOk(GameObject go)
    {
        Application.Quit();
    }

    /// <summary>
    /// Sends the stored request again straight away, not through the queue. The queue has already
    /// been released, so this retry can run alongside messages that are still waiting.
    /// </summary>
    private void MaintenanceOK(GameObject go)
    {
        SendMessage(networkErrorPreMessageInfo.networkErrorPreSendKey, networkErrorPreMessageInfo.networkErrorPreInfo, networkErrorPreMessageInfo.networkErrorPreCallBack);
    }

    private void MaintenanceCancel(GameObject go)
    {
        Application.Quit();
    }

    /// <summary>
    /// Called directly for the automatic first retry, and as the OK button of the error popup. Both
    /// send the request stored in networkErrorPreMessageInfo.
    /// </summary>
    private void NetworkErrorOk(GameObject go)
    {
        SendMessage(networkErrorPreMessageInfo.networkErrorPreSendKey, networkErrorPreMessageInfo.networkErrorPreInfo, networkErrorPreMessageInfo.networkErrorPreCallBack);
    }

    /// <summary>
    /// Cancel on the transport-error popup closes the app and does not send the stored request
    /// again.
    /// </summary>
    private void NetworkErrorCancel(GameObject go)
    {
        Application.Quit();
    }

    #endregion

    #endregion

    /// <summary>
    /// Unregisters the command keys, empties the queue, stops the polling timer and stops all
    /// coroutines. An in-flight SendPOST is stopped with it, so its command and callback never run.
    /// </summary>
    private void GameExit()
    {
        // User
        CommandManager.instance.Remove("user_chk");
        CommandManager.instance.Remove("user_join");
        CommandManager.instance.Remove("user_login");
        CommandManager.instance.Remove("user_out");
        CommandManager.instance.Remove("user_charge_coin");
        CommandManager.instance.Remove("user_inven_list");

        // Stage Send
        CommandManager.instance.Remove("stage_start");
        CommandManager.instance.Remove("stage_end");
        CommandManager.instance.Remove("infinity_stage_start");
        CommandManager.instance.Remove("infinity_stage_end");

        // Message Send
        CommandManager.instance.Remove("user_message_list");
        CommandManager.instance.Remove("user_msg_get");
        CommandManager.instance.Remove("user_msg_booster");

        // Equip Manage Send
        CommandManager.instance.Remove("weapon_equip");
        CommandManager.instance.Remove("weapon_sell");
        CommandManager.instance.Remove("weapon_levelup");
        CommandManager.instance.Remove("card_equip");
        CommandManager.instance.Remove("card_sell");
        CommandManager.instance.Remove("card_levelup");
        CommandManager.instance.Remove("armor_equip");
        CommandManager.instance.Remove("armor_sell");
        CommandManager.instance.Remove("armor_levelup");
        CommandManager.instance.Remove("user_inven_sell");
        CommandManager.instance.Remove("user_inven_plus");
        CommandManager.instance.Remove("user_character_change");
        CommandManager.instance.Remove("weapon_create");
        CommandManager.instance.Remove("armor_create");

        // Market Send
        CommandManager.instance.Remove("market_buy_booster");
        CommandManager.instance.Remove("stage_resurrection");
        CommandManager.instance.Remove("infinity_stage_restart");
        CommandManager.instance.Remove("market_buy_character");
        CommandManager.instance.Remove("market_buy_service");
        CommandManager.instance.Remove("market_buy_money");
        CommandManager.instance.Remove("market_buy_coin");
        CommandManager.instance.Remove("market_buy_upstone");

        // quest
        CommandManager.instance.Remove("quest_prize");

        CommandManager.instance.Remove("card_evol");

        CommandManager.instance.Remove("user_friend_list");
        CommandManager.instance.Remove("user_friend_push");
        CommandManager.instance.Remove("user_friend_search");
        CommandManager.instance.Remove("user_friend_send");
        CommandManager.instance.Remove("user_friend_accept");
        CommandManager.instance.Remove("user_friend_del");
        CommandManager.instance.Remove("user_friend_prize");

        CommandManager.instance.Remove("stage_friend_ranking");
        CommandManager.instance.Remove("user_sns_reward");

        CommandManager.instance.Remove("user_inven_merging");

        CommandManager.instance.Remove("user_devices_out");
        CommandManager.instance.Remove("user_devices_in");

        CommandManager.instance.Remove("market_buy_google");
        CommandManager.instance.Remove("market_buy_apple");
        CommandManager.instance.Remove("user_tutorial");
        CommandManager.instance.Remove("user_tutorial");
        CommandManager.instance.Remove("user_day_quest_clear");
        CommandManager.instance.Remove("stage_day_start");
        CommandManager.instance.Remove("stage_day_end");
        CommandManager.instance.Remove("stage_day_count");
        CommandManager.instance.Remove("stage_boss_count");

        CommandManager.instance.Remove("market_buy_character_booster");

        CommandManager.instance.Remove("user_facebook_in");
		CommandManager.instance.Remove("market_buy_month_google");

        CommandManager.instance.Remove("market_buy_pet");
        CommandManager.instance.Remove("user_pet_change");
        CommandManager.instance.Remove("pet_levelup");

        // Requests still waiting in the queue are dropped and never sent.
        if (networkMessageQueue != null)
            networkMessageQueue.Clear();

        if (this.IsInvoking("NetworkMessageContainer"))
            this.CancelInvoke("NetworkMessageContainer");

        this.StopAllCoroutines();
    }

    public override void OnApplicationPause()
    {
        base.OnApplicationPause();
    }

    /// <summary>
    /// Clears the command keys and network state before the base class handles the quit.
    /// </summary>
    public override void OnApplicationQuit()
    {
        GameExit();
        base.OnApplicationQuit();
    }

    /// <summary>
    /// Runs the same cleanup when the object is destroyed. Together with OnApplicationQuit,
    /// GameExit can run twice during shutdown.
    /// </summary>
    protected override void OnDestroy()
    {
        GameExit();
        base.OnDestroy();
    }

    #region struct infomation

    /// <summary>
    /// One queued request: the endpoint name, a private copy of the data, and the callback that the
    /// command receives with the reply.
    /// </summary>
    private struct NetworkMessageInfo
    {
        public string url;
        public Hashtable sendPacket;
        public System.Action<string, string> callBack;

        public NetworkMessageInfo(string netUrl, Hashtable netSendPacket, System.Action<string, string> netCallBack)
        {
            this.url = netUrl;
            this.sendPacket = netSendPacket;
            this.callBack = netCallBack;
        }
    }

    /// <summary>
    /// The last request that failed, kept so the retry and maintenance paths can send it again. It
    /// is a struct field, so SendPOST assigns to its members in place.
    /// </summary>
    private struct NetworkErrorPreMessageInfo
    {
        public string networkErrorPreSendKey;
        public Hashtable networkErrorPreInfo;
        public System.Action<string, string> networkErrorPreCallBack;
        public NetworkErrorPreMessageInfo(string preSendKey, Hashtable PreHashInfo, System.Action<string, string> preCallBack)
        {
            networkErrorPreSendKey = preSendKey;
            networkErrorPreInfo = PreHashInfo;
            networkErrorPreCallBack = preCallBack;
        }
    }

    #endregion
}
