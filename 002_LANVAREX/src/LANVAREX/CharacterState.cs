/*
 * State codes for characters, numbered 0 to 79 with no gaps and in step with CharacterAction by
 * name and number, apart from the DTANK fire entries at 34 to 37. Shared states come first, then
 * the common boss states, then the states of each named boss.
 */
namespace LANVAREX
{
    public enum CharacterState
    {
        /// <summary>
        /// STATE_HORSERUN is 0, so default(CharacterState) and any cleared field read as
        /// STATE_HORSERUN, not STATE_IDLE (22).
        /// </summary>
        STATE_HORSERUN = 0,
        STATE_HORSEJUMP = 1,
        STATE_SUPERATTACK = 2,
        STATE_SKILLATTACK = 3,
        STATE_ATTACK1 = 4,
        STATE_ATTACK2 = 5,
        STATE_ATTACK3 = 6,
        STATE_DIEBEFORE = 7,
        STATE_DIE = 8,
        STATE_ACTIVEFALSE = 9,
        STATE_RUN = 10,
        STATE_RUNAWAY = 11,
        STATE_DAMAGED = 12,
        STATE_DAMAGED_B = 13,
        STATE_LASTDAMAGED = 14,
        STATE_JUMP1 = 15,
        STATE_JUMP2 = 16,
        STATE_JUMP1ATTACK = 17,
        STATE_JUMP2ATTACK = 18,
        STATE_JUMPDOWN = 19,
        STATE_JUMPDOWNCOMPLETE = 20,
        STATE_HOLD = 21,
        STATE_IDLE = 22,
        STATE_SHOW_FROM_HIDE = 23,
        STATE_HIDE_FROM_SHOW = 24,
        /// <summary>
        /// Values 25 to 32 are boss states shared by all bosses; the per-boss states begin at 33.
        /// </summary>
        STATE_BOSS_IDLE = 25,
        STATE_BOSS_DIE = 26,
        STATE_BOSS_REVERT = 27,
        STATE_BOSS_SUMMON = 28,
        STATE_BOSS_DASHATTACK_BEGIN = 29,
        STATE_BOSS_DASHATTACK_ING = 30,
        STATE_BOSS_DASHATTACK_END = 31,
        STATE_BOSS_CONVERT_IDLE = 32,
        STATE_DTANK_ATTACKREADY = 33,
        /// <summary>
        /// Here the three fireball states take 34 to 36 and FIREATTACK takes 37, the reverse of
        /// CharacterAction. For example, casting (CharacterState)34 from ACTION_DTANK_FIREATTACK
        /// yields STATE_DTANK_FIREBALLATTACK1.
        /// </summary>
        STATE_DTANK_FIREBALLATTACK1 = 34,
        STATE_DTANK_FIREBALLATTACK2 = 35,
        STATE_DTANK_FIREBALLATTACK3 = 36,
        STATE_DTANK_FIREATTACK = 37,
        STATE_DTANK_FIREATTACKFAIR = 38,
        STATE_DTANK_LEFTRUN = 39,
        STATE_HWAUNG_SHIELD = 40,
        STATE_HWAUNG_LONGATTACK = 41,
        STATE_HWAUNG_LONGATTACKFAIR = 42,
        STATE_HWAUNG_SHORTATTACK = 43,
        STATE_HWAUNG_MESILEATTACKBEGIN = 44,
        STATE_HWAUNG_MESILEATTACKEND = 45,
        STATE_ZHURONG_ATTACK = 46,
        STATE_ZHURONG_CHARGE_ATTACK = 47,
        STATE_ZHURONG_POISON_ATTACK = 48,
        STATE_ZHURONG_TIRED = 49,
        STATE_MAENGHOEK_SPECIAL_THROW_AXES = 50,
        STATE_MAENGHOEK_THROWAXEATTACK = 51,
        STATE_MAENGHOEK_HOWL = 52,
        STATE_MAENGHOEK_IDLELOOP = 53,
        STATE_SNOWMAN_COUNT = 54,
        STATE_SNOWMAN_EARTHQUAKE = 55,
        STATE_SNOWMAN_EARTHQUAKE_STAND = 56,
        STATE_JANGGAK_ICEBOLT = 57,
        STATE_JANGGAK_BEAM = 58,
        STATE_JANGGAK_ICICLE = 59,
        STATE_JANGGAK_ICICLE_END = 60,
        STATE_PYTHON_EGG = 61,
        STATE_PYTHON_LIGHTING = 62,
        STATE_PYTHON_FIREATTACK = 63,
        STATE_PYTHON_DASHATTACKEND_WAIT = 64,
        STATE_PYTHON_DASHATTACKEND_REVERT = 65,
        STATE_PYTHON_DASHATTACKEND_REVERT_COMPLETE = 66,
        STATE_YUPO_THROW_ENERGY_BALL = 67,
        STATE_YUPO_BREAST_FIRE = 68,
        STATE_YUPO_ENERGY_BALL = 69,
        STATE_YUPO_IDLE_END = 70,
        STATE_YUPO_DASH_ATTACK_END_REVERT = 71,
        STATE_DONGTAK_LAZER = 72,
        STATE_DONGTAKMK_LAZER = 73,
        STATE_DONGTAKMK_BIGFISTATTACK = 74,
        STATE_DONGTAKMK_ROCKETATTACK = 75,
        STATE_MANDUKING_SUMMON_BEGIN = 76,
        STATE_MANDUKING_SUMMON_END = 77,
        STATE_MANDUKING_EARTHQUAKE = 78,
        /// <summary>
        /// Highest value, 79; keep a new state's number aligned with the matching CharacterAction
        /// entry.
        /// </summary>
        STATE_MANDUKING_SUPER_JUMP = 79
    }
}
