/*
 * Wraps the shared Singleton<NetworkTableData> store for lobby data: setters take packet arrays or
 * objects and replace, append to or overwrite a field, and getters return either a ToArray copy or
 * the live list or object. Some helpers derive values from that state, such as the in-use
 * character, stack totals, new-item marks in CustomPlayerPrefs and a region name from a country
 * number. While the tutorial is not cleared, the inventory getters switch to tutorial data. The
 * last region chains an inventory refresh, a per-item stack search and coroutine-driven pairwise
 * merge requests, coordinated through the isStuffPlusResult flag and the stuffKey field.
 */
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// o 아웃게임 데이터 통신 테이블 헬퍼
/// -----------------------------------------------------------
/// 유니티 인게임 터치, 스탠이나 네트워크 통신을 통해
/// 유니티 자체에서도 받을수 있는 함수이지만.
/// 다수 관리의 어려움을 위해서 해당 스크립트를 통해서 분산 처리 시키기 위한 헬퍼 역활이다.
/// -----------------------------------------------------------
/// </summary>
public class NetworkTableHelper : UnitySingleton<NetworkTableHelper>
{
    /// <summary>
    /// One leftover stack of a requested material: its inventory index, its current amount and the
    /// amount the request needs for that item id. It is built only in
    /// InventoryListFirstFlushComplete, and InventoryStuffPlus and InventoryStuffThumPlus read only
    /// itemIndex.
    /// </summary>
    private struct remainderStuffInfo
    {
        public int itemIndex;
        public int itemAmount;
        public int itemMax;
        /// <summary>
        /// Copies the three values as given; nothing is parsed or checked here.
        /// </summary>
        public remainderStuffInfo(int index, int amount, int max)
        {
            this.itemIndex = index;
            this.itemAmount = amount;
            this.itemMax = max;
        }
    }
    #region 장비 아이템 합성 패킷 수신 보조 변수
    /// <summary>
    /// inven_idx to amount for the stack chosen per requested item id, filled by
    /// SetCreateEquipmentStuffs. The key is the inventory index, not the item id, so at most one
    /// entry exists per id. Outside code reads it through GETInventoryItemIdxTable.
    /// </summary>
    Dictionary<int, int> invenItemIdxInfoTable = new Dictionary<int, int>();
    /// <summary>
    /// Item ids that already have an entry in invenItemIdxInfoTable.
    /// InventoryListFirstFlushComplete uses it to skip ids that need no merging.
    /// </summary>
    List<int> invenItemIDInfoTable = new List<int>();
    /// <summary>
    /// Per item id, the leftover stacks waiting to be merged. Each list shrinks by one element per
    /// merge request sent, always at position 1.
    /// </summary>
    Dictionary<int, List<remainderStuffInfo>> invenStuffCalcInfoTable = new Dictionary<int, List<remainderStuffInfo>>();
    /// <summary>
    /// itemIdList and itemMaxList are parallel: position n pairs a requested item id with the
    /// amount required for it.
    /// </summary>
    List<int> itemIdList = new List<int>();
    List<int> itemMaxList = new List<int>();
    /// <summary>
    /// Item id to required amount. Dictionary.Add throws when the request holds the same id twice.
    /// </summary>
    Dictionary<int, int> invenStuffcalcTable = new Dictionary<int, int>();

    /// <summary>
    /// False while a search is pending; SetCreateEquipmentStuffs sets it true after each pass, and
    /// IsStuffListCalcComplete exposes it.
    /// </summary>
    bool isResult = false;
    /// <summary>
    /// Handshake between InventoryStuffPlus and the merge callbacks. The coroutine clears it before
    /// each group and waits each frame until a callback, or the short-group branch, sets it true.
    /// </summary>
    bool isStuffPlusResult = false;
    /// <summary>
    /// Set true when a request starts and false when the whole workflow ends, either directly in
    /// InventoryListFirstFlushComplete or after the final refresh in InventoryListFlushComplete.
    /// </summary>
    bool isStuffPlusThumResult = false;

    /// <summary>
    /// Item id of the group being merged. It is a field because InventoryStuffThumPlusCallBack
    /// takes only the reply and must still know which group list to check.
    /// </summary>
    int stuffKey = 0;
    #endregion

    protected override void AwakeInit()
    {
        // Set before base.AwakeInit runs, so the inherited option already holds its value when the
        // base initialisation executes.
        isUseDontDestroyOption = true;
        base.AwakeInit();
    }

    #region 펫 관련
    public void SetUserPetList(NetworkPacketProtocol.CPetList[] petList)
    {
        // A null or empty packet leaves the previous pet list in place instead of clearing it.
        if (petList != null && petList.Length > 0)
        {
            Singleton<NetworkTableData>.instance.user_pet_list.Clear();
            Singleton<NetworkTableData>.instance.user_pet_list.AddRange(petList);
        }
    }
    public NetworkPacketProtocol.CPetList[] GetUserPetList()
    {
        // ToArray gives a new array, so resizing or reassigning slots in the result does not touch
        // the stored list; the pet objects themselves are shared.
        return Singleton<NetworkTableData>.instance.user_pet_list.ToArray();
    }

    /// <summary>
    /// Linear scan for the first pet whose use_chk is exactly "1"; returns null when no pet is
    /// flagged or the list is empty.
    /// </summary>
    public NetworkPacketProtocol.CPetList GetUsedPet()
    {
        NetworkPacketProtocol.CPetList usedPet = null;

        NetworkPacketProtocol.CPetList[] petList = GetUserPetList();

        for(int inspector = 0; inspector < petList.Length; inspector++)
        {
            if(petList[inspector].use_chk == "1")
            {
                usedPet = petList[inspector];
                break;
            }
        }
        return usedPet;
    }

    public void SetPetLevelUp(string success)
    {
        // Stored as the raw server string; GetPetLevelUpResult interprets it.
        Singleton<NetworkTableData>.instance.pet_levelup_success = success;
    }

    public bool GetPetLevelUpResult()
    {
        // Only the exact string "1" counts as success; null, empty or any other value gives false.
        return Singleton<NetworkTableData>.instance.pet_levelup_success == "1" ? true : false;
    }
    #endregion

    #region 인벤토리 장비 및 카드 SendKey값 얻어오기

    /// <summary>
    /// o 인벤토리 장비 및 카드 아이템 식별 SendKey 값 얻어오기
    /// </summary>
    public string GetSendKey(LANVAREX.InventoryType itemType, LANVAREX.InventoryItemAction itemAction)
    {
        // Combinations with no case return this empty string, for example CARD with Create, or any
        // InventoryType other than WEAPON, ARMOR and CARD.
        string equipSendKey = string.Empty;

        // Each case checks the action with an if chain, so an action that none of the branches
        // names falls through with the empty key.
        switch (itemType)
        {
            case LANVAREX.InventoryType.WEAPON:
                if (itemAction == LANVAREX.InventoryItemAction.LevelUp) { equipSendKey = "weapon_levelup"; }
                else if (itemAction == LANVAREX.InventoryItemAction.Sell) { equipSendKey = "weapon_sell"; }
                else if (itemAction == LANVAREX.InventoryItemAction.Create) { equipSendKey = "weapon_create"; }
                break;
            case LANVAREX.InventoryType.ARMOR:
                if (itemAction == LANVAREX.InventoryItemAction.LevelUp) { equipSendKey = "armor_levelup"; }
                else if (itemAction == LANVAREX.InventoryItemAction.Sell) { equipSendKey = "armor_sell"; }
                else if (itemAction == LANVAREX.InventoryItemAction.Create) { equipSendKey = "armor_create"; }
                break;
            case LANVAREX.InventoryType.CARD:
                if (itemAction == LANVAREX.InventoryItemAction.LevelUp) { equipSendKey = "card_levelup"; }
                else if (itemAction == LANVAREX.InventoryItemAction.Sell) { equipSendKey = "card_sell"; }
                break;
        }

        return equipSendKey;

    }
    #endregion

    #region 인벤토리 장비 레벨업
    public void SetEquipmentLevelUpResult(string result)
    {
        // Kept as the raw server string inside the equipment_level_up object, which must already
        // exist when this runs.
        Singleton<NetworkTableData>.instance.equipment_level_up.success = result;
    }

    public bool GetEquipmentLevelUpResult()
    {
        // True only when the stored success string is exactly "1".
        return Singleton<NetworkTableData>.instance.equipment_level_up.success == "1" ? true : false;
    }
    #endregion

    #region 최대 인벤토리 수량 정보 가져오기 GetInventoryMaxSize()
    public int GetInventoryMinSize()
    {
        // Counts the real user_inven_list even during the tutorial, unlike GetInventoryItems and
        // GetInventoryItemLength.
        return Singleton<NetworkTableData>.instance.user_inven_list.Count;
    }
    public int GetInventoryMaxSize()
    {
        // While the TutorialAllClear pref holds 0, the fixed value 40 is returned and the server
        // value is not read.
        if (CustomPlayerPrefs.GetIntData(LANVAREX.TutorialKey.TutorialAllClear) == 0)
        {
            return 40;
        }
        else
        {
            // Convert.ToInt32 turns a null string into 0 and throws FormatException on text that
            // is not a number.
            return System.Convert.ToInt32(Singleton<NetworkTableData>.instance.resources.max_inven);
        }
    }
    #endregion

    #region 인벤토리 정보 가져오기 GetInventoryItems(), GetInventoryItem(), GetInventoryItemNumber(), GetInventoryItemLength()
    public List<NetworkPacketProtocol.CUserInvenList> GetInventoryItems()
    {
        // The tutorial list is used only when both hold: the tutorial is not all-cleared and the
        // weapon-upgrade save point has not been reached. Once either changes, the real list is
        // returned.
        if (CustomPlayerPrefs.GetIntData(LANVAREX.TutorialKey.TutorialAllClear) == 0 && !UnitySingleton<TutorialSavePointController>.instance.GetSavePointBool(LANVAREX.TutorialKey.Act05_TutorialWeaponUpgradeComplete))
        {
            // Both branches return the live list, so Add or Remove on the result changes the store
            // directly.
            return Singleton<NetworkTableData>.instance.tutorial_inven_list;
        }
        else
        {
            return Singleton<NetworkTableData>.instance.user_inven_list;
        }

    }

    /// <summary>
    /// Looks for the entry with the given inven_idx and reports true when that entry's index equals
    /// the armor_idx or card_idx of the in-use character. The loop keeps running after a match.
    /// </summary>
    public bool GetInventoryItemUsedCheck(string index)
    {
        bool result = false;
        for (int i = 0; i < Singleton<NetworkTableData>.instance.user_inven_list.Count; i++)
        {
            if (Singleton<NetworkTableData>.instance.user_inven_list[i].inven_idx == index)
            {
                NetworkPacketProtocol.CUserInvenList targetCharacter = Singleton<NetworkTableData>.instance.user_inven_list[i];

                // GetUseCharacter is called again for each comparison, and it must find a
                // character flagged in use, otherwise reading armor_idx fails.
                if (GetUseCharacter().armor_idx == targetCharacter.inven_idx || GetUseCharacter().card_idx == targetCharacter.inven_idx)
                {
                    //사용중인 캐릭터
                    result = true;
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Sums the amount strings of every stack with this item_id. Example: stacks with amounts "3"
    /// and "5" give 8; no match gives 0.
    /// </summary>
    public int GetInventoryItemNumber(string itemId)
    {
        try
        {
            // Matching stacks are collected first and summed in the second loop; the new list is
            // already empty, so the Clear call changes nothing.
            List<NetworkPacketProtocol.CUserInvenList> list = new List<NetworkPacketProtocol.CUserInvenList>();
            list.Clear();

            for (int i = 0; i < Singleton<NetworkTableData>.instance.user_inven_list.Count; i++)
            {
                if (Singleton<NetworkTableData>.instance.user_inven_list[i].item_id == itemId)
                {
                    list.Add(Singleton<NetworkTableData>.instance.user_inven_list[i]);
                }
            }

            int amount = 0;

            for (int i = 0; i < list.Count; i++)
            {
                // A non-numeric amount throws here, and the empty catch below turns the whole
                // result into 0 rather than a partial sum.
                amount = amount + System.Convert.ToInt32(list[i].amount);
            }

            return amount;
        }
        catch { }
        return 0;

    }

    /// <summary>
    /// True only when the entry with this inven_idx has a level at or above DataManager's
    /// skillCardMaxLevel and the star-grade upgrade command returns true. The command is executed
    /// as part of the check, so calling this has that side effect.
    /// </summary>
    public bool IsCardUpgradePossible(string itemIndex)
    {
        for (int i = 0; i < Singleton<NetworkTableData>.instance.user_inven_list.Count; i++)
        {
            NetworkPacketProtocol.CUserInvenList targetCharacter = Singleton<NetworkTableData>.instance.user_inven_list[i];
            if (targetCharacter != null)
            {
                if (targetCharacter.inven_idx == itemIndex)
                {
                    // Convert.ToInt32 on the level string; a non-numeric level throws out of this
                    // method, as there is no catch here.
                    if (System.Convert.ToInt32(targetCharacter.level) >= UnitySingleton<DataManager>.instance.skillCardMaxLevel)
                    {
                        if (Singleton<CommandManager>.instance.Excute(UIInventoryPanel.inventoryCardUpgradeStarGrade, itemIndex))
                        {
                            return true;
                        }
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Returns the first entry whose inven_idx equals the string exactly, or null when none matches
    /// or the list throws.
    /// </summary>
    public NetworkPacketProtocol.CUserInvenList GetInventoryItem(string index)
    {
        try
        {
            for (int i = 0; i < Singleton<NetworkTableData>.instance.user_inven_list.Count; i++)
            {
                if (Singleton<NetworkTableData>.instance.user_inven_list[i].inven_idx == index)
                {
                    NetworkPacketProtocol.CUserInvenList targetCharacter = Singleton<NetworkTableData>.instance.user_inven_list[i];
                    return targetCharacter;
                }
            }
            return null;
        }
        catch { }
        return null;
    }

    public NetworkPacketProtocol.CUserInvenList GetInventoryItem(int index)
    {
        try
        {
            // The number becomes its plain decimal string, so it only matches an inven_idx written
            // the same way; "7" matches 7, "07" does not.
            string inven_idx = index.ToString();

            for (int i = 0; i < Singleton<NetworkTableData>.instance.user_inven_list.Count; i++)
            {
                if (Singleton<NetworkTableData>.instance.user_inven_list[i].inven_idx == inven_idx)
                {
                    NetworkPacketProtocol.CUserInvenList targetCharacter = Singleton<NetworkTableData>.instance.user_inven_list[i];
                    return targetCharacter;
                }
            }
            return null;
        }
        catch { }
        return null;
    }

    /// <summary>
    /// Counts inventory entries that share a display name with the table row of itemID. The first
    /// pass finds any owned entry whose name matches, the second counts every entry with that name,
    /// so items with different ids but the same name are counted together.
    /// </summary>
    public int GetInventoryEquipCount(string itemID)
    {
        string name = string.Empty;

        for (int i = 0; i < Singleton<NetworkTableData>.instance.user_inven_list.Count; i++)
        {
            string itemType = Singleton<NetworkTableData>.instance.user_inven_list[i].inven_type;

            // Type "10" is looked up as a weapon, "11" as an armor and "12" as a skill card; every
            // lookup uses level "0". itemID is looked up in the same category as the entry it is
            // compared with.
            if (itemType == "10")
            {
                LANVAREX.TableWeapon temp = UnitySingleton<DataManager>.instance.GetWeaponInfo(Singleton<NetworkTableData>.instance.user_inven_list[i].item_id, "0");

                if (temp.name == UnitySingleton<DataManager>.instance.GetWeaponInfo(itemID, "0").name)
                {
                    name = temp.name;
                    break;
                }
            }
            else if (itemType == "11")
            {
                LANVAREX.TableArmor temp = UnitySingleton<DataManager>.instance.GetArmorInfo(Singleton<NetworkTableData>.instance.user_inven_list[i].item_id, "0");

                if (temp.name == UnitySingleton<DataManager>.instance.GetArmorInfo(itemID, "0").name)
                {
                    name = temp.name;
                    break;
                }
            }
            else if (itemType == "12")
            {
                LANVAREX.TableSkillCard temp = UnitySingleton<DataManager>.instance.GetSkillCardInfo(Singleton<NetworkTableData>.instance.user_inven_list[i].item_id, "0");

                if (temp.name == UnitySingleton<DataManager>.instance.GetSkillCardInfo(itemID, "0").name)
                {
                    name = temp.name;
                    break;
                }
            }
        }

        int count = 0;

        // No owned entry matched, or the matched name is empty; either way the count is 0 and the
        // second pass is skipped.
        if (name == string.Empty) { count = 0; }
        else
        {
            // Example: itemID names a weapon "A", and the inventory holds two weapons named "A"
            // under different item ids plus an armor named "B"; the first pass sets name to "A"
            // and this pass counts 2.
            for (int i = 0; i < Singleton<NetworkTableData>.instance.user_inven_list.Count; i++)
            {
                string itemType = Singleton<NetworkTableData>.instance.user_inven_list[i].inven_type;

                // Entries of any other inven_type keep this empty name, which never equals the
                // non-empty name found above.
                string temp_name = string.Empty;

                if (itemType == "10")
                {
                    temp_name = UnitySingleton<DataManager>.instance.GetWeaponInfo(Singleton<NetworkTableData>.instance.user_inven_list[i].item_id, "0").name;
                }
                else if (itemType == "11")
                {
                    temp_name = UnitySingleton<DataManager>.instance.GetArmorInfo(Singleton<NetworkTableData>.instance.user_inven_list[i].item_id, "0").name;
                }
                else if (itemType == "12")
                {
                    temp_name = UnitySingleton<DataManager>.instance.GetSkillCardInfo(Singleton<NetworkTableData>.instance.user_inven_list[i].item_id, "0").name;
                }

                if (name == temp_name)
                {
                    count++;
                }
            }
        }

        return count;
    }

    /// <summary>
    /// During the tutorial the result follows the tutorial prefs rather than any list: 1 by
    /// default, 2 with the armor flag, and 3 with the skill-card flag, which wins when both are
    /// set.
    /// </summary>
    public int GetInventoryItemLength()
    {
        int inventoryItems = 1;

        if (CustomPlayerPrefs.GetIntData(LANVAREX.TutorialKey.TutorialAllClear) == 0 && !UnitySingleton<TutorialSavePointController>.instance.GetSavePointBool(LANVAREX.TutorialKey.Act05_TutorialWeaponUpgradeComplete))
        {
            if (CustomPlayerPrefs.GetBoolData(LANVAREX.TutorialKey.tutorialArmor))
            {
                inventoryItems = 2;
            }
            if (CustomPlayerPrefs.GetBoolData(LANVAREX.TutorialKey.tutorialSkillCard))
            {
                inventoryItems = 3;
            }
        }
        else
        {
            // After the tutorial this is simply the size of the real inventory list.
            inventoryItems = Singleton<NetworkTableData>.instance.user_inven_list.Count;
        }

        return inventoryItems;
    }
    #endregion

    #region 인벤토리 아이템 갱신 SetInventoryItemRemove(), SetUserInvenListReSize(), SetUserInvenListAdd(), SetUserInvenListAddRange()
    /// <summary>
    /// Removes only the first entry with this inven_idx and stops; a missing index does nothing.
    /// </summary>
    public void SetInventoryItemRemove(string itemIdx)
    {
        for (int i = 0; i < Singleton<NetworkTableData>.instance.user_inven_list.Count; i++)
        {
            if (Singleton<NetworkTableData>.instance.user_inven_list[i].inven_idx == itemIdx)
            {
                Singleton<NetworkTableData>.instance.user_inven_list.RemoveAt(i);
                break;
            }
        }
    }

    public void SetUserInvenListReSize(NetworkPacketProtocol.CUserInvenList[] inventoryLists)
    {
        // A null or empty array keeps the old list, but CheckNewItem still runs below.
        if (inventoryLists != null && inventoryLists.Length > 0)
        {
            Singleton<NetworkTableData>.instance.user_inven_list.Clear();
            Singleton<NetworkTableData>.instance.user_inven_list.AddRange(inventoryLists);
        }
        // Runs after every resize so entries seen for the first time get their new-item prefs.
        CheckNewItem();
    }

    /// <summary>
    /// Null is ignored for the list, but CheckNewItem still runs.
    /// </summary>
    public void SetUserInvenListAdd(NetworkPacketProtocol.CUserInvenList inventoryList)
    {
        if (inventoryList != null)
        {
            Singleton<NetworkTableData>.instance.user_inven_list.Add(inventoryList);
        }
        CheckNewItem();
    }

    /// <summary>
    /// Appends without removing anything already there; CheckNewItem runs whether or not anything
    /// was added.
    /// </summary>
    public void SetUserInvenListAddRange(NetworkPacketProtocol.CUserInvenList[] inventoryLists)
    {
        if (inventoryLists != null && inventoryLists.Length > 0)
        {
            Singleton<NetworkTableData>.instance.user_inven_list.AddRange(inventoryLists);
        }
        CheckNewItem();
    }

    /// <summary>
    /// Marks entries not seen before as new. The "InventoryItem_&lt;inven_idx&gt;" bool works as
    /// the seen marker, so each index is marked once and repeat calls leave earlier marks alone.
    /// </summary>
    public void CheckNewItem()
    {
        for (int index = 0; index < Singleton<NetworkTableData>.instance.user_inven_list.Count; index++)
        {
            if (!CustomPlayerPrefs.GetBoolData("InventoryItem_" + Singleton<NetworkTableData>.instance.user_inven_list[index].inven_idx))
            {
                // The seen marker is written first, so later calls skip this entry even after its
                // new mark has been confirmed.
                CustomPlayerPrefs.SetBool("InventoryItem_" + Singleton<NetworkTableData>.instance.user_inven_list[index].inven_idx, true);
                CustomPlayerPrefs.SetIntData("InventoryItemNewMark_" + Singleton<NetworkTableData>.instance.user_inven_list[index].inven_idx, 1);// 신품 등록
                CustomPlayerPrefs.SetIntData("InventoryItemNewMarkConfirm_" + Singleton<NetworkTableData>.instance.user_inven_list[index].inven_idx, 0);// 신품 미확인
            }
        }
    }
    #endregion

    #region 캐릭터 부스터 정보 가져오기 SetCharacterBooster(), GetCharacterBooster()
    public void SetCharacterBooster(NetworkPacketProtocol.CCharacterBooster booster)
    {
        // Null is ignored, so the previous booster object stays.
        if (booster != null)
        {
            Singleton<NetworkTableData>.instance.char_booster_remain = booster;
        }
    }
    public NetworkPacketProtocol.CCharacterBooster GetCharacterBooster()
    {
        return Singleton<NetworkTableData>.instance.char_booster_remain;
    }
    #endregion

    #region 패키지 상품  SetFirstCash(), GetFirstCash()
    public void SetFirstCash(NetworkPacketProtocol.CFirstCash[] firstCashes)
    {
        // Appends without clearing, so each call adds to what earlier calls stored and the same
        // entries can appear more than once.
        if (firstCashes != null && firstCashes.Length > 0)
        {
            Singleton<NetworkTableData>.instance.first_cash_list.AddRange(firstCashes);
        }
    }
    public NetworkPacketProtocol.CFirstCash[] GetFirstCash()
    {
        return Singleton<NetworkTableData>.instance.first_cash_list.ToArray();
    }
    #endregion

    #region 친구 수락시 친구준 사람 리스트 SetFriendAcceptFriendFlag(), GetFriendAcceptFriendFlag()
    public void SetFriendAcceptFriendFlag(string flag)
    {
        // Stored as the raw server string with no conversion.
        Singleton<NetworkTableData>.instance.friend_accept_flag = flag;
    }

    public string GetFriendAcceptFriendFlag()
    {
        return Singleton<NetworkTableData>.instance.friend_accept_flag;
    }
    #endregion

    #region 친구 관련 함수 GetGainInviteFriendList(), GetHoldFriendList(), SetPushFriendList(), GetPushFriendList(), SetSearchFriendList(), GetSearchFriends(), SetFriendPrize()
    /// <summary>
    /// Returns a ToArray copy of user_request_friend_list, which SetRequestFriendList fills.
    /// </summary>
    public NetworkPacketProtocol.CFriendInfo[] GetGainInviteFriendList()
    {
        return Singleton<NetworkTableData>.instance.user_request_friend_list.ToArray();
    }

    public NetworkPacketProtocol.CFriendInfo[] GetHoldFriendList()
    {
        return Singleton<NetworkTableData>.instance.user_friend_list.ToArray();
    }

    public void SetPushFriendList(NetworkPacketProtocol.CFriend[] friendInfo)
    {
        // A null or empty array leaves the previous push list.
        if (friendInfo != null && friendInfo.Length > 0)
        {
            Singleton<NetworkTableData>.instance.user_friend_push.Clear();
            Singleton<NetworkTableData>.instance.user_friend_push.AddRange(friendInfo);
        }
    }

    public NetworkPacketProtocol.CFriend[] GetPushFriendList()
    {
        return Singleton<NetworkTableData>.instance.user_friend_push.ToArray();
    }

    public void SetSearchFriendList(NetworkPacketProtocol.CFriend[] friendInfo)
    {
        // Cleared before the check, so a search with no result empties the old results instead of
        // showing them again.
        Singleton<NetworkTableData>.instance.user_friend_search.Clear();
        if (friendInfo != null && friendInfo.Length > 0)
        {
            Singleton<NetworkTableData>.instance.user_friend_search.AddRange(friendInfo);
        }
    }

    public NetworkPacketProtocol.CFriend[] GetSearchFriends()
    {
        return Singleton<NetworkTableData>.instance.user_friend_search.ToArray();
    }

    public void SetFriendPrize(NetworkPacketProtocol.CUserFriendPrize[] friendPrize)
    {
        // A null or empty array leaves the previous prize list.
        if (friendPrize != null && friendPrize.Length > 0)
        {
            Singleton<NetworkTableData>.instance.user_friend_prize.Clear();
            Singleton<NetworkTableData>.instance.user_friend_prize.AddRange(friendPrize);
        }
    }

    public void SetFriendRequest(string setFriendRequest)
    {
        Singleton<NetworkTableData>.instance.friend_request = setFriendRequest;
    }

    public string GetFriendRequest()
    {
        return Singleton<NetworkTableData>.instance.friend_request;
    }

    /// <summary>
    /// Either branch clears the list first, so null or empty input leaves it empty.
    /// </summary>
    public void SetRequestFriendList(NetworkPacketProtocol.CFriendInfo[] friendInfo)
    {
        if (friendInfo != null && friendInfo.Length > 0)
        {
            Singleton<NetworkTableData>.instance.user_request_friend_list.Clear();
            Singleton<NetworkTableData>.instance.user_request_friend_list.AddRange(friendInfo);
        }
        else
        {
            Singleton<NetworkTableData>.instance.user_request_friend_list.Clear();
        }
    }

    public void SetFriendList(NetworkPacketProtocol.CFriendInfo[] friendInfo)
    {
        // A null or empty array keeps the previous friend list, unlike SetRequestFriendList.
        if (friendInfo != null && friendInfo.Length > 0)
        {
            Singleton<NetworkTableData>.instance.user_friend_list.Clear();
            Singleton<NetworkTableData>.instance.user_friend_list.AddRange(friendInfo);
        }
    }

    public void RemoveFriendIndex(string friendIndex)
    {
        // Does nothing when the list is null or empty; otherwise it walks the list and calls
        // RemoveAt at each index whose friend_idx matches.
        if (Singleton<NetworkTableData>.instance.user_friend_list != null && Singleton<NetworkTableData>.instance.user_friend_list.Count > 0)
        {
            for (int i = 0; i < Singleton<NetworkTableData>.instance.user_friend_list.Count; i++)
            {
                if (Singleton<NetworkTableData>.instance.user_friend_list[i].friend_idx == friendIndex)
                {
                    Singleton<NetworkTableData>.instance.user_friend_list.RemoveAt(i);
                }
            }
        }
    }

    public void SetFriendAccept(NetworkPacketProtocol.CFriendAccept friendAccepts)
    {
        // After a non-null call the list holds only this one accept object.
        if (friendAccepts != null)
        {
            Singleton<NetworkTableData>.instance.user_friend_accept.Clear();
            Singleton<NetworkTableData>.instance.user_friend_accept.Add(friendAccepts);
        }
    }
    #endregion

    #region 유저가 사용중인 캐릭터 정보 GetCharacterEquipingWeapon(), GetCharacterEquipingArmor(), GetCharacterEquipingSkillCard(), GetUseCharacterCount(), GetUserUsedCharacter()
    /// <summary>
    /// Chain: owned character by id, its weapon_idx, the inventory entry for that index, then the
    /// table row for that item_id at that level. The character must be owned and the index must
    /// point to an existing entry, otherwise a null is dereferenced.
    /// </summary>
    public LANVAREX.TableWeapon GetCharacterEquipingWeapon(int characterId)
    {
        NetworkPacketProtocol.CUserInvenList weaponInven = GetInventoryItem(GetUserUsedCharacter(characterId).weapon_idx);

        LANVAREX.TableWeapon weapon = UnitySingleton<DataManager>.instance.GetWeaponInfo(weaponInven.item_id, weaponInven.level);

        return weapon;
    }

    /// <summary>
    /// Same chain as the weapon lookup, through armor_idx and GetArmorInfo.
    /// </summary>
    public LANVAREX.TableArmor GetCharacterEquipingArmor(int characterId)
    {
        NetworkPacketProtocol.CUserInvenList armorInven = GetInventoryItem(GetUserUsedCharacter(characterId).armor_idx);

        LANVAREX.TableArmor armor = UnitySingleton<DataManager>.instance.GetArmorInfo(armorInven.item_id, armorInven.level);

        return armor;
    }

    /// <summary>
    /// Same chain as the weapon lookup, through card_idx and GetSkillCardInfo.
    /// </summary>
    public LANVAREX.TableSkillCard GetCharacterEquipingSkillCard(int characterId)
    {
        NetworkPacketProtocol.CUserInvenList skillCardInven = GetInventoryItem(GetUserUsedCharacter(characterId).card_idx);

        LANVAREX.TableSkillCard skillCard = UnitySingleton<DataManager>.instance.GetSkillCardInfo(skillCardInven.item_id, skillCardInven.level);

        return skillCard;
    }

    public int GetTakeCharacterLength()
    {
        return Singleton<NetworkTableData>.instance.user_char_list.Count;
    }

    /// <summary>
    /// Matches with Contains, so the first char_id whose text includes the digits of characterId is
    /// returned; null when none does.
    /// </summary>
    public NetworkPacketProtocol.CUserCharList GetUserUsedCharacter(int characterId)
    {
        string id = characterId.ToString();

        for (int i = 0; i < Singleton<NetworkTableData>.instance.user_char_list.Count; i++)
        {
            if (Singleton<NetworkTableData>.instance.user_char_list[i].char_id.Contains(id))
            {
                return Singleton<NetworkTableData>.instance.user_char_list[i];
            }
        }

        return null;
    }

    /// <summary>
    /// Same substring match as above, but it scans the whole list and only reports whether any
    /// character matched.
    /// </summary>
    public bool GetUserCharacterCheck(string characterId)
    {
        bool resultFlag = false;

        for (int i = 0; i < Singleton<NetworkTableData>.instance.user_char_list.Count; i++)
        {
            if (Singleton<NetworkTableData>.instance.user_char_list[i].char_id.Contains(characterId))
            {
                resultFlag = true;
            }
        }

        return resultFlag;
    }

    /// <summary>
    /// The enum name is compared with the name GetCharacterEnglishName gives for each char_id. A
    /// char_id outside the four mapped ids gives an empty name and never matches.
    /// </summary>
    public NetworkPacketProtocol.CUserCharList GetUserUsedCharacter(LANVAREX.PlayerCharacterType playerType)
    {
        string playerName = UtilManager.EnumToString<LANVAREX.PlayerCharacterType>(playerType);

        for (int i = 0; i < Singleton<NetworkTableData>.instance.user_char_list.Count; i++)
        {
            if (GetCharacterEnglishName(Singleton<NetworkTableData>.instance.user_char_list[i].char_id) == playerName)
            {
                return Singleton<NetworkTableData>.instance.user_char_list[i];
            }
        }

        return null;
    }

    /// <summary>
    /// Maps the four listed character ids to fixed names; any other id, including null, gives an
    /// empty string.
    /// </summary>
    public string GetCharacterEnglishName(string characterId)
    {
        string resultEng = string.Empty;

        switch (characterId)
        {
            case "3010001": resultEng = "joun"; break;
            case "3020001": resultEng = "kuwan"; break;
            case "3030001": resultEng = "jangbi"; break;
            case "3040001": resultEng = "chosun"; break;
        }

        return resultEng;
    }

    /// <summary>
    /// Integer twin of the string overload, with the same four ids and the same empty-string result
    /// for any other.
    /// </summary>
    public string GetCharacterEnglishName(int characterId)
    {
        string resultEng = string.Empty;

        switch (characterId)
        {
            case 3010001: resultEng = "joun"; break;
            case 3020001: resultEng = "kuwan"; break;
            case 3030001: resultEng = "jangbi"; break;
            case 3040001: resultEng = "chosun"; break;
        }

        return resultEng;
    }

    public string GetCharacterHanName(string characterId)
    {
        string resultKr = string.Empty;

        // Convert.ToInt32 throws FormatException on a non-numeric id; a null id becomes 0, which
        // matches no case.
        int selectCharacterSrr = System.Convert.ToInt32(characterId);
        // Each case compares with the numeric value of a PlayerCharacterType member and fetches
        // localized text; an id matching none returns an empty string.
        switch (selectCharacterSrr)
        {
            case (int)(LANVAREX.PlayerCharacterType.CHARACTER_01):  //조운
                resultKr = UnitySingleton<DataManager>.instance.GetText((int)LANVAREX.LocaleType.Common_Joun);
                break;

            case (int)(LANVAREX.PlayerCharacterType.CHARACTER_02):  //관우
                resultKr = UnitySingleton<DataManager>.instance.GetText((int)LANVAREX.LocaleType.Common_Kuwan);
                break;

            case (int)(LANVAREX.PlayerCharacterType.CHARACTER_03):  //장비
                resultKr = UnitySingleton<DataManager>.instance.GetText((int)LANVAREX.LocaleType.Common_Jangbi);
                break;

            case (int)(LANVAREX.PlayerCharacterType.CHARACTER_04):  //조선
                resultKr = UnitySingleton<DataManager>.instance.GetText((int)LANVAREX.LocaleType.Common_Chosun);
                break;
        }

        return resultKr;
    }


    public List<NetworkPacketProtocol.CUserCharList> GetRemainderUserCharacter(int index)
    {
        // NoUseCharacters is a shared list in the store that is cleared on every call, so the list
        // returned to an earlier caller is overwritten by the next call.
        Singleton<NetworkTableData>.instance.NoUseCharacters.Clear();

        // index is a position in user_char_list; a value out of range throws
        // ArgumentOutOfRangeException before anything is added.
        NetworkPacketProtocol.CUserCharList selectedCharacter = Singleton<NetworkTableData>.instance.user_char_list[index];

        for (int i = 0; i < Singleton<NetworkTableData>.instance.user_char_list.Count; i++)
        {
            // Every character whose char_id differs from the selected one is kept, in list order.
            if (Singleton<NetworkTableData>.instance.user_char_list[i].char_id != selectedCharacter.char_id)
            {
                Singleton<NetworkTableData>.instance.NoUseCharacters.Add(Singleton<NetworkTableData>.instance.user_char_list[i]);
            }
        }

        return Singleton<NetworkTableData>.instance.NoUseCharacters;
    }

    public int GetUseCharacterCount()
    {
        // Same value as GetTakeCharacterLength: the number of owned characters.
        int inspectorCount = Singleton<NetworkTableData>.instance.user_char_list.Count;
        return inspectorCount;
    }
    #endregion

    #region 유저가 가지고 있는 캐릭터 리스트 갱신 SetUserCharacterListReSize()
    public void SetUserCharacterListReSize(NetworkPacketProtocol.CUserCharList[] characterLists)
    {
        // A null or empty array keeps the previous character list.
        if (characterLists != null && characterLists.Length > 0)
        {
            Singleton<NetworkTableData>.instance.user_char_list.Clear();
            Singleton<NetworkTableData>.instance.user_char_list.AddRange(characterLists);
        }
    }
    #endregion

    #region 유저가 가지고 있는 캐릭터 리스트 중 사용중인 캐릭터 GetUseCharacter()
    /// <summary>
    /// Returns the first character with use_chk exactly "1", or null when none is flagged.
    /// </summary>
    public NetworkPacketProtocol.CUserCharList GetUseCharacter()
    {
        int inspectorCount = Singleton<NetworkTableData>.instance.user_char_list.Count;

        for (int i = 0; i < inspectorCount; i++)
        {
            if (Singleton<NetworkTableData>.instance.user_char_list[i].use_chk == "1")
            {
                return Singleton<NetworkTableData>.instance.user_char_list[i];
            }
        }
        return null;
    }

    public List<NetworkPacketProtocol.CUserCharList> GetAllUseCharacter()
    {
        // Returns the live list, so changes made by the caller land in the store.
        return Singleton<NetworkTableData>.instance.user_char_list;
    }
    #endregion

    #region 유저가 가지고 있는 캐릭터 리스트 중 사용중인 캐릭터 GetUseCharacter()
    /// <summary>
    /// Exact string equality, unlike the int overload, which matches by substring.
    /// </summary>
    public NetworkPacketProtocol.CUserCharList GetUserUsedCharacter(string characterId)
    {
        for (int i = 0; i < Singleton<NetworkTableData>.instance.user_char_list.Count; i++)
        {
            if (Singleton<NetworkTableData>.instance.user_char_list[i].char_id == characterId)
            {
                return Singleton<NetworkTableData>.instance.user_char_list[i];
            }
        }

        return null;
    }
    #endregion

    #region 로비 메세지 박스 관련 GetMessageCount(), GetNewMessage()
    public string GetMessageCount()
    {
        // Only an empty string is mapped to "0"; a null msg_count is returned as null.
        return Singleton<NetworkTableData>.instance.msg_count == string.Empty ? "0" : Singleton<NetworkTableData>.instance.msg_count;
    }

    public string GetNewMessage()
    {
        return Singleton<NetworkTableData>.instance.new_msg;
    }

    public List<NetworkPacketProtocol.CMessageList> GetMessages()
    {
        return Singleton<NetworkTableData>.instance.msg_list;
    }

    public void SetMessageItemRemove(string itemIdx)
    {
        // Removes the first message with this msg_idx only.
        for (int i = 0; i < Singleton<NetworkTableData>.instance.msg_list.Count; i++)
        {
            if (Singleton<NetworkTableData>.instance.msg_list[i].msg_idx == itemIdx)
            {
                Singleton<NetworkTableData>.instance.msg_list.RemoveAt(i);
                break;
            }
        }
    }

    /// <summary>
    /// Removes every message whose msg_idx is in itemIdx. After a removal, i-- makes the loop
    /// recheck the same position, which now holds the next message. Example: [a,b,c] with ids [a,b]
    /// removes a, rechecks position 0 (now b), removes it, and keeps c.
    /// </summary>
    public void SetMessageItemRemove(string[] itemIdx)
    {
        for (int i = 0; i < Singleton<NetworkTableData>.instance.msg_list.Count; i++)
        {
            for (int j = 0; j < itemIdx.Length; j++)
            {
                if (Singleton<NetworkTableData>.instance.msg_list[i].msg_idx == itemIdx[j])
                {
                    Singleton<NetworkTableData>.instance.msg_list.RemoveAt(i);
                    i--;
                    break;
                }
            }
        }
    }

    public void SetMessageListClear()
    {
        Singleton<NetworkTableData>.instance.msg_list.Clear();
    }

    public void SetMessageListReSize(NetworkPacketProtocol.CMessageList[] messageLists)
    {
        // A null or empty array keeps the old messages; SetMessageListClear is the way to empty
        // the list.
        if (messageLists != null && messageLists.Length > 0)
        {
            Singleton<NetworkTableData>.instance.msg_list.Clear();
            Singleton<NetworkTableData>.instance.msg_list.AddRange(messageLists);
        }
    }

    public void SetMessageListAdd(NetworkPacketProtocol.CMessageList messageList)
    {
        // Appends at the end and ignores null.
        if (messageList != null)
        {
            Singleton<NetworkTableData>.instance.msg_list.Add(messageList);
        }
    }
    #endregion

    #region 국가 분류 표 GetCountryName()
    public string GetCountryName(int flagNumber)
    {
        string contryFlag = string.Empty;

        // Maps a country number to a region by fixed ranges: 1..45, 47..78, 80..117, 119..154 and
        // 155..156. Numbers in the gaps (46, 79, 118), above 156 or at most 0 give an empty
        // string. Example: 71 falls in 47..78 and gives "AsiaPacific".
        if (flagNumber > 0 && flagNumber <= 45)
        {
            //아프리카, 중동, 인도
            contryFlag = "Africa & TheMiddleEast & India";
        }
        else if (flagNumber >= 47 && flagNumber <= 78)
        {
            //아시아 태평양
            contryFlag = "AsiaPacific";
        }
        else if (flagNumber >= 80 && flagNumber <= 117)
        {
            //유럽
            contryFlag = "Europe";
        }
        else if (flagNumber >= 119 && flagNumber <= 154)
        {
            //라티아메리카 & 카리브해 연안
            contryFlag = "LatinAmerica & Caribbean";
        }
        else if (flagNumber >= 155 && flagNumber <= 156)
        {
            //미국 & 캐나다
            contryFlag = "TheUnitedStates & Canada";
        }
        return contryFlag;
    }

    public string GetCountryName(string flagNumber)
    {
        string contryFlag = string.Empty;


        // int.Parse throws FormatException on non-numeric text and ArgumentNullException on null,
        // before any range is checked; the range table itself matches the int overload.
        int conuntryNumber = int.Parse(flagNumber);

        if (conuntryNumber > 0 && conuntryNumber <= 45)
        {
            //아프리카, 중동, 인도
            contryFlag = "Africa & TheMiddleEast & India";
        }
        else if (conuntryNumber >= 47 && conuntryNumber <= 78)
        {
            //아시아 태평양
            contryFlag = "AsiaPacific";
        }
        else if (conuntryNumber >= 80 && conuntryNumber <= 117)
        {
            //유럽
            contryFlag = "Europe";
        }
        else if (conuntryNumber >= 119 && conuntryNumber <= 154)
        {
            //라티아메리카 & 카리브해 연안
            contryFlag = "LatinAmerica & Caribbean";
        }
        else if (conuntryNumber >= 155 && conuntryNumber <= 156)
        {
            //미국 & 캐나다
            contryFlag = "TheUnitedStates & Canada";
        }
        return contryFlag;
    }
    #endregion

    #region 클리어한 스테이지 리스트 가져오기 GetClearStageList()
    public List<NetworkPacketProtocol.CStageList> GetClearStageList()
    {
        return Singleton<NetworkTableData>.instance.stage_list;
    }
    #endregion

    #region 시용자 정보 갱신 SetUserInfoReSize()
    public void SetUserInfoReSize(NetworkPacketProtocol.CUserInfo[] userInfos)
    {
        // A null or empty array changes nothing, including the country prefs and tutorial state.
        if (userInfos != null && userInfos.Length > 0)
        {
            Singleton<NetworkTableData>.instance.user_info.Clear();
            Singleton<NetworkTableData>.instance.user_info.AddRange(userInfos);

            try
            {
                // The confirm flag is written before parsing, and the catch writes it again, so it
                // ends true either way.
                CustomPlayerPrefs.SetBool(LANVAREX.DataKey.SelectedContryConfirm, true);
                // Only the first user's country is used; a non-numeric or null value jumps to the
                // catch.
                int snsCountryId = int.Parse(userInfos[0].country);
                string snsSelectCountry = GetCountryName(snsCountryId);
                CustomPlayerPrefs.SetStringData(LANVAREX.DataKey.SelectedContry, snsSelectCountry);
                CustomPlayerPrefs.SetStringData(LANVAREX.DataKey.SelectedContryFlag, userInfos[0].country);
                
            }
            catch
            {
                // Fallback when parsing or any pref write throws: fixed region text and fixed flag
                // value are stored instead.
                CustomPlayerPrefs.SetBool(LANVAREX.DataKey.SelectedContryConfirm, true);
                CustomPlayerPrefs.SetStringData(LANVAREX.DataKey.SelectedContry, "AsiaPacific");
                CustomPlayerPrefs.SetStringData(LANVAREX.DataKey.SelectedContryFlag, "71");
            }

            // The tutorial string of the first user is copied into the store through the singleton
            // instance.
            UnitySingleton<NetworkTableHelper>.instance.SetTutorialClear(userInfos[0].tutorial);
        }
    }
    #endregion

    #region 클리어한 스테이지 갱신 SetStageListReSize()
    public void SetStageListReSize(NetworkPacketProtocol.CStageList[] stageLists)
    {
        // A null or empty array keeps the previous stage list.
        if (stageLists != null && stageLists.Length > 0)
        {
            Singleton<NetworkTableData>.instance.stage_list.Clear();
            Singleton<NetworkTableData>.instance.stage_list.AddRange(stageLists);
        }
    }
    #endregion

    #region 멀티플레이 결과 리스트 갱신 SetEndQuestReSize() GetEndQuestList()
    public void SetEndQuestReSize(NetworkPacketProtocol.CUserEndQuest[] endQuestInfo)
    {
        // No null check: the list is cleared first, and an empty array leaves it empty.
        Singleton<NetworkTableData>.instance.user_end_quest.Clear();
        Singleton<NetworkTableData>.instance.user_end_quest.AddRange(endQuestInfo);
    }

    public List<NetworkPacketProtocol.CUserEndQuest> GetEndQuestList()
    {
        return Singleton<NetworkTableData>.instance.user_end_quest;
    }
    #endregion

    #region 오늘의 퀘스트 갱신 SetTodayQuest(), GetTodayQuest()
    public void SetTodayQuest(NetworkPacketProtocol.CTodayQuest[] todayQuest)
    {
        // A null or empty array keeps the previous quests.
        if (todayQuest != null && todayQuest.Length > 0)
        {
            Singleton<NetworkTableData>.instance.todayQuest_list.Clear();
            Singleton<NetworkTableData>.instance.todayQuest_list.AddRange(todayQuest);
        }
    }
    public NetworkPacketProtocol.CTodayQuest[] GetTodayQuest()
    {
        return Singleton<NetworkTableData>.instance.todayQuest_list.ToArray();
    }
    #endregion

    #region 오늘 퀘스트 달성률 보상 갱신 SetTodayQuestCompleteBonus(), GetTodayQuestCompleteBonus()
    public void SetTodayQuestCompleteBonus(NetworkPacketProtocol.CTodayQuestCompleteBonus todayQuest)
    {
        // Null is ignored and the previous bonus object stays.
        if (todayQuest != null)
        {
            Singleton<NetworkTableData>.instance.todayQuest_bonus = todayQuest;
        }
    }

    public NetworkPacketProtocol.CTodayQuestCompleteBonus GetTodayQuestCompleteBonus()
    {
        return Singleton<NetworkTableData>.instance.todayQuest_bonus;
    }
    #endregion

    #region 출석체크 갱신 SetAttendanceReSize()
    public void SetAttendanceReSize(NetworkPacketProtocol.CAttendanceReward[] attendanceReward)
    {
        // A null or empty array keeps the previous reward list.
        if (attendanceReward != null && attendanceReward.Length > 0)
        {
            Singleton<NetworkTableData>.instance.reward_list.Clear();
            Singleton<NetworkTableData>.instance.reward_list.AddRange(attendanceReward);
        }
    }
    #endregion

    #region 로비 서버 점검 팝업창 SetFreeContentsTime(), GetFreeContentsTimes()
    public void SetFreeContentsTime(NetworkPacketProtocol.CFreeContentsTime[] freeContentsTimes)
    {
        // A null or empty array keeps the previous entries.
        if (freeContentsTimes != null && freeContentsTimes.Length > 0)
        {
            for(int index = 0; index < freeContentsTimes.Length; index++)
            {
                // Entries whose remain_time is exactly "0" are swapped for new default-built
                // objects. The swap writes into the caller's array, so the caller sees the
                // replaced slots as well.
                if((freeContentsTimes[index].remain_time == "0"))
                {
                    freeContentsTimes[index] = new NetworkPacketProtocol.CFreeContentsTime();
                }
            }
            // The whole stored list is then replaced by the edited array.
            Singleton<NetworkTableData>.instance.free_contents_time.Clear();
            Singleton<NetworkTableData>.instance.free_contents_time.AddRange(freeContentsTimes);
        }
    }

    public NetworkPacketProtocol.CFreeContentsTime[] GetFreeContentsTimes()
    {
        return Singleton<NetworkTableData>.instance.free_contents_time.ToArray();
    }
    #endregion

    #region 출석체크 GetAttendanceRewardDayConfirm(), GetAttendanceRewardConfirm(), GetAttendanceReward()
    public string GetAttendanceRewardDayConfirm()
    {
        // Returns the raw day_count string set by SetDayCount.
        return Singleton<NetworkTableData>.instance.day_count;
    }

    public string GetAttendanceRewardConfirm()
    {
        // Returns the raw day_prize string set by SetDayPrize.
        return Singleton<NetworkTableData>.instance.day_prize;
    }

    public NetworkPacketProtocol.CAttendanceReward[] GetAttendanceReward()
    {
        return Singleton<NetworkTableData>.instance.reward_list.ToArray();
    }
    #endregion

    #region 게임 재화 관련 GetGoods(), SetGoodsFlush()
    public NetworkPacketProtocol.CGoodsResources GetGoods()
    {
        // Returns the live resources object, so field writes by the caller change the store.
        return Singleton<NetworkTableData>.instance.resources;
    }

    public void SetGoodsFlush(NetworkPacketProtocol.CGoodsResources goods)
    {
        // The packet object replaces the stored one whole; SetMarketGoodsFlush instead copies
        // fields into whatever object is stored.
        Singleton<NetworkTableData>.instance.resources = goods;

        // int.Parse throws on null or non-numeric coin values, after the new object is already
        // stored and before the lobby is updated.
        int coin = int.Parse(Singleton<NetworkTableData>.instance.resources.coin);
        int plus_coin = int.Parse(Singleton<NetworkTableData>.instance.resources.plus_coin);
        // The lobby shows coin and plus_coin as one total. Example: coin "3" and plus_coin "2"
        // give "5".
        int total_manduTotal = coin + plus_coin;

        // Runs in any UI state, unlike the market path, so LobbyController must be usable whenever
        // this is called.
        Singleton<LobbyController>.instance.SetGoodsFlushInfo(Singleton<NetworkTableData>.instance.resources.money, Singleton<NetworkTableData>.instance.resources.cash, 
            total_manduTotal.ToString(), Singleton<NetworkTableData>.instance.resources.up_stone, Singleton<NetworkTableData>.instance.resources.clear_ticket);
    }

    public void SetMarketGoodsFlush(NetworkPacketProtocol.CMarketResources marketGoods)
    {
        // Copies each field into the existing resources object, so a field the market packet does
        // not carry keeps its old value. The stored object must already exist.
        Singleton<NetworkTableData>.instance.resources.coin = marketGoods.coin;
        Singleton<NetworkTableData>.instance.resources.cash = marketGoods.cash;
        Singleton<NetworkTableData>.instance.resources.coin_charge_time = marketGoods.coin_charge_time;
        Singleton<NetworkTableData>.instance.resources.db_time = marketGoods.db_time;
        Singleton<NetworkTableData>.instance.resources.max_coin = marketGoods.max_coin;
        Singleton<NetworkTableData>.instance.resources.max_inven = marketGoods.max_inven;
        Singleton<NetworkTableData>.instance.resources.money = marketGoods.money;
        Singleton<NetworkTableData>.instance.resources.plus_coin = marketGoods.plus_coin;
        Singleton<NetworkTableData>.instance.resources.up_stone = marketGoods.up_stone;
        Singleton<NetworkTableData>.instance.resources.clear_ticket = marketGoods.clear_ticket;

        // The lobby display is refreshed only in the lobby or stage-select state; in other states
        // only the stored values change.
        if (UnitySingleton<UIStateManager>.instance.GETCurrentState() == UIStateManager.UI_STATE.STATE_LOBBY ||
            UnitySingleton<UIStateManager>.instance.GETCurrentState() == UIStateManager.UI_STATE.STATE_STAGESELECT)
        {
            int coin = int.Parse(Singleton<NetworkTableData>.instance.resources.coin);
            int plus_coin = int.Parse(Singleton<NetworkTableData>.instance.resources.plus_coin);
            int total_manduTotal = coin + plus_coin;

            Singleton<LobbyController>.instance.SetGoodsFlushInfo(Singleton<NetworkTableData>.instance.resources.money, Singleton<NetworkTableData>.instance.resources.cash, 
                total_manduTotal.ToString(), Singleton<NetworkTableData>.instance.resources.up_stone, Singleton<NetworkTableData>.instance.resources.clear_ticket);

            // Once the combined total reaches 6 the goods panel's timer is stopped. Example: coin
            // "4" and plus_coin "2" give 6, so StopManduTimer runs if the panel exists.
            if (total_manduTotal >= 6)
            {
                if (Singleton<LobbyController>.instance.GETGoodsPanel != null)
                {
                    Singleton<LobbyController>.instance.GETGoodsPanel.StopManduTimer();
                }
            }
        }
    }
    #endregion

    #region 새로운 메시지 갯수 SetNewMessage()
    public void SetNewMessage(string newMsg)
    {
        // Raw string stored as sent; GetNewMessage returns it unchanged.
        Singleton<NetworkTableData>.instance.new_msg = newMsg;
    }
    #endregion

    #region 출첵 갱신 SetDayCount(), SetDayPrize()
    public void SetDayCount(string dayCount)
    {
        // SetDayCount and SetDayPrize store raw strings read back by the attendance getters.
        Singleton<NetworkTableData>.instance.day_count = dayCount;
    }

    public void SetDayPrize(string dayPrize)
    {
        Singleton<NetworkTableData>.instance.day_prize = dayPrize;
    }
    #endregion

    #region 스테이지 결과 갱신 SetStageStartData(), SetStageEndData()
    public void SetStageStartData(NetworkPacketProtocol.CStageStart stageStart)
    {
        // Stores the start packet as given, null included; GetStartStage returns the same object.
        Singleton<NetworkTableData>.instance.stage_start = stageStart;
    }

    public void SetStageEndData(NetworkPacketProtocol.CStageEnd stageEnd)
    {
        // Stored as given, null included; GetStageEndData reads it back.
        Singleton<NetworkTableData>.instance.stage_end = stageEnd;
    }
    #endregion

    #region 무한 스테이지 결과 갱신 SetInfinityStageStartData(), SetInfinityStageEndData()
    public void SetInfinityStageStartData(NetworkPacketProtocol.CInfinityStageStart stageStart)
    {
        // The infinity-stage setters follow the same pattern, read back by GetInfinityStartStage
        // and GetInfinityStageEndData.
        Singleton<NetworkTableData>.instance.infinity_stage_start = stageStart;
    }

    public void SetInfinityStageEndData(NetworkPacketProtocol.CInfinityStageEnd stageEnd)
    {
        Singleton<NetworkTableData>.instance.infinity_stage_end = stageEnd;
    }
    #endregion

    #region 이벤트 던전 결과 갱신 SetEventStageStartData(), GetEventDungeonStartStage(), SetEventStageEndData(), GetEventDungeonEndStage(), SetEventDungeonDayPrize(), GetEventDungeonDayPrize()
    public void SetEventStageStartData(NetworkPacketProtocol.CEventDungeonStart stageStart)
    {
        // The event-dungeon setters store packet objects as given, null included, and each has a
        // matching getter that returns the same object.
        Singleton<NetworkTableData>.instance.eventDungeon_stage_start = stageStart;
    }

    public NetworkPacketProtocol.CEventDungeonStart GetEventDungeonStartStage()
    {
        return Singleton<NetworkTableData>.instance.eventDungeon_stage_start;
    }

    public void SetEventStageEndData(NetworkPacketProtocol.CEventDungeonEnd stageEnd)
    {
        Singleton<NetworkTableData>.instance.eventDungeon_stage_end = stageEnd;
    }

    public NetworkPacketProtocol.CEventDungeonEnd GetEventDungeonEndStage()
    {
        return Singleton<NetworkTableData>.instance.eventDungeon_stage_end;
    }


    public void SetEventDungeonDayPrize(NetworkPacketProtocol.CEventDungeonDayPrize dayPrize)
    {
        Singleton<NetworkTableData>.instance.eventDungeon_day_prize =  dayPrize;
    }

    public NetworkPacketProtocol.CEventDungeonDayPrize GetEventDungeonDayPrize()
    {
        return Singleton<NetworkTableData>.instance.eventDungeon_day_prize;
    }

    public void SetEventDungeonGameCount(string count)
    {
        // Raw count string, stored without parsing.
        Singleton<NetworkTableData>.instance.game_count = count;
    }

    public string GetEventDungeonGameCount()
    {
        return Singleton<NetworkTableData>.instance.game_count;
    }


    public void SetEventDayCount(NetworkPacketProtocol.CEventDungeonDayCount eventDungeonDayCount)
    {
        Singleton<NetworkTableData>.instance.eventDungeon_day_count = eventDungeonDayCount;
    }

    public NetworkPacketProtocol.CEventDungeonDayCount GetEventDungeonDayCount()
    {
        return Singleton<NetworkTableData>.instance.eventDungeon_day_count;
    }

    #endregion

    #region 오늘의 던전 SetDayDungeon(), GetDayDungeon()
    public void SetDayDungeon(NetworkPacketProtocol.CDayDungeon[] dayDungeons)
    {
        // Cleared before the check, so null or empty input leaves no dungeons listed.
        Singleton<NetworkTableData>.instance.day_dungeon_list.Clear();
        if (dayDungeons != null && dayDungeons.Length > 0)
        {
            Singleton<NetworkTableData>.instance.day_dungeon_list.AddRange(dayDungeons);
        }
    }

    public NetworkPacketProtocol.CDayDungeon[] GetDayDungeon()
    {
        return Singleton<NetworkTableData>.instance.day_dungeon_list.ToArray();
    }
    #endregion

    #region 보스레이드 시간 정보 SetBossDungeonTime(), GetBossDungeonTime()
    public void SetBossDungeonTime(NetworkPacketProtocol.CBossDungeonTime[] bossDungeonTimes)
    {
        // Cleared first as well, so a null or empty reply empties the stored times.
        Singleton<NetworkTableData>.instance.boss_dungeon_time_list.Clear();
        if (bossDungeonTimes != null && bossDungeonTimes.Length > 0)
        {
            Singleton<NetworkTableData>.instance.boss_dungeon_time_list.AddRange(bossDungeonTimes);
        }
    }

    public NetworkPacketProtocol.CBossDungeonTime[] GetBossDungeonTime()
    {
        return Singleton<NetworkTableData>.instance.boss_dungeon_time_list.ToArray();
    }
    #endregion

    #region 스테이지 전용 랭킹 SetFriendRankingInfo(), SetMyRankingInfo()
    public void SetFriendRankingInfo(NetworkPacketProtocol.CStageFriendRankingInfo[] friendRankingInfo)
    {
        // A null or empty array keeps the previous ranking list.
        if(friendRankingInfo != null && friendRankingInfo.Length > 0)
        {
            Singleton<NetworkTableData>.instance.stage_ranking.Clear();
            Singleton<NetworkTableData>.instance.stage_ranking.AddRange(friendRankingInfo);
        }
    }

    public void SetMyRankingInfo(NetworkPacketProtocol.CStageFriendRankingInfo friendRankingInfo)
    {
        // Null clears the stored ranking; otherwise the new object replaces it.
        if(friendRankingInfo != null)
        {
            Singleton<NetworkTableData>.instance.my_ranking = null;
            Singleton<NetworkTableData>.instance.my_ranking = friendRankingInfo;
        }
        else
        {
            Singleton<NetworkTableData>.instance.my_ranking = null;
        }
    }
    #endregion

    #region 무한 스테이지 전용 랭킹 SetInfinityRankingInfo(), SetInfinityMyRankingInfo(), SetInfinityRankingScoreInfo(), GetInfinityRankingInfo(), GetInfinityMyRankingInfo(), GetInfinityMyRankingScoreInfo()
    public void SetInfinityRankingInfo(NetworkPacketProtocol.CInfinityStageRankingInfo[] infinityRankingInfo)
    {
        // Both branches clear, so null or empty input leaves the ranking empty.
        if (infinityRankingInfo != null && infinityRankingInfo.Length > 0)
        {
            Singleton<NetworkTableData>.instance.infinity_ranking.Clear();
            Singleton<NetworkTableData>.instance.infinity_ranking.AddRange(infinityRankingInfo);
        }
        else
        {
            Singleton<NetworkTableData>.instance.infinity_ranking.Clear();
        }
    }

    public void SetInfinityMyRankingInfo(NetworkPacketProtocol.CInfinityStageRankingInfo myInfinityRankingInfo)
    {
        // Stores the argument as it is; null clears the stored ranking.
        if (myInfinityRankingInfo != null)
        {
            Singleton<NetworkTableData>.instance.my_infinity_ranking = myInfinityRankingInfo;
        }
        else
        {
            Singleton<NetworkTableData>.instance.my_infinity_ranking = null;
        }
    }

    public void SetInfinityRankingScoreInfo(NetworkPacketProtocol.CInfinityStageRankingScoreInfo myInfinityRankingScore)
    {
        // Same as above for the score object: a non-null value replaces it, null clears it.
        if (myInfinityRankingScore != null)
        {
            Singleton<NetworkTableData>.instance.infinity_ranking_score = myInfinityRankingScore;
        }
        else
        {
            Singleton<NetworkTableData>.instance.infinity_ranking_score = null;
        }
    }

    public List<NetworkPacketProtocol.CInfinityStageRankingInfo> GetInfinityRankingInfo()
    {
        // Live list, shared with the store.
        return Singleton<NetworkTableData>.instance.infinity_ranking;
    }

    public NetworkPacketProtocol.CInfinityStageRankingInfo GetInfinityMyRankingInfo()
    {
        return Singleton<NetworkTableData>.instance.my_infinity_ranking;
    }

    public NetworkPacketProtocol.CInfinityStageRankingScoreInfo GetInfinityMyRankingScoreInfo()
    {
        return Singleton<NetworkTableData>.instance.infinity_ranking_score;
    }
    #endregion

    #region 매인 랭킹 GetFriendrankingInfo(), GetMyRankingInfo()
    public List<NetworkPacketProtocol.CStageFriendRankingInfo> GetFriendrankingInfo()
    {
        // Live list filled by SetFriendRankingInfo; it keeps old entries when the last packet was
        // empty.
        return Singleton<NetworkTableData>.instance.stage_ranking;
    }

    public NetworkPacketProtocol.CStageFriendRankingInfo GetMyRankingInfo()
    {
        // May be null when the last SetMyRankingInfo call passed null.
        return Singleton<NetworkTableData>.instance.my_ranking;
    }
    #endregion

    #region 스테이지 관련 결과값 갱신 GetStartStage(), GetStageEndData()
    public NetworkPacketProtocol.CStageStart GetStartStage()
    {
        // These getters return the stored packet objects, or null when nothing has been stored
        // yet.
        return Singleton<NetworkTableData>.instance.stage_start;
    }

    public NetworkPacketProtocol.CStageEnd GetStageEndData()
    {
        return Singleton<NetworkTableData>.instance.stage_end;
    }

    public NetworkPacketProtocol.CInfinityStageStart GetInfinityStartStage()
    {
        return Singleton<NetworkTableData>.instance.infinity_stage_start;
    }

    public NetworkPacketProtocol.CInfinityStageEnd GetInfinityStageEndData()
    {
        return Singleton<NetworkTableData>.instance.infinity_stage_end;
    }
    #endregion

    #region 튜토리얼 로비 인벤토리 GetTutorialItem(), SetUserTutorialInvenListReSize(), SetUserTutorialInvenAdd()
    public NetworkPacketProtocol.CUserInvenList GetTutorialItem(string type)
    {
        // Returns the first tutorial entry whose inven_type equals type exactly, or null when none
        // does.
        for (int i = 0; i < Singleton<NetworkTableData>.instance.tutorial_inven_list.Count; i++)
        {
            if (Singleton<NetworkTableData>.instance.tutorial_inven_list[i].inven_type == type)
            {
                return Singleton<NetworkTableData>.instance.tutorial_inven_list[i];
            }
        }

        return null;
    }

    public void SetUserTutorialInvenListReSize(NetworkPacketProtocol.CUserInvenList[] inventoryLists)
    {
        // A null or empty array keeps the previous tutorial inventory.
        if (inventoryLists != null && inventoryLists.Length > 0)
        {
            Singleton<NetworkTableData>.instance.tutorial_inven_list.Clear();
            Singleton<NetworkTableData>.instance.tutorial_inven_list.AddRange(inventoryLists);
        }
    }

    public void SetUserTutorialInvenAdd(NetworkPacketProtocol.CUserInvenList inventoryList)
    {
        // Appends to the tutorial list; unlike SetUserInvenListAdd it does not run CheckNewItem.
        if (inventoryList != null)
        {
            Singleton<NetworkTableData>.instance.tutorial_inven_list.Add(inventoryList);
        }
    }
    public void SetTutorialClear(string tutorial)
    {
        // Raw tutorial string; SetUserInfoReSize also writes it from the first user record.
        Singleton<NetworkTableData>.instance.tutorial = tutorial;
    }

    public string GetTutorialClear()
    {
        return Singleton<NetworkTableData>.instance.tutorial;
    }
    #endregion

    #region 부스터 로그 SetBoosterLog(), GetBoosterLog()
    public void SetBoosterLog(NetworkPacketProtocol.CBoosterLog[] boosterLog)
    {
        // No null check: the list is cleared first, and an empty array leaves it empty.
        Singleton<NetworkTableData>.instance.booster_log.Clear();
        Singleton<NetworkTableData>.instance.booster_log.AddRange(boosterLog);
    }

    public NetworkPacketProtocol.CBoosterLog[] GetBoosterLog()
    {
        // ToArray copy; the log objects themselves are shared.
        return Singleton<NetworkTableData>.instance.booster_log.ToArray();
    }
    #endregion

    #region 프리 부스터 및 메시지 부스터  SetFreeBoosterLog(), GetFreeBoosterLog(), SetMsgBoosterLog(), GetMsgBoosterLog()
    public void SetFreeBoosterLog(NetworkPacketProtocol.CBoosterLog boosterLog)
    {
        // The free and message booster logs are single objects, replaced whole and returned as
        // stored.
        Singleton<NetworkTableData>.instance.free_booster_log = boosterLog;
    }

    public NetworkPacketProtocol.CBoosterLog GetFreeBoosterLog()
    {
        return Singleton<NetworkTableData>.instance.free_booster_log;
    }

    public void SetMsgBoosterLog(NetworkPacketProtocol.CBoosterLog boosterLog)
    {
        Singleton<NetworkTableData>.instance.msg_booster_log = boosterLog;
    }

    public NetworkPacketProtocol.CBoosterLog GetMsgBoosterLog()
    {
        return Singleton<NetworkTableData>.instance.msg_booster_log;
    }
    #endregion
    #region sns 정보  SetSnsInfo()
    public void SetSnsInfo(NetworkPacketProtocol.CUserSns snsInfo)
    {
        // Null is ignored and the previous SNS object stays.
        if (snsInfo != null)
        {
            Singleton<NetworkTableData>.instance.user_sns = snsInfo;
        }
    }
    #endregion

    #region 승급의 조각 판로 월정액 SetJewelPerMonth(), GetJewelPerMonthPossible(), GetJewelPerMonthRemainDay()
    /// <summary>
    /// The two-argument form sets the prize flag and the remaining days; the one-argument form
    /// updates only the days and keeps the prize flag.
    /// </summary>
    public void SetJewelPerMonth(string prize, string remainDay)
    {
        Singleton<NetworkTableData>.instance.month_prize = prize;
        Singleton<NetworkTableData>.instance.month_remain_day = remainDay;
    }

    public void SetJewelPerMonth(string remainDay)
    {
        Singleton<NetworkTableData>.instance.month_remain_day = remainDay;
    }


    public bool GetJewelPerMonthPossible()
    {
        // True only when month_prize is exactly "1".
        return Singleton<NetworkTableData>.instance.month_prize == "1" ? true : false;
    }

    public string GetJewelPerMonthRemainDay()
    {
        return Singleton<NetworkTableData>.instance.month_remain_day;
    }
    #endregion


    #region 디비 인증번호 정보  SetDeivceOtp()
    public void SetDeivceOtp(NetworkPacketProtocol.CUserDeviceChange deviceChangeInfo)
    {
        // Null is ignored, so the previous device_change object stays.
        if (deviceChangeInfo != null)
        {
            Singleton<NetworkTableData>.instance.device_change = deviceChangeInfo;
        }
    }
    public string GetDeviceOtp()
    {
        // device_change must have been set first, otherwise reading tb_otp fails on null.
        return Singleton<NetworkTableData>.instance.device_change.tb_otp;
    }
    #endregion

    #region 스킬카드 업그레이드 정보 GetSkillCardUpgradeInfo()
    public LANVAREX.TableSkillCardUpgrade GetSkillCardUpgradeInfo(string itemID)
    {
        // The row is looked up by item id in DataManager's upgrade table.
        LANVAREX.TableSkillCardUpgrade skillcardInfo = UnitySingleton<DataManager>.instance.GetSkillCardUpgradeInfo(itemID);

        // The row is returned only when beforeID is neither "0" nor empty; otherwise the default
        // value of the row type is returned.
        if (skillcardInfo.beforeID != "0" && skillcardInfo.beforeID != string.Empty)
        {
            return skillcardInfo;
        }
        return default(LANVAREX.TableSkillCardUpgrade);
    }
    #endregion

    #region 네트워크 패셋 전송된 데이터 전송용 정보 GetCreateEquipmentEquipResult, GetCreateEquipmentResult
    /// <summary>
    /// Despite the name, this property both reads and writes create_equip_list in the store.
    /// </summary>
    public NetworkPacketProtocol.CUserInvenList GetCreateEquipmentEquipResult
    {
        get
        {
            return Singleton<NetworkTableData>.instance.create_equip_list;
        }
        set
        {
            Singleton<NetworkTableData>.instance.create_equip_list = value;
        }
    }
    /// <summary>
    /// Reads and writes card_evol_msg_list in the store.
    /// </summary>
    public NetworkPacketProtocol.CMessageList GetCreateEquipmentResult
    {
        get
        {
            return Singleton<NetworkTableData>.instance.card_evol_msg_list;
        }
        set
        {
            Singleton<NetworkTableData>.instance.card_evol_msg_list = value;
        }
    }
    #endregion
    #region 인벤토리 키값 클래스 타입 선언 및 보조 함수
    /// <summary>
    /// Returns the live dictionary from the last stack search; its contents change on the next
    /// search.
    /// </summary>
    public Dictionary<int, int> GETInventoryItemIdxTable
    {
        get
        {
            return invenItemIdxInfoTable;
        }
        private set
        {
        }
    }
    /// <summary>
    /// True once SetCreateEquipmentStuffs has finished a pass since the last request.
    /// </summary>
    public bool IsStuffListCalcComplete
    {
        get
        {
            return isResult;
        }
    }
    /// <summary>
    /// Read-only view of isStuffPlusThumResult: true while a request's workflow is running.
    /// </summary>
    public bool IsStuffPlusThumResultComplete
    {
        get
        {
            return isStuffPlusThumResult;
        }
    }
    /// <summary>
    /// Picks, for each requested item id, the first stack in inventory order whose amount meets the
    /// required amount. Example: id 500 needing 10 with stacks idx 7 (4), idx 9 (12) and idx 11
    /// (15) records only 9→12; idx 11 is skipped because item 500 is already recorded.
    /// </summary>
    private void SetCreateEquipmentStuffs(int[] itemIds, int[] itemMaxs)
    {
        invenItemIdxInfoTable.Clear();
        invenItemIDInfoTable.Clear();
        // GetInventoryItems is read again on each access, so during the tutorial this walks
        // tutorial_inven_list.
        for (int inspector = 0; inspector < GetInventoryItems().Count; inspector++)
        {
            for (int sub = 0; sub < itemIds.Length; sub++)
            {
                // Both values are parsed for every pair of stack and requested id; a non-numeric
                // amount or id throws out of the method before isResult is set.
                int invenStuffAmount = System.Convert.ToInt32(GetInventoryItems()[inspector].amount);
                int invenStuffItemId = System.Convert.ToInt32(GetInventoryItems()[inspector].item_id);
                if (invenStuffItemId == itemIds[sub] && invenStuffAmount >= itemMaxs[sub])
                {
                    bool checkHaving = false;
                    // Each recorded key is an inven_idx, looked up again in user_inven_list to
                    // compare item ids, so a second stack of an already chosen item is not added.
                    foreach (int inspectorKey in invenItemIdxInfoTable.Keys)
                    {
                        if (GetInventoryItems()[inspector].item_id == GetInventoryItem(inspectorKey).item_id)
                        {
                            checkHaving = true;
                        }
                    }
                    if (checkHaving == false)
                    {
                        invenItemIDInfoTable.Add(invenStuffItemId);
                        // Dictionary.Add uses the inven_idx as key; it cannot collide here because
                        // each stack is visited once per id.
                        invenItemIdxInfoTable.Add(System.Convert.ToInt32(GetInventoryItems()[inspector].inven_idx), System.Convert.ToInt32(GetInventoryItems()[inspector].amount));
                    }
                }
            }
        }
        // Set after both loops, so a reader sees true only once the table is complete.
        isResult = true;
    }

    /// <summary>
    /// Entry point: requires itemMaxs to be at least as long as itemIds and the ids to be distinct.
    /// The result arrives asynchronously, so callers poll IsStuffPlusThumResultComplete, or
    /// IsStuffListCalcComplete, and then read GETInventoryItemIdxTable.
    /// </summary>
    public void GetCreateEquipmentItemIndexs(int[] itemIds, int[] itemMaxs)
    {
        // isResult drops to false and the running flag rises, both before any refresh has
        // happened.
        isResult = false;
        isStuffPlusThumResult = true;
        invenStuffCalcInfoTable.Clear();
        invenStuffcalcTable.Clear();
        itemIdList.Clear();
        itemMaxList.Clear();
        itemIdList.AddRange(itemIds);
        itemMaxList.AddRange(itemMaxs);

        for (int inspectorItem = 0; inspectorItem < itemIdList.Count; inspectorItem++)
        {
            // Builds the id to required-amount map that the leftover stack records copy from.
            invenStuffcalcTable.Add(itemIdList[inspectorItem], itemMaxList[inspectorItem]);
        }
        // Asks the lobby panel to refresh the inventory and passes InventoryListFirstFlushComplete
        // as the action to run when that refresh completes.
        Singleton<CommandManager>.instance.Excute(UILobbyPanelNew.lobbyPanelInventoryListFlush, new System.Action(InventoryListFirstFlushComplete));
    }

    private void InventoryListFirstFlushComplete()
    {
        // First search on the freshly refreshed inventory.
        SetCreateEquipmentStuffs(itemIdList.ToArray(), itemMaxList.ToArray());
        // When every requested id got a stack, the counts are equal and the workflow ends at once.
        // Otherwise the remaining stacks of the missing ids are grouped for merging.
        if (itemIdList.Count != invenItemIdxInfoTable.Count)
        {
            for (int sub = 0; sub < GetInventoryItems().Count; sub++)
            {
                int thumStuffId = System.Convert.ToInt32(GetInventoryItems()[sub].item_id);
                int thumStuffIdx = System.Convert.ToInt32(GetInventoryItems()[sub].inven_idx);
                int thumStuffAmount = System.Convert.ToInt32(GetInventoryItems()[sub].amount);
                // A stack joins a group only if its item id has no chosen stack and its own index
                // was not chosen.
                if (invenItemIDInfoTable.Contains(thumStuffId) == false & invenItemIdxInfoTable.ContainsKey(thumStuffIdx) == false)
                {
                    // Example: id 500 needs 10, and its stacks idx 7 (4) and idx 8 (6) fall short,
                    // so group 500 becomes [(7,4,10),(8,6,10)].
                    for (int thumCnt = 0; thumCnt < itemIdList.Count; thumCnt++)
                    {
                        if (itemIdList[thumCnt] == thumStuffId)
                        {
                            if (invenStuffCalcInfoTable.ContainsKey(thumStuffId) == true)
                            {
                                invenStuffCalcInfoTable[thumStuffId].Add(new remainderStuffInfo(thumStuffIdx, thumStuffAmount, invenStuffcalcTable[thumStuffId]));
                            }
                            else
                            {
                                invenStuffCalcInfoTable.Add(thumStuffId, new List<remainderStuffInfo>());
                                invenStuffCalcInfoTable[thumStuffId].Add(new remainderStuffInfo(thumStuffIdx, thumStuffAmount, invenStuffcalcTable[thumStuffId]));
                            }
                        }
                    }
                }
            }
            // Started by method name, so the string must match the method name exactly; renaming
            // InventoryStuffPlus without updating it makes the call fail at run time.
            StartCoroutine("InventoryStuffPlus");
        }
        else
        {
            // Nothing to merge, so the running flag drops without a second refresh.
            isStuffPlusThumResult = false;
        }
    }

    private void InventoryListFlushComplete()
    {
        // Final search after the merges and the second refresh; the running flag drops only after
        // this search.
        SetCreateEquipmentStuffs(itemIdList.ToArray(), itemMaxList.ToArray());
        isStuffPlusThumResult = false;
    }

    /// <summary>
    /// Works through the groups one at a time. The foreach only changes the lists stored as values,
    /// never the dictionary's keys, so the iteration stays valid.
    /// </summary>
    IEnumerator InventoryStuffPlus()
    {
        foreach (int stuffInfoKey in invenStuffCalcInfoTable.Keys)
        {
            isStuffPlusResult = false;
            if (invenStuffCalcInfoTable[stuffInfoKey].Count >= 2)
            {
                // Stored before the request so the callbacks know which group they belong to.
                stuffKey = stuffInfoKey;
                // Sends a merge of the group's first and second stacks; position 0 stays in the
                // list and is paired with the next stack in the follow-up requests.
                Singleton<NetworkTableController>.instance.UserInventoryStuffPlus(invenStuffCalcInfoTable[stuffInfoKey][0].itemIndex.ToString(),
                                                                                invenStuffCalcInfoTable[stuffInfoKey][1].itemIndex.ToString(),
                                                                                InventoryStuffPlusCallBack);
                // The second stack is dropped from the local group at once, without waiting for
                // the reply.
                invenStuffCalcInfoTable[stuffKey].RemoveAt(1);
            }
            else
            {
                // For a group with fewer than two stacks, no request is sent, so the group is
                // finished at once.
                isStuffPlusResult = true;
            }
            // Waits each frame until a callback, or the short-group branch, marks the group
            // finished; only then does the next group begin. Example: stacks [A,B,C] send (A,B),
            // then (A,C), then finish.
            while (!isStuffPlusResult)
            {
                yield return null;
            }
        }
        // Once all groups are done, the inventory is refreshed again, and
        // InventoryListFlushComplete runs after that refresh.
        Singleton<CommandManager>.instance.Excute(UILobbyPanelNew.lobbyPanelInventoryListFlush, new System.Action(InventoryListFlushComplete));
    }

    /// <summary>
    /// Only a reply containing RET_OK continues merging this group. On any other reply the group is
    /// marked finished, and InventoryStuffPlus moves on.
    /// </summary>
    void InventoryStuffPlusCallBack(string ret_code, string data)
    {
        // A substring check, so any reply code that contains RET_OK counts as success.
        if (ret_code.Contains("RET_OK"))
        {
            // The current group key is passed as the coroutine's argument; starting by name only
            // allows this single argument.
            StartCoroutine("InventoryStuffThumPlus", stuffKey);
        }
        else
        {
            isStuffPlusResult = true;
        }
    }

    /// <summary>
    /// The stuffKey parameter hides the field of the same name, so inside this method the group
    /// comes from the argument, which the callers fill from the field.
    /// </summary>
    IEnumerator InventoryStuffThumPlus(int stuffKey = 0)
    {
        if (invenStuffCalcInfoTable[stuffKey].Count >= 2)
        {
            // Sends the next pair, position 0 with the new position 1;
            // InventoryStuffThumPlusCallBack handles the reply.
            Singleton<NetworkTableController>.instance.UserInventoryStuffPlus(invenStuffCalcInfoTable[stuffKey][0].itemIndex.ToString(),
                                                                                invenStuffCalcInfoTable[stuffKey][1].itemIndex.ToString(),
                                                                                InventoryStuffThumPlusCallBack);
            invenStuffCalcInfoTable[stuffKey].RemoveAt(1);
        }
        else
        {
            // Stops the coroutines started by this name, including this one, and the group is
            // marked finished.
            StopCoroutine("InventoryStuffThumPlus");
            isStuffPlusResult = true;
        }
        // Ends one frame after sending or finishing; the chain continues through the callback, not
        // through this loop.
        yield return null;
    }

    /// <summary>
    /// Continues the merge chain for the group in stuffKey. The group is marked finished on a
    /// RET_OK reply when fewer than two stacks remain, and on any other reply.
    /// </summary>
    void InventoryStuffThumPlusCallBack(string ret_code, string data)
    {
        // Runs in the frame the reply arrives and reads the field stuffKey, which still holds the
        // current group because InventoryStuffPlus is waiting.
        if (ret_code.Contains("RET_OK"))
        {
            // Removals happen when each request is sent, so this count already excludes the pair
            // just merged.
            if (invenStuffCalcInfoTable[stuffKey].Count >= 2)
            {
                StartCoroutine("InventoryStuffThumPlus", stuffKey);
            }
            else
            {
                // No pair left, so any coroutine of this name is stopped and the waiting loop is
                // released.
                StopCoroutine("InventoryStuffThumPlus");
                isStuffPlusResult = true;
            }
        }
        else
        {
            isStuffPlusResult = true;
        }
    }
    #endregion
}
