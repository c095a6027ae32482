using System.Collections;
using UnityEngine;
using LANVAREX;

/// <summary>
/// Loads a run: the tk2d camera (made once and kept, as the game scene kept it), the player
/// character of the mode's hero into the PC group, the stage's field (its map objects and the end
/// flag) into the map group, then the monster, barricade and item pools and the run's quests; the
/// world waits until the run starts its flow. Then the state machine moves on to the game.
/// </summary>
public class ResourcesLoad : UnitySingleton<ResourcesLoad>
{
	public void ResourcesLoadAll()
	{
		StopAllCoroutines();
		StartCoroutine(LoadAll());
	}

	IEnumerator LoadAll()
	{
		if (UnitySingleton<InGamePlayManager>.instance.GETTK2DCamera == null)
		{
			GameObject camera = Instantiate(Resources.Load(TK2DResourcesPath.MapPath + "GameCamera")) as GameObject;
			camera.name = "GameCamera";
			DontDestroyOnLoad(camera);
		}
		UnitySingleton<UtilManager>.instance.GameBackGroundFlowStop(true);

		PlayerAccountManager account = Singleton<PlayerAccountManager>.instance;
		DataManager data = UnitySingleton<DataManager>.instance;
		PlayerCharacterType hero = data.GETGameMode == GameMode.Experience ? account.ExperienceSelectChar : account.selectChar;
		GameObject prefab = Resources.Load(TK2DResourcesPath.CharacterPCPath + hero) as GameObject;
		if (prefab != null)
		{
			GameObject pc = Instantiate(prefab) as GameObject;
			pc.name = hero.ToString();
			pc.transform.parent = Singleton<Groups>.instance.GETPCGroup.transform;
		}
		else
		{
			Debug.LogError("Player character not found : " + hero);
		}

		if (data.GETGameMode == GameMode.Normal)
		{
			GameObject field = Resources.Load(string.Format("{0}Stage{1}_{2}_Field", TK2DResourcesPath.FieldsInfoForStagesPath, data.Chapter, data.Stage)) as GameObject;
			if (field != null)
			{
				(Instantiate(field) as GameObject).transform.parent = Singleton<Groups>.instance.GETMapGroup.transform;
			}
		}
		yield return null;

		UnitySingleton<InGamePlayManager>.instance.GETGameResult = GameResult.None;
		// The pools fill themselves when they start.
		MonoBehaviour[] pools = { UnitySingleton<MonsterMananger>.instance, UnitySingleton<BarricadeManager>.instance, UnitySingleton<ItemManager>.instance };
		yield return null;

		Singleton<QuestManager>.instance.Initialization();
		UnitySingleton<UIStateManager>.instance.ActionEvent(UIStateManager.UI_ACTION.ACTION_NEXT);
	}
}
