using UnityEngine;
using LANVAREX;

/// <summary>
/// The player character: its body and weapon sprites, its hits (a short invincible spell after
/// each), the horse booster run and the end of the run (death or the victory walk).
/// </summary>
public class PCBehavior : CharacterBehavior
{
	public class PCWeapon
	{
		public string[] HitSound = { "Cut01", "Cut02", "Cut03" };
	}

	public PCWeapon weapon = new PCWeapon();
	public float invincibleTime = 1f;
	public float horseTimeScale = 1.5f;

	bool isActionSwitch = true;
	bool isDamagedSwitch = false;
	bool isHorseEvent = false;
	int currentPlaySoundIndex = 0;
	float groundPosY;

	public Vector3 Position { get { return transform.position; } }
	public bool SetIsActionSwitch { set { isActionSwitch = value; } }
	public bool GETIsDamagedSwitch { get { return isDamagedSwitch; } }
	public bool GETIsHorseEvent { get { return isHorseEvent; } }
	public int GETCurrentPlaySoundIndex { set { currentPlaySoundIndex = value; } }
	public bool isGrounded { get { return transform.position.y <= groundPosY + 0.01f; } }

	Transform WeaponTransform
	{
		get
		{
			Transform weaponTransform = transform.Find("Weapon");
			return weaponTransform != null ? weaponTransform : transform;
		}
	}
	public tk2dSprite GETWeaponSprite { get { return WeaponTransform.GetComponent<tk2dSprite>(); } }
	public tk2dSpriteAnimator GETWeaponAnimator { get { return WeaponTransform.GetComponent<tk2dSpriteAnimator>(); } }

	void Start()
	{
		groundPosY = transform.position.y;
		if (GETStatInfo.GetMaxHealth == 0)
		{
			PCStat stat = Singleton<PlayerAccountManager>.instance.GetPlayerAllStatus;
			object boxed = stat;
			if (boxed != null)
			{
				GETStatInfo.SetStat(stat.health, stat.mana, stat.damage1);
			}
		}
	}

	protected override void PlayActionAnimation(string clipName)
	{
		TK2DHelper.PlayOnlyPCAnimation(gameObject, clipName);
	}

	public void PlayRunAnimation()
	{
		Action(isHorseEvent ? CharacterAction.ACTION_HORSERUN : CharacterAction.ACTION_RUN);
	}

	public void AttackSound()
	{
		UnitySingleton<AudioManager>.instance.PlaySound(string.Format("Attack{0:D2}", currentPlaySoundIndex));
	}

	#region Damage
	/// <summary>
	/// Sent by name by monsters and boss weapons. No hit lands during the invincible spell.
	/// </summary>
	public override void TakeDamaged(int damage)
	{
		if (isDamagedSwitch || DieConfirm())
		{
			return;
		}
		base.TakeDamaged(damage);
		ShowDamageTexture();
		if (!DieConfirm())
		{
			StartInvincible();
		}
	}

	/// <summary>
	/// Sets health (at most its maximum) and starts the invincible spell.
	/// </summary>
	public void TakeDamagedRwap(int setHealth)
	{
		GETStatInfo.health = Mathf.Min(setHealth, GETStatInfo.GetMaxHealth);
		StartInvincible();
	}

	void StartInvincible()
	{
		isDamagedSwitch = true;
		CancelInvoke("EndInvincible");
		Invoke("EndInvincible", invincibleTime);
	}

	void EndInvincible()
	{
		isDamagedSwitch = false;
	}

	/// <summary>
	/// Flashes the body red for a tenth of a second.
	/// </summary>
	public void ShowDamageTexture()
	{
		if (GETSprite != null)
		{
			GETSprite.color = Color.red;
			CancelInvoke("HideDamageTexture");
			Invoke("HideDamageTexture", 0.1f);
		}
	}

	void HideDamageTexture()
	{
		GETSprite.color = Color.white;
	}

	protected override void DieEventStart()
	{
		isActionSwitch = false;
		Action(CharacterAction.ACTION_DIE);
		UnitySingleton<InGamePlayManager>.instance.GameEnd(false);
	}

	/// <summary>
	/// Back to life with full health (the red bird pet); the resurrection is counted.
	/// </summary>
	public void ExternalCallResurrection()
	{
		GETStatInfo.SetBaseHealth();
		UnitySingleton<InGamePlayManager>.instance.GETResullectionCounter++;
		isActionSwitch = true;
		StartInvincible();
		PlayRunAnimation();
	}
	#endregion

	#region Horse / Victory
	/// <summary>
	/// Sent by name when the horse booster starts: the player rides and the game runs faster.
	/// </summary>
	void BeginHorseEvent()
	{
		isHorseEvent = true;
		Action(CharacterAction.ACTION_HORSERUN);
		UnitySingleton<AudioManager>.instance.PlaySound("HorseHoofSound", true, 0);
		ExternalCallHorseSpeedControll(true);
	}

	/// <summary>
	/// On gives the horse speed; off takes the speed-up back without leaving a pause.
	/// </summary>
	public void ExternalCallHorseSpeedControll(bool isSpeedUp)
	{
		Time.timeScale = isSpeedUp ? horseTimeScale : Mathf.Min(Time.timeScale, 1f);
	}

	public void GameClearVictoryEvent()
	{
		isActionSwitch = false;
		Action(CharacterAction.ACTION_IDLE);
		UnitySingleton<InGamePlayManager>.instance.GameEnd(true);
	}
	#endregion
}
