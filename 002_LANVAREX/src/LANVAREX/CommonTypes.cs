/*
 * Small shared game types: enums for advertising, boosts, boss dialog, camera, lobby state,
 * compensation and display, plus plain structs that group related fields.
 */
using System.Collections.Generic;

namespace LANVAREX
{
    public enum AdvertisingActivateType
    {
        Active = 0,
        DeActive = 1,
        None = 2
    }

    public enum AdvertisingLabelColorType
    {
        BaseColor = 0,
        GradientColor = 1,
        BaseGradientColor = 2,
        None = 3
    }

    public struct AnalyticsInfo
    {
        public string ID;
        public string Token;
    }

    /// <summary>
    /// Internal, so only this assembly can use it.
    /// </summary>
    internal enum ArrowSelectDirection
    {
        RIGHT_ARROW_CLK = 0,
        LEFT_ARROW_CLK = 1
    }

    public struct AssetBundleInfo
    {
        public bool isLoadAll;
        public string assetBundleName;
    }

    /// <summary>
    /// There are three distinct values, plus an alias.
    /// </summary>
    public enum BoostState
    {
        NO_BUY = 0,
        BUY = 1,
        NONE = 2,
        /// <summary>
        /// BUY_POSSIBLE aliases NO_BUY, so both are 0 and cannot be told apart at run time.
        /// Enum.ToString on 0 may return either name.
        /// </summary>
        BUY_POSSIBLE = NO_BUY
    }

    public enum BoostType
    {
        ADS = 0,
        BUY = 1,
        NONE = 2
    }

    public struct BossDialogInfo
    {
        public int playing;
        public string textInfo;
        public string imageName;
    }

    public enum BossDialogPlayingState
    {
        Begin = 0,
        End = 1,
        None = 2
    }

    public enum CameraResolutionDir
    {
        Dir_X = 0,
        Dir_Y = 1
    }

    public enum CameraShakeType
    {
        Roll = 0,
        Vertical = 1,
        Horizontal = 2
    }

    public enum CharacterLobbyState
    {
        STATE_IDLE = 0,
        STATE_RUN = 1,
        NONE = 2
    }

    /// <summary>
    /// A struct holding a List reference: copying the struct shares the same list, and
    /// default(CompensationAct) leaves typeList null.
    /// </summary>
    public struct CompensationAct
    {
        public List<CompensationType> typeList;
        public int CompensationValue;
        public int timeReward;
        public int value;
    }

    public enum CompensationType
    {
        ATK = 0,
        HP = 1,
        SP = 2,
        Coin = 3,
        Gold = 4
    }

    public enum DisplayType
    {
        GAME_IN = 0,
        GAME_OUT = 1
    }
}
