/*
 * Post box popup that lists server messages as grid items keyed by msg_idx. Awake_Init clears the
 * new-message flag, wires the buttons and requests the list. Init registers a
 * PostBoxMsgListFlushCommand so other code can ask for a reload, and OnDestroy removes it.
 * Claim-all collects up to five eligible message ids and sends them; when the reported count
 * matches, it destroys all items, flushes the lobby and requests the list again. Disabling the
 * panel requests the inventory list, and a successful reply sets the inventory new mark.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIPostBoxPanel : UIPanelBase
{
	/// <summary>
	/// CommandManager key shared by Init, which adds the reload command, and OnDestroy, which
	/// removes it.
	/// </summary>
	public static string postBoxListFlush = "postBoxListFlush";
    
	/// <summary>
	/// Maximum number of message ids sent in one claim-all request; msgs is created with exactly
	/// this length.
	/// </summary>
	private const int maxSendAmount = 5;

	public GameObject	close;
	public GameObject	allRewardGetButton;
	public GameObject   postBoxItem;
	public UIGrid		postBoxGrid;
	public UILabel		title;
	public UILabel		allGet;

	/// <summary>
	/// Number of ids placed in msgs by the last claim-all. UserMessagesGetCallBack compares it with
	/// the server's count.
	/// </summary>
	private int sendMsgCount;

	private Dictionary<string, GameObject> msgItemTable = new Dictionary<string, GameObject>();
	private string[] msgs = new string[maxSendAmount];

	List<string> sendMsgs = new List<string>();
	
	void OnEnable()
	{
		DataManager.instance.SetText (title, 13000247); // 보상 보관함
		DataManager.instance.SetText (allGet, 13000248); // 전체수령
	}

	void OnDisable()
	{
		// Runs whenever the panel is disabled, including when it is hidden, so the inventory is
		// re-read after claims.
		Singleton<NetworkTableController>.instance.UserInventoryList (InvenListCallBack);
	}

	void InvenListCallBack( string ret_cdoe , string data )
	{
		if( ret_cdoe == "RET_OK" )
		{
			NewMarkController.instance.SetNewMarkKey (NewMarkController.NewMarkInventoryInfo.InventoryNew , true);
			Singleton<CommandManager>.instance.Excute (UILobbyPanelNew.lobbyNewMarkFlush);
		}
	}

	protected override void PopupClose(GameObject go)
	{
	}

	public override void Awake_Init()
	{
        // Set ahead of the base call, so any use of it inside base.Awake_Init already sees true.
        isPopUpPanel = true;

		base.Awake_Init();

		// Opening the post box clears the stored new-message flag.
		CustomPlayerPrefs.SetBool( LANVAREX.DataKey.MsgNew, false);

		UIEventListener.Get(close).onClick                                    = CloseButtonClick;
		UIEventListener.Get(allRewardGetButton).onClick                       = AllRewardGetButtonClick;

		if( msgItemTable == null )
		{
			msgItemTable = new Dictionary<string, GameObject>();
		}
		msgItemTable.Clear();

		UserMessageList ();
	}

	public override void Init(){
		base.Init();
		Singleton<CommandManager>.instance.Add(postBoxListFlush, new PostBoxMsgListFlushCommand( this ));
	}

    public void UserMessageList()
    {
        Singleton<NetworkTableController>.instance.UserMessageList(UserMessageListCallBack);
    }

	void UserMessageListCallBack( string ret_code , string data)
	{
		if( ret_code == "RET_OK" )
		{
		    // Only the table is reset here. A duplicate msg_idx in the message list would make
		    // Dictionary.Add throw.
		    msgItemTable.Clear();

			for (int i = 0; i < NetworkTableHelper.instance.GetMessages().Count; i++)
			{
				NetworkPacketProtocol.CMessageList itemMessageList
					= NetworkTableHelper.instance.GetMessages()[i];

				if (itemMessageList != null)
				{
					GameObject itemObject = ResourceManager.instance.LoadPrefap(postBoxItem,
                        postBoxGrid.gameObject, Vector3.zero, Vector3.zero);
					// Appends the list index so each spawned item gets a distinct name, for
					// example item0 and item1.
					itemObject.name += i;

					msgItemTable.Add(itemMessageList.msg_idx, itemObject);
					// inven_type is converted to int for SetItem. PostOneMessageItemSort is handed
					// to each item as a callback that takes a message index string.
					msgItemTable[itemMessageList.msg_idx].GetComponent<PostBoxItem>().SetItem(itemMessageList.msg_idx, System.Convert.ToInt32(itemMessageList.inven_type), itemMessageList.subject, itemMessageList.end_date, itemMessageList.amount, PostOneMessageItemSort );
					
				}
			}

			postBoxGrid.repositionNow = true;
		}
		else if( data == "E_NOT_MSG" )
		{
            // An E_NOT_MSG reply shows a single popup whose OK handler does nothing.
            PopupController.instance.ShowPopup(POPUP_BUTTON_TYPE.SINGLE, NetMessageOk, null, 0, 13000108, string.Empty, string.Empty);
		}
	}

	void PostMessageItemSort()
	{
		// Destroy only takes effect at the end of the frame, so the children keep their indexes
		// during this loop and every one of them is reached.
		for (int i = 0; i < postBoxGrid.transform.childCount; ++i) 
		{
			GameObject.Destroy (postBoxGrid.transform.GetChild (i).gameObject);
		}
		msgItemTable.Clear();
        // When the lobby flush completes, LobbyPanelFlushComplete requests the list again and
        // UserMessageListCallBack rebuilds the items.
        Singleton<CommandManager>.instance.Excute (UILobbyPanelNew.lobbyPanelFlush, LobbyPanelFlushComplete );
	}

	void PostOneMessageItemSort( string itemIndex )
	{
		// A linear scan that finds itemIndex among the keys. If it is missing, the table is left
		// as is, but NetworkTableHelper is still told to remove the message and the grid and lobby
		// are still refreshed.
		string setIndex = string.Empty;

		foreach( string getKey in msgItemTable.Keys )
		{
			if( getKey == itemIndex )
			{
				setIndex = getKey;
			}
		}

		if( setIndex != string.Empty )
		{
			msgItemTable.Remove( setIndex );
		}
		UnitySingleton<NetworkTableHelper>.instance.SetMessageItemRemove(itemIndex);
		postBoxGrid.repositionNow = true;

		Singleton<CommandManager>.instance.Excute (UILobbyPanelNew.lobbyPanelFlush);
	}

	void LobbyPanelFlushComplete()
	{
		Singleton<NetworkTableController>.instance.UserMessageList(UserMessageListCallBack);
	}
	
	void NetMessageOk(GameObject go)
	{
	}

	void CloseButtonClick(GameObject go)
	{
		UIManager.instance.HidePanel(UI_PANEL.POSTBOX_PANEL);
	}

	void AllRewardGetButtonClick( GameObject go )
	{
		// Clears the previous claim's state so each click starts from empty ids.
		sendMsgs.Clear ();
		sendMsgCount = 0;

		for( int i = 0; i < msgs.Length; ++i )
			msgs [i] = string.Empty;
		
		for (int i = 0; i < NetworkTableHelper.instance.GetMessages().Count; i++)
		{
			NetworkPacketProtocol.CMessageList itemMessageList
				= NetworkTableHelper.instance.GetMessages()[i];
			if (itemMessageList != null)
			{
				// 보낼 메시지 처리
				int getInven = System.Convert.ToInt32( itemMessageList.inven_type );
				LANVAREX.InventoryType tableInvenType = (LANVAREX.InventoryType)getInven;

				// Messages of the card ticket, stuff ticket and ALL inventory types are left in
				// the box and never sent by claim-all.
				if( tableInvenType != LANVAREX.InventoryType.B_CARD_TICKET &&
				    tableInvenType != LANVAREX.InventoryType.S_CARD_TICKET &&
				    tableInvenType != LANVAREX.InventoryType.B_STUFF_TICKET &&
				    tableInvenType != LANVAREX.InventoryType.S_STUFF_TICKET &&
				    tableInvenType != LANVAREX.InventoryType.ALL
				  )
				{
					sendMsgs.Add( NetworkTableHelper.instance.GetMessages()[i].msg_idx );
				}
			}
		}

		// With no eligible message, a popup is shown and no request is sent.
		if( sendMsgs.Count <= 0 )
		{
			PopupController.instance.ShowPopup( POPUP_BUTTON_TYPE.SINGLE, NetMessageOk, null, 0, 13001443 ,string.Empty, string.Empty );
			return;
		}

		// Only the first five eligible ids are taken. With 7 eligible, msgs gets ids 0 to 4 and
		// sendMsgCount is 5. With 3 eligible, msgs[3] and msgs[4] stay as empty strings, and the
		// whole array is still sent.
		for(int i = 0; i < sendMsgs.Count; i++)
		{
			if( sendMsgCount < maxSendAmount )
			{
				msgs[i]= sendMsgs[i] ;
				sendMsgCount++;
			}
		}

		Singleton<NetworkTableController>.instance.UserMsgGet( msgs,UserMessagesGetCallBack );
	}

	void UserMessagesGetCallBack( string ret_code , string data )
	{
		// The comparison is done on strings: with sendMsgCount 5, the reported count must be
		// exactly "5" for the list to be rebuilt. Otherwise an error popup is shown.
		if( NetworkTableHelper.instance.GetMessageCount() == sendMsgCount.ToString() )
		{
			PostMessageItemSort ();
		}
		else
		{
			PopupController.instance.ShowPopup( POPUP_BUTTON_TYPE.SINGLE, NetMessageOk, null, 0, 13000108 ,string.Empty, string.Empty );
		}
	}

	public override void OnDestroy()
	{
		// Removes the reload command so that executing the key no longer reaches this destroyed
		// panel.
		Singleton<CommandManager>.instance.Remove( postBoxListFlush );

		base.OnDestroy();
	}
}
