/*
 * Holds game-wide data in one singleton: the current mode, chapter, stage and infinity difficulty,
 * per-stage star flags mirrored into CustomPlayerPrefs, friend rankings, and many lookup tables
 * parsed from XML row files under TablePath.Table. Most tables follow one pattern: a private
 * dictionary, a loader that fills it only while it is empty, and often a property that calls that
 * loader on first read, so each file is parsed once per instance. TableLoadFromIntro loads only
 * the text table, and TableLoadFromTitle then loads the rest; the tutorial loader resolves label
 * IDs through GetText, so that order matters. Text getters pick Korean or English fields from
 * CountryController.instance.Language and turn each literal backslash-n pair into a real line
 * break.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using System.Xml;
using System.IO;

using LANVAREX;
using NetworkPacketProtocol;

/// <summary>
/// 전체 게임의 큰 데이터 관리를 위한 매니저입니다.
/// </summary>

public class DataManager : UnitySingleton<DataManager>
{
    /// <summary>
    /// Result-screen button choices. The current choice is kept in resultButtonState just below,
    /// which starts at None until a caller sets it.
    /// </summary>
    public enum SelectResultButtonState
    {
        Replay = 0,
        NextPlay,
        StuffGetPlay,
        BossStagePlay,
        Main,
        Ready,
        None
    }
    public SelectResultButtonState resultButtonState = SelectResultButtonState.None;

    // 싱글톤 클래스 상속
    protected override void AwakeInit()
    {
        // The keep-alive flag is set before base.AwakeInit runs, so it already holds true by the
        // time the base initializer executes.
        isUseDontDestroyOption = true;
        base.AwakeInit();
    }

    #region 부스트 모드 정보 관리
    /// <summary>
    /// Boost mode for the current run, stored exactly as given; nothing in this class validates or
    /// changes it.
    /// </summary>
    public BoostType GETBoostType
    {
        get;
        set;
    }
    #endregion

    #region 무한모드 난이도 정보 관리
    /// <summary>
    /// Infinity-mode difficulty as a plain int, read in three different ways:
    /// GetInfinityBarricadeDamage maps only (int)InfinityWarDifficulty.Normal to Normal and every
    /// other value to Hard, the infinity NPC lookups choose Hard for any value above 0, and
    /// GetInfinityRandRewardInfo trims its list only for 0 and 1. Keep the value at 0 or 1 so all
    /// three readers agree.
    /// </summary>
    private int infinityDifficulty = 0;
    public int GETInfinityDifficulty
    {
        get
        {
            return this.infinityDifficulty;
        }
        set 
        { 
            this.infinityDifficulty = value; 
        }
    }
    #endregion

    #region 프랜드 랭킹 정보

    /// <summary>
    /// Friend rankings keyed by stage index. AddFriendranking can replace a stage's array with a
    /// new, longer one, so a caller holding the old array will not see entries added after that.
    /// </summary>
    private Dictionary<int, CStageFriendRankingInfo[]> friendRankingTable = new Dictionary<int, CStageFriendRankingInfo[]>();
    public Dictionary<int, CStageFriendRankingInfo[]> GETFriendRankingTable
    {
        get
        {
            return this.friendRankingTable;
        }
    }

    /// <summary>
    /// Stores the list only for a stage that has no entry yet. A later call for the same stage is
    /// ignored, so the first list received stays until AddFriendranking changes it.
    /// </summary>
    public void SetFriendRanking(int stageIndex, CStageFriendRankingInfo[] friendRankingList)
    {
        if (!this.GETFriendRankingTable.ContainsKey(stageIndex))
        {
            this.GETFriendRankingTable.Add(stageIndex, friendRankingList);
        }
    }

    /// <summary>
    /// Merges one new score for the current user into the stage's array. An entry whose user_idx
    /// matches the user from NetworkTableHelper keeps the higher of its old and new score; with no
    /// matching entry a positive score is appended, and a stage with no key, a null array or an
    /// empty array gets a one-element array. A score of 0 or less is never added. Example: entries
    /// A = 100 and me = 200; a new 150 leaves me at 200, a new 250 sets 250.
    /// </summary>
    public void AddFriendranking(int stageIndex, CStageFriendRankingInfo friendRankingInfo)
    {
        // The score is converted once here for the three add paths; the loop converts it again for
        // each matching entry it compares.
        int myScore = System.Convert.ToInt32(friendRankingInfo.score);
        if (this.GETFriendRankingTable.ContainsKey(stageIndex))
        {
            if (this.GETFriendRankingTable[stageIndex] != null && this.GETFriendRankingTable[stageIndex].Length > 0)
            {
                bool stay = false;
                for (int i = 0; i < this.GETFriendRankingTable[stageIndex].Length; i++)
                {
                    // Null slots are skipped. Every entry is checked rather than stopping at the
                    // first match, so if the user appears twice both entries are raised.
                    if (this.GETFriendRankingTable[stageIndex][i] != null && this.GETFriendRankingTable[stageIndex][i].user_idx == NetworkTableHelper.instance.GetUseCharacter().user_idx)
                    {
                        stay = true;
                        int playScore = System.Convert.ToInt32(friendRankingInfo.score);
                        int prevScore = System.Convert.ToInt32(this.GETFriendRankingTable[stageIndex][i].score);
                        if (playScore > prevScore)
                        {
                            this.GETFriendRankingTable[stageIndex][i].score = friendRankingInfo.score;
                        }
                    }
                }

                // The append goes through a List because an array cannot grow; the resulting new
                // array replaces the old one under the same stage key.
                if (!stay && myScore > 0)
                {
                    List<CStageFriendRankingInfo> friendRankingInfoList = new List<CStageFriendRankingInfo>();
                    friendRankingInfoList.Clear();

                    CStageFriendRankingInfo[] friendRankingInfoArray = this.GETFriendRankingTable[stageIndex];
                    friendRankingInfoList.AddRange(friendRankingInfoArray);
                    friendRankingInfoList.Add(friendRankingInfo);

                    this.GETFriendRankingTable[stageIndex] = friendRankingInfoList.ToArray();
                }
            }
            else
            {
                // A key holding null or an empty array is treated the same as a missing stage,
                // replaced by a one-element array when the score is positive.
                if (myScore > 0)
                {
                    this.GETFriendRankingTable[stageIndex] = new CStageFriendRankingInfo[] { friendRankingInfo };
                }
            }
        }
        else
        {
            if (myScore > 0)
            {
                this.GETFriendRankingTable.Add(stageIndex, new CStageFriendRankingInfo[] { friendRankingInfo });
            }
        }
    }

    /// <summary>
    /// Returns a new List filled from the stored array, so adding or removing items in it leaves
    /// the table's array unchanged. Null means the stage was never registered; a stored null array
    /// makes AddRange throw ArgumentNullException.
    /// </summary>
    public List<CStageFriendRankingInfo> GetFriendRanking(int stageIndex)
    {
        if (this.GETFriendRankingTable.ContainsKey(stageIndex))
        {
            List<CStageFriendRankingInfo> friendRankingInfoList = new List<CStageFriendRankingInfo>();
            friendRankingInfoList.Clear();
            friendRankingInfoList.AddRange(this.GETFriendRankingTable[stageIndex]);
            return friendRankingInfoList;
        }

        return null;
    }

    /// <summary>
    /// True as soon as any array, even an empty or null one, is stored for the stage, not only when
    /// it has entries.
    /// </summary>
    public bool IsFriendRankRegist(int stageIndex)
    {
        if (this.GETFriendRankingTable.ContainsKey(stageIndex))
        {
            return true;
        }
        return false;
    }
    #endregion

    #region 게임모드 정보 관리
    /// <summary>
    /// Current game mode. ComboAndKillCountTableLoad keys its reward tables by GameMode values 0 to
    /// 4, and GetCompensationDictionary looks them up with this value.
    /// </summary>
    public GameMode GETGameMode
    {
        get;
        set;
    }
    #endregion

    #region 현재 스테이지 정보 관리
    /// <summary>
    /// Current chapter and stage for normal play. GetBarricadeDamage, ReturnStat, GETBossStat,
    /// GetCurrentBossName and CurrentStageInfo all read Chapter and Stage, so both must be set
    /// before those are called for a stage.
    /// </summary>
    private int mStage = 0;
    public int Chapter = 0;
    public int Stage
    {
        get
        {
            return this.mStage;
        }
        set
        {
            this.mStage = value;
        }
    }

    #region 게릴라던전 정보
    /// <summary>
    /// Guerrilla-dungeon chapter, stage and stage index, stored separately from Chapter and Stage
    /// so setting them leaves the normal stage untouched.
    /// </summary>
    public int GETGuerillaDungeonChapter
    {
        get;
        set;
    }

    public int GETGuerillaDungeonStage
    {
        get;
        set;
    }

    public int GETGuerillaDungeonStageIndex
    {
        get;
        set;
    }
    #endregion 게릴라던전 정보

    #region 보스던전 정보

    /// <summary>
    /// Boss-dungeon chapter, stage and stage index, likewise stored apart from Chapter and Stage.
    /// </summary>
    public int GETBossDungeonChapter
    {
        get;
        set;
    }

    public int GETBossDungeonStage
    {
        get;
        set;
    }

    public int GETBossDungeonStageIndex
    {
        get;
        set;
    }
    #endregion 보스던전 정보
    #endregion 현재 스테이지 정보 관리()

    #region 스테이지 변환 객체
    /// <summary>
    /// Chapter → stage number → stage ID. It is empty until StageIndexConverter runs;
    /// GetChangedStageIndex, GetChangedChapter and GetChangedStage only read it.
    /// </summary>
    private Dictionary<int, Dictionary<int, int>> stageIndexConverter = new Dictionary<int, Dictionary<int, int>>();
    /// <summary>
    /// Rebuilds the chapter/stage → ID map from scratch. Chapter 0 gets stages 1 to 5 with IDs
    /// 17000001 to 17000005; chapters 1 to Common.MaxChapter each get stages 1 to Common.MaxStage,
    /// numbered from 18000001 upward in chapter-major order. Example with MaxStage = 10: chapter 2,
    /// stage 3 is reached with indexer = 1 × 10 + 2 = 12, giving 18000013.
    /// </summary>
    public void StageIndexConverter()
    {
        // Clearing first lets the method run again without Add throwing on keys that already
        // exist.
        this.stageIndexConverter.Clear();

        this.stageIndexConverter.Add(0, new Dictionary<int, int>());
        this.stageIndexConverter[0].Add(1, 17000001);
        this.stageIndexConverter[0].Add(2, 17000002);
        this.stageIndexConverter[0].Add(3, 17000003);
        this.stageIndexConverter[0].Add(4, 17000004);
        this.stageIndexConverter[0].Add(5, 17000005);

        int indexer = 0;
        for (int chap = 0; chap < Common.MaxChapter; chap++)
        {
            for (int stage = 0; stage < Common.MaxStage; stage++)
            {
                int chapNumber = chap + 1;
                int stageNumber = stage + 1;

                if (!this.stageIndexConverter.ContainsKey(chapNumber))
                {
                    this.stageIndexConverter.Add(chapNumber, new Dictionary<int, int>());
                }

                if (!this.stageIndexConverter[chapNumber].ContainsKey(stageNumber))
                {
                    this.stageIndexConverter[chapNumber].Add(stageNumber, 18000001 + indexer);                    
                }
                // indexer counts every chapter/stage pair, so an ID always equals 18000001 +
                // (chapNumber − 1) × MaxStage + (stageNumber − 1).
                indexer++;
            }
        }
    }

    /// <summary>
    /// Turns a chapter and stage number into a stage ID. A chapter not in the map returns 0; a
    /// known chapter with a stage outside its range throws KeyNotFoundException, so stage must be
    /// 1–5 for chapter 0 and 1–MaxStage for other chapters. With an empty map every call returns 0.
    /// </summary>
    public int GetChangedStageIndex(int chapter, int stage)
    {
        if (this.stageIndexConverter != null && this.stageIndexConverter.Count < 0)
        {
            this.StageIndexConverter();
        }

        int returnStageIndex = 0;
        if (this.stageIndexConverter.ContainsKey(chapter) && this.stageIndexConverter.ContainsValue(this.stageIndexConverter[chapter]))
        {
            returnStageIndex = this.stageIndexConverter[chapter][stage];
        }

        return returnStageIndex;
    }

    /// <summary>
    /// Reverse lookup that walks every chapter's stages for a value equal to stageIndex and returns
    /// that chapter. It returns 0 when nothing matches and also for the chapter-0 IDs
    /// 17000001–17000005, so a 0 result alone does not tell those two cases apart.
    /// </summary>
    public int GetChangedChapter(int stageIndex)
    {
        int returnChapter = 0;
        if (this.stageIndexConverter != null && this.stageIndexConverter.Count < 0)
        {
            this.StageIndexConverter();
        }

        foreach (int chapterKey in this.stageIndexConverter.Keys)
        {
            Dictionary<int, int> stageDic = this.stageIndexConverter[chapterKey];
            foreach (int stageKey in stageDic.Keys)
            {
                if (stageDic[stageKey] == stageIndex)
                {
                    return chapterKey;
                }
            }
        }
        
        return returnChapter;
    }

    /// <summary>
    /// Reverse lookup for the stage number, using the same walk as GetChangedChapter. Example with
    /// MaxStage = 10: 18000013 returns 3. Stage keys start at 1, so 0 always means no match.
    /// </summary>
    public int GetChangedStage(int stageIndex)
    {
        int returnStage = 0;
        if (this.stageIndexConverter != null && this.stageIndexConverter.Count < 0)
        {
            this.StageIndexConverter();
        }

        foreach (Dictionary<int, int> chapterDic in this.stageIndexConverter.Values)
        {
            foreach (int stageKey in chapterDic.Keys)
            {
                if (chapterDic[stageKey] == stageIndex)
                {
                    returnStage = stageKey;
                    return returnStage;
                }
            }
        }

        return returnStage;
    }

    #endregion 스테이지 변환 객체

    #region 스테이지 스테이터스 정보

    /// <summary>
    /// Stage ID as a decimal string → star flags. StageStarInfoFlush loads only stages whose flag 0
    /// is true, and GetFinalClearStageInfo treats flag 0 as the cleared marker.
    /// </summary>
    private Dictionary<string, bool[]> clearStageTable = new Dictionary<string, bool[]>();
    /// <summary>
    /// Reloads the table from prefs for chapters 1..MaxChapter and stages 1..MaxStage, then writes
    /// the flags back. It depends on the map from StageIndexConverter: with an empty map every ID
    /// is 0, fails the &gt; 18000000 test, and the table ends up empty.
    /// </summary>
    public void StageStarInfoFlush()
    {
        this.clearStageTable.Clear();

        for (int chap = 0; chap < Common.MaxChapter; chap++)
        {
            for (int stage = 0; stage < Common.MaxStage; stage++)
            {
                int chapNumber = chap + 1;
                int stageNumber = stage + 1;

                int changedStageIndex = this.GetChangedStageIndex(chapNumber, stageNumber);

                // Only IDs from the chapter-1-and-up block pass this test; chapter 0 IDs start at
                // 17000001 and are never loaded here.
                if (changedStageIndex > 18000000)
                {
                    bool[] tempBoolArr = this.GetStageStarClearState(changedStageIndex);

                    // A stage whose flag 0 is false is left out even when later flags are true, so
                    // table readers see it as not cleared.
                    if (tempBoolArr[0])
                    {
                        this.clearStageTable.Add(changedStageIndex.ToString(), tempBoolArr);
                    }
                }
            }
        }

        this.StageStarRunTimeFlush();
    }

    /// <summary>
    /// Writes each true flag of each cleared stage to CustomPlayerPrefs under DataKey.GetStarStage
    /// formatted with the stage ID and flag index. False flags are never written, so this can set
    /// stored flags but never clear one. A key that is not a number makes Convert.ToInt32 throw.
    /// </summary>
    public void StageStarRunTimeFlush()
    {
        foreach (string tableKey in this.clearStageTable.Keys)
        {
            int tmpClear = System.Convert.ToInt32(tableKey);
            if (tmpClear > 18000000)
            {
                for (int index = 0; index < this.clearStageTable[tableKey].Length; index++)
                {
                    // Flag 0 is tested for every index, so a stage whose flag 0 is false skips all
                    // of its flags, including true ones.
                    if (this.clearStageTable[tableKey][0])
                    {
                        if (this.clearStageTable[tableKey][index])
                        {
                            string getKey = string.Format(DataKey.GetStarStage, tableKey, index);
                            CustomPlayerPrefs.SetBool(getKey, this.clearStageTable[tableKey][index]);
                        }
                    }
                    else
                    {
                        continue;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Records stars for one stage keyed by its ID string. True flags go to prefs immediately, then
    /// the table entry is set to clearStars whether or not it existed. The array reference itself
    /// is stored, so later changes the caller makes to that array show up in the table.
    /// </summary>
    public void StageClearStarAdd(string clearStageId, bool[] clearStars)
    {
        if (!this.clearStageTable.ContainsKey(clearStageId))
        {
            this.clearStageTable.Add(clearStageId, clearStars);
        }

        // 별을 획득 할 때마다 체크를 무조건 해주어야 함.
        for (int index = 0; index < clearStars.Length; index++)
        {
            if (clearStars[index])
            {
                string getKey = string.Format(DataKey.GetStarStage, clearStageId, index);
                CustomPlayerPrefs.SetBool(getKey, clearStars[index]);
            }
        }

        // Runs after the prefs writes; a stage already present gets the new array even though the
        // Add above was skipped.
        this.clearStageTable[clearStageId] = clearStars;
    }

    /// <summary>
    /// Each get reloads the value from DataKey.FinalClearStage in prefs and overwrites the field,
    /// so a value given to the setter lasts only until the next get and is not saved to prefs.
    /// </summary>
    public int GETStageClearIndex
    {
        get 
        {
            this.stageClearIndex = CustomPlayerPrefs.GetIntData(DataKey.FinalClearStage);
         
            return this.stageClearIndex;
        }
        set 
        {
            this.stageClearIndex = value;
        }
    }

    private int stageClearIndex = 0;
    /// <summary>
    /// Same pattern with DataKey.GetStuffStage: every get rereads prefs, and the setter only
    /// changes the field until then.
    /// </summary>
    public int GETStuffStageIndex
    {
        get
        {
            this.stuffStageIndex = CustomPlayerPrefs.GetIntData(DataKey.GetStuffStage);
            return this.stuffStageIndex;
        }
        set
        {
            this.stuffStageIndex = value;
        }
    }

    private int stuffStageIndex = 0;
    /// <summary>
    /// Returns the ID of the last entry walked, in the dictionary's enumeration order, whose flag 0
    /// is true, or 0 when there is none. The choice follows enumeration order, not ID size: if
    /// 18000002 is walked after 18000005, the result is 18000002. Non-numeric keys make
    /// Convert.ToInt32 throw.
    /// </summary>
    public int GetFinalClearStageInfo()
    {
        int clearStage = 0;
        foreach (string keys in this.clearStageTable.Keys)
        {
            bool[] checkStageArr = this.clearStageTable[keys];
            
            if (checkStageArr[0])
            {
                clearStage = System.Convert.ToInt32(keys);
            }
        }

        return clearStage;
    }

    /// <summary>
    /// Reads five flags for a stage ID from prefs; a flag with nothing stored reads false through
    /// GetBoolData's result. The array is always five long, so callers can index 0 to 4 without
    /// checks.
    /// </summary>
    public bool[] GetStageStarClearState(int clearStageId)
    {
        bool[] returnBoolArr = new bool[5];
        
        for (int index = 0; index < returnBoolArr.Length; index++)
        {
            string getKey = string.Format(DataKey.GetStarStage, clearStageId, index);

            bool tempBool = CustomPlayerPrefs.GetBoolData(getKey);
            if (tempBool)
            {
                returnBoolArr[index] = true;
            }
        }

        return returnBoolArr;
    }

    /// <summary>
    /// String-key form of the method above. An int formats to its plain digits, so "18000013" and
    /// 18000013 produce the same prefs keys and the same flags.
    /// </summary>
    public bool[] GetStageStarClearState(string clearStageId)
    {
        bool[] returnBoolArr = new bool[5];

        for (int index = 0; index < returnBoolArr.Length; index++)
        {
            string getKey = string.Format(DataKey.GetStarStage, clearStageId, index);

            bool tempBool = CustomPlayerPrefs.GetBoolData(getKey);
            if (tempBool)
            {
                returnBoolArr[index] = true;
            }
        }

        return returnBoolArr;
    }
    #endregion 스테이지 스테이터스 정보

    #region 플레이 할 수 있는 Barricade 정보 알려주는 테이블

    /// <summary>
    /// Barricade 
    /// Chapter : 챕터 인덱스
    /// Stage : 스테이지 인덱스
    /// Dictionary<string, int> 
    /// string : [Barricade], [BarricadeBarrel], [BarricadeBomb], [Trap] 
    /// int : Damage
    /// </summary>
    
    private Dictionary<int, Dictionary<int, Dictionary<string, int>>> mBarricadeInfoDictionary = new Dictionary<int, Dictionary<int, Dictionary<string, int>>>();
    /// <summary>
    /// Chapter → stage → damage per object name (Barricade, BarricadeBarrel, BarricadeBomb, Trap).
    /// The first read while the table is empty loads it, so callers may use it before
    /// TableLoadFromTitle has run.
    /// </summary>
    public Dictionary<int, Dictionary<int, Dictionary<string, int>>> BarricadeInfoDictionary
    {
        get
        {
            if (this.mBarricadeInfoDictionary == null)
            {
                this.mBarricadeInfoDictionary = new Dictionary<int, Dictionary<int, Dictionary<string, int>>>();
            }

            if (this.mBarricadeInfoDictionary.Count <= 0)
            {
                this.SetBarricadeInfoTableLoad();
            }
            
            return this.mBarricadeInfoDictionary;
        }
    }

    /// <summary>
    /// Fills the damage table from the normal, guerrilla and boss barricade files in that order.
    /// For a given chapter, stage and name the first row seen wins, and every row supplies all four
    /// names, so a later file's row with an already-used chapter and stage changes nothing.
    /// </summary>
    private void SetBarricadeInfoTableLoad()
    {
        if (this.mBarricadeInfoDictionary == null)
        {
            this.mBarricadeInfoDictionary = new Dictionary<int, Dictionary<int, Dictionary<string, int>>>();
        }
        if (this.mBarricadeInfoDictionary.Count <= 0)
        {
            this.mBarricadeInfoDictionary.Clear();

            string[] tableFullPath = new string[] { TablePath.Table + "Table_Barricade", TablePath.Table + "Table_BarricadeGuerrilla", TablePath.Table + "Table_BarricadeBoss" };
            for (int tableIndex = 0; tableIndex < tableFullPath.Length; tableIndex++)
            {
                // 테이블 전체 노드
                XmlNodeList barricadeNode = XMLReader.LoadXMLSelectNode(tableFullPath[tableIndex], "rows/row");

                // Reads each row's chapter, stage and four damage columns; Convert.ToInt32 throws
                // on text that is not a number, ending the load part-way through.
                int barCount = barricadeNode.Count;

                // 딕셔너리 초기화
                string[] key = new string[] { "Barricade", "BarricadeBarrel", "BarricadeBomb", "Trap" };
                int size = key.Length;

                // 데이터 삽입
                for (int index = 0; index < barCount; index++)
                {
                    XmlNode node = barricadeNode[index];

                    int chap = System.Convert.ToInt32(XMLReader.InnerText(node, "Chapter"));
                    int stage = System.Convert.ToInt32(XMLReader.InnerText(node, "Stage"));

                    if (!this.mBarricadeInfoDictionary.ContainsKey(chap))
                    {
                        this.mBarricadeInfoDictionary.Add(chap, new Dictionary<int, Dictionary<string, int>>());
                    }

                    // Inner dictionaries are created on demand so rows may appear in any order
                    // within the file.
                    if (!this.mBarricadeInfoDictionary[chap].ContainsKey(stage))
                    {

                        this.mBarricadeInfoDictionary[chap].Add(stage, new Dictionary<string, int>());
                    }

                    for (int innerVal = 0; innerVal < size; innerVal++)
                    {
                        if (!this.mBarricadeInfoDictionary[chap][stage].ContainsKey(key[innerVal]))
                        {
                            this.mBarricadeInfoDictionary[chap][stage].Add(key[innerVal], System.Convert.ToInt32(XMLReader.InnerText(node, key[innerVal])));
                        }                        
                    }
                }
            }
        }
    }

    // 현재 스테이지 정보와 요청한 아이템에 대한 가격 반환
    public int GetBarricadeDamage(string key)
    {
        // Looks up the damage for key at the current Chapter and Stage. Any missing chapter, stage
        // or name throws inside the try and becomes 0, so a return of 0 can mean either no damage
        // or no entry.
        try
        {
            return this.BarricadeInfoDictionary[this.Chapter][this.Stage][key];
        }
        catch
        {
            return 0;
        }
    }

    public int GetEventDungeonBarricadeDamage(int chapter, int stage, string key)
    {
        // Same lookup for an explicit chapter and stage instead of the current ones; missing
        // entries also return 0.
        try
        {
            return this.BarricadeInfoDictionary[chapter][stage][key];
        }
        catch
        {
            return 0;
        }
    }

    #endregion 플레이 할 수 있는 Barricade 정보 알려주는 테이블

    #region 무한모드 전용 방벽 스텟 불러오기

    /// <summary>
    /// Difficulty → wave rows in file order, built by SetBarricadeInfinityWarInfoTableLoad.
    /// </summary>
    private Dictionary<InfinityWarDifficulty, List<InfinityWarBarricadeInfo>> barricadeInfinityInfoTable = new Dictionary<InfinityWarDifficulty, List<InfinityWarBarricadeInfo>>();
    /// <summary>
    /// Scratch row shared by the loader: each XML row's values are written into it and then added
    /// to the current list.
    /// </summary>
    private InfinityWarBarricadeInfo barricadeInfinityWarInfo;

    /// <summary>
    /// Loads on first read while empty. GetInfinityBarricadeDamage reads the field directly, so
    /// this property, BarricadeInfinityTableReset or TableLoadFromTitle must have filled the table
    /// first.
    /// </summary>
    public Dictionary<InfinityWarDifficulty, List<InfinityWarBarricadeInfo>> GETBarricadeInfinityInfoTable
    {
        get
        {
            if (this.barricadeInfinityInfoTable == null)
            {
                this.barricadeInfinityInfoTable = new Dictionary<InfinityWarDifficulty, List<InfinityWarBarricadeInfo>>();
            }

            if (this.barricadeInfinityInfoTable.Count <= 0)
            {
                this.SetBarricadeInfinityWarInfoTableLoad();
            }

            return this.barricadeInfinityInfoTable;
        }
    }

    /// <summary>
    /// Forces a reload: both difficulties are cleared and both files parsed again, so changed table
    /// data is picked up. A null field is left alone.
    /// </summary>
    public void BarricadeInfinityTableReset()
    {
        if (this.barricadeInfinityInfoTable != null)
        {
            this.barricadeInfinityInfoTable.Clear();
            this.SetBarricadeInfinityWarInfoTableLoad();
        }
    }

    /// <summary>
    /// Loads the Normal and Hard files into separate lists keyed by difficulty, pairing the path
    /// array and the difficulty array by index. Rows keep file order, which
    /// GetInfinityBarricadeDamage depends on when it takes the first row for a wave.
    /// </summary>
    private void SetBarricadeInfinityWarInfoTableLoad()
    {
        if (this.barricadeInfinityInfoTable == null)
        {
            this.barricadeInfinityInfoTable = new Dictionary<InfinityWarDifficulty, List<InfinityWarBarricadeInfo>>();
        }

        if (this.barricadeInfinityInfoTable.Count <= 0)
        {
            // 일반 난이도 보스 정보, 하드 난이도 보스 정보가 필요함.
            this.barricadeInfinityInfoTable.Clear();

            string[] tableFullPath = new string[] { "Table_BarricadeInfinityNormal", "Table_BarricadeInfinityHard" };
            InfinityWarDifficulty[] infinityDifficulty = new InfinityWarDifficulty[] { InfinityWarDifficulty.Normal, InfinityWarDifficulty.Hard };

            // A new list instance is created at the top of each table pass.
            List<InfinityWarBarricadeInfo> barricadeInfoList = new List<InfinityWarBarricadeInfo>();
            barricadeInfoList.Clear();

            for (int tableIndex = 0; tableIndex < tableFullPath.Length; tableIndex++)
            {
                barricadeInfoList = new List<InfinityWarBarricadeInfo>();

                // 테이블 전체 노드
                XmlNodeList barricadeNode = XMLReader.LoadXMLSelectNode(TablePath.Table + tableFullPath[tableIndex], "rows/row");

                int barCount = barricadeNode.Count;
                for (int index = 0; index < barCount; index++)
                {
                    XmlNode node = barricadeNode[index];

                    // 테이블 저장 됨.
                    barricadeInfinityWarInfo.id = System.Convert.ToInt32(XMLReader.InnerText(node, "ID"));
                    barricadeInfinityWarInfo.wave = System.Convert.ToInt32(XMLReader.InnerText(node, "Wave"));
                    barricadeInfinityWarInfo.barricade = System.Convert.ToInt32(XMLReader.InnerText(node, "Barricade"));
                    barricadeInfinityWarInfo.barricadeBarrel = System.Convert.ToInt32(XMLReader.InnerText(node, "BarricadeBarrel"));
                    barricadeInfinityWarInfo.barricadeBomb = System.Convert.ToInt32(XMLReader.InnerText(node, "BarricadeBomb"));
                    barricadeInfinityWarInfo.trap = System.Convert.ToInt32(XMLReader.InnerText(node, "Trap"));

                    barricadeInfoList.Add(barricadeInfinityWarInfo);
                }
                // Add would throw if a difficulty were already present; the emptiness check above
                // keeps that from happening on a normal load.
                this.barricadeInfinityInfoTable.Add(infinityDifficulty[tableIndex], barricadeInfoList);
            }
        }
    }

    // 현재 웨이브 정보와 요청한 아이템에 대한 가격 반환
    public int GetInfinityBarricadeDamage(int wave, string key)
    {
        // Negative waves are treated as wave 0.
        if (wave <= -1)
        {
            wave = 0;
        }

        // 현재난이도)
        InfinityWarDifficulty gameDifficulty = InfinityWarDifficulty.Normal;
        // Only a difficulty equal to Normal's int value reads the Normal list; every other value
        // reads Hard.
        if (this.GETInfinityDifficulty == (int)InfinityWarDifficulty.Normal)
        {
            gameDifficulty = InfinityWarDifficulty.Normal;
        }
        else
        {
            gameDifficulty = InfinityWarDifficulty.Hard;
        }

        // Default row used when no row matches the wave, so an unknown wave or an unknown key
        // returns 0 instead of failing.
        InfinityWarBarricadeInfo infinityBarricadeInfo = new InfinityWarBarricadeInfo();

        // Indexes the field directly; an empty table, or one without this difficulty, throws
        // KeyNotFoundException here.
        List<InfinityWarBarricadeInfo> infinityWarBarricadeInfo = this.barricadeInfinityInfoTable[gameDifficulty];
        for (int i = 0; i < infinityWarBarricadeInfo.Count; i++)
        {
            // The first row with a matching wave wins. Example: rows for waves 0, 1, 1 — a request
            // for wave 1 takes the second row.
            if (infinityWarBarricadeInfo[i].wave == wave)
            {
                infinityBarricadeInfo = infinityWarBarricadeInfo[i];
                break;
            }
        }

        int returnValue = 0;
        // The key names match the barricade columns; any other string returns 0.
        switch (key)
        {
            case "Barricade":
                returnValue = infinityBarricadeInfo.barricade;
                break;

            case "BarricadeBarrel":
                returnValue =  infinityBarricadeInfo.barricadeBarrel;
                break;

            case "BarricadeBomb":
                returnValue =  infinityBarricadeInfo.barricadeBomb;
                break;

            case "Trap":
                returnValue =  infinityBarricadeInfo.trap;
                break;
        }

        return returnValue;
    }

    #endregion 무한모드 전용 방벽 스텟 불러오기

    #region 프로젝타일 정보 알려주는 클레스    
    /// <summary>
    /// int : Random Value in InGamePlayRandomObjectGenerator.cs(duplicate check)
    /// string : Barricade, BarricadeBarrel, BarricadeBomb, Trap, IGUI
    /// </summary>
    private Dictionary<int, InGameItemGetProbability> ItemProbability
    {
        get
        {
            // Item ID → drop entry. Loaded on first read, so GetItemByDestroyBarricade can use it
            // before TableLoadFromTitle.
            if (this.mItemProbability == null)
            {
                this.mItemProbability = new Dictionary<int, InGameItemGetProbability>();
            }

            if (this.mItemProbability.Count <= 0)
            {
                this.ItemProbabilityTableLoad();
            }

            return this.mItemProbability;
        }
    }

    private Dictionary<int, InGameItemGetProbability> mItemProbability = new Dictionary<int, InGameItemGetProbability>();
    /// <summary>
    /// Reads Table_ItemCount. Each row's ID, ItemIndex and Count go into miValue slots 0, 1 and 2,
    /// so the entry type must provide at least three slots. Slot 0 is the dictionary key, and a
    /// repeated ID makes Add throw.
    /// </summary>
    private void ItemProbabilityTableLoad()
    {
        if (this.mItemProbability == null)
        {
            this.mItemProbability = new Dictionary<int, InGameItemGetProbability>();
        }
        if (this.mItemProbability.Count <= 0)
        {
            this.mItemProbability.Clear();

            // Attack Xml File
            string tableFullPath = TablePath.Table + "Table_ItemCount";
            XmlNodeList itemNode = XMLReader.LoadXMLSelectNode(tableFullPath, "rows/row");

            // Attack Table Count
            int maxCount = itemNode.Count;

            // 딕셔너리 초기화
            string[] key = new string[] { "ID", "ItemIndex", "Count" };
            int size = key.Length;

            // 데이터 삽입
            for (int index = 0; index < maxCount; index++)
            {
                XmlNode node = itemNode[index];

                InGameItemGetProbability itemInfo = new InGameItemGetProbability();

                // Name is copied as text; the three numeric columns follow in the order of the key
                // array.
                itemInfo.mName = XMLReader.InnerText(node, "Name");
                
                for (int innerVal = 0; innerVal < size; innerVal++)
                {
                    itemInfo.miValue[innerVal] = System.Convert.ToInt32(XMLReader.InnerText(node, key[innerVal]));
                }

                // Keyed by the ID slot; the Item_Index lists in Table_BarricadeProbability refer
                // to these IDs.
                this.mItemProbability.Add(itemInfo.miValue[0], itemInfo);
            }
        }
    }
    #endregion 프로젝타일 정보 알려주는 클레스

    #region 확률에 따른 아이템 드랍 방벽명 등록
    /// <summary>
    /// string : [Barricade], [BarricadeBarrel], [BarricadeBomb], [IGUI], [Trap] 
    /// float : 전체 값
    /// List<int> : ProbabilityItem 의 아이디값
    /// </summary>
    public Dictionary<string, Dictionary<float, List<int>>> ProbabilityBarricade
    {
        get
        {
            // Object name → probability weight → candidate item IDs. The property loads the table
            // on first read while it is empty.
            if (this.mProbabilityBarricade == null)
            {
                this.mProbabilityBarricade = new Dictionary<string, Dictionary<float, List<int>>>();
            }

            if (this.mProbabilityBarricade.Count <= 0)
            {
                this.BarricadeProbabilityTableLoad();
            }

            return this.mProbabilityBarricade;
        }
    }
    /// <summary>
    /// Backing store for ProbabilityBarricade; weights are percentages compared against
    /// Random.value × 100.
    /// </summary>
    private Dictionary<string, Dictionary<float, List<int>>> mProbabilityBarricade = new Dictionary<string, Dictionary<float, List<int>>>();
    /// <summary>
    /// Reads Table_BarricadeProbability. Rows with the same Name gather under one inner dictionary
    /// keyed by Probability; two rows with the same Name and the same Probability make Add throw,
    /// so weights must differ within a name.
    /// </summary>
    private void BarricadeProbabilityTableLoad()
    {
        if (this.mProbabilityBarricade == null)
        {
            this.mProbabilityBarricade = new Dictionary<string, Dictionary<float, List<int>>>();
        }

        if (this.mProbabilityBarricade.Count <= 0)
        {
            this.mProbabilityBarricade.Clear();

            // Attack Xml File
            string tableFullPath = TablePath.Table + "Table_BarricadeProbability";
            XmlNodeList barricadeNode = XMLReader.LoadXMLSelectNode(tableFullPath, "rows/row");

            // Attack Table Count
            int maxCount = barricadeNode.Count;

            // 데이터 삽입
            for (int index = 0; index < maxCount; index++)
            {
                XmlNode node = barricadeNode[index];

                // 전부 다 가져온다.
                string tempName = XMLReader.InnerText(node, "Name");
                float tempProbability = System.Convert.ToSingle(XMLReader.InnerText(node, "Probability"));
                string tempStringItemIndex = XMLReader.InnerText(node, "Item_Index");

                List<int> tempIntItemIndex = new List<int>();
                // Item_Index holds several IDs in one cell; GetSplitToInt parses them into the
                // list.
                UtilManager.GetSplitToInt(tempStringItemIndex, tempIntItemIndex);

                if (!this.mProbabilityBarricade.ContainsKey(tempName))
                {
                    // Indexer assignment creates the inner dictionary for a name seen for the
                    // first time.
                    this.mProbabilityBarricade[tempName] = new Dictionary<float, List<int>>();
                }

                this.mProbabilityBarricade[tempName].Add(tempProbability, tempIntItemIndex);
            }
        }
    }

    /// <summary>
    /// Rolls one item for a destroyed object. Weights are summed in enumeration order and the first
    /// weight whose running total reaches the roll wins; one ID is then picked from that weight's
    /// list and looked up in ItemProbability. Example: weights 50, 30, 20 and a roll of 65: 65 &gt;
    /// 50 moves on, 65 ≤ 80 picks from the 30 list. If the weights sum below 100, rolls above the
    /// sum return null. Blank or unknown names also return null.
    /// </summary>
    public InGameItemGetProbability GetItemByDestroyBarricade(string BarricadeName)
    {
        // NULL CHECK
        if (UtilManager.StringNullCheck(BarricadeName) || this.ProbabilityBarricade.Count == 0 || !this.ProbabilityBarricade.ContainsKey(BarricadeName))
        {
            return null;
        }
        
        // Get Dictionary
        Dictionary<float, List<int>> itemBoxProbabilityInfo = this.ProbabilityBarricade[BarricadeName];
        
        // 확률 계산
        float randomValue = Random.value * 100;
        float tempMaxValue = 0;

        foreach (float probLength in itemBoxProbabilityInfo.Keys)
        {
            tempMaxValue += probLength;

            if (randomValue > tempMaxValue)
            {
                continue;
            }

            List<int> tempIntItemInt = itemBoxProbabilityInfo[probLength];
            // The picked ID must exist in Table_ItemCount; an ID missing there makes the indexer
            // on the next line throw KeyNotFoundException.
            int targetDropItem = NGUIHelper.RandomListObject<int>(tempIntItemInt);
            
            return this.ItemProbability[targetDropItem];
        }

        return null;
    }
    #endregion 확률에 따른 아이템 드랍 방벽명 등록

    #region 아이템 정보를 알려주는 테이블

    /// <summary>
    /// string : itemName [DrumStick]
    /// int : item Key Number
    /// </summary>
    public Dictionary<string, int> ItemConversionKey
    {
        get
        {
            // Item name → ID. Reading either this property or ItemData loads both dictionaries
            // together.
            if (this.mItemConversionKey == null)
            {
                this.mItemConversionKey = new Dictionary<string, int>();
            }

            if (this.mItemConversionKey.Count <= 0)
            {
                this.ItemInfoLoad();
            }

            return this.mItemConversionKey;
        }
    }
    /// <summary>
    /// Backing store for ItemConversionKey, filled only by ItemInfoLoad.
    /// </summary>
    private Dictionary<string, int> mItemConversionKey = new Dictionary<string, int>();

    /// <summary>
    /// int : item id number
    /// </summary>
    public Dictionary<int, ItemInfo> ItemData
    {
        get
        {
            // Item ID → item info; shares one loader with ItemConversionKey.
            if (this.mItemData == null)
            {
                this.mItemData = new Dictionary<int, ItemInfo>();
            }

            if (this.mItemData.Count <= 0)
            {
                this.ItemInfoLoad();
            }

            return this.mItemData;
        }
    }

    private Dictionary<int, ItemInfo> mItemData = new Dictionary<int, ItemInfo>();
    /// <summary>
    /// Fills both dictionaries from Table_Item in one pass. If either is null both are replaced,
    /// and if either is empty both are cleared and rebuilt, so the two always hold the same rows. A
    /// repeated Name or a repeated ID makes Add throw.
    /// </summary>
    private void ItemInfoLoad()
    {
        if ((this.mItemData == null) || (this.mItemConversionKey == null))
        {
            this.mItemData = new Dictionary<int, ItemInfo>();
            this.mItemConversionKey = new Dictionary<string, int>();
        }
        if ((this.mItemData.Count <= 0) || (this.mItemConversionKey.Count <= 0))
        {
            this.mItemData.Clear();
            this.mItemConversionKey.Clear();

            // Attack Xml File
            string tableFullPath = TablePath.Table + "Table_Item";
            XmlNodeList itemNode = XMLReader.LoadXMLSelectNode(tableFullPath, "rows/row");

            // Attack Table Count
            int maxCount = itemNode.Count;

            // 딕셔너리 초기화
            string[] key = new string[] { "ID", "value" };
            int size = key.Length;

            // 데이터 삽입
            for (int index = 0; index < maxCount; index++)
            {
                XmlNode node = itemNode[index];

                ItemInfo itemInfo = new ItemInfo();

                itemInfo.mName = XMLReader.InnerText(node, "Name");

                for (int innerVal = 0; innerVal < size; innerVal++)
                {
                    // miValue slots 0 and 1 take the ID and value columns, so the info type needs
                    // at least two slots.
                    itemInfo.miValue[innerVal] = System.Convert.ToInt32(XMLReader.InnerText(node, key[innerVal]));
                }

                int id = itemInfo.miValue[0];

                // The name map and the ID map are filled from the same row, so every name maps to
                // an ID that ItemData holds.
                this.mItemConversionKey.Add(itemInfo.mName, id);
                this.mItemData.Add(id, itemInfo);
            }
        }
    }

    /// <summary>
    /// Name lookup: blank or unknown names give null; a known name is converted to its ID and
    /// passed to the int overload.
    /// </summary>
    public ItemInfo GetItemInfo(string key)
    {
        if (UtilManager.StringNullCheck(key) || 
            this.ItemConversionKey.Count == 0 || 
            !this.ItemConversionKey.ContainsKey(key) )
        {
            return null;
        }

        return GetItemInfo(this.ItemConversionKey[key]);
    }

    /// <summary>
    /// Null when the ID is unknown; reading ItemData loads the table first if it is still empty.
    /// </summary>
    public ItemInfo GetItemInfo(int key)
    {
        if (this.ItemData.Count == 0 || 
            !this.ItemData.ContainsKey(key))
        {
            return null;
        }

        return this.ItemData[key];
    }
    #endregion

    #region 상점 테이블

    /// <summary>
    /// Product code → market row. No property loads it on demand, so MarketTableLoad must have run,
    /// as TableLoadFromTitle does, or key lookups below throw.
    /// </summary>
    private Dictionary<string, TableMarket> marketTable = new Dictionary<string, TableMarket>();
    /// <summary>
    /// Scratch row: each XML row's fields are written here, then assigned into the table under its
    /// product code.
    /// </summary>
    private TableMarket tableMarket;

    /// <summary>
    /// Reads Table_Market. A null node list only logs an error and leaves the table empty. A
    /// placeholder is added for a new code and then replaced by the filled scratch row at the end
    /// of the pass; a repeated product_code is replaced again, so the last row for a code wins.
    /// </summary>
    private void MarketTableLoad()
    {
        if (this.marketTable == null)
        {
            this.marketTable = new Dictionary<string, TableMarket>();
        }

        if (this.marketTable.Count <= 0)
        {
            this.marketTable.Clear();

            XmlNodeList marketNode = XMLReader.LoadXMLSelectNode(string.Format("{0}Table_Market", TablePath.Table), "rows/row");
            
            if (marketNode == null)
            {
                Debug.LogError("Couldn't not be find from your table path");
            }
            else
            {
                int count = marketNode.Count;
                for (int index = 0; index < count; index++)
                {
                    XmlNode node = marketNode[index];
                    this.tableMarket.product_code = XMLReader.InnerText(node, "product_code");

                    // Binding

                    if (!this.marketTable.ContainsKey(this.tableMarket.product_code))
                    {
                        this.marketTable.Add(this.tableMarket.product_code, new TableMarket());
                    }

                    this.tableMarket.product_type = System.Convert.ToInt32(XMLReader.InnerText(node, "product_type"));
                    this.tableMarket.product_name_han = XMLReader.InnerText(node, "product_name_han");
                    this.tableMarket.product_name_en = XMLReader.InnerText(node, "product_name_en");
                    this.tableMarket.product_icon = XMLReader.InnerText(node, "product_icon");
                    this.tableMarket.product_icon_en = XMLReader.InnerText(node, "product_icon_en");
                    this.tableMarket.krw = System.Convert.ToInt32(XMLReader.InnerText(node, "krw"));
                    this.tableMarket.usd = XMLReader.InnerText(node, "usd");
                    this.tableMarket.cash = System.Convert.ToInt32(XMLReader.InnerText(node, "cash"));
                    this.tableMarket.money = System.Convert.ToInt32(XMLReader.InnerText(node, "money"));
                    this.tableMarket.up_stone = System.Convert.ToInt32(XMLReader.InnerText(node, "up_stone"));
                    this.tableMarket.amount = System.Convert.ToInt32(XMLReader.InnerText(node, "amount"));
                    this.tableMarket.bonus = XMLReader.InnerText(node, "Bonus");

                    this.marketTable[this.tableMarket.product_code] = this.tableMarket;
                }
            }
        }
    }

    /// <summary>
    /// Uses the enum member's name as the product code. A name missing from the table makes the
    /// indexer throw KeyNotFoundException; only a name that UtilManager.StringNullCheck rejects
    /// returns a default TableMarket.
    /// </summary>
    public TableMarket GetMarketTableInfo(MarketProductType productName)
    {
        string productNameString = UtilManager.EnumToString<MarketProductType>(productName);
        if (!UtilManager.StringNullCheck(productNameString))
        {
            return this.marketTable[productNameString];
        }

        return new TableMarket();
    }

    /// <summary>
    /// Collects rows whose product_type equals the enum's int value, in enumeration order. For
    /// Jewel only the codes product_001 through product_006 pass, so other Jewel-type rows are left
    /// out of the result.
    /// </summary>
    public TableMarket[] GetMarketTablesInfo(MarketyType marketType)
    {
        int itemType = (int)marketType;
        List<TableMarket> tableMarketList = new List<TableMarket>();

        foreach (string key in this.marketTable.Keys)
        {
            if (this.marketTable[key].product_type == itemType)
            {
                if (marketType == MarketyType.Jewel)
                {
                    if (key == "product_001" ||
                        key == "product_002" ||
                        key == "product_003" ||
                        key == "product_004" ||
                        key == "product_005" ||
                        key == "product_006")
                    {
                        tableMarketList.Add(this.marketTable[key]);
                    }
                }
                else
                {
                    tableMarketList.Add(this.marketTable[key]);
                }
            }
        }
        
        return tableMarketList.ToArray();
    }

    /// <summary>
    /// Product name in the current language. A rejected enum name or a language other than Korean
    /// and English gives an empty string; a code not in the table throws.
    /// </summary>
    public string GetMarketTableName(MarketProductType productName)
    {
        string name = string.Empty;

        string productNameString = UtilManager.EnumToString<MarketProductType>(productName);
        if (!UtilManager.StringNullCheck(productNameString))
        {
            switch (CountryController.instance.Language)
            {
                case CountryController.LanguageType.KOREAN:
                    name = this.marketTable[productNameString].product_name_han;
                    break;

                case CountryController.LanguageType.ENGLISH:
                    name = this.marketTable[productNameString].product_name_en;
                    break;
            }
        }
        // Table text stores line breaks as a backslash followed by n; each such pair becomes a
        // real newline here.
        return name.Replace("\\n", "\n");
    }

    /// <summary>
    /// Icon name chosen by language and looked up by product code string; blank names and other
    /// languages give empty, unknown codes throw.
    /// </summary>
    public string GetMarketTableIconName(string productName)
    {
        string iconName = string.Empty;

        if (!UtilManager.StringNullCheck(productName))
        {
            switch (CountryController.instance.Language)
            {
                case CountryController.LanguageType.KOREAN:
                    iconName = this.marketTable[productName].product_icon;
                    break;

                case CountryController.LanguageType.ENGLISH:
                    iconName = this.marketTable[productName].product_icon_en;
                    break;
            }
        }
        return iconName.Replace("\\n", "\n");
    }

    /// <summary>
    /// String-code form of the name getter, with the same empty and throw rules.
    /// </summary>
    public string GetMarketTableName(string productName)
    {
        string name = string.Empty;

        if (!UtilManager.StringNullCheck(productName))
        {
            switch (CountryController.instance.Language)
            {
                case CountryController.LanguageType.KOREAN:
                    name = this.marketTable[productName].product_name_han;
                    break;

                case CountryController.LanguageType.ENGLISH:
                    name = this.marketTable[productName].product_name_en;
                    break;
            }
        }
        return name.Replace("\\n", "\n");
    }

    #endregion 상점 테이블

    #region 가챠 테이블
    /// <summary>
    /// Booster code → gacha row, filled only by GachaTableLoad.
    /// </summary>
    private Dictionary<string, TableGacha> gachaTable = new Dictionary<string, TableGacha>();
    /// <summary>
    /// Scratch row reused for each XML row of the gacha file.
    /// </summary>
    private TableGacha tableGacha;

    /// <summary>
    /// Same placeholder-then-replace loop as the market loader: the last row for a booster_code
    /// wins, and a missing file only logs an error.
    /// </summary>
    private void GachaTableLoad()
    {
        if (this.gachaTable == null)
        {
            this.gachaTable = new Dictionary<string, TableGacha>();
        }

        if (this.gachaTable.Count <= 0)
        {
            this.gachaTable.Clear();

            XmlNodeList gachaNode = XMLReader.LoadXMLSelectNode(string.Format("{0}Table_Gacha", TablePath.Table), "rows/row");
            
            // Table 이 어디있는지 잘 찿아야 함! Correct 하지 못하면 여기로 온다.
            if (gachaNode == null)
            {
                Debug.LogError("Couldn't not be find from your table path");
            }
            else
            {
                int count = gachaNode.Count;
                for (int index = 0; index < count; index++)
                {
                    XmlNode node = gachaNode[index];
                    this.tableGacha.boosterCode = XMLReader.InnerText(node, "booster_code");

                    // Binding
                    if (!this.gachaTable.ContainsKey(this.tableGacha.boosterCode))
                    {
                        this.gachaTable.Add(this.tableGacha.boosterCode, new TableGacha());
                    }

                    this.tableGacha.boosterType = System.Convert.ToInt32(XMLReader.InnerText(node, "booster_type"));
                    this.tableGacha.price1 = System.Convert.ToInt32(XMLReader.InnerText(node, "price1"));
                    this.tableGacha.price2 = System.Convert.ToInt32(XMLReader.InnerText(node, "price2"));
                    this.tableGacha.money = System.Convert.ToInt32(XMLReader.InnerText(node, "money"));

                    this.gachaTable[this.tableGacha.boosterCode] = this.tableGacha;
                }
            }
        }
    }

    /// <summary>
    /// Unknown codes return a default TableGacha instead of throwing.
    /// </summary>
    public TableGacha GetGachaTableInfo(string boosterCode)
    {
        if (this.gachaTable.ContainsKey(boosterCode))
        {
            return this.gachaTable[boosterCode];
        }

        return new TableGacha();
    }

    /// <summary>
    /// The int is formatted as plain digits, so 7 finds a row whose booster_code is "7" but not one
    /// written "07".
    /// </summary>
    public TableGacha GetGachaTableInfo(int boosterCode)
    {
        if (this.gachaTable.ContainsKey(boosterCode.ToString()))
        {
            return this.gachaTable[boosterCode.ToString()];
        }

        return new TableGacha();
    }
    #endregion 가챠 테이블

    #region 언어를 저장해두는 테이블
    /// <summary>
    /// Text ID → Korean and English text, from the System and Tutorial language files.
    /// </summary>
    private Dictionary<int, SystemTextInfo> mTextDictionary = new Dictionary<int, SystemTextInfo>();
    /// <summary>
    /// Scratch row reused for each XML row of both language files.
    /// </summary>
    private SystemTextInfo systemText;

    /// <summary>
    /// Reads Table_SystemLanguage, then Table_TutorialLanguage, into one dictionary. An ID seen
    /// twice makes Add throw; the catch logs the row and keeps the first, so a Tutorial ID equal to
    /// a System ID is dropped in favour of the System text.
    /// </summary>
    private void TextTableLoad()
    {
        if (this.mTextDictionary == null)
        {
            this.mTextDictionary = new Dictionary<int, SystemTextInfo>();
        }
        if (this.mTextDictionary.Count <= 0)
        {
            this.mTextDictionary.Clear();

            string[] filePath = new string[]
            {
                "System",
                "Tutorial"
            };

            for (int idx = 0; idx < filePath.Length; idx++)
            {
                // Attack Xml File
                string tableFullPath = string.Format("{0}Table_{1}Language", TablePath.Table, filePath[idx]);
                XmlNodeList textNode = XMLReader.LoadXMLSelectNode(tableFullPath, "rows/row");

                // Attack Table Count
                int maxCount = textNode.Count;

                // 데이터 삽입
                for (int index = 0; index < maxCount; index++)
                {
                    XmlNode node = textNode[index];

                    this.systemText.id = System.Convert.ToInt32(XMLReader.InnerText(node, "ID"));
                    this.systemText.textKr = XMLReader.InnerText(node, "TextKr");
                    this.systemText.textEn = XMLReader.InnerText(node, "TextEn");

                    // 말도 안되는 경우를 잡기 위해서~
                    try
                    {
                        this.mTextDictionary.Add(this.systemText.id, this.systemText);
                    }
                    catch
                    {
                        Debug.LogWarning(string.Format("{0} : EN : {1} KR : {2}", this.systemText.id, this.systemText.textEn, this.systemText.textKr));
                    }
                }
            }
        }
    }

    /// <summary>
    /// Parses the key with Convert.ToInt32: non-numeric text throws FormatException, and a null
    /// string becomes 0, which GetText turns into an empty result.
    /// </summary>
    public string GetText(string key)
    {
        return this.GetText(System.Convert.ToInt32(key));
    }

    /// <summary>
    /// Returns text in the current language with escaped line breaks expanded. Empty comes back
    /// when the table is empty, the key is missing, the key is 0, the language is neither Korean
    /// nor English, or the stored text is blank.
    /// </summary>
    public string GetText(int key)
    {
        // 한글 테이블이 없거나, 키가 없을 경우 무조건 null 이다.
        if (this.mTextDictionary.Count == 0 || !this.mTextDictionary.ContainsKey(key))
        {
            return string.Empty;
        }

        // 각각의 언어 코드가 다르기 때문에 여기서 지금 무슨 언어인지 체크합시다.
        string tempText = string.Empty;

        // Key 0 always gives empty text, even when the table has a row with ID 0.
        if (key == 0)
        {
            tempText = string.Empty;
        }
        else
        {
            switch (CountryController.instance.Language)
            {
                case CountryController.LanguageType.KOREAN:
                    tempText = this.mTextDictionary[key].textKr;
                    break;

                case CountryController.LanguageType.ENGLISH:
                    tempText = this.mTextDictionary[key].textEn;
                    break;
            }
        }

        // 텍스트 없으면 NULL리턴
        if (UtilManager.StringNullCheck(tempText))
        {
            return string.Empty;
        }

        return tempText.Replace("\\n", "\n");
    }

    /// <summary>
    /// A null label is ignored; otherwise the label is set to GetText(key), which may be an empty
    /// string.
    /// </summary>
    public void SetText(UILabel label, int key)
    {
        if (label != null)
        {
            label.text = this.GetText(key);
        }
    }

    /// <summary>
    /// Sets the given text as is, with no lookup and no newline expansion.
    /// </summary>
    public void SetText(UILabel label, string text)
    {
        if (label != null)
        {
            label.text = text;
        }
    }
    #endregion 언어를 저장해두느 테이블

    #region 스킬 정보를 알려주는 테이블

    /// <summary>
    /// AddSkillSystem 이랑 경로를 확인함으로서 현재 어떤 캐릭터가 어떤 스킬을 가지고 있는지 알려줌.
    /// True Fire Ice 해서 4개의 캐릭터가 나옴.
    /// string : Character Name
    /// List<SkillInfo> : curSkillInfo
    /// </summary>
    public Dictionary<PlayerCharacterType, List<SkillInfo>> SkillDictionary
    {
        // first : true, second : fire, third : ice
        get
        {
            // Character type → skill rows in file order; the first read while empty loads
            // Table_Skill.
            if (this.skillTable == null)
            {
                this.skillTable = new Dictionary<PlayerCharacterType, List<SkillInfo>>();
            }

            if (this.skillTable.Count <= 0)
            {
                this.SkillTableLoad();
            }

            return this.skillTable;
        }
    }

    /// <summary>
    /// Backing store for SkillDictionary, filled by SkillTableLoad.
    /// </summary>
    private Dictionary<PlayerCharacterType, List<SkillInfo>> skillTable = new Dictionary<PlayerCharacterType, List<SkillInfo>>();
    /// <summary>
    /// Reads Table_Skill. The Character column is an int cast straight to PlayerCharacterType, so
    /// its numbers must match the enum's values. Boolean columns go through Convert.ToBoolean,
    /// which accepts only true or false text in any letter case and throws on anything else,
    /// including "1".
    /// </summary>
    private void SkillTableLoad()
    {
        if (this.skillTable == null)
        {
            this.skillTable = new Dictionary<PlayerCharacterType, List<SkillInfo>>();
        }
        if (this.skillTable.Count <= 0)
        {
            this.skillTable.Clear();

            // Attack Xml File
            string tableFullPath = TablePath.Table + "Table_Skill";
            XmlNodeList skillNode = XMLReader.LoadXMLSelectNode(tableFullPath, "rows/row");

            // Attack Table Count
            int maxCount = skillNode.Count;

            // 데이터 삽입
            for (int index = 0; index < maxCount; index++)
            {
                XmlNode node = skillNode[index];

                PlayerCharacterType tableChar = (PlayerCharacterType)System.Convert.ToInt32(XMLReader.InnerText(node, "Character"));
                SkillInfo skillInfo = new SkillInfo();

                skillInfo.Name = XMLReader.InnerText(node, "SkillName");
                skillInfo.DamageMultiply = System.Convert.ToSingle(XMLReader.InnerText(node, "Damage"));
                skillInfo.CameraShake = System.Convert.ToBoolean(XMLReader.InnerText(node, "CameraShake"));
                skillInfo.UseSP = System.Convert.ToInt32(XMLReader.InnerText(node, "UseSP"));
                skillInfo.CoolTime = System.Convert.ToSingle(XMLReader.InnerText(node, "CoolTime"));
                skillInfo.DamageEffect = XMLReader.InnerText(node, "DamageEffect");
                skillInfo.CharacterLevel = System.Convert.ToInt32(XMLReader.InnerText(node, "CharacterLevel"));
                skillInfo.SkillNameKr = XMLReader.InnerText(node, "SkillNameText");
                skillInfo.SkillNameEn = XMLReader.InnerText(node, "SkillNameTextEn");
                skillInfo.InfoTextKr = XMLReader.InnerText(node, "SkillTextInfo");
                skillInfo.InfoTextEn = XMLReader.InnerText(node, "SkillTextEnInfo");
                skillInfo.SpriteName = XMLReader.InnerText(node, "Image");
                skillInfo.isEffectAttack = System.Convert.ToBoolean(XMLReader.InnerText(node, "AttactEffect"));

                if (!this.skillTable.ContainsKey(tableChar))
                {
                    this.skillTable.Add(tableChar, new List<SkillInfo>());
                }

                // A row equal to one already in the list is skipped; what counts as equal is
                // decided by SkillInfo's equality.
                if (!this.skillTable[tableChar].Contains(skillInfo))
                {
                    this.skillTable[tableChar].Add(skillInfo);
                }
            }
        }
    }

    // 현재 사용자가 플레이 할 수 있는 Skill 정보 반환
    public List<SkillInfo> GetSkillInfoList(PlayerCharacterType type = 0)
    {
        // 지정 되지 않았을 경우 현재 사용하는 플레이어 스킬 정보를 가져온다.
        if (type == 0) 
        {
            // A type of 0 means the character currently selected in PlayerAccountManager.
            type = Singleton<PlayerAccountManager>.instance.selectChar;
        }
        
        // Null when the character has no skills, rather than an empty list. The list returned is
        // the table's own, so changing it changes the table.
        if (this.SkillDictionary == null ||
            !this.SkillDictionary.ContainsKey(type) ||
            this.SkillDictionary[type].Count == 0)
        {
            return null;
        }
        return this.SkillDictionary[type];
    }

    public List<SkillInfo> GetSkillInfo()
    {
        // Passes PlayerCharacterType.None, which reaches the selected character only when None has
        // the value 0; the null check then just passes the result through.
        List<SkillInfo> skillInfo = this.GetSkillInfoList(PlayerCharacterType.None);
        if (skillInfo == null)
        {
            return null;
        }
        return skillInfo;
    }
    #endregion 스킬 정보를 알려주는 테이블

    #region 스테이지 테이블
    /// <summary>
    /// First and last stage IDs, fixed in code and not changed by any table data.
    /// </summary>
    private int firstStageIndex = 17000001;
    public int GETFirstStageIndex
    {
        get 
        {
            return this.firstStageIndex;
        }
    }

    private int finalStageIndex = 18000100;
    public int GETFinalStageIndex
    {
        get 
        {
            return this.finalStageIndex;
        }
    }

    /// <summary>
    /// Table Stage Table
    /// int : Chapter
    /// int : Stage
    /// string : Name
    /// </summary>
    public Dictionary<int, Dictionary<int, StageInfo>> GETStageTable
    {
        // Chapter → stage → stage row; the first read while empty loads all three stage files.
        get
        {
            if (this.stageTable == null)
            {
                this.stageTable = new Dictionary<int, Dictionary<int, StageInfo>>();
            }

            if (this.stageTable.Count <= 0)
            {
                this.StageTableLoad();
            }

            return this.stageTable;
        }
    }

    /// <summary>
    /// Backing store for GETStageTable.
    /// </summary>
    private Dictionary<int, Dictionary<int, StageInfo>> stageTable = new Dictionary<int, Dictionary<int, StageInfo>>();
    /// <summary>
    /// Reads the normal, guerrilla and boss stage files in that order. For a chapter and stage
    /// already present later rows are ignored, so the earlier file's row wins. StageInfo is a value
    /// type (the lookups return StageInfo?), so each stored row is its own copy.
    /// </summary>
    private void StageTableLoad()
    {
        if (this.stageTable == null)
        {
            this.stageTable = new Dictionary<int, Dictionary<int, StageInfo>>();
        }

        if (this.stageTable.Count <= 0)
        {
            this.stageTable.Clear();

            // 스테이지 종류에 따라 테이블 로드
            string[] tableFullPath = new string[] 
            { 
                TablePath.Table + "Table_NormalStage", 
                TablePath.Table + "Table_GuerrillaStage", 
                TablePath.Table + "Table_BossStage" 
            };

            for (int tableIndex = 0; tableIndex < tableFullPath.Length; tableIndex++)
            {
                // 스테이지의 전체 정보 불러오기
                XmlNodeList stageNode = XMLReader.LoadXMLSelectNode(tableFullPath[tableIndex], "rows/row");

                int index;
                int maxCount = stageNode.Count;
                // StarRewards always holds three IDs read from StarReward1 to StarReward3;
                // GetStarRewardInfo indexes it with questIndex 0 to 2.
                const int StarRewardMax = 3;

                for (index = 0; index < maxCount; index++)
                {
                    XmlNode node = stageNode[index];

                    // Other Key
                    int chapter = System.Convert.ToInt32(XMLReader.InnerText(node, "Chapter"));
                    int stage = System.Convert.ToInt32(XMLReader.InnerText(node, "Stage"));

                    StageInfo stageInfo = new StageInfo();

                    stageInfo.StageID = System.Convert.ToInt32(XMLReader.InnerText(node, "ID"));

                    const int X3 = StarRewardMax;
                    stageInfo.StarRewards = new int[X3];
                    // The three random rewards each come with an amount and a probability column,
                    // read as ints.
                    stageInfo.randReward1 = System.Convert.ToInt32(XMLReader.InnerText(node, "Reward1"));
                    stageInfo.randReward1Amount = System.Convert.ToInt32(XMLReader.InnerText(node, "Reward1_Amount"));
                    stageInfo.randReward1Prob = System.Convert.ToInt32(XMLReader.InnerText(node, "Probability1"));
                    stageInfo.randReward2 = System.Convert.ToInt32(XMLReader.InnerText(node, "Reward2"));
                    stageInfo.randReward2Amount = System.Convert.ToInt32(XMLReader.InnerText(node, "Reward2_Amount"));
                    stageInfo.randReward2Prob = System.Convert.ToInt32(XMLReader.InnerText(node, "Probability2"));
                    stageInfo.randReward3 = System.Convert.ToInt32(XMLReader.InnerText(node, "Reward3"));
                    stageInfo.randReward3Amount = System.Convert.ToInt32(XMLReader.InnerText(node, "Reward3_Amount"));
                    stageInfo.randReward3Prob = System.Convert.ToInt32(XMLReader.InnerText(node, "Probability3"));
                    for (int StarIndex = 0; StarIndex < StarRewardMax; StarIndex++)
                    {
                        stageInfo.StarRewards[StarIndex] = System.Convert.ToInt32(XMLReader.InnerText(node, string.Format("StarReward{0}", StarIndex + 1)));
                    }

                    stageInfo.AllStarReward = System.Convert.ToInt32(XMLReader.InnerText(node, "AllStarReward"));
                    stageInfo.ClearExp = System.Convert.ToInt32(XMLReader.InnerText(node, "ClearExp"));
                    stageInfo.FailExp = System.Convert.ToInt32(XMLReader.InnerText(node, "FailExp"));
                    stageInfo.Mandu = System.Convert.ToInt32(XMLReader.InnerText(node, "Mandu"));
                    stageInfo.OpenLevel = System.Convert.ToInt32(XMLReader.InnerText(node, "OpenLevel"));
                    stageInfo.stageTextKr = XMLReader.InnerText(node, "StageTextKr");
                    stageInfo.stageTextEn = XMLReader.InnerText(node, "StageTextEn");
                    stageInfo.stageInfoTextKr = XMLReader.InnerText(node, "StageInfoTextKr");
                    stageInfo.stageInfoTextEn = XMLReader.InnerText(node, "StageInfoTextEn");

                    stageInfo.exp = System.Convert.ToInt32(XMLReader.InnerText(node, "Exp"));
                    stageInfo.gold = System.Convert.ToInt32(XMLReader.InnerText(node, "Gold"));

                    // MapType text is parsed into StageSelectType, so the cell must name a member
                    // of that enum.
                    stageInfo.MapType = UtilManager.StringToEnum<StageSelectType>(XMLReader.InnerText(node, "MapType"));
                    stageInfo.ClearRewardID = System.Convert.ToInt32(XMLReader.InnerText(node, "ClearReward"));
                    stageInfo.PlayLevel = System.Convert.ToInt32(XMLReader.InnerText(node, "PlayLevel"));
                    stageInfo.boss = XMLReader.InnerText(node, "Boss");

                    stageInfo.buttonTextKr = XMLReader.InnerText(node, "ButtonTextKr");
                    stageInfo.buttonTextEn = XMLReader.InnerText(node, "ButtonTextEn");
                    stageInfo.dungeonImageName_kr = XMLReader.InnerText(node, "DisplayImageName_kr");
                    stageInfo.dungeonImageName_en = XMLReader.InnerText(node, "DisplayImageName_en");

                    stageInfo.stageType = XMLReader.InnerText(node, "StageType");

                    if (!this.stageTable.ContainsKey(chapter))
                    {
                        this.stageTable.Add(chapter, new Dictionary<int, StageInfo>());
                    }

                    // A pair already present keeps its earlier row; only the first occurrence is
                    // added.
                    if (!this.stageTable[chapter].ContainsKey(stage))
                    {
                        this.stageTable[chapter].Add(stage, stageInfo);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Event-dungeon reward rows keyed by their ID; several rows can share one stage value.
    /// </summary>
    private Dictionary<int, EventDungeonStageReward> eventDungeonStageRewardTable = new Dictionary<int, EventDungeonStageReward>();
    public Dictionary<int, EventDungeonStageReward> GETEventDungeonStageRewardTable
    {
        get
        {
            if (this.eventDungeonStageRewardTable == null)
            {
                this.eventDungeonStageRewardTable = new Dictionary<int, EventDungeonStageReward>();
            }

            if (this.eventDungeonStageRewardTable.Count <= 0)
            {
                this.EventDungeonStageTableLoad();
            }

            return this.eventDungeonStageRewardTable;
        }
    }

    /// <summary>
    /// Reads Table_EventDungeonReward; a repeated ID makes Add throw and stops the load.
    /// </summary>
    private void EventDungeonStageTableLoad()
    {
        if (this.eventDungeonStageRewardTable == null)
        {
            this.eventDungeonStageRewardTable = new Dictionary<int, EventDungeonStageReward>();
        }

        if (this.eventDungeonStageRewardTable.Count <= 0)
        {
            this.eventDungeonStageRewardTable.Clear();

            // 전투 횟수 보상 및 보라방벽 보상 테이블
            string tableFullPath = TablePath.Table + "Table_EventDungeonReward";
            XmlNodeList rewardNode = XMLReader.LoadXMLSelectNode(tableFullPath, "rows/row");

            int nodeCount = rewardNode.Count;
            for (int index = 0; index < nodeCount; index++)
            {
                XmlNode node = rewardNode[index];

                EventDungeonStageReward eventDungeonReward = new EventDungeonStageReward();

                eventDungeonReward.StageID = System.Convert.ToInt32(XMLReader.InnerText(node, "ID"));
                eventDungeonReward.Stage = System.Convert.ToInt32(XMLReader.InnerText(node, "stage"));
                eventDungeonReward.GameCount = System.Convert.ToInt32(XMLReader.InnerText(node, "game_count"));
                eventDungeonReward.invenType = System.Convert.ToInt32(XMLReader.InnerText(node, "inven_type"));
                eventDungeonReward.amount = System.Convert.ToInt32(XMLReader.InnerText(node, "amount"));
                eventDungeonReward.prize = System.Convert.ToInt32(XMLReader.InnerText(node, "prize"));

                this.eventDungeonStageRewardTable.Add(eventDungeonReward.StageID, eventDungeonReward);
            }
        }
    }

    /// <summary>
    /// Returns every reward row whose stage column equals stage, in enumeration order, or an empty
    /// array when none match. The property read in the foreach loads the table first, so the direct
    /// field read inside the loop sees it filled.
    /// </summary>
    public EventDungeonStageReward[] GetEventDungeonStageRewardInfo(int stage)
    {
        List<EventDungeonStageReward> stageRewardList = new List<EventDungeonStageReward>();
        stageRewardList.Clear();

        foreach(int id in this.GETEventDungeonStageRewardTable.Keys)
        {
            if (this.eventDungeonStageRewardTable[id].Stage == stage)
            {
                stageRewardList.Add(this.GETEventDungeonStageRewardTable[id]);
            }
        }

        return stageRewardList.ToArray();
    }

    /// <summary>
    /// Stage row for the current Chapter and Stage, or null when the table has no row for them.
    /// </summary>
    public StageInfo? CurrentStageInfo()
    {
        return this.GetStageInfo(this.Chapter, this.Stage);
    }

    /// <summary>
    /// Image name for the current language; any other language gives an empty string.
    /// </summary>
    public string GetStageDisplayImageName(StageInfo si)
    {
        string retName = string.Empty;

        switch (CountryController.instance.Language)
        {
            case CountryController.LanguageType.ENGLISH:
                retName = si.dungeonImageName_en;
                break;

            case CountryController.LanguageType.KOREAN:
                retName = si.dungeonImageName_kr;
                break;
        }

        return retName;
    }

    // page 에서 사용할 스테이지 정보를 가져옵니다.
    public StageInfo? GetStageInfo(int chapter, int stage)
    {
        // Reading GETStageTable loads the files if needed, so a null result means the pair has no
        // row rather than that nothing was loaded.
        if (this.GETStageTable == null ||
            !this.GETStageTable.ContainsKey(chapter) ||
            !this.GETStageTable[chapter].ContainsKey(stage))
        {
            return null;
        }

        return this.GETStageTable[chapter][stage];
    }

    /// <summary>
    /// Picks one of three text pairs by stageTextType and the current language, then expands
    /// escaped line breaks. A missing stage, an unknown type or another language yields an empty
    /// string.
    /// </summary>
    public string GetStageTextInfo(StageTextType stageTextType, int chapter, int stage)
    {
        string stageText = string.Empty;

        if (this.GETStageTable == null ||
           !this.GETStageTable.ContainsKey(chapter) ||
           !this.GETStageTable[chapter].ContainsKey(stage))
        {
            return stageText;
        }

        if (stageTextType == StageTextType.STAGE)
        {
            switch (CountryController.instance.Language)
            {
                case CountryController.LanguageType.KOREAN:
                    stageText = this.GETStageTable[chapter][stage].stageTextKr;
                    break;

                case CountryController.LanguageType.ENGLISH:
                    stageText = this.GETStageTable[chapter][stage].stageTextEn;
                    break;
            }
        }
        else if (stageTextType == StageTextType.STAGE_INFO)
        {
            switch (CountryController.instance.Language)
            {
                case CountryController.LanguageType.KOREAN:
                    stageText = this.GETStageTable[chapter][stage].stageInfoTextKr;
                    break;

                case CountryController.LanguageType.ENGLISH:
                    stageText = this.GETStageTable[chapter][stage].stageInfoTextEn;
                    break;
            }
        }
        else if (stageTextType == StageTextType.STAGE_BUTTON_INFO)
        {
            switch (CountryController.instance.Language)
            {
                case CountryController.LanguageType.KOREAN:
                    stageText = this.GETStageTable[chapter][stage].buttonTextKr;
                    break;

                case CountryController.LanguageType.ENGLISH:
                    stageText = this.GETStageTable[chapter][stage].buttonTextEn;
                    break;
            }
        }

        stageText = stageText.Replace("\\n", "\n");

        return stageText;
    }
        
    // 스테이지 완료 보상 정보 가져오기
    public TableStuff GetClearRewardInfo()
    {
        // Uses the stage row InGamePlayManager holds for the current run, not Chapter and Stage,
        // and resolves its ClearRewardID through the stuff table.
        return this.GetStuffInfo(InGamePlayManager.instance.GETCurrentStageInfo.ClearRewardID);
    }

    /// <summary>
    /// Value throws InvalidOperationException when the stage has no row, so the chapter and stage
    /// must exist.
    /// </summary>
    public TableStuff GetClearRewardInfo(int chapter, int stage)
    {
        StageInfo stagInfo = this.GetStageInfo(chapter, stage).Value;
        return this.GetStuffInfo(stagInfo.ClearRewardID);
    }

    /// <summary>
    /// Looks up one of the three star rewards. questIndex must be 0, 1 or 2 and the stage must
    /// exist, or the call throws.
    /// </summary>
    public TableStuff GetStarRewardInfo(int clearChapter, int clearStage, int questIndex)
    {
        StageInfo? tempStageInfo = this.GetStageInfo(clearChapter, clearStage);
        return this.GetStuffInfo(tempStageInfo.Value.StarRewards[questIndex]);
    }
    #endregion 스테이지 테이블

    #region 소셜 통신 타입
    /// <summary>
    /// Pref key → achievement keys and maximum value; filled only by GoogleAchievementTableLoad.
    /// </summary>
    private Dictionary<string, SocialAchievement> mSocialAchievementTable = new Dictionary<string, SocialAchievement>();
    /// <summary>
    /// Scratch row reused for each XML row of the achievement file.
    /// </summary>
    private SocialAchievement socialAchievement;

    /// <summary>
    /// Reads Table_SocialAchievement with the placeholder-then-replace loop, so the last row for
    /// each PlayerPrefebKey wins. The AchievementGameCenterKey column is stored in
    /// AchievementAppleKey.
    /// </summary>
    private void GoogleAchievementTableLoad()
    {
        if (this.mSocialAchievementTable == null)
        {
            this.mSocialAchievementTable = new Dictionary<string, SocialAchievement>();
        }

        if (this.mSocialAchievementTable.Count <= 0)
        {
            this.mSocialAchievementTable.Clear();

            XmlNodeList socialNode = XMLReader.LoadXMLSelectNode(string.Format("{0}Table_SocialAchievement", TablePath.Table), "rows/row");

            if (socialNode == null)
            {
                Debug.LogError("Couldn't not be find from your table path");
            }
            else
            {
                int count = socialNode.Count;
                for (int index = 0; index < count; index++)
                {
                    XmlNode node = socialNode[index];
                    this.socialAchievement.PlayerPrefebKey = XMLReader.InnerText(node, "PlayerPrefebKey");

                    // Binding

                    if (!this.mSocialAchievementTable.ContainsKey(this.socialAchievement.PlayerPrefebKey))
                    {
                        this.mSocialAchievementTable.Add(this.socialAchievement.PlayerPrefebKey, new SocialAchievement());
                    }

                    this.socialAchievement.AchievementGoogleKey = XMLReader.InnerText(node, "AchievementGoogleKey");
                    this.socialAchievement.AchievementAppleKey = XMLReader.InnerText(node, "AchievementGameCenterKey");
                    this.socialAchievement.AchievementMax = System.Convert.ToInt32(XMLReader.InnerText(node, "AchievementMax"));

                    this.mSocialAchievementTable[this.socialAchievement.PlayerPrefebKey] = this.socialAchievement;
                }
            }
        }
    }

    /// <summary>
    /// Throws KeyNotFoundException for an unknown key, or for any key when the table was never
    /// loaded.
    /// </summary>
    public int GetSocialAchievementMax(string playerPrefKey)
    {
        // 업적의 최대 의 수치 획득 .
        return this.mSocialAchievementTable[playerPrefKey].AchievementMax;
    }

    /// <summary>
    /// Returns the Google key stored for the pref key; the same throw rule applies.
    /// </summary>
    public string GetSocialAchievementKey(string playerPrefKey)
    {
        string retText = string.Empty;

        retText = this.mSocialAchievementTable[playerPrefKey].AchievementGoogleKey ;

        return retText;
    }
    #endregion 소셜 통신 타입

    #region 컴보 및 킬 수 알려주는 테이블
    /// <summary>
    /// Game mode → condition value → reward, one inner table per mode.
    /// </summary>
    private Dictionary<GameMode, Dictionary<int,CompensationAct>> m_CompensationActDictionary = new Dictionary<GameMode,Dictionary<int,CompensationAct>>();
    public Dictionary<GameMode, Dictionary<int, CompensationAct>> CompensationActDictionary
    {
        get
        {
            // The first read while empty loads all five combo and kill files.
            if (this.m_CompensationActDictionary == null)
            {
                this.m_CompensationActDictionary = new Dictionary<GameMode, Dictionary<int, CompensationAct>>();
            }

            if (this.m_CompensationActDictionary.Count <= 0)
            {
                this.ComboAndKillCountTableLoad();
            }
            return this.m_CompensationActDictionary;
        }
    }

    /// <summary>
    /// Reads five files and assigns each to GameMode cast from its position: file 0 to mode 0, file
    /// 1 to mode 1, and so on, so the array order must match the enum's values. Within a mode the
    /// first row for each Condition value wins.
    /// </summary>
    private void ComboAndKillCountTableLoad()
    {
        if (this.m_CompensationActDictionary == null)
        {
            this.m_CompensationActDictionary = new Dictionary<GameMode, Dictionary<int, CompensationAct>>();
        }

        if (this.m_CompensationActDictionary.Count <= 0)
        {
            this.m_CompensationActDictionary.Clear();

            // Compensation attack xml file
            string[] filePath = new string[]
            {
                "Table_Combo",
                "Table_InfinityKill",
                "Table_GuerrillaCombo",
                "Table_BossCombo",
                "Table_ExperienceCombo"
            };

            int dicLength = filePath.Length;
            for (int idx = 0; idx < dicLength; idx++)
            {
                string tableFullPath = TablePath.Table + filePath[idx];
                XmlNodeList comboNode = XMLReader.LoadXMLSelectNode(tableFullPath, "rows/row");

                // The cast relies only on position in filePath; inserting a file changes the mode
                // every later file lands on.
                GameMode gameMode = (GameMode)idx;
                if (!this.m_CompensationActDictionary.ContainsKey(gameMode))
                {
                    this.m_CompensationActDictionary.Add(gameMode, new Dictionary<int, CompensationAct>());
                }

                int maxCount = comboNode.Count;
                for (int index = 0; index < maxCount; index++)
                {
                    XmlNode node = comboNode[index];

                    int compensationKey = System.Convert.ToInt32(XMLReader.InnerText(node, "Condition"));
                    int timeReward = System.Convert.ToInt32(XMLReader.InnerText(node, "TimeReward"));

                    CompensationAct compensationAct = new CompensationAct();

                    compensationAct.typeList = new List<CompensationType>();
                    string type = XMLReader.InnerText(node, "Type");
                    // The Type cell can name several CompensationType members; GetSplitToEnum
                    // parses them all into typeList.
                    UtilManager.GetSplitToEnum<CompensationType>(type, compensationAct.typeList);

                    compensationAct.CompensationValue = compensationKey;
                    compensationAct.timeReward = timeReward;
                    compensationAct.value = System.Convert.ToInt32(XMLReader.InnerText(node, "Value"));

                    if (!this.m_CompensationActDictionary[gameMode].ContainsKey(compensationKey))
                    {
                        this.m_CompensationActDictionary[gameMode].Add(compensationKey, compensationAct);                        
                    }
                }
            }
        }
    }

    // 현재 게임에서 컴보나 킬 수에 따른 보상 (시간, 만다)을 가져옵니다.
    public Dictionary<int, CompensationAct> GetCompensationDictionary()
    {
        // Uses the current GETGameMode; returns null when that mode has no table. The inner
        // dictionary returned is the stored one, not a copy.
        GameMode gameMode = DataManager.instance.GETGameMode;
        
        if (this.CompensationActDictionary == null ||
            this.CompensationActDictionary.Count == 0 ||
            !this.CompensationActDictionary.ContainsKey(gameMode))
        {
            return null;
        }

        return this.m_CompensationActDictionary[gameMode];
    }

    #endregion 컴보 및 킬 수 알려주는 테이블

    #region 무한모드 테이블 알려주는 테이블

    // Infinity PoolInfo Table
    private Dictionary<int, InfinityPoolInfo> m_InfinityPoolInfoDictionary = new Dictionary<int, InfinityPoolInfo>();
    /// <summary>
    /// Stage → pool info; the first read while empty loads Table_InfinityPool.
    /// </summary>
    public Dictionary<int, InfinityPoolInfo> InfinityPoolInfoDictionary
    {
        get
        {
            if (this.m_InfinityPoolInfoDictionary == null)
            {
                this.m_InfinityPoolInfoDictionary = new Dictionary<int, InfinityPoolInfo>();
            }

            if (this.m_InfinityPoolInfoDictionary.Count <= 0)
            {
                this.InfinityPoolInfoTableLoad();
            }

            return this.m_InfinityPoolInfoDictionary;
        }
    }    

    /// <summary>
    /// Int : Stage
    /// string : [Table_InfinityNpcName] table's Name
    /// string : PrefabName
    /// </summary>
    private void InfinityPoolInfoTableLoad()
    {
        if (this.m_InfinityPoolInfoDictionary == null)
        {
            this.m_InfinityPoolInfoDictionary = new Dictionary<int, InfinityPoolInfo>();
        }

        if (this.m_InfinityPoolInfoDictionary.Count <= 0)
        {
            this.m_InfinityPoolInfoDictionary.Clear();

            // Reads Table_InfinityPool keyed by its Stage column; the first row for a stage wins.
            // MonsterName holds several names in one cell, which GetSplitToString splits into
            // MonsterNameList.
            string tableFullPath = TablePath.Table + "Table_InfinityPool";
            XmlNodeList infinityPoolNode = XMLReader.LoadXMLSelectNode(tableFullPath, "rows/row");

            int infinityMaxCount = infinityPoolNode.Count;
            for (int index = 0; index < infinityMaxCount; index++)
            {
                XmlNode node = infinityPoolNode[index];

                InfinityPoolInfo infinityPoolInfo = new InfinityPoolInfo();

                int tempNumber = System.Convert.ToInt32(XMLReader.InnerText(node, "Stage"));

                infinityPoolInfo.MonsterNameList = new List<string>();
                string tempNPCName = XMLReader.InnerText(node, "MonsterName");
                UtilManager.GetSplitToString(tempNPCName, infinityPoolInfo.MonsterNameList);

                infinityPoolInfo.EffectName = XMLReader.InnerText(node, "EffectName");

                if (!this.m_InfinityPoolInfoDictionary.ContainsKey(tempNumber))
                {
                    this.m_InfinityPoolInfoDictionary.Add(tempNumber, infinityPoolInfo);
                }
            }
        }
    }
    #endregion 무한모드 테이블 알려주는 테이블

    #region 무한모드 랭킹 보상 테이블
    /// <summary>
    /// Ranking type → reward rows in file order.
    /// </summary>
    private Dictionary<RankingDifficulty, InfinityRankingReward[]> infinityRankingRewardTable = new Dictionary<RankingDifficulty, InfinityRankingReward[]>();

    /// <summary>
    /// Reads four files and keys each by RankingDifficulty cast from its position, so the path
    /// order must match that enum's values 0 to 3.
    /// </summary>
    private void InfinityRankingRewardTableLoad()
    {
        if (this.infinityRankingRewardTable == null)
        {
            this.infinityRankingRewardTable = new Dictionary<RankingDifficulty, InfinityRankingReward[]>();
        }

        if (this.infinityRankingRewardTable.Count <= 0)
        {
            this.infinityRankingRewardTable.Clear();

            List<InfinityRankingReward> rankingRewardList = new List<InfinityRankingReward>();

            string[] tableFullPath = new string[] { "Table_InfinityRankingRewardNormal", "Table_InfinityRankingRewardHard", "Table_InfinityFriendRankingRewardNormal", "Table_InfinityFriendRankingRewardHard" };
            for (int tableIndex = 0; tableIndex < tableFullPath.Length; tableIndex++)
            {
                // 스테이지의 전체 정보 불러오기
                XmlNodeList rankNode = XMLReader.LoadXMLSelectNode(TablePath.Table + tableFullPath[tableIndex], "rows/row");
                RankingDifficulty rankType = (RankingDifficulty)tableIndex;

                // The list is reused across files; ToArray below copies its contents before the
                // next Clear, so each stored array stays independent.
                rankingRewardList.Clear();

                int maxCount = rankNode.Count;
                for (int index = 0; index < maxCount; index++)
                {
                    XmlNode node = rankNode[index];

                    InfinityRankingReward infinityRankReward = new InfinityRankingReward();

                    infinityRankReward.Ranking = System.Convert.ToInt32(XMLReader.InnerText(node, "Ranking"));
                    infinityRankReward.RewardAmount = XMLReader.InnerText(node, "RewardAmount");
                    infinityRankReward.RewardName = XMLReader.InnerText(node, "RewardName");
                    infinityRankReward.RewardType = System.Convert.ToInt32(XMLReader.InnerText(node, "RewardType"));

                    rankingRewardList.Add(infinityRankReward);
                }

                InfinityRankingReward[] infinityRankRewardArray = rankingRewardList.ToArray();

                // Add or replace by key; on a fresh load each type is added once.
                if (!this.infinityRankingRewardTable.ContainsKey(rankType))
                {
                    this.infinityRankingRewardTable.Add(rankType, infinityRankRewardArray);
                }
                else
                {
                    this.infinityRankingRewardTable[rankType] = infinityRankRewardArray;
                }               
            }
        }
    }

    /// <summary>
    /// Loads the table on first use, then returns the whole reward array for rankingType, or null
    /// when that type has no entry.
    /// </summary>
    public InfinityRankingReward[] GetRankingRewardInfo(RankingDifficulty rankingType, int ranking)
    {
        if (this.infinityRankingRewardTable == null || this.infinityRankingRewardTable.Count <= 0)
        {
            this.InfinityRankingRewardTableLoad();
        }

        if (this.infinityRankingRewardTable.ContainsKey(rankingType))
        {
            return this.infinityRankingRewardTable[rankingType];
        }

        return null;
    }
    #endregion

    #region 무한 모드 보너스 시간 테이블
    /// <summary>
    /// Chapter → bonus time from Table_InfinityBonusTime; loaded on first read while empty.
    /// </summary>
    private Dictionary<int, int> infinityBonusTimeTable = new Dictionary<int, int>();
    public Dictionary<int, int> GETInfinityBonusTimeTable
    {
        get
        {
            if (this.infinityBonusTimeTable == null)
            {
                this.infinityBonusTimeTable = new Dictionary<int, int>();
            }

            if (this.infinityBonusTimeTable.Count <= 0)
            {
                this.InfinityBonusTimeTableLoad();
            }
            return this.infinityBonusTimeTable;
        }
    }

    /// <summary>
    /// Reads Table_InfinityBonusTime. The first row for each Chapter wins; the row's ID is read but
    /// only chapter and time are stored.
    /// </summary>
    private void InfinityBonusTimeTableLoad()
    {
        if (this.infinityBonusTimeTable == null)
        {
            this.infinityBonusTimeTable = new Dictionary<int, int>();
        }

        if (this.infinityBonusTimeTable.Count <= 0)
        {
            this.infinityBonusTimeTable.Clear();

            string tableFullPath = TablePath.Table + "Table_InfinityBonusTime";
            XmlNodeList infinityBonusTimeNode = XMLReader.LoadXMLSelectNode(tableFullPath, "rows/row");

            int nodeCount = infinityBonusTimeNode.Count;
            for (int index = 0; index < nodeCount; index++)
            {
                XmlNode node = infinityBonusTimeNode[index];

                InfinityBunusTime bonusTimeTable = new InfinityBunusTime();

                bonusTimeTable.id = System.Convert.ToInt32(XMLReader.InnerText(node, "ID"));
                bonusTimeTable.chapter = System.Convert.ToInt32(XMLReader.InnerText(node, "Chapter"));
                bonusTimeTable.time = System.Convert.ToInt32(XMLReader.InnerText(node, "Time"));

                if (!this.infinityBonusTimeTable.ContainsKey(bonusTimeTable.chapter))
                {
                    this.infinityBonusTimeTable.Add(bonusTimeTable.chapter, bonusTimeTable.time);
                }
            }
        }
    }
    #endregion 무한 모드 보너스 시간 테이블

    #region 무한모드 랜덤 클리어 보상 테이블
    /// <summary>
    /// Reward ID → kill-range reward row, with Normal and Hard rows sharing one dictionary.
    /// </summary>
    private Dictionary<int, InfinityRewardInfo> infinityClearRewardTable = new Dictionary<int, InfinityRewardInfo>();
    /// <summary>
    /// Scratch row reused for each XML row of both result files.
    /// </summary>
    private InfinityRewardInfo infinityRewardInfo;

    /// <summary>
    /// Reads the Normal file, then the Hard file, into one dictionary keyed by ID. Each row
    /// replaces any earlier row with the same ID, so an ID used in both files keeps the Hard row. A
    /// missing file logs an error and the other file still loads.
    /// </summary>
    private void InfinityRewardTableLoad()
    {
        if (this.infinityClearRewardTable == null)
        {
            this.infinityClearRewardTable = new Dictionary<int, InfinityRewardInfo>();
        }

        if (this.infinityClearRewardTable.Count <= 0)
        {
            this.infinityClearRewardTable.Clear();

            string[] tableFullPath = new string[] { "Table_InfinityResultNormal", "Table_InfinityResultHard" };
            for (int tableIndex = 0; tableIndex < tableFullPath.Length; tableIndex++)
            {
                XmlNodeList infinityRewardNode = XMLReader.LoadXMLSelectNode(string.Format("{0}{1}", TablePath.Table, tableFullPath[tableIndex]), "rows/row");

                if (infinityRewardNode == null)
                {
                    Debug.LogError("Couldn't not be find from your table path");
                }
                else
                {
                    int count = infinityRewardNode.Count;
                    for (int index = 0; index < count; index++)
                    {
                        XmlNode node = infinityRewardNode[index];
                        this.infinityRewardInfo.rewardID = System.Convert.ToInt32(XMLReader.InnerText(node, "ID"));

                        // Binding

                        if (!this.infinityClearRewardTable.ContainsKey(this.infinityRewardInfo.rewardID))
                        {
                            this.infinityClearRewardTable.Add(this.infinityRewardInfo.rewardID, new InfinityRewardInfo());
                        }

                        this.infinityRewardInfo.star_kill = System.Convert.ToInt32(XMLReader.InnerText(node, "Start_Kill"));
                        this.infinityRewardInfo.end_kill = System.Convert.ToInt32(XMLReader.InnerText(node, "End_Kill"));
                        this.infinityRewardInfo.item1 = System.Convert.ToInt32(XMLReader.InnerText(node, "Item1"));
                        this.infinityRewardInfo.rewardAmount1 = System.Convert.ToInt32(XMLReader.InnerText(node, "amount1"));
                        this.infinityRewardInfo.item2 = System.Convert.ToInt32(XMLReader.InnerText(node, "Item2"));
                        this.infinityRewardInfo.rewardAmount2 = System.Convert.ToInt32(XMLReader.InnerText(node, "amount2"));
                        this.infinityRewardInfo.item3 = System.Convert.ToInt32(XMLReader.InnerText(node, "Item3"));
                        this.infinityRewardInfo.rewardAmount3 = System.Convert.ToInt32(XMLReader.InnerText(node, "amount3"));
                        this.infinityClearRewardTable[this.infinityRewardInfo.rewardID] = this.infinityRewardInfo;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Picks the reward row for one of three item slots from the current RushCount. Rows with ID 0
    /// are dropped, the list is trimmed to one difficulty's 20 rows, and the first row whose slot
    /// item equals rewardID and whose star_kill ≤ RushCount ≤ end_kill wins. Example: a row with
    /// item1 = 5, star_kill 10 and end_kill 19 matches Rand1_Reward with rewardID 5 for RushCount
    /// 10 through 19. With no match a default row is returned.
    /// </summary>
    public InfinityRewardInfo GetInfinityRandRewardInfo(InfinityRewardType rewardType, int rewardID)
    {
        InfinityRewardInfo rewardInfo = new InfinityRewardInfo();

        List<InfinityRewardInfo> rewardInfoList = new List<InfinityRewardInfo>();
        rewardInfoList.Clear();

        // The table is read directly, so InfinityRewardTableLoad must have run; an empty table
        // yields an empty list and RemoveRange below then throws.
        foreach (int key in this.infinityClearRewardTable.Keys)
        {
            if (this.infinityClearRewardTable[key].rewardID != 0)
            {
                rewardInfoList.Add(this.infinityClearRewardTable[key]);
            }
        }

        int difficulty = DataManager.instance.GETInfinityDifficulty;
        switch (difficulty)
        {
            // Normal drops 20 rows from index 20; this needs at least 40 rows in the list and
            // assumes enumeration follows load order (Normal rows first).
            case 0:
                {
                    rewardInfoList.RemoveRange(20, 20);
                }
                break;

            // Hard removes the first 20 rows and keeps those after them, which also needs at least
            // 20 rows and Normal rows first in enumeration. Any other difficulty keeps every row.
            case 1:
                {
                    rewardInfoList.RemoveRange(0, 20);
                }
                break;
        }

        switch(rewardType)
        {
            case InfinityRewardType.Rand1_Reward:
                {
                    // Each slot case scans in list order and stops at the first row whose item and
                    // kill range both match.
                    for (int i = 0; i < rewardInfoList.Count; i++)
                    {
                        if (rewardInfoList[i].item1 == rewardID)
                        {
                            if (InGamePlayManager.instance.RushCount >= rewardInfoList[i].star_kill)
                            {
                                if (InGamePlayManager.instance.RushCount <= rewardInfoList[i].end_kill)
                                {
                                    rewardInfo = rewardInfoList[i];
                                    break;
                                }
                            }
                        }
                    }
                }
                break;

            case InfinityRewardType.Rand2_Reward:
                {
                    for (int i = 0; i < rewardInfoList.Count; i++)
                    {
                        if (rewardInfoList[i].item2 == rewardID)
                        {
                            if (InGamePlayManager.instance.RushCount >= rewardInfoList[i].star_kill)
                            {
                                if (InGamePlayManager.instance.RushCount <= rewardInfoList[i].end_kill)
                                {
                                    rewardInfo = rewardInfoList[i];
                                    break;
                                }
                            }
                        }
                    }
                }
                break;

            case InfinityRewardType.Rand3_Reward:
                {
                    for (int i = 0; i < rewardInfoList.Count; i++)
                    {
                        if (rewardInfoList[i].item3 == rewardID)
                        {
                            if (InGamePlayManager.instance.RushCount >= rewardInfoList[i].star_kill)
                            {
                                if (InGamePlayManager.instance.RushCount <= rewardInfoList[i].end_kill)
                                {
                                    rewardInfo = rewardInfoList[i];
                                    break;
                                }
                            }
                        }
                    }
                }
                break;
        }
        return rewardInfo;
    }
    #endregion 무한모드 클리어 보상 테이블

    #region 퀘스트 테이블
    /// <summary>
    /// Quest ID → quest row; loaded on first read of GETQuestTable while empty.
    /// </summary>
    private Dictionary<int, QuestInfo> questTable = new Dictionary<int, QuestInfo>();
    public Dictionary<int, QuestInfo> GETQuestTable
    {
        get
        {
            if (this.questTable == null)
            {
                this.questTable = new Dictionary<int, QuestInfo>();
            }

            if (this.questTable.Count <= 0)
            {
                this.QuestTableLoad();
            }

            return this.questTable;
        }
    }

    /// <summary>
    /// Reads Table_Quest; a repeated ID makes Add throw and stops the load.
    /// </summary>
    private void QuestTableLoad()
    {
        if (this.questTable == null)
        {
            this.questTable = new Dictionary<int, QuestInfo>();
        }

        if (this.questTable.Count <= 0)
        {
            this.questTable.Clear();

            string tableFullPath = TablePath.Table + "Table_Quest";
            XmlNodeList questNode = XMLReader.LoadXMLSelectNode(tableFullPath, "rows/row");

            for (int maxCount = 0; maxCount < questNode.Count; maxCount++)
            {
                XmlNode node = questNode[maxCount];

                QuestInfo questInfo = new QuestInfo();

                questInfo.questID = System.Convert.ToInt32(XMLReader.InnerText(node, "ID"));
                questInfo.questTextKor = XMLReader.InnerText(node, "QuestTextKor");
                questInfo.questTextEn = XMLReader.InnerText(node, "QuestTextEn");
                questInfo.questReward = System.Convert.ToInt32(XMLReader.InnerText(node, "Reward"));
                questInfo.questAmount = System.Convert.ToInt32(XMLReader.InnerText(node, "amount"));
                questInfo.questAchieveMax = System.Convert.ToInt32(XMLReader.InnerText(node, "MaxValue"));
                questInfo.questLabelHideCondition = XMLReader.InnerText(node, "HideLabel");

                questTable.Add(questInfo.questID, questInfo);
            }
        }
    }
    #endregion 퀘스트 테이블

    #region 퀘스트 텍스트 테이블
    /// <summary>
    /// Row position → quest text row. Keys are 0, 1, 2… in file order, not the ID column, and the
    /// QUEST_TEXT_TYPE getters cast the enum to int to index it, so enum values and row order must
    /// line up.
    /// </summary>
    private Dictionary<int, QuestTxtInfo> questTxtTable = new Dictionary<int, QuestTxtInfo>();

    /// <summary>
    /// Filled only here; no property loads it on demand, so the getters below need it loaded first.
    /// </summary>
    private void QuestTextTableLoad()
    {
        if (this.questTxtTable == null)
        {
            this.questTxtTable = new Dictionary<int, QuestTxtInfo>();
        }

        if (this.questTxtTable.Count <= 0)
        {
            this.questTxtTable.Clear();

            string tableFullPath = TablePath.Table + "Table_QuestTxt";
            XmlNodeList questTxtNode = XMLReader.LoadXMLSelectNode(tableFullPath, "rows/row");

            for (int maxCount = 0; maxCount < questTxtNode.Count; maxCount++)
            {
                XmlNode node = questTxtNode[maxCount];

                QuestTxtInfo questTxtInfo = new QuestTxtInfo();

                questTxtInfo.questID = System.Convert.ToInt32(XMLReader.InnerText(node, "ID"));
                questTxtInfo.questHanType = XMLReader.InnerText(node, "QuestHanType");
                questTxtInfo.questEnType = XMLReader.InnerText(node, "QuestEnType");
                questTxtInfo.questJpType = XMLReader.InnerText(node, "QuestJpType");
                questTxtInfo.questButtonHanInfo = XMLReader.InnerText(node, "QuestButtonHanInfo");
                questTxtInfo.questButtonEnInfo = XMLReader.InnerText(node, "QuestButtonEnInfo");
                questTxtInfo.questState = System.Convert.ToInt32(XMLReader.InnerText(node, "QuestState"));

                questTxtTable.Add(maxCount, questTxtInfo);
            }
        }
    }

    // 퀘스트 보상
    public int QuestReward(int questID)
    {
        // Throws KeyNotFoundException for an unknown quest ID.
        return this.GETQuestTable[questID].questReward;
    }

    /// <summary>
    /// Quest text in the current language; an unknown ID throws and other languages give empty.
    /// </summary>
    public string QuestText(int questID) // prefab label setting
    {
        QuestInfo questText = this.GETQuestTable[questID];

        string returnQuestText = string.Empty;

        switch (CountryController.instance.Language)
        {
            case CountryController.LanguageType.KOREAN:
                returnQuestText = questText.questTextKor;
                break;

            case CountryController.LanguageType.ENGLISH:
                returnQuestText = questText.questTextEn;
                break;
        }

        return returnQuestText;
    }

    /// <summary>
    /// Same as above but looked up in a dictionary the caller supplies.
    /// </summary>
    public string QuestText(Dictionary<int, QuestInfo> questDic, int questID)
    {
        QuestInfo questText = questDic[questID];

        string returnQuestText = string.Empty;

        switch (CountryController.instance.Language)
        {
            case CountryController.LanguageType.KOREAN:
                returnQuestText = questText.questTextKor;
                break;

            case CountryController.LanguageType.ENGLISH:
                returnQuestText = questText.questTextEn;
                break;
        }

        return returnQuestText;
    }

    /// <summary>
    /// True when the stored DataKey.QuestCurrentID names a quest in the table. The pref is reread
    /// on every pass, but the result is the same as one read followed by ContainsKey.
    /// </summary>
    public bool QuestCurrentPlaying()
    {
        foreach (int key in this.GETQuestTable.Keys)
        {
            int questID = CustomPlayerPrefs.GetIntData(DataKey.QuestCurrentID);

            if (questID == key)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Treats any non-zero value stored under the quest's formatted key as completed.
    /// </summary>
    public bool QuestCompleteObtainedItem(int questID)
    {
        bool completeCondition = (CustomPlayerPrefs.GetIntData(string.Format(DataKey.QuestCompleteObtainedItem, questID)) != 0) ? true : false;
        return completeCondition;
    }

    /// <summary>
    /// Looks up the quest named by the stored current ID; an ID not in the table throws. Returns
    /// true only when the quest's HideLabel cell is exactly "Hide", and false for a row whose
    /// questID is 0.
    /// </summary>
    public bool QuestLabelShowCondition() // Node hide or show function
    {
        QuestInfo label = GETQuestTable[CustomPlayerPrefs.GetIntData(DataKey.QuestCurrentID)];

        if (label.questID != 0)
        {
            return (label.questLabelHideCondition == "Hide") ? true : false;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// NONE returns a default row; any other value indexes by its int value and throws when no row
    /// sits at that position.
    /// </summary>
    public QuestTxtInfo GetQuestTextInfo(QUEST_TEXT_TYPE questType)
    {
        int tempIndex = (int)questType;
        if (questType != QUEST_TEXT_TYPE.NONE)
        {
            return this.questTxtTable[tempIndex];
        }

        return new QuestTxtInfo();
    }

    /// <summary>
    /// Button label for the quest text type in the current language; NONE or another language gives
    /// an empty string.
    /// </summary>
    public string QuestButtonText(QUEST_TEXT_TYPE questType)
    {
        string returnButtonText = string.Empty;

        int tempIndex = (int)questType;
        if (questType != QUEST_TEXT_TYPE.NONE)
        {
            switch (CountryController.instance.Language)
            {
                case CountryController.LanguageType.KOREAN:
                    returnButtonText = this.questTxtTable[tempIndex].questHanType;
                    break;

                case CountryController.LanguageType.ENGLISH:
                    returnButtonText = this.questTxtTable[tempIndex].questEnType;
                    break;
            }
        }

        return returnButtonText;
    }

    /// <summary>
    /// Button info text with the same rules as QuestButtonText.
    /// </summary>
    public string QuestButtonInfo(QUEST_TEXT_TYPE questType)
    {
        string returnButtonInfo = string.Empty;

        int tempIndex = (int)questType;
        if (questType != QUEST_TEXT_TYPE.NONE)
        {
            switch (CountryController.instance.Language)
            {
                case CountryController.LanguageType.KOREAN:
                    returnButtonInfo = this.questTxtTable[tempIndex].questButtonHanInfo;
                    break;

                case CountryController.LanguageType.ENGLISH:
                    returnButtonInfo = this.questTxtTable[tempIndex].questButtonEnInfo;
                    break;
            }
        }

        return returnButtonInfo;
    }
    #endregion 퀘스트 텍스트 테이블

    #region 금일의 퀘스트 랜덤 테이블
    /// <summary>
    /// Today-quest ID → row; CreateTodayQuest picks three of these.
    /// </summary>
    private Dictionary<int, TodayQuestInfo> todayQuestTable = new Dictionary<int, TodayQuestInfo>();
    /// <summary>
    /// Scratch row reused for each XML row of Table_TodayQuest.
    /// </summary>
    private TodayQuestInfo todayQuestInfo;

    /// <summary>
    /// Reads Table_TodayQuest; a repeated ID makes Add throw.
    /// </summary>
    private void TodayQuestTableLoad()
    {
        if (this.todayQuestTable == null)
        {
            this.todayQuestTable = new Dictionary<int, TodayQuestInfo>();
        }

        if (this.todayQuestTable.Count <= 0)
        {
            this.todayQuestTable.Clear();

            string tableFullPath = TablePath.Table + "Table_TodayQuest";
            XmlNodeList todayQuestNode = XMLReader.LoadXMLSelectNode(tableFullPath, "rows/row");

            for (int maxCount = 0; maxCount < todayQuestNode.Count; maxCount++)
            {
                XmlNode node = todayQuestNode[maxCount];

                todayQuestInfo.questID = System.Convert.ToInt32(XMLReader.InnerText(node, "ID"));
                todayQuestInfo.questTextKor = XMLReader.InnerText(node, "QuestTextKorea");
                todayQuestInfo.questTextEn = XMLReader.InnerText(node, "QuestTextEnglish");
                todayQuestInfo.questReward = XMLReader.InnerText(node, "Reward");
                todayQuestInfo.questRewardType = System.Convert.ToInt32(XMLReader.InnerText(node, "RewardType"));
                todayQuestInfo.questRewardAmount = System.Convert.ToInt32(XMLReader.InnerText(node, "Amount"));
                todayQuestInfo.questMaxArchive = System.Convert.ToInt32(XMLReader.InnerText(node, "MaxArchive"));
                todayQuestInfo.questUnit = XMLReader.InnerText(node, "Unit");

                todayQuestTable.Add(todayQuestInfo.questID, todayQuestInfo);
            }
        }
    }

    // UILabel에 오늘의 퀘스트 대입
    public string GetTodayQuestText(TodayQuestInfo[] todayQuestInfo, int count)
    {
        // count indexes the caller's array and must be below its length; other languages give an
        // empty string.
        string todayQuestText = string.Empty;

        switch (CountryController.instance.Language)
        {
            case CountryController.LanguageType.KOREAN:
                todayQuestText = todayQuestInfo[count].questTextKor;
                break;

            case CountryController.LanguageType.ENGLISH:
                todayQuestText = todayQuestInfo[count].questTextEn;
                break;
        }

        return todayQuestText;
    }

    // 금일의 퀘스트 생성 및 값 초기화
    public void CreateTodayQuest(System.Action callBack = null)
    {
        // The field starts non-null, so this load runs only if it was set to null; normally
        // TodayQuestTableLoad must already have run, as TableLoadFromTitle does.
        if (this.todayQuestTable == null)
        {
            this.TodayQuestTableLoad();
        }

        // Removes the stored keys of every quest that has a stored ID, so earlier picks do not
        // remain beside the new ones.
        foreach (int key in this.todayQuestTable.Keys)
        {
            if (CustomPlayerPrefs.GetIntData(string.Format(TodayQuestKey.todayQuestID, key)) != 0)
            {
                CustomPlayerPrefs.DeleteRegistKey(string.Format(TodayQuestKey.todayQuestID, key));
                CustomPlayerPrefs.DeleteRegistKey(string.Format(TodayQuestKey.todayQuestText, key));
                CustomPlayerPrefs.DeleteRegistKey(string.Format(TodayQuestKey.todayQuestReward, key));
                CustomPlayerPrefs.DeleteRegistKey(string.Format(TodayQuestKey.todayQuestRewardType, key));
                CustomPlayerPrefs.DeleteRegistKey(string.Format(TodayQuestKey.todayQuestRewardAmount, key));
                CustomPlayerPrefs.DeleteRegistKey(string.Format(TodayQuestKey.todayQuestCurrentArchive, key));
                CustomPlayerPrefs.DeleteRegistKey(string.Format(TodayQuestKey.todayQuestMaxArchive, key));
            }
        }

        int[] todayQuestIDList = this.GetAllTodayQuestID();
        // Passes the last valid index as the upper bound. Picking runs as a coroutine, so the
        // stored quests and the callback arrive in later frames, not when this method returns.
        this.StartCoroutine(RepeatCreateRandomNumber(todayQuestIDList, todayQuestIDList.Length - 1, callBack));
    }

    /// <summary>
    /// Picks three different positions in todayQuestIDList, then stores each picked quest's text,
    /// reward, reward type, amount, zero progress and maximum in prefs keyed by its quest ID.
    /// </summary>
    private IEnumerator RepeatCreateRandomNumber(int[] todayQuestIDList, int maxProbCount, System.Action callBack = null)
    {
        // All three start at 0 and are therefore equal, which makes the loop below run at least
        // once.
        int[] todayQuestRandNumbers = new int[3];

        // Rerolls all three until no two match, waiting one frame between tries. Three different
        // positions need at least three quest IDs in the list.
        while ((todayQuestRandNumbers[0] == todayQuestRandNumbers[1]) || (todayQuestRandNumbers[0] == todayQuestRandNumbers[2]) || (todayQuestRandNumbers[1] == todayQuestRandNumbers[0]) || (todayQuestRandNumbers[1] == todayQuestRandNumbers[2]) || (todayQuestRandNumbers[2] == todayQuestRandNumbers[0]) || (todayQuestRandNumbers[2] == todayQuestRandNumbers[1]))
        {
            for (int i = 0; i < 3; i++)
            {
                // Each position comes from MathHelper.GetProbability over 0 to maxProbCount.
                todayQuestRandNumbers[i] = MathHelper.GetProbability(0, maxProbCount);
            }

            yield return null;
        }

        for (int i = 0; i < 3; i++)
        {
            // Position → quest ID → table row; the ID stored below is read back from that row.
            int probResult = todayQuestIDList[todayQuestRandNumbers[i]];

            int pickedTodayQuestID = this.todayQuestTable[probResult].questID;
            
            // Text is saved already resolved to the language at pick time, so a later language
            // change does not alter it.
            string pickedTodayQuestText = string.Empty;
            switch (CountryController.instance.Language)
            {
                case CountryController.LanguageType.KOREAN:
                    pickedTodayQuestText = todayQuestTable[probResult].questTextKor;
                    break;

                case CountryController.LanguageType.ENGLISH:
                    pickedTodayQuestText = todayQuestTable[probResult].questTextEn;
                    break;
            }

            string pickedTodayQuestReward = this.todayQuestTable[probResult].questReward;
            int pickedTodayQuestRewardType = this.todayQuestTable[probResult].questRewardType;
            int pickedTodayQuestRewardAmount = this.todayQuestTable[probResult].questRewardAmount;
            int pickedTodayQuestMaxArchive = this.todayQuestTable[probResult].questMaxArchive;
            
            CustomPlayerPrefs.SetIntData(string.Format(TodayQuestKey.todayQuestID, pickedTodayQuestID), pickedTodayQuestID);
            CustomPlayerPrefs.SetStringData(string.Format(TodayQuestKey.todayQuestText, pickedTodayQuestID), pickedTodayQuestText);
            CustomPlayerPrefs.SetStringData(string.Format(TodayQuestKey.todayQuestReward, pickedTodayQuestID), pickedTodayQuestReward);
            CustomPlayerPrefs.SetIntData(string.Format(TodayQuestKey.todayQuestRewardType, pickedTodayQuestID), pickedTodayQuestRewardType);
            CustomPlayerPrefs.SetIntData(string.Format(TodayQuestKey.todayQuestRewardAmount, pickedTodayQuestID), pickedTodayQuestRewardAmount);
            // Progress starts at 0 for every newly picked quest.
            CustomPlayerPrefs.SetIntData(string.Format(TodayQuestKey.todayQuestCurrentArchive, pickedTodayQuestID), 0);
            CustomPlayerPrefs.SetIntData(string.Format(TodayQuestKey.todayQuestMaxArchive, pickedTodayQuestID), pickedTodayQuestMaxArchive);
        }

        // The callback runs once, after all three quests are stored.
        if (callBack != null)
        {
            callBack();
            callBack = null;
        }
        yield break;
    }

    // Today Quest Table의 ID 값만 모두 배열로 return
    public int[] GetAllTodayQuestID()
    {
        // Keys in enumeration order; RepeatCreateRandomNumber picks positions in this array.
        List<int> todayIDKey = new List<int>();
        todayIDKey.Clear();

        foreach (int key in this.todayQuestTable.Keys)
        {
            todayIDKey.Add(key);
        }

        return todayIDKey.ToArray();
    }

    // 금일의 퀘스트 정보 3가지를 가져와서 TodazyQuestInfo 로 가져옴
    public TodayQuestInfo[] GetTodayQuests()
    {
        // Collects the rows of quests that have a stored ID. The array has three slots, so more
        // than three stored IDs throws IndexOutOfRangeException and fewer leave default entries at
        // the end.
        int tempIndex = 0;
        TodayQuestInfo[] tempData = new TodayQuestInfo[3];

        foreach (int todayQuestID in this.todayQuestTable.Keys)
        {
            int dataLoad = CustomPlayerPrefs.GetIntData(string.Format(TodayQuestKey.todayQuestID, todayQuestID));

            if (dataLoad != 0)
            {
                // Looks up by the stored value rather than by the loop key; the two are equal when
                // RepeatCreateRandomNumber wrote the value.
                tempData[tempIndex] = this.todayQuestTable[dataLoad];
                tempIndex += 1;
            }
        }

        return tempData;
    }
    #endregion 금일의 퀘스트 랜덤 테이블

    #region 애널리틱스 테이블
    private Dictionary<string, AnalyticsInfo> analyticsTable = new Dictionary<string,AnalyticsInfo>();
    public Dictionary<string, AnalyticsInfo> GetAnalyticsTable
    {
        get
        {
            // Analytics ID → token row; the first read while empty loads Table_AnalyticsTokens.
            if (this.analyticsTable == null)
            {
                this.analyticsTable = new Dictionary<string,AnalyticsInfo>();
            }

            if (this.analyticsTable.Count <= 0)
            {
                this.AnalyticsTableLoad();
            }

            return this.analyticsTable;
        }
    }

    /// <summary>
    /// Reads Table_AnalyticsTokens; a repeated ID logs an error and the first row is kept.
    /// </summary>
    public void AnalyticsTableLoad()
    {
        if (this.analyticsTable == null)
        {
            this.analyticsTable = new Dictionary<string,AnalyticsInfo>();
        }

        if (this.analyticsTable.Count <= 0)
        {
            this.analyticsTable.Clear();

            XmlNodeList marketNode = XMLReader.LoadXMLSelectNode(TablePath.Table + "Table_AnalyticsTokens", "rows/row");

            int count = marketNode.Count;
            for (int index = 0; index < count; index++)
            {
                XmlNode node = marketNode[index];
                AnalyticsInfo analytics = new AnalyticsInfo();

                //토큰 id
                analytics.ID = XMLReader.InnerText(node, "ID");
                //구글 추적 id
                analytics.Token = XMLReader.InnerText(node, "Token");

                if (!this.analyticsTable.ContainsKey(analytics.ID))
                {
                    this.analyticsTable.Add(analytics.ID, analytics);
                }
                else
                {
                    Debug.LogError("having item id is = " + analytics.ID);
                }
            }
        }
    }

    /// <summary>
    /// Reading the property loads the table if needed; an unknown ID throws KeyNotFoundException.
    /// </summary>
    public string AnalyticsFindToken(string id)
    {
        return this.GetAnalyticsTable[id].Token;
    }

    #endregion 애널리틱스 테이블

    #region 튜토리얼 테이블

    /// <summary>
    /// Tutorial step ID → step row.
    /// </summary>
    private Dictionary<int, TableTutorial> tutorialTable = new Dictionary<int, TableTutorial>();
    /// <summary>
    /// Scratch row reused for each XML row of Table_Tutorial.
    /// </summary>
    private TableTutorial tutorial;

    /// <summary>
    /// Reads Table_Tutorial with the placeholder-then-replace loop, so the last row per Id wins.
    /// Label IDs are turned into text through GetText during the load, so the text table must
    /// already be loaded by TableLoadFromIntro or the labels come out empty.
    /// </summary>
    private void TutorialTableLoad()
    {
        if (this.tutorialTable == null)
        {
            this.tutorialTable = new Dictionary<int, TableTutorial>();
        }

        if (this.tutorialTable.Count <= 0)
        {
            this.tutorialTable.Clear();

            XmlNodeList tutorialNode = XMLReader.LoadXMLSelectNode(string.Format("{0}{1}", TablePath.Table, "Table_Tutorial"), "rows/row");

            if (tutorialNode == null)
            {
                Debug.LogError("Couldn't not be find from your table path");
            }
            else
            {
                int count = tutorialNode.Count;
                for (int index = 0; index < count; index++)
                {
                    XmlNode node = tutorialNode[index];
                    this.tutorial.ID = System.Convert.ToInt32(XMLReader.InnerText(node, "Id"));
                    // New lists are made for the scratch row before its cells are parsed, so no
                    // entries from the previous row's pass carry over.
                    this.tutorial.inGameTextureName = new List<string>();
                    this.tutorial.inGameTextureLabelInfo = new List<string>();

                    // Binding
                    if (!this.tutorialTable.ContainsKey(this.tutorial.ID))
                    {
                        this.tutorialTable.Add(this.tutorial.ID, new TableTutorial());
                    }

                    this.tutorial.TutorialTextKrID = XMLReader.InnerText(node, "Text");
                    this.tutorial.TutorialTextEnID = XMLReader.InnerText(node, "TextEn");
                    this.tutorial.TutorialActionNumber = System.Convert.ToInt32(XMLReader.InnerText(node, "Action"));
                    // Both flags go through Convert.ToBoolean and must read true or false.
                    this.tutorial.isTutorialPanelActivate = System.Convert.ToBoolean(XMLReader.InnerText(node, "PanelActivate"));
                    this.tutorial.isTutorialBlackTexture = System.Convert.ToBoolean(XMLReader.InnerText(node, "ShowBlackTexture"));
                    this.tutorial.savePoint = XMLReader.InnerText(node, "SavePoint");

                    string GetGameTextures = XMLReader.InnerText(node, "ShowInGameTexture");
                    // A comma or a period in the cell means several names, and both act as
                    // separators. A single name is kept unless it contains "blank" or the digit 0
                    // anywhere, so a name such as tex10 is skipped.
                    if (GetGameTextures.Contains(",") || GetGameTextures.Contains("."))
                    {
                        string[] splitedString = StringSplitAddRange(GetGameTextures);
                        CreateTutorialTexture(ref this.tutorial.inGameTextureName, splitedString);
                    }
                    else if (!GetGameTextures.Contains("blank") && !GetGameTextures.Contains("0"))
                    {
                        this.tutorial.inGameTextureName.Add(GetGameTextures);
                    }

                    string GetInGameInfos = XMLReader.InnerText(node, "ShowInGameTextureNumber");
                    // Several label IDs separated by comma or period are each turned into text. A
                    // single cell is skipped only when it is exactly "blank" or "0", unlike the
                    // substring test for textures. Every piece passes through Convert.ToInt32 in
                    // GetText, so a non-numeric piece throws.
                    if (GetInGameInfos.Contains(",") || GetInGameInfos.Contains("."))
                    {
                        string[] splitedString = StringSplitAddRange(GetInGameInfos);

                        if (splitedString != null && splitedString.Length > 0)
                        {
                            for (int i = 0; i < splitedString.Length; i++)
                            {
                                string dicText = DataManager.instance.GetText(splitedString[i]);
                                this.tutorial.inGameTextureLabelInfo.Add(dicText);
                            }
                        }
                    }
                    else
                    {
                        if (GetInGameInfos != "blank" && GetInGameInfos != "0")
                        {
                            string dicText = DataManager.instance.GetText(GetInGameInfos);
                            this.tutorial.inGameTextureLabelInfo.Add(dicText);
                        }
                    }

                    this.tutorialTable[this.tutorial.ID] = this.tutorial;
                }
            }
        }
    }

    /// <summary>
    /// Splits on commas and periods; empty pieces between two separators are kept, so "a,,b" gives
    /// three parts.
    /// </summary>
    private string[] StringSplitAddRange(string splitTarget)
    {
        string[] splited = splitTarget.Split(new char[] { ',', '.' });

        if (splited != null && splited.Length > 0)
        {
            return splited;
        }

        return null;
    }

    private void CreateTutorialTexture(ref List<string> textureList, string[] textures)
    {
        // Appends each name in order to the end of textureList.
        for (int i = 0; i < textures.Length; i++)
        {
            textureList.Add(textures[i]);
        }
    }

    /// <summary>
    /// Text for a step in the current language; unknown IDs or other languages give an empty
    /// string.
    /// </summary>
    public string GetTutorialText(int id)
    {
        string returnText = string.Empty;

        if (this.tutorialTable.ContainsKey(id))
        {
            switch (CountryController.instance.Language)
            {
                case CountryController.LanguageType.KOREAN:
                    returnText = this.tutorialTable[id].TutorialTextKrID;
                    break;

                case CountryController.LanguageType.ENGLISH:
                    returnText = this.tutorialTable[id].TutorialTextEnID;
                    break;
            }
        }

        return returnText;
    }

    /// <summary>
    /// 0 for unknown IDs.
    /// </summary>
    public int GetTutorialActionNumber(int id)
    {
        int returnNumber = 0;

        if (this.tutorialTable.ContainsKey(id))
        {
            returnNumber = this.tutorialTable[id].TutorialActionNumber;
        }

        return returnNumber;
    }

    /// <summary>
    /// Unknown IDs return true.
    /// </summary>
    public bool GetTutorialPanelClose(int id)
    {
        bool tutorialPanelActivate = true;

        if (this.tutorialTable.ContainsKey(id))
        {
            tutorialPanelActivate = this.tutorialTable[id].isTutorialPanelActivate;
        }

        return tutorialPanelActivate;
    }

    /// <summary>
    /// Unknown IDs return true.
    /// </summary>
    public bool GetTutorialBlackTextureClose(int id)
    {
        bool blackTextureClose = true;

        if (this.tutorialTable.ContainsKey(id))
        {
            blackTextureClose = this.tutorialTable[id].isTutorialBlackTexture;
        }

        return blackTextureClose;
    }

    /// <summary>
    /// Returns the texture names as a new array, or null for an unknown ID.
    /// </summary>
    public string[] GetTutorialInGameTextures(int id)
    {
        if (this.tutorialTable.ContainsKey(id))
        {
            return this.tutorialTable[id].inGameTextureName.ToArray();
        }

        return null;
    }

    /// <summary>
    /// Label texts resolved at load time, as a new array; null for unknown IDs.
    /// </summary>
    public string[] GetTutorialInfoText(int id)
    {
        if (this.tutorialTable.ContainsKey(id))
        {
            return this.tutorialTable[id].inGameTextureLabelInfo.ToArray();
        }

        return null;
    }

    /// <summary>
    /// Null for unknown IDs.
    /// </summary>
    public string GetTutorialSavePoint(int id)
    {
        if (this.tutorialTable.ContainsKey(id))
        {
            return this.tutorialTable[id].savePoint;
        }

        return null;
    }

    #endregion 튜토리얼 테이블

    #region 엔딩 테이블
    /// <summary>
    /// Ending scene ID → scene row.
    /// </summary>
    private Dictionary<int, TableEndingSceneInfo> endingSceneTable = new Dictionary<int, TableEndingSceneInfo>();
    /// <summary>
    /// Scratch row reused for each XML row of Table_GameEnding.
    /// </summary>
    private TableEndingSceneInfo endingSceneInfo;

    /// <summary>
    /// Reads Table_GameEnding with the placeholder-then-replace loop, so the last row per ID wins.
    /// Each row's multi-value cells are split into position, image, effect-target and effect lists.
    /// </summary>
    private void EndingTableLoad()
    {
        if (this.endingSceneTable == null)
        {
            this.endingSceneTable = new Dictionary<int, TableEndingSceneInfo>();
        }

        if (this.endingSceneTable.Count <= 0)
        {
            this.endingSceneTable.Clear();

            XmlNodeList endingNode = XMLReader.LoadXMLSelectNode(string.Format("{0}{1}", TablePath.Table, "Table_GameEnding"), "rows/row");

            if (endingNode == null)
            {
                Debug.LogError("Couldn't not be find from your table path");
            }
            else
            {
                int count = endingNode.Count;
                for (int index = 0; index < count; index++)
                {
                    XmlNode node = endingNode[index];
                    this.endingSceneInfo.endingType = XMLReader.InnerText(node, "EndingType");
                    this.endingSceneInfo.id = System.Convert.ToInt32(XMLReader.InnerText(node, "ID"));
                    this.endingSceneInfo.imagePosList = new List<Vector3>();
                    this.endingSceneInfo.imageNameList = new List<string>();
                    this.endingSceneInfo.effectTargetList = new List<string>();
                    this.endingSceneInfo.effectList = new List<string>();
                    
                    // Binding
                    if (!this.endingSceneTable.ContainsKey(this.endingSceneInfo.id))
                    {
                        this.endingSceneTable.Add(this.endingSceneInfo.id, new TableEndingSceneInfo());
                    }

                    string krText = XMLReader.InnerText(node, "TextKr");

                    // A cell containing the character 0 anywhere is stored as empty; otherwise
                    // escaped line breaks are expanded.
                    if (krText.Contains("0"))
                    {
                        this.endingSceneInfo.textKr = string.Empty;
                    }
                    else
                    {
                        this.endingSceneInfo.textKr = krText.Replace("\\n", "\n");
                    }

                    string enText = XMLReader.InnerText(node, "TextEn");

                    if (enText.Contains("0"))
                    {
                        this.endingSceneInfo.textEn = string.Empty;
                    }
                    else
                    {
                        this.endingSceneInfo.textEn = enText.Replace("\\n", "\n");
                    } 
                    
                    string imagePosString = XMLReader.InnerText(node, "ImagePos");

                    // Positions are written as (x,y,z), several joined by |. Splitting "(1,2,0)"
                    // on ( ) and , gives "", "1", "2", "0", "", so items 1 to 3 are x, y and z.
                    // Convert.ToSingle follows the current culture, so the decimal mark in the
                    // cell must match it.
                    if (imagePosString.Contains("|"))
                    {
                        string[] splitedString = imagePosString.Split('|');
                        for (int i = 0; i < splitedString.Length; i++)
                        {
                            string[] splitedStr = splitedString[i].Split(new char[] { '(', ')', ',' });

                            float x = System.Convert.ToSingle(splitedStr[1]);
                            float y = System.Convert.ToSingle(splitedStr[2]);
                            float z = System.Convert.ToSingle(splitedStr[3]);
                            this.endingSceneInfo.imagePosList.Add(new Vector3(x, y, z));
                        }
                    }
                    else
                    {
                        string[] splitedStr = imagePosString.Split(new char[] { '(', ')', ',' });

                        float x = System.Convert.ToSingle(splitedStr[1]);
                        float y = System.Convert.ToSingle(splitedStr[2]);
                        float z = System.Convert.ToSingle(splitedStr[3]);
                        this.endingSceneInfo.imagePosList.Add(new Vector3(x, y, z));
                    }

                    string imageNameString = XMLReader.InnerText(node, "ImageName");

                    // Names are split on commas with all spaces removed; a single name is kept
                    // exactly as written, spaces included.
                    if (imageNameString.Contains(","))
                    {
                        string[] splitedString = imageNameString.Split(',');

                        for (int i = 0; i < splitedString.Length; i++)
                        {
                            this.endingSceneInfo.imageNameList.Add(splitedString[i].Replace(" ", string.Empty));
                        }
                    }
                    else
                    {
                        this.endingSceneInfo.imageNameList.Add(imageNameString);
                    }

                    string effectTargetString = XMLReader.InnerText(node, "EffectTarget");

                    // Split on commas with no trimming, so a space after a comma stays at the
                    // start of the next target.
                    if (effectTargetString.Contains(","))
                    {
                        string[] splitedString = effectTargetString.Split(',');

                        for (int i = 0; i < splitedString.Length; i++)
                        {
                            this.endingSceneInfo.effectTargetList.Add(splitedString[i]);
                        }
                    }
                    else
                    {
                        this.endingSceneInfo.effectTargetList.Add(effectTargetString);
                    }

                    string effectString = XMLReader.InnerText(node, "Effect");

                    // Effects follow the same comma rule, also without trimming.
                    if (effectString.Contains(","))
                    {
                        string[] splitedString = effectString.Split(',');

                        for (int i = 0; i < splitedString.Length; i++)
                        {
                            this.endingSceneInfo.effectList.Add(splitedString[i]);
                        }
                    }
                    else
                    {
                        this.endingSceneInfo.effectList.Add(effectString);
                    }

                    this.endingSceneInfo.waitTimePreNextAction = System.Convert.ToSingle(XMLReader.InnerText(node, "WaitTimePreNextAction"));

                    this.endingSceneTable[this.endingSceneInfo.id] = this.endingSceneInfo;
                }
            }
        }
    }

    /// <summary>
    /// id is a position in list, not a scene ID; other languages give an empty string.
    /// </summary>
    public string GetEndingSceneText(List<TableEndingSceneInfo> list, int id)
    {
        string text = string.Empty;

        switch (CountryController.instance.Language)
        {  
            case CountryController.LanguageType.ENGLISH:
                text = list[id].textEn;
                break;

            case CountryController.LanguageType.KOREAN:
                text = list[id].textKr;
                break;
        }

        return text;
    }

    /// <summary>
    /// Returns every scene whose EndingType text equals the enum member's name, in enumeration
    /// order. The table is read directly, so EndingTableLoad must have run.
    /// </summary>
    public TableEndingSceneInfo[] GetEndingSceneInfoList(GameEndingType endingType)
    {
        List<TableEndingSceneInfo> endingSceneInfoList = new List<TableEndingSceneInfo>();

        //EndingType - EndingCountType
        string gameEndingType = UtilManager.EnumToString<GameEndingType>(endingType);

        foreach (int key in endingSceneTable.Keys)
        {
            if (endingSceneTable[key].endingType == gameEndingType)
            {
                endingSceneInfoList.Add(endingSceneTable[key]);
            }
        }
        
        return endingSceneInfoList.ToArray();
    }
    #endregion 엔딩 테이블

    #region 로그인 보너스 테이블
    /// <summary>
    /// Login bonus ID → Korean and English text.
    /// </summary>
    private Dictionary<string, LoginBonusInfo> loginBonusTextTable = new Dictionary<string, LoginBonusInfo>();
    /// <summary>
    /// Scratch row reused for each XML row of Table_LoginBonus.
    /// </summary>
    private LoginBonusInfo loginBonusTextInfo;

    /// <summary>
    /// Reads Table_LoginBonus; a repeated ID makes Add throw.
    /// </summary>
    private void LoginBonusTextTableLoad()
    {
        if (this.loginBonusTextTable == null)
        {
            this.loginBonusTextTable = new Dictionary<string, LoginBonusInfo>();
        }


        if (this.loginBonusTextTable.Count <= 0)
        {
            this.loginBonusTextTable.Clear();

            // Attack Xml File
            string tableFullPath = TablePath.Table + "Table_LoginBonus";

            XmlNodeList loginBonusNode = XMLReader.LoadXMLSelectNode(tableFullPath, "rows/row");

            for (int maxCount = 0; maxCount < loginBonusNode.Count; maxCount++)
            {
                XmlNode node = loginBonusNode[maxCount];

                loginBonusTextInfo.ID = XMLReader.InnerText(node, "ID");
                loginBonusTextInfo.krText = XMLReader.InnerText(node, "Korean");
                loginBonusTextInfo.enText = XMLReader.InnerText(node, "English");

                loginBonusTextTable.Add(loginBonusTextInfo.ID, loginBonusTextInfo);
            }
        }
    }

    /// <summary>
    /// Empty when the table is empty, the ID is unknown, the language is neither Korean nor
    /// English, or the text is blank; otherwise escaped line breaks are expanded. A null id makes
    /// ContainsKey throw ArgumentNullException.
    /// </summary>
    public string GetLoginBonusText(string id)
    {
        // 한글 테이블이 없거나, 키가 없을 경우 무조건 null 이다.
        if (this.loginBonusTextTable.Count == 0 || !this.loginBonusTextTable.ContainsKey(id))
        {
            return string.Empty;
        }

        // 각각의 언어 코드가 다르기 때문에 여기서 지금 무슨 언어인지 체크합시다.
        string tempText = string.Empty;

        if (string.IsNullOrEmpty(id))
        {
            tempText = string.Empty;
        }
        else
        {
            switch (CountryController.instance.Language)
            {
                case CountryController.LanguageType.KOREAN:
                    tempText = this.loginBonusTextTable[id].krText;
                    break;

                case CountryController.LanguageType.ENGLISH:
                    tempText = this.loginBonusTextTable[id].enText;
                    break;
            }
        }

        // 텍스트 없으면 NULL리턴
        if (UtilManager.StringNullCheck(tempText))
        {
            return string.Empty;
        }

        return tempText.Replace("\\n", "\n");
    }
    #endregion 로그인 보너스 테이블

    #region 무기 테이블

    // 무기
    private Dictionary<int, List<TableWeapon>> weaponTable = new Dictionary<int, List<TableWeapon>>();
    /// <summary>
    /// Scratch row for the weapon loader. weaponTable maps a weapon ID to its rows in file order,
    /// one row per level.
    /// </summary>
    private TableWeapon weapon;
    /// <summary>
    /// Level of the last row of the last ID read. GetWeaponInfo clamps the level index of every
    /// weapon ID with this one value.
    /// </summary>
    public int weaponMaxLevel;

    /// <summary>
    /// Reads Table_Weapon, appending each row to its ID's list, so position 0 is the first row of
    /// that ID in the file. weaponMaxLevel is then taken from the last row of whichever ID came
    /// last.
    /// </summary>
    private void WeaponTableLoad()
    {
        if (weaponTable == null)
        {
            this.weaponTable = new Dictionary<int, List<TableWeapon>>();
        }

        if (this.weaponTable.Count <= 0)
        {
            this.weaponTable.Clear();

            XmlNodeList weaponNode = XMLReader.LoadXMLSelectNode(string.Format("{0}{1}", TablePath.Table, "Table_Weapon"), "rows/row");

            if (weaponNode == null)
            {
                Debug.LogError("Couldn't not be find from your table path");
            }
            else
            {
                int weaponKey = 0;
                int count = weaponNode.Count;

                for (int index = 0; index < count; index++)
                {
                    XmlNode node = weaponNode[index];
                    this.weapon.id = System.Convert.ToInt32(XMLReader.InnerText(node, "Id"));
                    weaponKey = this.weapon.id;

                    // Binding
                    if (!this.weaponTable.ContainsKey(this.weapon.id))
                    {
                        this.weaponTable.Add(this.weapon.id, new List<TableWeapon>());
                    }

                    this.weapon.name = XMLReader.InnerText(node, "Name");
                    this.weapon.health = System.Convert.ToInt32(XMLReader.InnerText(node, "Health"));
                    this.weapon.mana = System.Convert.ToInt32(XMLReader.InnerText(node, "Mana"));
                    this.weapon.chritical = System.Convert.ToInt32(XMLReader.InnerText(node, "Critical"));
                    this.weapon.damage1 = System.Convert.ToInt32(XMLReader.InnerText(node, "Damage1"));
                    this.weapon.special_Damage1 = System.Convert.ToInt32(XMLReader.InnerText(node, "Special_Damage1"));

                    this.weapon.makeLevel = System.Convert.ToInt32(XMLReader.InnerText(node, "MakeLevel"));
                    this.weapon.makeCoin = System.Convert.ToInt32(XMLReader.InnerText(node, "MakeCoin"));
                    this.weapon.sell = System.Convert.ToInt32(XMLReader.InnerText(node, "Sell"));
                    this.weapon.manaStone = System.Convert.ToInt32(XMLReader.InnerText(node, "ManaStone"));
                    this.weapon.levelUpCoin = System.Convert.ToInt32(XMLReader.InnerText(node, "LevelUpCoin"));
                    this.weapon.levelUpProbability = System.Convert.ToInt32(XMLReader.InnerText(node, "LevelUpProbability"));

                    this.weapon.level = System.Convert.ToInt32(XMLReader.InnerText(node, "Level"));

                    this.weapon.inGameNameKr = XMLReader.InnerText(node, "inGameName");
                    this.weapon.inGameNameEn = XMLReader.InnerText(node, "inGameNameEn");
                    this.weapon.text1 = System.Convert.ToInt32(XMLReader.InnerText(node, "text1"));
                    this.weapon.ReferenceText1 = XMLReader.InnerText(node, "ReferenceText1");
                    this.weapon.text2 = System.Convert.ToInt32(XMLReader.InnerText(node, "text2"));

                    this.weapon.text3 = System.Convert.ToInt32(XMLReader.InnerText(node, "text3"));
                    this.weapon.ReferenceText3 = XMLReader.InnerText(node, "ReferenceText3");
                    this.weapon.text4 = System.Convert.ToInt32(XMLReader.InnerText(node, "text4"));
                    this.weapon.text5 = System.Convert.ToInt32(XMLReader.InnerText(node, "text5"));
                    
                    this.weapon.type = System.Convert.ToInt32(XMLReader.InnerText(node, "Type"));

                    this.weapon.iconName = XMLReader.InnerText(node, "IconName");
                    this.weapon.grade = XMLReader.InnerText(node, "Grade");
                    this.weapon.charterType = System.Convert.ToInt32(XMLReader.InnerText(node, "CharacterType"));
                    this.weapon.gradeStar = System.Convert.ToInt32(XMLReader.InnerText(node, "GradeStar"));

                    this.weaponTable[this.weapon.id].Add(this.weapon);
                }

                // Example: if the file ends with three rows for one ID at levels 1, 2 and 3,
                // weaponMaxLevel becomes 3. An empty file leaves weaponKey at 0, and this lookup
                // throws.
                this.weaponMaxLevel = System.Convert.ToInt32(weaponTable[weaponKey][weaponTable[weaponKey].Count - 1].level);
            }
        }
    }

    //무기 제작에 필요한 재료 정보
    private Dictionary<int, List<TableWeaponMaterial>> weaponMaterialTable = new Dictionary<int, List<TableWeaponMaterial>>();
    /// <summary>
    /// Scratch row; weaponMaterialTable maps a material key to its material rows in file order.
    /// </summary>
    private TableWeaponMaterial weaponMat;

    /// <summary>
    /// Reads Table_WeaponMaterial, grouping rows under their WeaponKey column; a missing file only
    /// logs an error.
    /// </summary>
    private void WeaponMaterialLoad()
    {
        if (weaponMaterialTable == null)
        {
            this.weaponMaterialTable = new Dictionary<int, List<TableWeaponMaterial>>();
        }

        if (this.weaponMaterialTable.Count <= 0)
        {
            this.weaponMaterialTable.Clear();

            XmlNodeList weaponMaterialNode = XMLReader.LoadXMLSelectNode(string.Format("{0}{1}", TablePath.Table, "Table_WeaponMaterial"), "rows/row");

            if (weaponMaterialNode == null)
            {
                Debug.LogError("Couldn't not be find from your table path");
            }
            else
            {
                int count = weaponMaterialNode.Count;
                for (int index = 0; index < count; index++)
                {
                    XmlNode node = weaponMaterialNode[index];

                    this.weaponMat.weaponKey = System.Convert.ToInt32(XMLReader.InnerText(node, "WeaponKey"));

                    // Binding
                    if (!this.weaponMaterialTable.ContainsKey(this.weaponMat.weaponKey))
                    {
                        this.weaponMaterialTable.Add(this.weaponMat.weaponKey, new List<TableWeaponMaterial>());
                    }

                    this.weaponMat.id = System.Convert.ToInt32(XMLReader.InnerText(node, "Id"));
                    this.weaponMat.meterial = System.Convert.ToInt32(XMLReader.InnerText(node, "Material"));
                    this.weaponMat.materialValue = System.Convert.ToInt32(XMLReader.InnerText(node, "MaterialValue"));

                    this.weaponMaterialTable[this.weaponMat.weaponKey].Add(this.weaponMat);
                }
            }
        }
    }

    //무기 방어구 제작 확률 정보
    private Dictionary<int, List<TableEquipProbability>> weaponProbabilityTable = new Dictionary<int, List<TableEquipProbability>>();
    /// <summary>
    /// Scratch row; weaponProbabilityTable maps a weapon ID to its rows, and the getters read only
    /// the first row of each list.
    /// </summary>
    private TableEquipProbability weaponProb;

    /// <summary>
    /// Groups Table_WeaponProbability rows under their Weapon column in file order; a missing file
    /// only logs an error.
    /// </summary>
    private void WeaponProbabilityLoad()
    {
        if (this.weaponProbabilityTable == null)
        {
            this.weaponProbabilityTable = new Dictionary<int, List<TableEquipProbability>>();
        }

        if (this.weaponProbabilityTable.Count <= 0)
        {
            this.weaponProbabilityTable.Clear();

            XmlNodeList weaponProbabilityNode = XMLReader.LoadXMLSelectNode(string.Format("{0}{1}", TablePath.Table, "Table_WeaponProbability"), "rows/row");

            if (weaponProbabilityNode == null)
            {
                Debug.LogError("Couldn't not be find from your table path");
            }
            else
            {
                int count = weaponProbabilityNode.Count;
                for (int index = 0; index < count; index++)
                {
                    XmlNode node = weaponProbabilityNode[index];

                    // Binding probabilityTable key value
                    this.weaponProb.weapon = System.Convert.ToInt32(XMLReader.InnerText(node, "Weapon"));
                    this.weaponProb.makingProbability = System.Convert.ToInt32(XMLReader.InnerText(node, "MakingProbability"));

                    if (!this.weaponProbabilityTable.ContainsKey(this.weaponProb.weapon))
                    {
                        this.weaponProbabilityTable.Add(this.weaponProb.weapon, new List<TableEquipProbability>());
                    }

                    this.weaponProb.id = System.Convert.ToInt32(XMLReader.InnerText(node, "Id"));

                    this.weaponProbabilityTable[this.weaponProb.weapon].Add(this.weaponProb);
                }
            }
        }
    }

    //무기 방어구 텍스트 정보
    private Dictionary<int, TableWeaponTxt> weaponTextTable = new Dictionary<int, TableWeaponTxt>();
    /// <summary>
    /// Scratch row reused for each XML row of Table_WeaponTxt.
    /// </summary>
    private TableWeaponTxt weaponTxt;

    /// <summary>
    /// Reads Table_WeaponTxt with the placeholder-then-replace loop; the last row per Id wins.
    /// </summary>
    private void WeaponTextTableLoad()
    {
        if (this.weaponTextTable == null)
        {
            this.weaponTextTable = new Dictionary<int, TableWeaponTxt>();
        }

        if (this.weaponTextTable.Count <= 0)
        {
            this.weaponTextTable.Clear();

            XmlNodeList weaponTextNode = XMLReader.LoadXMLSelectNode(string.Format("{0}{1}", TablePath.Table, "Table_WeaponTxt"), "rows/row");

            if (weaponTextNode == null)
            {
                Debug.LogError("Couldn't not be find from your table path");
            }
            else
            {
                int count = weaponTextNode.Count;
                for (int index = 0; index < count; index++)
                {
                    XmlNode node = weaponTextNode[index];

                    this.weaponTxt.id = System.Convert.ToInt32(XMLReader.InnerText(node, "Id"));

                    // Binding
                    if (!this.weaponTextTable.ContainsKey(this.weaponTxt.id))
                    {
                        this.weaponTextTable.Add(this.weaponTxt.id, new TableWeaponTxt());
                    }

                    this.weaponTxt.nameTextKr = XMLReader.InnerText(node, "NameText");
                    this.weaponTxt.nameTextEn = XMLReader.InnerText(node, "NameTextEn");
                    this.weaponTxt.hanTextKr = XMLReader.InnerText(node, "HanText");
                    this.weaponTxt.hanTextEn = XMLReader.InnerText(node, "EnglishText");

                    this.weaponTextTable[this.weaponTxt.id] = this.weaponTxt;
                }
            }
        }
    }

    // Create Data

    // 선택한 무기에 필요한 재화 정보 리스트
    public List<TableWeaponMaterial> GetCreateWeaponStuffList(int itemId)
    {
        // Goes from the weapon ID to its first probability row's id, then to that id's material
        // list. The list is the table's own, so the removals below change the stored list
        // permanently and later calls find no zero entries left.
        List<TableWeaponMaterial> tableWeaponMat = this.weaponMaterialTable[GetCreateWeaponSendKey(itemId)];
        for (int i = 0; i < tableWeaponMat.Count; i++)
        {
            //첫번째 Material 넣어주고 남는 공간을 0으로 채우므로 그 부분 삭제
            if (tableWeaponMat[i].id == 0)
            {
                tableWeaponMat.RemoveAt(i);
                // Stepping i back keeps the element that shifted into slot i from being skipped.
                i--;
            }
        }

        return tableWeaponMat;
    }

    // 선택한 무기에 필요한 재화 정보 리스트
    public int GetCreateWeaponSendKey(int itemId)
    {
        // Throws KeyNotFoundException for an unknown weapon ID and ArgumentOutOfRangeException for
        // an empty list.
        return weaponProbabilityTable[itemId][0].id;
    }

    // Text Table Search
    public string GetWeaponTxtName(int id)
    {
        // Unknown IDs throw; other languages give an empty string.
        TableWeaponTxt tableTxt = this.weaponTextTable[id];

        string returnText = string.Empty;

        switch (CountryController.instance.Language)
        {
            case CountryController.LanguageType.ENGLISH:
                returnText = tableTxt.nameTextEn;
                break;

            case CountryController.LanguageType.KOREAN:
                returnText = tableTxt.nameTextKr;
                break;
        }

        returnText = returnText.Replace("\\n", "\n");

        return returnText;
    }

    // Text Table Search
    public string GetWeaponTxtInfo(int id)
    {
        // Description text: hanTextKr for Korean and hanTextEn for English, with the same throw
        // rule.
        TableWeaponTxt tableTxt = this.weaponTextTable[id];

        string returnText = string.Empty;

        switch (CountryController.instance.Language)
        {
            case CountryController.LanguageType.ENGLISH:
                returnText = tableTxt.hanTextEn;
                break;

            case CountryController.LanguageType.KOREAN:
                returnText = tableTxt.hanTextKr;
                break;
        }

        returnText = returnText.Replace("\\n", "\n");

        return returnText;
    }

    // Weapon Table Search //매니저는 걍 매니저스럽게 접근합시다
    public TableWeapon GetWeaponInfo(int id, int level = 0)
    {
        try
        {
            // level counts from 1 and becomes a list index: level 3 reads index 2, levels 0 and 1
            // read index 0, and indexes at or above weaponMaxLevel are held at weaponMaxLevel. An
            // unknown ID or an index past the list's end throws inside the try and returns a
            // default TableWeapon.
            int tableLevel = level - 1;

            if (tableLevel <= 0)
            {
                tableLevel = 0;
            }
            else if (tableLevel >= this.weaponMaxLevel)
            {
                tableLevel = this.weaponMaxLevel;
            }

            TableWeapon tableWeapon = this.weaponTable[id][tableLevel];

            return tableWeapon;
        }
        catch
        {
            return new TableWeapon();
        }
    }

    /// <summary>
    /// First row of each ID, so one entry per weapon, in enumeration order.
    /// </summary>
    public TableWeapon[] GetAllWeaponInfo()
    {
        List<TableWeapon> returnWeaponData = new List<TableWeapon>();
        returnWeaponData.Clear();

        foreach (int table in this.weaponTable.Keys)
        {
            returnWeaponData.Add(this.weaponTable[table][0]);
        }

        return returnWeaponData.ToArray();
    }

    // Weapon Table Search
    public TableWeapon GetWeaponInfo(string id, string level = "0")
    {
        try
        {
            // Both strings go through Convert.ToInt32 before the same level mapping; non-numeric
            // text also lands in the catch and returns a default row.
            int intID = System.Convert.ToInt32(id);
            int intLevel = System.Convert.ToInt32(level);

            int tableLevel = intLevel - 1;

            if (tableLevel <= 0)
            {
                tableLevel = 0;
            }
            else if (tableLevel >= this.weaponMaxLevel)
            {
                tableLevel = this.weaponMaxLevel;
            }

            TableWeapon tableWeapon = this.weaponTable[intID][tableLevel];

            return tableWeapon;
        }
        catch
        {
            return new TableWeapon();
        }
    }

    /// <summary>
    /// Returns the stored dictionary itself, not a copy.
    /// </summary>
    public Dictionary<int, List<TableWeapon>> GetWeaponTable()
    {
        return this.weaponTable;
    }

    public int GetWeaponMaxLevel()
    {
        return this.weaponMaxLevel;
    }

    // 타겟 할 무기의 리스트를 가져옵니다
    public TableWeapon[] GetTargetWeaponList(int weaponID)
    {
        // Finds every ID whose first row has the same name as weaponID's first row, weaponID
        // included; returns null when weaponID is unknown.
        string weaponName = string.Empty;

        if (this.weaponTable.ContainsKey(weaponID))
        {
            weaponName = this.weaponTable[weaponID][0].name;

            List<TableWeapon> weaponList = new List<TableWeapon>();
            weaponList.Clear();

            foreach (int weaponKey in this.weaponTable.Keys)
            {
                if (this.weaponTable[weaponKey][0].name == weaponName)
                {
                    weaponList.Add(this.weaponTable[weaponKey][0]);
                }
            }

            return weaponList.ToArray();
        }

        return null;
    }

    // 성공 확률을 가져옵니다.
    public TableEquipProbability GetWeaponProbability(int weaponID)
    {
        // Throws for a weapon ID not in the probability table.
        return this.weaponProbabilityTable[weaponID][0]; // Only First Data (Lv.1)
    }

    #endregion 무기 테이블

    #region 스킬 카드 테이블

    // 스킬 카드
    private Dictionary<int, List<TableSkillCard>> skillCardTable = new Dictionary<int, List<TableSkillCard>>();
    /// <summary>
    /// Scratch row; skillCardTable maps a card ID to its rows in file order, one per level.
    /// </summary>
    private TableSkillCard skillCard;
    /// <summary>
    /// Level of the last row of the last card ID read; GetSkillCardInfo clamps every card's level
    /// index with it.
    /// </summary>
    public int skillCardMaxLevel;
    
    /// <summary>
    /// Reads Table_Card the same way as the weapon loader. An empty file leaves the key at 0 and
    /// the max-level lookup throws.
    /// </summary>
    private void SkillCardTableLoad()
    {
        if (this.skillCardTable == null)
        {
            this.skillCardTable = new Dictionary<int, List<TableSkillCard>>();
        }

        if (this.skillCardTable.Count <= 0)
        {
            this.skillCardTable.Clear();

            XmlNodeList skillCardNode = XMLReader.LoadXMLSelectNode(string.Format("{0}{1}", TablePath.Table, "Table_Card"), "rows/row");

            if (skillCardNode == null)
            {
                Debug.LogError("Couldn't not be find from your table path");
            }
            else
            {
                int skillCardKey = 0;
                int count = skillCardNode.Count;
                for (int index = 0; index < count; index++)
                {
                    XmlNode node = skillCardNode[index];

                    this.skillCard.id = System.Convert.ToInt32(XMLReader.InnerText(node, "Id"));
                    skillCardKey = this.skillCard.id;

                    // Binding
                    if (!this.skillCardTable.ContainsKey(this.skillCard.id))
                    {
                        this.skillCardTable.Add(this.skillCard.id, new List<TableSkillCard>());
                    }
                    
                    this.skillCard.name = XMLReader.InnerText(node, "Name");
                    this.skillCard.health = System.Convert.ToInt32(XMLReader.InnerText(node, "Health"));
                    this.skillCard.mana = System.Convert.ToInt32(XMLReader.InnerText(node, "Mana"));
                    this.skillCard.damage1 = System.Convert.ToInt32(XMLReader.InnerText(node, "Damage1"));
                    this.skillCard.critical = System.Convert.ToInt32(XMLReader.InnerText(node, "Critical"));
                    this.skillCard.tresure_Value1 = System.Convert.ToSingle(XMLReader.InnerText(node, "Tresure_Value1"));
                    this.skillCard.tresure_Value2 = System.Convert.ToSingle(XMLReader.InnerText(node, "Tresure_Value2"));
                    this.skillCard.max_Tresure_Value = System.Convert.ToSingle(XMLReader.InnerText(node, "Max_Tresure_Value")); 
                    this.skillCard.use_SP = System.Convert.ToInt32(XMLReader.InnerText(node, "Use_SP"));
                    this.skillCard.coolTime = System.Convert.ToSingle(XMLReader.InnerText(node, "CoolTime"));

                    this.skillCard.sell = System.Convert.ToInt32(XMLReader.InnerText(node, "Sell"));
                    this.skillCard.manaStone = System.Convert.ToInt32(XMLReader.InnerText(node, "ManaStone"));
                    this.skillCard.levelUpCoin = System.Convert.ToInt32(XMLReader.InnerText(node, "LevelUpCoin"));
                    this.skillCard.levelUpProbability = System.Convert.ToInt32(XMLReader.InnerText(node, "LevelUpProbability"));
                    this.skillCard.level = System.Convert.ToInt32(XMLReader.InnerText(node, "Level"));

                    this.skillCard.inGameNameKr = XMLReader.InnerText(node, "inGameName");
                    this.skillCard.inGameNameEn = XMLReader.InnerText(node, "inGameNameEn");
                    this.skillCard.text1 = System.Convert.ToInt32(XMLReader.InnerText(node, "text1"));
                    this.skillCard.referenceText1 = XMLReader.InnerText(node, "ReferenceText1");
                    this.skillCard.text2 = System.Convert.ToInt32(XMLReader.InnerText(node, "text2"));
                    this.skillCard.referenceText2 = XMLReader.InnerText(node, "ReferenceText2");
                    this.skillCard.text3 = System.Convert.ToInt32(XMLReader.InnerText(node, "text3"));
                    this.skillCard.referenceText3 = XMLReader.InnerText(node, "ReferenceText3");

                    this.skillCard.type = System.Convert.ToInt32(XMLReader.InnerText(node, "Type"));
                    this.skillCard.status_Type = System.Convert.ToInt32(XMLReader.InnerText(node, "Status_Type"));

                    this.skillCard.iconName = XMLReader.InnerText(node, "IconName");
                    this.skillCard.grade = XMLReader.InnerText(node, "Grade");
                    this.skillCard.gradeStar = System.Convert.ToInt32(XMLReader.InnerText(node, "GradeStar"));
                    // Cutin and GamePlaying go through Convert.ToBoolean and must read true or
                    // false.
                    this.skillCard.cutin = System.Convert.ToBoolean(XMLReader.InnerText(node, "Cutin"));
                    this.skillCard.gamePlaying = System.Convert.ToBoolean(XMLReader.InnerText(node, "GamePlaying"));
                    this.skillCard.effectName = XMLReader.InnerText(node, "EffectName");
                    this.skillCard.ItemGrade = XMLReader.InnerText(node, "ItemGrade");
                    this.skillCard.replaceName = XMLReader.InnerText(node, "ReplaceName");

                    this.skillCardTable[this.skillCard.id].Add(this.skillCard);
                }

                this.skillCardMaxLevel = skillCardTable[skillCardKey][skillCardTable[skillCardKey].Count - 1].level;
            }
        }
    }

    //스킬 카드 텍스트 정보
    private Dictionary<int, TableSkillCardTxt> skillCardTxtTable = new Dictionary<int, TableSkillCardTxt>();
    /// <summary>
    /// Scratch row reused for each XML row of Table_CardTxt.
    /// </summary>
    private TableSkillCardTxt skillCardTxt;

    /// <summary>
    /// Reads Table_CardTxt with the placeholder-then-replace loop; the last row per ID wins.
    /// </summary>
    private void SkillCardTxtTableLoad()
    {
        if (this.skillCardTxtTable == null)
        {
            this.skillCardTxtTable = new Dictionary<int, TableSkillCardTxt>();
        }

        if (this.skillCardTxtTable.Count <= 0)
        {
            this.skillCardTxtTable.Clear();

            XmlNodeList skillCardTextNode = XMLReader.LoadXMLSelectNode(string.Format("{0}{1}", TablePath.Table, "Table_CardTxt"), "rows/row");

            if (skillCardTextNode == null)
            {
                Debug.LogError("Couldn't not be find from your table path");
            }
            else
            {
                int count = skillCardTextNode.Count;
                for (int index = 0; index < count; index++)
                {
                    XmlNode node = skillCardTextNode[index];

                    this.skillCardTxt.id = System.Convert.ToInt32(XMLReader.InnerText(node, "ID"));
                    
                    // Binding
                    if (!this.skillCardTxtTable.ContainsKey(this.skillCardTxt.id))
                    {
                        this.skillCardTxtTable.Add(this.skillCardTxt.id, new TableSkillCardTxt());
                    }

                    this.skillCardTxt.nameTextKr = XMLReader.InnerText(node, "NameText");
                    this.skillCardTxt.nameTextEn = XMLReader.InnerText(node, "NameTextEn");
                    this.skillCardTxt.hanTextKr = XMLReader.InnerText(node, "HanText");
                    this.skillCardTxt.hanTextEn = XMLReader.InnerText(node, "EnText");

                    this.skillCardTxtTable[this.skillCardTxt.id] = this.skillCardTxt;
                }
            }
        }
    }

    //Card 강화 테이블
    private Dictionary<string, TableSkillCardUpgrade> skillCardUpgradeTable = new Dictionary<string, TableSkillCardUpgrade>();
    /// <summary>
    /// Scratch row; skillCardUpgradeTable maps a card's Before ID text to its upgrade row.
    /// </summary>
    private TableSkillCardUpgrade skillCardUpgrade;

    /// <summary>
    /// Reads Table_CardUpgrade; the last row per Before value wins. Every field stays text, so
    /// callers must convert costs and IDs themselves.
    /// </summary>
    private void SkillCardUpGradeTableLoad()
    {
        if (this.skillCardUpgradeTable == null)
        {
            this.skillCardUpgradeTable = new Dictionary<string, TableSkillCardUpgrade>();
        }

        if (this.skillCardUpgradeTable.Count <= 0)
        {
            this.skillCardUpgradeTable.Clear();

            XmlNodeList skillCardUpGradeNode = XMLReader.LoadXMLSelectNode(string.Format("{0}{1}", TablePath.Table, "Table_CardUpgrade"), "rows/row");

            if (skillCardUpGradeNode == null)
            {
                Debug.LogError("Couldn't not be find from your table path");
            }
            else
            {
                int count = skillCardUpGradeNode.Count;
                for (int index = 0; index < count; index++)
                {
                    XmlNode node = skillCardUpGradeNode[index];

                    this.skillCardUpgrade.beforeID = XMLReader.InnerText(node, "Before");

                    // Binding
                    if (!this.skillCardUpgradeTable.ContainsKey(this.skillCardUpgrade.beforeID))
                    {
                        this.skillCardUpgradeTable.Add(this.skillCardUpgrade.beforeID, new TableSkillCardUpgrade());
                    }

                    this.skillCardUpgrade.afterID = XMLReader.InnerText(node, "After");
                    this.skillCardUpgrade.needMoney = XMLReader.InnerText(node, "ReMoney");
                    this.skillCardUpgrade.stuffID = XMLReader.InnerText(node, "ReMaterial");
                    this.skillCardUpgrade.stuffValue = XMLReader.InnerText(node, "MaterialValue");
                    this.skillCardUpgrade.preUpgradeCardName = XMLReader.InnerText(node, "PreUpgrade");
                    this.skillCardUpgrade.afterUpgradeCardName = XMLReader.InnerText(node, "AfterUpgrade");

                    this.skillCardUpgradeTable[this.skillCardUpgrade.beforeID] = this.skillCardUpgrade;
                }
            }
        }
    }

    /// <summary>
    /// Unknown IDs return a default row rather than throwing.
    /// </summary>
    public TableSkillCardUpgrade GetSkillCardUpgradeInfo(string id)
    {
        if (this.skillCardUpgradeTable.ContainsKey(id))
        {
            TableSkillCardUpgrade tableSkillCardUpgrade = this.skillCardUpgradeTable[id];
            return tableSkillCardUpgrade;
        }

        return new TableSkillCardUpgrade();
    }

    // Text Table Search
    public string GetSkillCardTxtName(int id)
    {
        // Unknown IDs throw; other languages give an empty string.
        TableSkillCardTxt tableTxt = this.skillCardTxtTable[id];

        string returnText = string.Empty;

        switch (CountryController.instance.Language)
        {
            case CountryController.LanguageType.ENGLISH:
                returnText = tableTxt.nameTextEn;
                break;

            case CountryController.LanguageType.KOREAN:
                returnText = tableTxt.nameTextKr;
                break;
        }

        returnText = returnText.Replace("\\n", "\n");

        return returnText;
    }

    // Text Table Search
    public string GetSkillCardTxtInfo(int id)
    {
        // Description text by language; unknown IDs throw.
        TableSkillCardTxt tableTxt = this.skillCardTxtTable[id];

        string returnText = string.Empty;

        switch (CountryController.instance.Language)
        {
            case CountryController.LanguageType.ENGLISH:
                returnText = tableTxt.hanTextEn;
                break;

            case CountryController.LanguageType.KOREAN:
                returnText = tableTxt.hanTextKr;
                break;
        }

        returnText = returnText.Replace("\\n", "\n");

        return returnText;
    }

    // SkillCard Table Search
    public TableSkillCard GetSkillCardInfo(int id, int level = 0)
    {
        try
        {
            // Same level-to-index mapping as GetWeaponInfo, clamped with skillCardMaxLevel; any
            // failure returns a default TableSkillCard.
            int tableLevel = level - 1;

            if (tableLevel <= 0)
            {
                tableLevel = 0;
            }
            else if (tableLevel >= this.skillCardMaxLevel)
            {
                tableLevel = this.skillCardMaxLevel;
            }

            TableSkillCard tableSkillCard = this.skillCardTable[id][tableLevel];

            return tableSkillCard;
        }
        catch
        {
            return new TableSkillCard();
        }
    }

    // SkillCard Table Search
    public TableSkillCard GetSkillCardInfo(string id, string level = "0")
    {
        try
        {
            // Parsing failures on either string are caught too and return a default row.
            int intID = System.Convert.ToInt32(id);
            int intLevel = System.Convert.ToInt32(level);

            int tableLevel = intLevel - 1;

            if (tableLevel <= 0)
            {
                tableLevel = 0;
            }
            else if (tableLevel >= this.skillCardMaxLevel)
            {
                tableLevel = this.skillCardMaxLevel;
            }

            TableSkillCard tableSkillCard = this.skillCardTable[intID][tableLevel];

            return tableSkillCard;
        }
        catch
        {
            return new TableSkillCard();
        }
    }

    /// <summary>
    /// Returns the stored dictionary itself.
    /// </summary>
    public Dictionary<int, List<TableSkillCard>> GetSkillCardTable()
    {
        return this.skillCardTable;
    }

    public int GetSkillCardMaxLevel()
    {
        return this.skillCardMaxLevel;
    }

    #endregion 스킬 카드 테이블

    #region 방어구 테이블

    // 방어구
    private Dictionary<int, List<TableArmor>> armorTable = new Dictionary<int, List<TableArmor>>();
    /// <summary>
    /// Scratch row; armorTable maps an armor ID to its rows in file order, one per level.
    /// </summary>
    private TableArmor armor;
    /// <summary>
    /// Level of the last row of the last armor ID read; GetArmorInfo clamps every armor's level
    /// index with it.
    /// </summary>
    public int armorMaxLevel;
    
    /// <summary>
    /// Reads Table_Armor the same way as the weapon loader. An empty file leaves armorKey at 0 and
    /// the max-level lookup throws.
    /// </summary>
    private void ArmorTableLoad()
    {
        if (this.armorTable == null)
        {
            this.armorTable = new Dictionary<int, List<TableArmor>>();
        }

        if (this.armorTable.Count <= 0)
        {
            this.armorTable.Clear();

            XmlNodeList armorNode = XMLReader.LoadXMLSelectNode(string.Format("{0}{1}", TablePath.Table, "Table_Armor"), "rows/row");

            if (armorNode == null)
            {
                Debug.LogError("Couldn't not be find from your table path");
            }
            else
            {
                int armorKey = 0;
                int count = armorNode.Count;
                for (int index = 0; index < count; index++)
                {
                    XmlNode node = armorNode[index];

                    this.armor.id = System.Convert.ToInt32(XMLReader.InnerText(node, "Id"));
                    armorKey = this.armor.id;

                    // Binding
                    if (!this.armorTable.ContainsKey(this.armor.id))
                    {
                        this.armorTable.Add(this.armor.id, new List<TableArmor>());
                    }

                    this.armor.name = XMLReader.InnerText(node, "Name");
                    this.armor.health = System.Convert.ToInt32(XMLReader.InnerText(node, "Health"));
                    this.armor.mana = System.Convert.ToInt32(XMLReader.InnerText(node, "Mana"));
                    this.armor.damage1 = System.Convert.ToInt32(XMLReader.InnerText(node, "Damage1"));
                    this.armor.armour_Value = System.Convert.ToSingle(XMLReader.InnerText(node, "Armour_Value"));

                    this.armor.makeLevel = System.Convert.ToInt32(XMLReader.InnerText(node, "MakeLevel"));
                    this.armor.makeCoin = System.Convert.ToInt32(XMLReader.InnerText(node, "MakeCoin"));
                    this.armor.sell = System.Convert.ToInt32(XMLReader.InnerText(node, "Sell"));
                    this.armor.manaStone = System.Convert.ToInt32(XMLReader.InnerText(node, "ManaStone"));
                    this.armor.levelUpCoin = System.Convert.ToInt32(XMLReader.InnerText(node, "LevelUpCoin"));
                    this.armor.levelUpProbability = System.Convert.ToInt32(XMLReader.InnerText(node, "LevelUpProbability"));

                    this.armor.level = System.Convert.ToInt32(XMLReader.InnerText(node, "Level"));

                    this.armor.inGameNameKr = XMLReader.InnerText(node, "inGameName");
                    this.armor.inGameNameEn = XMLReader.InnerText(node, "inGameNameEn");
                    this.armor.text1 = System.Convert.ToInt32(XMLReader.InnerText(node, "text1"));
                    
                    this.armor.referenceText1_1 = XMLReader.InnerText(node, "ReferenceText1_1");
                    this.armor.referenceText1_2 = XMLReader.InnerText(node, "ReferenceText1_2");
                    
                    this.armor.text2 = System.Convert.ToInt32(XMLReader.InnerText(node, "text2"));
                    this.armor.referenceText2 = XMLReader.InnerText(node, "ReferenceText2");

                    this.armor.text3 = System.Convert.ToInt32(XMLReader.InnerText(node, "text3"));
                    this.armor.referenceText3 = XMLReader.InnerText(node, "ReferenceText3");

                    this.armor.text4 = System.Convert.ToInt32(XMLReader.InnerText(node, "text4"));
                    this.armor.referenceText4 = XMLReader.InnerText(node, "ReferenceText4");

                    this.armor.text5 = System.Convert.ToInt32(XMLReader.InnerText(node, "text5"));

                    this.armor.text6 = System.Convert.ToInt32(XMLReader.InnerText(node, "text6"));
                    this.armor.referenceText6_1 = XMLReader.InnerText(node, "ReferenceText6_1");
                    this.armor.referenceText6_2 = XMLReader.InnerText(node, "ReferenceText6_2");

                    this.armor.type = System.Convert.ToInt32(XMLReader.InnerText(node, "Type"));
                    this.armor.status_Type = XMLReader.InnerText(node, "Status_Type");

                    this.armor.iconName = XMLReader.InnerText(node, "IconName");
                    this.armor.grade = XMLReader.InnerText(node, "Grade");
                    this.armor.gradeStar = System.Convert.ToInt32(XMLReader.InnerText(node, "GradeStar"));

                    this.armorTable[this.armor.id].Add(this.armor);
                }

                // Example: a file ending with rows at levels 1 to 5 for one ID sets armorMaxLevel
                // to 5.
                this.armorMaxLevel = System.Convert.ToInt32(armorTable[armorKey][armorTable[armorKey].Count - 1].level);
            }
        }
    }

    //무기 방어구 텍스트 정보
    private Dictionary<int, TableArmorTxt> armorTextTable = new Dictionary<int, TableArmorTxt>();
    /// <summary>
    /// Scratch row reused for each XML row of Table_ArmorTxt.
    /// </summary>
    private TableArmorTxt armorTxt;

    /// <summary>
    /// Reads Table_ArmorTxt; the last row per Id wins, and the TextEn column fills hanTextEn.
    /// </summary>
    private void ArmorTxtTableLoad()
    {
        if (this.armorTextTable == null)
        {
            this.armorTextTable = new Dictionary<int, TableArmorTxt>();
        }

        if (this.armorTextTable.Count <= 0)
        {
            this.armorTextTable.Clear();

            XmlNodeList armorTextNode = XMLReader.LoadXMLSelectNode(string.Format("{0}{1}", TablePath.Table, "Table_ArmorTxt"), "rows/row");

            if (armorTextNode == null)
            {
                Debug.LogError("Couldn't not be find from your table path");
            }
            else
            {
                int count = armorTextNode.Count;
                for (int index = 0; index < count; index++)
                {
                    XmlNode node = armorTextNode[index];

                    this.armorTxt.id = System.Convert.ToInt32(XMLReader.InnerText(node, "Id"));

                    // Binding
                    if (!this.armorTextTable.ContainsKey(this.armorTxt.id))
                    {
                        this.armorTextTable.Add(this.armorTxt.id, new TableArmorTxt());
                    }

                    this.armorTxt.nameTextKr = XMLReader.InnerText(node, "NameText");
                    this.armorTxt.nameTextEn = XMLReader.InnerText(node, "NameTextEn");
                    this.armorTxt.hanTextKr = XMLReader.InnerText(node, "HanText");
                    this.armorTxt.hanTextEn = XMLReader.InnerText(node, "TextEn");

                    this.armorTextTable[this.armorTxt.id] = this.armorTxt;
                }
            }
        }
    }

    //무기 방어구 제작에 필요한 재료 정보
    private Dictionary<int, List<TableArmorMaterial>> armorMaterialTable = new Dictionary<int, List<TableArmorMaterial>>();
    /// <summary>
    /// Scratch row; armorMaterialTable maps a material key to its rows in file order.
    /// </summary>
    private TableArmorMaterial armorMat;

    /// <summary>
    /// Reads Table_ArmorMaterial, grouping rows under their WeaponKey column.
    /// </summary>
    private void ArmorMaterialLoad()
    {
        if (this.armorMaterialTable == null)
        {
            this.armorMaterialTable = new Dictionary<int, List<TableArmorMaterial>>();
        }

        if (this.armorMaterialTable.Count <= 0)
        {
            this.armorMaterialTable.Clear();

            XmlNodeList armorMaterialNode = XMLReader.LoadXMLSelectNode(string.Format("{0}{1}", TablePath.Table, "Table_ArmorMaterial"), "rows/row");

            if (armorMaterialNode == null)
            {
                Debug.LogError("Couldn't not be find from your table path");
            }
            else
            {
                int count = armorMaterialNode.Count;
                for (int index = 0; index < count; index++)
                {
                    XmlNode node = armorMaterialNode[index];

                    this.armorMat.weaponKey = System.Convert.ToInt32(XMLReader.InnerText(node, "WeaponKey"));

                    // Binding
                    if (!this.armorMaterialTable.ContainsKey(this.armorMat.weaponKey))
                    {
                        this.armorMaterialTable.Add(this.armorMat.weaponKey, new List<TableArmorMaterial>());
                    }

                    this.armorMat.id = System.Convert.ToInt32(XMLReader.InnerText(node, "Id"));
                    this.armorMat.meterial = System.Convert.ToInt32(XMLReader.InnerText(node, "Material"));
                    this.armorMat.materialValue = System.Convert.ToInt32(XMLReader.InnerText(node, "MaterialValue"));

                    this.armorMaterialTable[this.armorMat.weaponKey].Add(this.armorMat);
                }
            }
        }
    }

    //무기 방어구 제작 확률 정보
    private Dictionary<int, List<TableEquipProbability>> armorProbabilityTable = new Dictionary<int, List<TableEquipProbability>>();
    /// <summary>
    /// Scratch row; armorProbabilityTable maps an armor ID to its rows, of which only the first is
    /// read.
    /// </summary>
    private TableEquipProbability armorProb;

    /// <summary>
    /// Groups Table_ArmorProbability rows under their Weapon column in file order.
    /// </summary>
    private void ArmorProbabilityLoad()
    {
        if (this.armorProbabilityTable == null)
        {
            this.armorProbabilityTable = new Dictionary<int, List<TableEquipProbability>>();
        }

        if (this.armorProbabilityTable.Count <= 0)
        {
            this.armorProbabilityTable.Clear();

            XmlNodeList armorProbabilityNode = XMLReader.LoadXMLSelectNode(string.Format("{0}{1}", TablePath.Table, "Table_ArmorProbability"), "rows/row");

            if (armorProbabilityNode == null)
            {
                Debug.LogError("Couldn't not be find from your table path");
            }
            else
            {
                int count = armorProbabilityNode.Count;
                for (int index = 0; index < count; index++)
                {
                    XmlNode node = armorProbabilityNode[index];

                    // Binding probabilityTable key value
                    this.armorProb.weapon = System.Convert.ToInt32(XMLReader.InnerText(node, "Weapon"));
                    this.armorProb.makingProbability = System.Convert.ToInt32(XMLReader.InnerText(node, "MakingProbability"));

                    if (!this.armorProbabilityTable.ContainsKey(this.armorProb.weapon))
                    {
                        this.armorProbabilityTable.Add(this.armorProb.weapon, new List<TableEquipProbability>());
                    }

                    this.armorProb.id = System.Convert.ToInt32(XMLReader.InnerText(node, "Id"));

                    this.armorProbabilityTable[this.armorProb.weapon].Add(this.armorProb);
                }
            }
        }
    }

    // 타겟 할 방어구의 리스트를 가져옵니다
    public TableArmor[] GetTargetArmorList(int armorID)
    {
        // Finds every ID whose first row shares armorID's first-row name, armorID included; null
        // for an unknown armorID.
        string armorName = string.Empty;

        if (this.armorTable.ContainsKey(armorID))
        {
            armorName = this.armorTable[armorID][0].name;

            List<TableArmor> armorList = new List<TableArmor>();
            armorList.Clear();

            foreach (int armorKey in this.armorTable.Keys)
            {
                if (this.armorTable[armorKey][0].name == armorName)
                {
                    armorList.Add(this.armorTable[armorKey][0]);
                }
            }

            return armorList.ToArray();
        }

        return null;
    }

    // Create

    // 선택한 무기에 필요한 재화 정보 리스트
    public List<TableArmorMaterial> GetCreateArmorStuffList(int itemId)
    {
        // Same path as the weapon version: armor ID → first probability row's id → material list.
        // Removals change the stored list permanently.
        List<TableArmorMaterial> tableWeaponMat = this.armorMaterialTable[GetCreateArmorSendKey(itemId)];
        for (int i = 0; i < tableWeaponMat.Count; i++)
        {
            //첫번째 Material 넣어주고 남는 공간을 0으로 채우므로 그 부분 삭제
            if (tableWeaponMat[i].id == 0)
            {
                tableWeaponMat.RemoveAt(i);
                // Stepping i back keeps the shifted element from being skipped.
                i--;
            }
        }

        return tableWeaponMat;
    }

    // 선택한 무기에 필요한 재화 정보 리스트
    public int GetCreateArmorSendKey(int itemId)
    {
        // Throws for an unknown armor ID or an empty list.
        return armorProbabilityTable[itemId][0].id;
    }

    // Text Table Search
    public string GetArmorTxtName(int id)
    {
        // Unknown IDs throw; other languages give an empty string.
        TableArmorTxt tableTxt = this.armorTextTable[id];

        string returnText = string.Empty;

        switch (CountryController.instance.Language)
        {
            case CountryController.LanguageType.ENGLISH:
                returnText = tableTxt.nameTextEn;
                break;

            case CountryController.LanguageType.KOREAN:
                returnText = tableTxt.nameTextKr;
                break;
        }

        returnText = returnText.Replace("\\n", "\n");

        return returnText;
    }

    // Text Table Search
    public string GetArmorTxtInfo(int id)
    {
        // Description text by language; unknown IDs throw.
        TableArmorTxt tableTxt = this.armorTextTable[id];

        string returnText = string.Empty;

        switch (CountryController.instance.Language)
        {
            case CountryController.LanguageType.ENGLISH:
                returnText = tableTxt.hanTextEn;
                break;

            case CountryController.LanguageType.KOREAN:
                returnText = tableTxt.hanTextKr;
                break;
        }

        returnText = returnText.Replace("\\n", "\n");

        return returnText;
    }

    // Weapon Table Search
    public TableArmor GetArmorInfo(int id, int level = 0)
    {
        try
        {
            // Same level-to-index mapping as GetWeaponInfo, clamped with armorMaxLevel; failures
            // return a default TableArmor.
            int tableLevel = level - 1;

            if (tableLevel <= 0)
            {
                tableLevel = 0;
            }
            else if (tableLevel >= this.armorMaxLevel)
            {
                tableLevel = this.armorMaxLevel;
            }

            TableArmor tableArmor = this.armorTable[id][tableLevel];

            return tableArmor;
        }
        catch
        {
            return new TableArmor();
        }
    }

    // Weapon Table Search
    public TableArmor GetArmorInfo(string id, string level = "0")
    {
        try
        {
            // Parsing failures on either string are caught and return a default row.
            int intID = System.Convert.ToInt32(id);
            int intLevel = System.Convert.ToInt32(level);

            int tableLevel = intLevel - 1;

            if (tableLevel <= 0)
            {
                tableLevel = 0;
            }
            else if (tableLevel >= this.armorMaxLevel)
            {
                tableLevel = this.armorMaxLevel;
            }

            TableArmor tableArmor = this.armorTable[intID][tableLevel];

            return tableArmor;
        }
        catch
        {
            return new TableArmor();
        }
    }

    /// <summary>
    /// First row of each armor ID, one entry per armor, in enumeration order.
    /// </summary>
    public TableArmor[] GetAllArmorInfo()
    {
        List<TableArmor> returnArmorData = new List<TableArmor>();
        returnArmorData.Clear();

        foreach (int table in this.armorTable.Keys)
        {
            returnArmorData.Add(this.armorTable[table][0]);
        }

        return returnArmorData.ToArray();
    }

    /// <summary>
    /// Returns the stored dictionary itself.
    /// </summary>
    public Dictionary<int, List<TableArmor>> GetArmorTable()
    {
        return this.armorTable;
    }

    public int GetArmorMaxLevel()
    {
        return this.armorMaxLevel;
    }

    // 성공 확률을 가져옵니다.
    public TableEquipProbability GetArmorProbability(int armorID)
    {
        // Throws for an unknown armor ID.
        return this.armorProbabilityTable[armorID][0]; // Only First Data (Lv.1)
    }
    #endregion 방어구 테이블

    #region 재화 테이블

    /// <summary>
    /// Stuff ID → stuff row; GetClearRewardInfo and GetStarRewardInfo resolve reward IDs through
    /// it.
    /// </summary>
    private Dictionary<int, TableStuff> stuffTable = new Dictionary<int, TableStuff>();
    /// <summary>
    /// Scratch row reused for each XML row of Table_Stuff.
    /// </summary>
    private TableStuff stuff;

    /// <summary>
    /// Reads Table_Stuff with the placeholder-then-replace loop, so the last row per Id wins. Only
    /// Id and Grade are parsed as numbers; the other fields stay text.
    /// </summary>
    private void StuffTableLoad()
    {
        if (this.stuffTable == null)
        {
            this.stuffTable = new Dictionary<int, TableStuff>();
        }

        if (this.stuffTable.Count <= 0)
        {
            this.stuffTable.Clear();

            XmlNodeList stuffNode = XMLReader.LoadXMLSelectNode(string.Format("{0}{1}", TablePath.Table, "Table_Stuff"), "rows/row");

            if (stuffNode == null)
            {
                Debug.LogError("Couldn't not be find from your table path");
            }
            else
            {
                int count = stuffNode.Count;
                for (int index = 0; index < count; index++)
                {
                    XmlNode node = stuffNode[index];
                    this.stuff.id = System.Convert.ToInt32(XMLReader.InnerText(node, "Id"));

                    // Binding
                    if (!this.stuffTable.ContainsKey(this.stuff.id))
                    {
                        this.stuffTable.Add(this.stuff.id, new TableStuff());
                    }

                    this.stuff.type = XMLReader.InnerText(node, "Type");
                    this.stuff.typeName = XMLReader.InnerText(node, "TypeName");
                    this.stuff.value = XMLReader.InnerText(node, "Value");
                    this.stuff.iconName = XMLReader.InnerText(node, "Icon");
                    this.stuff.text1 = XMLReader.InnerText(node, "Text1");
                    this.stuff.text2 = XMLReader.InnerText(node, "Text2");
                    this.stuff.grade = System.Convert.ToInt32(XMLReader.InnerText(node, "Grade"));
                    this.stuff.sell = XMLReader.InnerText(node, "Sell");

                    this.stuff.itemGrade = XMLReader.InnerText(node, "ItemGrade");

                    this.stuffTable[this.stuff.id] = this.stuff;
                }
            }
        }
    }

    /// <summary>
    /// Stuff ID → name and description text.
    /// </summary>
    private Dictionary<int, TableStuffTxt> stuffTxtTable = new Dictionary<int, TableStuffTxt>();
    private TableStuffTxt stuffTxt;

    /// <summary>
    /// Reads Table_StuffTxt; the last row per Id wins.
    /// </summary>
    private void StuffTxtTableLoad()
    {
        if (this.stuffTxtTable == null)
        {
            this.stuffTxtTable = new Dictionary<int, TableStuffTxt>();
        }

        if (this.stuffTxtTable.Count <= 0)
        {
            this.stuffTxtTable.Clear();

            XmlNodeList stuffTextNode = XMLReader.LoadXMLSelectNode(string.Format("{0}{1}", TablePath.Table, "Table_StuffTxt"), "rows/row");

            if (stuffTextNode == null)
            {
                Debug.LogError("Couldn't not be find from your table path");
            }
            else
            {
                int count = stuffTextNode.Count;
                for (int index = 0; index < count; index++)
                {
                    XmlNode node = stuffTextNode[index];

                    this.stuffTxt.id = System.Convert.ToInt32(XMLReader.InnerText(node, "Id"));

                    // Binding
                    if (!this.stuffTxtTable.ContainsKey(this.stuffTxt.id))
                    {
                        this.stuffTxtTable.Add(this.stuffTxt.id, new TableStuffTxt());
                    }

                    this.stuffTxt.nameTextKr = XMLReader.InnerText(node, "NameText");
                    this.stuffTxt.nameTextEn = XMLReader.InnerText(node, "NameTextEn");
                    this.stuffTxt.hanTextKr = XMLReader.InnerText(node, "HanText");
                    this.stuffTxt.hanTextEn = XMLReader.InnerText(node, "TextEn");

                    this.stuffTxtTable[this.stuffTxt.id] = this.stuffTxt;
                }
            }
        }
    }

    // Text Table Search
    public string GetStuffTxtName(int id)
    {
        // Unknown IDs throw; other languages give an empty string.
        TableStuffTxt tableTxt = this.stuffTxtTable[id];

        string returnText = string.Empty;

        switch (CountryController.instance.Language)
        {
            case CountryController.LanguageType.ENGLISH:
                returnText = tableTxt.nameTextEn;
                break;

            case CountryController.LanguageType.KOREAN:
                returnText = tableTxt.nameTextKr;
                break;
        }

        returnText = returnText.Replace("\\n", "\n");

        return returnText;
    }

    public string GetStuffTxtName(string id)
    {
        // int.Parse throws on non-numeric or null text; the rest matches the int overload.
        int idx = int.Parse(id);
        TableStuffTxt tableTxt = this.stuffTxtTable[idx];

        string returnText = string.Empty;

        switch (CountryController.instance.Language)
        {
            case CountryController.LanguageType.ENGLISH:
                returnText = tableTxt.nameTextEn;
                break;

            case CountryController.LanguageType.KOREAN:
                returnText = tableTxt.nameTextKr;
                break;
        }

        returnText = returnText.Replace("\\n", "\n");

        return returnText;
    }

    // Text Table Search
    public string GetStuffTxtInfo(int id)
    {
        // Description text by language; unknown IDs throw.
        TableStuffTxt tableTxt = this.stuffTxtTable[id];

        string returnText = string.Empty;

        switch (CountryController.instance.Language)
        {
            case CountryController.LanguageType.ENGLISH:
                returnText = tableTxt.hanTextEn;
                break;

            case CountryController.LanguageType.KOREAN:
                returnText = tableTxt.hanTextKr;
                break;
        }

        returnText = returnText.Replace("\\n", "\n");

        return returnText;
    }

    public string GetStuffTxtInfo(string id)
    {
        // int.Parse throws on non-numeric or null text before the lookup.
        int idx = int.Parse(id);
        TableStuffTxt tableTxt = this.stuffTxtTable[idx];

        string returnText = string.Empty;

        switch (CountryController.instance.Language)
        {
            case CountryController.LanguageType.ENGLISH:
                returnText = tableTxt.hanTextEn;
                break;

            case CountryController.LanguageType.KOREAN:
                returnText = tableTxt.hanTextKr;
                break;
        }

        returnText = returnText.Replace("\\n", "\n");

        return returnText;
    }

    // Stuff Table Search
    public TableStuff GetStuffInfo(int id)
    {
        try
        {
            // Unknown IDs land in the catch and return a default TableStuff, so a reward ID
            // without a row reads as an empty row instead of failing.
            TableStuff tableStuff = this.stuffTable[id];

            return tableStuff;
        }
        catch
        {
            return new TableStuff();
        }
    }

    // Stuff Table Search
    public TableStuff GetStuffInfo(string id)
    {
        try
        {
            // Non-numeric IDs are caught as well and return a default row.
            int intID = System.Convert.ToInt32(id);

            TableStuff tableStuff = this.stuffTable[intID];

            return tableStuff;
        }
        catch
        {
            return new TableStuff();
        }
    }
    #endregion 재화 테이블

    #region 보스 대화문 호출 테이블
    /// <summary>
    /// Dialog ID → boss dialog row.
    /// </summary>
    private Dictionary<int, TableBossDialog> bossDialogTable = new Dictionary<int, TableBossDialog>();
    /// <summary>
    /// Scratch row reused for each XML row of Table_BossDialog.
    /// </summary>
    private TableBossDialog bossDialog;

    /// <summary>
    /// Reads Table_BossDialog; the last row per ID wins. PlayingState is parsed into
    /// BossDialogPlayingState, so the cell must name a member of that enum.
    /// </summary>
    private void BossDialogTableLoad()
    {
        if (this.bossDialogTable == null)
        {
            this.bossDialogTable = new Dictionary<int, TableBossDialog>();
        }

        if (this.bossDialogTable.Count <= 0)
        {
            this.bossDialogTable.Clear();

            XmlNodeList bossDialogNode = XMLReader.LoadXMLSelectNode(string.Format("{0}{1}", TablePath.Table, "Table_BossDialog"), "rows/row");

            if (bossDialogNode == null)
            {
                Debug.LogError("Couldn't not be find from your table path");
            }
            else
            {
                int count = bossDialogNode.Count;
                for (int index = 0; index < count; index++)
                {
                    XmlNode node = bossDialogNode[index];

                    this.bossDialog.id = System.Convert.ToInt32(XMLReader.InnerText(node, "ID"));

                    // Binding
                    if (!this.bossDialogTable.ContainsKey(this.bossDialog.id))
                    {
                        this.bossDialogTable.Add(this.bossDialog.id, new TableBossDialog());
                    }

                    this.bossDialog.player = System.Convert.ToInt32(XMLReader.InnerText(node, "Player"));
                    this.bossDialog.playing = System.Convert.ToInt32(XMLReader.InnerText(node, "Playing"));
                    this.bossDialog.textKr = XMLReader.InnerText(node, "TextKr");
                    this.bossDialog.textEn = XMLReader.InnerText(node, "TextEn");
                    this.bossDialog.playingState = UtilManager.StringToEnum<BossDialogPlayingState>(XMLReader.InnerText(node, "PlayingState"));
                    this.bossDialog.stage = XMLReader.InnerText(node, "Stage");
                    this.bossDialog.imageName = XMLReader.InnerText(node, "ImageName");

                    this.bossDialogTable[this.bossDialog.id] = this.bossDialog;
                }
            }
        }
    }

    /// <summary>
    /// Returns dialog lines whose player, playing state and stage text all match, in enumeration
    /// order, with text in the current language and escaped line breaks expanded. stage is compared
    /// as text, so "3" does not match "03".
    /// </summary>
    public BossDialogInfo[] GetBossDialogInfo(int player, BossDialogPlayingState state, string stage)
    {
        List<BossDialogInfo> dialogInfo = new List<BossDialogInfo>();
        dialogInfo.Clear();

        foreach (int key in this.bossDialogTable.Keys)
        {
            if (bossDialogTable[key].player == player)
            {
                if (this.bossDialogTable[key].playingState == state)
                {
                    if (this.bossDialogTable[key].stage == stage)
                    {
                        BossDialogInfo bossDialogInfo = new BossDialogInfo();

                        bossDialogInfo.playing = this.bossDialogTable[key].playing;

                        switch (CountryController.instance.Language)
                        {
                            case CountryController.LanguageType.KOREAN:
                                bossDialogInfo.textInfo = this.bossDialogTable[key].textKr.Replace("\\n", "\n");
                                break;

                            case CountryController.LanguageType.ENGLISH:
                                bossDialogInfo.textInfo = this.bossDialogTable[key].textEn.Replace("\\n", "\n");
                                break;
                        }

                        bossDialogInfo.imageName = this.bossDialogTable[key].imageName;

                        dialogInfo.Add(bossDialogInfo);
                    }
                }
            }
        }

        return dialogInfo.ToArray();
    }

    #endregion 보스 대화문 호출 테이블

    #region NPC, BOSS, PC 스텟을 알려주는 테이블

    // PC Case
    private Dictionary<string, Dictionary<int, PCStat>> GETPCTable
    {
        get
        {
            if (this.mPcStatTable == null)
            {
                this.mPcStatTable = new Dictionary<string, Dictionary<int, PCStat>>();
            }

            if (this.mPcStatTable.Count <= 0)
            {
                this.SetPCTable();
            }

            return this.mPcStatTable;
        }
    }
    /// <summary>
    /// Character name → level → player stats; loaded by SetPCTable or on first read of GETPCTable.
    /// </summary>
    private Dictionary<string, Dictionary<int, PCStat>> mPcStatTable = new Dictionary<string, Dictionary<int, PCStat>>();

    // Boss Case
    // Dictionary의 Look에 대하여
    /// <summary>
    /// 하나의 챕터에 속해있는 보스는 스테이지를 강화함에 따라 2개의 보스가 보스 스테이지는 3개가 출현할 수 있음.
    /// 일반 스테이지의 경우 보스를 만나기 직전 스테이지의 보스의 스텟을 가질 수 있음.
    /// int : Chapter
    /// int : Stage
    /// string : Table_BossStat [Name]
    /// </summary>
    private Dictionary<int, Dictionary<int, NPCStat>> GETBossTable
    {
        get
        {
            if (this.mBossStatList == null)
            {
                this.mBossStatList = new Dictionary<int, Dictionary<int, NPCStat>>();
            }

            if (this.mBossStatList.Count <= 0)
            {
                this.SetBOSSTable();
            }

            return this.mBossStatList;
        }
    }
    /// <summary>
    /// Chapter → stage → boss stats, one boss per pair.
    /// </summary>
    private Dictionary<int, Dictionary<int, NPCStat>> mBossStatList = new Dictionary<int, Dictionary<int, NPCStat>>();

    // NPC Case
    // Dictionary의 Look에 대하여
    /// <summary>
    /// 챕터는 6개 스테이지는 6개
    /// int : Chapter
    /// int : Stage
    /// string : Table_NPCName [name]
    /// </summary>
    private Dictionary<int, Dictionary<int, List<NPCStat>>> GETNpcTable
    {
        get
        {
            if (this.mNpcStatList == null)
            {
                this.mNpcStatList = new Dictionary<int, Dictionary<int, List<NPCStat>>>();
            }

            if (this.mNpcStatList.Count <= 0)
            {
                this.SetNPCTable();
            }

            return this.mNpcStatList;
        }
    }
    /// <summary>
    /// Chapter → stage → every NPC row for that stage, gathered from three files.
    /// </summary>
    private Dictionary<int, Dictionary<int, List<NPCStat>>> mNpcStatList = new Dictionary<int, Dictionary<int, List<NPCStat>>>();

    // Infinitiy NPC Case
    private Dictionary<int, List<NPCStat>> InfinityNpcStatNormalDictionary
    {
        get
        {
            if (this.mInfinityNpcStatNormalDictionary == null)
            {
                this.mInfinityNpcStatNormalDictionary = new Dictionary<int, List<NPCStat>>();
            }

            if (this.mInfinityNpcStatNormalDictionary.Count <= 0)
            {
                this.SetInfinityNpcStatTable(InfinityWarDifficulty.Normal, this.mInfinityNpcStatNormalDictionary);
            }

            return this.mInfinityNpcStatNormalDictionary;
        }
    }

    /// <summary>
    /// Wave → NPC rows for the Normal infinity difficulty; loaded on first read while empty.
    /// </summary>
    private Dictionary<int, List<NPCStat>> mInfinityNpcStatNormalDictionary = new Dictionary<int, List<NPCStat>>();

    private Dictionary<int, List<NPCStat>> InfinityNpcStatHardDictionary
    {
        get
        {
            if (this.mInfinityNpcStatHardDictionary == null)
            {
                this.mInfinityNpcStatHardDictionary = new Dictionary<int, List<NPCStat>>();
            }

            if (this.mInfinityNpcStatHardDictionary.Count <= 0)
            {
                this.SetInfinityNpcStatTable(InfinityWarDifficulty.Hard, this.mInfinityNpcStatHardDictionary);
            }

            return this.mInfinityNpcStatHardDictionary;
        }
    }
    /// <summary>
    /// Wave → NPC rows for the Hard infinity difficulty; loaded on first read while empty.
    /// </summary>
    private Dictionary<int, List<NPCStat>> mInfinityNpcStatHardDictionary = new Dictionary<int, List<NPCStat>>();

    /// <summary>
    /// Clears and reparses both infinity NPC tables; a null dictionary is skipped.
    /// </summary>
    public void InfinityStageStatTableReset()
    {
        if (this.mInfinityNpcStatNormalDictionary != null)
        {
            this.mInfinityNpcStatNormalDictionary.Clear();
            this.SetInfinityNpcStatTable(InfinityWarDifficulty.Normal, this.mInfinityNpcStatNormalDictionary);
        }

        if (this.mInfinityNpcStatHardDictionary != null)
        {
            this.mInfinityNpcStatHardDictionary.Clear();
            this.SetInfinityNpcStatTable(InfinityWarDifficulty.Hard, this.mInfinityNpcStatHardDictionary);
        }
    }

    /// <summary>
    /// Integer : Wave
    /// List<NPCStat> : [RUSHER, SWORDMAN, RUSHER, SWORDMAN, MAGICIAN, RUSHER BONUS, SWORDMAN BONUS, RUSHER BONUS, SWORDMAN BONUS, MAGICIAN BONUS, RUSHER BONUS, SWORDMAN BONUS, RUSHER BONUS, SWORDMAN BONUS, MAGICIAN BONUS, BOSS]
    /// </summary>
    /// <param name="gameDifficulty"></param>
    /// <param name="infinityNpcStatTable"></param>
    private void SetInfinityNpcStatTable(InfinityWarDifficulty gameDifficulty, Dictionary<int, List<NPCStat>> infinityNpcStatTable)
    {
        // Fills the given dictionary from the Normal or Hard file. Nothing is cleared first, so a
        // filled dictionary would get every row appended again; the property only calls it when
        // empty and the reset clears first.
        string tableFullPath = string.Empty;

        // Any other difficulty leaves the path empty.
        switch(gameDifficulty)
        {
            case InfinityWarDifficulty.Normal:
                tableFullPath = TablePath.Table + "Table_InfinityNPCStatNormal";
                break;

            case InfinityWarDifficulty.Hard:
                tableFullPath = TablePath.Table + "Table_InfinityNPCStatHard";
                break;
        }

        XmlNodeList npcNode = XMLReader.LoadXMLSelectNode(tableFullPath, "rows/row");

        int hardCount = npcNode.Count; // 테이블 전체의 숫자

        const int hard_X6 = 2; // Damage (어택력 설정) 길이

        for (int index = 0; index < hardCount; index++)
        {
            XmlNode node = npcNode[index];

            // The Chapter column is used as the wave key.
            int wave = System.Convert.ToInt32(XMLReader.InnerText(node, "Chapter"));

            // NPCStat is a value type (GetInfinityNPCStat returns NPCStat?), so each list entry is
            // a separate copy with its own damage array.
            NPCStat infinityStat = new NPCStat();

            infinityStat.name = XMLReader.InnerText(node, "Name");
            infinityStat.id = System.Convert.ToInt32(XMLReader.InnerText(node, "Id"));
            infinityStat.health = System.Convert.ToInt32(XMLReader.InnerText(node, "Health"));

            infinityStat.damage = new int[hard_X6];
            for (int dmgIdx = 0; dmgIdx < hard_X6; dmgIdx++)
            {
                infinityStat.damage[dmgIdx] = System.Convert.ToInt32(node.SelectSingleNode(string.Format("Damage{0}", dmgIdx + 1)).InnerText);
            }

            infinityStat.score = System.Convert.ToInt32(XMLReader.InnerText(node, "Score"));
            infinityStat.sCoinL = System.Convert.ToInt32(XMLReader.InnerText(node, "SCoin_L"));
            infinityStat.sCoinH = System.Convert.ToInt32(XMLReader.InnerText(node, "SCoin_H"));
            infinityStat.gCoinL = System.Convert.ToInt32(XMLReader.InnerText(node, "GCoin_L"));
            infinityStat.gCoinH = System.Convert.ToInt32(XMLReader.InnerText(node, "GCoin_H"));
            
            infinityStat.time = System.Convert.ToInt32(XMLReader.InnerText(node, "Time"));
            
            infinityStat.exp = System.Convert.ToInt32(node.SelectSingleNode("Exp").InnerText);

            if (!infinityNpcStatTable.ContainsKey(wave))
            {
                infinityNpcStatTable.Add(wave, new List<NPCStat>());
            }

            infinityNpcStatTable[wave].Add(infinityStat);
        }
    }

    // Boss Table Load
    private void SetBOSSTable()
    {
        if (this.mBossStatList == null)
        {
            this.mBossStatList = new Dictionary<int, Dictionary<int, NPCStat>>();
        }

        if (this.mBossStatList.Count <= 0)
        {
            this.mBossStatList.Clear();

            // One scratch stat is reused for all rows. NPCStat is a value type, so Add stores a
            // copy, and damage gets a new array each row, so stored bosses never share damage
            // values.
            NPCStat bossStat = new NPCStat();
            XmlNodeList bossNode = XMLReader.LoadXMLSelectNode(TablePath.Table + "Table_BOSSStat", "rows/row");

            // Damage (어택력 설정) 길이
            const int X3Boss = 6;

            int bossCount = bossNode.Count;
            for (int bossIndex = 0; bossIndex < bossCount; bossIndex++)
            {
                XmlNode node = bossNode[bossIndex];

                int chapter = System.Convert.ToInt32(XMLReader.InnerText(node, "Chapter"));
                int stage = System.Convert.ToInt32(XMLReader.InnerText(node, "Stage"));

                bossStat.name = XMLReader.InnerText(node, "Name");
                bossStat.id = System.Convert.ToInt32(node.SelectSingleNode("Id").InnerText);
                bossStat.health = System.Convert.ToInt32(node.SelectSingleNode("Health").InnerText);

                // Bosses carry six damage values, Damage1 to Damage6.
                bossStat.damage = new int[X3Boss];
                for (int damageIndex = 0; damageIndex < X3Boss; damageIndex++)
                {
                    bossStat.damage[damageIndex] = System.Convert.ToInt32(node.SelectSingleNode(string.Format("Damage{0}", damageIndex + 1)).InnerText);
                }

                bossStat.score = System.Convert.ToInt32(node.SelectSingleNode("Score").InnerText);
                // ClearCoin and ClearGold are stored in gCoinL and gCoinH.
                bossStat.gCoinL = System.Convert.ToInt32(node.SelectSingleNode("ClearCoin").InnerText);
                bossStat.gCoinH = System.Convert.ToInt32(node.SelectSingleNode("ClearGold").InnerText);
                bossStat.exp = System.Convert.ToInt32(node.SelectSingleNode("Exp").InnerText);

                if (!this.mBossStatList.ContainsKey(chapter))
                {
                    this.mBossStatList.Add(chapter, new Dictionary<int, NPCStat>());
                }

                // The first row per chapter and stage wins.
                if (!this.mBossStatList[chapter].ContainsKey(stage))
                {
                    this.mBossStatList[chapter].Add(stage, bossStat);
                }
            }
        }
    }

    // NPC Table Load
    private void SetNPCTable()
    {
        if (this.mNpcStatList == null)
        {
            this.mNpcStatList = new Dictionary<int, Dictionary<int, List<NPCStat>>>();
        }

        if (this.mNpcStatList.Count <= 0)
        {
            this.mNpcStatList.Clear();
            
            // Scratch stat reused across rows; Add stores a copy and damage gets a new array per
            // row. Rows are appended without de-duplication, so one stage can hold the same name
            // more than once and ReturnStat finds the first.
            NPCStat npcStat = new NPCStat();
            string[] tableFullPath = new string[] { TablePath.Table + "Table_NPCStat", TablePath.Table + "Table_GuerrillaNPCStat", TablePath.Table + "Table_BossNPCStat" };

            for (int tableIndex = 0; tableIndex < tableFullPath.Length; tableIndex++)
            {
                XmlNodeList npcNode = XMLReader.LoadXMLSelectNode(tableFullPath[tableIndex], "rows/row");
                
                int count = npcNode.Count;

                // Damage (어택력 설정) 길이
                const int X4 = 2; // Game DataBase에서 가지고 옴.

                // 모든 정보 등록하기
                for (int npcIndex = 0; npcIndex < count; npcIndex++)
                {
                    XmlNode node = npcNode[npcIndex];

                    int chapter = System.Convert.ToInt32(XMLReader.InnerText(node, "Chapter"));
                    int stage = System.Convert.ToInt32(XMLReader.InnerText(node, "Stage"));

                    npcStat.name = XMLReader.InnerText(node, "Name");
                    npcStat.id = System.Convert.ToInt32(XMLReader.InnerText(node, "Id"));
                    npcStat.health = System.Convert.ToInt32(XMLReader.InnerText(node, "Health"));

                    npcStat.damage = new int[X4];
                    for (int dmgIdx = 0; dmgIdx < X4; dmgIdx++)
                    {
                        npcStat.damage[dmgIdx] = System.Convert.ToInt32(node.SelectSingleNode(string.Format("Damage{0}", dmgIdx + 1)).InnerText);
                    }

                    npcStat.score = System.Convert.ToInt32(XMLReader.InnerText(node, "Score"));
                    npcStat.sCoinL = System.Convert.ToInt32(XMLReader.InnerText(node, "SCoin_L"));
                    npcStat.sCoinH = System.Convert.ToInt32(XMLReader.InnerText(node, "SCoin_H"));
                    npcStat.gCoinL = System.Convert.ToInt32(XMLReader.InnerText(node, "GCoin_L"));
                    npcStat.gCoinH = System.Convert.ToInt32(XMLReader.InnerText(node, "GCoin_H"));
                    npcStat.exp = System.Convert.ToInt32(node.SelectSingleNode("Exp").InnerText);

                    if (!this.mNpcStatList.ContainsKey(chapter))
                    {
                        this.mNpcStatList.Add(chapter, new Dictionary<int, List<NPCStat>>());
                    }

                    if (!this.mNpcStatList[chapter].ContainsKey(stage))
                    {
                        this.mNpcStatList[chapter].Add(stage, new List<NPCStat>());
                    }

                    this.mNpcStatList[chapter][stage].Add(npcStat);
                }
            }
        }
    }

    /// <summary>
    /// 만약 NPC 이름을 Parameter(npcName)로 보낼 경우 OutPut으로 Stat Information을 가져옴.
    /// </summary>
    /// <param name="npcName"></param>
    /// <returns></returns>
    public NPCStat GETNPCForStage(string npcName)
    {
        // Uses the current Chapter and Stage.
        return ReturnStat(npcName, this.GETNpcTable);
    }

    public NPCStat GETNPCForStage(string npcName, int chapter, int stage)
    {
        // Uses the given chapter and stage instead of the current ones.
        return ReturnStat(npcName, chapter, stage, this.GETNpcTable);
    }

    // 보스의 이름을 넣고 현재 챕터 단위에 따른 스텟 정보를 가져옴 (원하는 게 NPC이름을 넣고 함수에 반환값에서 출력하긔)
    private NPCStat ReturnStat(string npcName, Dictionary<int, Dictionary<int, List<NPCStat>>> dic)
    {
        // Default stat returned when nothing matches; it can only be told apart from a real row by
        // its field values.
        NPCStat returnStat = new NPCStat();

        int curChapter = UnitySingleton<DataManager>.instance.Chapter;
        int curStage = UnitySingleton<DataManager>.instance.Stage;

        if ((dic == null) || (dic.Count == 0) || (!dic.ContainsKey(curChapter)) || (!dic[curChapter].ContainsKey(curStage)))
        {
            return returnStat;
        }

        // 여러 Wave가 나옴으로 모두 가져온 다음 이름으로 필터 했을 때 살아남은 하나의 몹의 스텟을 출력함!
        List<NPCStat> npcStatList = dic[curChapter][curStage];

        int maxNpcCount = npcStatList.Count;
        // Matching is by substring: npcName "Rusher" also matches "RusherBonus", and whichever
        // comes first in the list wins.
        for (int index = 0; index < maxNpcCount; index++)
        {
            // NPC Name과 desc를 비교했을 때 같은 명칭을 가지고 있는 모든 NPC 모두 수집
            if (npcStatList[index].name.Contains(npcName))
            {
                // Return값은 하나의 NPC Stat 이기 때문에 여기에서 바로 리턴 하겠금 합시다! ㅋㅋㅋ
                return npcStatList[index];
            }
        }

        return returnStat;
    }

    // 보스의 이름을 넣고 현재 챕터 단위에 따른 스텟 정보를 가져옴 (원하는 게 NPC이름을 넣고 함수에 반환값에서 출력하긔)
    private NPCStat ReturnStat(string npcName, int chapter, int stage, Dictionary<int, Dictionary<int, List<NPCStat>>> dic)
    {
        // Default stat returned for a missing chapter, stage or name.
        NPCStat returnStat = new NPCStat();

        if ((dic == null) || (dic.Count == 0) || (!dic.ContainsKey(chapter)) || (!dic[chapter].ContainsKey(stage)))
        {
            return returnStat;
        }

        // 여러 Wave가 나옴으로 모두 가져온 다음 이름으로 필터 했을 때 살아남은 하나의 몹의 스텟을 출력함!
        List<NPCStat> npcStatList = dic[chapter][stage];

        int maxNpcCount = npcStatList.Count;
        // Same first-substring match as the overload above.
        for (int index = 0; index < maxNpcCount; index++)
        {
            // NPC Name과 desc를 비교했을 때 같은 명칭을 가지고 있는 모든 NPC 모두 수집
            if (npcStatList[index].name.Contains(npcName))
            {
                // Return값은 하나의 NPC Stat 이기 때문에 여기에서 바로 리턴 하겠금 합시다! ㅋㅋㅋ
                return npcStatList[index];
            }
        }

        return returnStat;
    }

    #region 무한 모드 몬스터 스텟 추가
    /// <summary>
    /// Searches wave 1 of the Normal or Hard infinity table, choosing Hard when the difficulty is
    /// above 0, with the same first-substring rule. Both tables must hold wave 1, so both are
    /// loaded here. Null means a blank name, a missing wave or no match.
    /// </summary>
    public NPCStat? GetInfinityNPCStatFromInit(string npcName)
    {
        int chapter = 1;
        
        if (!UtilManager.StringNullCheck(npcName) &&
            this.InfinityNpcStatNormalDictionary.Count != 0 &&
            this.InfinityNpcStatNormalDictionary.ContainsKey(chapter) &&
            !UtilManager.StringNullCheck(npcName) &&
            this.InfinityNpcStatHardDictionary.Count != 0 &&
            this.InfinityNpcStatHardDictionary.ContainsKey(chapter))
        {
            if (UnitySingleton<DataManager>.instance.GETInfinityDifficulty > 0)
            {
                List<NPCStat> npcStatList = this.InfinityNpcStatHardDictionary[chapter];
                
                int maxNpcCount = npcStatList.Count;
                for (int index = 0; index < maxNpcCount; index++)
                {
                    if (npcStatList[index].name.Contains(npcName))
                    {
                        return npcStatList[index];
                    }
                }
            }
            else
            {
                List<NPCStat> npcStatList = this.InfinityNpcStatNormalDictionary[chapter];
                
                int maxNpcCount = npcStatList.Count;
                for (int index = 0; index < maxNpcCount; index++)
                {
                    if (npcStatList[index].name.Contains(npcName))
                    {
                        return npcStatList[index];
                    }
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Same search for a given wave; both tables must contain that wave before either is searched.
    /// </summary>
    public NPCStat? GetInfinityNPCStat(int npcChapter, string npcName)
    {
        int chapter = npcChapter;

        if (!UtilManager.StringNullCheck(npcName) &&
            this.InfinityNpcStatNormalDictionary.Count != 0 &&
            this.InfinityNpcStatNormalDictionary.ContainsKey(chapter) &&
            !UtilManager.StringNullCheck(npcName) &&
            this.InfinityNpcStatHardDictionary.Count != 0 &&
            this.InfinityNpcStatHardDictionary.ContainsKey(chapter))
        {
            if (UnitySingleton<DataManager>.instance.GETInfinityDifficulty > 0)
            {
                List<NPCStat> npcStatList = this.InfinityNpcStatHardDictionary[chapter];

                int maxNpcCount = npcStatList.Count;
                for (int index = 0; index < maxNpcCount; index++)
                {
                    if (npcStatList[index].name.Contains(npcName))
                    {
                        return npcStatList[index];
                    }
                }
            }
            else
            {
                List<NPCStat> npcStatList = this.InfinityNpcStatNormalDictionary[chapter];

                int maxNpcCount = npcStatList.Count;
                for (int index = 0; index < maxNpcCount; index++)
                {
                    if (npcStatList[index].name.Contains(npcName))
                    {
                        return npcStatList[index];
                    }
                }
            }
        }

        return null;
    }
    #endregion 무한 모드 몬스터 스텟 추가

    /// <summary>
    /// 보스 스텟을 얻음
    /// </summary>
    /// <returns></returns>
    public NPCStat GETBossStat()
    {
        // Reads the current chapter and stage. Without a boss row for the stage it falls back: a
        // stage below Common.MaxChapterHalf reads Common.MaxStageHalf, any other reads
        // Common.MaxStage. A missing chapter or fallback row lands in the catch and returns a
        // default stat.
        try
        {
            DataManager dm = UnitySingleton<DataManager>.instance;
            int stage = dm.Stage;
            Dictionary<int, NPCStat> chapter = this.GETBossTable[dm.Chapter];
            if (chapter.ContainsKey(stage))
            {
                return chapter[stage];
            }
            else
            {
                if (stage < Common.MaxChapterHalf)
                {
                    stage = Common.MaxStageHalf;
                }
                else
                {
                    stage = Common.MaxStage;
                }

                return chapter[stage];
            }
        }
        catch
        {
            return new NPCStat();
        }
    }

    public NPCStat GETBossStat(int chapter, int stage)
    {
        // Exact chapter and stage only, with no fallback; missing rows give a default stat.
        try
        {
            Dictionary<int, NPCStat> c = this.GETBossTable[chapter];

            return c[stage];
        }
        catch
        {
            return new NPCStat();
        }
    }

    // 스테이지에서 보스의 이름을 가져옵니다.
    // 만약 현재 스테이지가 1~5라면 1~5의 보스중 하나의 네임을 가져옵니다.
    public string GETBossName()
    {
        // Uses the current chapter and stage.
        DataManager dm = UnitySingleton<DataManager>.instance;
        return this.GETBossName(dm.Chapter, dm.Stage);
    }

    // 스테이지에서 보스의 이름을 가져옵니다.
    // 만약 현재 스테이지가 1~5라면 1~5의 보스중 하나의 네임을 가져옵니다.
    public string GETBossName(int chapter, int stage)
    {
        // Scans from stage upward to Common.MaxStage and returns the first boss found. Example:
        // with bosses at stages 5 and 10, stage 3 gives stage 5's boss and stage 6 gives stage
        // 10's. Empty when none is found or the chapter is missing.
        try
        {
            Dictionary<int, NPCStat> c = this.GETBossTable[chapter];

            for (int index = stage; index <= Common.MaxStage; index++)
            {
                if (c.ContainsKey(index))
                {
                    NPCStat stat = c[index];
                    return stat.name;
                }
            }
            
            return string.Empty;
        }
        catch
        {
            return string.Empty;
        }
    }

    // 현재 챕터 현재 스테이지의 보스 이름을 가옵니다
    public string GetCurrentBossName()
    {
        // Exact current chapter and stage; an empty string when either is missing.
        try
        {
            DataManager dm = UnitySingleton<DataManager>.instance;
            NPCStat stat = this.GETBossTable[dm.Chapter][dm.Stage];
            return stat.name;
        }
        catch
        {
            return string.Empty;
        }
    }

    // 캐릭터 이름을 넣으면 측정 후 부합하는 캐릭터에 스텟 정보를 리턴함
    public PCStat GETPCInfo(string findCharacterName, int level)
    {
        PCStat returnStat = new PCStat();

        // 프리팹과 이름을 맞추기 위한 강제 조치
        if (findCharacterName.Length > 3)
        {
            // For names longer than three characters every occurrence of the third character is
            // replaced by its lowercase form, not only the one at index 2: "ABCDC" becomes
            // "ABcDc".
            findCharacterName = findCharacterName.Replace(findCharacterName[2], findCharacterName.ToLower()[2]);
        }

        // Default stat for an unknown name; an unknown level also falls through to it below.
        if ((this.GETPCTable == null) || (this.GETPCTable.Count == 0) || !this.GETPCTable.ContainsKey(findCharacterName))
        {
            return returnStat;
        }

        if (this.GETPCTable[findCharacterName].ContainsKey(level))
        {
            return this.GETPCTable[findCharacterName][level];
        }

        return returnStat;
    }

    public PCStat GETPCInfo(PlayerCharacterType charType, int level)
    {
        // The character type is turned into a name through PlayerAccountManager before the lookup.
        string check = Singleton<PlayerAccountManager>.instance.SelectSpriteName(charType);
        return GETPCInfo(check, level);
    }

    /// <summary>
    /// Sum of exp and nextExp for the level. Example: exp 120 and nextExp 80 give 200.
    /// </summary>
    public int GETPCCumulativeExp(PlayerCharacterType charType, int level)
    {
        string check = Singleton<PlayerAccountManager>.instance.SelectSpriteName(charType);
        PCStat json = GETPCInfo(check, level);
        int returnExp = json.exp + json.nextExp;

        return returnExp;
    }

    /// <summary>
    /// Same sum, with the name found from a character ID.
    /// </summary>
    public int GETPCCumulativeExp(string charID, int level)
    {
        string check = Singleton<PlayerAccountManager>.instance.SelectIDName(charID);
        PCStat json = GETPCInfo(check, level);
        int returnExp = json.exp + json.nextExp;

        return returnExp;
    }

    /// <summary>
    /// nextExp alone, returned as a float.
    /// </summary>
    public float GETPCNextExp(string charID, int level)
    {
        string check = Singleton<PlayerAccountManager>.instance.SelectIDName(charID);
        PCStat json = GETPCInfo(check, level);
        return (float)json.nextExp;
    }

    // 한 파일에 저장함으로, 유저 캐릭터명을 제거해주어야함.
    private void SetPCTable()
    {
        if (this.mPcStatTable == null)
        {
            this.mPcStatTable = new Dictionary<string, Dictionary<int, PCStat>>();
        }

        if (this.mPcStatTable.Count <= 0)
        {
            this.mPcStatTable.Clear();

            // TableName Extracting
            XmlNodeList pcNode = XMLReader.LoadXMLSelectNode(TablePath.Table + "Table_PCStat", "rows/row");
            int pcCount = pcNode.Count;

            // Default = 캐릭터 생성에 사용됨.
            for (int index = 0; index < pcCount; index++)
            {
                XmlNode node = pcNode[index];

                // Rows are grouped by Name and then keyed by Level; the first row per name and
                // level wins.
                string pcName = XMLReader.InnerText(node, "Name");

                if (!this.mPcStatTable.ContainsKey(pcName))
                {
                    this.mPcStatTable.Add(pcName, new Dictionary<int, PCStat>());
                }

                PCStat pcStat = new PCStat();

                int level = System.Convert.ToInt32(XMLReader.InnerText(node, "Level"));

                pcStat.level = level;
                pcStat.id = System.Convert.ToInt32(XMLReader.InnerText(node, "Id"));
                pcStat.health = System.Convert.ToInt32(XMLReader.InnerText(node, "Health"));
                pcStat.damage1 = System.Convert.ToInt32(XMLReader.InnerText(node, "Damage1"));
                pcStat.specialDamage = System.Convert.ToInt32(XMLReader.InnerText(node, "Special_Damage1"));
                pcStat.mana = System.Convert.ToInt32(XMLReader.InnerText(node, "Mana"));
                pcStat.BuyJewel = System.Convert.ToInt32(XMLReader.InnerText(node, "BuyJewel"));
                pcStat.LevelUpCoin = System.Convert.ToInt32(XMLReader.InnerText(node, "LevelUpCoin"));
                pcStat.AttackEffect = XMLReader.InnerText(node, "AttackEffect");
                pcStat.ChargeAttackEffect = XMLReader.InnerText(node, "Charge");
                pcStat.exp = System.Convert.ToInt32(XMLReader.InnerText(node, "Exp"));
                pcStat.nextExp = System.Convert.ToInt32(XMLReader.InnerText(node, "NextExp"));

                if (!this.mPcStatTable[pcName].ContainsKey(level))
                {
                    this.mPcStatTable[pcName].Add(level, pcStat);
                }
            }
        }
    }
    #endregion NPC, BOSS, PC 스텟을 알려주는 테이블

    #region 펫 스텟을 알려주는 테이블

    /// <summary>
    /// Pet ID → stats; several IDs can share one pet_code at different levels.
    /// </summary>
    private Dictionary<int, PetStatInfo> petStatTable = new Dictionary<int, PetStatInfo>();

    public Dictionary<int, PetStatInfo> GETPetStatTable
    {
        get
        {
            // Loaded on first read while empty; GetPetInfo and the name getters read the field
            // directly.
            if (this.petStatTable == null)
            {
                this.petStatTable = new Dictionary<int, PetStatInfo>();
            }

            if (this.petStatTable.Count <= 0)
            {
                this.PetStatTableLoad();
            }

            return this.petStatTable;
        }
    }

    /// <summary>
    /// Reads Table_PetStat; a repeated Id makes Add throw.
    /// </summary>
    private void PetStatTableLoad()
    {
        if (this.petStatTable == null)
        {
            this.petStatTable = new Dictionary<int, PetStatInfo>();
        }

        if (this.petStatTable.Count <= 0)
        {
            this.petStatTable.Clear();

            XmlNodeList petStat = XMLReader.LoadXMLSelectNode(TablePath.Table + "Table_PetStat", "rows/row");

            for (int index = 0; index < petStat.Count; index++)
            {
                XmlNode node = petStat[index];

                PetStatInfo petstat = new PetStatInfo();
                petstat.PetCode = XMLReader.InnerText(node, "pet_code");
                petstat.attackDelay = System.Convert.ToInt32(XMLReader.InnerText(node, "AttackDelay"));
                petstat.ID = System.Convert.ToInt32(XMLReader.InnerText(node, "Id"));
                petstat.SpriteName = XMLReader.InnerText(node, "Name");
                petstat.NameKr = XMLReader.InnerText(node, "inGameNameKorean");
                petstat.NameEn = XMLReader.InnerText(node, "inGameNameEnglish");
                petstat.Health = System.Convert.ToInt32(XMLReader.InnerText(node, "Health"));
                petstat.Mana = System.Convert.ToInt32(XMLReader.InnerText(node, "Mana"));
                petstat.Damage1 = System.Convert.ToInt32(XMLReader.InnerText(node, "Damage1"));
                petstat.Critical = System.Convert.ToInt32(XMLReader.InnerText(node, "Critical"));
                petstat.NormalAttack = System.Convert.ToInt32(XMLReader.InnerText(node, "NormalAttack"));
                petstat.SpecialAttack = System.Convert.ToInt32(XMLReader.InnerText(node, "SpecialValue"));
                petstat.ManaStone = System.Convert.ToInt32(XMLReader.InnerText(node, "ManaStone"));
                petstat.LevelUpCoin = System.Convert.ToInt32(XMLReader.InnerText(node, "LevelUpCoin"));
                petstat.LevelUpProb = System.Convert.ToInt32(XMLReader.InnerText(node, "LevelUpProbability"));
                petstat.Level = System.Convert.ToInt32(XMLReader.InnerText(node, "Level"));
                petstat.IconName = XMLReader.InnerText(node, "IconName");
                petstat.Grade = XMLReader.InnerText(node, "Grade");
                petstat.GradeStar = XMLReader.InnerText(node, "GradeStar");

                // PetSkillReferenceText names the stat whose value fills {0} in the skill text, so
                // Damage1 = 15 and text "+{0}" give "+15". Any other value leaves both skill texts
                // unset.
                switch (XMLReader.InnerText(node, "PetSkillReferenceText"))
                {
                    case "Damage1":
                        petstat.InGameNameKr = string.Format(XMLReader.InnerText(node, "PetSkillTextHan"), petstat.Damage1);
                        petstat.InGameNameEn = string.Format(XMLReader.InnerText(node, "PetSkillTextEn"), petstat.Damage1);
                        break;

                    case "Critical":
                        petstat.InGameNameKr = string.Format(XMLReader.InnerText(node, "PetSkillTextHan"), petstat.Critical);
                        petstat.InGameNameEn = string.Format(XMLReader.InnerText(node, "PetSkillTextEn"), petstat.Critical);
                        break;

                    case "Health":
                        petstat.InGameNameKr = string.Format(XMLReader.InnerText(node, "PetSkillTextHan"), petstat.Health);
                        petstat.InGameNameEn = string.Format(XMLReader.InnerText(node, "PetSkillTextEn"), petstat.Health);
                        break;

                    case "Mana":
                        petstat.InGameNameKr = string.Format(XMLReader.InnerText(node, "PetSkillTextHan"), petstat.Mana);
                        petstat.InGameNameEn = string.Format(XMLReader.InnerText(node, "PetSkillTextEn"), petstat.Mana);
                        break;
                }

                this.petStatTable.Add(petstat.ID, petstat);
            }
        }
    }

    /// <summary>
    /// First row in enumeration order with the code and level, or a default row when none match.
    /// The field is read directly, so the table must already be loaded.
    /// </summary>
    public PetStatInfo GetPetInfo(string productCode, int level)
    {
        // 상품 이름과 레벨로 펫의 정보 찾기
        PetStatInfo returnData = new PetStatInfo();

        foreach (int petKey in petStatTable.Keys)
        {
            if (petStatTable[petKey].PetCode == productCode)
            {
                if (petStatTable[petKey].Level == level)
                {
                    returnData = petStatTable[petKey];
                    break;
                }
            }
        }

        return returnData;
    }

    /// <summary>
    /// Returns the Name column, stored as SpriteName, of the first row with the code, or an empty
    /// string.
    /// </summary>
    public string GetPetIcon(string productCode)
    {
        // 상품 이름과 레벨로 펫의 정보 찾기
        string petIcon = string.Empty;

        foreach (int petKey in petStatTable.Keys)
        {
            if (petStatTable[petKey].PetCode == productCode)
            {
                petIcon = petStatTable[petKey].SpriteName;
                break;
            }
        }

        petIcon = petIcon.Replace("\\n", "\n");

        return petIcon;
    }

    /// <summary>
    /// Name of the first row with the code in the current language; empty for no match or another
    /// language.
    /// </summary>
    public string GetPetName(string productCode)
    {
        // 상품 이름과 레벨로 펫의 정보 찾기
        string petName = string.Empty;

        switch (CountryController.instance.Language)
        {
            case CountryController.LanguageType.ENGLISH:
                foreach (int petKey in petStatTable.Keys)
                {
                    if (petStatTable[petKey].PetCode == productCode)
                    {
                        petName = petStatTable[petKey].NameEn;
                        break;
                    }
                }
                break;

            case CountryController.LanguageType.KOREAN:
                foreach (int petKey in petStatTable.Keys)
                {
                    if (petStatTable[petKey].PetCode == productCode)
                    {
                        petName = petStatTable[petKey].NameKr;
                        break;
                    }
                }
                break;
        }
        petName = petName.Replace("\\n", "\n");

        return petName;
    }

    /// <summary>
    /// Skill text for code and level, built at load time; empty for no match or another language.
    /// </summary>
    public string GetPetStatInfo(string productCode, int level)
    {
        // 상품 이름과 레벨로 펫의 정보 찾기
        string petInfo = string.Empty;

        switch (CountryController.instance.Language)
        {
            case CountryController.LanguageType.ENGLISH:
                foreach (int petKey in petStatTable.Keys)
                {
                    if (petStatTable[petKey].PetCode == productCode)
                    {
                        if (petStatTable[petKey].Level == level)
                        {
                            petInfo = petStatTable[petKey].InGameNameEn;
                            break;
                        }
                    }
                }
                break;

            case CountryController.LanguageType.KOREAN:
                foreach (int petKey in petStatTable.Keys)
                {
                    if (petStatTable[petKey].PetCode == productCode)
                    {
                        if (petStatTable[petKey].Level == level)
                        {
                            petInfo = petStatTable[petKey].InGameNameKr;
                            break;
                        }
                    }
                }
                break;
        }

        petInfo = petInfo.Replace("\\n", "\n");

        return petInfo;
    }

    #endregion 펫 스텟을 알려주는 테이블

    // 지금 보니까 왜 이랬는지 싶지만 Initial 될 때 (첫번째 터치 될 때 초기화 함)
    public void TableLoadFromIntro()
    {
        // Only the text table loads here. TutorialTableLoad, run from TableLoadFromTitle, turns
        // label IDs into text through GetText, so this must run first.
        this.TextTableLoad();
    }

    //여기에 IntroScene 말고 Title 씬 로드에서 다 하도록 하자 .!
    public void TableLoadFromTitle(System.Action callBack = null)
    {
        // Loads every remaining table in a fixed order. Each loader returns at once when its table
        // is already filled, so calling this again parses nothing, and tables already loaded on
        // demand are kept.
        this.GoogleAchievementTableLoad(); //구글 업적 테이블

        this.PetStatTableLoad(); // 펫 stat 테이블

        this.LoginBonusTextTableLoad(); // 로그인 보상 테이블
        
        this.QuestTableLoad(); // 퀘스트 테이블
        this.QuestTextTableLoad(); // 퀘스트 텍스트
        this.TodayQuestTableLoad(); // 오늘의 퀘스트

        this.GachaTableLoad(); // 가차 테이블
        this.MarketTableLoad(); // 상점 테이블
        this.StageTableLoad(); // 스테이지 테이블
        this.SkillTableLoad(); // 스킬 테이블
        this.TutorialTableLoad(); // 튜토리얼 테이블

        // Stat tables load here too, so later property reads find them filled.
        this.SetNPCTable(); // NPC 테이블
        this.SetBOSSTable(); // BOSS 테이블
        this.SetPCTable(); // PC(Player Character) 테이블

        this.EventDungeonStageTableLoad(); // 이벤트 던전

        # region Card 테이블        
        // 무기    
        this.WeaponTableLoad();
        this.WeaponMaterialLoad();
        this.WeaponProbabilityLoad();
        this.WeaponTextTableLoad();

        //방어구
        this.ArmorTableLoad();
        this.ArmorTxtTableLoad();
        this.ArmorMaterialLoad();
        this.ArmorProbabilityLoad();

        // 스킬 카드
        this.SkillCardTableLoad();
        this.SkillCardTxtTableLoad();
        this.SkillCardUpGradeTableLoad();
        #endregion Card 테이블        

        #region Stuff 테이블
        this.StuffTableLoad();
        this.StuffTxtTableLoad();
        #endregion Stuff 테이블

        #region 무한 모드 테이블
        this.InfinityRewardTableLoad(); // 무한 모드 보상 테이블
        this.EndingTableLoad(); // 무한 모드 엔딩 크레딧 테이블
        this.InfinityRankingRewardTableLoad();
        this.InfinityBonusTimeTableLoad();
        this.InfinityPoolInfoTableLoad();
        #endregion 무한 모드 테이블

        #region 컴보 테이블
        this.ComboAndKillCountTableLoad();
        #endregion 컴보 테이블

        #region 아이템 테이블
        this.ItemProbabilityTableLoad();
        this.BarricadeProbabilityTableLoad();
        this.SetBarricadeInfoTableLoad();
        this.SetBarricadeInfinityWarInfoTableLoad();
        this.ItemInfoLoad();
        #endregion 아이템 테이블

        #region 보스 대화문 테이블 호출
        this.BossDialogTableLoad();
        #endregion 보스 대화문 테이블 호출

        // The callback runs synchronously after all loads finish; a loader that throws ends the
        // chain before it is reached.
        if (callBack != null)
        {
            callBack();
            callBack = null;
        }
    }
}
