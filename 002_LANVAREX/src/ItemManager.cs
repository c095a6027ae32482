/*
 * Manages pooled in-game pickup items: it builds the pool and launch velocities on reset, places a
 * stage's fixed items in Normal mode, spawns items for barricades, NPCs and supply points, and
 * applies the effect of a collected item. Barricade and NPC spawning is handed to the controller
 * components at the bottom, whose coroutines pull one pooled object per frame from the ItemManager
 * singleton, place it, optionally launch it with a random Force entry and show it. The
 * attack-doubling buff shares state with InGamePlayManager through two flags and one Invoke timer
 * that SetBaseValue ends. EndReset tears down children and every pool collection, and it also runs
 * on destroy.
 */
using UnityEngine;
using System.Collections;
using LANVAREX;

public class ItemManager : ObjectPoolBase<ItemManager> 
{
	/// <summary>
	/// Prefix joined to an item name to form a pool key, e.g. "Item_" + "Duck" gives "Item_Duck".
	/// </summary>
	private const string Item = "Item_";
    /// <summary>
    /// Launch velocities for spawned items, filled in BeginReset; the spawn code picks one of the
    /// first four entries at random.
    /// </summary>
    public Vector3[] Force;

	/// <summary>
	/// Aura effect shown while attack is doubled; it is parented to the player so it follows them.
	/// </summary>
	private GameObject attackX2Effect;

	protected override void Init() 
    {
		base.Init();
        // Init goes through BeginReset, so the first setup and later resets share one path.
        BeginReset();
	}

    public override void BeginReset()
    {
        base.BeginReset();

        StartPosX = 20;     // 화면의 폭 기준
        defaultPoolCount = 5;
        m_isForwardRemove = false;
        isParentMove = true;
		CreatePool(TK2DResourcesPath.ItemPath, -1);
        #region 아이템 AI 기본 속도
        // The array is rebuilt on every reset, so any value changed at runtime is lost on the next
        // BeginReset.
        Force = new Vector3[5];
        Force[0] = Vector3.one * 6f;
        Force[1] = new Vector3(1f, 8f, 0f);
        Force[2] = new Vector3(2f, 5f, 0f);
        Force[3] = new Vector3(3f, 3f, 0f);
        Force[4] = new Vector3(4f, 2f, 0f);
        #endregion


        // AddComponent runs on each BeginReset, so repeated resets add another FlowScroll each
        // time.
        gameObject.AddComponent<FlowScroll>();
        switch (UnitySingleton<DataManager>.instance.GETGameMode)
        {
            case GameMode.Infinity:
                break;

            // 일반보스
            case GameMode.Normal:
                FixedCreationItem();
                break;
        
        }
    }

    /// <summary>
    /// 정해진 아이템 생성
    /// </summary>
    private void FixedCreationItem()
    {
        DataManager dataManager = UnitySingleton<DataManager>.instance;

        // Chapter 0 skips fixed placement, and its items come only from barricades.
        if (dataManager.Chapter > 0)
        {
            GameObject g = UnitySingleton<ResourceManager>.instance.LoadPrefap(string.Format(TK2DResourcesPath.ItemInfoStagePath, dataManager.Chapter, dataManager.Stage));
            NGUITools.ParentAddChild(this.gameObject, g);

            if (g)
            {
                float stagePosX = g.transform.position.x;

                Transform parent = g.transform;
                int length = parent.childCount;

                for (int i = 0; i < length; i++)
                {
                    Transform child = parent.GetChild(i);
                    // Moves each child by the prefab's world x, keeps its local y and sets z to 0.
                    // Example: prefab at x 20, child at local (3, 1.5, 2) ends at (23, 1.5, 0).
                    child.transform.localPosition = Vector3.right * (child.transform.localPosition.x + stagePosX) + Vector3.up * child.transform.localPosition.y;

                    // Fixed items are registered as already active pooled objects, and the name of
                    // each one becomes a pool key. A list is created the first time a name
                    // appears, so children that share a name share one list.
                    PoolItem item = child.gameObject.AddComponent<PoolItem>();
                    item.ActiveObject = true;
                    ActvieList.Add(item);
                    if (!Pool.ContainsKey(item.name))
                    {
                        Pool.Add(item.name, new System.Collections.Generic.List<PoolItem>());
                    }

                    Pool[item.name].Add(item);
                }

                GetCreatePosition(g.transform);
            }
        }
    }

    public override void ActiveObject(PoolItem item, Vector3 key)
    {
        base.ActiveObject(item, key);
    }

	/// <summary>
	/// Always returns null: each branch ends in GetItemBarricade, which only starts the
	/// controller's coroutine, so the items appear over the following frames. A null itemInfo
	/// spawns nothing.
	/// </summary>
	public GameObject GetItemFromBarricade(BarricadeItemController itemController, InGameItemGetProbability itemInfo, GameObject go, Vector3 pos, bool isRig = true)
	{
	    if( itemInfo != null )
        {
            // 아이템 스타트 지점에서는 여러개의 아이템이 나오지 않도록
            string itemName = string.Empty;
            if (UnitySingleton<DataManager>.instance.Chapter == 0)
            {
                switch (itemInfo.miValue[1])
                {
                    case 7000013: // 랜덤 펫 종
                    case 7000014: // 랜덤 크리스탈 종
                    case 7000015: // 랜덤 우유
                        string[] randomItem = new string[]{"Mandoo", "Mandoos", "Chicken", "Duck", "Doragi", "Ginseng", "Drink", "AppleGreen", "AppleRed", "Pig", "Doll"};
                        int idx = MathHelper.GetProbability(0, randomItem.Length - 1);
                        itemName = randomItem[idx];
                        break;
                    default:
                        itemName = itemInfo.mName;
                        break;
                }
                // In chapter 0 exactly one item is spawned, whatever count miValue[2] holds.
                return GetItemBarricade(itemController, string.Format("{0}{1}", Item, itemName), pos, isRig, 1);
            }


            string keyName = string.Format("{0}{1}", Item, itemInfo.mName);
            // In other chapters miValue[2] sets how many items of this kind spawn.
            return GetItemBarricade(itemController, keyName, pos, isRig, itemInfo.miValue[2]);
        }

        return null;
	}

    /// <summary>
    /// Returns null at once; the controller spawns the items over frames, and only while its object
    /// is active.
    /// </summary>
    public GameObject GetItem(NPCItemController controller, string key, Vector3 pos, bool isRig = true, int count = 1)
    {
        controller.GetItemInfo(key, pos, isRig, count);

        return null;
    }

    /// <summary>
    /// 보급등에서의 아이템 생성
    /// </summary>
    /// <param name="key"></param>
    /// <param name="pos"></param>
    /// <param name="isRig"></param>
    /// <returns></returns>
    public GameObject GetItem(string key, Vector3 pos, bool isRig = true, int count = 1)
    {
        // When count is 1 the loop returns the item it spawned on its first pass. For any other
        // count, every item is spawned in this same frame and null is returned; a count of 0
        // spawns nothing.
        for (int i = 0; i < count; i++)
        {
            PoolItem obj = UnitySingleton<ItemManager>.instance.GetBreaksObject(key);

            UnitySingleton<ItemManager>.instance.ActiveObject(obj, pos);

            obj.transform.position = pos;

            //아이템이 일단 튕겨 나오게
            if (isRig && !UnitySingleton<InGamePlayManager>.instance.GETIsThumBoosterMagnet)
            {
                // Skipped while the magnet booster is on, so the item is not launched; gravity is
                // still set to 1 below.
                obj.rigidbody2D.velocity = UnitySingleton<ItemManager>.instance.Force[Random.Range(0, 4)];
            }

            obj.rigidbody2D.gravityScale = 1;

            obj.GetComponent<MapObjectInfo>().ShowObject();

            if (count == 1)
                return obj.gameObject;
        }

        return null;
    }

    public GameObject GetItemBarricade(BarricadeItemController controller, string key, Vector3 pos, bool isRig = true, int count = 1)
    {
        controller.GetBoxItemInfo(key, pos, isRig, count);

        return null;
    }

	/// <summary>
	/// 아이템을 먹었을때..
	/// </summary>
	public void AcquisitionItem(InGameItemType type, int iValue, Vector3 createEffectPos = new Vector3(), params object[] moreValue)
	{
        // func names the message sent to the effect, effectKey picks the effect, and mountChild
        // decides whether the effect follows the player.
        InGamePlayManager inGamePlayManager = UnitySingleton<InGamePlayManager>.instance;
        string func = null;
        string effectKey = null;
        func = null;
        bool mountChild = true;

		switch(type)
		{
			case InGameItemType.RecoveryHP:	// HP 증가
                inGamePlayManager.GetPlayerInfo.RecoveryHPInfo(iValue);
                func = "SetString";
                effectKey = "HPEffect";
				// Each HP pickup adds 1 to these quest counters, while money pickups below add the
				// amount picked up.
				Singleton<QuestManager>.instance.GlobalQueckCheck(24000007, 1);
                Singleton<QuestManager>.instance.GlobalQueckCheck(24000020, 1);
                Singleton<QuestManager>.instance.GlobalQueckCheck(24000033, 1);
				break;
			case InGameItemType.RecoverySP:	// SP 증가
                inGamePlayManager.GetPlayerInfo.RecoverySPInfo(iValue);
                func = "SetString";
                effectKey = "SPEffect";
				break;
			case InGameItemType.IncreaseMoney:	// 돈 증가
				// Collected money passes no func, so the Gold effect gets no message and is not
				// parented to the player.
				inGamePlayManager.Money = iValue;
				effectKey = "GoldEffect";
				Singleton<QuestManager>.instance.GlobalQueckCheck(24000006, iValue);
                Singleton<QuestManager>.instance.GlobalQueckCheck(24000019, iValue);
                Singleton<QuestManager>.instance.GlobalQueckCheck(24000032, iValue);
				break;
			case InGameItemType.IncreaseScore:	// 점수 증가
                inGamePlayManager.Score = iValue;
                // The score effect stays where it was shown in the world instead of moving with
                // the player.
                mountChild = false;
                func = "SetString";
                effectKey = "ScoreEffect";
				break;
			default:
				break;
		}

        // A zero position, which is the default argument, means the effect is shown at the
        // player's position.
        GameObject obj = UnitySingleton<EffectManager>.instance.ShowEffect(effectKey, createEffectPos == Vector3.zero ? inGamePlayManager.GetPlayer.Position : createEffectPos);
		// 'GoldEffect' 이펙트 오브젝트 삭제시 setActive(true) 되는 오브젝트가 있기 때문에 에러 발생
        if (obj && !UtilManager.StringNullCheck(func))
		{
            // With DontRequireReceiver, an effect that has no receiver for func does not raise an
            // error.
            obj.SendMessage(func, iValue, SendMessageOptions.DontRequireReceiver);

			if (mountChild)
            {
                obj.transform.parent = inGamePlayManager.GetPlayer.transform;
			}
		}
	}

	#region 아이템효과
	/// <summary>
	/// 공격력 2배
	/// </summary>
	public void AttackX2(bool isSkill, float setTime)
	{
		// The order matters: showing the effect can call SetBaseValue, which clears both flags, so
		// the flags must be set after it.
		SetAttackX2OnlyEffectShow();
        SetAttackX2Time(isSkill, setTime);
	}

	public void SetAttackX2OnlyEffectShow()
	{
		// An earlier aura is ended first, so its flags, its effect and the booster UI are reset
		// before a new aura starts. attackX2Effect is not cleared afterwards, so every call after
		// the first one does this.
		if (attackX2Effect != null)
		{
			SetBaseValue();
		}
		attackX2Effect = UnitySingleton<EffectManager>.instance.ShowEffect("Red_Aura", UnitySingleton<InGamePlayManager>.instance.GetPlayer.Position);
		if (attackX2Effect != null)
		{
			attackX2Effect.transform.parent = UnitySingleton<InGamePlayManager>.instance.GetPlayer.transform;
		}
	}

    public void SetAttackX2Time(bool isSkill, float setTime)
    {
        // Exactly one of the two flags ends up true, depending on whether a skill or a booster
        // item started the buff.
        if (isSkill)
        {
            UnitySingleton<InGamePlayManager>.instance.GETSkillAttackX2 = true;
            UnitySingleton<InGamePlayManager>.instance.GETThumBoosterAttackX2 = false;
        }
        else
        {
            UnitySingleton<InGamePlayManager>.instance.GETSkillAttackX2 = false;
            UnitySingleton<InGamePlayManager>.instance.GETThumBoosterAttackX2 = true;
        }

        // Restarts the timer so that a second pickup extends the buff. Example: a 10 s buff picked
        // up again 4 s later ends at 14 s, not 10 s.
        CancelInvoke("SetBaseValue");
        Invoke("SetBaseValue", setTime);
    }
	#endregion

    protected override void InActiveObjectCheck()
    {
        base.InActiveObjectCheck();
    }

    /// <summary>
    /// Called by name through Invoke, so renaming the method breaks the timer.
    /// </summary>
    private void SetBaseValue()
    {
        UnitySingleton<InGamePlayManager>.instance.GETSkillAttackX2 = false;
        UnitySingleton<InGamePlayManager>.instance.GETThumBoosterAttackX2 = false;
        UnitySingleton<EffectManager>.instance.HideEffect("Red_Aura");
        UnitySingleton<InGamePlayManager>.instance.GETMainGamePanel.BoosterItemDeActive("StageItem002");
    }

    public override void EndReset()
    {
        base.EndReset();
        if (transform != null && transform.childCount > 0)
        {
            // Destroy takes effect at the end of the frame, so childCount stays the same during
            // the loop and every child gets visited.
            for (int i = 0; i < transform.childCount; i++)
            {
                if (transform.GetChild(i) != null)
                    GameObject.Destroy(transform.GetChild(i).gameObject);
            }
        }

        if (Pool != null)
        {
            Pool.Clear();
        }
        if (PosPool != null)
        {
            PosPool.Clear();
        }
        if (ActvieList != null)
        {
            ActvieList.Clear();
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        // Runs EndReset after the base teardown, so the pool collections are emptied when the
        // manager is destroyed.
        EndReset();
    }
}

public class NPCItemController : MonoBehaviour
{
    void Start()
    {
    }

    public void GetItemInfo(string key, Vector3 pos, bool isRig = true, int count = 1)
    {
        // Unity cannot start a coroutine on an inactive object, so a call made while this object
        // is inactive spawns nothing.
        if (gameObject.activeSelf)
        {
            StartCoroutine(GetItem(key, pos, isRig, count));
        }
    }

    IEnumerator GetItem(string key, Vector3 pos, bool isRig = true, int count = 1)
    {
        if (gameObject.activeSelf)
        {
            PoolItem obj;
            int currentIndex = 0;
            while (currentIndex < count)
            {
                obj = UnitySingleton<ItemManager>.instance.GetBreaksObject(key);

                UnitySingleton<ItemManager>.instance.ActiveObject(obj, pos);

                obj.transform.position = pos;

                //아이템이 일단 튕겨 나오게
                if (isRig && !UnitySingleton<InGamePlayManager>.instance.GETIsThumBoosterMagnet)
                {
                    obj.rigidbody2D.velocity = UnitySingleton<ItemManager>.instance.Force[Random.Range(0, 4)];
                }

                obj.rigidbody2D.gravityScale = 1;

                obj.GetComponent<MapObjectInfo>().ShowObject();
                currentIndex++;

                // Spawns one item per frame. Example: a count of 3 takes three frames.
                yield return null;
            }
        }
        yield break;
    }
}

public class BarricadeItemController : MonoBehaviour
{
    void Start()
    {
    }

    public void GetBoxItemInfo(string key, Vector3 pos, bool isRig = true, int count = 1)
    {
        // Unlike the NPC controller, this one starts its coroutine without first checking that the
        // object is active.
        StartCoroutine(GetBoxItem(key, pos, isRig, count));
    }

    IEnumerator GetBoxItem(string key, Vector3 pos, bool isRig = true, int count = 1)
    {
        PoolItem obj;
        int currentIndex = 0;
        while (currentIndex < count)
        {
            obj = UnitySingleton<ItemManager>.instance.GetBreaksObject(key);
            UnitySingleton<ItemManager>.instance.ActiveObject(obj, pos);
            obj.transform.position = pos;

            //아이템이 일단 튕겨 나오게
            if (UnitySingleton<InGamePlayManager>.instance != null && isRig && !UnitySingleton<InGamePlayManager>.instance.GETIsThumBoosterMagnet)
            {
                obj.rigidbody2D.velocity = UnitySingleton<ItemManager>.instance.Force[Random.Range(0, 4)];
            }

            obj.rigidbody2D.gravityScale = 1;

            obj.GetComponent<MapObjectInfo>().ShowObject();
            currentIndex++;

            yield return null;
        }
        yield break;
    }
}
