/*
 * Shows the friend ranking of one normal stage, with its chapter and stage in the title.
 * Awake_Init picks which stage to show from the result button state. SetRankingShow then either
 * reuses the friend ranking DataManager has cached for that stage or asks the server for it. Both
 * paths end in RankingSortFromNormalMap, which adds the player's own entry when it is missing,
 * sorts by score, fills the pooled rows and caches the list for the stage.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Security.Cryptography;

public class UIStageSelectNormalPanel : UIPanelBase
{
	/// <summary>
	/// Prefab path of one ranking row; rows are pooled in rankingSlotItemList and created once.
	/// </summary>
	private string rankPanelPath = string.Format("{0}StageSelect_RankBar",LANVAREX.NGUIResourcesPath.NGUIStageSelectItemPath);
	private List<StageSelectRankController>	rankingSlotItemList = new List<StageSelectRankController>();
	
	public UILabel				rankName;
	public UIScrollView			rankPanelScrollView;
	public UIGrid				rankPanelGrid;

	/// <summary>
	/// Stage whose ranking is shown; a value of 0 turns off caching in RankingSortFromNormalMap.
	/// </summary>
	private int stageIdx;

	private const int			baseGameRankingMax				= 51;
	
	protected override void PopupClose(GameObject go)
	{
		
	}

	/// <summary>
	/// A stage of 0 is raised to 1 before the title is formatted. The chapter text id is offset by
	/// the chapter number, so chapter 2 reads text 13000064.
	/// </summary>
	void OnEnable()
	{
		DataManager dataMgr = UnitySingleton<DataManager>.instance;
		if(0 == dataMgr.Stage)
		{
			dataMgr.Stage = 1;
		}
		rankName.text = string.Format(dataMgr.GetText(13000114),dataMgr.GetText(13000062 + dataMgr.Chapter),dataMgr.Chapter,dataMgr.Stage);
	}
	
	public override void Awake_Init ()
	{
		base.Awake_Init ();

		// Ready shows the cleared stage and NextPlay the one after it. Any other state shows the
		// stage currently chosen on the stage-select panel, if that panel exists.
		if(UnitySingleton<DataManager>.instance.resultButtonState == DataManager.SelectResultButtonState.Ready)
			SetRankingShow(UnitySingleton<DataManager>.instance.GETStageClearIndex);
		else if(UnitySingleton<DataManager>.instance.resultButtonState == DataManager.SelectResultButtonState.NextPlay)
			SetRankingShow(UnitySingleton<DataManager>.instance.GETStageClearIndex + 1);
		else
		{
			if(Singleton<LobbyController>.instance.GETStageSelectPanel)
				SetRankingShow(Singleton<LobbyController>.instance.GETStageSelectPanel.GETStageInfo.StageID);
		}
	}
	

	/// <summary>
	/// Creates the row pool on the first call and hides every row. It then either uses the cached
	/// friend ranking or requests it from the server, whose reply arrives in RankingCallBack.
	/// </summary>
	public void SetRankingShow(int stageIndex)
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
		
		stageIdx = stageIndex;
		
		if(UnitySingleton<DataManager>.instance.IsFriendRankRegist(stageIdx))
		{
			RankingSortFromNormalMap(true);
		}
		else
		{
			Singleton<NetworkTableController>.instance.UserRanking(stageIndex.ToString(), RankingCallBack);
		}
	}
	
	/// <summary>
	/// The arguments are ignored; the list is read back from the network helper.
	/// </summary>
	private void RankingCallBack(string ret_code, string data)
	{
		RankingSortFromNormalMap(false);
	}
	
	#region SORT & RankinPanel
	
	/// <summary>
	/// Rank labels come from list position (i + 1), not from a server rank, and the first three
	/// positions get the hot-rank icons. The player's row is marked with the selector, rewards are
	/// hidden on all rows and the score is shown. Rows after the list are hidden, and drag
	/// scrolling is enabled only above 4 active rows.
	/// </summary>
	private void FriendRankingInfoSort(List<NetworkPacketProtocol.CStageFriendRankingInfo> friendRankInfo)
	{			
		SortByNormalStageDecending(ref friendRankInfo);

		string[] rankHotName = new string[] {"rank_1st","rank_2nd","rank_3rd"};


		for( int i = 0 ; i<friendRankInfo.Count ; ++i)
		{
			if(friendRankInfo[i] != null)
			{
				if( i < 3 )
					rankingSlotItemList[i].SetUseHotRank(rankHotName[i],true);
				else
					rankingSlotItemList[i].SetUseHotRank(string.Empty,false);

				if(friendRankInfo[i].user_idx == UnitySingleton<NetworkTableHelper>.instance.GetUseCharacter().user_idx)
					rankingSlotItemList[i].SetSelector(true);
				else
					rankingSlotItemList[i].SetSelector(false);

				string countryName = UnitySingleton<NetworkTableHelper>.instance.GetCountryName(friendRankInfo[i].country);

				rankingSlotItemList[i].SetCountry(LANVAREX.NGUIResourcesPath.NGUIFlagPath + countryName + "/" + friendRankInfo[i].country);
				rankingSlotItemList[i].SetRankRewardAllDisable();
				int rankingCount = i+1;
				rankingSlotItemList[i].gameObject.SetActive(true);
				rankingSlotItemList[i].SetRankingInfo(rankingCount.ToString(),Singleton<PlayerAccountManager>.instance.SelectIDName(friendRankInfo[i].use_char),friendRankInfo[i].nick_name,friendRankInfo[i].score,false);
			}
		}
		
		for( int i = friendRankInfo.Count ; i<rankingSlotItemList.Count ; ++i)
			rankingSlotItemList[i].gameObject.SetActive(false);
		
		int count = 0;
		for( int i = 0 ; i<rankingSlotItemList.Count ; ++i )
		{
			if(rankingSlotItemList[i].gameObject.activeSelf)
				count += 1;
		}
		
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
	}
	
	/// <summary>
	/// Before sorting, the player's own ranking is appended when no entry shares the current
	/// character's user_idx, so the player appears once among the friends.
	/// </summary>
	private void RankingSortFromNormalMap(bool isGetFriendRank)
	{
		List<NetworkPacketProtocol.CStageFriendRankingInfo> friendRankInfo = new List<NetworkPacketProtocol.CStageFriendRankingInfo>();
		friendRankInfo.Clear();
		
		if(isGetFriendRank)
		{
			friendRankInfo = UnitySingleton<DataManager>.instance.GetFriendRanking(stageIdx);
		}
		else
		{	
			friendRankInfo = UnitySingleton<NetworkTableHelper>.instance.GetFriendrankingInfo();
		}
		
		if(UnitySingleton<NetworkTableHelper>.instance.GetMyRankingInfo() != null)
		{
			bool hasMyInfo = false;
			if(friendRankInfo != null && friendRankInfo.Count > 0)
			{
				for( int i = 0 ; i<friendRankInfo.Count ; ++i)
				{
					if(friendRankInfo[i] != null && 
					   friendRankInfo[i].user_idx == UnitySingleton<NetworkTableHelper>.instance.GetUseCharacter().user_idx)
					{
						hasMyInfo	= true;
					}
				}
			}
			if(!hasMyInfo)
				friendRankInfo.Add(UnitySingleton<NetworkTableHelper>.instance.GetMyRankingInfo());
		}
		
		FriendRankingInfoSort(friendRankInfo);
		// The sorted list, including any added own entry, is stored per stage so that showing the
		// same stage again skips the server request.
		if(0	!=	stageIdx)
		{
			UnitySingleton<DataManager>.instance.SetFriendRanking(stageIdx,friendRankInfo.ToArray());
		}
	}

	/// <summary>
	/// Sorts in place by descending numeric score. Example: scores "100","300","200" become
	/// 300,100,200 after the first pass and 300,200,100 after the second. Pairs that include a null
	/// entry are not compared.
	/// </summary>
	public void SortByNormalStageDecending(ref List<NetworkPacketProtocol.CStageFriendRankingInfo> rankingList)
	{


		#region OldVersion
		string selectionValue1="";
		string selectionValue2="";
		
		int i;
		int j;
		NetworkPacketProtocol.CStageFriendRankingInfo cFriendRank = null;
		for( i = 0 ; i<rankingList.Count - 1; ++i)
		{
			for( j = i+1 ; j<rankingList.Count ; ++j)
			{
				if(rankingList[i] != null && rankingList[j] != null)
				{
					selectionValue1 = string.Empty;
					selectionValue2 = string.Empty;
					selectionValue1 = rankingList[i].score;
					selectionValue2 = rankingList[j].score;
					
					int intValue1 = Convert.ToInt32(selectionValue1);
					int intValue2 = Convert.ToInt32(selectionValue2);
					
					if(intValue1 < intValue2)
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
		base.OnDestroy();
	}
}
