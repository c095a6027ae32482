/*
 * Holds server-side game data as public fields on one shared instance, declared as a Singleton of
 * its own type. Collections start as empty lists, single packet records start as fresh default
 * objects, and string fields start as string.Empty, so a reader can iterate, dereference or
 * compare before any data is stored. The class has no methods, so no call order is enforced. Any
 * code that reaches the instance can read, mutate or replace any field.
 */
using UnityEngine;
using System.Collections.Generic;

public class NetworkTableData : Singleton<NetworkTableData>
{
	/// <summary>
	/// Starts at the int default of zero until assigned; its name is used as it stands.
	/// </summary>
	public  int						minigamemandu;

	/// <summary>
	/// Kept apart from user_inven_list even though both hold the same element type, so tutorial
	/// items and regular inventory items do not mix.
	/// </summary>
	public List<NetworkPacketProtocol.CUserInvenList> 			tutorial_inven_list = new List<NetworkPacketProtocol.CUserInvenList>();
	public List<NetworkPacketProtocol.CUserCharList> 			user_char_list = new List<NetworkPacketProtocol.CUserCharList>();
    public List<NetworkPacketProtocol.CUserInvenList> 			user_inven_list = new List<NetworkPacketProtocol.CUserInvenList>();
	public List<NetworkPacketProtocol.CStageList>   			stage_list = new List<NetworkPacketProtocol.CStageList>();
	public List<NetworkPacketProtocol.CMessageList>				msg_list = new List<NetworkPacketProtocol.CMessageList>();
	public List<NetworkPacketProtocol.CUserInfo>				user_info = new List<NetworkPacketProtocol.CUserInfo>();
    /// <summary>
    /// Uses the same element type as user_char_list but is a separate list, so entries must be
    /// added to or removed from each list on its own.
    /// </summary>
    public List<NetworkPacketProtocol.CUserCharList> 			NoUseCharacters = new List<NetworkPacketProtocol.CUserCharList>();
    public List<NetworkPacketProtocol.CUserEndQuest>			user_end_quest 	= new List<NetworkPacketProtocol.CUserEndQuest>();
	public List<NetworkPacketProtocol.CFriendInfo>				user_friend_list 	= new List<NetworkPacketProtocol.CFriendInfo>();
    public List<NetworkPacketProtocol.CFriendAccept>             user_friend_accept = new List<NetworkPacketProtocol.CFriendAccept>();
    /// <summary>
    /// Shares the CFriendInfo element type with user_friend_list, so which list an entry lands in
    /// is the only thing that separates pending requests from current friends.
    /// </summary>
    public List<NetworkPacketProtocol.CFriendInfo> user_request_friend_list = new List<NetworkPacketProtocol.CFriendInfo>();
    /// <summary>
    /// The push and search lists hold CFriend records, not the CFriendInfo records used by the
    /// friend lists above.
    /// </summary>
    public List<NetworkPacketProtocol.CFriend>                  user_friend_push = new List<NetworkPacketProtocol.CFriend>();
    public  List<NetworkPacketProtocol.CFriend>                  user_friend_search = new List<NetworkPacketProtocol.CFriend>();
    public List<NetworkPacketProtocol.CUserFriendPrize>         user_friend_prize = new List<NetworkPacketProtocol.CUserFriendPrize>();
	public List<NetworkPacketProtocol.CAttendanceReward>		reward_list 	= new List<NetworkPacketProtocol.CAttendanceReward>();
	public List<NetworkPacketProtocol.CStageFriendRankingInfo>	stage_ranking 	= new List<NetworkPacketProtocol.CStageFriendRankingInfo>();  
	public List<NetworkPacketProtocol.CInfinityStageRankingInfo>	infinity_ranking 	= new List<NetworkPacketProtocol.CInfinityStageRankingInfo>();  
	public List<NetworkPacketProtocol.CTodayQuest>				todayQuest_list = new List<NetworkPacketProtocol.CTodayQuest>();
    public  List<NetworkPacketProtocol.CFreeContentsTime>				free_contents_time = new List<NetworkPacketProtocol.CFreeContentsTime>();
    public  List<NetworkPacketProtocol.CDayDungeon>					day_dungeon_list = new List<NetworkPacketProtocol.CDayDungeon>();
    public  List<NetworkPacketProtocol.CBossDungeonTime>			boss_dungeon_time_list = new List<NetworkPacketProtocol.CBossDungeonTime>();
    public  List<NetworkPacketProtocol.CFirstCash>					first_cash_list = new List<NetworkPacketProtocol.CFirstCash>();
    /// <summary>
    /// The booster log is a list, while free_booster_log and msg_booster_log below each hold a
    /// single CBoosterLog.
    /// </summary>
    public  List<NetworkPacketProtocol.CBoosterLog>                 booster_log = new List<NetworkPacketProtocol.CBoosterLog>();
    public  List<NetworkPacketProtocol.CPetList>                    user_pet_list = new List<NetworkPacketProtocol.CPetList>();
    
	public  NetworkPacketProtocol.CUserAccountChk 				user_chk		= new NetworkPacketProtocol.CUserAccountChk();
	public  NetworkPacketProtocol.CuserJoin						user_join		= new NetworkPacketProtocol.CuserJoin();
	public  NetworkPacketProtocol.CUserLogin 					user_login		= new NetworkPacketProtocol.CUserLogin();
	public  NetworkPacketProtocol.CGoodsResources				resources		= new NetworkPacketProtocol.CGoodsResources();
	public  NetworkPacketProtocol.CUserInvenPlus				user_inven_plus	= new NetworkPacketProtocol.CUserInvenPlus();
	public  NetworkPacketProtocol.CEquipmentEquipped			equipment_equipped = new NetworkPacketProtocol.CEquipmentEquipped();
	public  NetworkPacketProtocol.CEquipmentSell				equipment_sell	= new NetworkPacketProtocol.CEquipmentSell();
	public  NetworkPacketProtocol.CEquipmentLevelUp				equipment_level_up = new NetworkPacketProtocol.CEquipmentLevelUp();
	/// <summary>
	/// Despite the "_list" suffix this is one CUserInvenList record, not a collection; the same
	/// holds for card_evol_msg_list and card_evol_inven_list.
	/// </summary>
	public  NetworkPacketProtocol.CUserInvenList				create_equip_list = new NetworkPacketProtocol.CUserInvenList();
	/// <summary>
	/// A single-record counterpart to the stage_ranking list; it is kept separately, so it is not
	/// found by searching that list.
	/// </summary>
	public  NetworkPacketProtocol.CStageFriendRankingInfo		my_ranking		=new NetworkPacketProtocol.CStageFriendRankingInfo();
	public  NetworkPacketProtocol.CInfinityStageRankingInfo		my_infinity_ranking		=new NetworkPacketProtocol.CInfinityStageRankingInfo();
	/// <summary>
	/// Uses a score-info type distinct from both the infinity_ranking list and my_infinity_ranking.
	/// </summary>
	public  NetworkPacketProtocol.CInfinityStageRankingScoreInfo infinity_ranking_score = new NetworkPacketProtocol.CInfinityStageRankingScoreInfo();
    public  NetworkPacketProtocol.CEventDungeonDayPrize			eventDungeon_day_prize = new NetworkPacketProtocol.CEventDungeonDayPrize();
    public  NetworkPacketProtocol.CEventDungeonDayCount			eventDungeon_day_count = new NetworkPacketProtocol.CEventDungeonDayCount();
	public	NetworkPacketProtocol.CMessageList					card_evol_msg_list		= new NetworkPacketProtocol.CMessageList();
	public	NetworkPacketProtocol.CUserInvenList				card_evol_inven_list		= new NetworkPacketProtocol.CUserInvenList();
	public	NetworkPacketProtocol.CUserSns						user_sns		= new NetworkPacketProtocol.CUserSns();
	public	NetworkPacketProtocol.CUserDeviceChange				device_change	= new NetworkPacketProtocol.CUserDeviceChange();
	public	NetworkPacketProtocol.CTodayQuestCompleteBonus		todayQuest_bonus	= new NetworkPacketProtocol.CTodayQuestCompleteBonus();
	public	NetworkPacketProtocol.CCharacterBooster		char_booster_remain = new NetworkPacketProtocol.CCharacterBooster();
	public	NetworkPacketProtocol.CBoosterLog		free_booster_log = new NetworkPacketProtocol.CBoosterLog();
    public  NetworkPacketProtocol.CBoosterLog   msg_booster_log = new NetworkPacketProtocol.CBoosterLog();
    /// <summary>
    /// Start and end results for normal, infinity and event-dungeon stages each get their own pair
    /// of fields, so one mode's data never overwrites another's.
    /// </summary>
    public  NetworkPacketProtocol.CStageStart stage_start       = new NetworkPacketProtocol.CStageStart();
    public  NetworkPacketProtocol.CStageEnd	stage_end       = new NetworkPacketProtocol.CStageEnd();
	public	NetworkPacketProtocol.CInfinityStageStart infinity_stage_start = new NetworkPacketProtocol.CInfinityStageStart();
    public  NetworkPacketProtocol.CInfinityStageEnd infinity_stage_end = new NetworkPacketProtocol.CInfinityStageEnd();

    public NetworkPacketProtocol.CEventDungeonStart eventDungeon_stage_start = new NetworkPacketProtocol.CEventDungeonStart();
    public NetworkPacketProtocol.CEventDungeonEnd eventDungeon_stage_end = new NetworkPacketProtocol.CEventDungeonEnd();
	/// <summary>
	/// Plain string fields start empty rather than null, so Length checks and comparisons are valid
	/// before assignment.
	/// </summary>
	public	string						new_msg = string.Empty;
	/// <summary>
	/// msg_count, game_count and game_point are strings, so arithmetic needs parsing first, and
	/// int.Parse throws FormatException on the initial empty value.
	/// </summary>
	public	string						msg_count = string.Empty;
	public	string						friend_accept_flag = string.Empty;
    public string day_count = string.Empty;
    public string day_prize = string.Empty;
	public	string						friend_request = string.Empty;
	public	string						message = string.Empty;
	public	string						tutorial = string.Empty;
	public	string						minigameindex = string.Empty;
	public	string						game_count = string.Empty;
	public	string						game_point = string.Empty;
	public	string						month_prize = string.Empty;
	public	string						month_remain_day = string.Empty;
	/// <summary>
	/// Stored as a string, not a bool, so a reader must compare it against whatever text it
	/// expects.
	/// </summary>
	public	string						pet_levelup_success = string.Empty;
}
