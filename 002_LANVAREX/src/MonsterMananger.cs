using System.Collections.Generic;
using UnityEngine;
using LANVAREX;

/// <summary>
/// Pool of the stage's monsters. In a normal stage the layout Stage{chapter}_{stage}_Monster
/// places them: one monster (named after its child) at each child's position.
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
				ActiveObject(GetBreaksObject(place.name), place.localPosition);
			}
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
