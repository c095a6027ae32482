/*
 * Shows the half-month attendance board and marks which daily rewards are already claimed. On
 * enable it sets the title, creates one check overlay per reward slot (only the first time), and
 * ticks the slots before the server's current day. It also fills in each slot's icon and amount.
 * When the server flag is "1", today's slot is left unticked and CheckEventLogic animates it after
 * two seconds. OnEnable stores that slot in toDayIndex and sets isCheckeEventPlaying, which blocks
 * PopupClose until the animation ends or bails out. OnDisable cancels both the pending Invoke and
 * the coroutine.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class UIAttendancePanel : UIPanelBase
{
    /// <summary>
    /// Reward slots in day order, where slot i is day i+1. The code expects each slot to have a
    /// UISprite and a child named "Amount" with a UILabel.
    /// </summary>
    public GameObject[] attendanceRewardItems;
    public GameObject attendanceRewardCheck;
    /// <summary>
    /// Check overlays, one per reward slot, created on the first enable and reused on later
    /// enables.
    /// </summary>
    private List<GameObject> itemCheckList = new List<GameObject>();

    /// <summary>
    /// Only written when the server flag is "1", so on other enables it keeps whatever value it had
    /// before.
    /// </summary>
    private int toDayIndex;             // 오늘 이벤트를 표시해 줄때 필요한 인덱스

    private bool isCheckeEventPlaying;  // 오늘 이벤트가 있을때 true로 바뀌고 false로 바뀔때까지 UI를 클로즈 하지 않는다.

    public UILabel titleLabel;
    public UILabel tipLabel;

    /// <summary>
    /// Ignores the close request while today's check is pending or animating, so the user sees the
    /// new tick.
    /// </summary>
    protected override void PopupClose( GameObject go )
    {
        if ( !isCheckeEventPlaying )
        {
            base.PopupClose( go );
        }
    }

    void OnEnable()
    {
        // titleLabel
        System.DateTime currentDateTime = System.DateTime.Today;
        // Second half of the month: for March 20, AddMonths(1) gives April 20, and subtracting 20
        // days gives March 31, so the title is formatted with 3, 16, 31.
        if ( currentDateTime.Day > 15 )
        {
            DateTime tmp = currentDateTime.AddMonths( 1 ).AddDays( -currentDateTime.Day );
            titleLabel.text = string.Format(UnitySingleton<DataManager>.instance.GetText( 13001323 ), currentDateTime.Month, 16, tmp.Day );
        }
        else
        {
            titleLabel.text = string.Format(UnitySingleton<DataManager>.instance.GetText( 13001323 ), currentDateTime.Month, 1, 15 );
        }

        UnitySingleton<DataManager>.instance.SetText( tipLabel, 13001324 );

        // Reset here because a disable during the animation stops the coroutine before it can
        // clear the flag.
        isCheckeEventPlaying = false;

        // AGENT 갯수가 변동되면서 어테먼트 이벤트가 틀어진것에 대한 방어 코드
        NetworkPacketProtocol.CAttendanceReward[] rewardInfoList = UnitySingleton<NetworkTableHelper>.instance.GetAttendanceReward();
        // serverRewardDay is 1-based: a value of 3 means slots 0 and 1 are past days and slot 2 is
        // today.
        int serverRewardDay = Convert.ToInt32( UnitySingleton<NetworkTableHelper>.instance.GetAttendanceRewardDayConfirm() );
        // "1" means today's reward has just been granted and still needs to be shown with the
        // check animation.
        string check = UnitySingleton<NetworkTableHelper>.instance.GetAttendanceRewardConfirm();

        // 체크 프리팹이 없으면 생성
        GameObject check_go = null;
        if ( itemCheckList.Count <= 0 )
        {
            itemCheckList.Clear();
            for ( int i = 0; i < attendanceRewardItems.Length; i++ )
            {
                // Creates a check overlay from attendanceRewardCheck for the slot and centres it
                // on its local origin.
                check_go = UnitySingleton<ResourceManager>.instance.LoadPrefap( attendanceRewardCheck, attendanceRewardItems[i] );
                check_go.transform.localPosition = Vector3.zero;
                check_go.SetActive( true );
                itemCheckList.Add( check_go );
            }

            itemCheckList[itemCheckList.Count - 1].SetActive( false );
        }

        // 일단 체크 다 끄기.
        for ( int i = 0; i < itemCheckList.Count; i++ )
        {
            // Every overlay starts hidden, so the ticks shown come only from this enable's server
            // data.
            itemCheckList[i].SetActive( false );
        }

        // Example with serverRewardDay 3: slots 0 and 1 are ticked. Slot 2 is ticked at once when
        // the flag is not "1". Otherwise it becomes toDayIndex and stays empty for the animation.
        // Slots 3 and later stay empty.
        for ( int i = 0; i < attendanceRewardItems.Length; i++ )
        {
            // Any exception in one slot is caught, for example a reward list shorter than the slot
            // array or a missing component, and the loop moves on.
            try
            {
                if ( i < serverRewardDay - 1 )
                {
                    itemCheckList[i].SetActive( true );
                }
                else if ( i == serverRewardDay - 1 )
                {
                    // 오늘 이벤트까지 했을때를 보여주고 이벤트를 진행해준다
                    if ( check == "1" )
                    {
                        toDayIndex = serverRewardDay - 1;             // 오늘 인덱스 만들어줌
                    }
                    else
                    {
                        itemCheckList[i].SetActive( true );  // 잔여분
                    }
                }

                #region # SetData RewardIcon
                if ( rewardInfoList[i] != null )
                {
                    // GetAttendanceInfo fetches the reward list again by the same index, so the
                    // server list order must match the slot order.
                    attendanceRewardItems[i].GetComponent<UISprite>().spriteName = GetAttendanceInfo( i, rewardInfoList[i].inven_type ).rewardIconName;

                    // Every slot except the last is resized to its sprite's pixel size; the last
                    // keeps the size set in the scene.
                    if ( i < attendanceRewardItems.Length - 1 )
                    {
                        attendanceRewardItems[i].GetComponent<UISprite>().MakePixelPerfect();
                    }

                    // Turning the object off and on makes Unity run OnDisable and OnEnable on its
                    // components.
                    attendanceRewardItems[i].GetComponent<UISprite>().gameObject.SetActive( false );
                    attendanceRewardItems[i].GetComponent<UISprite>().gameObject.SetActive( true );
                    attendanceRewardItems[i].transform.FindChild( "Amount" ).GetComponent<UILabel>().text = GetAttendanceInfo( i, rewardInfoList[i].inven_type ).rewardAmount;
                }
                #endregion
            }
            catch
            {
            }
        }

        // 다음날이 되서 체크해야 하는 항목이 생걸때
        if ( check == "1" )
        {
            // Sets the firstAttendance and MsgNew flags in CustomPlayerPrefs.
            CustomPlayerPrefs.SetBool( LANVAREX.DataKey.firstAttendance, true );

            CustomPlayerPrefs.SetBool( LANVAREX.DataKey.MsgNew, true );

            // Set before the two-second delay so the panel cannot be closed while it waits for the
            // animation.
            isCheckeEventPlaying = true;
            // Drops any Invoke still pending from an earlier enable, so only one animation runs.
            if ( IsInvoking( "StartTodayCheckEvent" ) )
            {
                CancelInvoke( "StartTodayCheckEvent" );
            }
            Invoke( "StartTodayCheckEvent", 2f );

            // 오늘 체크가 체크되었으니 바로 끄기
            UnitySingleton<NetworkTableHelper>.instance.SetDayPrize( "0" );
        }
    }


    void OnDisable()
    {
        // Stops a pending or running animation. Because the coroutine was started by its string
        // name, StopCoroutine with that name can stop it.
        CancelInvoke( "StartTodayCheckEvent" );
        StopCoroutine( "CheckEventLogic" );
    }


    #region # 체크 이미지를 하나하나 더해주는 로직 
    void StartTodayCheckEvent()
    {
        // Started by name so OnDisable can stop it with StopCoroutine("CheckEventLogic").
        StartCoroutine( "CheckEventLogic" );
    }

    IEnumerator CheckEventLogic()
    {
        // If toDayIndex has no overlay, the close block is lifted at once and nothing is animated.
        if ( toDayIndex >= itemCheckList.Count )
        {
            isCheckeEventPlaying = false;
            yield break;
        }

        GameObject attendanceGo = itemCheckList[toDayIndex];
        if ( attendanceGo )
        {
            attendanceGo.transform.localPosition = Vector3.zero;

            UISprite attendanceSprite = attendanceGo.GetComponent<UISprite>();
            if ( attendanceSprite )
            {
                // Grows the fill from 0 by 0.05 each frame, about 20 frames, to draw the tick in.
                attendanceSprite.fillAmount = 0f;
                attendanceGo.SetActive( true );

                while ( attendanceSprite.fillAmount < 1f )
                {
                    attendanceSprite.fillAmount += 0.05f;
                    yield return null;
                }
            }
            else
            {
                isCheckeEventPlaying = false;
                yield break;
            }
        }
        else
        {
            isCheckeEventPlaying = false;
            yield break;
        }

        // Every exit path clears isCheckeEventPlaying so PopupClose works again.
        isCheckeEventPlaying = false;
        yield break;
    }
    #endregion


    #region # 아이템 정보 셋팅
    /// <summary>
    /// Copies the reward amount for the slot unchanged. It parses invenType into an InventoryType
    /// and picks a sprite name: fixed names for currencies and tickets, or the level "1" icon
    /// looked up by the reward's prize id for weapons, armour and cards. Types not in the switch,
    /// or a null reward, leave the fields at their null defaults.
    /// </summary>
    public AttendanceRewardInfo GetAttendanceInfo( int index, string invenType )
    {
        AttendanceRewardInfo attendanceInfo = new AttendanceRewardInfo();

        NetworkPacketProtocol.CAttendanceReward rewardInfo = UnitySingleton<NetworkTableHelper>.instance.GetAttendanceReward()[index];
        if ( rewardInfo != null )
        {
            attendanceInfo.rewardAmount = rewardInfo.amount;

            LANVAREX.InventoryType inventoryType = UtilManager.StringToEnum<LANVAREX.InventoryType>( invenType );

            switch ( inventoryType )
            {
                case LANVAREX.InventoryType.MONEY:
                    {
                        attendanceInfo.rewardIconName = "Money";
                        break;
                    }
                case LANVAREX.InventoryType.CASH:
                    {
                        attendanceInfo.rewardIconName = "Jewel";
                        break;
                    }
                case LANVAREX.InventoryType.MANDOO:
                    {
                        attendanceInfo.rewardIconName = "Mandoo";
                        break;
                    }
                case LANVAREX.InventoryType.UP_STONE:
                    {
                        attendanceInfo.rewardIconName = "icon_upgradestone";
                        break;
                    }
                case LANVAREX.InventoryType.B_STUFF_TICKET:
                    {
                        attendanceInfo.rewardIconName = "A_Ticket_N";
                        break;
                    }
                case LANVAREX.InventoryType.S_STUFF_TICKET:
                    {
                        attendanceInfo.rewardIconName = "A_Ticket_S";
                        break;
                    }
                case LANVAREX.InventoryType.B_CARD_TICKET:
                    {
                        attendanceInfo.rewardIconName = "C_Ticket_N";
                        break;
                    }
                case LANVAREX.InventoryType.S_CARD_TICKET:
                    {
                        attendanceInfo.rewardIconName = "C_Ticket_S";
                        break;
                    }
                case LANVAREX.InventoryType.WEAPON:
                    {
                        attendanceInfo.rewardIconName = UnitySingleton<DataManager>.instance.GetWeaponInfo( rewardInfo.prize, "1" ).iconName;     // 1레벨 정보 넣어줌
                        break;
                    }
                case LANVAREX.InventoryType.ARMOR:
                    {
                        attendanceInfo.rewardIconName = UnitySingleton<DataManager>.instance.GetArmorInfo( rewardInfo.prize, "1" ).iconName;       // 1레벨 정보 넣어줌
                        break;
                    }
                case LANVAREX.InventoryType.CARD:
                    {
                        attendanceInfo.rewardIconName = UnitySingleton<DataManager>.instance.GetSkillCardInfo( rewardInfo.prize, "1" ).iconName;   // 1레벨 정보 넣어줌
                        break;
                    }
                case LANVAREX.InventoryType.STUFF:
                    {
                        attendanceInfo.rewardIconName = UnitySingleton<DataManager>.instance.GetStuffInfo( rewardInfo.prize ).iconName;
                        break;
                    }
                case LANVAREX.InventoryType.CLEAR_TICKET:
                    {
                        attendanceInfo.rewardIconName = "ClearTicket";
                        break;
                    }
            }
        }

        return attendanceInfo;
    }

    /// <summary>
    /// Result of GetAttendanceInfo: the sprite name and amount text for one slot.
    /// </summary>
    public struct AttendanceRewardInfo
    {
        public string rewardIconName;
        public string rewardAmount;
    }
    #endregion

    public override void Awake_Init()
    {
        base.Awake_Init();
    }

    public override void Init()
    {
        base.Init();
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
    }
}
