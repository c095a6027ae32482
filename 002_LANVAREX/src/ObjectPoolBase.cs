using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Singleton pool of prefab copies keyed by prefab name. GetBreaksObject hands out a free copy
/// (making one when all are out), ActiveObject puts it in play, and hidden items
/// (ActiveObject false) or, with a StartPosX set, items more than StartPosX left of the origin go
/// back to the pool.
/// </summary>
public class ObjectPoolBase<T> : UnitySingleton<T> where T : ObjectPoolBase<T>
{
    protected float StartPosX = 0f;
    protected int defaultPoolCount = 1;
    protected bool m_isForwardRemove = false;
    protected bool isParentMove = false;

    protected List<PoolItem> ActvieList = new List<PoolItem>();
    protected Dictionary<string, List<PoolItem>> Pool = new Dictionary<string, List<PoolItem>>();
    protected List<Vector3> PosPool = new List<Vector3>();
    private Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

    private Transform PoolRoot
    {
        get { return ((Component)this).transform; }
    }

    public virtual void BeginReset()
    {
        if (ActvieList == null) ActvieList = new List<PoolItem>();
        if (Pool == null) Pool = new Dictionary<string, List<PoolItem>>();
        if (PosPool == null) PosPool = new List<Vector3>();
    }

    public virtual void EndReset()
    {
        for (int i = 0; i < ActvieList.Count; i++)
        {
            if (ActvieList[i] != null)
                ResourceManager.HidePoolItem(ActvieList[i].gameObject);
        }
    }

    /// <summary>
    /// Loads every prefab in the Resources folder path (or the prefab at path) and makes count copies
    /// of each (a negative count means defaultPoolCount).
    /// </summary>
    protected void CreatePool(string path, int count)
    {
        Object[] loaded = Resources.LoadAll(path);
        for (int i = 0; i < loaded.Length; i++)
        {
            GameObject prefab = loaded[i] as GameObject;
            if (prefab == null)
                continue;
            prefabs[prefab.name] = prefab;
            for (int j = 0; j < (count < 0 ? defaultPoolCount : count); j++)
                CreateItem(prefab.name);
        }
    }

    private PoolItem CreateItem(string key)
    {
        GameObject prefab;
        if (!prefabs.TryGetValue(key, out prefab))
            return null;

        GameObject go = (GameObject)Object.Instantiate(prefab);
        go.name = key;
        go.transform.parent = PoolRoot;
        go.SetActive(false);

        PoolItem item = go.GetComponent<PoolItem>();
        if (item == null)
            item = go.AddComponent<PoolItem>();
        if (!Pool.ContainsKey(key))
            Pool.Add(key, new List<PoolItem>());
        Pool[key].Add(item);
        return item;
    }

    /// <summary>
    /// Keeps the local positions of the children of a placed layout, where its objects start.
    /// </summary>
    protected void GetCreatePosition(Transform layout)
    {
        for (int i = 0; i < layout.childCount; i++)
            PosPool.Add(layout.GetChild(i).localPosition);
    }

    public PoolItem GetBreaksObject(string key)
    {
        List<PoolItem> items;
        if (Pool.TryGetValue(key, out items))
        {
            for (int i = 0; i < items.Count; i++)
            {
                if (items[i] != null && !items[i].ActiveObject)
                    return items[i];
            }
        }
        return CreateItem(key);
    }

    public virtual void ActiveObject(PoolItem item, Vector3 pos)
    {
        if (item == null)
            return;

        item.transform.parent = isParentMove ? PoolRoot : null;
        item.transform.position = pos;
        item.ActiveObject = true;
        item.gameObject.SetActive(true);
        if (!ActvieList.Contains(item))
            ActvieList.Add(item);
    }

    protected virtual void InActiveObjectCheck()
    {
        for (int i = ActvieList.Count - 1; i >= 0; i--)
        {
            PoolItem item = ActvieList[i];
            if (item != null && item.ActiveObject && StartPosX > 0f && item.transform.position.x < -StartPosX)
                ResourceManager.HidePoolItem(item.gameObject);
            if (item == null || !item.ActiveObject)
                ActvieList.RemoveAt(i);
        }
    }

    void LateUpdate()
    {
        InActiveObjectCheck();
    }

    public void AllAnimationStop()
    {
        SetAnimationPlay(false);
    }

    public void AllAnimationStart()
    {
        SetAnimationPlay(true);
    }

    private void SetAnimationPlay(bool play)
    {
        for (int i = 0; i < ActvieList.Count; i++)
        {
            if (ActvieList[i] == null)
                continue;
            tk2dSpriteAnimator[] animators = ActvieList[i].GetComponentsInChildren<tk2dSpriteAnimator>();
            for (int j = 0; j < animators.Length; j++)
            {
                if (play)
                    animators[j].Resume();
                else
                    animators[j].Pause();
            }
        }
    }
}
