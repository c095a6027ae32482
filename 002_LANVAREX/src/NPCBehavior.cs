using UnityEngine;
using LANVAREX;

/// <summary>
/// A monster of the stage, with its stats from the stage's NPC table by its name. It comes with the
/// flow (its group moves); once it reaches strikeRange in front of the player it holds there and
/// strikes every strikeDelay seconds with its first damage. The player's weapon hits it. On death it
/// adds its score and experience to the run, counts toward the rush count (twice with the rush
/// booster), drops its gold and silver coins, and goes back to its pool a second later.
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
		stat = UnitySingleton<DataManager>.instance.GETNPCForStage(name);
		GETStatInfo.SetStat(stat.health, 0, stat.damage != null ? stat.damage[0] : 0);
		nextStrikeTime = 0f;
		Action(CharacterAction.ACTION_RUN);
	}

	void Update()
	{
		InGamePlayManager manager = UnitySingleton<InGamePlayManager>.instance;
		PCBehavior player = manager.GetPlayer;
		if (DieConfirm() || player == null || player.DieConfirm() || manager.GETIsSuperAttackState || manager.GETIsPlayerFlagEvent)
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

	/// <summary>
	/// The player's weapon (a "Weapon" collider on the weapon layer) hits for the player's attack.
	/// </summary>
	void OnTriggerEnter2D(Collider2D other)
	{
		PCBehavior player = UnitySingleton<InGamePlayManager>.instance.GetPlayer;
		if (player == null || DieConfirm() || !other.gameObject.name.Contains("Weapon") || other.gameObject.layer != LayerNumber.PCWeapoLayer)
		{
			return;
		}
		UnitySingleton<AudioManager>.instance.PlaySound(player.weapon.HitSound[MathHelper.GetProbability(0, 2)]);
		TakeDamaged(player.GETAttackDamage);
	}

	protected override void DieEventStart()
	{
		base.DieEventStart();
		InGamePlayManager manager = UnitySingleton<InGamePlayManager>.instance;
		manager.RushCount += 1 + manager.GETThumBoosterRushCountX2;
		manager.Score = stat.score;
		manager.GETKillExp += stat.exp;

		NPCItemController items = GetComponent<NPCItemController>();
		if (items != null)
		{
			ItemManager itemManager = UnitySingleton<ItemManager>.instance;
			itemManager.GetItem(items, "Item_GCoin", transform.position, true, MathHelper.GetProbability(stat.gCoinL, stat.gCoinH));
			itemManager.GetItem(items, "Item_SCoin", transform.position, true, MathHelper.GetProbability(stat.sCoinL, stat.sCoinH));
		}
		Invoke("Disappear", 1f);
	}

	void Disappear()
	{
		ResourceManager.HidePoolItem(gameObject);
	}
}
