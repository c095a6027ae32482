/// <summary>
/// Small UI enums: popup button layouts, nine screen anchor positions, and one ID for each UI
/// panel.
/// </summary>
public enum POPUP_BUTTON_TYPE
{
    SINGLE = 0,
    DOUBLE = 1
}

/// <summary>
/// Values form a 3-by-3 grid read row by row: value / 3 gives the row and value % 3 the column. For
/// example, LowerMiddle = 7 gives row 2, column 1.
/// </summary>
public enum ScreenPosition
{
    UpperLeft = 0,
    UpperMiddle = 1,
    UpperRight = 2,
    Left = 3,
    Middle = 4,
    Right = 5,
    LowerLeft = 6,
    LowerMiddle = 7,
    LowerRight = 8
}

/// <summary>
/// One ID per panel, numbered 0 to 73 without gaps (74 members). Names keep their spellings
/// exactly, such as CARDPICKRESUTL_PANEL, so look them up as written.
/// </summary>
public enum UI_PANEL
{
    /// <summary>
    /// NONE is 0, so default(UI_PANEL) means no panel.
    /// </summary>
    NONE = 0,
    BOSSAPPEAR_PANEL = 1,
    BOSSDIALOG_PANEL = 2,
    GAME_ENDING_0510_PANEL = 3,
    GAME_ENDING_1010_PANEL = 4,
    DAMAGED_PANEL = 5,
    MAINGAME_PANEL = 6,
    MAINGAME_PAUSE_PANEL = 7,
    MAPNAMEEND_PANEL = 8,
    MAPNAME_PANEL = 9,
    SUPERATTACK_PANEL = 10,
    WARNING_PANEL = 11,
    WAVE_PANEL = 12,
    ATTENDANCE_PANEL = 13,
    LOBBY_PANEL = 14,
    CHARACTERSHOP_PANEL = 15,
    CHARACTERINFO_PANEL = 16,
    CHARACTERLEVELUP_PANEL = 17,
    CARDINFO_PANEL = 18,
    EQUIPINFO_PANEL = 19,
    EQUIPPICK_PANEL = 20,
    CARDPICKRESUTL_PANEL = 21,
    CARDUPGRADE_PANEL = 22,
    EQUOPPICKRESULT_PANEL = 23,
    PICK_RESULT_PANEL = 24,
    SKILLINFO_PANEL = 25,
    OPTION_PANEL = 26,
    QUEST_PANEL = 27,
    INVENTORY_PANEL = 28,
    POSTBOX_PANEL = 29,
    CREATE_EQUIP_PANEL = 30,
    CREATE_EQUIP_POPUP_PANEL = 31,
    CREATE_EQUIP_EVENT_PANLL = 32,
    FRIEND_PANEL = 33,
    CASH_SHOP_PANEL = 34,
    CHARACTER_BOOSTER_PANEL = 35,
    RESULT_PANEL = 36,
    STAGESELECT_PANEL = 37,
    STAGESELECT_DISPLAY_PANEL = 38,
    STAGESELECT_INFINITY_PANEL = 39,
    STAGESELECT_NORMAL_PANEL = 40,
    STAGESELECT_EVENT_PANEL = 41,
    STAGESELECT_BOSS_PANEL = 42,
    STAGESELECT_BOOSTER_PANEL = 43,
    INVENTORY_POPUP_PANEL = 44,
    UPGRADE_PANEL = 45,
    GOODS_PANEL = 46,
    NICK_NAME_PANEL = 47,
    DEVICE_CHANGE_PANEL = 48,
    CREDIT_PANEL = 49,
    FACEBOOK_CONNECT_PANEL = 50,
    TODAY_QUEST_PANEL = 51,
    EQUIP_INFO_PANEL = 52,
    /// <summary>
    /// The iPad variant has its own value, separate from EQUIP_INFO_PANEL.
    /// </summary>
    EQUIP_INFO_PANEL_IPAD = 53,
    BANNER_PANEL = 54,
    BANNER_POPUP_PANEL = 55,
    PET_SHOP = 56,
    ASSETBUNDLE_PANEL = 57,
    INTRO_PANEL = 58,
    LITTLE_LOADING_PANEL = 59,
    NOTICE_PANEL = 60,
    POPUP_PANEL = 61,
    POPUP_GACHA_SPECIAL_CARD_PANEL = 62,
    POPUP_GACHA_SPECIAL_STUFF_PANEL = 63,
    TITLE_PANEL = 64,
    BLACK_BACKGROUND_PANEL = 65,
    MINIGAME_PANEL = 66,
    ASYNC_LOADING_PANEL = 67,
    CARTOON_PANEL = 68,
    LOADING_PANEL = 69,
    MINIPOPUP_PANEL = 70,
    TUTORIAL_PANEL = 71,
    TUTORIAL_GAME_PANEL = 72,
    EVENT_DUNGEON_PANEL = 73
}
