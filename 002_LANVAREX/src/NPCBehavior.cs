using UnityEngine;
using LANVAREX;

/// <summary>
/// A monster of the stage, with its stats by its name from the mode's NPC table (the stage's, the
/// event dungeon's chosen stage, or the infinity wave's). It comes with the flow (its group moves);
/// once it reaches strikeRange in front of the player it holds there and, while the run goes on,
/// strikes every strikeDelay seconds with its first damage. The player's weapon hits it. On death
/// it adds its score and experience to the run, counts toward the rush count (twice with the rush
/// booster) and the stage's kill goal, drops its gold and silver coins, and goes back to its pool a
/// second later; in an infinity run it also gives its time.
/// </summary>
public class NPCBehavior : CharacterBehavior
{
	public float strikeRange = 1.5f;
	public float strikeDelay = 1f;

	NPCStat stat;
	float nextStrikeTime;

	public float PositionX { get { return transform.position.x; } }

	void OnEnable()
	{
		DataManager data = UnitySingleton<DataManager>.instance;
		switch (data.GETGameMode)
		{
			case GameMode.Guerrilla:
				stat = data.GETNPCForStage(name, data.GETGuerillaDungeonChapter, data.GETGuerillaDungeonStage);
				break;
			case GameMode.Boss:
				stat = data.GETNPCForStage(name, data.GETBossDungeonChapter, data.GETBossDungeonStage);
				break;
			case GameMode.Infinity:
				stat = data.GetInfinityNPCStat(UnitySingleton<InfinityManager>.instance.GETTableWave, name).GetValueOrDefault();
				break;
			default:
				stat = data.GETNPCForStage(name);
				break;
		}
		GETStatInfo.SetStat(stat.health, 0, stat.damage != null ? stat.damage[0] : 0);
		nextStrikeTime = 0f;
		Action(CharacterAction.ACTION_RUN);
	}

	void Update()
	{
		InGamePlayManager manager = UnitySingleton<InGamePlayManager>.instance;
		PCBehavior player = manager.GetPlayer;
		if (DieConfirm() || player == null || player.DieConfirm() || !manager.GETAllGameStateRun || manager.GETIsSuperAttackState || manager.GETIsPlayerFlagEvent)
		{
			return;
		}
		if (PositionX - player.Position.x > strikeRange)
		{
			return;
		}
		transform.position = new Vector3(player.Position.x + strikeRange, transform.position.y, transform.position.z);
		if (Time.time >= nextStrikeTime)
		{
			nextStrikeTime = Time.time + strikeDelay;
			Action(CharacterAction.ACTION_ATTACK1);
			UtilManager.CallFunctionFromTarget(player.gameObject, "TakeDamaged", GETStatInfo.GetAttack);
		}
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		PlayerWeaponHit(other);
	}

	protected override void DieEventStart()
	{
		base.DieEventStart();
		InGamePlayManager manager = UnitySingleton<InGamePlayManager>.instance;
		manager.RushCount += 1 + manager.GETThumBoosterRushCountX2;
		manager.Score = stat.score;
		manager.GETKillExp += stat.exp;
		Singleton<QuestManager>.instance.QuestSuccessCheck(Quest_Type.MonsterKill);
		if (UnitySingleton<DataManager>.instance.GETGameMode == GameMode.Infinity)
		{
			UnitySingleton<InfinityManager>.instance.Kill(stat.time);
		}

		DropItems("Item_GCoin", transform.position, MathHelper.GetProbability(stat.gCoinL, stat.gCoinH));
		DropItems("Item_SCoin", transform.position, MathHelper.GetProbability(stat.sCoinL, stat.sCoinH));
		Invoke("Disappear", 1f);
	}

	void Disappear()
	{
		ResourceManager.HidePoolItem(gameObject);
	}
}
