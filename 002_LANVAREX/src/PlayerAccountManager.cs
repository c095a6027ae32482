/*
 * Tracks which playable character is selected and exposes that character's level, experience,
 * currency balances and stat blocks, reading most values fresh from NetworkTableHelper on every
 * property access. DataManager's game mode splits the paths: in Experience mode the level is fixed
 * at 1, base stats come from the separate experience character at level 15, and the sprite name
 * follows the experience pick. Total stats are not computed here; the two total getters first ask
 * EquipItemManager to recalculate and then return a cached field whose only shown writer is
 * SetPlayerStatus. Setting selectChar also updates the stored ID, recalculates base totals and, in
 * the lobby, runs a command that swaps the shown equipment.
 */
using UnityEngine;
using System;

using NetworkPacketProtocol;

/// <summary>
/// 플레이어 계정 관리하는 클레스
/// </summary>
public class PlayerAccountManager : Singleton<PlayerAccountManager>
{
    /// <summary>
    /// Default ID used until selectChar or GETCharacterID assigns another; it is the same ID the
    /// mappings below give for joun.
    /// </summary>
    private string   selectedCharacterID = "3010001";

    #region [private property]
    /// <summary>
    /// These m-prefixed fields are overwritten on each read of their property, so they only hold
    /// the last value fetched and are not a cache that can be read instead of the server tables.
    /// </summary>
    private int   mCharacterLevel;
    private int   mCharacterExp;
    private int   mMoney;
    private int   mJewel;
    private int   mMandu;
    private int   mUpstone;
    private int      skillNumber;

    /// <summary>
    /// playerBaseStatus is rebuilt on every GetPlayerBaseStatus read, while the two total fields
    /// change only when SetPlayerStatus stores a result for BASE or EQUIP_PANEL.
    /// </summary>
    private LANVAREX.PCStat playerBaseStatus;
    private LANVAREX.PCStat playerAllStatus;
    private LANVAREX.PCStat playerAllStatusEquipInfo;

    /// <summary>
    /// The experience pick is stored as set, but the main-game pick in m_selectChar is recomputed
    /// from the server record each time selectChar is read.
    /// </summary>
    private LANVAREX.PlayerCharacterType   m_experienceSelectChar;
    private LANVAREX.PlayerCharacterType   m_selectChar;
    #endregion

    #region [public property]
    public string SelectCharSpriteName
    {
        get
        {
            string select = string.Empty;

            if (UnitySingleton<DataManager>.instance.GETGameMode == LANVAREX.GameMode.Experience)
            {
                select = SelectSpriteName(ExperienceSelectChar);
            }
            else
            {
                select = SelectSpriteName(selectChar);
            }

            return select;
        }
    }

    public int CharacterLevel
    {
        get
        {
            //경험치
            if (UnitySingleton<DataManager>.instance.GETGameMode == LANVAREX.GameMode.Experience)
            {
                // Experience mode ignores server character data, so the level is always 1 there.
                mCharacterLevel = 1;
            }
            else
            {
                CUserCharList charInfo = UnitySingleton<NetworkTableHelper>.instance.GetUserUsedCharacter(GETCharacterID);
                mCharacterLevel = Convert.ToInt32(charInfo.level);
            }

            return mCharacterLevel;
        }
    }

    public int GETCharacterExp
    {
        get
        {
            // Unlike CharacterLevel there is no Experience-mode branch; this always reads the
            // server record for GETCharacterID.
            CUserCharList charInfo = UnitySingleton<NetworkTableHelper>.instance.GetUserUsedCharacter(GETCharacterID);
            mCharacterExp = Convert.ToInt32(charInfo.exp);
            return mCharacterExp;
        }
    }

    public int Money
    {
        get
        {
            // Reading a balance has a side effect: a value of 0 or less queues a lack popup
            // command under DataKey.Money, so even a read made only for display adds the command.
            mMoney = Convert.ToInt32(UnitySingleton<NetworkTableHelper>.instance.GetGoods().money);
            if (mMoney <= 0)
            {
                Singleton<CommandManager>.instance.Add(LANVAREX.DataKey.Money, new IXRIVIA.MoneyLackPopUpCommand());
            }
            return mMoney;
        }
    }

    public int Jewel
    {
        get
        {
            mJewel = Convert.ToInt32(UnitySingleton<NetworkTableHelper>.instance.GetGoods().cash);
            if (mJewel <= 0)
            {
                Singleton<CommandManager>.instance.Add(LANVAREX.DataKey.Jewel, new IXRIVIA.JewelLackPopUpCommand());
            }
            return mJewel;
        }
    }

    public int Mandu
    {
        get
        {
            // Mandu is the sum of coin and plus_coin, e.g. coin 3 and plus_coin 0 give 3 and no
            // popup, while both at 0 give 0 and queue the Mandu popup.
            int coin = Convert.ToInt32(UnitySingleton<NetworkTableHelper>.instance.GetGoods().coin);
            int plusCoin = Convert.ToInt32(UnitySingleton<NetworkTableHelper>.instance.GetGoods().plus_coin);
            mMandu = coin + plusCoin;
            if (mMandu <= 0)
            {
                Singleton<CommandManager>.instance.Add(LANVAREX.DataKey.Mandu, new IXRIVIA.ManduLackPopUpCommand());
            }
            return mMandu;
        }
    }

    public int UpStone
    {
        get
        {
            int up_stone = Convert.ToInt32(UnitySingleton<NetworkTableHelper>.instance.GetGoods().up_stone);
            mUpstone = up_stone;
            if (mUpstone <= 0)
            {
                Singleton<CommandManager>.instance.Add(LANVAREX.DataKey.Upstone, new IXRIVIA.UpStoneLackPopUpCommand());
            }
            return mUpstone;
        }
    }

    public int SelectSkill
    {
        get
        {
            // Plain storage; nothing else in this class reads or changes the skill number.
            return skillNumber;
        }
        set
        {
            skillNumber = value;
        }
    }

    public LANVAREX.PCStat GetPlayerBaseStatus
    {
        get
        {
			if (UnitySingleton<DataManager>.instance.GETGameMode == LANVAREX.GameMode.Experience)
            {
                // Experience mode uses the experience character at a fixed level 15, while normal
                // mode uses the server level through CharacterLevel, which means another table
                // lookup per read.
                playerBaseStatus = UnitySingleton<DataManager>.instance.GETPCInfo(ExperienceSelectChar, 15);
			}
			else
			{
                playerBaseStatus = UnitySingleton<DataManager>.instance.GETPCInfo(selectChar, CharacterLevel);
			}

            // Init runs on the returned object every time it is read, after GETPCInfo has supplied
            // it.
            playerBaseStatus.Init();

            return playerBaseStatus;
        }
    }

    public LANVAREX.PCStat GetPlayerAllStatus
    {
        get
        {
            // The recalculation must come before the return, since playerAllStatus holds whatever
            // SetPlayerStatus last stored for BASE.
            UnitySingleton<EquipItemManager>.instance.UpdateEquipInfo(LANVAREX.StatusCalcType.BASE);
            return playerAllStatus;
        }
    }

    public LANVAREX.PCStat GetPlayerAllStatusEquipInfo
    {
        get
        {
            // Same order as the base totals, but the EQUIP_PANEL pass fills
            // playerAllStatusEquipInfo instead.
            UnitySingleton<EquipItemManager>.instance.UpdateEquipInfo(LANVAREX.StatusCalcType.EQUIP_PANEL);
            return playerAllStatusEquipInfo;
        }
    }

    //경험치 캐릭터
    public LANVAREX.PlayerCharacterType ExperienceSelectChar
    {
        get
        {
            return m_experienceSelectChar;
        }
        set
        {
            m_experienceSelectChar = value;

            // A type outside these four cases leaves GETExperienceCharacterID unchanged; the
            // game-mode GETCharacterID is never touched here.
            switch(m_experienceSelectChar)
            {
                case LANVAREX.PlayerCharacterType.joun:
                    GETExperienceCharacterID = "3010001";
                    break;
                case LANVAREX.PlayerCharacterType.kuwan:
                    GETExperienceCharacterID = "3020001";
                    break;
                case LANVAREX.PlayerCharacterType.jangbi:
                    GETExperienceCharacterID = "3030001";
                    break;
                case LANVAREX.PlayerCharacterType.chosun:
                    GETExperienceCharacterID = "3040001";
                    break;
            }
        }
    }

    //게임용 캐릭터
    public LANVAREX.PlayerCharacterType selectChar
    {
        get
        {
            // The type is derived from the server record for the current ID rather than from the
            // stored enum; if char_id matches none of the four cases, the previous m_selectChar is
            // returned.
            int charId = Convert.ToInt32(GETCharacterID);

            CUserCharList tempValues = UnitySingleton<NetworkTableHelper>.instance.GetUserUsedCharacter(charId);

            switch(tempValues.char_id)
            {
                case "3010001":
                    m_selectChar = LANVAREX.PlayerCharacterType.joun;
                    break;
                case "3020001":
                    m_selectChar = LANVAREX.PlayerCharacterType.kuwan;
                    break;
                case "3030001":
                    m_selectChar = LANVAREX.PlayerCharacterType.jangbi;
                    break;
                case "3040001":
                    m_selectChar = LANVAREX.PlayerCharacterType.chosun;
                    break;
            }
            return m_selectChar;
        }
        set
        {
            m_selectChar = value;
            // The ID is updated first so the weapon_idx lookup at the end of this setter reads the
            // newly chosen character.
            switch (m_selectChar)
            {
                case LANVAREX.PlayerCharacterType.joun:
                    GETCharacterID = "3010001";
                    break;
                case LANVAREX.PlayerCharacterType.kuwan:
                    GETCharacterID = "3020001";
                    break;
                case LANVAREX.PlayerCharacterType.jangbi:
                    GETCharacterID = "3030001";
                    break;
                case LANVAREX.PlayerCharacterType.chosun:
                    GETCharacterID = "3040001";
                    break;
            }

            // The base recalculation runs in every UI state; the lobby check below only gates the
            // equipment-change command.
            UnitySingleton<EquipItemManager>.instance.UpdateEquipInfo(LANVAREX.StatusCalcType.BASE);
            
            // In the lobby, the command gets the idle lobby state and the new character's
            // weapon_idx from the server record.
            if(UnitySingleton<UIStateManager>.instance.GETCurrentState() == UIStateManager.UI_STATE.STATE_LOBBY)
            {
                // 캐릭터 변경
                Singleton<CommandManager>.instance.Excute(UICharacterControllPanel.characterEquipmentChange, null, Vector3.zero,
                                                          LANVAREX.CharacterLobbyState.STATE_IDLE,
                                                          UnitySingleton<NetworkTableHelper>.instance.GetUserUsedCharacter(GETCharacterID).weapon_idx);
            }
        }
    }

    /// <summary>
    /// Only the ExperienceSelectChar setter assigns this in the shown code, so it stays null until
    /// an experience character is chosen.
    /// </summary>
    public string GETExperienceCharacterID { get; set; }

    /// <summary>
    /// Assigning this directly changes only the ID and skips the recalculation and lobby command
    /// that the selectChar setter runs.
    /// </summary>
    public string GETCharacterID
    {
        get
        {
            return selectedCharacterID;
        }
        set
        {
            selectedCharacterID = value;
        }
    }

    #endregion

    /// <summary>
    /// Unknown types return an empty string; the names match those SelectIDName gives for the
    /// matching IDs.
    /// </summary>
    public string SelectSpriteName(LANVAREX.PlayerCharacterType charType)
    {
        switch (charType)
        {
            case LANVAREX.PlayerCharacterType.joun:
                return "JoUn";
            case LANVAREX.PlayerCharacterType.kuwan:
                return "Kuwanwoo";
            case LANVAREX.PlayerCharacterType.jangbi:
                return "Jangbi";
            case LANVAREX.PlayerCharacterType.chosun:
                return "Chosun";
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// IDs outside the four cases, including null, match no case and return an empty string.
    /// </summary>
    public string SelectIDName(string charId)
    {
        string idName = string.Empty;

        switch (charId)
        {
            case "3010001":
                idName = "JoUn";
                break;
            case "3020001":
                idName = "Kuwanwoo";
                break;
            case "3030001":
                idName = "Jangbi";
                break;
            case "3040001":
                idName = "Chosun";
                break;
        }

        return idName;
    }

    /// <summary>
    /// Same type-to-ID mapping the selectChar setter applies, returned instead of stored; other
    /// types give an empty string.
    /// </summary>
    public string SelectCharacterID(LANVAREX.PlayerCharacterType charType)
    {
        switch (charType)
        {
            case LANVAREX.PlayerCharacterType.joun:
                return "3010001";
            case LANVAREX.PlayerCharacterType.kuwan:
                return "3020001";
            case LANVAREX.PlayerCharacterType.jangbi:
                return "3030001";
            case LANVAREX.PlayerCharacterType.chosun:
                return "3040001";
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// joun has no case, so like any unlisted type it maps to None; the other three map to
    /// character001 through character003 in that order.
    /// </summary>
    public LANVAREX.MarketProductType MarketCharacterType(LANVAREX.PlayerCharacterType charType)
    {
        LANVAREX.MarketProductType productType = LANVAREX.MarketProductType.None;

        switch (charType)
        {
            case LANVAREX.PlayerCharacterType.kuwan:
                productType = LANVAREX.MarketProductType.character001;
                break;
            case LANVAREX.PlayerCharacterType.jangbi:
                productType = LANVAREX.MarketProductType.character002;
                break;
            case LANVAREX.PlayerCharacterType.chosun:
                productType = LANVAREX.MarketProductType.character003;
                break;
        }

        return productType;
    }

    /// <summary>
    /// Any calc type other than BASE or EQUIP_PANEL is ignored and neither cached total changes.
    /// </summary>
    public void SetPlayerStatus(LANVAREX.StatusCalcType statusCalcType, LANVAREX.PCStat stat)
    {
        switch (statusCalcType)
        {
            case LANVAREX.StatusCalcType.BASE:
                playerAllStatus = stat;
                break;
            case LANVAREX.StatusCalcType.EQUIP_PANEL:
                playerAllStatusEquipInfo = stat;
                break;
        }
    }
}
