using UnityEngine;

/// <summary>
/// An effect that hurts what it touches (a thrown axe, a pet's breath) by the damage it was given.
/// </summary>
public class EffectDamageBase : MonoBehaviour
{
	public int damage;

	public void SetDamage(int value)
	{
		damage = value;
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		UtilManager.CallFunctionFromTarget(other.gameObject, "TakeDamaged", damage);
	}
}
