using System.Collections;
using UnityEngine;
using LANVAREX;

/// <summary>
/// Loads a run: the player character of the mode's hero into the PC group, then the monster,
/// barricade and item pools; then the state machine moves on to the game.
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
		PlayerAccountManager account = Singleton<PlayerAccountManager>.instance;
		PlayerCharacterType hero = UnitySingleton<DataManager>.instance.GETGameMode == GameMode.Experience ? account.ExperienceSelectChar : account.selectChar;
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
		yield return null;

		UnitySingleton<InGamePlayManager>.instance.GETGameResult = GameResult.None;
		// The pools fill themselves when they start.
		MonoBehaviour[] pools = { UnitySingleton<MonsterMananger>.instance, UnitySingleton<BarricadeManager>.instance, UnitySingleton<ItemManager>.instance };
		yield return null;

		UnitySingleton<UIStateManager>.instance.ActionEvent(UIStateManager.UI_ACTION.ACTION_NEXT);
	}
}
