/*
 * Shows the infinity-mode ranking list and a live countdown to the weekly ranking reset, and lets
 * the player switch between the two infinity difficulties. On enable it restores the saved
 * difficulty into infinityCurrentIndex and rankDifficultyState, then waits for the lobby goods
 * update. That update's callback starts the one-second countdown and loads the ranking. Every
 * ranking load hides the pooled rows and asks the server for the ranking of the current
 * difficulty. On reply it fills row 0 with the player's own entry and the following rows with the
 * others sorted by rank, and then lays out the grid again.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;
using System;
using System.Security.Cryptography;

public class UIStageSelectInfinityPanel : UIPanelBase
{
	public UILabel				rankName;
	public UIScrollView			rankPanelScrollView;
	public UIGrid				rankPanelGrid;
	public UILabel				nextRankRemainderTime;
	
	public GameObject			easySelector;
	public GameObject			hardSelector;

	/// <summary>
	/// Prefab path of one ranking row, built from the shared stage-select item path prefix.
	/// </summary>
	private string				rankPanelPath					= string.Format("{0}StageSelect_RankBar",LANVAREX.NGUIResourcesPath.NGUIStageSelectItemPath);
	/// <summary>
	/// Row pool, filled once with baseGameRankingMax rows by SetRankingShow and reused for every
	/// later load.
	/// </summary>
	private List<StageSelectRankController>	rankingSlotItemList = new List<StageSelectRankController>();

	/// <summary>
	/// Row count of the pool: slot 0 for the player plus up to 50 other entries.
	/// </summary>
	private const int			baseGameRankingMax				= 51;
	/// <summary>
	/// Difficulty passed to each row's SetRankReward; kept in step with infinityCurrentIndex.
	/// </summary>
	private LANVAREX.RankingDifficulty rankDifficultyState = LANVAREX.RankingDifficulty.NONE;
	/// <summary>
	/// Amount taken off the countdown on each timer tick.
	/// </summary>
	private int					minusValue						= 1;
	/// <summary>
	/// Copy of DataManager's saved infinity difficulty: 0 selects normal and any other value hard.
	/// It is also sent to the server as the ranking key.
	/// </summary>
	private int					infinityCurrentIndex;
	
	#region ClockValue 
	
	/// <summary>
	/// Countdown parts, set by NextRankRemainderInit and decremented each second by
	/// NextRankRemainderTimer.
	/// </summary>
	private int day;
	private int hour;
	private int minute;
	private int second;
	
	#endregion

	/// <summary>
	/// Empty, so popup close requests do nothing on this panel.
	/// </summary>
	protected override void PopupClose(GameObject go)
	{
		
	}

	void OnEnable()
	{
		transform.FindChild("InfinityDifficultySelector").gameObject.SetActive(true);

		infinityCurrentIndex = UnitySingleton<DataManager>.instance.GETInfinityDifficulty;

		// Saved difficulty 0 maps to ALL_NORMAL with play mode 2, and any other value maps to
		// ALL_HARD with play mode 3. These are the same pairs the selector handlers set.
		if(UnitySingleton<DataManager>.instance.GETInfinityDifficulty == 0)
		{
			rankDifficultyState	= LANVAREX.RankingDifficulty.ALL_NORMAL;
			UnitySingleton<StageSelectController>.instance.SetGamePlayMandu(2);
		}
		else
		{
			rankDifficultyState	= LANVAREX.RankingDifficulty.ALL_HARD;
			UnitySingleton<StageSelectController>.instance.SetGamePlayMandu(3);
		}

		rankName.text =  UnitySingleton<DataManager>.instance.GetText(13000203);

		// Both selectors are rebound on every enable.
		Singleton<NGUIHelper>.instance.UIEventListenerConfirm(easySelector,new UIEventListener.VoidDelegate(EasyGameStart),false);
		Singleton<NGUIHelper>.instance.UIEventListenerConfirm(hardSelector,new UIEventListener.VoidDelegate(HardGameStart),false);
		
		// The countdown stays hidden until the goods update calls back, because only then are its
		// values initialised.
		nextRankRemainderTime.gameObject.SetActive(false);
		Singleton<LobbyController>.instance.GETGoodsPanel.UpdateExternalGoods(NextRankRemainderCallBack);
	}
	
	public override void Init ()
	{
		base.Init ();
	}

	/// <summary>
	/// Runs after the lobby goods update: computes the countdown, shows it and starts a timer that
	/// ticks every second with no initial delay.
	/// </summary>
	private void NextRankRemainderCallBack()
	{
		NextRankRemainderInit();
		nextRankRemainderTime.gameObject.SetActive(true);
		
		// Cancelling first keeps repeated callbacks from stacking several timers that would each
		// decrement the countdown.
		if(IsInvoking("NextRankRemainderTimer"))
			CancelInvoke("NextRankRemainderTimer");
		InvokeRepeating("NextRankRemainderTimer",0,1);

		// Sets rankDifficultyState from infinityCurrentIndex, so the list and the reward icons
		// both follow the saved difficulty.
		AllRankingClicked(null);
	}

	/// <summary>
	/// Computes the time left until 23:59:59 on the coming Sunday of server time. Example:
	/// Wednesday 10:00:00 adds 4 days to reach Sunday, and Sunday 23:59:59 minus Wednesday 10:00:00
	/// gives 4 days 13:59:59. On a Sunday the target is the same day.
	/// </summary>
	private void NextRankRemainderInit()
	{
		DateTime currentDate = UtilManager.ReturnServerDateTime();

        DateTime fixedDateTime = default(DateTime);
		switch(currentDate.DayOfWeek)
		{
		case DayOfWeek.Monday : 	fixedDateTime = currentDate.AddDays(6);  break;
		case DayOfWeek.Tuesday : 	fixedDateTime = currentDate.AddDays(5);  break;
		case DayOfWeek.Wednesday :	fixedDateTime = currentDate.AddDays(4);  break;
		case DayOfWeek.Thursday : 	fixedDateTime = currentDate.AddDays(3);  break;
		case DayOfWeek.Friday : 	fixedDateTime = currentDate.AddDays(2);  break;
		case DayOfWeek.Saturday : 	fixedDateTime = currentDate.AddDays(1);  break;
		case DayOfWeek.Sunday :		fixedDateTime = currentDate.AddDays(0);  break;
		}

		// Only the date of fixedDateTime is kept; the time of day is forced to 23:59:59.
		DateTime newDateTime = new DateTime(fixedDateTime.Year,fixedDateTime.Month,fixedDateTime.Day,23,59,59);
		TimeSpan nextRankRemainder = newDateTime - currentDate;
		
		day 	= nextRankRemainder.Days;
		hour	= nextRankRemainder.Hours;
		minute	= nextRankRemainder.Minutes;
		second	= nextRankRemainder.Seconds;
	}
	
	/// <summary>
	/// Decrements the countdown by one second, borrowing across fields, and writes it to the label.
	/// Because of this, the first tick already shows one second less than the computed value.
	/// Example: 0d 1h 0m 0s becomes 0d 0h 59m 59s.
	/// </summary>
	private void NextRankRemainderTimer()
	{		
		if(second == 0)
		{
			if(minute == 0)
			{
				if(hour == 0)
				{
					// When all fields reach zero the countdown wraps to 6d 23h 59m 59s rather than
					// being recomputed from the server time.
					if(day == 0){
						day = 6;
						hour = 23;
						minute = 59;
						second = 59;
					} else{
						day -= minusValue;
						hour = 23;
						minute = 59;
						second = 59;
					}
				}
				else
				{
					hour -= minusValue;
					minute = 59;
					second = 59;
				}
			}
			else
			{
				minute -= minusValue;
				second = 59;
			}
		}
		else
		{
			second -= minusValue;
		}
		
		// The format text receives day, hour, minute and second as arguments 0 to 3.
		nextRankRemainderTime.text = string.Format(UnitySingleton<DataManager>.instance.GetText(13001455),day,hour,minute,second);
	}

	/// <summary>
	/// Stops the countdown while hidden; OnEnable restarts it through the goods callback.
	/// </summary>
	void OnDisable()
	{	
		CancelInvoke("NextRankRemainderTimer");
	}
	
	
	/// <summary>
	/// Reloads the list for the saved difficulty. The GameObject argument is not used, so null is
	/// accepted.
	/// </summary>
	public void AllRankingClicked(GameObject go)
	{
		rankDifficultyState	= infinityCurrentIndex == 0 ? LANVAREX.RankingDifficulty.ALL_NORMAL : LANVAREX.RankingDifficulty.ALL_HARD;
		
		SetRankingShow();
	}
	
	/// <summary>
	/// Clicking the easy selector switches to difficulty 1: it hides itself, shows the hard
	/// selector, saves 1 to DataManager, sets play mode 3 and reloads the ranking for the new
	/// index.
	/// </summary>
	public void EasyGameStart(GameObject go)
	{
		easySelector.SetActive(false);
		hardSelector.SetActive(true);
		rankDifficultyState	= LANVAREX.RankingDifficulty.ALL_HARD;
		UnitySingleton<DataManager>.instance.GETInfinityDifficulty = 1;
		infinityCurrentIndex = UnitySingleton<DataManager>.instance.GETInfinityDifficulty;
		UnitySingleton<StageSelectController>.instance.SetGamePlayMandu(3);
		SetRankingShow();
	}
	
	/// <summary>
	/// Mirror of EasyGameStart: switches back to difficulty 0 with play mode 2 and swaps the
	/// selectors the other way.
	/// </summary>
	public void HardGameStart(GameObject go)
	{
		easySelector.SetActive(true);
		hardSelector.SetActive(false);
		rankDifficultyState	= LANVAREX.RankingDifficulty.ALL_NORMAL;
		UnitySingleton<DataManager>.instance.GETInfinityDifficulty = 0;
		infinityCurrentIndex = UnitySingleton<DataManager>.instance.GETInfinityDifficulty;
		UnitySingleton<StageSelectController>.instance.SetGamePlayMandu(2);
		SetRankingShow();
	}
	
	/// <summary>
	/// Builds the row pool on the first call only and hides every row so stale entries do not show
	/// while waiting. It then requests the ranking for infinityCurrentIndex, and RankingCallBack
	/// fills the rows.
	/// </summary>
	public void SetRankingShow()
	{
		if(rankingSlotItemList.Count <= 0)
		{
			for( int i = 0 ; i<baseGameRankingMax ; ++i)
			{
				GameObject go = UnitySingleton<ResourceManager>.instance.LoadPrefap(rankPanelPath,rankPanelGrid.gameObject,Vector3.zero,Vector3.zero);
				go.name = i.ToString();
				rankingSlotItemList.Add(go.GetComponent<StageSelectRankController>());
			}
		}
		
		for( int i = 0 ; i<rankingSlotItemList.Count ; ++i )
			rankingSlotItemList[i].gameObject.SetActive(false);

		Singleton<NetworkTableController>.instance.UserInfinityRanking(infinityCurrentIndex.ToString(),RankingCallBack);
	}
	
	/// <summary>
	/// The return code and data are ignored; the sort reads the ranking held by the network helper.
	/// </summary>
	private void RankingCallBack(string ret_code, string data)
	{
		InfinityRankingInfoSort();
	}
	
	#region SORT & RankinPanel

	/// <summary>
	/// Fills row 0 with the player's own entry and rows from 1 onward with the other players, then
	/// lays out the grid. Ranks 1 to 3 get a hot-rank icon from rankHotName; for example, ranking
	/// "2" picks index 1, "rank_2nd". int.Parse throws if a ranking is not an integer string.
	/// </summary>
	private void InfinityRankingInfoSort()
	{
		int rankingPanelIndex 		= 0;
		string[] rankHotName		= new string[] {"rank_1st","rank_2nd","rank_3rd"};
		
		NetworkPacketProtocol.CInfinityStageRankingInfo myInfo 			= UnitySingleton<NetworkTableHelper>.instance.GetInfinityMyRankingInfo();
		NetworkPacketProtocol.CInfinityStageRankingScoreInfo myScoreInfo	= UnitySingleton<NetworkTableHelper>.instance.GetInfinityMyRankingScoreInfo();

		//-- 유저 랭킹이 있을경우			
		if(myInfo != null && (myInfo.user_idx == UnitySingleton<NetworkTableHelper>.instance.GetUseCharacter().user_idx))
		{
			rankingSlotItemList[rankingPanelIndex].SetSelector(true);

			int rankNum = int.Parse(myInfo.ranking);
			if(rankNum > 0 && rankNum < 4)
				rankingSlotItemList[rankingPanelIndex].SetUseHotRank(rankHotName[rankNum-1],true);
			else
				rankingSlotItemList[rankingPanelIndex].SetUseHotRank(string.Empty,false);
			
			// The player's own flag path uses the country folder saved in player prefs, not a name
			// looked up from the country code.
			rankingSlotItemList[rankingPanelIndex].SetCountry(LANVAREX.NGUIResourcesPath.NGUIFlagPath + CustomPlayerPrefs.GetStringData(LANVAREX.DataKey.SelectedContry)+ "/" +myInfo.country);
			
			rankingSlotItemList[rankingPanelIndex].gameObject.SetActive(true);
			rankingSlotItemList[rankingPanelIndex].SetRankReward(rankDifficultyState,myInfo.ranking);
			
			rankingSlotItemList[rankingPanelIndex].SetWaveAndKillCount(myScoreInfo.wave,myScoreInfo.kill_count);
			rankingSlotItemList[rankingPanelIndex].SetRankingInfo(myInfo.ranking,Singleton<PlayerAccountManager>.instance.SelectIDName(myInfo.use_char),myInfo.nick_name,string.Empty,false);
		}
		//-- 내 유저의 랭킹이 없을경우	
		else
		{
			rankingSlotItemList[rankingPanelIndex].SetSelector(true);
			rankingSlotItemList[rankingPanelIndex].SetUseHotRank(string.Empty,false);
			rankingSlotItemList[rankingPanelIndex].gameObject.SetActive(true);
			// With no server rank, rewards are hidden. Wave and kill count fall back to "0" when
			// no score exists either.
			rankingSlotItemList[rankingPanelIndex].SetRankRewardAllDisable();
			if(myScoreInfo != null )
				rankingSlotItemList[rankingPanelIndex].SetWaveAndKillCount(myScoreInfo.wave,myScoreInfo.kill_count);
			else
			{
				rankingSlotItemList[rankingPanelIndex].SetWaveAndKillCount("0","0");
			}
			rankingSlotItemList[rankingPanelIndex].SetCountry(LANVAREX.NGUIResourcesPath.NGUIFlagPath + CustomPlayerPrefs.GetStringData(LANVAREX.DataKey.SelectedContry)+ "/" + UnitySingleton<CountryController>.instance.CountryFlag);
			
			// The stored nick name is Base64 of its UTF-8 bytes and is decoded back here.
			string nickName			= Encoding.UTF8.GetString(Convert.FromBase64String( CustomPlayerPrefs.GetStringData(LANVAREX.NetworkDataKey.nick_name)));
			NetworkPacketProtocol.CUserCharList userCharInfo	= UnitySingleton<NetworkTableHelper>.instance.GetUseCharacter();
			
			string charNameKey 		= string.Empty;
			// Maps the character id to the name key passed to the row; an unknown id leaves the
			// key empty.
			switch(userCharInfo.char_id)
			{
			case "3010001" : charNameKey = "joun"; break;
			case "3020001" : charNameKey = "kuwanwoo"; break;
			case "3030001" : charNameKey = "jangbi"; break;
			case "3040001" : charNameKey = "chosun"; break;
			}
			string myRankingKey		= string.Empty;
			// The rank label stays empty when the server sent neither a rank nor a score;
			// otherwise a fixed text is shown instead of a number.
			if(myInfo == null && myScoreInfo == null)
			{
				myRankingKey = string.Empty;
			}
			else
			{
				myRankingKey = UnitySingleton<DataManager>.instance.GetText(15000066);
			}

			rankingSlotItemList[rankingPanelIndex].SetRankingInfo(myRankingKey,charNameKey,nickName,string.Empty,true);
		}
		
		rankingPanelIndex = 1;
		List<NetworkPacketProtocol.CInfinityStageRankingInfo> infinityRankingInfo
			= UnitySingleton<NetworkTableHelper>.instance.GetInfinityRankingInfo();
		
		// Sorted so that smaller rank numbers fill the upper rows.
		SortByInfinityStageDecending(ref infinityRankingInfo);
		
		// The player's own entry is removed so it does not appear twice next to row 0.
		if(myInfo != null){
			for(int i = 0 ; i<infinityRankingInfo.Count ; ++i)
			{
				if(infinityRankingInfo[i] != null){
					if(infinityRankingInfo[i].user_idx == myInfo.user_idx)
						infinityRankingInfo.RemoveAt(i);
				}
			}
		}

		int rankInfoMax = infinityRankingInfo.Count;
		// rankingPanelIndex advances only for non-null entries, so the filled rows stay contiguous
		// from index 1.
		for(int i = 0 ; i<rankInfoMax ; ++i)
		{
			if(infinityRankingInfo[i] != null)
			{
				int rankNum = int.Parse(infinityRankingInfo[i].ranking);
				if(rankNum > 0 && rankNum < 4)
					rankingSlotItemList[rankingPanelIndex].SetUseHotRank(rankHotName[rankNum-1],true);
				else
					rankingSlotItemList[rankingPanelIndex].SetUseHotRank(string.Empty,false);

				rankingSlotItemList[rankingPanelIndex].SetSelector(false);
				rankingSlotItemList[rankingPanelIndex].SetRankReward(rankDifficultyState,infinityRankingInfo[i].ranking);
				rankingSlotItemList[rankingPanelIndex].gameObject.SetActive(true);
				
				rankingSlotItemList[rankingPanelIndex].SetWaveAndKillCount(infinityRankingInfo[i].wave,infinityRankingInfo[i].kill_count);
				// Other players' flags use a folder name looked up from their country code.
				string countryName = UnitySingleton<NetworkTableHelper>.instance.GetCountryName(infinityRankingInfo[i].country);
				
				rankingSlotItemList[rankingPanelIndex].SetCountry(LANVAREX.NGUIResourcesPath.NGUIFlagPath 
				                                                  + countryName + "/" + infinityRankingInfo[i].country);
				
				rankingSlotItemList[rankingPanelIndex].SetRankingInfo(rankNum.ToString(),
				                                                      Singleton<PlayerAccountManager>.instance.SelectIDName(infinityRankingInfo[i].use_char),
				                                                      infinityRankingInfo[i].nick_name,string.Empty,false);
				
				rankingPanelIndex += 1;
			}
		}
		
		SetTableReposition();
	}

	/// <summary>
	/// Counts the active rows and hides every row from that count onward. This relies on the active
	/// rows being contiguous from index 0, as the fill loops make them. Drag scrolling is enabled
	/// only above 4 rows: 3 rows leave the list fixed, and 6 make it scrollable.
	/// </summary>
	private void SetTableReposition()
	{
			int count = 0;
			for( int i = 0 ; i<rankingSlotItemList.Count ; ++i )
			{
				if(rankingSlotItemList[i].gameObject.activeSelf)
					count += 1;
			}

			for(int i = count ; i<rankingSlotItemList.Count ; ++i)
					rankingSlotItemList[i].gameObject.SetActive(false);

			bool isDragScroll = false;
			if(count > 4)
				isDragScroll = true;
			else 
				isDragScroll = false;

			for(int i = 0 ; i<rankingSlotItemList.Count ; ++i)
			{
				if(rankingSlotItemList[i] != null && rankingSlotItemList[i].gameObject != null)
				{
					rankingSlotItemList[i].GetComponent<UIDragScrollView>().enabled = isDragScroll;
				}
			}

	
			rankPanelGrid.Reposition();
			NGUIHelper.SetTableReposition(false,rankPanelGrid.gameObject,Vector3.up*3,null);
	}
	
	/// <summary>
	/// Sorts in place by ascending numeric ranking, so rank 1 comes first, swapping whenever an
	/// earlier entry has a larger rank. Example: "3","1","2" becomes 1,3,2 after the first pass and
	/// 1,2,3 after the second. Pairs that include a null entry are skipped, so nulls stay in place.
	/// </summary>
	public void SortByInfinityStageDecending(ref List<NetworkPacketProtocol.CInfinityStageRankingInfo> rankingList)
	{
		#region OldVersion
		string selectionValue1="";
		string selectionValue2="";
		
		int i;
		int j;
		NetworkPacketProtocol.CInfinityStageRankingInfo cFriendRank = null;

		for( i = 0 ; i<rankingList.Count - 1; ++i)
		{
			for( j = i+1 ; j<rankingList.Count ; ++j)
			{
				if(rankingList[i] != null && rankingList[j] != null)
				{
					selectionValue1 = rankingList[i].ranking;
					selectionValue2 = rankingList[j].ranking;
					
					int intValue1 = Convert.ToInt32(selectionValue1);
					int intValue2 = Convert.ToInt32(selectionValue2);
					
					if(intValue1 > intValue2)
					{
						cFriendRank = rankingList[i];
						rankingList[i] = rankingList[j];
						rankingList[j] = cFriendRank;
					}
				}
			}
		}
		#endregion
	}
	
	/// <summary>
	/// Delegates to the base panel's AnimationEndSuccess.
	/// </summary>
	public void HideRankingPanel()
	{
		AnimationEndSuccess();
	}

	#endregion

	public override void OnDestroy ()
	{
		base.OnDestroy ();
	}
}
