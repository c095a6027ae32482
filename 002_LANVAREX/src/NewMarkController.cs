/*
 * Tracks "new" badges for the inventory, quest and postbox buttons and persists their state in
 * CustomPlayerPrefs under keys built from the format strings below. Each inventory item has three
 * keys, indexed by inven_idx. An item is pending while its confirm int is 0 and its new-mark int
 * is 1, and a pending item lights the badge only when its item bool is true.
 * OpenInventoryPanelNewMark recomputes the shared inventoryNew flag from those keys.
 * CloseInventoryPanelNewMark turns such items into confirmed ones, so a later Open no longer
 * counts them. NewMark only shows or hides the New child on buttons held by LobbyController.
 */
using UnityEngine;
using System.Collections.Generic;
using LANVAREX;
using NetworkPacketProtocol;

public class NewMarkController : UnitySingleton<NewMarkController>
{
    #region NewMarkType
    public enum NewMarkType
    {
        INVENTORY,
        QUEST,
        POSTBOX
    }

    #region NewMark Inventory Info
    public struct NewMarkInventoryInfo
    {
        /// <summary>
        /// Each {0} below is filled with an item's inven_idx; for example, index 7 gives
        /// InventoryItem_7. InventoryNew is the single flag for the whole inventory badge.
        /// </summary>
        static public readonly string InventoryNew = "inventoryNew";
        static public readonly string InventoryItemNewMarkConfirm = "InventoryItemNewMarkConfirm_{0}";
        static public readonly string InventoryItemNewMark = "InventoryItemNewMark_{0}";
        static public readonly string InventoryItem = "InventoryItem_{0}";
    }
    #endregion

    #region Skill NewMark Info
    public struct NewMarkSkillInfo
    {
        /// <summary>
        /// Filled with the character id and then the level, so each level of a character gets its
        /// own pair of keys.
        /// </summary>
        static public readonly string SkillSealOffKey = "Skill_{0}_{1}";
        static public readonly string SkillSealOffConfirmKey = "SkillConfirm_{0}_{1}";
    }
    #endregion
    #endregion

    protected override void AwakeInit()
    {
        base.AwakeInit();
    }
    
    protected override void Init()
    {
        base.Init();
    }

    #region NewMark Method
    /// <summary>
    /// Writes the bool only for the three recognised badge keys and silently ignores any other key.
    /// All three branches make the same write; the checks only filter which keys are accepted.
    /// </summary>
    public void SetNewMarkKey(string newMarkKey, bool netMarkActivate)
    {
        if (newMarkKey == NewMarkInventoryInfo.InventoryNew)
        {
            CustomPlayerPrefs.SetBool(newMarkKey, netMarkActivate);
        }
        else if (newMarkKey == DataKey.QuestNew)
        {
            CustomPlayerPrefs.SetBool(newMarkKey, netMarkActivate);
        }
        else if (newMarkKey == DataKey.MsgNew)
        {
            CustomPlayerPrefs.SetBool(newMarkKey, netMarkActivate);
        }
    }

    /// <summary>
    /// Sets active the direct child named New under the chosen button. It needs the lobby panel
    /// (for inventory and quest) or the goods panel (for postbox) cached in LobbyController, and
    /// the child must exist, because each result is dereferenced without a check. This changes only
    /// what is shown; the stored flags are written elsewhere.
    /// </summary>
    public void NewMark(NewMarkType markType, bool isActivate)
    {
        switch (markType)
        {
            case NewMarkType.INVENTORY:
                Singleton<LobbyController>.instance.GETLobbyPanel.inventoryButton.transform.FindChild("New").gameObject.SetActive(isActivate);
                break;
            case NewMarkType.POSTBOX:
                Singleton<LobbyController>.instance.GETGoodsPanel.messageButton.transform.FindChild("New").gameObject.SetActive(isActivate);
                break;
            case NewMarkType.QUEST:
                Singleton<LobbyController>.instance.GETLobbyPanel.qeustButton.transform.FindChild("New").gameObject.SetActive(isActivate);
                break;
        }
    }

    /// <summary>
    /// Leaves inventoryNew true when at least one pending item has its item bool set, and false
    /// otherwise. A pending item whose bool is false but whose item key exists has all three of its
    /// keys deleted.
    /// </summary>
    public void OpenInventoryPanelNewMark()
    {
        bool isWeapon_Item_Active = false;

        List<CUserInvenList> itemList = UnitySingleton<NetworkTableHelper>.instance.GetInventoryItems();
        for (int i = 0; i < itemList.Count; i++)
        {
            if ((CustomPlayerPrefs.GetIntData(string.Format(
                NewMarkInventoryInfo.InventoryItemNewMarkConfirm, itemList[i].inven_idx)) == 0) &&
                (CustomPlayerPrefs.GetIntData(string.Format(
                NewMarkInventoryInfo.InventoryItemNewMark, itemList[i].inven_idx)) == 1))
            {
                if (CustomPlayerPrefs.GetBoolData(string.Format(
                    NewMarkInventoryInfo.InventoryItem, itemList[i].inven_idx)))
                {
                    CustomPlayerPrefs.SetBool(
                        NewMarkInventoryInfo.InventoryNew, true);
                    isWeapon_Item_Active = true;
                }
                else
                {
                    // Deleting the three keys for this index means the item is no longer pending
                    // on later passes.
                    if (CustomPlayerPrefs.FindContainsKey(2, string.Format(
                        NewMarkInventoryInfo.InventoryItem, itemList[i].inven_idx)))
                    {
                        CustomPlayerPrefs.DeleteRegistKey(
                            string.Format(NewMarkInventoryInfo.InventoryItem, itemList[i].inven_idx));
                        CustomPlayerPrefs.DeleteRegistKey(
                            string.Format(NewMarkInventoryInfo.InventoryItemNewMark, itemList[i].inven_idx));
                        CustomPlayerPrefs.DeleteRegistKey(
                            string.Format(NewMarkInventoryInfo.InventoryItemNewMarkConfirm, itemList[i].inven_idx));
                    }

                    // Earlier items may have set the badge true; that state is kept here, and the
                    // check below clears it when none did.
                    CustomPlayerPrefs.SetBool(
                        NewMarkInventoryInfo.InventoryNew, isWeapon_Item_Active);
                }
            }
        }

        // Covers an empty inventory and the case with no pending items, where the loop never wrote
        // the flag.
        if (!isWeapon_Item_Active)
        {
            CustomPlayerPrefs.SetBool(NewMarkInventoryInfo.InventoryNew, false);
        }
    }

    /// <summary>
    /// Example: index 7 with confirm 0, new-mark 1 and item bool true ends with confirm 1 and
    /// new-mark 0, so OpenInventoryPanelNewMark skips it afterwards. Pending items whose bool is
    /// false but whose item key exists lose all three keys.
    /// </summary>
    public void CloseInventoryPanelNewMark()
    {
        List<CUserInvenList> itemList = UnitySingleton<NetworkTableHelper>.instance.GetInventoryItems();
        for (int i = 0; i < itemList.Count; i++)
        {
            if ((CustomPlayerPrefs.GetIntData(string.Format(
                NewMarkInventoryInfo.InventoryItemNewMarkConfirm, itemList[i].inven_idx)) == 0) &&
                (CustomPlayerPrefs.GetIntData(string.Format(
                NewMarkInventoryInfo.InventoryItemNewMark, itemList[i].inven_idx)) == 1))
            {
                if (CustomPlayerPrefs.GetBoolData(string.Format(
                    NewMarkInventoryInfo.InventoryItem, itemList[i].inven_idx)))
                {
                    CustomPlayerPrefs.SetIntData(
                        string.Format(NewMarkInventoryInfo.InventoryItemNewMarkConfirm,
                        itemList[i].inven_idx), 1);
                    CustomPlayerPrefs.SetIntData(
                        string.Format(NewMarkInventoryInfo.InventoryItemNewMark,
                        itemList[i].inven_idx), 0);
                }
                else if (CustomPlayerPrefs.FindContainsKey(2, string.Format(
                    NewMarkInventoryInfo.InventoryItem, itemList[i].inven_idx)))
                {
                    CustomPlayerPrefs.DeleteRegistKey(
                        string.Format(NewMarkInventoryInfo.InventoryItem, itemList[i].inven_idx));
                    CustomPlayerPrefs.DeleteRegistKey(
                        string.Format(NewMarkInventoryInfo.InventoryItemNewMarkConfirm, itemList[i].inven_idx));
                    CustomPlayerPrefs.DeleteRegistKey(
                        string.Format(NewMarkInventoryInfo.InventoryItemNewMark, itemList[i].inven_idx));
                }
            }
        }
        // Cleared regardless of what the loop found, including for pending items left untouched
        // because their item key was absent.
        CustomPlayerPrefs.SetBool(NewMarkInventoryInfo.InventoryNew, false);
    }

    /// <summary>
    /// Sets both the seal-off key and its confirm key to true for this character and level. For
    /// example, level 5 writes Skill_&lt;id&gt;_5 and SkillConfirm_&lt;id&gt;_5.
    /// </summary>
    public void CloseSkillPanelNewMark(string characterID, int characterLevel)
    {
        string newMarkKey = string.Format(NewMarkSkillInfo.SkillSealOffKey, characterID, characterLevel);
        CustomPlayerPrefs.SetBool(newMarkKey, true);

        string confirmKey = string.Format(NewMarkSkillInfo.SkillSealOffConfirmKey, characterID, characterLevel);
        CustomPlayerPrefs.SetBool(confirmKey, true);
    }
    #endregion

    protected override void OnDestroy()
    {
        base.OnDestroy();
    }
}
