/*
 * Drives one row of the friend list: it keeps the friend's index and a delete state, fills the
 * icon, nickname and last-login text, and sets up to two action buttons. A click sends a request
 * to NetworkTableController with the friend index and a callback. Each callback checks for
 * ret_code "RET_OK"; otherwise it searches the reply text for error codes and shows a
 * single-button popup with the matching text ID. Successful invite, accept and delete replies also
 * run the friend panel's close command with the index, while a successful gift reply reports quest
 * progress instead.
 */
using System;
using UnityEngine;




public class UIFriendItemController : MonoBehaviour
{
    public UISprite friendCharacterIcon;
    public UILabel friendNickName;
    public UILabel friendLatestLoginTime;
    public GameObject leftFriendButton;
    public GameObject rightFriendButton;
    public UISprite leftFriendActionIcon;
    public UISprite rightFriendActionIcon;

    /// <summary>
    /// The friend index is sent as a string in every server call and passed to the close command.
    /// </summary>
    private int friendIndex;

    /// <summary>
    /// Read by SetFriendButtonAction: entry 0 for MANDOO, 1 for DELETE, 2 for both invite types.
    /// </summary>
    private string[] friendActionIcons = new string[] { "button_mandu", "button_minix", "button_hand" };

    /// <summary>
    /// Sent unchanged to UserFriendDel; set from outside through SetFriendDeleteState.
    /// </summary>
    private string friendDeleState = string.Empty;

#region ### SELECTOR SECTION ###

    public int GETFriendIndex {
        get {
            return this.friendIndex;
        }
    }

    public string GETFriendDeleteState {
        get { 
            return this.friendDeleState;
        }
    }

#endregion

#region ### NORMAL SECTION ###

    /// <summary>
    /// Sets the friend delete state.
    /// </summary>
    /// <param name="flag">Flag.</param>
    public void SetFriendDeleteState(string flag)
    {
        this.friendDeleState = flag;
    }

    /// <summary>
    /// Sets the index of the friend.
    /// </summary>
    /// <param name="friendIdx">Friend index.</param>
    public void SetFriendIndex(int friendIdx)
    {
        friendIndex = friendIdx;
    }

    /// <summary>
    /// Sets the friend icon.
    /// </summary>
    /// <param name="characterID">Character I.</param>
    public void SetFriendIcon(string characterID)
    {
        // The character ID is mapped through PlayerAccountManager.SelectIDName and lowercased to
        // build the sprite name icon_<name>_on.
        friendCharacterIcon.spriteName = string.Format("icon_{0}_on", Singleton<PlayerAccountManager>.instance.SelectIDName(characterID).ToLower());
    }

    /// <summary>
    /// Sets the name of the friend.
    /// </summary>
    /// <param name="nickName">Nick name.</param>
    public void SetFriendName(string nickName)
    {
        friendNickName.text = nickName;
    }
    
    /// <summary>
    /// Sets the latest login time.
    /// </summary>
    /// <param name="latestLoginTime">Latest login time.</param>
    public void SetFriendLatestLoginTime(string latestLoginTime)
    {
        // Text containing "Lv. " is shown as it is; anything else must parse as whole seconds, or
        // Convert.ToInt32 throws FormatException.
        if (latestLoginTime.Contains("Lv. "))
        {
            friendLatestLoginTime.text = latestLoginTime;
        }
        else
        {

            int oldSec = Convert.ToInt32(latestLoginTime);
            // The current time comes from the coin_charge_time field of the goods table, and the
            // elapsed time is measured against it.
            int nowSec = Convert.ToInt32(UnitySingleton<NetworkTableHelper>.instance.GetGoods().coin_charge_time);
            int diffSec = nowSec - oldSec;
            int diffDay = Singleton<NGUIHelper>.instance.GetDayFromSecond(diffSec);
            int diffHour = Singleton<NGUIHelper>.instance.GetHourFromSecondFriend(diffSec);
            int diffMin = Singleton<NGUIHelper>.instance.GetMinuteFromSecondFriend(diffSec);
            
            // The largest nonzero unit picks the format: days with hours and minutes, else hours
            // with minutes, else minutes only.
            if (diffDay > 0)
            {
                friendLatestLoginTime.text = string.Format(UnitySingleton<DataManager>.instance.GetText(13001304), diffDay, diffHour, diffMin);
            }
            else if (diffHour > 0)
            {
                friendLatestLoginTime.text = string.Format(UnitySingleton<DataManager>.instance.GetText(13001305), diffHour, diffMin);
            }
            else
            {
                friendLatestLoginTime.text = string.Format(UnitySingleton<DataManager>.instance.GetText(13001306), diffMin);
            }
            
        }
    }
    
    /// <summary>
    /// Sets the friend button action.
    /// </summary>
    /// <param name="friendButtonDirection">Friend button direction.</param>
    /// <param name="friendButtonActionType">Friend button action type.</param>
    public void SetFriendButtonAction(LANVAREX.FriendButtonDirection friendButtonDirection, LANVAREX.FriendButtonActionType friendButtonActionType)
    {
        // The switch copies the direction unchanged; NONE leaves both buttons as they are.
        LANVAREX.FriendButtonDirection tempDircetion = LANVAREX.FriendButtonDirection.NONE;

        switch (friendButtonDirection)
        {
        case LANVAREX.FriendButtonDirection.LEFT:
            tempDircetion = LANVAREX.FriendButtonDirection.LEFT;
            break;
        case LANVAREX.FriendButtonDirection.RIGHT:
            tempDircetion = LANVAREX.FriendButtonDirection.RIGHT;
            break;
        case LANVAREX.FriendButtonDirection.NONE:
            tempDircetion = LANVAREX.FriendButtonDirection.NONE;
            break;
        }
        
        string tempActionIcon = string.Empty;


        switch (friendButtonActionType)
        {
        case LANVAREX.FriendButtonActionType.INVITE_SEND:
            tempActionIcon = friendActionIcons[2];
            break;
        case LANVAREX.FriendButtonActionType.INVITE_ACCEPT:
            tempActionIcon = friendActionIcons[2];
            break;
        case LANVAREX.FriendButtonActionType.DELETE:
            tempActionIcon = friendActionIcons[1];
            break;
        case LANVAREX.FriendButtonActionType.MANDOO:
            tempActionIcon = friendActionIcons[0];
            break;
        case LANVAREX.FriendButtonActionType.NONE:
            tempActionIcon = string.Empty;
            break;
        }

        // An empty icon (NONE or an unlisted action) hides the chosen button; otherwise the icon
        // and click handler are set before the button is shown.
        if (tempDircetion == LANVAREX.FriendButtonDirection.LEFT)
        {
            if (tempActionIcon == string.Empty)
            {
                leftFriendButton.SetActive(false);
            }
            else
            {
                leftFriendActionIcon.spriteName = tempActionIcon;
                SetButtonAction(leftFriendButton, friendButtonActionType);
                leftFriendButton.SetActive(true);
            }
        }
        else if (tempDircetion == LANVAREX.FriendButtonDirection.RIGHT)
        {
            if (tempActionIcon == string.Empty)
            {
                rightFriendButton.SetActive(false);
            }
            else
            {
                rightFriendActionIcon.spriteName = tempActionIcon;
                SetButtonAction(rightFriendButton, friendButtonActionType);
                rightFriendButton.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Sets the button action.
    /// </summary>
    /// <param name="targetButton">Target button.</param>
    /// <param name="buttonActionType">Button action type.</param>
    public void SetButtonAction(GameObject targetButton, LANVAREX.FriendButtonActionType buttonActionType)
    {
        // Each listed action registers its handler through both NGUIHelper calls; NONE registers
        // nothing.
        switch(buttonActionType)
        {
        case LANVAREX.FriendButtonActionType.DELETE:
            Singleton<NGUIHelper>.instance.UIEventListenerConfirm(targetButton, FriendDelete, false);    
            Singleton<NGUIHelper>.instance.UIEventListenerChange(targetButton, FriendDelete);
            break;
        case LANVAREX.FriendButtonActionType.INVITE_ACCEPT:
            Singleton<NGUIHelper>.instance.UIEventListenerConfirm(targetButton, FriendInviteAccept, false);    
            Singleton<NGUIHelper>.instance.UIEventListenerChange(targetButton, FriendInviteAccept);
            break;
        case LANVAREX.FriendButtonActionType.INVITE_SEND:
            Singleton<NGUIHelper>.instance.UIEventListenerConfirm(targetButton, FriendInviteSend, false);    
            Singleton<NGUIHelper>.instance.UIEventListenerChange(targetButton, FriendInviteSend);
            break;
        case LANVAREX.FriendButtonActionType.MANDOO:
            Singleton<NGUIHelper>.instance.UIEventListenerConfirm(targetButton, FriendMandooSend, false);    
            Singleton<NGUIHelper>.instance.UIEventListenerChange(targetButton, FriendMandooSend);
            break;
        }
    }
#endregion

#region ### INVITE_SEND SECTION ###

    private void FriendInviteSend(GameObject go)
    {
        Singleton<NetworkTableController>.instance.UserFriendSend(GETFriendIndex.ToString(), FriendInviteSendCallBack);
    }

    private void FriendInviteSendCallBack(string ret_code, string data)
    {
        // On success the row is closed through the friend panel command and a popup confirms.
        if (ret_code == "RET_OK")
        {
            Singleton<CommandManager>.instance.Excute(UIFriendPanel.friendItemCloseCommandKey, GETFriendIndex);
            UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.SINGLE, null, FriendErrorOk, 13000283, 13000288, string.Empty, string.Empty);
        }
        else
        {
            // Error codes are tested in order and the first match shows its popup and returns;
            // E_DAY_FULL and E_USER_FRIEND_MAX share text 13000281, and an unmatched error shows
            // nothing.
            if (data.Contains("E_IDX_MATCHING"))
            {
                UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.SINGLE, null, FriendErrorOk, 13000283, 13000277, string.Empty, string.Empty);
                return;
            }

            if (data.Contains("E_DAY_FULL"))
            {
                UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.SINGLE, null, FriendErrorOk, 13000283, 13000281, string.Empty, string.Empty);
                return;
            }

            if (data.Contains("E_NO_USER"))
            {
                UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.SINGLE, null, FriendErrorOk, 13000283, 13000279, string.Empty, string.Empty);
                return;
            }

            if (data.Contains("E_FRIEND_HAVE"))
            {
                UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.SINGLE, null, FriendErrorOk, 13000283, 13000280, string.Empty, string.Empty);
                return;
            }

            if (data.Contains("E_USER_FRIEND_MAX"))
            {
                UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.SINGLE, null, FriendErrorOk, 13000283, 13000281, string.Empty, string.Empty);
                return;
            }

            if (data.Contains("E_ACCEPT_FRIEND_MAX"))
            {
                UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.SINGLE, null, FriendErrorOk, 13000283, 13000282, string.Empty, string.Empty);
                return;
            }
        }
    }

    /// <summary>
    /// Used as the popup button callback throughout this class, so dismissing a popup does nothing
    /// more.
    /// </summary>
    private void FriendErrorOk(GameObject go)
    {

    }

#endregion

#region ### FRIEND DELETE SECTION ###

    private void FriendDelete(GameObject go)
    {
        // Shows a two-button popup with FriendDeleteOk as its callback; the delete request is sent
        // only from there.
        UnitySingleton<PopupController>.instance.ShowPopup
            (POPUP_BUTTON_TYPE.DOUBLE, FriendDeleteOk, null, 13000217,13001301 , string.Empty, string.Empty);
    }

    private void FriendDeleteCallBack(string ret_code, string data)
    {
        if (ret_code == "RET_OK")
        {
            // On success the index is removed from NetworkTableHelper before the row is closed.
            UnitySingleton<NetworkTableHelper>.instance.RemoveFriendIndex(GETFriendIndex.ToString());
            Singleton<CommandManager>.instance.Excute(UIFriendPanel.friendItemCloseCommandKey, GETFriendIndex);
            UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.SINGLE, null, FriendErrorOk, 13000283, 13000287, string.Empty, string.Empty);
        }
        else
        {
            // The first matching error code shows its popup and returns; other errors show
            // nothing.
            if (data.Contains("E_IDX_MATCHING"))
            {
                UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.SINGLE, null, FriendErrorOk, 13000283, 13000277, string.Empty, string.Empty);
                return;
            }

            if (data.Contains("E_NO_FRIEND"))
            {
                UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.SINGLE, null, FriendErrorOk, 13000283, 13000285, string.Empty, string.Empty);
                return;
            }

            if (data.Contains("E_DAY_FULL"))
            {
                UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.SINGLE, null, FriendErrorOk, 13000283, 13000286, string.Empty, string.Empty);
                return;
            }
        }
    }

    private void FriendDeleteOk(GameObject go)
    {
        // The stored delete state is sent with the index.
        Singleton<NetworkTableController>.instance.UserFriendDel(GETFriendIndex.ToString(), friendDeleState, FriendDeleteCallBack);
    }

#endregion

#region ### FRIEND_MANDOO_PRIZE SECTION ###

    private void FriendMandooSend(GameObject go)
    {
        Singleton<NetworkTableController>.instance.UserFriendPrize(GETFriendIndex.ToString(), FriendPrizeCallBack);
    }

    private void FriendPrizeCallBack(string ret_code, string data)
    {
        if (ret_code == "RET_OK")
        {
            UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.SINGLE, null, FriendErrorOk, 13000283, 13000289, string.Empty, string.Empty);

			//친구에게 선물보내기 버튼 클릭 유도
			UnitySingleton<TodayQuestController>.instance.QuestStateCheck(25000007, 1);
        }
        else
        {
            // These checks do not return, so reply text holding several error codes shows one
            // popup per match.
            if (data.Contains("E_IDX_MATCHING"))
            {
                UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.SINGLE, null, FriendErrorOk, 13000283, 13000277, string.Empty, string.Empty);
            }

            if (data.Contains("E_NO_FRIEND"))
            {
                UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.SINGLE, null, FriendErrorOk, 13000283, 13000291, string.Empty, string.Empty);
            }

            if (data.Contains("E_DAY_FULL"))
            {
                UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.SINGLE, null, FriendErrorOk, 13000283, 13000290, string.Empty, string.Empty);
            }
        }
    }
#endregion

#region ### FRIEND_ACCEPT_SECTION ###

    private void FriendInviteAccept(GameObject go)
    {
        Singleton<NetworkTableController>.instance.UserFriendAccept(GETFriendIndex.ToString(), FriendInviteAcceptCallBack);
    }

    private void FriendInviteAcceptCallBack(string ret_code, string data)
    {
        if (ret_code == "RET_OK")
        {
			// The accept flag is read from NetworkTableHelper: "0", "1" and "2" each pick a popup,
			// any other value shows none, and the row closes in every success case.
			string resultType = UnitySingleton<NetworkTableHelper>.instance.GetFriendAcceptFriendFlag();

			if(resultType == "0")
			{
				UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.SINGLE, null, FriendErrorOk, 13000283, 13000284, string.Empty, string.Empty);
			}
			else if(resultType == "1")
			{
				UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.SINGLE, null, FriendErrorOk, 13000283, 13000281, string.Empty, string.Empty);
			}
			else if(resultType == "2")
			{
				UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.SINGLE, null, FriendErrorOk, 13000283, 13000282, string.Empty, string.Empty);
			}

			Singleton<CommandManager>.instance.Excute(UIFriendPanel.friendItemCloseCommandKey, GETFriendIndex);
        }
        else
        {
            // The first matching error code shows its popup and returns; other errors show
            // nothing.
            if (data.Contains("E_IDX_MATCHING"))
            {
                UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.SINGLE, null, FriendErrorOk, 13000283, 13000277, string.Empty, string.Empty);
                return;
            }

            if (data.Contains("E_NO_SEND_FRIEND"))
            {
                UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.SINGLE, null, FriendErrorOk, 13000283, 13000278, string.Empty, string.Empty);
                return;
            }
        }
    }
    #endregion
}
