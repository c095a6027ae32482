using System.Collections.Generic;
using UnityEngine;
using LANVAREX;

/// <summary>
/// Pool of the stage's monsters. In a normal stage the layout Stage{chapter}_{stage}_Monster
/// places them: one monster at each child's position, named after the child (up to a space, so
/// "Rusher (2)" is a Rusher). Monsters in play are children of the NPC group, which moves with the
/// stage's flow.
/// </summary>
public class MonsterMananger : ObjectPoolBase<MonsterMananger>
{
	protected override void Init()
	{
		base.Init();
		BeginReset();
	}

	public override void BeginReset()
	{
		base.BeginReset();
		StartPosX = 20;
		defaultPoolCount = 5;
		CreatePool(TK2DResourcesPath.CharacterNpcForStagesPath, -1);

		GameObject group = Singleton<Groups>.instance.GETNPCGroup;
		if (group.GetComponent<FlowScroll>() == null)
		{
			group.AddComponent<FlowScroll>();
		}

		DataManager dataManager = UnitySingleton<DataManager>.instance;
		if (dataManager.GETGameMode != GameMode.Normal)
		{
			return;
		}
		GameObject layout = Resources.Load(string.Format("{0}Stage{1}_{2}_Monster", TK2DResourcesPath.MonstersInfoForStagesPath, dataManager.Chapter, dataManager.Stage)) as GameObject;
		if (layout != null)
		{
			GetCreatePosition(layout.transform);
			foreach (Transform place in layout.transform)
			{
				ActiveObject(GetBreaksObject(place.name.Split(' ')[0]), place.localPosition);
			}
		}
	}

	public override void ActiveObject(PoolItem item, Vector3 pos)
	{
		base.ActiveObject(item, pos);
		if (item != null)
		{
			item.transform.parent = Singleton<Groups>.instance.GETNPCGroup.transform;
		}
	}

	public List<PoolItem> GetActiveMonsterList()
	{
		return ActvieList;
	}

	/// <summary>
	/// The number of monster places in the stage.
	/// </summary>
	public int PosPoolCount { get { return PosPool.Count; } }
}
