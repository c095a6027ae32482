/*
 * Declares the shapes of server replies as plain classes that have only public fields and no
 * behavior. Almost every scalar is held as a string, including counts, amounts, times and flags,
 * so callers must parse numbers themselves and handle missing or non-numeric text. Replies are
 * built by composition. Each per-request wrapper embeds shared pieces such as the balance snapshot
 * CGoodsResources, inventory rows CUserInvenList, character rows CUserCharList and timer rows
 * CFreeContentsTime, so a change to one shared type reaches every reply that embeds it. Reference
 * fields that are never assigned stay null, so absent arrays and objects must be checked before
 * use.
 */
namespace NetworkPacketProtocol
{
    /// <summary>
    /// Has no fields and an empty constructor, so creating one does nothing beyond the allocation.
    /// </summary>
    public class NetworkTablePacketProtocol
    {
        public NetworkTablePacketProtocol()
        {
        }
    }

    /// <summary>
    /// Generic envelope with a result code and a payload, both kept as strings; whatever structure
    /// the payload text holds is not typed by this class.
    /// </summary>
    public class json_recv_base
    {
        public string ret_code;
        public string data;
    };

    public class CUserAccountChk
    {
        /// <summary>
        /// The only field in this file with an initializer: it starts as an empty string rather
        /// than null, so a reply that leaves it unset still gives a non-null value.
        /// </summary>
        public string user_chk = string.Empty;
    };

    public class CuserJoin
    {
        public string data;
    };

    /// <summary>
    /// The trio of inven_type, prize and amount also appears in CMessageList and
    /// CEventDungeonDayPrize; yy and mm are separate strings rather than one date.
    /// </summary>
    public class CAttendanceReward
    {
        public string yy;
        public string mm;
        public string part;
        public string count;
        public string inven_type;
        public string amount;
        public string prize;     //아이템 아이디
        public string message;
    };

    public class CUserLogin
    {
        /// <summary>
        /// user_info is an array even though it carries one account's fields, so readers take an
        /// element from it and must handle a null or empty array.
        /// </summary>
        public CUserInfo[] user_info;
        public CAttendanceReward[] reward_list;
        public CUserFriendPrize[] friend_day_prize;
        /// <summary>
        /// The character, inventory, stage and quest rows here are the same row types that later
        /// replies return, so the same reading code fits the login and the later updates.
        /// </summary>
        public CUserCharList[] user_char_list;
        public CUserInvenList[] user_inven_list;
        public CStageList[] stage_list;
        public CUserEndQuest[] user_end_quest;
        public string new_msg;
        public string day_count;
        public string day_prize;
        public CTodayQuest[] day_quest;
        public CFreeContentsTime[] free_contents_time;
        public CDayDungeon[] day_dungeon;
        /// <summary>
        /// Unlike the arrays around them, char_booster_remain and month_remain_day are single
        /// objects.
        /// </summary>
        public CCharacterBooster char_booster_remain;
        public CFirstCash[] first_cash;
        public string month_prize;
        public CMarketBuyMonthDay month_remain_day;
        public CPetList[] user_pet_list;
    };

    public class CFreeContentsTime
    {
        /// <summary>
        /// Timer row tagged by contents_type; arrays of it come back in the login, charge and every
        /// Ads reply.
        /// </summary>
        public string user_idx;
        public string contents_type;
        public string remain_time;
    };

    public class CDayDungeon
    {
        public string day_id;
        public string start_time;
        public string end_time;
        public string dungeon_chapter;
    };

    /// <summary>
    /// Shares most currency and limit fields with CGoodsResources, adds user_key and session_key,
    /// and lacks clear_ticket, db_time and use_char; the two are separate types, so one cannot be
    /// assigned to the other.
    /// </summary>
    public class CUserInfo
    {
        public string user_idx;
        public string user_key;
        public string session_key;
        public string nick_name;
        public string money;
        public string cash;
        public string coin;
        public string plus_coin;
        public string up_stone;
        public string max_inven;
        public string coin_charge_time;
        public string max_coin;
        public string send_friend;
        public string del_friend;
        public string tutorial;
        public string country;
    };

    public class CUserCharList
    {
        public string user_idx;
        public string char_id;
        public string weapon_idx;
        public string armor_idx;
        public string card_idx;
        public string level;
        public string exp;
        public string use_chk;
    };

    /// <summary>
    /// inven_idx and item_id are separate fields, and level, amount, max_amount and fail_count are
    /// strings that need parsing before any arithmetic.
    /// </summary>
    public class CUserInvenList
    {
        public string inven_idx;
        public string user_idx;
        public string inven_type;
        public string item_id;
        public string level;
        public string amount;
        public string max_amount;
        public string flag;
        public string fail_count;

    };

    public class CMessageList
    {
        /// <summary>
        /// msg_idx, state and end_date are all strings; nothing in this type parses or validates
        /// them.
        /// </summary>
        public string msg_idx;
        public string subject;
        public string inven_type;
        public string prize;
        public string amount;
        public string state;
        public string end_date;
    };

    public class CStageList
    {
        /// <summary>
        /// Per-stage progress row, with star stored as a string like the rest.
        /// </summary>
        public string user_idx;
        public string stage_idx;
        public string star;
        public string log_date;
    };

    public class CUserEndQuest
    {
        public string user_idx;
        public string quest_id;
        public string log_date;
    };

    //충전
    public class CUserChargeCoin
    {
        /// <summary>
        /// Besides the balance snapshot, carries JewelDiscount, the only field here not named in
        /// lower case with underscores, and the same single char_booster_remain object as the login
        /// reply.
        /// </summary>
        public CGoodsResources resources;	//유저잔액정보
        public string friend_request;		//새로운 친구신청 확인
        public string new_msg;				//새로운 메세지 확인
        public CFreeContentsTime[] free_contents_time;	//무료이용서비스리스트
        public CBossDungeonTime[] boss_dungeon_time;	//보스던젼리스트
        public string JewelDiscount;
        public CCharacterBooster char_booster_remain;
    }

    public class CBossDungeonTime
    {
        /// <summary>
        /// Carries remain_time alongside start_time and end_time, while CDayDungeon has only the
        /// start and end.
        /// </summary>
        public string dungeon_chapter;
        public string remain_time;
        public string start_time;
        public string end_time;
    }
    //인벤 리스트
    public class CUserInvenListFlush
    {
        public CUserInvenList[] user_inven_list;
    };

    //메시지 리스트
    public class CUserMessageList
    {
        public CMessageList[] msg_list;
    };

    //부스터 사용
    public class CUserMsgBooster
    {
        public CGoodsResources resources;  //유저재화
        public CBoosterLog booster_log;
    };

    //메시지 정보 받기
    public class CUserMessageGet
    {
        /// <summary>
        /// msg_count arrives together with fresh balances and inventory rows, so one reply
        /// refreshes all three.
        /// </summary>
        public string msg_count;			//남은 메세지 수
        public CGoodsResources resources;	//유저잔액정보
        public CUserInvenList[] user_inven_list;  //유저 아이템
    };

    public class CUserEquipCreate
    {
        public CGoodsResources resources;  //유저재화
        public CMessageList[] msg_list;
        public CUserInvenList[] user_inven_list;
    };

    //유저 재화
    public class CGoodsResources
    {
        /// <summary>
        /// CGoodsResources and CMarketResources below declare the same sixteen fields in the same
        /// order but are unrelated types; market replies use the second, so code reading balances
        /// has to handle both.
        /// </summary>
        public string money;	//재화 골드
        public string cash;		//재화 보석
        public string coin;		//재화 코인
        public string plus_coin;
        public string up_stone;
        public string clear_ticket;
        public string max_coin;	//현재 충전할 수 있는 MAX 코인
        public string max_inven;	//현재 인벤토리 파일널카운터
        public string coin_charge_time;	//코인 충전 남은시간
        public string db_time;	//현재 DB 시간
        public string send_friend;
        public string del_friend;
        public string nick_name;
        public string use_char;
        public string tutorial;
        public string country;
    };

    /// <summary>
    /// Field-for-field duplicate of CGoodsResources; a change to one is not reflected in the other.
    /// </summary>
    public class CMarketResources
    {
        public string money;	//재화 골드
        public string cash;		//재화 보석
        public string coin;		//재화 코인
        public string plus_coin;
        public string up_stone;
        public string clear_ticket;
        public string max_coin;	//현재 충전할 수 있는 MAX 코인
        public string max_inven;	//현재 인벤토리 파일널카운터
        public string coin_charge_time;	//코인 충전 남은시간
        public string db_time;	//현재 DB 시간
        public string send_friend;
        public string del_friend;
        public string nick_name;
        public string use_char;
        public string tutorial;
        public string country;
    };

    public class CMarketGoodsResources
    {
        /// <summary>
        /// Wraps a CMarketResources under the field name resources, the same name other replies use
        /// for CGoodsResources.
        /// </summary>
        public CMarketResources resources;	//유저잔액정보
    }
    public class CMarketGoodsCharacterResources
    {
        public CMarketResources resources;	//유저잔액정보
        public CUserInvenList[] user_inven_list;  //유저 아이템
        public CUserCharList[] user_char_list;

    }
    //스테이지 게임 시작
    public class CStageStart
    {
        /// <summary>
        /// Same two fields as CInfinityStageStart and CEventDungeonStart; index is a string and
        /// must be parsed if used as a number.
        /// </summary>
        public string index;
        public CGoodsResources resources;  //유저재화
    };

    //무한 스테이지 게임 시작
    public class CInfinityStageStart
    {
        public string index;
        public CGoodsResources resources;  //유저재화
    };

    //스테이지 게임 종료
    public class CStageEnd
    {
        /// <summary>
        /// Differs from CInfinityStageEnd only by drop_clear_ticket; stage_prize holds one
        /// CStagePrize per reward line.
        /// </summary>
        public string drop_clear_ticket;
        public CStagePrize[] stage_prize;
        public CGoodsResources resources;  //유저재화
        public CMessageList[] msg_list;
        public CUserInvenList[] user_inven_list;
        public CUserCharList[] user_char_list;
    };

    //무한 스테이지 게임 종료
    public class CInfinityStageEnd
    {
        public CStagePrize[] stage_prize;
        public CGoodsResources resources;  //유저재화
        public CMessageList[] msg_list;
        public CUserInvenList[] user_inven_list;
        public CUserCharList[] user_char_list;
    };

    //무기/방어구 조합
    public class CWeaponCreate
    {
        /// <summary>
        /// Returns message and inventory rows but no balance snapshot, unlike CUserEquipCreate,
        /// which adds resources.
        /// </summary>
        public CMessageList[] msg_list;
        public CUserInvenList[] user_inven_list;
    }

    //장비 매각
    public class CEquipmentSell
    {
        public CGoodsResources resources;  //유저재화
    };

    //장비 강화
    public class CEquipmentLevelUp
    {
        /// <summary>
        /// success is a string, not a bool, so reading it means comparing against the text the
        /// reply carries.
        /// </summary>
        public string success;
        public CGoodsResources resources;  //유저재화
    };

    //장비 장착
    public class CEquipmentEquipped
    {
        public CUserCharList[] user_char_list;
    };

    //유저 인벤토리 판매
    public class CUserInvenSell
    {
        public CGoodsResources resources;  //유저재화
    };

    //유저 인벤토리 확장
    public class CUserInvenPlus
    {
        /// <summary>
        /// Carries only a raw data string, like CuserJoin and the data field of json_recv_base.
        /// </summary>
        public string data;
    };

    //캐릭터 장비 변경
    public class CUserCharacterChange
    {
        public CUserCharList[] user_char_list;  //유저 캐릭터 정보리스트
    };

    //유저 스테이지 정산보상
    public class CStagePrize
    {
        /// <summary>
        /// reward is paired with inven_type in the same way that prize and inven_type pair in the
        /// other reward rows.
        /// </summary>
        public string reward;
        public string inven_type;
    };

    //상점 부스터 가챠
    public class CBoosterGacha
    {
        public CGoodsResources resources;  //유저재화
        /// <summary>
        /// booster_log is an array here, while CUserMsgBooster and CAdsBuyBooster carry a single
        /// CBoosterLog; readers must use the matching shape.
        /// </summary>
        public CBoosterLog[] booster_log;
    };

    //스테이지 중간 보석으로 코인보충
    public class CUserResurrection
    {
        public CGoodsResources resources;  //유저재화
    };

    //캐릭터 구입
    public class CUserCharacterBuy
    {
        public CGoodsResources resources;  //유저재화
        public CUserInvenList[] user_inven_list;
        public CUserCharList[] user_char_list;  //유저 캐릭터 정보리스트 
    };

    //유저 인벤토리 슬롯 추가 구입
    public class CInventorySlotAdd
    {
        public CGoodsResources resources;  //유저재화
    };

    //일일퀘스트 보상
    public class CQuestPrize
    {
        public CGoodsResources resources;  //유저재화
        public CMessageList[] msg_list;
        public CUserInvenList[] user_inven_list;
        public CUserEndQuest[] user_end_quest;
    };

    public class CCardEvol
    {
        public CGoodsResources resources;  //유저재화
    };

    //친구 검색 및 리스트 및 친구요청
    public class CFriendInfo
    {
        /// <summary>
        /// CFriendInfo has friend_idx and stat, while CFriend below has char_level and neither of
        /// those, so the search and push lists use a different row type from the request and friend
        /// lists.
        /// </summary>
        public string user_idx;
        public string friend_idx;
        public string nick_name;
        public string last_login_date;
        public string use_char;
        public string stat;
    };

    public class CFriend
    {
        public string user_idx;
        public string nick_name;
        public string use_char;
        public string last_login_date;
        public string char_level;
    };

    public class CFriendAcceptInfo
    {
        public string user_idx;
        public string friend_idx;
        public string flag;
        public string send_date;
        public string log_date;
    }

    public class CFriendAccept
    {
        /// <summary>
        /// request_friend_list uses CFriendInfo rows but friend_list uses CFriendAcceptInfo rows,
        /// unlike CUserFriendList, where both lists are CFriendInfo.
        /// </summary>
        public CFriendInfo[] request_friend_list;
        public CFriendAcceptInfo[] friend_list;
        public string flag;
    };

    public class CUserFriendList
    {
        public CFriendInfo[] request_friend_list;
        public CFriendInfo[] friend_list;
    };

    public class CUserFriendPush
    {
        public CFriend[] push_friend_list;
    };

    public class CUserFriendSearch
    {
        public CFriend[] user_search_list;
    };

    //친구 보상 받기
    public class CUserFriendPrize
    {
        /// <summary>
        /// Holds only friend_idx; both the login reply and CUserFriendPrizeArray expose arrays of
        /// it under friend_day_prize.
        /// </summary>
        public string friend_idx;
    };

    public class CUserFriendPrizeArray
    {
        public CUserFriendPrize[] friend_day_prize;
    };

    public class CBoosterLog
    {
        public string reward_type;
        public string item_id;
        public string amount;
    };

    public class CStageFriendRanking
    {
        /// <summary>
        /// stage_ranking holds the list, while stage_score is a single entry of the same row type.
        /// </summary>
        public CStageFriendRankingInfo[] stage_ranking;
        public CStageFriendRankingInfo stage_score;
    }

    public class CStageFriendRankingInfo
    {
        public string user_idx;
        public string nick_name;
        public string stage_idx;
        public string score;
        public string use_char;
        public string last_login_date;
        public string country;
    }

    public class CInfinityStageRanking
    {
        public CInfinityStageRankingInfo[] infinity_ranking;
        /// <summary>
        /// my_infinity_ranking reuses the list's row type, while my_infinity_score uses the smaller
        /// CInfinityStageRankingScoreInfo, which has only score, wave and kill_count.
        /// </summary>
        public CInfinityStageRankingInfo my_infinity_ranking;
        public CInfinityStageRankingScoreInfo my_infinity_score;
    }

    public class CInfinityStageRankingInfo
    {
        public string ranking_type;
        public string ranking;
        public string user_idx;
        public string nick_name;
        public string score;
        public string wave;
        public string kill_count;
        public string use_char;
        public string country;
    }

    public class CInfinityStageRankingScoreInfo
    {
        public string score;
        public string wave;
        public string kill_count;
    }


    public class CUserSnsFB
    {
        /// <summary>
        /// Same single user_chk string as CUserAccountChk but without the empty-string initializer,
        /// so it is null when not set.
        /// </summary>
        public string user_chk;
    }

    public class CUserSns
    {
        public string new_msg;
    }

    public class CMarketBuyInfo
    {
        public CMarketResources resources;
    }

    public class CMarketBuyMonthGoogleInfo
    {
        public CMarketResources resources;
        public CMarketBuyMonthDay month_remain_day;
        /// <summary>
        /// month_chk sits beside month_remain_day, the same CMarketBuyMonthDay object that the
        /// login reply carries.
        /// </summary>
        public string month_chk;
    }

    public class CMarketBuyMonthDay
    {
        public string remain_day;
    }
    
    public class CUserDeviceChange
    {
        public string tb_otp;
    }

    public class CUserTutorial
    {
        public CGoodsResources resources;
    }
    
    public class CUserTodayQuest
    {
        public CTodayQuest[] day_quest;
        public CGoodsResources resources;
        /// <summary>
        /// bonus_reward is a single object, and it stays null if the reply does not set it.
        /// </summary>
        public CTodayQuestCompleteBonus bonus_reward;
    }

    public class CTodayQuest
    {
        public string user_idx;
        public string day_id;
        public string quest_id;
        public string step;
        public string log_date;
    }

    public class CTodayQuestCompleteBonus
    {
        public string reward_type;
        public string amount;
    }

    public class CMiniGame
    {
        public string index;
    };
    
    public class CAdsStageResurrection
    {
        public CFreeContentsTime[] free_contents_time;
    };

    public class CAdsFreeBuyCoin
    {
        public CGoodsResources resources;
        public CFreeContentsTime[] free_contents_time;
    };

    public class CAdsWeaponLevelUp
    {
        /// <summary>
        /// The Ads level-up replies for weapon, armor and card declare the same three fields, and
        /// CAdsPetLevelUp adds user_pet_list; the four share no base type.
        /// </summary>
        public string success;
        public CGoodsResources resources;
        public CFreeContentsTime[] free_contents_time;
    };

    public class CAdsArmorLevelUp
    {
        public string success;
        public CGoodsResources resources;
        public CFreeContentsTime[] free_contents_time;
    };

    public class CAdsCardLevelUp
    {
        public string success;
        public CGoodsResources resources;
        public CFreeContentsTime[] free_contents_time;
    };

    public class CAdsBuyBooster
    {
        public CGoodsResources resources;
        public CBoosterLog booster_log;
        public CFreeContentsTime[] free_contents_time;
    };

    public class CEventDungeonStart
    {
        public string index;
        public CGoodsResources resources;
    };

    public class CEventDungeonEnd
    {
        /// <summary>
        /// day_prize is one CEventDungeonDayPrize whose cnt is also a string, and game_count comes
        /// back separately from the per-stage counts in CEventDungeonDayStageCount.
        /// </summary>
        public CEventDungeonDayPrize day_prize;
        public CStagePrize[] stage_prize;
        public CGoodsResources resources;  //유저재화
        public CMessageList[] msg_list;
        public CUserInvenList[] user_inven_list;
        public CUserCharList[] user_char_list;
        public string game_count;
    };

    public class CEventDungeonDayPrize
    {
        public string cnt;
        public string inven_type;
        public string amount;
        public string prize;
    }
    public class CEventDungeonDayCount
    {
        public CEventDungeonDayStageCount[] day_stage_count;
    }

    public class CEventDungeonDayStageCount
    {
        public string user_idx;
        public string day_id;
        public string stage;
        public string game_count;
    }

    public class CUserCharacterBoosterBuy
    {
        public CGoodsResources resources;  //유저재화
        public CCharacterBooster char_booster_remain;
    };

    public class CCharacterBooster
    {
        public string user_idx;
        /// <summary>
        /// Embedded as a single object in the login, charge and character-booster-buy replies.
        /// </summary>
        public string remain_time;
    };
    public class CFirstCash
    {
        public string product_code;
    };

    public class CPetBuy
    {
        public CGoodsResources resources;  //유저재화
        public CPetList[] user_pet_list;
    };

    public class CPetChange
    {
        public CPetList[] user_pet_list;
    };

    public class CPetList
    {
        /// <summary>
        /// Pet row that has a use_chk like the character row and a fail_count like the inventory
        /// row; it appears in the login, buy, change and level-up replies.
        /// </summary>
        public string user_idx;
        public string pet_id;
        public string level;
        public string use_chk;
        public string fail_count;
    };

    public class CPetLevelUp
    {
        public CGoodsResources resources;
        public CPetList[] user_pet_list;
        public string success;
    };

    public class CAdsPetLevelUp
    {
        public CGoodsResources resources;
        public CFreeContentsTime[] free_contents_time;
        public CPetList[] user_pet_list;
        public string success;
    };
}
