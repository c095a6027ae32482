/*
 * Holds the game's shared vocabulary: string keys for effects, server result codes and server
 * request paths, enums for game, UI, market and item states, and plain value-type records that
 * carry table rows and runtime data. Nothing here has methods or static state that can change. The
 * const strings are compile-time values, so each use site gets the literal itself. A few keys are
 * composite format strings that string.Format fills in. The records are structs, so assigning one
 * copies its fields, while any arrays, lists, textures or delegates inside them stay shared by
 * reference.
 */
using System.Collections.Generic;
using UnityEngine;

namespace LANVAREX
{
	//기존에 정의된 게임 관련 상수 값
	public struct EffectKey
	{
		/// <summary>
		/// Every member is a const string, so the struct holds no instance data and keys are read
		/// as EffectKey.NAME. Member name and value often differ in form (PC_HITEFFECT holds
		/// "PC_ATTACTEFFECT"), so a search for a key must use the value string, not the identifier.
		/// </summary>
		public const string SUPER_ATTACK_SHADOW		= "PC_DarkBackground";
		public const string SUPER_ATTACK_CHARGE		= "PC_SuperAttack";
		public const string SUPER_ATTACK_ATTACK		= "SuperAttack";
		public const string ITEM_SCORE_EFFECT       = "ScoreEffect";
		public const string ITEM_GOLD_EFFECT        = "GoldEffect";
		public const string ITEM_REDAURA_EFFECT		= "Red_Aura";
		public const string ITEM_RECOVERYHP_EFFECT	= "HPEffect";
		public const string ITEM_RECOVERYSP_EFFECT	= "SPEffect";
		public const string PC_KUWANWOO_CHARGE_ATTACK = "PC_KuwanwooChargeAttack";
		public const string PC_CHARGE = "PC_Charge";
		public const string PC_CHARGE_GAGE_FULL = "PC_ChargeFull";
		public const string PC_CHARGE_ATTACK = "PC_ChargeAttack";
		public const string PC_HITEFFECT = "PC_ATTACTEFFECT";
		/// <summary>
		/// This is a composite format string. string.Format(PC_SKILLEFFECTATTACK, "MD") yields
		/// "MD_EffectAttack". The raw constant still contains the literal {0}, so it is not a
		/// usable key until it is formatted.
		/// </summary>
		public const string PC_SKILLEFFECTATTACK = "{0}_EffectAttack";
		/// <summary>
		/// This is also a format string, and the argument is appended after "Wind". Formatting with
		/// 2 gives "Skill2_EffectAttack_Wind2".
		/// </summary>
		public const string PC_KUWANWOO_SKILL02_EFFECT = "Skill2_EffectAttack_Wind{0}";
		
		public const string NPC_NINJA_ACTIVE		= "Ninja_ActiveEffect";

		public const string BOSS_DTANK_FIRE_BALL	= "DTank_FireBall";

		public const string BOSS_HWAUNG_MISSILE		= "Hwaung_MesileAttack";
		public const string BOSS_HWAUNG_SHIELD		= "Hwaung_Shield";

		public const string BOSS_ZHURONG_ARROW			= "Zhurong_Arrow";
		public const string BOSS_ZHURONG_POISON_ARROW	= "Zhurong_PoisonArrow";
		public const string BOSS_ZHURONG_CHARGE_ARROW	= "Zhurong_ChargeArrow";
		public const string BOSS_ZHURONG_BROKEN		= "Zhurong_Broken";
		
		/// <summary>
		/// Unlike most boss keys, these three values carry no boss-name prefix. They exist only as
		/// the bare strings "RightAxe", "LeftAxe" and "SpecialAxe".
		/// </summary>
		public const string BOSS_MAENGHOEK_RIGHT_AXE	= "RightAxe";
		public const string BOSS_MAENGHOEK_LEFT_AXE		= "LeftAxe";
		public const string BOSS_MAENGHOEK_SPECIAL_AXE	= "SpecialAxe";
		
		public const string BOSS_JANGGACK_ICE_ROTATE_BALL	= "Janggack_ICeRotateBall";
		public const string BOSS_JANGGACK_ICICLE			= "Janggack_ICicle";
		public const string BOSS_JANGGACK_ICE_BEAM			= "Janggack_ICeBeam";
		
		public const string BOSS_PYTHON_FIRE_WALL		= "Python_FireWall";
		public const string BOSS_PYTHON_LIGHTNING		= "Python_Lightning";
		public const string BOSS_PYTHON_LIGHTNING_LEFT	= "Python_LightningLeft";
		public const string BOSS_PYTHON_LIGHTNING_RIGHT	= "Python_LightningRight";
		public const string BOSS_PYTHON_EGG				= "Python_Egg";
		public const string BOSS_PYTHON_THUNDER			= "Python_Thunder";
		
		public const string BOSS_YUPO_BREAST_FIRE		= "YuPo_BreastFire";
		public const string BOSS_YUPO_ENERGY_BALL		= "YuPo_EnergyBall";
		public const string BOSS_YUPO_THROW_ENERGY_BALL = "YuPo_ThrowEnergyBall";
		public const string BOSS_YUPO_EXPLOSION		    = "YuPo_Explosion";

		public const string BOSS_DONGTAK_MESILE		 = "DongTak_Mesile";
		public const string BOSS_DONGTAK_BITBALL_MESILE = "DongTak_BitBallMesile";

		public const string BOSS_DONGTAKMK_BITBALL_MESILE   = "DongTakMK_BitBallMesile";
		public const string BOSS_DONGTAKMK_LAZER			= "DongTakMK_Lazer";
		public const string BOSS_DONGTAKMK_FINDERDUST		= "DongTakMK_FinderDust";
		public const string BOSS_DONGTAKMK_FINDER			= "DongTakMK_Finder";
		public const string BOSS_DONGTAKMK_BIT_BALL = "DongTakMK_BitBall";
		public const string BOSS_DONGTAKMK_ROCKET_FIST	= "DongTakMK_RocketFist";

		public const string BOSS_MANDUKING_SHADOW  = "ManduKing_Shadow";
		public const string BOSS_MANDUKING_SUMMON  = "Mandu";
		
		public const string SNOW_BALL_DESTROY		= "SnowBall_Destroy";
		
		public const string HORSE_SPEED_LINE	= "HorseSpeedLine";
		public const string HORSE_RADIATION		= "HorseRadioation";
		public const string HORSE_BARRIER		= "HorseBarrier";
		public const string HORSE_RING			= "HorseRing";
		public const string HORSE				= "Horse";

		public const string PUBLIC_FIRE_BALL	  = "Public_PetFireBall";
		public const string PUBLIC_POISON	      = "Public_Poison";
		public const string PUBLIC_WIND_FAIRY	  = "Public_WindFairy";
		public const string PUBLIC_BARRIER	      = "Public_Barrier";
		public const string PUBLIC_BARRIER_CIRCLE = "Public_BarrierCircle";
		public const string PUBLIC_COUNT	      = "Public_Count";
		/// <summary>
		/// The value contains "Cut", which the member name leaves out. PUBLIC_EXPLOSION below
		/// likewise holds "Public_NewExplosion", so the identifier is not a reliable guide to the
		/// string.
		/// </summary>
		public const string PUBLIC_CHRITICAL      = "Public_CutChritical";
		public const string PUBLIC_LOCK_IN        = "Public_LockIn";
		public const string PUBLIC_LOCK_ON        = "Public_LockOn";
		public const string PUBLIC_LOCK_ON_BREAK  = "Public_LockOnBreak";
		public const string PUBLIC_LOCK_OUT       = "Public_LockOut";
		public const string PUBLIC_EXPLOSION	  = "Public_NewExplosion";
		public const string PUBLIC_PUNCH	      = "Public_Punch";
		public const string PUBLIC_JUMP	          = "Public_Jump";
		public const string PUBLIC_CUT            = "Public_Cut";
		public const string PUBLIC_FIRE_WALL      = "Public_FireWall";
		public const string PUBLIC_HP_RECOVERY    = "Public_HPRecovery";
	}

	//네트워크 post 실패시 result 에 들어갈 키 값
	public struct NetworkPacketResult
	{
		/// <summary>
		/// RESULT_SUCCESS and RESULT_FAIL use the "RET_" prefix, while every ERR_ value starts with
		/// "E_". A result string can therefore be sorted into success, generic failure or a
		/// specific error by its prefix alone.
		/// </summary>
		public const string RESULT_SUCCESS		= "RET_OK";
		public const string RESULT_FAIL       = "RET_FAIL";
		public const string ERR_NULL_POST     = "E_NULL_POST";
		public const string ERR_PLAY_USER     = "E_PLAY_USER";
		public const string ERR_NO_USER       = "E_NO_USER";
		public const string ERR_NO_NICK_NAME  = "E_NO_NICKNAME";
		public const string ERR_NO_USER_KEY   = "E_NO_USER_KEY";
		public const string ERR_INVALID_SESSION = "E_INVALID_SESSION";
		public const string ERR_NOT_START     = "E_NOT_START";
		public const string ERR_END_STAGE     = "E_END_STAGE";
		public const string ERR_NOT_STAGE     = "E_NOT_STAGE";
		public const string ERR_COIN_LACK     = "E_COIN_LACK";
		public const string ERR_CHAR_LEVEL    = "E_CHAR_LEVEL";
		public const string ERR_NOT_MSG       = "E_NOT_MSG";
		
		/// <summary>
		/// This is a format string. string.Format(ERR_NO_EQUIP, "ITEM") yields "E_NO_ITEM", which
		/// is identical to ERR_NO_ITEM. A result matched against the formatted string therefore
		/// also matches that fixed code.
		/// </summary>
		public const string ERR_NO_EQUIP		  = "E_NO_{0}";
		/// <summary>
		/// This follows the same pattern with "E_USE_". Formatting with "RECOMMEND" yields
		/// "E_USE_RECOMMEND", which equals ERR_USE_RECOMMEND further down.
		/// </summary>
		public const string ERR_USE_EQUIP		  = "E_USE_{0}";

		public const string ERR_NO_ITEM         = "E_NO_ITEM";
		public const string ERR_ITEM_LACK       = "E_ITEM_LACK";
		public const string ERR_INVEN_CHK       = "E_INVEN_CHK";
		public const string ERR_NOT_EQUAL       = "E_NOT_EQUAL";
		public const string ERR_MAX_AMOUNT      = "E_MAX_AMOUNT";
		public const string ERR_MAX_LEVEL       = "E_MAX_LEVEL";
		public const string ERR_UP_STONE_LACK   = "E_UP_STONE_LACK";
		public const string ERR_MONEY_LACK      = "E_MONEY_LACK";

		public const string ERR_NOT_CHARACTER  = "E_NOT_CHARACTER";
		public const string ERR_NOT_CREATE     = "E_NOT_CREATE";

		public const string ERR_LEVEL_LACK     = "E_LEVEL_LACK";
		public const string ERR_CREATE_MATERIAL = "E_CREATE_MATERIAL";

		public const string ERR_NOT_BOOSTER_CODE = "E_NOT_BOOSTER_CODE";
		public const string ERR_CASH_LACK      = "E_CASH_LACK";
		public const string ERR_NOT_PRODUCT    = "E_NOT_PRODUCT";
		public const string ERR_HAVE_CHARACTER = "E_HAVE_CHARACTER";
		public const string ERR_MAX_INVEN      = "E_MAX_INVEN";
		
		public const string ERR_END_QUEST      = "E_END_QUEST";
		public const string ERR_NOT_QUEST      = "E_NOT_QUEST";

		public const string ERR_NO_CARD      = "E_NO_CARD";
		public const string ERR_CARD_LACK     = "E_CARD_LACK";
		public const string ERR_NO_EVOL       = "E_NO_EVOL";
		public const string ERR_MATERIAL_LACK = "E_MATERIAL_LACK";

		public const string ERR_IDX_MATCHING   = "E_IDX_MATCHING";
		public const string ERR_NO_SEND_FRIEND = "E_NO_SEND_FRIEND";
		public const string ERR_DAY_FULL       = "E_DAY_FULL";
		public const string ERR_FRIEND_HAVE    = "E_FRIEND_HAVE";
		public const string ERR_USER_FRIEND_MAX = "E_USER_FRIEND_MAX";
		public const string ERR_ACCEPT_FRIEND_MAX = "E_ACCEPT_FRIEND_MAX";
		public const string ERR_NO_FRIEND      = "E_NO_FRIEND";
		public const string ERR_MAX_MONEY      = "E_MAX_MONEY";
		public const string ERR_MAX_STAGE_COIN = "E_MAX_STAGE_COIN";
		public const string ERR_MAX_UP_STONE   = "E_MAX_UP_STONE";
		
		public const string ERR_TB_CONNECTION  = "E_TB_CONNECTION";
		public const string ERR_GET_PRIZE      = "E_GET_PRIZE";
		public const string ERR_FLAG           = "E_FLAG";
		public const string ERR_FACEBOOK_TOKEN = "E_FACEBOOK_TOKEN";
		public const string ERR_SERVER_MAINTENANCE = "E_SERVER_MAINTENANCE";
		public const string ERR_USE_RECOMMEND      = "E_USE_RECOMMEND";
		public const string ERR_SIGNATURE          = "E_SIGNATURE";
		public const string ERR_BUY_OVER           = "E_BUY_OVER";
		public const string ERR_MARKET_RECEIPT     = "E_MARKET_RECEIPT";
		
		public const string ERR_TUTORIAL           = "E_TUTORIAL";
		public const string ERR_QUEST_CLEAR_OVER   = "E_QUEST_CLEAR_OVER";
		public const string ERR_REWARD_TYPE        = "E_REWARD_TYPE";
		
		public const string ERR_NO_DOWN        = "E_NO_DOWN";
		public const string ERR_END_DOWN       = "E_END_DOWN";
		public const string ERR_TIME_REMAIN    = "E_TIME_REMAIN";
		public const string ERR_NOT_PRIZE 	   = "E_NOT_PRIZE";
		public const string ERR_GAME_POINT     = "E_GAME_POINT";
		public const string ERR_FACEBOOK_AOUTH = "E_FACEBOOK_AOUTH";
		public const string ERR_OUTPUT_KEY = "E_OUTPUT_KEY";

		public const string ERR_HAVE_BOOSTER 	= "E_HAVE_BOOSTER";

		public const string ERR_NOT_PET 	   = "E_NOT_PET";
		public const string ERR_HAVE_PET 	   = "E_HAVE_PET";
		public const string ERR_NO_PET 	   	   = "E_NO_PET";
		
		public const string ERR_NO_ALL_STAR 	 = "E_NO_ALL_STAR";
		public const string ERR_TICKET_LACK 	 = "E_TICKET_LACK";
	}
	
	//네트워크 url 경로 키
	public struct NetworkUrlKey
	{
		//인트로
		public const string user_chk                  = "user_chk";
		/// <summary>
		/// Like user_chk above, each value in this struct equals its own member name, except
		/// user_message_get. For nearly every key the identifier and the string read the same, but
		/// the string value is what any caller receives.
		/// </summary>
		public const string user_join                 = "user_join";
		public const string user_login                = "user_login";
		public const string user_out                  = "user_out";
		public const string user_charge_coin          = "user_charge_coin";
		public const string user_inven_list           = "user_inven_list";
		/// <summary>
		/// The value is "user_msg_get", shorter than the member name. A path built from the
		/// identifier text would not match this string.
		/// </summary>
		public const string user_message_get          = "user_msg_get";
		public const string user_message_list         = "user_message_list";
		public const string user_msg_booster          = "user_msg_booster";
		public const string user_inven_sell           = "user_inven_sell";
		public const string user_inven_plus           = "user_inven_plus";
		public const string user_character_change    = "user_character_change";
		//스테이지
		public const string stage_start               = "stage_start";
		public const string stage_end                 = "stage_end";
		public const string infinity_stage_start      = "infinity_stage_start";
		public const string infinity_stage_end        = "infinity_stage_end";
		//아이템
		public const string weapon_equip              = "weapon_equip";
		public const string weapon_sell               = "weapon_sell";
		public const string weapon_levelup            = "weapon_levelup";
		public const string weapon_create             = "weapon_create";
		public const string armor_equip               = "armor_equip";
		public const string armor_sell                = "armor_sell";
		public const string armor_levelup             = "armor_levelup";
		public const string armor_create              = "armor_create";
		public const string card_equip                = "card_equip";
		public const string card_sell                 = "card_sell";
		public const string card_levelup              = "card_levelup";
		public const string card_evol                 = "card_evol";
		//상점
		public const string market_buy_booster        = "market_buy_booster";
		//인게임
		public const string stage_resurrection        = "stage_resurrection";
		public const string infinity_stage_restart    = "infinity_stage_restart";
		//상점
		public const string market_buy_service        = "market_buy_service";
		//인트로
		public const string quest_prize               = "quest_prize";
		
		public const string user_friend_list          = "user_friend_list";
		public const string user_friend_push		  = "user_friend_push";
		public const string user_friend_search		  = "user_friend_search";
		public const string user_friend_send		  = "user_friend_send";
		public const string user_friend_accept		  = "user_friend_accept";
		public const string user_friend_del		      = "user_friend_del";
		public const string user_friend_prize		  = "user_friend_prize";
		
		public const string infinity_stage_ranking	  = "infinity_stage_ranking";
		public const string stage_friend_ranking	  = "stage_friend_ranking";

		public const string market_buy_money          = "market_buy_money";
		public const string market_buy_coin           = "market_buy_coin";
		public const string market_buy_upstone        = "market_buy_upstone";
		public const string market_buy_character      = "market_buy_character";
		
		public const string user_sns_reward           = "user_sns_reward";
		public const string user_inven_merging        = "user_inven_merging";
		
		public const string user_devices_out          = "user_devices_out";
		public const string user_devices_in           = "user_devices_in";
		
		public const string user_recommend            = "user_recommend";
		public const string market_buy_google         = "market_buy_google";
		public const string market_buy_apple          = "market_buy_apple";
		public const string user_tutorial             = "user_tutorial";
		public const string user_day_quest_clear      = "user_day_quest_clear";
		
		public const string minigame_start			  = "minigame_start";
		public const string minigame_end              = "minigame_end";
		public const string free_stage_resurrection   = "free_stage_resurrection";
		public const string free_buy_coin             = "free_buy_coin";
		public const string free_buy_upstone          = "free_buy_upstone";
		public const string free_weapon_levelup       = "free_weapon_levelup";
		public const string free_armor_levelup        = "free_armor_levelup";
		public const string free_card_levelup         = "free_card_levelup";
		public const string free_pet_levelup          = "free_pet_levelup";
		public const string free_buy_booster          = "free_buy_booster";
		
		public const string stage_day_start           = "stage_day_start";
		public const string stage_day_end             = "stage_day_end";
		public const string stage_boss_start          = "stage_boss_start";
		public const string stage_boss_end            = "stage_boss_end";
		public const string stage_day_count           = "stage_day_count";
		public const string stage_boss_count          = "stage_boss_count";
		
		public const string market_buy_character_booster = "market_buy_character_booster";
		public const string user_facebook_in          = "user_facebook_in";
		public const string market_buy_month_google   = "market_buy_month_google";
		public const string market_buy_pet			  = "market_buy_pet";
		public const string user_pet_change			  = "user_pet_change";
		public const string pet_levelup			  	  = "pet_levelup";
		public const string free_main_reward	  	  = "free_main_reward";
	}

	// Enums
	public enum InventoryItemAction
	{
		/// <summary>
		/// The members take 0, 1 and 2 in order, so default(InventoryItemAction) is Sell rather
		/// than a neutral value.
		/// </summary>
		Sell,
		LevelUp,
		Create
	}
	
	/// <summary>
	/// NONE is the last member with value 4. An unassigned field of this type therefore starts at
	/// CHARACTER_PANEL (0), not NONE.
	/// </summary>
	public enum InventoryState
	{
		CHARACTER_PANEL,
		EQUIP_PANEL,
		STUFF_PANEL,
		CARD_UPGRADE_PANEL,
		NONE,
	}
	public enum InventoryType
	{
		/// <summary>
		/// Values are explicit and start at 1, with no member for 0, so default(InventoryType)
		/// matches no named member. Values 15 through 19 are unassigned. Casting those integers
		/// gives unnamed values whose ToString() is just the number.
		/// </summary>
		MONEY = 1,
		CASH = 2,
		MANDOO = 3,
		UP_STONE = 4,
		B_STUFF_TICKET = 5,
		S_STUFF_TICKET = 6,
		B_CARD_TICKET = 7,
		S_CARD_TICKET = 8,
		ALL = 9,
		WEAPON = 10,
		ARMOR = 11,
		CARD = 12,
		STUFF = 13,
		PET = 14,
		CLEAR_TICKET = 20,
		/// <summary>
		/// NONE is 21, which is not the highest value, because BOSS_TICKET through GOODS_TICKET5
		/// follow at 22 to 28. Unlike the MAX members elsewhere in this file, NONE cannot serve as
		/// an upper bound or a count.
		/// </summary>
		NONE = 21,
		BOSS_TICKET = 22,
		GUERRILLA_TICKET = 23,
		GOODS_TICKET = 24,
		GOODS_TICKET2 = 25,
		GOODS_TICKET3 = 26,
		GOODS_TICKET4 = 27,
		GOODS_TICKET5 = 28
	}
	public enum ItemElementsType
	{
		/// <summary>
		/// None is 0, so a default ItemElementsType is None.
		/// </summary>
		None,
		Fire,
		Lightning,
		Ice,
		Wind,
		Earth,
	}
	public enum GameMode
	{
		Normal,
		Infinity,
		Guerrilla,
		Boss,
		Experience,
		/// <summary>
		/// MAX is 5, the number of members before it. A range from Normal up to but not including
		/// MAX covers every other member.
		/// </summary>
		MAX
	}
	public enum GameResult
	{
		None,
		Victory,
		Fail,
		EventDungeon,
		Tutorial
	}
	public enum GameSpeed
	{
		/// <summary>
		/// Members are numbered by position: XM4 is 0, XM0_5 is 7, X0 is 8, X1 is 9 and X4 is 15.
		/// The XM group has eight members and the group after X0 has seven, so the values are not
		/// symmetric around X0. Casting to int gives the position, not the number in the name.
		/// </summary>
		XM4,
		XM3_5, 
		XM3,
		XM2_5,   
		XM2, 
		XM1_5,  
		XM1,  
		XM0_5, 
		X0,
		X1,
		X1_5,  
		X2,    
		X2_5,   
		X3,    
		X3_5,
		X4
	}
	public enum InfinityRewardType
	{
		Rand1_Reward,
		Rand2_Reward,
		Rand3_Reward
	}
	
	public enum InGameItemType
	{
		RecoveryHP,
		RecoverySP,
		IncreaseMoney,
		IncreaseScore,
        IncreaseAttack
	}
	public enum IceBoltAttackTarget
	{
		/// <summary>
		/// Player is 0 and None is 2, so an unassigned value is Player, not None.
		/// </summary>
		Player,
		Enemy,
		None
	}
	
	public enum JewelNumber
	{
		/// <summary>
		/// Values are positions, not the numbers in the names. JEWEL_1 is 0, JEWEL_30 is 3,
		/// JEWEL_85 is 5 and None is 6.
		/// </summary>
		JEWEL_1,
		JEWEL_6, 
		JEWEL_12,  
		JEWEL_30, 
		JEWEL_60,  
		JEWEL_85,
		None
	}
	
	public enum KnockBackDir
	{
		KnockBack_Left,
		KnockBack_Right,
		KnockBack_Up,
		KnockBack_RightDiagonal,
		KnockBack_LeftDiagonal,
		KnockBack_RightDown
		
	}
	

	public enum MarketyType
	{
		/// <summary>
		/// Values are explicit and skip 8 and 9, and None is 14, after Pet (13). There is no member
		/// for 0, so default(MarketyType) is an unnamed value.
		/// </summary>
		Jewel				= 	1,
		Character			= 	2,
		ExtentionInventory	=   3,
		StageItem			= 	4,
		Money				= 	5,
		Mandu				= 	6,
		UpStone				= 	7,
		Advertising			= 	10,
		CharacterBooster	= 	11,
		MonthPurchase		= 	12,
		Pet					= 	13,
		None				= 	14,
	}
	public enum MarketItemType
	{
		/// <summary>
		/// The implicit values 0 to 5 differ from MarketyType for same-named goods. MONEY is 1 here
		/// but Money is 5 there, so casting an integer from one enum to the other does not carry
		/// the meaning over.
		/// </summary>
		JEWEL,
		MONEY,
		MANDU,
		UPSTONE,
		CHARACTER,
		NONE
	}

	public enum MarketProductType
	{
		/// <summary>
		/// None is 0 and the rest count up from 1 in declaration order. product_001 is 1,
		/// character001 is 7, service_001 is 13, StageItem001 is 14, money_001 is 21,
		/// stage_coin_001 is 27 and up_stone_001 is 32. Inserting a member renumbers every later
		/// one. ToString() returns the identifier, such as "money_003".
		/// </summary>
		None,

		//자젬 구매 
		product_001,
		product_002,
		product_003,
		product_004,
		product_005,
		product_006,

		//캐릭터 구매
		character001,
		character002,
		character003,
		character004,
		character005,
		character006,

		//인벤토리
		service_001,

		//스테이지 구매 아이템 리스트
		StageItem001,
		StageItem002,
		StageItem003,
		StageItem004,
		StageItem005,
		StageItem006,
		StageItem007,

		//money
		money_001,
		money_002,
		money_003,
		money_004,
		money_005,
		money_006,

		//stage coin
		stage_coin_001,
		stage_coin_002,
		stage_coin_003,
		stage_coin_004,
		stage_coin_005,

		//up stone
		up_stone_001,
		up_stone_002,
		up_stone_003,
		up_stone_004,
		
		/// <summary>
		/// buff_00 is 36 and buff_02 is 38, the highest value in this enum.
		/// </summary>
		buff_00,
		buff_01,
		buff_02
	}

	public enum StatusCalcType
	{
		BASE,
		EQUIP_PANEL,
		Current
	}	
	public enum EquippedArmorEffect
	{
		/// <summary>
		/// None is 0, so a default effect is None. The members after it count up to IncreaseSP at
		/// 15.
		/// </summary>
		None,
		IncreaseHPTimes,					// 평상시 체력이 50% 증가합니다. 
		IncreaseAttackTimes,				// 평상시 공격력이 20% 증가합니다.
		FiveSeconds_RecoverySP,				// 5초마다 SP가 10 회복합니다.
		StartRushCount,						// 클리어시 각 냠파 별 차징시 게이지 80%가 감소합니다.
		EnemyReceiveDecreaseDamagePercent,  // 적에게 받는 데미지가 $%감소
		IncreaseHPandSP,					// Hp, SP 20% 증가
		BossGiveDamageIncreaseTimes,		// 보스에게 주는 데미지가 $% 증가
		BossReceiveDecreaseDamagePercent,	// 보스에게 받는 데미지가 $% 감소
		AddSprintTime,   					// 강화석 사용시 지속시간 $초 증가
		GetMoneyIncrease,					// 획득 소지금 $% 증가
		IncreaseCritical,					// 치명타확률 $% 상승
        GetScoreIncrease,					// 획득 점수 $% 증가
        HurdleReceiveDecreaseDamagePercent, // 장애물 충돌시 감소 데미지 
        BarricadeReceiveDecreaseDamagePercent, // 바리게이트 충돌시 감소 데미지 
		IncreaseSP,						//최초 SP +n, n은 소스코드에 저장, 장비 강화시 미적용
		/// <summary>
		/// MAX is 16, one past IncreaseSP. An array indexed by this enum needs MAX slots, and a new
		/// effect has to be added before MAX for MAX to stay equal to the count.
		/// </summary>
		MAX,
	};

	public enum EquipitemType
	{
		/// <summary>
		/// MAX is 3, the number of members before it.
		/// </summary>
		Weapon,
		Armor,
		Treasure,
		MAX
	}

	public enum EquipBuyType
	{
		/// <summary>
		/// MAX is 6, the number of members before it, with None included.
		/// </summary>
		None,
		Death,
		MaxLevelWeapon,
		BuyWeapon,
        StageClear,
        CharacterLevel,
		MAX
	}
	public enum FontType
	{
		NotoSansCJKkrBold,
		NotoSansCJKkrMedium,
		FGCMRGYB,
		FGCLTOKU,
		DCHgm5
	}
	
	public enum TK2DCameraSwitch
	{
		/// <summary>
		/// ON is 0, so an unassigned TK2DCameraSwitch reads as ON.
		/// </summary>
		ON,
		OFF
	}
	public struct ResourcePath
	{		
		/// <summary>
		/// All three fields are strings, so default(ResourcePath) holds three nulls, not empty
		/// strings.
		/// </summary>
		public string path;
		public string resourceName;
		public string bundleID;
	}
	public enum PlayerCharacterType
	{
		/// <summary>
		/// None is pinned to 0. joun through chosun take 1 to 4, and MAX becomes 5, one more than
		/// chosun.
		/// </summary>
		None = 0,
		joun,
		kuwan,
		jangbi,
		chosun,
		/// <summary>
		/// Keep MAX the last implicitly numbered member; the CHARACTER_ ids after it are the
		/// characters' char_id values.
		/// </summary>
		MAX,
		/// <summary>
		/// These ids are explicit, and consecutive entries differ by 10000 (3010001, 3020001 and so
		/// on). Because they are far above MAX, a range check against MAX excludes them. ToString()
		/// on 3010001 returns "CHARACTER_01".
		/// </summary>
		CHARACTER_01 = 3010001,
		CHARACTER_02 = 3020001,
		CHARACTER_03 = 3030001,
		CHARACTER_04 = 3040001
	}
	
	
	public enum FriendTapType
	{
		/// <summary>
		/// NONE is 4, the last value, and FRIEND_LIST (0) is the default.
		/// </summary>
		FRIEND_LIST,
		FRIEND_ADD,
		FRIEND_SOCIAL,
		FRIEND_INVITE,
		NONE
	}
	public enum FriendButtonActionType
	{
		INVITE_SEND,
		INVITE_ACCEPT,
		DELETE,
		MANDOO,
		NONE,
	}
	public enum FriendButtonDirection
	{
		LEFT,
		RIGHT,
		NONE
	}
	public enum SocialClickedButton
	{
		FACEBOOK,
		TWITTER,
		LINE,
		NONE
	}
	public enum GachaType
	{
		/// <summary>
		/// NONE is 6 and STUFF_BASE (0) is the default, so an unset GachaType is not NONE.
		/// </summary>
		STUFF_BASE,
		STUFF_SPECIAL,
		CARD_BASE,
		CARD_SPECIAL,
		CARD_BASE_MULTIPLEPICK,
		CARD_SPECIAL_MULTIPLEPICK,
		NONE
	}

	public enum GachaButtonType
	{
		REPICK,
		CLOSE,
		REMAINDER_REPICK,
		NONE
	}
	
	public enum InfinityWarDifficulty
	{
		Normal,
		Hard
	}

	public enum Quest_Type
	{
		/// <summary>
		/// None is 0, the default for an unset quest type, and AllClear is 4.
		/// </summary>
		None,
		MAXCombo,  
		MonsterKill,  
		RemainderHP,
		AllClear
	}
	
	public enum QUEST_TEXT_TYPE
	{
		QUEST_CURRENT, 
		QUEST_COMPLETE_OBTAINED,
		QUEST_WAIT, 
		QUEST_COMPLETE, 
		NONE
	}
	
	public enum StageSelectType
	{
		MONSTER_MAP,
		BOSS_MAP,
		WORLD_MAP
	}
	public enum StageTextType
	{
		STAGE,
		STAGE_INFO,
		STAGE_BUTTON_INFO
	}
	
	public enum RankingDifficulty
	{
		ALL_NORMAL, 
		ALL_HARD,    
		NONE    
	}
	
	public enum PetState
	{
		/// <summary>
		/// PetState and PetAction list the same three suffixes in the same order, so both use
		/// ordinals 0 to 2; STATE_ATTACK and ACTION_ATTACK are both 1. An int cast between the two
		/// enums therefore keeps the matching suffix.
		/// </summary>
		STATE_IDLE,
		STATE_ATTACK,
		STATE_SUPER_ATTACK,
	}
	
	public enum PetAction
	{
		ACTION_IDLE,
		ACTION_ATTACK,
		ACTION_SUPER_ATTACK,
	}
	
	public enum PetBuyType
	{
		/// <summary>
		/// BUY is 0, so a default PetBuyType is BUY.
		/// </summary>
		BUY,
		EQUIP,
		EQUIPPED,
	}
	
	public enum PetLevelType
	{
		NO_MAX_IMPOSSIBLE, // 강화 조건 안됨.
		NO_MAX_POSSIBLE,   // 강화 가능.
		/// <summary>
		/// Here MAX is a real state with value 2, the third of three members. It is not a count as
		/// it is in GameMode or EquipitemType.
		/// </summary>
		MAX				   // MAX 레벨
	}

	public enum GameEndingType
	{
		EndingScene_5_10,
        EndingScene_10_10
	}
	
	public enum GameEndingEffectType
	{
		/// <summary>
		/// None is the last member with value 8, and FadeIn (0) is the default.
		/// </summary>
		FadeIn,
		FadeOut,
		Shake_Rolling,
		Shake_Vertical,
		ScaleIn,
		Active,
		DeActive,
        CharacterSelect,
        None
	}

    public struct InfinityRewardInfo
    {
        /// <summary>
        /// The rewards come in three slots paired by suffix: item1 with rewardAmount1, item2 with
        /// rewardAmount2 and item3 with rewardAmount3. Every field is an int and defaults to 0.
        /// </summary>
        public int rewardID;
        public int star_kill;
        public int end_kill;
        public int item1;
        public int rewardAmount1;
        public int item2;
        public int rewardAmount2;
        public int item3;
        public int rewardAmount3;
    };
    
	public struct NPCStat
	{
		public int id;
		public string name;
		public int health;
		/// <summary>
		/// This is an array field. Copying an NPCStat copies the array reference, so both copies
		/// see changes to its elements. In a default NPCStat, damage is null.
		/// </summary>
		public int[] damage;
		public int score;
		public int gCoinL;
		public int gCoinH;
		public int sCoinL;
		public int sCoinH;
		public int exp;
		public int time;
	};
	
	//스킬 데이터
	public struct SkillInfo
	{
		/// <summary>
		/// A Name like the "MD_EffectAttack" example has the same form that
		/// EffectKey.PC_SKILLEFFECTATTACK produces when it is formatted with "MD".
		/// </summary>
		public string Name;  //MD_EffectAttack
		public float DamageMultiply;  // 1.0f
		public bool CameraShake;
		public int UseSP;  //0
		public float CoolTime;  //1
		public string DamageEffect;  //MD_EffectAttack
		public int CharacterLevel;  //1
		
		public string SkillNameKr;
		public string SkillNameEn;
		
		public string InfoTextKr;
		public string InfoTextEn;
		
		public string SpriteName;
		public bool isEffectAttack;
	};
	public struct InfinityBunusTime
	{
		public int id;
		public int chapter;
		public int time;
	};
	
	// 무한전쟁 소셜
	public struct InfinitySNSInfo
	{
		/// <summary>
		/// These are reference fields, so a copied struct shares the same texture and delegate. In
		/// a default instance callBack is null, and invoking a null delegate directly throws a
		/// NullReferenceException.
		/// </summary>
		public Texture2D texture2D;
		public System.Action<bool> callBack;
		public string url;
	}
	
	//무한전쟁 몬스터 생성 풀
	public struct InfinityPoolInfo
	{
		/// <summary>
		/// Copies of this struct share one List instance. In a default instance the list is null,
		/// so it has to be created before Add is called.
		/// </summary>
		public List<string> MonsterNameList;  //프리팹 경로
		public string EffectName;
	};	
	
	//무한전쟁 스테이지
	public struct InfinityWarBarricadeInfo
	{
		public int id;
		public int wave;
		public int barricade;
		public int barricadeBarrel;
		public int barricadeBomb;
        public int trap;
	};
	
	//무한전쟁 스테이지 보상
	public struct InfinityRankingReward
	{
		/// <summary>
		/// Ranking and RewardType are ints, but RewardAmount is a string, so it must be parsed
		/// before any arithmetic.
		/// </summary>
		public int Ranking;
		public string RewardName;
		public int RewardType;
		public string RewardAmount;
	};
	
	//퀘스트 정보
	public struct QuestInfo
	{
		public int questID;					//퀘스트 id
        public int questReward;				//퀘스트 보상
		public int questAmount;				//퀘스트 수량
		public int questAchieveMax;			//퀘스트 달성 횟수
		public string questTextKor;			//한국어 퀘스트 내용
		public string questTextEn;			//영어 퀘스트 내용
		public string questLabelHideCondition;			//Hide 표시 조건
	};


	//퀘스트 알림창 표시 문자
	public struct QuestTxtInfo
	{
		public int questID;					//퀘스트 id
		
		public string questHanType;
		public string questEnType;
		public string questJpType;
		
		public string questButtonHanInfo;
		public string questButtonEnInfo;
		
		/// <summary>
		/// This is a plain int, so nothing limits it to a named set of states.
		/// </summary>
		public int questState;			
	};

	//단계 난이도당 속성	
	public struct StageInfo
	{
		public int StageID;							// ID
		public int ClearExp;
		public int FailExp;
		public int Mandu;
		public int OpenLevel;						// 오픈조건 레벨
		public int PlayLevel;						// 사용레벨
		public string stageTextKr;
		public string stageTextEn;

		public string stageInfoTextKr;
		public string stageInfoTextEn;
		
		/// <summary>
		/// MapType defaults to MONSTER_MAP (0) in an unset StageInfo.
		/// </summary>
		public StageSelectType MapType;				// 몬스터, 보스 타입
		public int ClearRewardID;					// 스테이지 클리어시 지급할 아이템 ID
		/// <summary>
		/// The three random rewards are laid out as id, amount and probability triples that share a
		/// digit. For example, randReward2 goes with randReward2Amount and randReward2Prob.
		/// </summary>
		public int randReward1;						// 별 3개 보상 (램덤1)
		public int randReward1Amount;				// 별 3개 보상 (램덤1)
		public int randReward1Prob;					// 별 3개 보상 (램덤1)
		public int randReward2;						// 별 3개 보상 (램덤2)
		public int randReward2Amount;				// 별 3개 보상 (램덤2)
		public int randReward2Prob;					// 별 3개 보상 (램덤2)
		public int randReward3;						// 별 3개 보상 (램덤3)
		public int randReward3Amount;				// 별 3개 보상 (램덤3)
		public int randReward3Prob;					// 별 3개 보상 (램덤3)

		public int exp;
		public int gold;

		/// <summary>
		/// This is an array field, so assigning a StageInfo shares the array, and it is null in a
		/// default instance. AllStarReward, next to it, is a single int.
		/// </summary>
		public int[] StarRewards;
		public int AllStarReward;
		public string boss;						// 보스

		public string buttonTextKr;
		public string buttonTextEn;

		public string dungeonImageName_kr;
		public string dungeonImageName_en;
		public string stageType;

	};

	public struct EventDungeonStageReward
	{
		public int StageID;
		public int Stage;
		public int GameCount;
		/// <summary>
		/// invenType is an int, not InventoryType, so comparing it with that enum's members needs a
		/// cast.
		/// </summary>
		public int invenType;
		public int amount;
		public int prize;
	}

	public struct LoginBonusInfo
	{
		/// <summary>
		/// ID is a string here, unlike the int ids in most other records, so a lookup by number
		/// needs a conversion.
		/// </summary>
		public string ID;
		public string krText;
		public string enText;
	}
	
	//소셜 업적 정보
	public struct SocialAchievement
	{
		public int ID; // 업적 ID
		public string AchievementInfo; //업적 정보
		public string PlayerPrefebKey; // 업적에 대한 PlayerPrefab 키 값
		public string AchievementGoogleKey; // 구글업적에 대한 키 값
		public string AchievementAppleKey; // 애플업적에 대한 키 값.
		public int AchievementMax; // 업적 달성 목표치	
		public int Type;
	};
	
	//테이블 정보  ----------------------------------
	public struct TableArmor
	{
		public int id;
		public string name;
		public int health;
		public int mana;
		public int damage1;
        public float armour_Value;
		public int makeLevel;
		public int makeCoin;
		public int sell;
		public int manaStone;
		public int levelUpCoin;
		public int levelUpProbability;
		public int level;
		public string inGameNameKr;
		public string inGameNameEn;

		/// <summary>
		/// Each numbered text slot pairs an int with reference strings, but the count varies. Slots
		/// 1 and 6 have two reference strings, slots 2 to 4 have one, and slot 5 has none.
		/// </summary>
		public int text1;
		public string referenceText1_1;
		public string referenceText1_2;

		public int text2;
		public string referenceText2;

		public int text3;
		public string referenceText3;

		public int text4;
		public string referenceText4;

		public int text5;

		public int text6;
		public string referenceText6_1;
		public string referenceText6_2;

		public int type;
		/// <summary>
		/// status_Type is a string here, while TableSkillCard declares status_Type as an int.
		/// Values from the two tables cannot be compared without a conversion.
		/// </summary>
		public string status_Type;
		public string iconName;
		public string grade;

		public int gradeStar;
	};
	
	public struct TableArmorTxt
	{
		public int id;

		public string nameTextKr;
		public string nameTextEn;

		public string hanTextKr;
		public string hanTextEn;
	};
	
	public struct TableBossDialog
	{
		public int id;
		public int player;
		public int playing;
		public string	textKr;
		public string	textEn;
		public BossDialogPlayingState playingState;
		public string stage;
		public string imageName;
	};
	
	public struct TableEndingSceneInfo
	{
		public int id;
		public string textKr;
		public string textEn;
		/// <summary>
		/// All five lists are null in a default instance, and they are shared, not duplicated, when
		/// the struct is copied.
		/// </summary>
		public List<Vector3> imagePosList;
		public List<string> imageNameList;
		public List<string> effectTargetList;
		public List<string> effectList;
		public List<float> effectDurationList;
		public float waitTimePreNextAction;		
		public string endingType;	
	}
	
	public struct TableEquipProbability
	{
		public int id;
		public int minProbability;
		public int maxProbability;
		public int weapon;
		public int makingProbability;
	};
	
	public struct SystemTextInfo
	{
		public int id;
		public string textKr;
		public string textEn;
	};

	public struct TableSkillCard
	{
		public int id;
		public string name;
		public int health;
		public int mana;
		public int damage1;
		public int critical;
		public float tresure_Value1;
		public float tresure_Value2;
		public float max_Tresure_Value;
		public int use_SP;
		public float coolTime;
		public int sell;
		public int manaStone;
		public int levelUpCoin;
		public int levelUpProbability;
		public int level;
		public string inGameNameKr;
		public string inGameNameEn;

		public int text1;
		public string referenceText1;
		public int text2;
		public string referenceText2;
		public int text3;
		public string referenceText3;

		public int type;
		public int status_Type;
		public string iconName;
		public string grade;
		public int gradeStar;
		/// <summary>
		/// cutin and gamePlaying default to false in an unset card.
		/// </summary>
		public bool cutin;
		public bool gamePlaying;
		public string effectName;

		public string ItemGrade;
		public string replaceName;
	};

	public struct TableSkillCardTxt
	{
		public int id;

		public string nameTextKr;
		public string nameTextEn;

		public string hanTextKr;
		public string hanTextEn;
	}
	
	public struct TableArmorMaterial
	{
		public int id;
		public int weaponKey;
		public int meterial;
		public int materialValue;
	};
	
	public struct TableMarket
	{
		public string product_code;
		public int product_type;
		public string product_name_han;
		public string product_name_en;
		public string product_icon;
		public string product_icon_en;
		/// <summary>
		/// krw is an int but usd is a string, so the two prices need different handling. bonus is a
		/// string too.
		/// </summary>
		public int krw;
		public string usd;
		public int cash;
		public int money;
		public int up_stone;
		public int amount;
		public string bonus;
	};
	
	public struct TableGacha
	{
		/// <summary>
		/// boosterCode is a string key, while boosterType and the prices are ints.
		/// </summary>
		public string boosterCode;
		public int boosterType;
		public int price1;
		public int price2;
		public int money;
	};
	
	public struct ElementStatInfo
	{
		/// <summary>
		/// All four fields are ints, so an unset ElementStatInfo holds zero for every stat.
		/// </summary>
		public int attack;
		public int health;
		public int mana;
		public int chritical;
	};
	
	public struct PetStatInfo
	{
		public int ID;						// 레벨에 따른 펫 ID (1001 ~ 1005)
		public string SpriteName;			// 스프라이트 이름
		
		public string NameKr;				// 한글 이름
		public string NameEn;				// 영어 이름
		
		public int attackDelay;				// 공격 딜레이
		public int Health;					// 펫의 체력 (사망시, 인게임내에서 다시 소환되기까지 시간 증가)
		public int Mana;					// 펫의 마나 (SP MAX값)
		public int Damage1;					// 일반공격 데미지 
		public int Critical;				// 크리티컬
		public int NormalAttack;			// 일반 공격 소모량
		public int SpecialAttack;			// 특수 공격 소모량
		public int ManaStone;				// 강화석 판매가
		public int LevelUpCoin;				// 업그레이드 비용
		public int LevelUpProb;				// 업그레이드 확률
		public int Level;					// 펫 레벨 (1 ~ 5)
		
		public string InGameNameKr;				// 인게임 내에서 사용되는 이름 (한글)
		public string InGameNameEn;				// 인게임 내에서 사용되는 이름 (영어)
		public string PetCode;				// 해당하는 펫 코드 (P01 ~ P05)
		
		public string IconName;				// 아이콘 이름 (팝업 창, 인벤토리 등에서 사용)
		public string Grade;				// 등급
		/// <summary>
		/// GradeStar is a string here, while TableArmor and TableSkillCard keep gradeStar as an
		/// int.
		/// </summary>
		public string GradeStar;			// 등급 별 개수
	};	
	
}
