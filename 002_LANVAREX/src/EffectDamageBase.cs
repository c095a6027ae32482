using UnityEngine;
using LANVAREX;

/// <summary>
/// An effect that hurts what it touches (a thrown axe, a pet's breath) by the damage it was given:
/// a boss's effect (hitPlayer, set in its prefab) only the player's body, the player's and the pets'
/// effects only the others (monsters and the boss).
/// </summary>
public class EffectDamageBase : MonoBehaviour
{
	public int damage;
	public bool hitPlayer;

	public void SetDamage(int value)
	{
		damage = value;
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if ((other.gameObject.layer == LayerNumber.PCBodyLayer) == hitPlayer)
		{
			UtilManager.CallFunctionFromTarget(other.gameObject, "TakeDamaged", damage);
		}
	}
}
