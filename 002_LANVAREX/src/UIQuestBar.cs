/*
 * One row of the quest list, whose reward button claims a completed quest from the server.
 * SetQuestCompleteRewardItem stores the quest ID and enables the button. A click sends the claim,
 * and the callback either marks the quest complete in local prefs and greys the row, or shows an
 * error popup. When the server reports no ended quests after a successful claim, all locally
 * stored quest progress is wiped and rebuilt from the quest table.
 */
using UnityEngine;
using System.Collections.Generic;
using LANVAREX;

public class UIQuestBar : MonoBehaviour
{
    /// 항목 제목을 표시하기 위한 것.
    public UILabel questName;
    /// 항목의 상대를 표시하기위한 것 ex) 완료시 보상 획득.
    public UILabel questRewardState;
    /// 항목의 설명. 
    public UILabel questInfo;
    /// 항목의 보상정보. ex) 500G
    public UILabel questRewardValue;

    /// 항목 왼쪽 끝을 표시하는 이미지.
    public UISprite questLT;
    /// 항목이 뒤로 무엇을 표시할것인지. 활성 비활성
    public UISprite questBG;
    /// 항목의 보상 이미지(Icon)을 표시하기위한 변수.
    public UISprite questRewardItem;
    public UISprite questRewardButtonType;

    private int questID;

    /// <summary>
    /// Each getter returns its field; the comparison uses Unity's null check, so a destroyed widget
    /// comes back as a real null.
    /// </summary>
    public UISprite GETQuestLT { get { return questLT != null ? questLT : null; } }
    public UISprite GETQuestBG { get { return questBG != null ? questBG : null; } }
    public UILabel GETQuestName { get { return questName != null ? questName : null; } }
    public UILabel GETQuestRewardState { get { return questRewardState != null ? questRewardState : null; } }
    public UILabel GETQuestRewardTextInfo { get { return questInfo != null ? questInfo : null; } }
    public UISprite GETQuestRewardButtonType { get { return questRewardButtonType != null ? questRewardButtonType : null; } }
    public UISprite GETQuestRewardSprite { get { return questRewardItem != null ? questRewardItem : null; } }
    public UILabel GETQuestRewardValue { get { return questRewardValue != null ? questRewardValue : null; } }

    public void SetQuestCompleteRewardItem(int questId)
    {
        questID = questId;
        // The button stays clickable until a successful claim, or FlushQuestReward, turns the
        // collider off.
        GETQuestRewardButtonType.GetComponent<BoxCollider>().enabled = true;
        UIEventListener.Get(GETQuestRewardButtonType.gameObject).onClick = GetQuestCompleteReward;
    }

    void GetQuestCompleteReward(GameObject go)
    {
        NetworkTableController.instance.UserQuestPrize(questID.ToString(), GetQuestCompleteRewardCallBack);
    }

    /// <summary>
    /// Popup button handler that takes no action of its own.
    /// </summary>
    void RewardGetYes(GameObject go)
    {
    }

    void GetQuestCompleteRewardCallBack(string ret_code, string data)
    {
        // Substring match on the result code.
        if (ret_code.Contains("RET_OK"))
        {
            GETQuestRewardButtonType.GetComponent<BoxCollider>().enabled = false;
            // With the collider off and the listener removed, this row sends no further claims.
            UIEventListener.ReleaseListener(GETQuestRewardButtonType.gameObject);
            PopupController.instance.ShowPopup(POPUP_BUTTON_TYPE.SINGLE, RewardGetYes, null, 0, 13000111, string.Empty, string.Empty);

            CustomPlayerPrefs.DeleteRegistKey(string.Format(DataKey.QuestCompleteObtainedItem, questID));

            // Marks the quest complete locally before the reset check below; if that reset runs,
            // this entry is deleted again along with every other quest key.
            CustomPlayerPrefs.SetIntData(string.Format(DataKey.QuestCompleteID, questID), questID);
            FlushQuestReward();

            // No ended quests remain on the server's list, so local quest progress restarts from
            // the start of the table.
            if (NetworkTableHelper.instance.GetEndQuestList().Count <= 0)
            {
                List<int> keys = new List<int>();
                foreach (int key in DataManager.instance.GETQuestTable.Keys)
                {
                    keys.Add(key);
                }

                // Sorting makes the smallest quest ID the current quest: keys 30, 10, 20 give 10
                // as current and 20 and 30 as waiting. keys[0] throws if the quest table is empty.
                keys.Sort();

                CustomPlayerPrefs.DeleteRegistKey(DataKey.QuestCurrentID);
                CustomPlayerPrefs.DeleteRegistKey(DataKey.QuestCurrentAchieveCurrent);
                CustomPlayerPrefs.DeleteRegistKey(DataKey.QuestCurrentAchieveMax);
                CustomPlayerPrefs.DeleteRegistKey(DataKey.QuestCurrentRewardID);
                CustomPlayerPrefs.DeleteRegistKey(DataKey.QuestPlaying);
                CustomPlayerPrefs.DeleteRegistKey(DataKey.QuestNew);

                for (int i = 0; i < keys.Count; i++)
                {
                    CustomPlayerPrefs.DeleteRegistKey(string.Format(DataKey.QuestWaitID, keys[i]));
                    CustomPlayerPrefs.DeleteRegistKey(string.Format(DataKey.QuestWaitAchieveCurrent, keys[i]));
                    CustomPlayerPrefs.DeleteRegistKey(string.Format(DataKey.QuestWaitAchieveMax, keys[i]));
                    CustomPlayerPrefs.DeleteRegistKey(string.Format(DataKey.QuestCompleteID, keys[i]));
                    CustomPlayerPrefs.DeleteRegistKey(string.Format(DataKey.QuestCompleteAchieveCurrent, keys[i]));
                    CustomPlayerPrefs.DeleteRegistKey(string.Format(DataKey.QuestCompleteAchieveMax, keys[i]));
                    CustomPlayerPrefs.DeleteRegistKey(string.Format(DataKey.QuestCompleteObtainedItem, keys[i]));
                }

                int currentSetKey = keys[0];
                CustomPlayerPrefs.SetIntData(DataKey.QuestCurrentID, currentSetKey);
                // The current quest starts at zero progress, with its maximum and reward taken
                // from the table.
                CustomPlayerPrefs.SetIntData(DataKey.QuestCurrentAchieveCurrent, 0);
                CustomPlayerPrefs.SetIntData(DataKey.QuestCurrentAchieveMax, DataManager.instance.GETQuestTable[currentSetKey].questAchieveMax);
                CustomPlayerPrefs.SetIntData(DataKey.QuestCurrentRewardID, DataManager.instance.GETQuestTable[currentSetKey].questReward);

                keys.Remove(currentSetKey);

                for (int i = 0; i < keys.Count; i++)
                {
                    CustomPlayerPrefs.SetIntData(string.Format(DataKey.QuestWaitID, keys[i]), keys[i]);
                    CustomPlayerPrefs.SetIntData(string.Format(DataKey.QuestWaitAchieveCurrent, keys[i]), 0);
                    CustomPlayerPrefs.SetIntData(string.Format(DataKey.QuestWaitAchieveMax, keys[i]), DataManager.instance.GETQuestTable[keys[i]].questAchieveMax);
                }
            }
        }
        else
        {
            // Each known error code shows its own popup text; any other failure shows nothing.
            if (data.Contains("E_MAX_INVEN"))
            {
                PopupController.instance.ShowPopup(POPUP_BUTTON_TYPE.SINGLE, Ok, null, 0, 13000108, string.Empty, string.Empty);
            }
            else if (data.Contains("E_NOT_QUEST"))
            {
                PopupController.instance.ShowPopup(POPUP_BUTTON_TYPE.SINGLE, Ok, null, 0, 13000109, string.Empty, string.Empty);
            }
            else if (data.Contains("E_END_QUEST"))
            {
                // The server says the quest already ended, so the row is treated as claimed: the
                // leftover item flag is removed, the quest is marked complete, and the row is
                // greyed.
                if (CustomPlayerPrefs.GetIntData(string.Format(DataKey.QuestCompleteObtainedItem, questID)) != 0)
                {
                    CustomPlayerPrefs.DeleteRegistKey(string.Format(DataKey.QuestCompleteObtainedItem, questID));
                }

                CustomPlayerPrefs.SetIntData(string.Format(DataKey.QuestCompleteID, questID), questID);
                FlushQuestReward();

                PopupController.instance.ShowPopup(POPUP_BUTTON_TYPE.SINGLE, Ok, null, 0, 13000110, string.Empty, string.Empty);
            }

            return;
        }
    }

    /// <summary>
    /// Switches the row to its completed look with fixed grey colours and disables the button. It
    /// then asks, through CommandManager, for the quest table to reposition this row and for the
    /// lobby panel to refresh.
    /// </summary>
    void FlushQuestReward()
    {
        GETQuestRewardButtonType.spriteName = "result_complete";
        GETQuestRewardState.text = DataManager.instance.QuestButtonInfo(QUEST_TEXT_TYPE.QUEST_COMPLETE);
        GETQuestRewardState.color = new Color(0.4627451f, 0.4156863f, 0.3843137f, 1.0f);
        GETQuestLT.spriteName = "tag_complete";
        GETQuestBG.spriteName = "questbar_inactive";
        GETQuestName.color = new Color(0.4627451f, 0.4117647f, 0.3803922f);
        GETQuestRewardTextInfo.color = GETQuestName.color;
        BoxCollider completerewardBtn = GETQuestRewardButtonType.GetComponent<BoxCollider>();

        // GetComponent can return null, so the collider is checked before it is disabled.
        if (completerewardBtn)
            completerewardBtn.enabled = false;

        Singleton<CommandManager>.instance.Excute(UIQuestPanel.questTableResetPosition, this.gameObject);
        Singleton<CommandManager>.instance.Excute(UILobbyPanelNew.lobbyPanelFlush);
    }

    /// <summary>
    /// Popup button handler that takes no action of its own.
    /// </summary>
    void Ok(GameObject go)
    {
    }
}
