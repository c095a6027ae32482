using System.Collections.Generic;
using UnityEngine;
using LANVAREX;

/// <summary>
/// The state of one run: who plays (player, its stats and weapon, pet, boss), the run's counters
/// (score, money, kill exp, rush count), the booster flags set at the start, and its end: GameEnd
/// sets the result and moves the state machine on to the result screen.
/// </summary>
public class InGamePlayManager : UnitySingleton<InGamePlayManager>
{
	/// <summary>
	/// The in-game camera: half the visible width or height, measured from the camera's position.
	/// </summary>
	public class InGameCamera : MonoBehaviour
	{
		public float GETHalfLineLengthForResolution(CameraResolutionDir dir)
		{
			float halfHeight = GetComponent<Camera>().orthographicSize;
			if (dir == CameraResolutionDir.Dir_X)
			{
				return base.transform.position.x + halfHeight * Screen.width / Screen.height;
			}
			return base.transform.position.y + halfHeight;
		}
	}

	public float resultDelay = 2f;
	/// <summary>How long the warning shows before a boss stage's boss comes.</summary>
	public float bossWarningTime = 3f;

	PCBehavior player;
	CharacterStatInfo playerInfo;
	BossBehavior bossBehavior;
	UIMainGamePanel mainGamePanel;
	List<ThumBoosterType> thumBoosterList = new List<ThumBoosterType>();
	int score;
	int money;
	bool isGameEnd = false;
	bool allGameStateRun;
	bool isRunStarted;

	public PCBehavior GetPlayer
	{
		get
		{
			if (player == null)
			{
				player = FindObjectOfType(typeof(PCBehavior)) as PCBehavior;
				if (player != null)
				{
					GETPlayerStartPos = player.transform.position;
				}
			}
			return player;
		}
	}

	/// <summary>
	/// The player's stats; null after a run is left until the player is found again.
	/// </summary>
	public CharacterStatInfo GetPlayerInfo
	{
		get
		{
			if (playerInfo == null && GetPlayer != null)
			{
				playerInfo = GetPlayer.GETStatInfo;
			}
			return playerInfo;
		}
		set { playerInfo = value; }
	}

	public PCBehavior.PCWeapon GetPlayerWeapon { get { return GetPlayer != null ? GetPlayer.weapon : null; } }
	public Vector3 GETPlayerStartPos { get; private set; }

	public GameObject GETPet
	{
		get
		{
			PetBehavior pet = FindObjectOfType(typeof(PetBehavior)) as PetBehavior;
			return pet != null ? pet.gameObject : null;
		}
	}

	public BossBehavior GETBossBehavior
	{
		get
		{
			if (bossBehavior == null)
			{
				bossBehavior = FindObjectOfType(typeof(BossBehavior)) as BossBehavior;
			}
			return bossBehavior;
		}
	}

	public GameObject GETBoss { get { return GETBossBehavior != null ? GETBossBehavior.gameObject : null; } }

	public tk2dCamera GETTK2DCamera { get { return FindObjectOfType(typeof(tk2dCamera)) as tk2dCamera; } }

	public InGameCamera GETCamera
	{
		get
		{
			tk2dCamera camera = GETTK2DCamera;
			if (camera == null)
			{
				return null;
			}
			InGameCamera inGameCamera = camera.GetComponent<InGameCamera>();
			return inGameCamera != null ? inGameCamera : camera.gameObject.AddComponent<InGameCamera>();
		}
	}

	public UIMainGamePanel GETMainGamePanel
	{
		get
		{
			if (mainGamePanel == null)
			{
				mainGamePanel = FindObjectOfType(typeof(UIMainGamePanel)) as UIMainGamePanel;
			}
			return mainGamePanel;
		}
	}

	/// <summary>
	/// The stage played: the event dungeon's chosen stage in its modes, none in the infinity mode,
	/// else the current chapter and stage.
	/// </summary>
	public StageInfo GETCurrentStageInfo
	{
		get
		{
			DataManager data = UnitySingleton<DataManager>.instance;
			switch (data.GETGameMode)
			{
				case GameMode.Guerrilla: return data.GetStageInfo(data.GETGuerillaDungeonChapter, data.GETGuerillaDungeonStage).GetValueOrDefault();
				case GameMode.Boss: return data.GetStageInfo(data.GETBossDungeonChapter, data.GETBossDungeonStage).GetValueOrDefault();
				case GameMode.Infinity: return new StageInfo();
				default: return data.CurrentStageInfo().GetValueOrDefault();
			}
		}
	}

	/// <summary>
	/// A tutorial run: a chapter 0 stage played while the tutorial is not all cleared (it shows the tutorial
	/// panel and ends in the Tutorial result). Chapter 0 played again after the tutorial is a normal run
	/// that shows the stage's in-game tutorial pages.
	/// </summary>
	public bool GETIsTutorial
	{
		get
		{
			return UnitySingleton<DataManager>.instance.Chapter == 0
				&& CustomPlayerPrefs.GetIntData(TutorialKey.TutorialAllClear) == (int)TutorialAllClear.ONGOING;
		}
	}

	public GameResult GETGameResult { get; set; }

	/// <summary>
	/// True while the run goes on. Its first start (the map name's end) brings out the used pet and,
	/// on a boss stage, the warning and then the stage's boss.
	/// </summary>
	public bool GETAllGameStateRun
	{
		get { return allGameStateRun; }
		set
		{
			allGameStateRun = value;
			if (value && !isRunStarted)
			{
				isRunStarted = true;
				StartCoroutine(PetOut());
				if (GETCurrentStageInfo.MapType == StageSelectType.BOSS_MAP)
				{
					UIWarningPanel.ShowWarningPanel(bossWarningTime, BossOut);
				}
			}
		}
	}
	public bool GETIsSuperAttackState { get; set; }
	public bool GETIsPlayerFlagEvent { get; set; }
	public bool GETGameClearEvent { get; set; }
	public bool GETIsAllGameSoundStop { get; set; }
	public int GETResullectionCounter { get; set; }
	public int GETCurrentInfinityWaveCount { get; set; }

	#region Boosters
	public List<ThumBoosterType> GETThumBoosterList { get { return thumBoosterList; } }
	public bool GETThumBoosterHorseEvent { get; set; }
	public bool GETThumBoosterAttackX2 { get; set; }
	public bool GETSkillAttackX2 { get; set; }
	public int GETThumBoosterRushCountX2 { get; set; }
	public bool GETIsThumBoosterMagnet { get; set; }
	public bool GETTIshumBoosterResurrection { get; set; }
	#endregion

	#region Score / Money
	public int GETKillExp { get; set; }
	public int RushCount { get; set; }
	public int GETInfinityScore { get; set; }

	/// <summary>
	/// Reading gives the run's total; setting adds the picked-up amount.
	/// </summary>
	public int Score
	{
		get { return score; }
		set { score += value; }
	}

	public int Money
	{
		get { return money; }
		set { money += value; }
	}

	public int GetScore() { return score; }
	public int GetMoney() { return money; }
	public void SetScore(int value) { score = value; }
	public void SetMoney(int value) { money = value; }

	public void ScoreMoneyReset()
	{
		score = 0;
		money = 0;
	}
	#endregion

	/// <summary>
	/// The used pet (TK2DResourcesPath.CharacterPath + "Pet/" + its pet id) comes out at its place and
	/// starts once its Start has run.
	/// </summary>
	System.Collections.IEnumerator PetOut()
	{
		NetworkPacketProtocol.CPetList used = UnitySingleton<NetworkTableHelper>.instance.GetUsedPet();
		GameObject prefab = used != null ? Resources.Load(TK2DResourcesPath.CharacterPath + "Pet/" + used.pet_id) as GameObject : null;
		if (prefab == null || GETPet != null)
		{
			yield break;
		}
		GameObject pet = Instantiate(prefab) as GameObject;
		pet.name = used.pet_id;
		yield return null;
		if (pet != null)
		{
			pet.GetComponent<PetBehavior>().Play();
		}
	}

	/// <summary>
	/// The stage's boss (TK2DResourcesPath.CharacterBOSSPath + the stage's Boss) comes in.
	/// </summary>
	void BossOut()
	{
		string bossName = GETCurrentStageInfo.boss;
		GameObject prefab = Resources.Load(TK2DResourcesPath.CharacterBOSSPath + bossName) as GameObject;
		if (prefab != null)
		{
			(Instantiate(prefab) as GameObject).name = bossName;
		}
	}

	#region Run end
	/// <summary>
	/// Ends the run once: a clear is a Victory (Tutorial in the tutorial), a death a Fail; an
	/// Infinity run always ends as EventDungeon. The result screen follows after resultDelay.
	/// </summary>
	public void GameEnd(bool isClear)
	{
		if (isGameEnd)
		{
			return;
		}
		isGameEnd = true;

		if (UnitySingleton<DataManager>.instance.GETGameMode == GameMode.Infinity)
		{
			GETGameResult = GameResult.EventDungeon;
		}
		else if (!isClear)
		{
			GETGameResult = GameResult.Fail;
		}
		else
		{
			GETGameResult = GETIsTutorial ? GameResult.Tutorial : GameResult.Victory;
		}
		UnitySingleton<UtilManager>.instance.GameBackGroundFlowStop(true);
		Invoke("ShowResult", resultDelay);
	}

	void ShowResult()
	{
		UnitySingleton<UIStateManager>.instance.ActionEvent(UIStateManager.UI_ACTION.ACTION_NEXT);
	}

	/// <summary>
	/// Leaves the run: the stage's objects are destroyed and the run's state cleared.
	/// </summary>
	public void ReleaseObjectFromMemory()
	{
		CancelInvoke("ShowResult");
		Groups groups = Singleton<Groups>.instance;
		Destroy(groups.GETPCGroup);
		Destroy(groups.GETNPCGroup);
		Destroy(groups.GETMapGroup);
		if (GETPet != null)
		{
			Destroy(GETPet);
		}
		if (GETBossBehavior != null)
		{
			Destroy(bossBehavior.gameObject);
		}
		// The stage's pools go too; the next run makes new ones.
		foreach (System.Type pool in new System.Type[] { typeof(MonsterMananger), typeof(BarricadeManager), typeof(ItemManager) })
		{
			MonoBehaviour found = FindObjectOfType(pool) as MonoBehaviour;
			if (found != null)
			{
				Destroy(found.gameObject);
			}
		}

		player = null;
		playerInfo = null;
		bossBehavior = null;
		mainGamePanel = null;
		isGameEnd = false;
		isRunStarted = false;
		thumBoosterList.Clear();
		GETThumBoosterHorseEvent = false;
		GETThumBoosterAttackX2 = false;
		GETSkillAttackX2 = false;
		GETThumBoosterRushCountX2 = 0;
		GETIsThumBoosterMagnet = false;
		GETTIshumBoosterResurrection = false;
		GETIsSuperAttackState = false;
		GETIsPlayerFlagEvent = false;
		GETGameClearEvent = false;
		GETAllGameStateRun = false;
		GETResullectionCounter = 0;
		GETCurrentInfinityWaveCount = 0;
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
	}
	#endregion
}
