using UnityEngine;

/// <summary>
/// The weapon (a child) of a boss. Reaching the player hurts the player by the boss's attack,
/// unless the player is in a super attack; SuccessTriggerCollision is what a boss adds to the hit.
/// </summary>
public class BossWeaponBehavior : MonoBehaviour
{
	public void TriggerCollision()
	{
		PCBehavior player = UnitySingleton<InGamePlayManager>.instance.GetPlayer;
		if (player != null && !player.DieConfirm())
		{
			if (SuperAttackShadowConfirm())
			{
				BossBehavior boss = GetComponentInParent<BossBehavior>();
				UtilManager.CallFunctionFromTarget(player.gameObject, "TakeDamaged", boss != null ? boss.GETStatInfo.GetAttack : 0);
			}
			SuccessTriggerCollision();
		}
	}

	protected virtual void SuccessTriggerCollision()
	{
	}

	/// <summary>
	/// False while the player's super attack runs: then the player cannot be hit.
	/// </summary>
	protected bool SuperAttackShadowConfirm()
	{
		return !UnitySingleton<InGamePlayManager>.instance.GETIsSuperAttackState;
	}
}
