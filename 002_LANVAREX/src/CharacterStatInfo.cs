using UnityEngine;

/// <summary>
/// Health, mana and attack of one character (player, NPC or boss). Health never drops below 0 and
/// recovery never passes the maximum.
/// </summary>
public class CharacterStatInfo : MonoBehaviour
{
	public int health;
	public int maxHealth;
	public int mana;
	public int maxMana;
	public int attack;

	public void SetStat(int maxHP, int maxSP, int attackValue)
	{
		maxHealth = maxHP;
		maxMana = maxSP;
		attack = attackValue;
		health = maxHP;
		mana = 0;
	}

	public int GetHealth { get { return health; } }
	public int GetMaxHealth { get { return maxHealth; } }
	public int GetMaxMana { get { return maxMana; } }
	public int GetAttack { get { return attack; } }

	public int GetMANA
	{
		get { return mana; }
		set { mana = Mathf.Clamp(value, 0, maxMana); }
	}

	public bool IsDie { get { return health <= 0; } }

	public void SetBaseHealth()
	{
		health = maxHealth;
	}

	public void Damage(int damage)
	{
		health = Mathf.Max(0, health - damage);
	}

	public void RecoveryHPInfo(int value)
	{
		health = Mathf.Min(maxHealth, health + value);
	}

	public void RecoverySPInfo(int value)
	{
		GetMANA = mana + value;
	}
}
