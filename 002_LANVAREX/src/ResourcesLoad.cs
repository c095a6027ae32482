using System.Collections;
using UnityEngine;
using LANVAREX;

/// <summary>
/// Loads a run: the tk2d camera (made once and kept, as the game scene kept it), the player
/// character of the mode's hero into the PC group, the stage's field (its map objects and the end
/// flag; a guerrilla stage's is GuerrillaStage{chapter}_{stage}_Field) into the map group, then the monster, barricade and item pools and the run's quests; the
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

		GameObject field = StageLayout(TK2DResourcesPath.FieldsInfoForStagesPath, "Field");
		if (field != null)
		{
			(Instantiate(field) as GameObject).transform.parent = Singleton<Groups>.instance.GETMapGroup.transform;
		}
		yield return null;

		UnitySingleton<InGamePlayManager>.instance.GETGameResult = GameResult.None;
		// The pools fill themselves when they start.
		MonoBehaviour[] pools = { UnitySingleton<MonsterMananger>.instance, UnitySingleton<BarricadeManager>.instance, UnitySingleton<ItemManager>.instance };
		yield return null;

		Singleton<QuestManager>.instance.Initialization();
		UnitySingleton<UIStateManager>.instance.ActionEvent(UIStateManager.UI_ACTION.ACTION_NEXT);
	}

	/// <summary>
	/// The stage's layout of a kind ("Field", "Monster"): a normal stage's Stage{chapter}_{stage}_{kind}
	/// in its folder, a guerrilla stage's GuerrillaStage{chapter}_{stage}_{kind}; none in the other
	/// modes.
	/// </summary>
	public static GameObject StageLayout(string stageFolder, string kind)
	{
		DataManager data = UnitySingleton<DataManager>.instance;
		switch (data.GETGameMode)
		{
			case GameMode.Normal:
				return Resources.Load(string.Format("{0}Stage{1}_{2}_{3}", stageFolder, data.Chapter, data.Stage, kind)) as GameObject;
			case GameMode.Guerrilla:
				return Resources.Load(string.Format("{0}{1}_{2}_{3}", TK2DResourcesPath.GuerrillaMapPath, data.GETGuerillaDungeonChapter, data.GETGuerillaDungeonStage, kind)) as GameObject;
			default:
				return null;
		}
	}
}
