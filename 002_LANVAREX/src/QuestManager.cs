/*
 * Tracks two kinds of quest progress during a stage. LocalQuestBase holds the per-stage star
 * goals, seeded from DataManager's saved star-clear state, and GlobalQuestBase holds one
 * long-running quest whose progress is saved through CustomPlayerPrefs.
 * QuestManager.Initialization must run before any checks: it rebuilds the local goal dictionary
 * and, when a quest is in progress, creates the global quest from the saved keys. During play
 * QuestSuccessCheck and GlobalQueckCheck feed values in; at the end ExactCalculation turns cleared
 * goals into a star array and QuestClearConfirm saves the global outcome and promotes the next
 * waiting quest.
 */
using UnityEngine;
using System.Collections.Generic;

#region [ LocalQuestBase ]
/*----------------------------------------------------------------------------------
(퀘스트클레스)- LocalQuestBase
설명 : 스테이지 경험치 퀘스트 달성 정보
-----------------------------------------------------------------------------------*/
public class LocalQuestBase
{
    public string QuestName;          // 퀘스트 명
    private LANVAREX.Quest_Type m_QuestType;          // 퀘스트 타입

    /// <summary>
    /// For MonsterKill this counts calls to Check; for every other type it holds the last value
    /// passed in.
    /// </summary>
    protected int count;            // 현재 수량 체크
    protected int SuccessCount;     // 퀘스트 성공 조건 

    /// <summary>
    /// QuestClear starts from the saved star state and can only become true afterwards, while
    /// isOldClear keeps the starting value, so the two differ only for goals first cleared in this
    /// run.
    /// </summary>
    public bool QuestClear;         // 퀘스트 클리어 여부
    public bool isOldClear;         // 기존 퀘스트 클리어 여부

    public LocalQuestBase(string name, LANVAREX.Quest_Type _Type, int successCount)
    {
        m_QuestType = _Type;
        QuestName = name;
        SuccessCount = successCount;

        DataManager dataMgr = UnitySingleton<DataManager>.instance;

        // The saved array for the current chapter and stage is indexed by the quest type's integer
        // value, so each type added to the dictionary needs a valid index in that array.
        bool[] starClear = dataMgr.GetStageStarClearState(dataMgr.GetChangedStageIndex(dataMgr.Chapter, dataMgr.Stage));
        isOldClear = QuestClear = starClear[(int)_Type];
    }

    //-----------------------------------------------------------------------------
    // Method   : Check     <bool>
    //                          _iValue     <int>
    // Type     : Public
    // Name     : 퀘스트 달성 체크
    // Desc     : 
    //-----------------------------------------------------------------------------
    public virtual bool Check(int iValue)
    {
        // Goals already cleared, in this run or an earlier one, return true without changing
        // count.
        if (QuestClear)    // 클리어 했으면 체크안함, 바로 리턴
        {
            return true;
        }

        switch (m_QuestType)
        {
            // MonsterKill ignores iValue and adds one per call; other types replace count, so the
            // latest value decides. With MAXCombo and a target of 30, Check(25) returns false,
            // Check(31) clears it, and a later Check(5) still returns true through the early
            // return.
            case LANVAREX.Quest_Type.MonsterKill:
                count++;
                break;

            default:
                count = iValue;
                break;
        }

        bool result = false;

        // A target of 0, as None and AllClear use, clears on the first call with a value of 0 or
        // more, since 0 < 0 is false.
        if (count < SuccessCount)
        {
            result = false;
        }
        else
        {
            QuestClear = true;
            result = true;
        }
       
        return result;
    }

    //-----------------------------------------------------------------------------
    // Method   : Check     <bool>
    //                          없음
    // Type     : Public
    // Name     : 퀘스트 클리어 여부 반환
    // Desc     : 
    //-----------------------------------------------------------------------------
    public bool Check()
    {
        return QuestClear;
    }
}
#endregion

#region [ GlobalQuestBase ]
/*----------------------------------------------------------------------------------
(QuestManager)
설명 : 퀘스트 매니져 (순수 진행되던 고유번호 퀘스트)
-----------------------------------------------------------------------------------*/
public class GlobalQuestBase
{ 
    /// <summary>
    /// Public so QuestManager can compare it with the ID passed to GlobalQueckCheck before
    /// forwarding progress.
    /// </summary>
    public int        currentQuestID;             // <key>
    private int       questAchieveCurrent;        // 실시간으로 변하는 달성 수치
    private int       questAchieveMax;            // 달성 해야할 수치
    private bool      isCurrentQuestComplete;     // 현재 퀘스트가 끝났는가
    private bool      isCurrentQuestConfim;       // 현재 퀘스트의 컨펌이 끝났는가

    /// <summary>
    /// Starts from saved progress; completion and confirm flags start false even if achieveCurrent
    /// already reaches achieveMax, because only Check sets completion.
    /// </summary>
    public GlobalQuestBase(int Id, int achieveCurrent, int achieveMax, LANVAREX.TableStuff rewardInfo)
    {
        currentQuestID      = Id;               // 퀘스트 ID
        questAchieveCurrent = achieveCurrent ;  // 달성완료 총 값
        questAchieveMax     = achieveMax     ;  // 달성해야 할 수치
    }

    public bool GETCurrentQuestComplete
    {
        get
        {
            return isCurrentQuestComplete;
        }
    }

    public virtual bool Check(int achieveCurrentValue)
    {
        if(isCurrentQuestComplete)
        {
            // 이미 완료된 퀘스트
            return true;
        }

        // Progress adds up across calls: with 7 saved and a max of 10, Check(2) gives 9 and saves
        // it, then Check(1) gives 10 and completes.
        questAchieveCurrent += achieveCurrentValue;

        // The panel is told the new total before the completion test, so it also receives the
        // final value on the completing call.
        UtilManager.CallFunctionFromTarget(UnitySingleton<InGamePlayManager>.instance.GETMainGamePanel.gameObject, "GlobalQuestAchieveFlush", questAchieveCurrent);

        // Only unfinished progress is saved in this method; the completed state is written later
        // by QuestClearConfirm.
        if(questAchieveCurrent >= questAchieveMax) // 달성 할 수치가 넘어가는 순간
        {
            // 달성 조건이 완료됨
            isCurrentQuestComplete = true;
            UtilManager.CallFunctionFromTarget(UnitySingleton<InGamePlayManager>.instance.GETMainGamePanel.gameObject, "GlobalQuestComplete");
            return true;
        }
        else
        {
            // 진행중이므로 DB에 기록
            CustomPlayerPrefs.SetIntData(LANVAREX.DataKey.QuestCurrentAchieveCurrent, questAchieveCurrent);

            return false;
        }
    }

    /// <summary>
    /// 완료된 퀘스트에 진입 후 action 체크
    /// </summary>
    public void QuestClearConfirm()
    {
        // Runs once per quest object; later calls return at once whatever the game result.
        if (isCurrentQuestConfim)
        {
            return;
        }
        
        isCurrentQuestConfim = true;

        // Victory and EventDungeon save the clear only when the quest completed, Fail and Tutorial
        // reset saved progress to 0, and any other result just uses up the single confirm.
        switch(UnitySingleton<InGamePlayManager>.instance.GETGameResult)
        {
            case LANVAREX.GameResult.EventDungeon:
            case LANVAREX.GameResult.Victory:
                if (isCurrentQuestComplete)
                {
                    // 현재 퀘스트 플레이 삭제
                    CustomPlayerPrefs.DeleteRegistKey(LANVAREX.DataKey.QuestCurrentID);

                    // 퀘스트 클리어
                    CustomPlayerPrefs.SetIntData(string.Format(LANVAREX.DataKey.QuestCompleteObtainedItem, currentQuestID), currentQuestID);
                    CustomPlayerPrefs.SetBool(LANVAREX.DataKey.QuestNew, true);
                    // Both completed-progress keys get the table's questAchieveMax, so a finished
                    // quest is saved at full progress regardless of the value actually reached.
                    CustomPlayerPrefs.SetIntData(string.Format(LANVAREX.DataKey.QuestCompleteAchieveCurrent, currentQuestID), UnitySingleton<DataManager>.instance.GETQuestTable[currentQuestID].questAchieveMax);
                    CustomPlayerPrefs.SetIntData(string.Format(LANVAREX.DataKey.QuestCompleteAchieveMax, currentQuestID), UnitySingleton<DataManager>.instance.GETQuestTable[currentQuestID].questAchieveMax);

                    // 대기퀘스트 넘김
                    for (int check = 0; check < UnitySingleton<DataManager>.instance.GETQuestTable.Count; check++)
                    {
                        // IDs are scanned upward from currentQuestID + 1, at most as many as the
                        // table holds; the first whose wait key stores its own ID becomes current
                        // with progress 0. With current ID 5 and a waiting quest at 7, ID 6 is
                        // skipped and 7 is promoted.
                        int nextID = currentQuestID + check + 1;

                        if( CustomPlayerPrefs.GetIntData(string.Format(LANVAREX.DataKey.QuestWaitID, nextID)) == nextID )
                        {
                            CustomPlayerPrefs.DeleteRegistKey(string.Format(LANVAREX.DataKey.QuestWaitID, nextID));
                            CustomPlayerPrefs.SetIntData(LANVAREX.DataKey.QuestCurrentID, nextID);
                            CustomPlayerPrefs.SetIntData(LANVAREX.DataKey.QuestCurrentAchieveCurrent, 0);
                            CustomPlayerPrefs.SetIntData(LANVAREX.DataKey.QuestCurrentAchieveMax, UnitySingleton<DataManager>.instance.GETQuestTable[nextID].questAchieveMax);
                            break;
                        }
                    }
                }
                break;
            case LANVAREX.GameResult.Fail:
            case LANVAREX.GameResult.Tutorial:
                // A failed or tutorial run discards the progress gained, though the quest stays
                // current.
                CustomPlayerPrefs.SetIntData(LANVAREX.DataKey.QuestCurrentAchieveCurrent, 0);
                break;
        }
    }
}
#endregion

/// <summary>
/// 퀘스트 매니저
/// </summary>
public class QuestManager : Singleton<QuestManager>
{
    /// <summary>
    /// Keyed by quest type, so each stage holds at most one goal per type.
    /// </summary>
    private Dictionary<LANVAREX.Quest_Type, LocalQuestBase> m_QuestDictionary;    // 퀘스트 딕셔너리
    private GlobalQuestBase    globalQuestBase;
    /// <summary>
    /// Scratch struct filled only inside GlobalQuestInit before the global quest is built.
    /// </summary>
    private GlobalCurrentQuestInfo currentQuestInfo;

    public Dictionary<LANVAREX.Quest_Type, LocalQuestBase> QuestDictionary
    {
        get
        {
            if(m_QuestDictionary == null)
            {
                m_QuestDictionary = new Dictionary<LANVAREX.Quest_Type, LocalQuestBase>();
            }

            return m_QuestDictionary;    
        }
    }

    public GlobalQuestBase GETGlobalQuestBase
    {
        get { return globalQuestBase; }
    }

    /// <summary>
    /// Local goals are built before the global quest; both steps read the game mode and skip their
    /// work in Infinity mode.
    /// </summary>
    public void Initialization()
    {
        DataManager action = UnitySingleton<DataManager>.instance;

        LocalStartQuestInit(action);
        GlobalQuestInit(action);
    }

    //-----------------------------------------------------------------------------
    // Method   : LocalStartQuestInit
    //                          
    // Type     : private
    // Name     : 로컬 (스타트) 퀘스트 흭득 관련 초기화 
    // Desc     : 
    //-----------------------------------------------------------------------------
    private void LocalStartQuestInit(DataManager manager)
    {
        // Stage goals are rebuilt from scratch on each initialization; in Infinity mode the
        // dictionary stays empty.
        QuestDictionary.Clear();

        if(UnitySingleton<DataManager>.instance.GETGameMode != LANVAREX.GameMode.Infinity)
        {
            // First of three consecutive text indices, used in order for the MAXCombo, MonsterKill
            // and RemainderHP names; the post-increment on each use moves to the next.
            int uiNum = 13000051;

            // None has a target of 0, so its first Check clears it.
            QuestDictionary.Add(LANVAREX.Quest_Type.None,           new LocalQuestBase("None", LANVAREX.Quest_Type.None, 0));

            int comboConst = 30;

            string tempString = manager.GetText(uiNum++);

            // Any "50" in the loaded combo text becomes "30", the same figure as comboConst, so
            // the text and the goal agree.
            if (tempString.Contains("50"))
            {
                tempString = tempString.Replace("50", "30");
            }

            QuestDictionary.Add(LANVAREX.Quest_Type.MAXCombo,       new LocalQuestBase(tempString, LANVAREX.Quest_Type.MAXCombo, comboConst));
            // The kill target is 90% of PosPoolCount and the HP target 80% of the player's health,
            // both cut toward zero by the int cast: a pool of 25 gives 22, health of 7 gives 5.
            QuestDictionary.Add(LANVAREX.Quest_Type.MonsterKill,    new LocalQuestBase(manager.GetText(uiNum++), LANVAREX.Quest_Type.MonsterKill, (int)(UnitySingleton<MonsterMananger>.instance.PosPoolCount * 0.9f)));
            QuestDictionary.Add(LANVAREX.Quest_Type.RemainderHP,    new LocalQuestBase(manager.GetText(uiNum++), LANVAREX.Quest_Type.RemainderHP, (int)(UnitySingleton<InGamePlayManager>.instance.GetPlayerInfo.GetHealth * 0.8f)));
            QuestDictionary.Add(LANVAREX.Quest_Type.AllClear,       new LocalQuestBase("AllClear", LANVAREX.Quest_Type.AllClear, 0));
        }
    }

    //-----------------------------------------------------------------------------
    // Method   : GlobalQuestInit
    //                          
    // Type     : private
    // Name     : 글로벌 (진행중) 퀘스트 관련 초기화 
    // Desc     : 
    //-----------------------------------------------------------------------------
    private void GlobalQuestInit(DataManager manager)
    {
        // Infinity mode keeps no saved quest (GlobalQueckCheck skips it too); other modes build the
        // saved quest only when one is in progress, so globalQuestBase can stay null.
        if(UnitySingleton<DataManager>.instance.GETGameMode == LANVAREX.GameMode.Infinity)
        {
            return;
        }

        // Only when DataManager reports a quest in progress is a GlobalQuestBase built from the
        // saved ID and progress keys.
        if(manager.QuestCurrentPlaying())
        {
            int currentQuestID = CustomPlayerPrefs.GetIntData(LANVAREX.DataKey.QuestCurrentID);

            currentQuestInfo.questTextInfo          = manager.QuestText(currentQuestID);
            currentQuestInfo.questRewardInfo        = manager.GetStuffInfo(manager.QuestReward(currentQuestID));
            currentQuestInfo.questAchieveCurrent    = CustomPlayerPrefs.GetIntData(LANVAREX.DataKey.QuestCurrentAchieveCurrent);
            currentQuestInfo.questAchieveMax        = CustomPlayerPrefs.GetIntData(LANVAREX.DataKey.QuestCurrentAchieveMax);

            globalQuestBase = new GlobalQuestBase(currentQuestID, currentQuestInfo.questAchieveCurrent, currentQuestInfo.questAchieveMax, currentQuestInfo.questRewardInfo);
        }
    }

    /// <summary>
    /// 체크시 체크함수
    /// </summary>
    /// <param name="confirmQuestID">현재 체크한 퀘스트 ID</param>
    /// <param name="achieveCurrent">체크되어야할 달성 값</param>
    public void GlobalQueckCheck(int confirmQuestID, int achieveCurrent)
    {
        // Progress is dropped in Infinity and Experience modes, in the tutorial, in chapter 0,
        // when no quest is active, or when the ID differs from the active quest.
        if(UnitySingleton<DataManager>.instance.GETGameMode == LANVAREX.GameMode.Infinity || UnitySingleton<DataManager>.instance.GETGameMode == LANVAREX.GameMode.Experience)
        {
            return;
        }

        if(UnitySingleton<InGamePlayManager>.instance.GETIsTutorial)
        {
            return;
        }

        if(UnitySingleton<DataManager>.instance.Chapter == 0)
        {
            return;
        }

        if(globalQuestBase != null)
        {
            if(globalQuestBase.currentQuestID == confirmQuestID)
            {
                globalQuestBase.Check(achieveCurrent);
            }
        }
    }

    //-----------------------------------------------------------------------------
    // Method   : QuestSuccessCheck
    //                          <LANVAREX.Quest_Type>
    // Type     :  Public
    // Name     : 스테이지 퀘스트  
    // Desc     : 
    //-----------------------------------------------------------------------------
    public bool QuestSuccessCheck(LANVAREX.Quest_Type type, int iValue = 0)
    {
        // A type missing from the dictionary, as every type is in Infinity mode, returns false
        // rather than throwing.
        if (QuestDictionary.ContainsKey(type))
            return QuestDictionary[type].Check(iValue);
        else
            return false;
    }

    //-----------------------------------------------------------------------------
    // Method   : StarQuestSuccessCheck
    //                          <LANVAREX.Quest_Type>
    // Type     :  Public
    // Name     : 스테이지 별클리어 조건에 해당하는 퀘스트 체크 
    // Desc     : 
    //-----------------------------------------------------------------------------
    public bool StarQuestSuccessCheck(LANVAREX.Quest_Type type)
    {
        // No ContainsKey guard here, so the type must be present; a missing one throws
        // KeyNotFoundException.
        return QuestDictionary[type].Check();
    }

    //-----------------------------------------------------------------------------
    // Method   : ExactCalculation
    //                          
    // Type     :  Public
    // Name     : 스테이지 별클리어 조건에 해당하는 퀘스트 체크 
    // Desc     : 
    //-----------------------------------------------------------------------------
    public bool[] ExactCalculation()
    {
        // Index 0 is true whatever the dictionary holds, and only cleared goals write their own
        // index, so an empty dictionary yields true followed by four false values.
        bool[] starClear = new bool[5] { true, false, false, false, false };

        var it = QuestDictionary.Keys.GetEnumerator();
        while (it.MoveNext())
        {
            if (QuestDictionary[it.Current].QuestClear)
            {
                starClear[(int)it.Current] = QuestDictionary[it.Current].QuestClear;
            }
        }

        return starClear;
    }

    /// <summary>
    /// 진행중인 퀘스트의 클리어 확인 처리
    /// </summary>
    public void QuestClearConfirm()
    {
        // With no active quest there is nothing to confirm.
        if(globalQuestBase != null)
        {
            globalQuestBase.QuestClearConfirm();
        }
    }

    private void OnApplicationQuit()
    {
        // An unfinished quest's saved progress is reset to 0, so partial progress is not kept on
        // quit, while a completed quest keeps its keys.
        if(globalQuestBase != null) 
        {
            if(!globalQuestBase.GETCurrentQuestComplete)
            {
                CustomPlayerPrefs.SetIntData(LANVAREX.DataKey.QuestCurrentAchieveCurrent, 0);
            }
        }
    }

    private struct GlobalCurrentQuestInfo
    {
        public string questTextInfo;        // 퀘스트 텍스트
        public LANVAREX.TableStuff questRewardInfo;        // 퀘스트 보상
        public int questAchieveCurrent;     // 퀘스트 달성율 Current
        public int questAchieveMax;         // 퀘스트 달성율 Max
    }
}
