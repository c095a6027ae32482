/*
 * Action codes for characters: the shared moves come first, then the common boss moves, then the
 * moves of each named boss. Values run without gaps from 0 to 79, giving 80 members. Most names
 * and numbers match CharacterState member for member, but the two enums differ at values 34 to 37.
 */
namespace LANVAREX
{
    public enum CharacterAction
    {
        /// <summary>
        /// Values 0 to 24 cover moves that are not tied to a boss: riding, attacking, jumping,
        /// taking damage, dying, idling and showing or hiding.
        /// </summary>
        ACTION_HORSERUN = 0,
        ACTION_HORSEJUMP = 1,
        ACTION_SUPERATTACK = 2,
        ACTION_SKILLATTACK = 3,
        ACTION_ATTACK1 = 4,
        ACTION_ATTACK2 = 5,
        ACTION_ATTACK3 = 6,
        ACTION_DIEBEFORE = 7,
        ACTION_DIE = 8,
        ACTION_ACTIVEFALSE = 9,
        ACTION_RUN = 10,
        ACTION_RUNAWAY = 11,
        ACTION_DAMAGED = 12,
        ACTION_DAMAGED_B = 13,
        ACTION_LASTDAMAGED = 14,
        ACTION_JUMP1 = 15,
        ACTION_JUMP2 = 16,
        ACTION_JUMP1ATTACK = 17,
        ACTION_JUMP2ATTACK = 18,
        ACTION_JUMPDOWN = 19,
        ACTION_JUMPDOWNCOMPLETE = 20,
        ACTION_HOLD = 21,
        ACTION_IDLE = 22,
        ACTION_SHOW_FROM_HIDE = 23,
        ACTION_HIDE_FROM_SHOW = 24,
        /// <summary>
        /// Values 25 to 32 are boss moves shared by all bosses; the per-boss moves from 33 onward
        /// carry the boss name as a prefix.
        /// </summary>
        ACTION_BOSS_IDLE = 25,
        ACTION_BOSS_DIE = 26,
        ACTION_BOSS_REVERT = 27,
        ACTION_BOSS_SUMMON = 28,
        ACTION_BOSS_DASHATTACK_BEGIN = 29,
        ACTION_BOSS_DASHATTACK_ING = 30,
        ACTION_BOSS_DASHATTACK_END = 31,
        ACTION_BOSS_CONVERT_IDLE = 32,
        ACTION_DTANK_ATTACKREADY = 33,
        /// <summary>
        /// FIREATTACK is 34 here but 37 in CharacterState, while FIREBALLATTACK1 to 3 are 35 to 37
        /// here but 34 to 36 there. A numeric cast from ACTION_DTANK_FIREATTACK (34) therefore
        /// gives STATE_DTANK_FIREBALLATTACK1, so match these four by name, not by number.
        /// </summary>
        ACTION_DTANK_FIREATTACK = 34,
        ACTION_DTANK_FIREBALLATTACK1 = 35,
        ACTION_DTANK_FIREBALLATTACK2 = 36,
        ACTION_DTANK_FIREBALLATTACK3 = 37,
        ACTION_DTANK_FIREATTACKFAIR = 38,
        ACTION_DTANK_LEFTRUN = 39,
        ACTION_HWAUNG_SHIELD = 40,
        ACTION_HWAUNG_LONGATTACK = 41,
        ACTION_HWAUNG_LONGATTACKFAIR = 42,
        ACTION_HWAUNG_SHORTATTACK = 43,
        ACTION_HWAUNG_MESILEATTACKBEGIN = 44,
        ACTION_HWAUNG_MESILEATTACKEND = 45,
        ACTION_ZHURONG_ATTACK = 46,
        ACTION_ZHURONG_CHARGE_ATTACK = 47,
        ACTION_ZHURONG_POISON_ATTACK = 48,
        ACTION_ZHURONG_TIRED = 49,
        ACTION_MAENGHOEK_SPECIAL_THROW_AXES = 50,
        ACTION_MAENGHOEK_THROWAXEATTACK = 51,
        ACTION_MAENGHOEK_HOWL = 52,
        ACTION_MAENGHOEK_IDLELOOP = 53,
        ACTION_SNOWMAN_COUNT = 54,
        ACTION_SNOWMAN_EARTHQUAKE = 55,
        ACTION_SNOWMAN_EARTHQUAKE_STAND = 56,
        ACTION_JANGGAK_ICEBOLT = 57,
        ACTION_JANGGAK_BEAM = 58,
        ACTION_JANGGAK_ICICLE = 59,
        ACTION_JANGGAK_ICICLE_END = 60,
        ACTION_PYTHON_EGG = 61,
        ACTION_PYTHON_LIGHTING = 62,
        ACTION_PYTHON_FIREATTACK = 63,
        ACTION_PYTHON_DASHATTACKEND_WAIT = 64,
        ACTION_PYTHON_DASHATTACKEND_REVERT = 65,
        ACTION_PYTHON_DASHATTACKEND_REVERT_COMPLETE = 66,
        ACTION_YUPO_THROW_ENERGY_BALL = 67,
        ACTION_YUPO_BREAST_FIRE = 68,
        ACTION_YUPO_ENERGY_BALL = 69,
        ACTION_YUPO_IDLE_END = 70,
        ACTION_YUPO_DASH_ATTACK_END_REVERT = 71,
        ACTION_DONGTAK_LAZER = 72,
        ACTION_DONGTAKMK_LAZER = 73,
        ACTION_DONGTAKMK_BIGFISTATTACK = 74,
        ACTION_DONGTAKMK_ROCKETATTACK = 75,
        ACTION_MANDUKING_SUMMON_BEGIN = 76,
        ACTION_MANDUKING_SUMMON_END = 77,
        ACTION_MANDUKING_EARTHQUAKE = 78,
        /// <summary>
        /// Highest value, 79; a new action goes here as 80, and CharacterState needs a matching
        /// entry to keep the numbers paired.
        /// </summary>
        ACTION_MANDUKING_SUPER_JUMP = 79
    }
}
