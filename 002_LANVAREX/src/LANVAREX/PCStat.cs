/*
 * Holds a player's stats and their armour-effect figures. The operators add or take away a weapon,
 * armour or skill card row, and GetValue reads attack, health or SP by PAPCStatType index.
 */
namespace LANVAREX
{
	public struct PCStat
	{
		public int level;
		public int id;
		public int health;
		public int damage1;
		public int specialDamage;
		public int mana;
		public int Critical;
		public int BuyJewel;
		public int LevelUpCoin;
		public int exp;
		public int nextExp;
		public string AttackEffect;
		public string ChargeAttackEffect;

		public float RecoverySP;
		public float EnemyReceiveDecreaseDamagePercent;
		public float BossGiveAddDamagePercent;
		public float BossReceiveDecreaseDamagePercent;
		public float HurdleReceiveDecreaseDamagePercent;
		public float BarricadeReceiveDecreaseDamagePercent;

		// Resets the armour-effect figures to "no effect" before the equipment is applied.
		public void Init()
		{
			RecoverySP = 0f;
			EnemyReceiveDecreaseDamagePercent = 1f;
			BossGiveAddDamagePercent = 1f;
			BossReceiveDecreaseDamagePercent = 1f;
			HurdleReceiveDecreaseDamagePercent = 1f;
			BarricadeReceiveDecreaseDamagePercent = 1f;
		}

		// Index as PAPCStatType: attack, health, SP.
		public int GetValue(int index)
		{
			switch ((PAPCStatType)index)
			{
			case PAPCStatType.ATTACK:
				return damage1;
			case PAPCStatType.HP:
				return health;
			case PAPCStatType.SP:
				return mana;
			}
			// Any other index, such as 3 or -1, gives 0.
			return 0;
		}

		/// <summary>
		/// The struct comes in by value, so only its copy changes and is returned; the caller keeps
		/// the old stats until it assigns the result, as in stat = stat + weapon.
		/// </summary>
		public static PCStat operator +(PCStat stat, TableWeapon weapon)
		{
			stat.health += weapon.health;
			stat.mana += weapon.mana;
			stat.Critical += weapon.chritical;
			stat.damage1 += weapon.damage1;
			stat.specialDamage += weapon.special_Damage1;
			return stat;
		}

		/// <summary>
		/// Takes back exactly the five values that + adds, so swapping weapons is stat - old + new.
		/// </summary>
		public static PCStat operator -(PCStat stat, TableWeapon weapon)
		{
			stat.health -= weapon.health;
			stat.mana -= weapon.mana;
			stat.Critical -= weapon.chritical;
			stat.damage1 -= weapon.damage1;
			stat.specialDamage -= weapon.special_Damage1;
			return stat;
		}

		/// <summary>
		/// Armour changes only health, mana and the first damage, never critical or special damage.
		/// </summary>
		public static PCStat operator +(PCStat stat, TableArmor armor)
		{
			stat.health += armor.health;
			stat.mana += armor.mana;
			stat.damage1 += armor.damage1;
			return stat;
		}

		public static PCStat operator -(PCStat stat, TableArmor armor)
		{
			stat.health -= armor.health;
			stat.mana -= armor.mana;
			stat.damage1 -= armor.damage1;
			return stat;
		}

		/// <summary>
		/// A skill card adds health, mana, critical and the first damage, but no special damage.
		/// </summary>
		public static PCStat operator +(PCStat stat, TableSkillCard card)
		{
			stat.health += card.health;
			stat.mana += card.mana;
			stat.Critical += card.critical;
			stat.damage1 += card.damage1;
			return stat;
		}
	}
}
