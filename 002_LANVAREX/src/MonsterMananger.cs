using System.Collections.Generic;
using UnityEngine;
using LANVAREX;

/// <summary>
/// Pool of the stage's monsters, from the mode's folder. A normal or guerrilla stage's Monster
/// layout (ResourcesLoad.StageLayout) places them: one monster at each child's position, named
/// after the child (up to a space, so "Rusher (2)" is a Rusher). An infinity run's waves come by WaveOut, a boss's summons by name. Monsters in play
/// are children of the NPC group, which moves with the stage's flow.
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
		DataManager dataManager = UnitySingleton<DataManager>.instance;
		switch (dataManager.GETGameMode)
		{
			case GameMode.Guerrilla:
				CreatePool(TK2DResourcesPath.GuerrillaCharacterNpcForStagesPath, -1);
				break;
			case GameMode.Boss:
				CreatePool(TK2DResourcesPath.BossCharacterNpcForStagesPath, -1);
				break;
			default:
				CreatePool(TK2DResourcesPath.CharacterNpcForStagesPath, -1);
				break;
		}

		GameObject group = Singleton<Groups>.instance.GETNPCGroup;
		if (group.GetComponent<FlowScroll>() == null)
		{
			group.AddComponent<FlowScroll>();
		}

		GameObject layout = ResourcesLoad.StageLayout(TK2DResourcesPath.MonstersInfoForStagesPath, "Monster");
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

	/// <summary>
	/// An infinity wave: one monster of each prefab path (under Character/NPC/), spacing units apart
	/// from startX on the ground.
	/// </summary>
	public void WaveOut(List<string> prefabPaths, float startX, float spacing)
	{
		for (int i = 0; i < prefabPaths.Count; i++)
		{
			CreatePool(TK2DResourcesPath.CharacterNPCPath + prefabPaths[i], 0);
			ActiveObject(GetBreaksObject(System.IO.Path.GetFileName(prefabPaths[i])), new Vector3(startX + spacing * i, 0f, 0f));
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
