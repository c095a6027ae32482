using System;
using System.Collections.Generic;
using LANVAREX;
using NetworkPacketProtocol;
using UnityEngine;

/// <summary>
/// Keeps no fields of its own. Every method reads identity and session values from
/// CustomPlayerPrefs at the moment it is called, so a request always carries whatever the most
/// recent login stored, and a call made before any login sends whatever those keys hold at that
/// point.
/// </summary>
public class NetworkTableController : Singleton<NetworkTableController>
{
	public NetworkTableController()
	{
	}

	/// <summary>
	/// Sends only the device id and the OAuth token under "user_chk", with no user_idx or
	/// session_key, so it can be called before any login has stored those values. The reply handler
	/// user_chk_command keeps the parsed CUserAccountChk in NetworkTableData.user_chk.
	/// </summary>
	public void UserChk(string devices_id, string facebook_oauth, Action<string, string> callBack)
	{
		string[] key = new string[]{
			NetworkDataKey.devices_id,
			NetworkDataKey.facebook_oauth
		};
		string[] value = new string[]{
			devices_id,
			facebook_oauth
		};
		UnitySingleton<NetworkManager>.instance.Send("user_chk", key, value, callBack);
	}

	/// <summary>
	/// Sends four fields under "user_join". The fourth value, country, is not a parameter: it is
	/// read from CountryController.CountryFlag when the call is made, so that controller must
	/// already hold a value by then.
	/// </summary>
	public void UserJoin(string devices_id, string facebook_oauth, string nick_name, Action<string, string> callBack)
	{
		string[] key = new string[]{
			NetworkDataKey.devices_id,
			NetworkDataKey.facebook_oauth,
			NetworkDataKey.nick_name,
			NetworkDataKey.country
		};
		string[] value = new string[]{
			devices_id,
			facebook_oauth,
			nick_name,
			UnitySingleton<CountryController>.instance.CountryFlag
		};
		UnitySingleton<NetworkManager>.instance.Send("user_join", key, value, callBack);
	}

	/// <summary>
	/// Sends device id, OAuth token, OS type and OS version under "user_login". The OS version is
	/// taken from Unity's SystemInfo.operatingSystem, and that text is also saved locally before
	/// the request goes out.
	/// </summary>
	public void UserLogin(string devices_id, string facebook_oauth, Action<string, string> callBack)
	{
		string[] key = new string[]{
			NetworkDataKey.devices_id,
			NetworkDataKey.facebook_oauth,
			NetworkDataKey.os_type,
			NetworkDataKey.os_version
		};
		// str1 becomes the os_type value and str2 the os_version value. str1 is then fixed to "1"
		// whatever platform runs the code.
		string str1 = string.Empty;
		string str2 = string.Empty;
		str1 = "1";
		// Splits the platform description on '/'. For example, "Android OS 9 / API-28" gives the
		// two segments "Android OS 9 " and " API-28".
		string[] strArrays = SystemInfo.operatingSystem.Split('/');
		string str3 = string.Empty;
		// Only the first segment containing "Android" is kept. On a system whose description never
		// mentions Android, str3 stays empty.
		for (int i = 0; i < (int)strArrays.Length; i++)
		{
			if (strArrays[i].Contains("Android"))
			{
				str3 = strArrays[i];
				break;
			}
		}
		// str2 is rewritten only when UtilManager.StringNullCheck does not flag str3. In that case
		// "Android OS " is removed, so the segment "Android OS 9 " yields "9 " (the trailing space
		// is kept). Otherwise str2 stays empty.
		if (!UtilManager.StringNullCheck(str3))
		{
			str2 = str3.Replace("Android OS ", string.Empty);
		}
		// Values are listed in the same order as the four keys above: device id, OAuth token,
		// os_type, os_version.
		string[] strArrays1 = new string[] { devices_id, facebook_oauth, str1, str2 };
		// The derived OS version is written to CustomPlayerPrefs before Send is called, so it
		// stays stored even if the request later fails.
		CustomPlayerPrefs.SetStringData(NetworkDataKey.os_version, str2);
		UnitySingleton<NetworkManager>.instance.Send("user_login", key, strArrays1, callBack);
	}

	/// <summary>
	/// Sends only the stored user_idx, with no session_key, under "user_out". Its reply handler
	/// does no work of its own and just passes the reply to the base class.
	/// </summary>
	public void UserOut(Action<string, string> callBack)
	{
		string[] key = new string[] { NetworkDataKey.user_idx };
		string[] stringData = new string[] { CustomPlayerPrefs.GetStringData(NetworkDataKey.user_idx) };
		UnitySingleton<NetworkManager>.instance.Send("user_out", key, stringData, callBack);
	}

	/// <summary>
	/// Sends user_idx and session_key under "user_charge_coin". The reply refreshes goods, friend
	/// requests, the new-message count, free-content timers, the boss dungeon time and the
	/// character booster.
	/// </summary>
	public void UserChargeCoin(Action<string, string> callBack)
	{
		string[] key = new string[] { NetworkDataKey.user_idx, NetworkDataKey.session_key };
		string[] stringData = new string[] { CustomPlayerPrefs.GetStringData(NetworkDataKey.user_idx), CustomPlayerPrefs.GetStringData(NetworkDataKey.session_key) };
		UnitySingleton<NetworkManager>.instance.Send("user_charge_coin", key, stringData, callBack);
	}

	/// <summary>
	/// Uses a Dictionary instead of the two arrays because one field, indexs, carries a nested map.
	/// stage_idx is sent as its decimal string, and use_chk is sent exactly as passed.
	/// </summary>
	public void StageStart(int stage_idx, string[] indexes, string use_chk, Action<string, string> callBack)
	{
		Dictionary<object, object> vs = new Dictionary<object, object>();
		vs.Clear();
		vs.Add(NetworkDataKey.user_idx, CustomPlayerPrefs.GetStringData(NetworkDataKey.user_idx));
		vs.Add(NetworkDataKey.session_key, CustomPlayerPrefs.GetStringData(NetworkDataKey.session_key));
		vs.Add(NetworkDataKey.stage_idx, stage_idx.ToString());
		vs.Add(NetworkDataKey.use_chk, use_chk);
		Dictionary<object, object> objs = new Dictionary<object, object>();
		objs.Clear();
		// Each non-empty entry is keyed by NetworkDataKey.index plus its 1-based position. Empty
		// entries are skipped without renumbering, so the indexes {"7", "", "9"} produce index1 =
		// "7" and index3 = "9".
		for (int i = 0; i < (int)indexes.Length; i++)
		{
			if (indexes[i].ToString() != string.Empty)
			{
				objs.Add(string.Concat(NetworkDataKey.index, i + 1), indexes[i]);
			}
		}
		// The nested map is attached last under indexs. It is always present, and it is an empty
		// map when every entry was empty or the array was empty.
		vs.Add(NetworkDataKey.indexs, objs);
		UnitySingleton<NetworkManager>.instance.Send("stage_start", vs, callBack);
	}

	/// <summary>
	/// Reports a finished stage under "stage_end". Each star bool is sent as "1" for true or "0"
	/// for false, the three numbers are sent as decimal strings, and the result becomes a flag
	/// value.
	/// </summary>
	public void StageEnd(string index, bool star1, bool star2, bool star3, bool star4, int money, int score, int exp, LANVAREX.GameResult flag, Action<string, string> callBack)
	{
		string[] key = new string[] { NetworkDataKey.user_idx, NetworkDataKey.session_key, NetworkDataKey.index, NetworkDataKey.star1, NetworkDataKey.star2, NetworkDataKey.star3, NetworkDataKey.star4, NetworkDataKey.money, NetworkDataKey.score, NetworkDataKey.exp, NetworkDataKey.flag };
		// flag is "1" only for GameResult.Victory and "2" for every other result. For example, a
		// defeat with star1 true and the other stars false sends the star values "1","0","0","0"
		// and flag "2".
		string[] strArrays = new string[] { CustomPlayerPrefs.GetStringData(NetworkDataKey.user_idx), CustomPlayerPrefs.GetStringData(NetworkDataKey.session_key), index, (star1 ? "1" : "0"), (star2 ? "1" : "0"), (star3 ? "1" : "0"), (star4 ? "1" : "0"), money.ToString(), score.ToString(), exp.ToString(), (flag == LANVAREX.GameResult.Victory ? "1" : "2") };
		UnitySingleton<NetworkManager>.instance.Send("stage_end", key, strArrays, callBack);
	}

	/// <summary>
	/// Asks for the message list. Its reply handler clears the cached message list before storing
	/// the new one.
	/// </summary>
	public void UserMessageList(Action<string, string> callBack)
	{
		string[] key = new string[] { NetworkDataKey.user_idx, NetworkDataKey.session_key };
		string[] stringData = new string[] { CustomPlayerPrefs.GetStringData(NetworkDataKey.user_idx), CustomPlayerPrefs.GetStringData(NetworkDataKey.session_key) };
		UnitySingleton<NetworkManager>.instance.Send("user_message_list", key, stringData, callBack);
	}

	/// <summary>
	/// Builds the "user_msg_get" request from message indexes. Only indexes that match a message
	/// already held in NetworkTableData.msg_list are sent, so the message list must have been
	/// fetched first.
	/// </summary>
	public void UserMsgGet(string[] indexes, Action<string, string> callBack)
	{
		Dictionary<object, object> vs = new Dictionary<object, object>();
		vs.Clear();
		vs.Add(NetworkDataKey.user_idx, CustomPlayerPrefs.GetStringData(NetworkDataKey.user_idx));
		vs.Add(NetworkDataKey.session_key, CustomPlayerPrefs.GetStringData(NetworkDataKey.session_key));
		Dictionary<object, object> objs = new Dictionary<object, object>();
		objs.Clear();
		// Entries that are empty strings are skipped. Surviving entries are keyed by their 1-based
		// position in indexes, not by how many matched, so the keys can have gaps.
		for (int i = 0; i < (int)indexes.Length; i++)
		{
			if (indexes[i] != string.Empty)
			{
				for (int j = 0; j < Singleton<NetworkTableData>.instance.msg_list.Count; j++)
				{
					// An index with no matching msg_idx in the cached list is dropped from the
					// request without any log. The value added is the cached msg_idx, which equals
					// indexes[i] at this point.
					if (Singleton<NetworkTableData>.instance.msg_list[j].msg_idx == indexes[i])
					{
						objs.Add(string.Concat(NetworkDataKey.index, i + 1), Singleton<NetworkTableData>.instance.msg_list[j].msg_idx);
					}
				}
			}
		}
		vs.Add(NetworkDataKey.indexs, objs);
		UnitySingleton<NetworkManager>.instance.Send("user_msg_get", vs, callBack);
	}

	/// <summary>
	/// Sends a single message index under "user_msg_booster". The reply refreshes goods and the
	/// booster log.
	/// </summary>
	public void UserMsgBooster(string index, Action<string, string> callBack)
	{
		string[] key = new string[] { NetworkDataKey.user_idx, NetworkDataKey.session_key, NetworkDataKey.index };
		string[] stringData = new string[] { CustomPlayerPrefs.GetStringData(NetworkDataKey.user_idx), CustomPlayerPrefs.GetStringData(NetworkDataKey.session_key), index };
		UnitySingleton<NetworkManager>.instance.Send("user_msg_booster", key, stringData, callBack);
	}

	/// <summary>
	/// The endpoint is not fixed here: NetworkTableHelper.GetSendKey maps the inventory type and
	/// the Sell action to a name. The payload is identical to EquipmentLevelup's; only the action
	/// passed to GetSendKey differs.
	/// </summary>
	public void EquipmentSell(LANVAREX.InventoryType itemType, string index, Action<string, string> callBack)
	{
		string[] key = new string[] { NetworkDataKey.user_idx, NetworkDataKey.session_key, NetworkDataKey.index };
		string[] stringData = new string[] { CustomPlayerPrefs.GetStringData(NetworkDataKey.user_idx), CustomPlayerPrefs.GetStringData(NetworkDataKey.session_key), index };
		string sendKey = UnitySingleton<NetworkTableHelper>.instance.GetSendKey(itemType, InventoryItemAction.Sell);
		UnitySingleton<NetworkManager>.instance.Send(sendKey, key, stringData, callBack);
	}

	/// <summary>
	/// Same user_idx, session_key and index payload as EquipmentSell. GetSendKey is given the
	/// LevelUp action, so the endpoint follows the item type.
	/// </summary>
	public void EquipmentLevelup(LANVAREX.InventoryType itemType, string index, Action<string, string> callBack)
	{
		string[] key = new string[] { NetworkDataKey.user_idx, NetworkDataKey.session_key, NetworkDataKey.index };
		string[] stringData = new string[] { CustomPlayerPrefs.GetStringData(NetworkDataKey.user_idx), CustomPlayerPrefs.GetStringData(NetworkDataKey.session_key), index };
		string sendKey = UnitySingleton<NetworkTableHelper>.instance.GetSendKey(itemType, InventoryItemAction.LevelUp);
		UnitySingleton<NetworkManager>.instance.Send(sendKey, key, stringData, callBack);
	}

	/// <summary>
	/// Equipping a weapon sends only the item index. Unlike ArmorEquip and CardEquip, it sends no
	/// char_id or flag.
	/// </summary>
	public void WeaponEquip(string index, Action<string, string> callBack)
	{
		string[] key = new string[] { NetworkDataKey.user_idx, NetworkDataKey.session_key, NetworkDataKey.index };
		string[] stringData = new string[] { CustomPlayerPrefs.GetStringData(NetworkDataKey.user_idx), CustomPlayerPrefs.GetStringData(NetworkDataKey.session_key), index };
		UnitySingleton<NetworkManager>.instance.Send("weapon_equip", key, stringData, callBack);
	}

	/// <summary>
	/// The int flag is sent as its decimal string. The fields go out in the order char_id, flag,
	/// index, which differs from the parameter order.
	/// </summary>
	public void ArmorEquip(string char_id, string index, int flag, Action<string, string> callBack)
	{
		string[] key = new string[] { NetworkDataKey.user_idx, NetworkDataKey.session_key, NetworkDataKey.char_id, NetworkDataKey.flag, NetworkDataKey.index };
		string[] stringData = new string[] { CustomPlayerPrefs.GetStringData(NetworkDataKey.user_idx), CustomPlayerPrefs.GetStringData(NetworkDataKey.session_key), char_id, flag.ToString(), index };
		UnitySingleton<NetworkManager>.instance.Send("armor_equip", key, stringData, callBack);
	}

	/// <summary>
	/// Same field layout as ArmorEquip, sent under "card_equip".
	/// </summary>
	public void CardEquip(string char_id, string index, int flag, Action<string, string> callBack)
	{
		string[] key = new string[] { NetworkDataKey.user_idx, NetworkDataKey.session_key, NetworkDataKey.char_id, NetworkDataKey.flag, NetworkDataKey.index };
		string[] stringData = new string[] { CustomPlayerPrefs.GetStringData(NetworkDataKey.user_idx), CustomPlayerPrefs.GetStringData(NetworkDataKey.session_key), char_id, flag.ToString(), index };
		UnitySingleton<NetworkManager>.instance.Send("card_equip", key, stringData, callBack);
	}

	/// <summary>
	/// Sends two item indexes, index and index2, under "card_evol". The reply only refreshes goods.
	/// </summary>
	public void CardEvol(string index, string index2, Action<string, string> callBack)
	{
		string[] key = new string[] { NetworkDataKey.user_idx, NetworkDataKey.session_key, NetworkDataKey.index, NetworkDataKey.index2 };
		string[] stringData = new string[] { CustomPlayerPrefs.GetStringData(NetworkDataKey.user_idx), CustomPlayerPrefs.GetStringData(NetworkDataKey.session_key), index, index2 };
		UnitySingleton<NetworkManager>.instance.Send("card_evol", key, stringData, callBack);
	}

	/// <summary>
	/// Requests the full inventory under "user_inven_list". The reply passes the new list to
	/// SetUserInvenListReSize.
	/// </summary>
	public void UserInventoryList(Action<string, string> callBack)
	{
		string[] key = new string[] { NetworkDataKey.user_idx, NetworkDataKey.session_key };
		string[] stringData = new string[] { CustomPlayerPrefs.GetStringData(NetworkDataKey.user_idx), CustomPlayerPrefs.GetStringData(NetworkDataKey.session_key) };
		UnitySingleton<NetworkManager>.instance.Send("user_inven_list", key, stringData, callBack);
	}

	/// <summary>
	/// amount is a string and is passed on without conversion or checking.
	/// </summary>
	public void UserInventoryStuffSell(string index, string amount, Action<string, string> callBack)
	{
		string[] key = new string[] { NetworkDataKey.user_idx, NetworkDataKey.session_key, NetworkDataKey.index, NetworkDataKey.amount };
		string[] stringData = new string[] { CustomPlayerPrefs.GetStringData(NetworkDataKey.user_idx), CustomPlayerPrefs.GetStringData(NetworkDataKey.session_key), index, amount };
		UnitySingleton<NetworkManager>.instance.Send("user_inven_sell", key, stringData, callBack);
	}

	/// <summary>
	/// Sends two item indexes under "user_inven_plus". The reply handler stores its parsed packet
	/// whole in NetworkTableData.user_inven_plus.
	/// </summary>
	public void UserInventoryStuffPlus(string index, string index2, Action<string, string> callBack)
	{
		string[] key = new string[] { NetworkDataKey.user_idx, NetworkDataKey.session_key, NetworkDataKey.index, NetworkDataKey.index2 };
		string[] stringData = new string[] { CustomPlayerPrefs.GetStringData(NetworkDataKey.user_idx), CustomPlayerPrefs.GetStringData(NetworkDataKey.session_key), index, index2 };
		UnitySingleton<NetworkManager>.instance.Send("user_inven_plus", key, stringData, callBack);
	}

	/// <summary>
	/// Sends the chosen char_id under "user_character_change". The reply passes the returned
	/// character list to SetUserCharacterListReSize.
	/// </summary>
	public void UserCharacterChange(string char_id, Action<string, string> callBack)
	{
		string[] key = new string[] { NetworkDataKey.user_idx, NetworkDataKey.session_key, NetworkDataKey.char_id };
		string[] stringData = new string[] { CustomPlayerPrefs.GetStringData(NetworkDataKey.user_idx), CustomPlayerPrefs.GetStringData(NetworkDataKey.session_key), char_id };
		UnitySingleton<NetworkManager>.instance.Send("user_character_change", key, stringData, callBack);
	}

	/// <summary>
	/// Sends a create request whose endpoint GetSendKey picks from the inventory type and the
	/// Create action. The material indexes go in a nested map under indexs.
	/// </summary>
	public void UserCreateEquip(LANVAREX.InventoryType invenType, string create_idx, int[] indexes, Action<string, string> callBack)
	{
		Dictionary<object, object> vs = new Dictionary<object, object>();
		vs.Clear();
		vs.Add(NetworkDataKey.user_idx, CustomPlayerPrefs.GetStringData(NetworkDataKey.user_idx));
		vs.Add(NetworkDataKey.session_key, CustomPlayerPrefs.GetStringData(NetworkDataKey.session_key));
		vs.Add(NetworkDataKey.create_Idx, create_idx);
		Dictionary<object, object> objs = new Dictionary<object, object>();
		objs.Clear();
		// An int always formats to a non-empty string, so every element is added. Each is keyed by
		// its 1-based position, and the value is the int itself rather than its string form: {5,
		// 8} gives index1 = 5 and index2 = 8.
		for (int i = 0; i < (int)indexes.Length; i++)
		{
			if (indexes[i].ToString() != string.Empty)
			{
				objs.Add(string.Concat(NetworkDataKey.index, i + 1), indexes[i]);
			}
		}
		vs.Add(NetworkDataKey.indexs, objs);
		UnitySingleton<NetworkManager>.instance.Send(UnitySingleton<NetworkTableHelper>.instance.GetSendKey(invenType, InventoryItemAction.Create), vs, callBack);
	}

	/// <summary>
	/// Despite the method's name, the request goes to "market_buy_booster" with product_code and
	/// re_buy as given.
	/// </summary>
	public void UserGacha(string product_code, string re_buy, Action<string, string> callBack)
	{
		Dictionary<object, object> vs = new Dictionary<object, object>();
		vs.Clear();
		vs.Add(NetworkDataKey.user_idx, CustomPlayerPrefs.GetStringData(NetworkDataKey.user_idx));
		vs.Add(NetworkDataKey.session_key, CustomPlayerPrefs.GetStringData(NetworkDataKey.session_key));
		vs.Add(NetworkDataKey.product_code, product_code);
		vs.Add(NetworkDataKey.re_buy, re_buy);
		UnitySingleton<NetworkManager>.instance.Send("market_buy_booster", vs, callBack);
	}

	/// <summary>
	/// Sends only the session fields under "stage_resurrection". The reply refreshes goods.
	/// </summary>
	public void UserResurrection(Action<string, string> callBack)
	{
		Dictionary<object, object> vs = new Dictionary<object, object>();
		vs.Clear();
		vs.Add(NetworkDataKey.user_idx, CustomPlayerPrefs.GetStringData(NetworkDataKey.user_idx));
		vs.Add(NetworkDataKey.session_key, CustomPlayerPrefs.GetStringData(NetworkDataKey.session_key));
		UnitySingleton<NetworkManager>.instance.Send("stage_resurrection", vs, callBack);
	}

	/// <summary>
	/// The stage index is not a parameter: it is taken from
	/// NetworkTableHelper.GetInfinityStartStage() at send time, so that stage must already be set.
	/// </summary>
	public void UserInfinityResurrection(Action<string, string> callBack)
	{
		Dictionary<object, object> vs = new Dictionary<object, object>();
		vs.Clear();
		vs.Add(NetworkDataKey.user_idx, CustomPlayerPrefs.GetStringData(NetworkDataKey.user_idx));
		vs.Add(NetworkDataKey.session_key, CustomPlayerPrefs.GetStringData(NetworkDataKey.session_key));
		vs.Add(NetworkDataKey.index, UnitySingleton<NetworkTableHelper>.instance.GetInfinityStartStage().index);
		UnitySingleton<NetworkManager>.instance.Send("infinity_stage_restart", vs, callBack);
	}

	/// <summary>
	/// Sends to "market_buy_character" using the Dictionary form of Send. MarketBuyItem with
	/// MarketyType.Character reaches the same endpoint using the array form.
	/// </summary>
	public void UserCharacterBuy(string product_code, Action<string, string> callBack)
	{
		Dictionary<object, object> vs = new Dictionary<object, object>();
		vs.Clear();
		vs.Add(NetworkDataKey.user_idx, CustomPlayerPrefs.GetStringData(NetworkDataKey.user_idx));
		vs.Add(NetworkDataKey.session_key, CustomPlayerPrefs.GetStringData(NetworkDataKey.session_key));
		vs.Add(NetworkDataKey.product_code, product_code);
		UnitySingleton<NetworkManager>.instance.Send("market_buy_character", vs, callBack);
	}

	/// <summary>
	/// Slot expansion is bought through the "market_buy_service" endpoint, using the given
	/// product_code.
	/// </summary>
	public void UserInventorySlotAdd(string product_code, Action<string, string> callBack)
	{
		Dictionary<object, object> vs = new Dictionary<object, object>();
		vs.Clear();
		vs.Add(NetworkDataKey.user_idx, CustomPlayerPrefs.GetStringData(NetworkDataKey.user_idx));
		vs.Add(NetworkDataKey.session_key, CustomPlayerPrefs.GetStringData(NetworkDataKey.session_key));
		vs.Add(NetworkDataKey.product_code, product_code);
		UnitySingleton<NetworkManager>.instance.Send("market_buy_service", vs, callBack);
	}

	/// <summary>
	/// Claims a quest reward by index. The reply can add messages and inventory items and refreshes
	/// the finished-quest list.
	/// </summary>
	public void UserQuestPrize(string index, Action<string, string> callBack)
	{
		Dictionary<object, object> vs = new Dictionary<object, object>();
		vs.Clear();
		vs.Add(NetworkDataKey.user_idx, CustomPlayerPrefs.GetStringData(NetworkDataKey.user_idx));
		vs.Add(NetworkDataKey.session_key, CustomPlayerPrefs.GetStringData(NetworkDataKey.session_key));
		vs.Add(NetworkDataKey.index, index);
		UnitySingleton<NetworkManager>.instance.Send("quest_prize", vs, callBack);
	}

	/// <summary>
	/// indexs is sent as an empty string here, not as a nested map as StageStart sends it.
	/// </summary>
	public void InfinityStageStart(string flag, Action<string, string> callBack)
	{
		Dictionary<object, object> vs = new Dictionary<object, object>();
		vs.Clear();
		vs.Add(NetworkDataKey.user_idx, CustomPlayerPrefs.GetStringData(NetworkDataKey.user_idx));
		vs.Add(NetworkDataKey.session_key, CustomPlayerPrefs.GetStringData(NetworkDataKey.session_key));
		vs.Add(NetworkDataKey.flag, flag);
		vs.Add(NetworkDataKey.indexs, string.Empty);
		UnitySingleton<NetworkManager>.instance.Send("infinity_stage_start", vs, callBack);
	}

	/// <summary>
	/// Besides the arguments, this reports wave_count. That value is read from InGamePlayManager's
	/// current infinity wave count when the call is made, so it must run before that counter is
	/// reset.
	/// </summary>
	public void InfinityStageEnd(string index, int money, int score, int exp, int killCount, Action<string, string> callBack)
	{
		string[] key = new string[] { NetworkDataKey.user_idx, NetworkDataKey.session_key, NetworkDataKey.index, NetworkDataKey.money, NetworkDataKey.score, NetworkDataKey.exp, NetworkDataKey.kill, NetworkDataKey.wave_count };
		string[] stringData = new string[] { CustomPlayerPrefs.GetStringData(NetworkDataKey.user_idx), CustomPlayerPrefs.GetStringData(NetworkDataKey.session_key), index, money.ToString(), score.ToString(), exp.ToString(), killCount.ToString(), UnitySingleton<InGamePlayManager>.instance.GETCurrentInfinityWaveCount.ToString() };
		UnitySingleton<NetworkManager>.instance.Send("infinity_stage_end", key, stringData, callBack);
	}

	/// <summary>
	/// Sends flag under "user_friend_list". The reply replaces both the pending-request list and
	/// the friend list.
	/// </summary>
	public void UserFriendList(string flag, Action<string, string> callBack)
	{
		string[] key = new string[] { NetworkDataKey.user_idx, NetworkDataKey.session_key, NetworkDataKey.flag };
		string[] stringData = new string[] { CustomPlayerPrefs.GetStringData(NetworkDataKey.user_idx), CustomPlayerPrefs.GetStringData(NetworkDataKey.session_key), flag };
		UnitySingleton<NetworkManager>.instance.Send("user_friend_list", key, stringData, callBack);
	}

	public void UserFriendPushList(Action<string, string> callBack)
	{
		string[] key = new string[] { NetworkDataKey.user_idx, NetworkDataKey.session_key };
		string[] stringData = new string[] { CustomPlayerPrefs.GetStringData(NetworkDataKey.user_idx), CustomPlayerPrefs.GetStringData(NetworkDataKey.session_key) };
		UnitySingleton<NetworkManager>.instance.Send("user_friend_push", key, stringData, callBack);
	}

	/// <summary>
	/// UserFriendSearch, UserFriendSend, UserFriendAccept and UserFriendPrize all send the same
	/// three fields (user_idx, session_key, friend_idx) and differ only by endpoint.
	/// </summary>
	public void UserFriendSearch(string friend_idx, Action<string, string> callBack)
	{
		string[] key = new string[] { NetworkDataKey.user_idx, NetworkDataKey.session_key, NetworkDataKey.friend_idx };
		string[] stringData = new string[] { CustomPlayerPrefs.GetStringData(NetworkDataKey.user_idx), CustomPlayerPrefs.GetStringData(NetworkDataKey.session_key), friend_idx };
		UnitySingleton<NetworkManager>.instance.Send("user_friend_search", key, stringData, callBack);
	}

	public void UserFriendSend(string friend_idx, Action<string, string> callBack)
	{
		string[] key = new string[] { NetworkDataKey.user_idx, NetworkDataKey.session_key, NetworkDataKey.friend_idx };
		string[] stringData = new string[] { CustomPlayerPrefs.GetStringData(NetworkDataKey.user_idx), CustomPlayerPrefs.GetStringData(NetworkDataKey.session_key), friend_idx };
		UnitySingleton<NetworkManager>.instance.Send("user_friend_send", key, stringData, callBack);
	}

	public void UserFriendAccept(string friend_idx, Action<string, string> callBack)
	{
		string[] key = new string[] { NetworkDataKey.user_idx, NetworkDataKey.session_key, NetworkDataKey.friend_idx };
		string[] stringData = new string[] { CustomPlayerPrefs.GetStringData(NetworkDataKey.user_idx), CustomPlayerPrefs.GetStringData(NetworkDataKey.session_key), friend_idx };
		UnitySingleton<NetworkManager>.instance.Send("user_friend_accept", key, stringData, callBack);
	}

	/// <summary>
	/// Deletion also sends a flag after friend_idx. The reply carries refreshed request and friend
	/// lists, which replace the cached ones.
	/// </summary>
	public void UserFriendDel(string friend_idx, string flag, Action<string, string> callBack)
	{
		string[] key = new string[] { NetworkDataKey.user_idx, NetworkDataKey.session_key, NetworkDataKey.friend_idx, NetworkDataKey.flag };
		string[] stringData = new string[] { CustomPlayerPrefs.GetStringData(NetworkDataKey.user_idx), CustomPlayerPrefs.GetStringData(NetworkDataKey.session_key), friend_idx, flag };
		UnitySingleton<NetworkManager>.instance.Send("user_friend_del", key, stringData, callBack);
	}

	public void UserFriendPrize(string friend_idx, Action<string, string> callBack)
	{
		string[] key = new string[] { NetworkDataKey.user_idx, NetworkDataKey.session_key, NetworkDataKey.friend_idx };
		string[] stringData = new string[] { CustomPlayerPrefs.GetStringData(NetworkDataKey.user_idx), CustomPlayerPrefs.GetStringData(NetworkDataKey.session_key), friend_idx };
		UnitySingleton<NetworkManager>.instance.Send("user_friend_prize", key, stringData, callBack);
	}

	/// <summary>
	/// Sends flag under "infinity_stage_ranking". The reply sets the overall ranking, the player's
	/// own ranking and the player's score.
	/// </summary>
	public void UserInfinityRanking(string flag, Action<string, string> callBack)
	{
		string[] key = new string[] { NetworkDataKey.user_idx, NetworkDataKey.session_key, NetworkDataKey.flag };
		string[] stringData = new string[] { CustomPlayerPrefs.GetStringData(NetworkDataKey.user_idx), CustomPlayerPrefs.GetStringData(NetworkDataKey.session_key), flag };
		UnitySingleton<NetworkManager>.instance.Send("infinity_stage_ranking", key, stringData, callBack);
	}

	/// <summary>
	/// stage_idx is a string here, while StageStart takes an int and converts it.
	/// </summary>
	public void UserRanking(string stage_idx, Action<string, string> callBack)
	{
		string[] key = new string[] { NetworkDataKey.user_idx, NetworkDataKey.session_key, NetworkDataKey.stage_idx };
		string[] stringData = new string[] { CustomPlayerPrefs.GetStringData(NetworkDataKey.user_idx), CustomPlayerPrefs.GetStringData(NetworkDataKey.session_key), stage_idx };
		UnitySingleton<NetworkManager>.instance.Send("stage_friend_ranking", key, stringData, callBack);
	}

	/// <summary>
	/// Builds the session and product_code payload once, then the market type picks the endpoint.
	/// </summary>
	public void MarketBuyItem(LANVAREX.MarketyType marketItemType, string product_code, Action<string, string> callBack)
	{
		string[] key = new string[] { NetworkDataKey.user_idx, NetworkDataKey.session_key, NetworkDataKey.product_code };
		string[] stringData = new string[] { CustomPlayerPrefs.GetStringData(NetworkDataKey.user_idx), CustomPlayerPrefs.GetStringData(NetworkDataKey.session_key), product_code };
		// Only the five listed types are handled. A value outside them matches no case, so nothing
		// is sent and callBack is never handed to Send.
		switch (marketItemType)
		{
			// Jewel returns before sending, so this method never contacts the server for that
			// type.
			case LANVAREX.MarketyType.Jewel:
			{
				return;
			}
			case LANVAREX.MarketyType.Money:
			{
				UnitySingleton<NetworkManager>.instance.Send("market_buy_money", key, stringData, callBack);
				return;
			}
			case LANVAREX.MarketyType.Mandu:
			{
				UnitySingleton<NetworkManager>.instance.Send("market_buy_coin", key, stringData, callBack);
				return;
			}
			case LANVAREX.MarketyType.UpStone:
			{
				UnitySingleton<NetworkManager>.instance.Send("market_buy_upstone", key, stringData, callBack);
				return;
			}
			// Same endpoint as UserCharacterBuy, but sent as parallel arrays rather than as a
			// Dictionary.
			case LANVAREX.MarketyType.Character:
			{
				UnitySingleton<NetworkManager>.instance.Send("market_buy_character", key, stringData, callBack);
				return;
			}
		}
	}

	/// <summary>
	/// Sends flag under "user_sns_reward". The reply's CUserSns packet goes to SetSnsInfo.
	/// </summary>
	public void UserSnsReward(string flag, Action<string, string> callBack)
	{
		string[] key = new string[] { NetworkDataKey.user_idx, NetworkDataKey.session_key, NetworkDataKey.flag };
		string[] stringData = new string[] { CustomPlayerPrefs.GetStringData(NetworkDataKey.user_idx), CustomPlayerPrefs.GetStringData(NetworkDataKey.session_key), flag };
		UnitySingleton<NetworkManager>.instance.Send("user_sns_reward", key, stringData, callBack);
	}

	/// <summary>
	/// Sends only the session under "user_inven_merging". The reply passes the whole returned
	/// inventory to SetUserInvenListReSize.
	/// </summary>
	public void UserInvenMerging(Action<string, string> callBack)
	{
		string[] key = new string[] { NetworkDataKey.user_idx, NetworkDataKey.session_key };
		string[] stringData = new string[] { CustomPlayerPrefs.GetStringData(NetworkDataKey.user_idx), CustomPlayerPrefs.GetStringData(NetworkDataKey.session_key) };
		UnitySingleton<NetworkManager>.instance.Send("user_inven_merging", key, stringData, callBack);
	}

	/// <summary>
	/// Asks the server to release this device with "user_devices_out". The reply's packet is passed
	/// to SetDeivceOtp.
	/// </summary>
	public void UserDeviceChange(Action<string, string> callBack)
	{
		string[] key = new string[] { NetworkDataKey.user_idx, NetworkDataKey.session_key };
		string[] stringData = new string[] { CustomPlayerPrefs.GetStringData(NetworkDataKey.user_idx), CustomPlayerPrefs.GetStringData(NetworkDataKey.session_key) };
		UnitySingleton<NetworkManager>.instance.Send("user_devices_out", key, stringData, callBack);
	}

	/// <summary>
	/// Sends only the device id and the code, with no user_idx or session_key, so it can run on a
	/// device that has not logged in.
	/// </summary>
	public void UserDeviceChangeCodeInput(string deivce_id, string tb_otp, Action<string, string> callBack)
	{
		string[] key = new string[] { NetworkDataKey.devices_id, NetworkDataKey.tb_otp };
		string[] strArrays = new string[] { deivce_id, tb_otp };
		UnitySingleton<NetworkManager>.instance.Send("user_devices_in", key, strArrays, callBack);
	}

	/// <summary>
	/// The OAuth token is read from CustomPlayerPrefs rather than passed in, so it must have been
	/// stored before this call.
	/// </summary>
	public void UserFacebookJoin(Action<string, string> callBack)
	{
		string[] key = new string[] { NetworkDataKey.user_idx, NetworkDataKey.session_key, NetworkDataKey.facebook_oauth };
		string[] stringData = new string[] { CustomPlayerPrefs.GetStringData(NetworkDataKey.user_idx), CustomPlayerPrefs.GetStringData(NetworkDataKey.session_key), CustomPlayerPrefs.GetStringData(NetworkDataKey.facebook_oauth) };
		UnitySingleton<NetworkManager>.instance.Send("user_facebook_in", key, stringData, callBack);
	}

	/// <summary>
	/// Forwards the store's receipt and signature with the product code under "market_buy_google".
	/// The reply refreshes goods through SetMarketGoodsFlush.
	/// </summary>
	public void MarketBuyGooglePlaySore(string productCode, string receipt, string signature, Action<string, string> callBack)
	{
		string[] key = new string[] { NetworkDataKey.user_idx, NetworkDataKey.session_key, NetworkDataKey.product_code, NetworkDataKey.receipt, NetworkDataKey.signature };
		string[] stringData = new string[] { CustomPlayerPrefs.GetStringData(NetworkDataKey.user_idx), CustomPlayerPrefs.GetStringData(NetworkDataKey.session_key), productCode, receipt, signature };
		UnitySingleton<NetworkManager>.instance.Send("market_buy_google", key, stringData, callBack);
	}

	/// <summary>
	/// isSandbox is sent as "1" for true or "0" for false, after the receipt.
	/// </summary>
	public void MarketBuyAppleStore(string productCode, string receipt, bool isSandbox, Action<string, string> callBack)
	{
		string[] key = new string[] { NetworkDataKey.user_idx, NetworkDataKey.session_key, NetworkDataKey.product_code, NetworkDataKey.receipt, NetworkDataKey.is_sandbox };
		string[] stringData = new string[] { CustomPlayerPrefs.GetStringData(NetworkDataKey.user_idx), CustomPlayerPrefs.GetStringData(NetworkDataKey.session_key), productCode, receipt, (isSandbox ? "1" : "0") };
		UnitySingleton<NetworkManager>.instance.Send("market_buy_apple", key, stringData, callBack);
	}

	/// <summary>
	/// Reports tutorial completion under "user_tutorial". The reply refreshes goods.
	/// </summary>
	public void TutorialClear(Action<string, string> callBack)
	{
		string[] key = new string[] { NetworkDataKey.user_idx, NetworkDataKey.session_key };
		string[] stringData = new string[] { CustomPlayerPrefs.GetStringData(NetworkDataKey.user_idx), CustomPlayerPrefs.GetStringData(NetworkDataKey.session_key) };
		UnitySingleton<NetworkManager>.instance.Send("user_tutorial", key, stringData, callBack);
	}

	/// <summary>
	/// The quest index is sent under the generic index key.
	/// </summary>
	public void UserTodayQuestClear(string questIndex, Action<string, string> callBack)
	{
		string[] key = new string[] { NetworkDataKey.user_idx, NetworkDataKey.session_key, NetworkDataKey.index };
		string[] strArrays = new string[] { CustomPlayerPrefs.GetStringData(NetworkDataKey.user_idx), CustomPlayerPrefs.GetStringData(NetworkDataKey.session_key), questIndex };
		UnitySingleton<NetworkManager>.instance.Send("user_day_quest_clear", key, strArrays, callBack);
	}

	/// <summary>
	/// AdsFreeStageResurrection, AdsFreeBuyUpstone, AdsFreeBuyCoin and AdsFreeBuyBooster send just
	/// user_idx and session_key as a Dictionary. Only the endpoint name differs between them.
	/// </summary>
	public void AdsFreeStageResurrection(Action<string, string> callBack)
	{
		Dictionary<object, object> vs = new Dictionary<object, object>();
		vs.Clear();
		vs.Add(NetworkDataKey.user_idx, CustomPlayerPrefs.GetStringData(NetworkDataKey.user_idx));
		vs.Add(NetworkDataKey.session_key, CustomPlayerPrefs.GetStringData(NetworkDataKey.session_key));
		UnitySingleton<NetworkManager>.instance.Send("free_stage_resurrection", vs, callBack);
	}

	public void AdsFreeBuyUpstone(Action<string, string> callBack)
	{
		Dictionary<object, object> vs = new Dictionary<object, object>();
		vs.Clear();
		vs.Add(NetworkDataKey.user_idx, CustomPlayerPrefs.GetStringData(NetworkDataKey.user_idx));
		vs.Add(NetworkDataKey.session_key, CustomPlayerPrefs.GetStringData(NetworkDataKey.session_key));
		UnitySingleton<NetworkManager>.instance.Send("free_buy_upstone", vs, callBack);
	}

	public void AdsFreeBuyCoin(Action<string, string> callBack)
	{
		Dictionary<object, object> vs = new Dictionary<object, object>();
		vs.Clear();
		vs.Add(NetworkDataKey.user_idx, CustomPlayerPrefs.GetStringData(NetworkDataKey.user_idx));
		vs.Add(NetworkDataKey.session_key, CustomPlayerPrefs.GetStringData(NetworkDataKey.session_key));
		UnitySingleton<NetworkManager>.instance.Send("free_buy_coin", vs, callBack);
	}

	/// <summary>
	/// The weapon index is added as a boxed int, not a string. The armor and card variants below do
	/// the same.
	/// </summary>
	public void AdsFreeWeaponLevelUp(int weaponIdx, Action<string, string> callBack)
	{
		Dictionary<object, object> vs = new Dictionary<object, object>();
		vs.Clear();
		vs.Add(NetworkDataKey.user_idx, CustomPlayerPrefs.GetStringData(NetworkDataKey.user_idx));
		vs.Add(NetworkDataKey.session_key, CustomPlayerPrefs.GetStringData(NetworkDataKey.session_key));
		vs.Add(NetworkDataKey.index, weaponIdx);
		UnitySingleton<NetworkManager>.instance.Send("free_weapon_levelup", vs, callBack);
	}

	public void AdsFreeArmorLevelUp(int armorIdx, Action<string, string> callBack)
	{
		Dictionary<object, object> vs = new Dictionary<object, object>();
		vs.Clear();
		vs.Add(NetworkDataKey.user_idx, CustomPlayerPrefs.GetStringData(NetworkDataKey.user_idx));
		vs.Add(NetworkDataKey.session_key, CustomPlayerPrefs.GetStringData(NetworkDataKey.session_key));
		vs.Add(NetworkDataKey.index, armorIdx);
		UnitySingleton<NetworkManager>.instance.Send("free_armor_levelup", vs, callBack);
	}

	public void AdsFreeCardLevelUp(int cardIdx, Action<string, string> callBack)
	{
		Dictionary<object, object> vs = new Dictionary<object, object>();
		vs.Clear();
		vs.Add(NetworkDataKey.user_idx, CustomPlayerPrefs.GetStringData(NetworkDataKey.user_idx));
		vs.Add(NetworkDataKey.session_key, CustomPlayerPrefs.GetStringData(NetworkDataKey.session_key));
		vs.Add(NetworkDataKey.index, cardIdx);
		UnitySingleton<NetworkManager>.instance.Send("free_card_levelup", vs, callBack);
	}

	/// <summary>
	/// Sends the pet id string under pet_id, not under index as the other free level-ups do.
	/// </summary>
	public void AdsFreePetLevelUp(string id, Action<string, string> callBack)
	{
		Dictionary<object, object> vs = new Dictionary<object, object>();
		vs.Clear();
		vs.Add(NetworkDataKey.user_idx, CustomPlayerPrefs.GetStringData(NetworkDataKey.user_idx));
		vs.Add(NetworkDataKey.session_key, CustomPlayerPrefs.GetStringData(NetworkDataKey.session_key));
		vs.Add(NetworkDataKey.pet_id, id);
		UnitySingleton<NetworkManager>.instance.Send("free_pet_levelup", vs, callBack);
	}

	public void AdsFreeBuyBooster(Action<string, string> callBack)
	{
		Dictionary<object, object> vs = new Dictionary<object, object>();
		vs.Clear();
		vs.Add(NetworkDataKey.user_idx, CustomPlayerPrefs.GetStringData(NetworkDataKey.user_idx));
		vs.Add(NetworkDataKey.session_key, CustomPlayerPrefs.GetStringData(NetworkDataKey.session_key));
		UnitySingleton<NetworkManager>.instance.Send("free_buy_booster", vs, callBack);
	}

	/// <summary>
	/// The endpoint depends on DataManager's current game mode: Guerrilla uses "stage_day_start"
	/// and Boss uses "stage_boss_start".
	/// </summary>
	public void EventDungeonStart(string stage_idx, Action<string, string> callBack)
	{
		Dictionary<object, object> vs = new Dictionary<object, object>();
		vs.Clear();
		vs.Add(NetworkDataKey.user_idx, CustomPlayerPrefs.GetStringData(NetworkDataKey.user_idx));
		vs.Add(NetworkDataKey.session_key, CustomPlayerPrefs.GetStringData(NetworkDataKey.session_key));
		vs.Add(NetworkDataKey.stage_idx, stage_idx);
		// Any other game mode matches no case, so the request is built but never sent and callBack
		// is never used.
		switch (UnitySingleton<DataManager>.instance.GETGameMode)
		{
			case LANVAREX.GameMode.Guerrilla:
			{
				UnitySingleton<NetworkManager>.instance.Send("stage_day_start", vs, callBack);
				break;
			}
			case LANVAREX.GameMode.Boss:
			{
				UnitySingleton<NetworkManager>.instance.Send("stage_boss_start", vs, callBack);
				break;
			}
		}
	}

	/// <summary>
	/// Unlike StageEnd, every value arrives here as a string and is sent unchanged.
	/// </summary>
	public void EventDungeonEnd(string index, string money, string score, string exp, string flag, Action<string, string> callBack)
	{
		Dictionary<object, object> vs = new Dictionary<object, object>();
		vs.Clear();
		vs.Add(NetworkDataKey.user_idx, CustomPlayerPrefs.GetStringData(NetworkDataKey.user_idx));
		vs.Add(NetworkDataKey.session_key, CustomPlayerPrefs.GetStringData(NetworkDataKey.session_key));
		vs.Add(NetworkDataKey.index, index);
		vs.Add(NetworkDataKey.money, money);
		vs.Add(NetworkDataKey.score, score);
		vs.Add(NetworkDataKey.exp, exp);
		vs.Add(NetworkDataKey.flag, flag);
		// Same mode switch as EventDungeonStart: Guerrilla uses "stage_day_end" and Boss uses
		// "stage_boss_end". Any other mode sends nothing.
		switch (UnitySingleton<DataManager>.instance.GETGameMode)
		{
			case LANVAREX.GameMode.Guerrilla:
			{
				UnitySingleton<NetworkManager>.instance.Send("stage_day_end", vs, callBack);
				break;
			}
			case LANVAREX.GameMode.Boss:
			{
				UnitySingleton<NetworkManager>.instance.Send("stage_boss_end", vs, callBack);
				break;
			}
		}
	}

	/// <summary>
	/// Asks for the event dungeon count using the same mode switch: Guerrilla uses
	/// "stage_day_count" and Boss uses "stage_boss_count".
	/// </summary>
	public void EventDunGeonClearCount(Action<string, string> callBack)
	{
		Dictionary<object, object> vs = new Dictionary<object, object>();
		vs.Clear();
		vs.Add(NetworkDataKey.user_idx, CustomPlayerPrefs.GetStringData(NetworkDataKey.user_idx));
		vs.Add(NetworkDataKey.session_key, CustomPlayerPrefs.GetStringData(NetworkDataKey.session_key));
		switch (UnitySingleton<DataManager>.instance.GETGameMode)
		{
			case LANVAREX.GameMode.Guerrilla:
			{
				UnitySingleton<NetworkManager>.instance.Send("stage_day_count", vs, callBack);
				break;
			}
			case LANVAREX.GameMode.Boss:
			{
				UnitySingleton<NetworkManager>.instance.Send("stage_boss_count", vs, callBack);
				break;
			}
		}
	}

	/// <summary>
	/// Sends product_code under "market_buy_character_booster". The reply refreshes goods and the
	/// remaining character booster.
	/// </summary>
	public void UserCharacterBoosterBuy(string product_code, Action<string, string> callBack)
	{
		Dictionary<object, object> vs = new Dictionary<object, object>();
		vs.Clear();
		vs.Add(NetworkDataKey.user_idx, CustomPlayerPrefs.GetStringData(NetworkDataKey.user_idx));
		vs.Add(NetworkDataKey.session_key, CustomPlayerPrefs.GetStringData(NetworkDataKey.session_key));
		vs.Add(NetworkDataKey.product_code, product_code);
		UnitySingleton<NetworkManager>.instance.Send("market_buy_character_booster", vs, callBack);
	}

	/// <summary>
	/// Same fields as MarketBuyGooglePlaySore, sent under "market_buy_month_google". The reply can
	/// also update the remaining days of the monthly reward.
	/// </summary>
	public void MarketBuyMonthGooglePlaySore(string productCode, string receipt, string signature, Action<string, string> callBack)
	{
		string[] key = new string[] { NetworkDataKey.user_idx, NetworkDataKey.session_key, NetworkDataKey.product_code, NetworkDataKey.receipt, NetworkDataKey.signature };
		string[] stringData = new string[] { CustomPlayerPrefs.GetStringData(NetworkDataKey.user_idx), CustomPlayerPrefs.GetStringData(NetworkDataKey.session_key), productCode, receipt, signature };
		UnitySingleton<NetworkManager>.instance.Send("market_buy_month_google", key, stringData, callBack);
	}

	/// <summary>
	/// Sends product_code under "market_buy_pet". The reply refreshes goods and the pet list.
	/// </summary>
	public void PetBuy(string productCode, Action<string, string> callBack)
	{
		string[] key = new string[] { NetworkDataKey.user_idx, NetworkDataKey.session_key, NetworkDataKey.product_code };
		string[] stringData = new string[] { CustomPlayerPrefs.GetStringData(NetworkDataKey.user_idx), CustomPlayerPrefs.GetStringData(NetworkDataKey.session_key), productCode };
		UnitySingleton<NetworkManager>.instance.Send("market_buy_pet", key, stringData, callBack);
	}

	/// <summary>
	/// Sends pet_id under "user_pet_change". The reply replaces the pet list.
	/// </summary>
	public void PetChange(string id, Action<string, string> callBack)
	{
		string[] key = new string[] { NetworkDataKey.user_idx, NetworkDataKey.session_key, NetworkDataKey.pet_id };
		string[] stringData = new string[] { CustomPlayerPrefs.GetStringData(NetworkDataKey.user_idx), CustomPlayerPrefs.GetStringData(NetworkDataKey.session_key), id };
		UnitySingleton<NetworkManager>.instance.Send("user_pet_change", key, stringData, callBack);
	}

	/// <summary>
	/// Paid pet level-up, sent as arrays. AdsFreePetLevelUp reaches "free_pet_levelup" with the
	/// same pet_id field, but as a Dictionary.
	/// </summary>
	public void PetLevelUp(string id, Action<string, string> callBack)
	{
		string[] key = new string[] { NetworkDataKey.user_idx, NetworkDataKey.session_key, NetworkDataKey.pet_id };
		string[] stringData = new string[] { CustomPlayerPrefs.GetStringData(NetworkDataKey.user_idx), CustomPlayerPrefs.GetStringData(NetworkDataKey.session_key), id };
		UnitySingleton<NetworkManager>.instance.Send("pet_levelup", key, stringData, callBack);
	}

	/// <summary>
	/// Sends the session fields as arrays under "free_main_reward". The reply is parsed with the
	/// same packet type as the free booster reply.
	/// </summary>
	public void AdsFreePresent(Action<string, string> callBack)
	{
		string[] key = new string[] { NetworkDataKey.user_idx, NetworkDataKey.session_key };
		string[] stringData = new string[] { CustomPlayerPrefs.GetStringData(NetworkDataKey.user_idx), CustomPlayerPrefs.GetStringData(NetworkDataKey.session_key) };
		UnitySingleton<NetworkManager>.instance.Send("free_main_reward", key, stringData, callBack);
	}

	/// <summary>
	/// Handles the reply that checks whether an account exists for a device or OAuth token.
	/// </summary>
	public class user_chk_command : Command
	{
		public user_chk_command()
		{
		}

		/// <summary>
		/// The parameterless overload adds nothing and just returns the base result.
		/// </summary>
		public override bool Excute()
		{
			return base.Excute();
		}

		/// <summary>
		/// recvResult is read without a null check here. The parsed CUserAccountChk replaces
		/// NetworkTableData.user_chk on success.
		/// </summary>
		public override bool Excute(json_recv_base recvResult, Action<string, string> callBack)
		{
			if (recvResult.ret_code == "RET_OK")
			{
				CUserAccountChk cUserAccountChk = XJsonHelper.Deserialize<CUserAccountChk>(recvResult.data);
				if (cUserAccountChk == null)
				{
					UnityEngine.Debug.LogError("user_chk data is null");
				}
				else
				{
					Singleton<NetworkTableData>.instance.user_chk = cUserAccountChk;
				}
			}
			return base.Excute(recvResult, callBack);
		}
	}

	/// <summary>
	/// Handles the account-creation reply.
	/// </summary>
	public class user_join_command : Command
	{
		public user_join_command()
		{
		}

		public override bool Excute(NetworkPacketProtocol.json_recv_base recvResult, Action<string, string> callBack)
		{
			// A null recvResult skips straight to the base call. Otherwise the parsed CuserJoin
			// replaces NetworkTableData.user_join.
			if (recvResult != null && recvResult.ret_code == "RET_OK")
			{
				NetworkPacketProtocol.CuserJoin cuserJoin = XJsonHelper.Deserialize<NetworkPacketProtocol.CuserJoin>(recvResult.data);
				if (cuserJoin == null)
				{
					UnityEngine.Debug.LogError("user_join data is null");
				}
				else
				{
					Singleton<NetworkTableData>.instance.user_join = cuserJoin;
				}
			}
			return base.Excute(recvResult, callBack);
		}
	}

	/// <summary>
	/// Handles the login reply, which sets up most client state. It loads every list the login
	/// packet carries, rebuilds tutorial inventory while the tutorial is unfinished, records
	/// cleared stage stars and writes the session values that later requests read.
	/// </summary>
	public class user_login_command : Command
	{
		public user_login_command()
		{
		}

		public override bool Excute(json_recv_base recvResult, Action<string, string> callBack)
		{
			if (recvResult.ret_code == "RET_OK")
			{
				CUserLogin cUserLogin = XJsonHelper.Deserialize<CUserLogin>(recvResult.data);
				if (cUserLogin == null)
				{
					UnityEngine.Debug.LogError("resData is null");
				}
				else
				{
					// Each section of the login packet is handed to its own NetworkTableHelper
					// setter, one after another.
					UnitySingleton<NetworkTableHelper>.instance.SetUserInfoReSize(cUserLogin.user_info);
					UnitySingleton<NetworkTableHelper>.instance.SetTodayQuest(cUserLogin.day_quest);
					UnitySingleton<NetworkTableHelper>.instance.SetUserCharacterListReSize(cUserLogin.user_char_list);
					UnitySingleton<NetworkTableHelper>.instance.SetUserInvenListReSize(cUserLogin.user_inven_list);
					UnitySingleton<NetworkTableHelper>.instance.SetStageListReSize(cUserLogin.stage_list);
					UnitySingleton<NetworkTableHelper>.instance.SetNewMessage(cUserLogin.new_msg);
					UnitySingleton<NetworkTableHelper>.instance.SetAttendanceReSize(cUserLogin.reward_list);
					UnitySingleton<NetworkTableHelper>.instance.SetDayCount(cUserLogin.day_count);
					UnitySingleton<NetworkTableHelper>.instance.SetDayPrize(cUserLogin.day_prize);
					UnitySingleton<NetworkTableHelper>.instance.SetFreeContentsTime(cUserLogin.free_contents_time);
					UnitySingleton<NetworkTableHelper>.instance.SetDayDungeon(cUserLogin.day_dungeon);
					UnitySingleton<NetworkTableHelper>.instance.SetCharacterBooster(cUserLogin.char_booster_remain);
					UnitySingleton<NetworkTableHelper>.instance.SetFirstCash(cUserLogin.first_cash);
					// The monthly reward is set only when month_remain_day is present. Otherwise
					// the earlier monthly state is left as it was.
					if (cUserLogin.month_remain_day != null)
					{
						UnitySingleton<NetworkTableHelper>.instance.SetJewelPerMonth(cUserLogin.month_prize, cUserLogin.month_remain_day.remain_day);
					}
					UnitySingleton<NetworkTableHelper>.instance.SetUserPetList(cUserLogin.user_pet_list);
					// While TutorialAllClear reads 0, a local inventory is built from tutorial
					// progress flags and passed to SetUserTutorialInvenListReSize. When every flag
					// is off, an empty array is passed.
					if (CustomPlayerPrefs.GetIntData(TutorialKey.TutorialAllClear) == 0)
					{
						List<CUserInvenList> dump = new List<CUserInvenList>();
						dump.Clear();
						// The weapon entry uses fixed field values and takes its inven_idx from
						// the current character's weapon_idx, so SetUserCharacterListReSize above
						// must run first.
						if (CustomPlayerPrefs.GetBoolData(TutorialKey.tutorialWeapon))
						{
							CUserInvenList cUserInvenList = new CUserInvenList();
							cUserInvenList.amount = "1";
							cUserInvenList.flag = "1";
							cUserInvenList.item_id = "4010001";
							cUserInvenList.max_amount = "1";
							cUserInvenList.inven_type = "10";
							cUserInvenList.inven_idx = UnitySingleton<NetworkTableHelper>.instance.GetUseCharacter().weapon_idx;
							// The weapon level is "1" until the Act05 weapon-upgrade save point is
							// set, and "2" after it.
							if (!UnitySingleton<TutorialSavePointController>.instance.GetSavePointBool(TutorialKey.Act05_TutorialWeaponUpgradeComplete))
							{
								cUserInvenList.level = "1";
							}
							else
							{
								cUserInvenList.level = "2";
							}
							dump.Add(cUserInvenList);
						}
						// The armor entry takes inven_idx from the current character's armor_idx.
						// Its flag is "0" until the Act04 armor-equip save point is set, and "1"
						// after it.
						if (CustomPlayerPrefs.GetBoolData(TutorialKey.tutorialArmor))
						{
							CUserInvenList cUserInvenList1 = new CUserInvenList();
							cUserInvenList1.amount = "1";
							cUserInvenList1.item_id = "5000001";
							cUserInvenList1.max_amount = "1";
							cUserInvenList1.level = "1";
							cUserInvenList1.inven_type = "11";
							cUserInvenList1.inven_idx = UnitySingleton<NetworkTableHelper>.instance.GetUseCharacter().armor_idx;
							if (!UnitySingleton<TutorialSavePointController>.instance.GetSavePointBool(TutorialKey.Act04_TutorialLobbyArmorEquipComplete))
							{
								cUserInvenList1.flag = "0";
							}
							else
							{
								cUserInvenList1.flag = "1";
							}
							dump.Add(cUserInvenList1);
						}
						// The card entry is added only when both the tutorialSkillCard flag and
						// the Act06 card-gacha save point are set. Its item_id comes from the
						// value market_buy_booster_command stored.
						if (CustomPlayerPrefs.GetBoolData(TutorialKey.tutorialSkillCard) && UnitySingleton<TutorialSavePointController>.instance.GetSavePointBool(TutorialKey.Act06_TutorialCardGachaComplete))
						{
							CUserInvenList cUserInvenList2 = new CUserInvenList()
							{
								amount = "1",
								item_id = CustomPlayerPrefs.GetStringData(TutorialKey.tutorialSkillCardItemID),
								max_amount = "1",
								level = "1",
								inven_type = "12"
							};
							dump.Add(cUserInvenList2);
						}
						UnitySingleton<NetworkTableHelper>.instance.SetUserTutorialInvenListReSize(dump.ToArray());
					}
					// When the new-message count converts to more than 0, the MsgNew preference is
					// set. A count of 0 leaves that preference unchanged.
					int newMessageCount = Convert.ToInt32(UnitySingleton<NetworkTableHelper>.instance.GetNewMessage());
					if (newMessageCount > 0)
					{
						CustomPlayerPrefs.SetBool(LANVAREX.DataKey.MsgNew, true);
					}
					UnitySingleton<NetworkTableHelper>.instance.SetEndQuestReSize(cUserLogin.user_end_quest);
					// Stage star data is replayed into DataManager for each non-null stage entry.
					// Null entries are skipped.
					if (cUserLogin.stage_list != null && cUserLogin.stage_list.Length > 0)
					{
						for (int i = 0; i < cUserLogin.stage_list.Length; i++)
						{
							if (cUserLogin.stage_list[i] != null)
							{
								// Slot 0 is always true and the slot at the star count is also
								// set. For example, star "2" gives {true, false, true, false,
								// false} for that stage_idx.
								bool[] clearStars = new bool[] { true, false, false, false, false };
								int star = Convert.ToInt32(cUserLogin.stage_list[i].star);
								clearStars[star] = true;
								UnitySingleton<DataManager>.instance.StageClearStarAdd(cUserLogin.stage_list[i].stage_idx, clearStars);
							}
						}
					}
					// These writes supply the user_idx and session_key that almost every request
					// builder reads. The values come from NetworkTableData.user_info[0], not
					// directly from cUserLogin.
					CustomPlayerPrefs.SetStringData(NetworkDataKey.session_key, Singleton<NetworkTableData>.instance.user_info[0].session_key);
					CustomPlayerPrefs.SetStringData(NetworkDataKey.user_key, Singleton<NetworkTableData>.instance.user_info[0].user_key);
					// The nick name is stored as Base64 of its UTF-8 bytes, so "abc" is saved as
					// "YWJj". The string.Format call leaves that text unchanged.
					string numArray = Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(Singleton<NetworkTableData>.instance.user_info[0].nick_name));
					CustomPlayerPrefs.SetStringData(NetworkDataKey.nick_name, string.Format("{0}", numArray));
					CustomPlayerPrefs.SetStringData(NetworkDataKey.user_idx, Singleton<NetworkTableData>.instance.user_info[0].user_idx);
				}
			}
			return base.Excute(recvResult, callBack);
		}
	}

	/// <summary>
	/// Handles the logout reply without touching any local state.
	/// </summary>
	public class user_out_command : Command
	{
		public user_out_command()
		{
		}

		public override bool Excute(json_recv_base recvResult, Action<string, string> callBack)
		{
			return base.Excute(recvResult, callBack);
		}
	}

	/// <summary>
	/// Handles the periodic coin-charge reply. Goods are refreshed first, then friend requests, new
	/// messages, free-content time, boss dungeon time and the character booster.
	/// </summary>
	public class user_charge_coin_command : Command
	{
		public user_charge_coin_command()
		{
		}

		public override bool Excute(json_recv_base recvResult, Action<string, string> callBack)
		{
			if (recvResult.ret_code == "RET_OK")
			{
				CUserChargeCoin cUserChargeCoin = XJsonHelper.Deserialize<CUserChargeCoin>(recvResult.data);
				if (cUserChargeCoin == null)
				{
					UnityEngine.Debug.LogError("user_charge_coin_command data is null");
				}
				else
				{
					UnitySingleton<NetworkTableHelper>.instance.SetGoodsFlush(cUserChargeCoin.resources);
					UnitySingleton<NetworkTableHelper>.instance.SetFriendRequest(cUserChargeCoin.friend_request);
					UnitySingleton<NetworkTableHelper>.instance.SetNewMessage(cUserChargeCoin.new_msg);
					UnitySingleton<NetworkTableHelper>.instance.SetFreeContentsTime(cUserChargeCoin.free_contents_time);
					UnitySingleton<NetworkTableHelper>.instance.SetBossDungeonTime(cUserChargeCoin.boss_dungeon_time);
					UnitySingleton<NetworkTableHelper>.instance.SetCharacterBooster(cUserChargeCoin.char_booster_remain);
				}
			}
			return base.Excute(recvResult, callBack);
		}
	}

	/// <summary>
	/// Passes the whole parsed CStageStart to SetStageStartData.
	/// </summary>
	public class stage_start_command : Command
	{
		public stage_start_command()
		{
		}

		public override bool Excute(json_recv_base recvResult, Action<string, string> callBack)
		{
			if (recvResult.ret_code == "RET_OK")
			{
				CStageStart cStageStart = XJsonHelper.Deserialize<CStageStart>(recvResult.data);
				if (cStageStart == null)
				{
					UnityEngine.Debug.LogError("stage_start_command data is null");
				}
				else
				{
					UnitySingleton<NetworkTableHelper>.instance.SetStageStartData(cStageStart);
				}
			}
			return base.Excute(recvResult, callBack);
		}
	}

	/// <summary>
	/// Handles the stage-end reply. Goods, stage-end data and characters are replaced first, then
	/// the rewarded messages and items are appended one by one.
	/// </summary>
	public class stage_end_command : Command
	{
		public stage_end_command()
		{
		}

		public override bool Excute(json_recv_base recvResult, Action<string, string> callBack)
		{
			if (recvResult.ret_code == "RET_OK")
			{
				CStageEnd cStageEnd = XJsonHelper.Deserialize<CStageEnd>(recvResult.data);
				if (cStageEnd == null)
				{
					UnityEngine.Debug.LogError("stage_end_command data is null");
				}
				else
				{
					UnitySingleton<NetworkTableHelper>.instance.SetGoodsFlush(cStageEnd.resources);
					UnitySingleton<NetworkTableHelper>.instance.SetStageEndData(cStageEnd);
					UnitySingleton<NetworkTableHelper>.instance.SetUserCharacterListReSize(cStageEnd.user_char_list);
					// Messages are appended with SetMessageListAdd rather than replacing the list,
					// so earlier cached messages stay.
					if ((int)cStageEnd.msg_list.Length > 0)
					{
						for (int i = 0; i < (int)cStageEnd.msg_list.Length; i++)
						{
							UnitySingleton<NetworkTableHelper>.instance.SetMessageListAdd(cStageEnd.msg_list[i]);
						}
					}
					// Inventory items are appended one at a time through SetUserInvenListAdd.
					if ((int)cStageEnd.user_inven_list.Length > 0)
					{
						for (int j = 0; j < (int)cStageEnd.user_inven_list.Length; j++)
						{
							UnitySingleton<NetworkTableHelper>.instance.SetUserInvenListAdd(cStageEnd.user_inven_list[j]);
						}
					}
				}
			}
			return base.Excute(recvResult, callBack);
		}
	}

	/// <summary>
	/// Handles the message-list reply.
	/// </summary>
	public class user_message_list_command : Command
	{
		public user_message_list_command()
		{
		}

		public override bool Excute(json_recv_base recvResult, Action<string, string> callBack)
		{
			if (recvResult.ret_code == "RET_OK")
			{
				CUserMessageList cUserMessageList = XJsonHelper.Deserialize<CUserMessageList>(recvResult.data);
				if (cUserMessageList == null)
				{
					UnityEngine.Debug.LogError("user_message_list_command data is null");
				}
				else
				{
					// The cache is cleared before the length check, so a reply with a null or
					// empty msg_list leaves the local message list empty.
					UnitySingleton<NetworkTableHelper>.instance.SetMessageListClear();
					if (cUserMessageList.msg_list != null && (int)cUserMessageList.msg_list.Length > 0)
					{
						// The first message is also kept in GetCreateEquipmentResult before the
						// whole list is stored.
						UnitySingleton<NetworkTableHelper>.instance.GetCreateEquipmentResult = cUserMessageList.msg_list[0];
						UnitySingleton<NetworkTableHelper>.instance.SetMessageListReSize(cUserMessageList.msg_list);
					}
				}
			}
			return base.Excute(recvResult, callBack);
		}
	}

	/// <summary>
	/// Handles the reply for claiming messages: it updates the cached msg_count and refreshes
	/// goods.
	/// </summary>
	public class user_message_get_command : Command
	{
		public user_message_get_command()
		{
		}

		public override bool Excute(json_recv_base recvResult, Action<string, string> callBack)
		{
			if (recvResult.ret_code == "RET_OK")
			{
				CUserMessageGet cUserMessageGet = XJsonHelper.Deserialize<CUserMessageGet>(recvResult.data);
				if (cUserMessageGet == null)
				{
					UnityEngine.Debug.LogError("user_message_get_command data is null");
				}
				else
				{
					Singleton<NetworkTableData>.instance.msg_count = "0";
					// msg_count takes the server's value as sent, which may be null if the packet
					// omits it.
					Singleton<NetworkTableData>.instance.msg_count = cUserMessageGet.msg_count;
					UnitySingleton<NetworkTableHelper>.instance.SetGoodsFlush(cUserMessageGet.resources);
				}
			}
			return base.Excute(recvResult, callBack);
		}
	}

	/// <summary>
	/// Handles the message-booster reply by refreshing goods and storing the booster log.
	/// </summary>
	public class user_msg_booster_command : Command
	{
		public user_msg_booster_command()
		{
		}

		public override bool Excute(json_recv_base recvResult, Action<string, string> callBack)
		{
			if (recvResult.ret_code == "RET_OK")
			{
				CUserMsgBooster cUserMsgBooster = XJsonHelper.Deserialize<CUserMsgBooster>(recvResult.data);
				if (cUserMsgBooster == null)
				{
					UnityEngine.Debug.LogError("user_msg_booster_command data is null");
				}
				else
				{
					UnitySingleton<NetworkTableHelper>.instance.SetGoodsFlush(cUserMsgBooster.resources);
					UnitySingleton<NetworkTableHelper>.instance.SetMsgBoosterLog(cUserMsgBooster.booster_log);
				}
			}
			return base.Excute(recvResult, callBack);
		}
	}

	/// <summary>
	/// After an equipment sale only goods are refreshed. The inventory list is not touched here.
	/// </summary>
	public class equipment_sell_command : Command
	{
		public equipment_sell_command()
		{
		}

		public override bool Excute(json_recv_base recvResult, Action<string, string> callBack)
		{
			if (recvResult.ret_code == "RET_OK")
			{
				CEquipmentSell cEquipmentSell = XJsonHelper.Deserialize<CEquipmentSell>(recvResult.data);
				if (cEquipmentSell == null)
				{
					UnityEngine.Debug.LogError("equipment_sell_command data is null");
				}
				else
				{
					UnitySingleton<NetworkTableHelper>.instance.SetGoodsFlush(cEquipmentSell.resources);
				}
			}
			return base.Excute(recvResult, callBack);
		}
	}

	/// <summary>
	/// The level-up outcome is recorded before goods are refreshed. The same pair of calls appears
	/// in the free level-up handlers.
	/// </summary>
	public class equipment_levelup_command : Command
	{
		public equipment_levelup_command()
		{
		}

		public override bool Excute(json_recv_base recvResult, Action<string, string> callBack)
		{
			if (recvResult.ret_code == "RET_OK")
			{
				CEquipmentLevelUp cEquipmentLevelUp = XJsonHelper.Deserialize<CEquipmentLevelUp>(recvResult.data);
				if (cEquipmentLevelUp == null)
				{
					UnityEngine.Debug.LogError("equipment_levelup_command data is null");
				}
				else
				{
					UnitySingleton<NetworkTableHelper>.instance.SetEquipmentLevelUpResult(cEquipmentLevelUp.success);
					UnitySingleton<NetworkTableHelper>.instance.SetGoodsFlush(cEquipmentLevelUp.resources);
				}
			}
			return base.Excute(recvResult, callBack);
		}
	}

	/// <summary>
	/// Replaces the cached character list with the one in the reply. Equipment placement lives on
	/// the characters, for example the weapon_idx and armor_idx that the login handler reads.
	/// </summary>
	public class equipment_equipped_command : Command
	{
		public equipment_equipped_command()
		{
		}

		public override bool Excute(json_recv_base recvResult, Action<string, string> callBack)
		{
			if (recvResult.ret_code == "RET_OK")
			{
				CEquipmentEquipped cEquipmentEquipped = XJsonHelper.Deserialize<CEquipmentEquipped>(recvResult.data);
				if (cEquipmentEquipped == null)
				{
					UnityEngine.Debug.LogError("weapon_equip_command data is null");
				}
				else
				{
					UnitySingleton<NetworkTableHelper>.instance.SetUserCharacterListReSize(cEquipmentEquipped.user_char_list);
				}
			}
			return base.Excute(recvResult, callBack);
		}
	}

	/// <summary>
	/// Card evolution refreshes goods only.
	/// </summary>
	public class card_evol_command : Command
	{
		public card_evol_command()
		{
		}

		public override bool Excute(json_recv_base recvResult, Action<string, string> callBack)
		{
			if (recvResult.ret_code == "RET_OK")
			{
				CCardEvol cCardEvol = XJsonHelper.Deserialize<CCardEvol>(recvResult.data);
				if (cCardEvol == null)
				{
					UnityEngine.Debug.LogError("card_evol_command data is null");
				}
				else
				{
					UnitySingleton<NetworkTableHelper>.instance.SetGoodsFlush(cCardEvol.resources);
				}
			}
			return base.Excute(recvResult, callBack);
		}
	}

	/// <summary>
	/// Replaces the whole inventory with the returned user_inven_list.
	/// </summary>
	public class user_inven_list_command : Command
	{
		public user_inven_list_command()
		{
		}

		public override bool Excute(json_recv_base recvResult, Action<string, string> callBack)
		{
			if (recvResult.ret_code == "RET_OK")
			{
				NetworkPacketProtocol.CUserInvenListFlush cUserInvenListFlush = XJsonHelper.Deserialize<NetworkPacketProtocol.CUserInvenListFlush>(recvResult.data);
				if (cUserInvenListFlush == null)
				{
					UnityEngine.Debug.LogError("user_inven_list_command data is null");
				}
				else
				{
					UnitySingleton<NetworkTableHelper>.instance.SetUserInvenListReSize(cUserInvenListFlush.user_inven_list);
				}
			}
			return base.Excute(recvResult, callBack);
		}
	}

	/// <summary>
	/// Handles the item-sale reply by refreshing goods only.
	/// </summary>
	public class user_inven_sell_command : Command
	{
		public user_inven_sell_command()
		{
		}

		public override bool Excute(json_recv_base recvResult, Action<string, string> callBack)
		{
			if (recvResult.ret_code == "RET_OK")
			{
				NetworkPacketProtocol.CUserInvenSell cUserInvenSell = XJsonHelper.Deserialize<NetworkPacketProtocol.CUserInvenSell>(recvResult.data);
				if (cUserInvenSell == null)
				{
					UnityEngine.Debug.LogError("user_inven_sell_command data is null");
				}
				else
				{
					UnitySingleton<NetworkTableHelper>.instance.SetGoodsFlush(cUserInvenSell.resources);
				}
			}
			return base.Excute(recvResult, callBack);
		}
	}

	/// <summary>
	/// Unlike most handlers, this stores the parsed packet whole in
	/// NetworkTableData.user_inven_plus for later readers.
	/// </summary>
	public class user_inven_plus_command : Command
	{
		public user_inven_plus_command()
		{
		}

		public override bool Excute(json_recv_base recvResult, Action<string, string> callBack)
		{
			if (recvResult.ret_code == "RET_OK")
			{
				NetworkPacketProtocol.CUserInvenPlus cUserInvenPlus = XJsonHelper.Deserialize<NetworkPacketProtocol.CUserInvenPlus>(recvResult.data);
				if (cUserInvenPlus == null)
				{
					UnityEngine.Debug.LogError("user_inven_plus_command data is null");
				}
				else
				{
					Singleton<NetworkTableData>.instance.user_inven_plus = cUserInvenPlus;
				}
			}
			return base.Excute(recvResult, callBack);
		}
	}

	/// <summary>
	/// Replaces the cached character list after a character change.
	/// </summary>
	public class user_character_change_command : Command
	{
		public user_character_change_command()
		{
		}

		public override bool Excute(json_recv_base recvResult, Action<string, string> callBack)
		{
			if (recvResult.ret_code == "RET_OK")
			{
				NetworkPacketProtocol.CUserCharacterChange cUserCharacterChange = XJsonHelper.Deserialize<NetworkPacketProtocol.CUserCharacterChange>(recvResult.data);
				if (cUserCharacterChange == null)
				{
					UnityEngine.Debug.LogError("user_character_change_command data is null");
				}
				else
				{
					UnitySingleton<NetworkTableHelper>.instance.SetUserCharacterListReSize(cUserCharacterChange.user_char_list);
				}
			}
			return base.Excute(recvResult, callBack);
		}
	}

	/// <summary>
	/// Handles the equipment-creation reply. Only the first returned message and the first returned
	/// item are used.
	/// </summary>
	public class user_equip_create_command : Command
	{
		public user_equip_create_command()
		{
		}

		public override bool Excute(json_recv_base recvResult, Action<string, string> callBack)
		{
			if (recvResult.ret_code == "RET_OK")
			{
				NetworkPacketProtocol.CUserEquipCreate cUserEquipCreate = XJsonHelper.Deserialize<NetworkPacketProtocol.CUserEquipCreate>(recvResult.data);
				if (cUserEquipCreate == null)
				{
					UnityEngine.Debug.LogError("user_equip_create_command data is null");
				}
				else
				{
					UnitySingleton<NetworkTableHelper>.instance.SetGoodsFlush(cUserEquipCreate.resources);
					// The inventory new-mark is set for every successful creation, whether or not
					// any item came back.
					UnitySingleton<NewMarkController>.instance.SetNewMarkKey(NewMarkController.NewMarkInventoryInfo.InventoryNew, true);
					// When a message came back, the message new-mark is set and that first message
					// is both recorded in GetCreateEquipmentResult and appended to the list.
					if ((int)cUserEquipCreate.msg_list.Length > 0)
					{
						UnitySingleton<NewMarkController>.instance.SetNewMarkKey(LANVAREX.DataKey.MsgNew, true);
						UnitySingleton<NetworkTableHelper>.instance.GetCreateEquipmentResult = cUserEquipCreate.msg_list[0];
						UnitySingleton<NetworkTableHelper>.instance.SetMessageListAdd(cUserEquipCreate.msg_list[0]);
					}
					// The lobby new-mark refresh runs after the marks above are set, so it sees
					// them.
					Singleton<CommandManager>.instance.Excute(UILobbyPanelNew.lobbyNewMarkFlush);
					// The first returned item is recorded as GetCreateEquipmentEquipResult and
					// appended to the inventory. Any further items are ignored.
					if ((int)cUserEquipCreate.user_inven_list.Length > 0)
					{
						UnitySingleton<NetworkTableHelper>.instance.GetCreateEquipmentEquipResult = cUserEquipCreate.user_inven_list[0];
						UnitySingleton<NetworkTableHelper>.instance.SetUserInvenListAdd(cUserEquipCreate.user_inven_list[0]);
					}
					if ((int)cUserEquipCreate.user_inven_list.Length > 0)
					{
						UnitySingleton<NetworkTableHelper>.instance.GetCreateEquipmentEquipResult = cUserEquipCreate.user_inven_list[0];
					}
				}
			}
			return base.Excute(recvResult, callBack);
		}
	}

	/// <summary>
	/// Handles the booster gacha reply. Goods and the booster log are refreshed, and while the
	/// tutorial is unfinished the first drawn card is also recorded for the tutorial.
	/// </summary>
	public class market_buy_booster_command : Command
	{
		public market_buy_booster_command()
		{
		}

		public override bool Excute(json_recv_base recvResult, Action<string, string> callBack)
		{
			if (recvResult.ret_code == "RET_OK")
			{
				CBoosterGacha cBoosterGacha = XJsonHelper.Deserialize<CBoosterGacha>(recvResult.data);
				if (cBoosterGacha == null)
				{
					UnityEngine.Debug.LogError("market_buy_booster_command data is null");
				}
				else
				{
					UnitySingleton<NetworkTableHelper>.instance.SetGoodsFlush(cBoosterGacha.resources);
					UnitySingleton<NetworkTableHelper>.instance.SetBoosterLog(cBoosterGacha.booster_log);
					// Only while TutorialAllClear reads 0 do the Act06 and tutorialSkillCard save
					// points get set and a local card entry get added.
					if (CustomPlayerPrefs.GetIntData(TutorialKey.TutorialAllClear) == 0)
					{
						UnitySingleton<TutorialSavePointController>.instance.SetSavePoint(TutorialKey.Act06_TutorialCardGachaComplete, true);
						if (CustomPlayerPrefs.GetIntData(TutorialKey.TutorialAllClear) == 0)
						{
							UnitySingleton<TutorialSavePointController>.instance.SetSavePoint(TutorialKey.tutorialSkillCard, true);
						}
						// The first drawn item id is saved so that the login handler can rebuild
						// the same tutorial card from tutorialSkillCardItemID.
						CustomPlayerPrefs.SetStringData(TutorialKey.tutorialSkillCardItemID, cBoosterGacha.booster_log[0].item_id);
						CUserInvenList item = new CUserInvenList()
						{
							amount = "1",
							flag = "0",
							inven_type = "12",
							item_id = cBoosterGacha.booster_log[0].item_id.ToString(),
							level = "1",
							max_amount = "1"
						};
						UnitySingleton<NetworkTableHelper>.instance.SetUserTutorialInvenAdd(item);
					}
				}
			}
			return base.Excute(recvResult, callBack);
		}
	}

	/// <summary>
	/// Resurrection costs are reflected by refreshing goods only.
	/// </summary>
	public class stage_resurrection_command : Command
	{
		public stage_resurrection_command()
		{
		}

		public override bool Excute(json_recv_base recvResult, Action<string, string> callBack)
		{
			if (recvResult.ret_code == "RET_OK")
			{
				CUserResurrection cUserResurrection = XJsonHelper.Deserialize<CUserResurrection>(recvResult.data);
				if (cUserResurrection == null)
				{
					UnityEngine.Debug.LogError("stage_resurrection_command data is null");
				}
				else
				{
					UnitySingleton<NetworkTableHelper>.instance.SetGoodsFlush(cUserResurrection.resources);
				}
			}
			return base.Excute(recvResult, callBack);
		}
	}

	/// <summary>
	/// Handles the character purchase reply. Goods are always refreshed, and each list is applied
	/// only when it is non-null and non-empty.
	/// </summary>
	public class markey_buy_character_command : Command
	{
		public markey_buy_character_command()
		{
		}

		public override bool Excute(json_recv_base recvResult, Action<string, string> callBack)
		{
			if (recvResult.ret_code == "RET_OK")
			{
				NetworkPacketProtocol.CUserCharacterBuy cUserCharacterBuy = XJsonHelper.Deserialize<NetworkPacketProtocol.CUserCharacterBuy>(recvResult.data);
				if (cUserCharacterBuy == null)
				{
					UnityEngine.Debug.LogError("markey_buy_character_command data is null");
				}
				else
				{
					UnitySingleton<NetworkTableHelper>.instance.SetGoodsFlush(cUserCharacterBuy.resources);
					// Returned items are added to the current inventory with
					// SetUserInvenListAddRange rather than replacing it. A null or empty list is
					// logged.
					if (cUserCharacterBuy.user_inven_list == null || (int)cUserCharacterBuy.user_inven_list.Length <= 0)
					{
						UnityEngine.Debug.LogError("resData.user_inven_list is Null Or Length == 0");
					}
					else
					{
						UnitySingleton<NetworkTableHelper>.instance.SetUserInvenListAddRange(cUserCharacterBuy.user_inven_list);
					}
					// The character list is replaced only when the reply carries at least one
					// character. Otherwise an error is logged.
					if (cUserCharacterBuy.user_char_list == null || (int)cUserCharacterBuy.user_char_list.Length <= 0)
					{
						UnityEngine.Debug.LogError("resData.user_char_list is Null Or Length == 0");
					}
					else
					{
						UnitySingleton<NetworkTableHelper>.instance.SetUserCharacterListReSize(cUserCharacterBuy.user_char_list);
					}
				}
			}
			return base.Excute(recvResult, callBack);
		}
	}

	/// <summary>
	/// Handles the inventory slot purchase reply by refreshing goods.
	/// </summary>
	public class markey_buy_service_command : Command
	{
		public markey_buy_service_command()
		{
		}

		public override bool Excute(json_recv_base recvResult, Action<string, string> callBack)
		{
			if (recvResult.ret_code == "RET_OK")
			{
				CInventorySlotAdd cInventorySlotAdd = XJsonHelper.Deserialize<CInventorySlotAdd>(recvResult.data);
				if (cInventorySlotAdd == null)
				{
					UnityEngine.Debug.LogError("markey_buy_service_command data is null");
				}
				else
				{
					UnitySingleton<NetworkTableHelper>.instance.SetGoodsFlush(cInventorySlotAdd.resources);
				}
			}
			return base.Excute(recvResult, callBack);
		}
	}

	/// <summary>
	/// Handles the quest reward reply. Returned messages and items are added to the caches, and the
	/// finished-quest list is always refreshed.
	/// </summary>
	public class quest_prize_command : Command
	{
		public quest_prize_command()
		{
		}

		public override bool Excute(json_recv_base recvResult, Action<string, string> callBack)
		{
			if (recvResult.ret_code == "RET_OK")
			{
				CQuestPrize cQuestPrize = XJsonHelper.Deserialize<CQuestPrize>(recvResult.data);
				if (cQuestPrize == null)
				{
					UnityEngine.Debug.LogError("quest_prize_command data is null");
				}
				else
				{
					UnitySingleton<NetworkTableHelper>.instance.SetGoodsFlush(cQuestPrize.resources);
					// The MsgNew preference is set and the lobby new-mark refresh is fired before
					// the messages are appended. The first message becomes
					// GetCreateEquipmentResult.
					if (cQuestPrize.msg_list != null && (int)cQuestPrize.msg_list.Length > 0)
					{
						CustomPlayerPrefs.SetBool(LANVAREX.DataKey.MsgNew, true);
						Singleton<CommandManager>.instance.Excute(UILobbyPanelNew.lobbyNewMarkFlush);
						UnitySingleton<NetworkTableHelper>.instance.GetCreateEquipmentResult = cQuestPrize.msg_list[0];
						for (int i = 0; i < (int)cQuestPrize.msg_list.Length; i++)
						{
							UnitySingleton<NetworkTableHelper>.instance.SetMessageListAdd(cQuestPrize.msg_list[i]);
						}
					}
					// The first returned item is stored in NetworkTableData.card_evol_inven_list,
					// then every item is appended in order.
					if (cQuestPrize.user_inven_list != null && (int)cQuestPrize.user_inven_list.Length > 0)
					{
						Singleton<NetworkTableData>.instance.card_evol_inven_list = cQuestPrize.user_inven_list[0];
						for (int j = 0; j < (int)cQuestPrize.user_inven_list.Length; j++)
						{
							UnitySingleton<NetworkTableHelper>.instance.SetUserInvenListAdd(cQuestPrize.user_inven_list[j]);
						}
					}
					// This runs even when the reply carries no messages or items.
					UnitySingleton<NetworkTableHelper>.instance.SetEndQuestReSize(cQuestPrize.user_end_quest);
				}
			}
			return base.Excute(recvResult, callBack);
		}
	}

	/// <summary>
	/// Passes the parsed packet to SetInfinityStageStartData.
	/// </summary>
	public class infinity_stage_start_command : Command
	{
		public infinity_stage_start_command()
		{
		}

		public override bool Excute(json_recv_base recvResult, Action<string, string> callBack)
		{
			if (recvResult.ret_code == "RET_OK")
			{
				NetworkPacketProtocol.CInfinityStageStart cInfinityStageStart = XJsonHelper.Deserialize<NetworkPacketProtocol.CInfinityStageStart>(recvResult.data);
				if (cInfinityStageStart == null)
				{
					UnityEngine.Debug.LogError("infinity_stage_start_command data is null");
				}
				else
				{
					UnitySingleton<NetworkTableHelper>.instance.SetInfinityStageStartData(cInfinityStageStart);
				}
			}
			return base.Excute(recvResult, callBack);
		}
	}

	/// <summary>
	/// Same shape as stage_end_command, using the infinity-stage setter. Messages and items are
	/// appended, not replaced.
	/// </summary>
	public class infinity_stage_end_command : Command
	{
		public infinity_stage_end_command()
		{
		}

		public override bool Excute(json_recv_base recvResult, Action<string, string> callBack)
		{
			if (recvResult.ret_code == "RET_OK")
			{
				CInfinityStageEnd cInfinityStageEnd = XJsonHelper.Deserialize<CInfinityStageEnd>(recvResult.data);
				if (cInfinityStageEnd == null)
				{
					UnityEngine.Debug.LogError("infinity_stage_end_command data is null");
				}
				else
				{
					UnitySingleton<NetworkTableHelper>.instance.SetGoodsFlush(cInfinityStageEnd.resources);
					UnitySingleton<NetworkTableHelper>.instance.SetInfinityStageEndData(cInfinityStageEnd);
					UnitySingleton<NetworkTableHelper>.instance.SetUserCharacterListReSize(cInfinityStageEnd.user_char_list);
					if ((int)cInfinityStageEnd.msg_list.Length > 0)
					{
						for (int i = 0; i < (int)cInfinityStageEnd.msg_list.Length; i++)
						{
							UnitySingleton<NetworkTableHelper>.instance.SetMessageListAdd(cInfinityStageEnd.msg_list[i]);
						}
					}
					if ((int)cInfinityStageEnd.user_inven_list.Length > 0)
					{
						for (int j = 0; j < (int)cInfinityStageEnd.user_inven_list.Length; j++)
						{
							UnitySingleton<NetworkTableHelper>.instance.SetUserInvenListAdd(cInfinityStageEnd.user_inven_list[j]);
						}
					}
				}
			}
			return base.Excute(recvResult, callBack);
		}
	}

	/// <summary>
	/// Replaces the pending-request list and the friend list together.
	/// </summary>
	public class user_friend_list_command : Command
	{
		public user_friend_list_command()
		{
		}

		public override bool Excute(json_recv_base recvResult, Action<string, string> callBack)
		{
			if (recvResult.ret_code == "RET_OK")
			{
				CUserFriendList cUserFriendList = XJsonHelper.Deserialize<CUserFriendList>(recvResult.data);
				if (cUserFriendList == null)
				{
					UnityEngine.Debug.LogError("user_friend_list_command data is null");
				}
				else
				{
					UnitySingleton<NetworkTableHelper>.instance.SetRequestFriendList(cUserFriendList.request_friend_list);
					UnitySingleton<NetworkTableHelper>.instance.SetFriendList(cUserFriendList.friend_list);
				}
			}
			return base.Excute(recvResult, callBack);
		}
	}

	/// <summary>
	/// Stores the list of friends returned by the push request.
	/// </summary>
	public class user_friend_push_command : Command
	{
		public user_friend_push_command()
		{
		}

		public override bool Excute(json_recv_base recvResult, Action<string, string> callBack)
		{
			if (recvResult.ret_code == "RET_OK")
			{
				CUserFriendPush cUserFriendPush = XJsonHelper.Deserialize<CUserFriendPush>(recvResult.data);
				if (cUserFriendPush == null)
				{
					UnityEngine.Debug.LogError("user_friend_push_command data is null");
				}
				else
				{
					UnitySingleton<NetworkTableHelper>.instance.SetPushFriendList(cUserFriendPush.push_friend_list);
				}
			}
			return base.Excute(recvResult, callBack);
		}
	}

	/// <summary>
	/// Stores the search results as the searched friend list.
	/// </summary>
	public class user_friend_search_command : Command
	{
		public user_friend_search_command()
		{
		}

		public override bool Excute(json_recv_base recvResult, Action<string, string> callBack)
		{
			if (recvResult.ret_code == "RET_OK")
			{
				CUserFriendSearch cUserFriendSearch = XJsonHelper.Deserialize<CUserFriendSearch>(recvResult.data);
				if (cUserFriendSearch == null)
				{
					UnityEngine.Debug.LogError("user_friend_search_command data is null");
				}
				else
				{
					UnitySingleton<NetworkTableHelper>.instance.SetSearchFriendList(cUserFriendSearch.user_search_list);
				}
			}
			return base.Excute(recvResult, callBack);
		}
	}

	/// <summary>
	/// Sending a friend request changes no local state; the reply just goes to the base class.
	/// </summary>
	public class user_friend_send_command : Command
	{
		public user_friend_send_command()
		{
		}

		public override bool Excute(json_recv_base recvResult, Action<string, string> callBack)
		{
			return base.Excute(recvResult, callBack);
		}
	}

	/// <summary>
	/// Both the accept packet and its flag are stored, in that order.
	/// </summary>
	public class user_friend_accept_command : Command
	{
		public user_friend_accept_command()
		{
		}

		public override bool Excute(json_recv_base recvResult, Action<string, string> callBack)
		{
			if (recvResult.ret_code == "RET_OK")
			{
				CFriendAccept cFriendAccept = XJsonHelper.Deserialize<CFriendAccept>(recvResult.data);
				if (cFriendAccept == null)
				{
					UnityEngine.Debug.LogError("user_friend_accept_command data is null");
				}
				else
				{
					UnitySingleton<NetworkTableHelper>.instance.SetFriendAccept(cFriendAccept);
					UnitySingleton<NetworkTableHelper>.instance.SetFriendAcceptFriendFlag(cFriendAccept.flag);
				}
			}
			return base.Excute(recvResult, callBack);
		}
	}

	/// <summary>
	/// The delete reply is parsed as a full CUserFriendList, and both lists replace the cached ones
	/// as in user_friend_list_command.
	/// </summary>
	public class user_friend_del_command : Command
	{
		public user_friend_del_command()
		{
		}

		public override bool Excute(json_recv_base recvResult, Action<string, string> callBack)
		{
			if (recvResult.ret_code == "RET_OK")
			{
				CUserFriendList cUserFriendList = XJsonHelper.Deserialize<CUserFriendList>(recvResult.data);
				if (cUserFriendList == null)
				{
					UnityEngine.Debug.LogError("user_friend_del_command data is null");
				}
				else
				{
					UnitySingleton<NetworkTableHelper>.instance.SetRequestFriendList(cUserFriendList.request_friend_list);
					UnitySingleton<NetworkTableHelper>.instance.SetFriendList(cUserFriendList.friend_list);
				}
			}
			return base.Excute(recvResult, callBack);
		}
	}

	/// <summary>
	/// Stores the friend daily-prize data from the reply.
	/// </summary>
	public class user_friend_prize_command : Command
	{
		public user_friend_prize_command()
		{
		}

		public override bool Excute(json_recv_base recvResult, Action<string, string> callBack)
		{
			if (recvResult.ret_code == "RET_OK")
			{
				CUserFriendPrizeArray cUserFriendPrizeArray = XJsonHelper.Deserialize<CUserFriendPrizeArray>(recvResult.data);
				if (cUserFriendPrizeArray == null)
				{
					UnityEngine.Debug.LogError("user_friend_prize_command data is null");
				}
				else
				{
					UnitySingleton<NetworkTableHelper>.instance.SetFriendPrize(cUserFriendPrizeArray.friend_day_prize);
				}
			}
			return base.Excute(recvResult, callBack);
		}
	}

	/// <summary>
	/// Sets the overall ranking, the player's own ranking and the player's score, in that order.
	/// </summary>
	public class infinity_stage_ranking_command : Command
	{
		public infinity_stage_ranking_command()
		{
		}

		public override bool Excute(json_recv_base recvResult, Action<string, string> callBack)
		{
			if (recvResult.ret_code == "RET_OK")
			{
				CInfinityStageRanking cInfinityStageRanking = XJsonHelper.Deserialize<CInfinityStageRanking>(recvResult.data);
				if (cInfinityStageRanking == null)
				{
					UnityEngine.Debug.LogError("infinity_stage_ranking_command data is null");
				}
				else
				{
					UnitySingleton<NetworkTableHelper>.instance.SetInfinityRankingInfo(cInfinityStageRanking.infinity_ranking);
					UnitySingleton<NetworkTableHelper>.instance.SetInfinityMyRankingInfo(cInfinityStageRanking.my_infinity_ranking);
					UnitySingleton<NetworkTableHelper>.instance.SetInfinityRankingScoreInfo(cInfinityStageRanking.my_infinity_score);
				}
			}
			return base.Excute(recvResult, callBack);
		}
	}

	/// <summary>
	/// Handles the stage ranking reply among friends.
	/// </summary>
	public class stage_friend_ranking_command : Command
	{
		public stage_friend_ranking_command()
		{
		}

		public override bool Excute(json_recv_base recvResult, Action<string, string> callBack)
		{
			if (recvResult.ret_code == "RET_OK")
			{
				CStageFriendRanking cStageFriendRanking = XJsonHelper.Deserialize<CStageFriendRanking>(recvResult.data);
				if (cStageFriendRanking == null)
				{
					UnityEngine.Debug.LogError("stage_friend_ranking_command  data is null");
				}
				else
				{
					// The cached ranking is cleared first, so an empty or null stage_ranking
					// leaves no old entries. The player's own score is set either way.
					Singleton<NetworkTableData>.instance.stage_ranking.Clear();
					if (cStageFriendRanking.stage_ranking != null && (int)cStageFriendRanking.stage_ranking.Length > 0)
					{
						UnitySingleton<NetworkTableHelper>.instance.SetFriendRankingInfo(cStageFriendRanking.stage_ranking);
					}
					UnitySingleton<NetworkTableHelper>.instance.SetMyRankingInfo(cStageFriendRanking.stage_score);
				}
			}
			return base.Excute(recvResult, callBack);
		}
	}

	/// <summary>
	/// Handles the in-game currency purchase reply, which can come in two shapes.
	/// </summary>
	public class market_buy_money_command : Command
	{
		public market_buy_money_command()
		{
		}

		public override bool Excute(json_recv_base recvResult, Action<string, string> callBack)
		{
			if (recvResult.ret_code == "RET_OK")
			{
				CMarketGoodsResources cMarketGoodsResource = XJsonHelper.Deserialize<CMarketGoodsResources>(recvResult.data);
				if (cMarketGoodsResource == null)
				{
					// When the packet does not parse as CMarketGoodsResources, the error is logged
					// and the data is parsed again as CMarketGoodsCharacterResources. On success
					// that refreshes goods, inventory and characters.
					UnityEngine.Debug.LogError("market_buy_money_command data is null");
					CMarketGoodsCharacterResources cMarketGoodsCharacterResource = XJsonHelper.Deserialize<CMarketGoodsCharacterResources>(recvResult.data);
					if (cMarketGoodsCharacterResource != null)
					{
						UnitySingleton<NetworkTableHelper>.instance.SetMarketGoodsFlush(cMarketGoodsCharacterResource.resources);
						UnitySingleton<NetworkTableHelper>.instance.SetUserInvenListReSize(cMarketGoodsCharacterResource.user_inven_list);
						UnitySingleton<NetworkTableHelper>.instance.SetUserCharacterListReSize(cMarketGoodsCharacterResource.user_char_list);
					}
				}
				else
				{
					UnitySingleton<NetworkTableHelper>.instance.SetMarketGoodsFlush(cMarketGoodsResource.resources);
				}
			}
			return base.Excute(recvResult, callBack);
		}
	}

	/// <summary>
	/// Coin and upstone purchase replies only refresh market goods.
	/// </summary>
	public class market_buy_coin_command : Command
	{
		public market_buy_coin_command()
		{
		}

		public override bool Excute(json_recv_base recvResult, Action<string, string> callBack)
		{
			if (recvResult.ret_code == "RET_OK")
			{
				CMarketGoodsResources cMarketGoodsResource = XJsonHelper.Deserialize<CMarketGoodsResources>(recvResult.data);
				if (cMarketGoodsResource == null)
				{
					UnityEngine.Debug.LogError("market_buy_coin_command  data is null");
				}
				else
				{
					UnitySingleton<NetworkTableHelper>.instance.SetMarketGoodsFlush(cMarketGoodsResource.resources);
				}
			}
			return base.Excute(recvResult, callBack);
		}
	}

	public class market_buy_upstone_command : Command
	{
		public market_buy_upstone_command()
		{
		}

		public override bool Excute(json_recv_base recvResult, Action<string, string> callBack)
		{
			if (recvResult.ret_code == "RET_OK")
			{
				CMarketGoodsResources cMarketGoodsResource = XJsonHelper.Deserialize<CMarketGoodsResources>(recvResult.data);
				if (cMarketGoodsResource == null)
				{
					UnityEngine.Debug.LogError("market_buy_upstone_command  data is null");
				}
				else
				{
					UnitySingleton<NetworkTableHelper>.instance.SetMarketGoodsFlush(cMarketGoodsResource.resources);
				}
			}
			return base.Excute(recvResult, callBack);
		}
	}

	/// <summary>
	/// Stores the parsed SNS reward packet through SetSnsInfo.
	/// </summary>
	public class user_sns_reward_command : Command
	{
		public user_sns_reward_command()
		{
		}

		public override bool Excute(json_recv_base recvResult, Action<string, string> callBack)
		{
			if (recvResult.ret_code == "RET_OK")
			{
				NetworkPacketProtocol.CUserSns cUserSn = XJsonHelper.Deserialize<NetworkPacketProtocol.CUserSns>(recvResult.data);
				if (cUserSn == null)
				{
					UnityEngine.Debug.LogError("user_sns_reward_command data is null");
				}
				else
				{
					UnitySingleton<NetworkTableHelper>.instance.SetSnsInfo(cUserSn);
				}
			}
			return base.Excute(recvResult, callBack);
		}
	}

	/// <summary>
	/// Merging returns the whole inventory, which replaces the cached one as in
	/// user_inven_list_command.
	/// </summary>
	public class user_inven_merging_command : Command
	{
		public user_inven_merging_command()
		{
		}

		public override bool Excute(json_recv_base recvResult, Action<string, string> callBack)
		{
			if (recvResult.ret_code == "RET_OK")
			{
				NetworkPacketProtocol.CUserInvenListFlush cUserInvenListFlush = XJsonHelper.Deserialize<NetworkPacketProtocol.CUserInvenListFlush>(recvResult.data);
				if (cUserInvenListFlush == null)
				{
					UnityEngine.Debug.LogError("user_inven_list_command data is null");
				}
				else
				{
					UnitySingleton<NetworkTableHelper>.instance.SetUserInvenListReSize(cUserInvenListFlush.user_inven_list);
				}
			}
			return base.Excute(recvResult, callBack);
		}
	}

	/// <summary>
	/// Passes the parsed device-change packet to SetDeivceOtp.
	/// </summary>
	public class user_devices_out_command : Command
	{
		public user_devices_out_command()
		{
		}

		public override bool Excute(json_recv_base recvResult, Action<string, string> callBack)
		{
			if (recvResult.ret_code == "RET_OK")
			{
				CUserDeviceChange cUserDeviceChange = XJsonHelper.Deserialize<CUserDeviceChange>(recvResult.data);
				if (cUserDeviceChange == null)
				{
					UnityEngine.Debug.LogError("user_inven_list_command data is null");
				}
				else
				{
					UnitySingleton<NetworkTableHelper>.instance.SetDeivceOtp(cUserDeviceChange);
				}
			}
			return base.Excute(recvResult, callBack);
		}
	}

	/// <summary>
	/// The device transfer and OAuth link replies change no local state here.
	/// </summary>
	public class user_devices_In_command : Command
	{
		public user_devices_In_command()
		{
		}

		public override bool Excute(json_recv_base recvResult, Action<string, string> callBack)
		{
			return base.Excute(recvResult, callBack);
		}
	}

	public class user_facebook_in_command : Command
	{
		public user_facebook_in_command()
		{
		}

		public override bool Excute(json_recv_base recvResult, Action<string, string> callBack)
		{
			return base.Excute(recvResult, callBack);
		}
	}

	/// <summary>
	/// Store purchase replies from both stores refresh market goods from the parsed CMarketBuyInfo.
	/// </summary>
	public class market_buy_google_command : Command
	{
		public market_buy_google_command()
		{
		}

		public override bool Excute(json_recv_base recvResult, Action<string, string> callBack)
		{
			if (recvResult.ret_code == "RET_OK")
			{
				CMarketBuyInfo cMarketBuyInfo = XJsonHelper.Deserialize<CMarketBuyInfo>(recvResult.data);
				if (cMarketBuyInfo == null)
				{
					UnityEngine.Debug.LogError("market_buy_google_command data is null");
				}
				else
				{
					UnitySingleton<NetworkTableHelper>.instance.SetMarketGoodsFlush(cMarketBuyInfo.resources);
				}
			}
			return base.Excute(recvResult, callBack);
		}
	}

	public class market_buy_apple_command : Command
	{
		public market_buy_apple_command()
		{
		}

		public override bool Excute(json_recv_base recvResult, Action<string, string> callBack)
		{
			if (recvResult.ret_code == "RET_OK")
			{
				CMarketBuyInfo cMarketBuyInfo = XJsonHelper.Deserialize<CMarketBuyInfo>(recvResult.data);
				if (cMarketBuyInfo == null)
				{
					UnityEngine.Debug.LogError("market_buy_apple_command data is null");
				}
				else
				{
					UnitySingleton<NetworkTableHelper>.instance.SetMarketGoodsFlush(cMarketBuyInfo.resources);
				}
			}
			return base.Excute(recvResult, callBack);
		}
	}

	/// <summary>
	/// Tutorial completion refreshes goods only.
	/// </summary>
	public class user_tutorial_command : Command
	{
		public user_tutorial_command()
		{
		}

		public override bool Excute(json_recv_base recvResult, Action<string, string> callBack)
		{
			if (recvResult.ret_code == "RET_OK")
			{
				CUserTutorial cUserTutorial = XJsonHelper.Deserialize<CUserTutorial>(recvResult.data);
				if (cUserTutorial == null)
				{
					UnityEngine.Debug.LogError("user_tutorial_command data is null");
				}
				else
				{
					UnitySingleton<NetworkTableHelper>.instance.SetGoodsFlush(cUserTutorial.resources);
				}
			}
			return base.Excute(recvResult, callBack);
		}
	}

	/// <summary>
	/// Handles the daily quest clear reply. The quest list and goods are set before the optional
	/// bonus is examined.
	/// </summary>
	public class user_day_quest_clear_command : Command
	{
		public user_day_quest_clear_command()
		{
		}

		public override bool Excute(json_recv_base recvResult, Action<string, string> callBack)
		{
			if (recvResult.ret_code == "RET_OK")
			{
				CUserTodayQuest cUserTodayQuest = XJsonHelper.Deserialize<CUserTodayQuest>(recvResult.data);
				if (cUserTodayQuest == null)
				{
					UnityEngine.Debug.LogError("user_day_quest_clear_command data is null");
				}
				else
				{
					UnitySingleton<NetworkTableHelper>.instance.SetTodayQuest(cUserTodayQuest.day_quest);
					UnitySingleton<NetworkTableHelper>.instance.SetGoodsFlush(cUserTodayQuest.resources);
					// The bonus is stored only when both reward_type and amount parse to non-zero
					// ints. A parse failure or a missing bonus_reward is caught and logged, so the
					// base call still runs.
					try
					{
						int rewardType = int.Parse(cUserTodayQuest.bonus_reward.reward_type);
						int rewardAmount = int.Parse(cUserTodayQuest.bonus_reward.amount);
						if (cUserTodayQuest.bonus_reward != null && rewardType != 0 && rewardAmount != 0)
						{
							UnitySingleton<NetworkTableHelper>.instance.SetTodayQuestCompleteBonus(cUserTodayQuest.bonus_reward);
						}
					}
					catch
					{
						UnityEngine.Debug.LogError("argument out of range or null reference from user_day_quest_clear_command");
					}
				}
			}
			return base.Excute(recvResult, callBack);
		}
	}

	/// <summary>
	/// An ad-based resurrection only updates the free-content timers.
	/// </summary>
	public class free_stage_resurrection_command : Command
	{
		public free_stage_resurrection_command()
		{
		}

		public override bool Excute(json_recv_base recvResult, Action<string, string> callBack)
		{
			if (recvResult.ret_code == "RET_OK")
			{
				CAdsStageResurrection cAdsStageResurrection = XJsonHelper.Deserialize<CAdsStageResurrection>(recvResult.data);
				if (cAdsStageResurrection == null)
				{
					UnityEngine.Debug.LogError("free_stage_resurrection_command data is null");
				}
				else
				{
					UnitySingleton<NetworkTableHelper>.instance.SetFreeContentsTime(cAdsStageResurrection.free_contents_time);
				}
			}
			return base.Excute(recvResult, callBack);
		}
	}

	/// <summary>
	/// The free upstone reply is parsed with the same CAdsFreeBuyCoin type as the free coin reply.
	/// Goods and free-content time are refreshed.
	/// </summary>
	public class free_buy_upstone_command : Command
	{
		public free_buy_upstone_command()
		{
		}

		public override bool Excute(json_recv_base recvResult, Action<string, string> callBack)
		{
			if (recvResult.ret_code == "RET_OK")
			{
				CAdsFreeBuyCoin cAdsFreeBuyCoin = XJsonHelper.Deserialize<CAdsFreeBuyCoin>(recvResult.data);
				if (cAdsFreeBuyCoin == null)
				{
					UnityEngine.Debug.LogError("free_buy_upstone_command data is null");
				}
				else
				{
					UnitySingleton<NetworkTableHelper>.instance.SetGoodsFlush(cAdsFreeBuyCoin.resources);
					UnitySingleton<NetworkTableHelper>.instance.SetFreeContentsTime(cAdsFreeBuyCoin.free_contents_time);
				}
			}
			return base.Excute(recvResult, callBack);
		}
	}

	public class free_buy_coin_command : Command
	{
		public free_buy_coin_command()
		{
		}

		public override bool Excute(json_recv_base recvResult, Action<string, string> callBack)
		{
			if (recvResult.ret_code == "RET_OK")
			{
				CAdsFreeBuyCoin cAdsFreeBuyCoin = XJsonHelper.Deserialize<CAdsFreeBuyCoin>(recvResult.data);
				if (cAdsFreeBuyCoin == null)
				{
					UnityEngine.Debug.LogError("free_stage_resurrection_command data is null");
				}
				else
				{
					UnitySingleton<NetworkTableHelper>.instance.SetGoodsFlush(cAdsFreeBuyCoin.resources);
					UnitySingleton<NetworkTableHelper>.instance.SetFreeContentsTime(cAdsFreeBuyCoin.free_contents_time);
				}
			}
			return base.Excute(recvResult, callBack);
		}
	}

	/// <summary>
	/// The free weapon, armor and card level-up handlers record success, refresh goods and update
	/// the free-content time, in that order.
	/// </summary>
	public class free_weapon_levelup_command : Command
	{
		public free_weapon_levelup_command()
		{
		}

		public override bool Excute(json_recv_base recvResult, Action<string, string> callBack)
		{
			if (recvResult.ret_code == "RET_OK")
			{
				CAdsWeaponLevelUp cAdsWeaponLevelUp = XJsonHelper.Deserialize<CAdsWeaponLevelUp>(recvResult.data);
				if (cAdsWeaponLevelUp == null)
				{
					UnityEngine.Debug.LogError("free_weapon_levelup_command data is null");
				}
				else
				{
					UnitySingleton<NetworkTableHelper>.instance.SetEquipmentLevelUpResult(cAdsWeaponLevelUp.success);
					UnitySingleton<NetworkTableHelper>.instance.SetGoodsFlush(cAdsWeaponLevelUp.resources);
					UnitySingleton<NetworkTableHelper>.instance.SetFreeContentsTime(cAdsWeaponLevelUp.free_contents_time);
				}
			}
			return base.Excute(recvResult, callBack);
		}
	}

	public class free_armor_levelup_command : Command
	{
		public free_armor_levelup_command()
		{
		}

		public override bool Excute(json_recv_base recvResult, Action<string, string> callBack)
		{
			if (recvResult.ret_code == "RET_OK")
			{
				CAdsArmorLevelUp cAdsArmorLevelUp = XJsonHelper.Deserialize<CAdsArmorLevelUp>(recvResult.data);
				if (cAdsArmorLevelUp == null)
				{
					UnityEngine.Debug.LogError("free_armor_levelup_command data is null");
				}
				else
				{
					UnitySingleton<NetworkTableHelper>.instance.SetEquipmentLevelUpResult(cAdsArmorLevelUp.success);
					UnitySingleton<NetworkTableHelper>.instance.SetGoodsFlush(cAdsArmorLevelUp.resources);
					UnitySingleton<NetworkTableHelper>.instance.SetFreeContentsTime(cAdsArmorLevelUp.free_contents_time);
				}
			}
			return base.Excute(recvResult, callBack);
		}
	}

	public class free_card_levelup_command : Command
	{
		public free_card_levelup_command()
		{
		}

		public override bool Excute(json_recv_base recvResult, Action<string, string> callBack)
		{
			if (recvResult.ret_code == "RET_OK")
			{
				CAdsCardLevelUp cAdsCardLevelUp = XJsonHelper.Deserialize<CAdsCardLevelUp>(recvResult.data);
				if (cAdsCardLevelUp == null)
				{
					UnityEngine.Debug.LogError("free_card_levelup_command data is null");
				}
				else
				{
					UnitySingleton<NetworkTableHelper>.instance.SetEquipmentLevelUpResult(cAdsCardLevelUp.success);
					UnitySingleton<NetworkTableHelper>.instance.SetGoodsFlush(cAdsCardLevelUp.resources);
					UnitySingleton<NetworkTableHelper>.instance.SetFreeContentsTime(cAdsCardLevelUp.free_contents_time);
				}
			}
			return base.Excute(recvResult, callBack);
		}
	}

	/// <summary>
	/// The free pet level-up also replaces the pet list after the timers are updated.
	/// </summary>
	public class free_pet_levelup_command : Command
	{
		public free_pet_levelup_command()
		{
		}

		public override bool Excute(json_recv_base recvResult, Action<string, string> callBack)
		{
			if (recvResult.ret_code == "RET_OK")
			{
				CAdsPetLevelUp cAdsPetLevelUp = XJsonHelper.Deserialize<CAdsPetLevelUp>(recvResult.data);
				if (cAdsPetLevelUp == null)
				{
					UnityEngine.Debug.LogError("free_card_levelup_command data is null");
				}
				else
				{
					UnitySingleton<NetworkTableHelper>.instance.SetPetLevelUp(cAdsPetLevelUp.success);
					UnitySingleton<NetworkTableHelper>.instance.SetGoodsFlush(cAdsPetLevelUp.resources);
					UnitySingleton<NetworkTableHelper>.instance.SetFreeContentsTime(cAdsPetLevelUp.free_contents_time);
					UnitySingleton<NetworkTableHelper>.instance.SetUserPetList(cAdsPetLevelUp.user_pet_list);
				}
			}
			return base.Excute(recvResult, callBack);
		}
	}

	/// <summary>
	/// Refreshes goods, stores the free booster log and updates free-content time.
	/// free_main_reward_command does the same with the same packet type.
	/// </summary>
	public class free_buy_booster_command : Command
	{
		public free_buy_booster_command()
		{
		}

		public override bool Excute(json_recv_base recvResult, Action<string, string> callBack)
		{
			if (recvResult.ret_code == "RET_OK")
			{
				CAdsBuyBooster cAdsBuyBooster = XJsonHelper.Deserialize<CAdsBuyBooster>(recvResult.data);
				if (cAdsBuyBooster == null)
				{
					UnityEngine.Debug.LogError("free_buy_booster_command data is null");
				}
				else
				{
					UnitySingleton<NetworkTableHelper>.instance.SetGoodsFlush(cAdsBuyBooster.resources);
					UnitySingleton<NetworkTableHelper>.instance.SetFreeBoosterLog(cAdsBuyBooster.booster_log);
					UnitySingleton<NetworkTableHelper>.instance.SetFreeContentsTime(cAdsBuyBooster.free_contents_time);
				}
			}
			return base.Excute(recvResult, callBack);
		}
	}

	/// <summary>
	/// Passes the parsed event dungeon start packet to SetEventStageStartData.
	/// </summary>
	public class stage_eventdungeon_start_command : Command
	{
		public stage_eventdungeon_start_command()
		{
		}

		public override bool Excute(json_recv_base recvResult, Action<string, string> callBack)
		{
			if (recvResult.ret_code == "RET_OK")
			{
				CEventDungeonStart cEventDungeonStart = XJsonHelper.Deserialize<CEventDungeonStart>(recvResult.data);
				if (cEventDungeonStart == null)
				{
					UnityEngine.Debug.LogError("stage_eventdungeon_start_command data is null");
				}
				else
				{
					UnitySingleton<NetworkTableHelper>.instance.SetEventStageStartData(cEventDungeonStart);
				}
			}
			return base.Excute(recvResult, callBack);
		}
	}

	/// <summary>
	/// Handles the event dungeon end reply. The game count and day prize are stored first, then the
	/// same sequence as stage_end_command runs, appending messages and items.
	/// </summary>
	public class stage_eventdungeon_end_command : Command
	{
		public stage_eventdungeon_end_command()
		{
		}

		public override bool Excute(json_recv_base recvResult, Action<string, string> callBack)
		{
			if (recvResult.ret_code == "RET_OK")
			{
				CEventDungeonEnd cEventDungeonEnd = XJsonHelper.Deserialize<CEventDungeonEnd>(recvResult.data);
				if (cEventDungeonEnd == null)
				{
					UnityEngine.Debug.LogError("stage_eventdungeon_end_command data is null");
				}
				else
				{
					UnitySingleton<NetworkTableHelper>.instance.SetEventDungeonGameCount(cEventDungeonEnd.game_count);
					UnitySingleton<NetworkTableHelper>.instance.SetEventDungeonDayPrize(cEventDungeonEnd.day_prize);
					UnitySingleton<NetworkTableHelper>.instance.SetGoodsFlush(cEventDungeonEnd.resources);
					UnitySingleton<NetworkTableHelper>.instance.SetEventStageEndData(cEventDungeonEnd);
					UnitySingleton<NetworkTableHelper>.instance.SetUserCharacterListReSize(cEventDungeonEnd.user_char_list);
					if ((int)cEventDungeonEnd.msg_list.Length > 0)
					{
						for (int i = 0; i < (int)cEventDungeonEnd.msg_list.Length; i++)
						{
							UnitySingleton<NetworkTableHelper>.instance.SetMessageListAdd(cEventDungeonEnd.msg_list[i]);
						}
					}
					if ((int)cEventDungeonEnd.user_inven_list.Length > 0)
					{
						for (int j = 0; j < (int)cEventDungeonEnd.user_inven_list.Length; j++)
						{
							UnitySingleton<NetworkTableHelper>.instance.SetUserInvenListAdd(cEventDungeonEnd.user_inven_list[j]);
						}
					}
				}
			}
			return base.Excute(recvResult, callBack);
		}
	}

	/// <summary>
	/// Passes the parsed day count packet to SetEventDayCount.
	/// </summary>
	public class stage_eventdungeon_count_command : Command
	{
		public stage_eventdungeon_count_command()
		{
		}

		public override bool Excute(json_recv_base recvResult, Action<string, string> callBack)
		{
			if (recvResult.ret_code == "RET_OK")
			{
				CEventDungeonDayCount cEventDungeonDayCount = XJsonHelper.Deserialize<CEventDungeonDayCount>(recvResult.data);
				if (cEventDungeonDayCount == null)
				{
					UnityEngine.Debug.LogError("stage_day_count_command data is null");
				}
				else
				{
					UnitySingleton<NetworkTableHelper>.instance.SetEventDayCount(cEventDungeonDayCount);
				}
			}
			return base.Excute(recvResult, callBack);
		}
	}

	/// <summary>
	/// Refreshes goods and the remaining character booster.
	/// </summary>
	public class markey_buy_character_booster_command : Command
	{
		public markey_buy_character_booster_command()
		{
		}

		public override bool Excute(json_recv_base recvResult, Action<string, string> callBack)
		{
			if (recvResult.ret_code == "RET_OK")
			{
				CUserCharacterBoosterBuy cUserCharacterBoosterBuy = XJsonHelper.Deserialize<CUserCharacterBoosterBuy>(recvResult.data);
				if (cUserCharacterBoosterBuy == null)
				{
					UnityEngine.Debug.LogError("markey_buy_character_command data is null");
				}
				else
				{
					UnitySingleton<NetworkTableHelper>.instance.SetGoodsFlush(cUserCharacterBoosterBuy.resources);
					UnitySingleton<NetworkTableHelper>.instance.SetCharacterBooster(cUserCharacterBoosterBuy.char_booster_remain);
				}
			}
			return base.Excute(recvResult, callBack);
		}
	}

	/// <summary>
	/// Handles the monthly Google purchase reply.
	/// </summary>
	public class market_buy_month_google_command : Command
	{
		public market_buy_month_google_command()
		{
		}

		public override bool Excute(json_recv_base recvResult, Action<string, string> callBack)
		{
			if (recvResult.ret_code == "RET_OK")
			{
				CMarketBuyMonthGoogleInfo cMarketBuyMonthGoogleInfo = XJsonHelper.Deserialize<CMarketBuyMonthGoogleInfo>(recvResult.data);
				if (cMarketBuyMonthGoogleInfo == null)
				{
					UnityEngine.Debug.LogError("market_buy_month_google_command data is null");
				}
				else
				{
					UnitySingleton<NetworkTableHelper>.instance.SetMarketGoodsFlush(cMarketBuyMonthGoogleInfo.resources);
					// Here SetJewelPerMonth gets only the remaining days, while the login handler
					// also passes month_prize. It is skipped when month_remain_day is missing.
					if (cMarketBuyMonthGoogleInfo.month_remain_day != null)
					{
						UnitySingleton<NetworkTableHelper>.instance.SetJewelPerMonth(cMarketBuyMonthGoogleInfo.month_remain_day.remain_day);
					}
				}
			}
			return base.Excute(recvResult, callBack);
		}
	}

	/// <summary>
	/// Refreshes goods and replaces the pet list.
	/// </summary>
	public class market_buy_pet_command : Command
	{
		public market_buy_pet_command()
		{
		}

		public override bool Excute(json_recv_base recvResult, Action<string, string> callBack)
		{
			if (recvResult.ret_code == "RET_OK")
			{
				CPetBuy cPetBuy = XJsonHelper.Deserialize<CPetBuy>(recvResult.data);
				if (cPetBuy == null)
				{
					UnityEngine.Debug.LogError("market_buy_pet_command data is null");
				}
				else
				{
					UnitySingleton<NetworkTableHelper>.instance.SetGoodsFlush(cPetBuy.resources);
					UnitySingleton<NetworkTableHelper>.instance.SetUserPetList(cPetBuy.user_pet_list);
				}
			}
			return base.Excute(recvResult, callBack);
		}
	}

	/// <summary>
	/// A pet change only replaces the pet list.
	/// </summary>
	public class pet_change_command : Command
	{
		public pet_change_command()
		{
		}

		public override bool Excute(json_recv_base recvResult, Action<string, string> callBack)
		{
			if (recvResult.ret_code == "RET_OK")
			{
				CPetChange cPetChange = XJsonHelper.Deserialize<CPetChange>(recvResult.data);
				if (cPetChange == null)
				{
					UnityEngine.Debug.LogError("pet_change_command data is null");
				}
				else
				{
					UnitySingleton<NetworkTableHelper>.instance.SetUserPetList(cPetChange.user_pet_list);
				}
			}
			return base.Excute(recvResult, callBack);
		}
	}

	/// <summary>
	/// Unlike the free pet level-up, the success flag is set last, after goods and the pet list.
	/// </summary>
	public class pet_level_up_command : Command
	{
		public pet_level_up_command()
		{
		}

		public override bool Excute(json_recv_base recvResult, Action<string, string> callBack)
		{
			if (recvResult.ret_code == "RET_OK")
			{
				CPetLevelUp cPetLevelUp = XJsonHelper.Deserialize<CPetLevelUp>(recvResult.data);
				if (cPetLevelUp == null)
				{
					UnityEngine.Debug.LogError("pet_level_up_command data is null");
				}
				else
				{
					UnitySingleton<NetworkTableHelper>.instance.SetGoodsFlush(cPetLevelUp.resources);
					UnitySingleton<NetworkTableHelper>.instance.SetUserPetList(cPetLevelUp.user_pet_list);
					UnitySingleton<NetworkTableHelper>.instance.SetPetLevelUp(cPetLevelUp.success);
				}
			}
			return base.Excute(recvResult, callBack);
		}
	}

	/// <summary>
	/// Uses the same packet type and setter sequence as free_buy_booster_command.
	/// </summary>
	public class free_main_reward_command : Command
	{
		public free_main_reward_command()
		{
		}

		public override bool Excute(json_recv_base recvResult, Action<string, string> callBack)
		{
			if (recvResult.ret_code == "RET_OK")
			{
				CAdsBuyBooster cAdsBuyBooster = XJsonHelper.Deserialize<CAdsBuyBooster>(recvResult.data);
				if (cAdsBuyBooster == null)
				{
					UnityEngine.Debug.LogError("free_main_reward_command data is null");
				}
				else
				{
					UnitySingleton<NetworkTableHelper>.instance.SetGoodsFlush(cAdsBuyBooster.resources);
					UnitySingleton<NetworkTableHelper>.instance.SetFreeBoosterLog(cAdsBuyBooster.booster_log);
					UnitySingleton<NetworkTableHelper>.instance.SetFreeContentsTime(cAdsBuyBooster.free_contents_time);
				}
			}
			return base.Excute(recvResult, callBack);
		}
	}
}
