/*
 * Drives one row of the mail box list. SetItem fills the row from a message index: it looks up the
 * message's prize tag in NetworkTableHelper's message list, picks an icon and a click handler by
 * inventory type, and formats the name and time labels. Clicking the button claims the reward
 * through NetworkTableController, either as a plain message get (RewardGet) or as a gacha ticket
 * use (PickItemGet). On a successful claim the callback chain ends in ItemSort, which destroys the
 * row and passes its message index to the callback given to SetItem. SetItem must run before any
 * click handler, since it sets msgIdx, gachaType and postBoxItemSort.
 */
using UnityEngine;
using System;
using LANVAREX;

/***************************************
 * 우편함 개별 목록 객체 스크립트.
 * ************************************/

public class PostBoxItem : MonoBehaviour {

	public UISprite itemIcon;			//보상아이템 아이콘.
	public UISprite itemIconTitle;		//무기,방어구타입일 경우, Grade 이미지.
	public UILabel rewardType;			//보상 아이템이름.
	public UILabel messageThum;			//메시지 시간.
	public UILabel rewardAmount;		//보상 아이템 수량.
	public UIButton rewardGet;			//보상 받기버튼.
	public UILabel getItemLabel;

	/// <summary>
	/// Only the ticket cases in SetItem set this; GachaCallBack reads it to choose which result
	/// panel to open.
	/// </summary>
	private GachaType gachaType = GachaType.NONE;
	private string msgIdx;

	/// <summary>
	/// Stored by SetItem and invoked at most once by ItemSort with this row's message index.
	/// </summary>
	private Action<string> postBoxItemSort;

	void OnEnable()
	{
		// Runs on every enable, so the label is set again each time the row is shown.
		UnitySingleton<DataManager>.instance.SetText(getItemLabel, 13000249); //"획득하기" text 설정
	}
	void Awake () {
	}

	void Start () {
	}

	/// <summary>
	/// 우펀함 아이템 객체 갱신. (서버에서 동적으로 받아온 테이블내용, NetWorkTableHelper.cs.)
	/// postBoxItemSort : 보상받고 -> 우편함 목록 갱신을 위한 델리게이트.
	/// </summary>
	public void SetItem(string itemMsgIdx, int itemIconType, string itemRewardType, string itemMessageThumb, string itemRewardAmount, Action<string> callBack)
	{
		UIEventListener.ReleaseListener(this.gameObject);
		// Reset first so a reused row that previously held a ticket does not open a gacha panel
		// for a non-ticket reward.
		gachaType = GachaType.NONE;

		msgIdx = itemMsgIdx;

		string spriteName = string.Empty;
		string reward_tag = string.Empty;

		// Linear search for the message with this index, calling GetMessages() on each pass.
		// reward_tag stays empty when nothing matches, and only the WEAPON, ARMOR, CARD and STUFF
		// cases read it.
		for(int i = 0; i< UnitySingleton<NetworkTableHelper>.instance.GetMessages().Count; i++)
		{
			NetworkPacketProtocol.CMessageList msgs = UnitySingleton<NetworkTableHelper>.instance.GetMessages()[i];
			if(msgs.msg_idx == (itemMsgIdx))
			{
				reward_tag = msgs.prize;
				break;
			}
		}

		// Hidden by default; only the WEAPON, ARMOR and CARD cases turn the grade badge back on.
		itemIconTitle.gameObject.SetActive(false);

		// Ticket types route the button to PickItemGet, and every other listed type routes it to
		// RewardGet. An unlisted type leaves spriteName empty and does not reassign the button's
		// handler.
		switch(itemIconType) {
		case (int)LANVAREX.InventoryType.MONEY:
			spriteName = "Money";
			UIEventListener.Get(rewardGet.gameObject).onClick = RewardGet;
			break;
		case (int)LANVAREX.InventoryType.CASH:	
			spriteName = "Jewel";
			UIEventListener.Get(rewardGet.gameObject).onClick = RewardGet;
			break;

		case (int)LANVAREX.InventoryType.MANDOO:		
			spriteName = "Mandoo";
			UIEventListener.Get(rewardGet.gameObject).onClick = RewardGet;
			break;

		case (int)LANVAREX.InventoryType.UP_STONE:
			spriteName = "icon_upgradestone";
			UIEventListener.Get(rewardGet.gameObject).onClick = RewardGet;
			break;

		case (int)LANVAREX.InventoryType.B_STUFF_TICKET:
			spriteName = "A_Ticket_N";
			gachaType = GachaType.STUFF_BASE;
			UIEventListener.Get(rewardGet.gameObject).onClick = PickItemGet;
			break;

		case (int)LANVAREX.InventoryType.S_STUFF_TICKET:
			spriteName = "A_Ticket_S";
			gachaType = GachaType.STUFF_SPECIAL;
			UIEventListener.Get(rewardGet.gameObject).onClick = PickItemGet;
			break;

		case (int)LANVAREX.InventoryType.B_CARD_TICKET:
			spriteName = "C_Ticket_N";
			gachaType = GachaType.CARD_BASE;
			UIEventListener.Get(rewardGet.gameObject).onClick = PickItemGet;
			break;

		case (int)LANVAREX.InventoryType.S_CARD_TICKET:
			spriteName = "C_Ticket_S";
			gachaType = GachaType.CARD_SPECIAL;
			UIEventListener.Get(rewardGet.gameObject).onClick = PickItemGet;
			break;

		case (int)LANVAREX.InventoryType.WEAPON:
			itemIconTitle.gameObject.SetActive(true);
			// The second argument "1" is passed unchanged to each info lookup, and the grade
			// sprite name is "grade_" followed by the returned grade.
			spriteName = UnitySingleton<DataManager>.instance.GetWeaponInfo(reward_tag, "1").iconName;
			itemIconTitle.spriteName = "grade_" + UnitySingleton<DataManager>.instance.GetWeaponInfo(reward_tag, "1").grade;
			itemIcon.spriteName = spriteName;
			UIEventListener.Get(rewardGet.gameObject).onClick = RewardGet;
			break;

		case (int)LANVAREX.InventoryType.ARMOR:
			itemIconTitle.gameObject.SetActive(true);
			spriteName = UnitySingleton<DataManager>.instance.GetArmorInfo(reward_tag, "1").iconName;
			itemIconTitle.spriteName = "grade_" + UnitySingleton<DataManager>.instance.GetArmorInfo(reward_tag, "1").grade;
			itemIcon.spriteName = spriteName;
			UIEventListener.Get(rewardGet.gameObject).onClick = RewardGet;
			break;

		case (int)LANVAREX.InventoryType.CARD:
			itemIconTitle.gameObject.SetActive(true);
			spriteName = UnitySingleton<DataManager>.instance.GetSkillCardInfo(reward_tag, "1").iconName;
			itemIconTitle.spriteName = "grade_" + UnitySingleton<DataManager>.instance.GetSkillCardInfo(reward_tag, "1").grade;
			itemIcon.spriteName = spriteName;
			UIEventListener.Get(rewardGet.gameObject).onClick = RewardGet;
			break;

		case (int)LANVAREX.InventoryType.STUFF:
			spriteName = UnitySingleton<DataManager>.instance.GetStuffInfo(reward_tag).iconName;
			itemIcon.spriteName = spriteName;
			UIEventListener.Get(rewardGet.gameObject).onClick = RewardGet;
			break;

		case (int)LANVAREX.InventoryType.CLEAR_TICKET:
			spriteName = "ClearTicket";
			itemIcon.spriteName= spriteName;
			UIEventListener.Get(rewardGet.gameObject).onClick = RewardGet;
			break;

		// ALL is handled the same way as S_CARD_TICKET: same sprite, card-special gacha type and
		// PickItemGet handler.
		case (int)LANVAREX.InventoryType.ALL:
			spriteName = "C_Ticket_S";
			gachaType = GachaType.CARD_SPECIAL;
			UIEventListener.Get(rewardGet.gameObject).onClick = PickItemGet;
			break;
		}
		// Runs after the switch for every case, so it repeats the sprite assignments made inside
		// the switch.
		itemIcon.spriteName = spriteName;
		//아이템 이름.
		SetMessageName(itemRewardType);
		//설명이름 + 보낸사람.
		string date = itemMessageThumb.Substring(0, 7);
		// The three pieces are fixed character slices: date keeps characters 5–6, hour keeps 8–9
		// and user keeps 10–11. For a 12-character thumb "ABCDEFGHIJKL" they become "FG", "IJ" and
		// "KL". A thumb shorter than 12 characters makes Substring throw.
		string hour = itemMessageThumb.Substring(0, 10);
		string user = itemMessageThumb.Substring(0, 12);
		messageThum.text = string.Format(UnitySingleton<DataManager>.instance.GetText(13001302), date.Remove(0, 5), hour.Remove(0, 8), user.Remove(0, 10));
		//보상수량.
		rewardAmount.text = itemRewardAmount;

		
		// A null callback keeps whatever callback an earlier SetItem call stored.
		if(callBack != null)
		{
			postBoxItemSort = callBack;
		}

	}

	/// <summary>
	/// 우편함 보상 화폐타입, 테이블외 내용 표기를 위한 메서드.
	/// 보낸 사람을 int로 갖는 태그(MSG_FRIEND_COIN)를 output.
	/// </summary>
	/// <param name="subject">Subject.</param>
	private void SetMessageName(string subject)
	{
		// For example, "MSG_FRIEND_COIN/123" splits into "MSG_FRIEND_COIN" and "123", and "123" is
		// formatted into the localized friend-coin text. If every segment equals the tag, an empty
		// string is used.
		if(subject.Contains("MSG_FRIEND_COIN"))
		{
			string[] substemp = subject.Split('/');
			string temp = string.Empty;
			for(int i = 0; i < substemp.Length; i++)
			{
				if(substemp[i] != "MSG_FRIEND_COIN")
				{
					temp = substemp[i];
					break;
				}
			}

			rewardType.text = string.Format(UnitySingleton<DataManager>.instance.GetLoginBonusText("MSG_FRIEND_COIN"),temp);
			
			
		}
		else
		{
			string str = UnitySingleton<DataManager>.instance.GetLoginBonusText(subject);
			// An empty result or "0" is treated as having no text entry, so the raw subject is
			// shown instead.
			if(str == string.Empty || str == "0")
			{
				rewardType.text = subject;
			}
			else
			{
				rewardType.text = UnitySingleton<DataManager>.instance.GetLoginBonusText(subject);
			}
        }
	}

    //가차 아이템 획득.
    private void PickItemGet(GameObject go)
    {
        // The server reply is handled in GachaCallBack.
        Singleton<NetworkTableController>.instance.UserMsgBooster(msgIdx, GachaCallBack);     
    }

    private void GachaCallBack(string ret_code, string data)
    {
        if (ret_code == "RET_OK")
        {
        	// When gachaType is NONE, no panel opens, but ItemSort still removes the row.
        	switch(gachaType)
	        {
	        case GachaType.STUFF_BASE:
	        case GachaType.STUFF_SPECIAL:
	            // The as-cast yields null if the shown panel is of another type, and then the
	            // setup calls are skipped.
	            UIEquipItemPickResultPanel stuffResultPanel = UnitySingleton<UIManager>.instance.ShowPanel(UI_PANEL.EQUOPPICKRESULT_PANEL) as UIEquipItemPickResultPanel;
	            if(stuffResultPanel)
	            {
	                stuffResultPanel.SetQuality(gachaType);
	                stuffResultPanel.SetGachaType(gachaType);
					stuffResultPanel.SetExternalCall(true);
	            }
	            break;
	        case GachaType.CARD_BASE:
	        case GachaType.CARD_SPECIAL:
	            UICardResultPanel cardResultPanel = UnitySingleton<UIManager>.instance.ShowPanel(UI_PANEL.CARDPICKRESUTL_PANEL) as UICardResultPanel;
	            if(cardResultPanel)
	            {
	                cardResultPanel.SetGachaType(gachaType);
	                cardResultPanel.SetExternalCall(LANVAREX.GachaButtonType.CLOSE);
	                cardResultPanel.SetMessageBoxItem(true);
	                cardResultPanel.Reset();
	            }
	            break;
	        }
	        ItemSort();
		}
        else
        {
            // Any failure leaves the row in place; only a reply containing E_MAX_INVEN shows a
            // popup.
            if(data.Contains("E_MAX_INVEN")) {
            	UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.SINGLE, (Ok), null, 0, 13000108);
            }
            return;
        }
    }

	/// <summary>
	/// 보상 받기.
	/// </summary>
	private void RewardGet(GameObject go){
		// The call takes an array of indices, and this row claims only its own.
		string[] temp = new string[1] { msgIdx };
		Singleton<NetworkTableController>.instance.UserMsgGet(temp, UserMessageGetCallBack);
	}
	
	private void UserMessageGetCallBack(string ret_code, string data)
	{
		// On failure the entry stays in the list. After a successful claim the count is read; when
		// it is zero, the inventory refresh is skipped and a popup is shown instead.
		if(ret_code != "RET_OK")
		{
			return;
		}
		int messageCount = Convert.ToInt32(UnitySingleton<NetworkTableHelper>.instance.GetMessageCount()); //Message Count를 가져옴.
		// The zero branch never reaches InvenListCallBack, so ItemSort does not destroy this row
		// on that path.
		if(messageCount > 0)
		{
			Singleton<NetworkTableController>.instance.UserInventoryList(InvenListCallBack);
		}
		else
        {
            UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.SINGLE, (Ok), null, 0, 13001443);
        }
	}
	
	private void InvenListCallBack(string ret_cdoe, string data)
	{
		// A failed inventory reload leaves the row and the new marks untouched.
		if(ret_cdoe == "RET_OK")
		{
			// Sets the inventory new-mark flag and runs the lobby new-mark flush command before
			// the row is removed.
			UnitySingleton<NewMarkController>.instance.SetNewMarkKey(NewMarkController.NewMarkInventoryInfo.InventoryNew, true);
			Singleton<CommandManager>.instance.Excute(UILobbyPanelNew.lobbyNewMarkFlush);
			ItemSort();
		}
	}

	private void ItemSort()
	{
		// Unity delays the actual destruction to the end of the frame, so the callback below still
		// runs with this component's fields intact.
		Destroy(gameObject);
        
		if(postBoxItemSort != null)
		{
			postBoxItemSort(msgIdx.ToString());
			// Cleared so that a second ItemSort call cannot notify the list twice.
			postBoxItemSort = null;

		}
	}

    /// <summary>
    /// Empty handler passed to the single-button popups; pressing the button does nothing further
    /// here.
    /// </summary>
    private void Ok(GameObject go)
    {
        
    }
}
