/*
 * Builds the quest list from DataManager's quest table and per-quest preference values. It also
 * scrolls a two-piece background and lets other code rename list entries through a registered
 * command. Awake_Init sorts quest ids and adds bars in four passes: current, completed without
 * reward, waiting, rewarded. Bars get consecutive keys from 0 and names equal to those keys. Init
 * registers QuestTableResetCommand under questTableResetPosition. Running that command calls
 * ExternalTableReset, which gives a GameObject a new name above the last bar's and requests a
 * reposition.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LANVAREX;

public class QuestTableResetCommand : Command
{
	/// <summary>
	/// Stays null when the constructor gets null, in which case Excute throws
	/// NullReferenceException.
	/// </summary>
	private UIQuestPanel panelQuest = null;			
	public QuestTableResetCommand(UIQuestPanel questPanel)
	{
        if (questPanel != null)
        {
            panelQuest = questPanel;
        }
	}

    public override bool Excute(object arg)
    {
        // arg must be a GameObject; anything else throws InvalidCastException on the cast.
        panelQuest.ExternalTableReset((GameObject)arg);
        return base.Excute(arg);
    }
	
}
public class UIQuestPanel : UIPanelBase {
	
	public Transform questBgParent;
	public Transform[] questBgChilds;
	public float questBgChildsSpeed = 0.5f;
	/// <summary>
	/// How many 1136-unit widths have scrolled past; the next swap happens when the parent moves
	/// beyond one more width.
	/// </summary>
	private int questBgChildCurrentCount = 1;
	
	
	public static string questTableResetPosition = "questTableResetPosition";
	public UIGrid table;
	private int lastQuestIndex = 1;	
    
    private Dictionary<int, UIQuestBar> questBarTable = new Dictionary<int, UIQuestBar>();
    private List<int> allQuestIDList = new List<int>();


	/// <summary>
	/// Every read increments the counter, so the first read returns 2. Above 100000 it drops to
	/// 10000 before incrementing: 100001 becomes 10001.
	/// </summary>
	private int GETQuestLastIndex
	{
		get
		{
			
			if(lastQuestIndex > 100000)
			{
				lastQuestIndex = 10000;
			}
			
			++lastQuestIndex;
			return lastQuestIndex;
		}
		
	}
	
	public void ExternalTableReset(GameObject go)
	{		
		// Keys run 0 to Count-1, and each bar is named after its key. With 5 bars the last is
		// named 4, so a first call gives 4 + 2 = 6. With no bars, key -1 throws
		// KeyNotFoundException.
		int calculationIndex = Convert.ToInt32(questBarTable[questBarTable.Count - 1].name) + GETQuestLastIndex;
		go.name = calculationIndex.ToString();
		table.repositionNow = true;				
	}
	
	private void OnEnable()
	{				
		NGUIHelper.SetTableReposition(table.gameObject, Vector3.zero, 8f, null);
	}
    
	public override void Init ()
	{
	    base.Init ();
		// Other code runs ExternalTableReset by looking this command up under
		// questTableResetPosition.
		Singleton<CommandManager>.instance.Add(questTableResetPosition, new QuestTableResetCommand(this));
	}
	
    
    
    public override void Awake_Init()
    {
        base.Awake_Init();

        // Both collections are cleared first, so keys from an earlier build cannot collide in
        // CreateQuestBar's Add.
        allQuestIDList.Clear();
        questBarTable.Clear();

        foreach (int key in UnitySingleton<DataManager>.instance.GETQuestTable.Keys)
        {
            allQuestIDList.Add(key);
        }
        allQuestIDList.Sort();

        int count = allQuestIDList.Count;
        int checkLevel = 0;
        
        //현재퀘스트
        for (int i = 0; i < count; i++)
        {
            int index = allQuestIDList[i];
            // A quest belongs to a group when the stored value equals its own id. Only the first
            // current quest is shown, and a quest can appear in several groups. The indexing after
            // CreateQuestBar needs a non-zero id, since id 0 adds no bar.
            if (CustomPlayerPrefs.GetIntData(DataKey.QuestCurrentID) == index)
            {
                CreateQuestBar(index,"UIQuestItem_Current",checkLevel);

                string questName = UnitySingleton<DataManager>.instance.QuestButtonText(QUEST_TEXT_TYPE.QUEST_CURRENT);
                // Converts literal backslash-n sequences in the table text into real line breaks.
                questName = questName.Replace("\\n", "\n");

                questBarTable[checkLevel].GETQuestName.text = questName;
                questBarTable[checkLevel].GETQuestRewardState.text = UnitySingleton<DataManager>.instance.QuestButtonInfo(QUEST_TEXT_TYPE.QUEST_CURRENT);
                checkLevel++;
                break;
            }
        }

        //현재퀘스트 완료되었으나 보상은 받지 않음.
		for (int i = 0; i < count; i++)
		{
            int index = allQuestIDList[i];

            if (CustomPlayerPrefs.GetIntData(string.Format(DataKey.QuestCompleteObtainedItem,index)) == index)			
			{
                CreateQuestBar(index, "UIQuestItem_CompleteWait", checkLevel);

                string questName =UnitySingleton<DataManager>.instance.QuestButtonText(QUEST_TEXT_TYPE.QUEST_COMPLETE_OBTAINED);
                questName = questName.Replace("\\n","\n");

                questBarTable[checkLevel].GETQuestName.text = questName;
                questBarTable[checkLevel].GETQuestRewardState.text = UnitySingleton<DataManager>.instance.QuestButtonInfo(QUEST_TEXT_TYPE.QUEST_COMPLETE_OBTAINED);
                questBarTable[checkLevel].SetQuestCompleteRewardItem(index);
				checkLevel++;				
			}
		}

        //대기중
        for (int i = 0; i < count; i++)
        {
            int index = allQuestIDList[i];
            if (CustomPlayerPrefs.GetIntData(string.Format(DataKey.QuestWaitID, index)) == index)
            {
                CreateQuestBar(index, "UIQuestItem_Wait", checkLevel);               
                string questName = UnitySingleton<DataManager>.instance.QuestButtonText(QUEST_TEXT_TYPE.QUEST_WAIT);
                questName = questName.Replace("\\n", "\n");

                questBarTable[checkLevel].GETQuestName.text = questName;
                questBarTable[checkLevel].GETQuestRewardState.text = UnitySingleton<DataManager>.instance.QuestButtonInfo(QUEST_TEXT_TYPE.QUEST_WAIT);
                checkLevel++;
            }
        }

        //그외 완료처리 (보상받은 완료)
		for(int i = 0; i < count; i++)
		{
            int index = allQuestIDList[i];
			
			if(CustomPlayerPrefs.GetIntData(string.Format(DataKey.QuestCompleteID, index)) == index)
			{
                CreateQuestBar(index,"UIQuestItem_Complete", checkLevel);               
                string questName = UnitySingleton<DataManager>.instance.QuestButtonText(QUEST_TEXT_TYPE.QUEST_COMPLETE);
                questName = questName.Replace("\\n", "\n");

                questBarTable[checkLevel].GETQuestName.text = questName;
                questBarTable[checkLevel].GETQuestRewardState.text = UnitySingleton<DataManager>.instance.QuestButtonInfo(QUEST_TEXT_TYPE.QUEST_COMPLETE);
                checkLevel++;
			}
		}
		Resources.UnloadUnusedAssets();

		table.repositionNow = true;
		
    }

    /// <summary>
    /// Loads the named prefab under the table and makes sure it has a UIQuestBar. The object's name
    /// and dictionary key become barCreateIndex. It then sets the description, picks the button
    /// sprite from barName and fills the reward icon and value.
    /// </summary>
    private void CreateQuestBar(int questID,string barName,int barCreateIndex)
    {
        if (questID != 0)
        {
            GameObject obj = UnitySingleton<ResourceManager>.instance.LoadPrefap(NGUIResourcesPath.NGUILobbyPanelPath + barName, table.gameObject);
		
            if (!obj.GetComponent<UIQuestBar>())
            {
                obj.AddComponent<UIQuestBar>();
            }
            obj.name = barCreateIndex.ToString();
            questBarTable.Add(barCreateIndex, obj.GetComponent<UIQuestBar>());

            questBarTable[barCreateIndex] = obj.GetComponent<UIQuestBar>();
            questBarTable[barCreateIndex].GETQuestRewardTextInfo.text = UnitySingleton<DataManager>.instance.QuestText(UnitySingleton<DataManager>.instance.GETQuestTable, questID);

            switch (barName)
            {
                case "UIQuestItem_Current" :
                    questBarTable[barCreateIndex].GETQuestRewardButtonType.spriteName = "result_inactive";
                break;

                case "UIQuestItem_CompleteWait" :
                    questBarTable[barCreateIndex].GETQuestRewardButtonType.spriteName = "result_active";
                break;

                case "UIQuestItem_Wait":
                    questBarTable[barCreateIndex].GETQuestRewardButtonType.spriteName = "result_inactive";
                break;

                case "UIQuestItem_Complete":
                    questBarTable[barCreateIndex].GETQuestRewardButtonType.spriteName = "result_complete";
                break;

            }

            UIQuestBar rewardIconValue = questBarTable[barCreateIndex].GetComponent<UIQuestBar>();
            if (rewardIconValue)
            {
                UISprite icon = rewardIconValue.GETQuestRewardSprite;
                UILabel iconValue = rewardIconValue.GETQuestRewardValue;
                NGUIHelper.GetRewardItemIcon(UnitySingleton<DataManager>.instance.QuestReward(questID),questID, ref icon, ref iconValue);				
            }

        }
    }

	/// <summary>
	/// Moves the background left in world units, speed times seconds. The two children leapfrog:
	/// when local x passes -1136 times count, the count rises and child (count % 2) moves right by
	/// 2272. Starting from count 1, the first swap moves child 0 and the next moves child 1.
	/// </summary>
	private void Update()
	{
		if(questBgParent != null)
		{
			
			questBgParent.position += Vector3.left * Time.deltaTime * questBgChildsSpeed;
			
			Vector3 currentPos = questBgParent.localPosition;
			if((currentPos.x / -1136f) > questBgChildCurrentCount)
			{
				questBgChilds[++questBgChildCurrentCount % 2].localPosition += Vector3.right * 1136f * 2;
			}				
		}
	} 



	/// <summary>
	/// Object.Destroy takes effect after the current frame, so childCount stays stable while the
	/// loop runs. Destroy(table) removes the UIGrid component, not its GameObject.
	/// </summary>
	public override void OnDestroy ()
	{
        if (questBarTable != null && questBarTable.Count > 0)
        {
            List<int> delKey = new List<int>();
            delKey.Clear();

            Dictionary<int, UIQuestBar>.KeyCollection key = questBarTable.Keys;
            foreach (int barIndex in key)
            {
                delKey.Add(barIndex);
            }

            for (int i = 0; i < delKey.Count; i++)
            {
                if (questBarTable.ContainsKey(delKey[i]))
                {
                    questBarTable.Remove(delKey[i]);
                }
            }
            questBarTable.Clear();
        }

        if (table != null)
        {
            for (int i = 0; i < table.transform.childCount; i++)
            {
                Destroy(table.transform.GetChild(i).gameObject);
            }
            Destroy(table);
        }
	    base.OnDestroy ();
	}
}
