using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LANVAREX;

/// <summary>
/// The player character: its body and weapon sprites, its attacks (the normal combo, the skills and
/// the super attack), its hits (a short invincible spell after each), the horse booster run and the
/// end of the run (death, with the red bird's revival first, or the victory walk). The weapon's
/// collider is on while an attack clip plays.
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
	/// <summary>A tap within this many seconds of the last attack goes on with the combo.</summary>
	public float comboTime = 1f;
	/// <summary>How far in front of the player a skill's damage effect shows.</summary>
	public float skillEffectDistance = 3f;

	bool isActionSwitch = true;
	bool isDamagedSwitch = false;
	bool isHorseEvent = false;
	int currentPlaySoundIndex = 0;
	float groundPosY;
	int comboStep = 0;
	float lastAttackTime = -100f;
	int comboHits = 0;
	float lastHitTime = -100f;
	int specialDamage;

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

	/// <summary>
	/// A normal hit's damage: the attack, doubled by the attack booster or the x2 item.
	/// </summary>
	public int GETAttackDamage { get { return GETStatInfo.GetAttack * AttackX2; } }

	int AttackX2
	{
		get
		{
			InGamePlayManager manager = UnitySingleton<InGamePlayManager>.instance;
			return manager.GETThumBoosterAttackX2 || manager.GETSkillAttackX2 ? 2 : 1;
		}
	}

	bool IsActionPossible
	{
		get
		{
			InGamePlayManager manager = UnitySingleton<InGamePlayManager>.instance;
			return isActionSwitch && !DieConfirm() && manager.GETAllGameStateRun && !manager.GETIsSuperAttackState && !manager.GETIsPlayerFlagEvent;
		}
	}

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
				specialDamage = stat.specialDamage;
			}
		}
		SetWeapon(false);
		CommandManager commands = Singleton<CommandManager>.instance;
		commands.Add(Common.PCStartSuperAttackEffectCommandString, new PanelCommand(args => { SuperAttackEffect(); return true; }));
		commands.Add(Common.PCSuperAttackCommandString, new PanelCommand(args => { SuperAttackHit(); return true; }));
	}

	void OnDestroy()
	{
		Singleton<CommandManager>.instance.Remove(Common.PCStartSuperAttackEffectCommandString);
		Singleton<CommandManager>.instance.Remove(Common.PCSuperAttackCommandString);
	}

	/// <summary>
	/// Each clip starts the weapon afresh: on for an attack clip (so each attack hits anew), off otherwise.
	/// </summary>
	protected override void PlayActionAnimation(string clipName)
	{
		SetWeapon(false);
		SetWeapon(clipName.Contains("ATTACK"));
		TK2DHelper.PlayOnlyPCAnimation(gameObject, clipName);
	}

	void SetWeapon(bool isOn)
	{
		Collider2D weaponCollider = WeaponTransform.GetComponent<Collider2D>();
		if (weaponCollider != null)
		{
			weaponCollider.enabled = isOn;
		}
	}

	public void PlayRunAnimation()
	{
		Action(isHorseEvent ? CharacterAction.ACTION_HORSERUN : CharacterAction.ACTION_RUN);
	}

	public void AttackSound()
	{
		UnitySingleton<AudioManager>.instance.PlaySound(string.Format("Attack{0:D2}", currentPlaySoundIndex));
	}

	#region Attack
	/// <summary>
	/// A tap on the game's touch area: the next of ATTACK1 to ATTACK3 while taps come within comboTime,
	/// else ATTACK1; back to the run when its clip ends.
	/// </summary>
	public void NormalAttack()
	{
		if (!IsActionPossible)
		{
			return;
		}
		comboStep = Time.time - lastAttackTime <= comboTime && comboStep < 3 ? comboStep + 1 : 1;
		lastAttackTime = Time.time;
		currentPlaySoundIndex = comboStep - 1;
		AttackSound();
		Action(CharacterAction.ACTION_ATTACK1 + (comboStep - 1), ActionComplete);
	}

	void ActionComplete(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip)
	{
		if (!DieConfirm() && isActionSwitch)
		{
			PlayRunAnimation();
		}
	}

	/// <summary>
	/// A weapon hit that lands: the hits in a row, each within comboTime of the last, go to the stage's
	/// combo goal.
	/// </summary>
	public void ComboHit()
	{
		comboHits = Time.time - lastHitTime <= comboTime ? comboHits + 1 : 1;
		lastHitTime = Time.time;
		Singleton<QuestManager>.instance.QuestSuccessCheck(Quest_Type.MAXCombo, comboHits);
	}

	/// <summary>
	/// Sent by name (the flag's scene): the combo starts again and the weapon is off.
	/// </summary>
	void ResetAttack()
	{
		comboStep = 0;
		lastAttackTime = -100f;
		SetWeapon(false);
	}

	/// <summary>
	/// A skill button (Skill_N uses the hero's skill N): when it is ready and the mana is there, the
	/// skill's SP is spent, its cooldown starts and its damage effect shows in front of the player,
	/// hurting what it touches by the attack times the skill's damage.
	/// </summary>
	public void SkillAttack(UISkillAttackButton button)
	{
		if (!IsActionPossible || !button.IsAvailable())
		{
			return;
		}
		DataManager data = UnitySingleton<DataManager>.instance;
		List<SkillInfo> skills = data.GetSkillInfoList(data.GETGameMode == GameMode.Experience ? Singleton<PlayerAccountManager>.instance.ExperienceSelectChar : Singleton<PlayerAccountManager>.instance.selectChar);
		string[] nameParts = button.name.Split('_');
		int slot = System.Convert.ToInt32(nameParts[nameParts.Length - 1]);
		if (skills == null || slot < 1 || slot > skills.Count || GETStatInfo.GetMANA < skills[slot - 1].UseSP)
		{
			return;
		}
		SkillInfo skill = skills[slot - 1];
		GETStatInfo.GetMANA -= skill.UseSP;
		button.CoolDownEventStart();
		ResetAttack();
		Action(CharacterAction.ACTION_SKILLATTACK, ActionComplete);

		InGamePlayManager manager = UnitySingleton<InGamePlayManager>.instance;
		EffectDamageBase effect = UnitySingleton<EffectManager>.instance.ShowDamageEffect(skill.DamageEffect, Position + Vector3.right * skillEffectDistance);
		if (effect != null)
		{
			effect.SetDamage((int)(GETStatInfo.GetAttack * skill.DamageMultiply) * AttackX2);
			StartCoroutine(HideLater(effect.gameObject, 0.5f));
		}
		if (skill.CameraShake && manager.GETCamera != null)
		{
			NGUIShakeObject shake = manager.GETCamera.GetComponent<NGUIShakeObject>();
			(shake != null ? shake : manager.GETCamera.gameObject.AddComponent<NGUIShakeObject>()).ShakeObject(CameraShakeType.Vertical, false, null);
		}
	}

	IEnumerator HideLater(GameObject effect, float delay)
	{
		yield return new WaitForSeconds(delay);
		effect.SetActive(false);
	}

	/// <summary>
	/// The super attack button: when its cooldown allows, the cooldown starts and the cut-in shows;
	/// the cut-in runs the two super attack commands below.
	/// </summary>
	public void SuperAttack()
	{
		CommandManager commands = Singleton<CommandManager>.instance;
		if (!IsActionPossible || !commands.Excute(UISuperAttackButton.mStringAvailable))
		{
			return;
		}
		commands.Excute(UISuperAttackButton.mStringActiveAttack);
		UnitySingleton<UIManager>.instance.ShowPanel(UI_PANEL.SUPERATTACK_PANEL, false);
	}

	void SuperAttackEffect()
	{
		ResetAttack();
		Action(CharacterAction.ACTION_SUPERATTACK);
	}

	/// <summary>
	/// The cut-in's end: every monster in play and the boss take the special damage, the frozen
	/// animations go on, and the player runs again.
	/// </summary>
	void SuperAttackHit()
	{
		InGamePlayManager manager = UnitySingleton<InGamePlayManager>.instance;
		foreach (PoolItem monster in UnitySingleton<MonsterMananger>.instance.GetActiveMonsterList().ToArray())
		{
			if (monster != null && monster.gameObject.activeInHierarchy)
			{
				UtilManager.CallFunctionFromTarget(monster.gameObject, "TakeDamaged", specialDamage);
			}
		}
		if (manager.GETBoss)
		{
			UtilManager.CallFunctionFromTarget(manager.GETBoss, "TakeDamaged", specialDamage);
			UtilManager.CallFunctionFromTarget(manager.GETBoss, "receiveSuperAttack", Color.white);
		}
		UnitySingleton<MonsterMananger>.instance.AllAnimationStart();
		if (UnitySingleton<DataManager>.instance.GETGameMode != GameMode.Infinity)
		{
			UnitySingleton<BarricadeManager>.instance.AllAnimationStart();
		}
		UnitySingleton<ItemManager>.instance.AllAnimationStart();
		manager.GETIsSuperAttackState = false;
		if (!DieConfirm() && isActionSwitch)
		{
			PlayRunAnimation();
		}
	}
	#endregion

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
		TakeDamagedSound();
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

	/// <summary>
	/// Sent by name on each hit (poison too): the hero's hurt voice.
	/// </summary>
	void TakeDamagedSound()
	{
		UnitySingleton<AudioManager>.instance.PlaySound(string.Format("{0}_Damaged", name));
	}

	/// <summary>
	/// A death: the red bird, when it is out and has not yet revived the player, revives; else the
	/// resurrection booster, when it was chosen and not yet used, revives at once; else the run is lost.
	/// </summary>
	protected override void DieEventStart()
	{
		isActionSwitch = false;
		Action(CharacterAction.ACTION_DIE);
		GameObject pet = UnitySingleton<InGamePlayManager>.instance.GETPet;
		PetRedBirdBehavior redBird = pet != null ? pet.GetComponent<PetRedBirdBehavior>() : null;
		if (redBird != null && redBird.GETIsResurrectionPossible)
		{
			// The run stands still while the player is down: the monsters not yet beaten are still
			// there when the bird revives him.
			UnitySingleton<UtilManager>.instance.GameBackGroundFlowStop(true);
			redBird.StartPlayerResurrection();
			return;
		}
		if (UnitySingleton<InGamePlayManager>.instance.GETTIshumBoosterResurrection)
		{
			UnitySingleton<InGamePlayManager>.instance.GETTIshumBoosterResurrection = false;
			ExternalCallResurrection();
			return;
		}
		UnitySingleton<InGamePlayManager>.instance.GameEnd(false);
	}

	/// <summary>
	/// Back to life with full health (the red bird pet, the resurrection booster), running on; the resurrection is counted.
	/// </summary>
	public void ExternalCallResurrection()
	{
		GETStatInfo.SetBaseHealth();
		UnitySingleton<InGamePlayManager>.instance.GETResullectionCounter++;
		isActionSwitch = true;
		StartInvincible();
		PlayRunAnimation();
		UnitySingleton<UtilManager>.instance.GameBackGroundFlowStart(true);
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
	/// Sent by name when the magnet booster starts: the magnet's aura (the effect "Magnet") goes with
	/// the player while ItemMagnetEvent draws the items in.
	/// </summary>
	void ExternalMagnetEventStart()
	{
		GameObject magnet = UnitySingleton<EffectManager>.instance.ShowEffect("Magnet", Position);
		if (magnet != null)
		{
			magnet.transform.parent = transform;
		}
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
