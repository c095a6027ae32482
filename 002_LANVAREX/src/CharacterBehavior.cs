using System;
using System.Collections.Generic;
using UnityEngine;
using LANVAREX;

/// <summary>
/// Base of every fighting character: its stats, sprite, animator and damage display, and the
/// action/state machine. Each action leads to the state of the same name (ACTION_X to STATE_X).
/// </summary>
public class CharacterBehavior : MonoBehaviour
{
	public FSM.FSM<CharacterAction, CharacterState, CharacterBehavior> FSM;
	protected List<CharacterState> playerStates = new List<CharacterState>();
	protected List<CharacterAction> playerActions = new List<CharacterAction>();
	protected CharacterState currentState = CharacterState.STATE_IDLE;

	CharacterStatInfo mStatInfo;
	public CharacterStatInfo GETStatInfo
	{
		get
		{
			if (mStatInfo == null)
			{
				mStatInfo = GetComponent<CharacterStatInfo>();
				if (mStatInfo == null)
				{
					mStatInfo = gameObject.AddComponent<CharacterStatInfo>();
				}
			}
			return mStatInfo;
		}
	}

	public tk2dSprite GETSprite { get { return GetComponent<tk2dSprite>(); } }
	public tk2dSpriteAnimator GETAnimator { get { return GetComponent<tk2dSpriteAnimator>(); } }
	public DisplayDamaged GetDisplayDamaged { get { return GetComponent<DisplayDamaged>(); } }
	public CharacterState GETCurrentState { get { return currentState; } }

	public virtual bool DieConfirm()
	{
		return GETStatInfo.IsDie;
	}

	protected CharacterStateRoot RootCharacterState(CharacterStateRoot state)
	{
		state.character = this;
		state.enabled = false;
		return state;
	}

	protected void RegisterState(CharacterState[] newStates, CharacterAction[] newActions)
	{
		for (int i = 0; i < newStates.Length; i++)
		{
			for (int j = 0; j < newActions.Length; j++)
			{
				FSM.RegistEvent(newStates[i], newActions[j], newStates[j]);
			}
		}
	}

	/// <summary>
	/// The callbacks replace the animator's earlier ones. The clip named after the action plays
	/// (ACTION_RUN plays "RUN"), and an action with a registered state also changes the FSM's state.
	/// </summary>
	public void Action(CharacterAction newAction, Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip> animationComplete = null, Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip, int> animationTrigger = null)
	{
		if (GETAnimator != null)
		{
			GETAnimator.AnimationCompleted = animationComplete;
			GETAnimator.AnimationEventTriggered = animationTrigger;
		}

		string name = newAction.ToString().Substring("ACTION_".Length);
		currentState = (CharacterState)Enum.Parse(typeof(CharacterState), "STATE_" + name);

		PlayActionAnimation(name);
		if (FSM != null && playerActions.Contains(newAction))
		{
			FSM.ChangeState(newAction);
		}
	}

	protected virtual void PlayActionAnimation(string clipName)
	{
		TK2DHelper.PlayAnimation(gameObject, clipName);
	}

	/// <summary>
	/// A trigger contact of a monster or a boss: the player's weapon (a "Weapon" collider on the
	/// weapon layer) hits for the player's attack, and counts toward the player's combo.
	/// </summary>
	protected void PlayerWeaponHit(Collider2D other)
	{
		PCBehavior player = UnitySingleton<InGamePlayManager>.instance.GetPlayer;
		if (player == null || DieConfirm() || !other.gameObject.name.Contains("Weapon") || other.gameObject.layer != LayerNumber.PCWeapoLayer)
		{
			return;
		}
		UnitySingleton<AudioManager>.instance.PlaySound(player.weapon.HitSound[MathHelper.GetProbability(0, 2)]);
		player.ComboHit();
		TakeDamaged(player.GETAttackDamage);
	}

	/// <summary>
	/// A fallen monster's or boss's drop: count items named key at pos, through its NPCItemController
	/// (none without one).
	/// </summary>
	protected void DropItems(string key, Vector3 pos, int count)
	{
		NPCItemController items = GetComponent<NPCItemController>();
		if (items != null)
		{
			UnitySingleton<ItemManager>.instance.GetItem(items, key, pos, true, count);
		}
	}

	/// <summary>
	/// Hit by a pet or an effect (sent by name).
	/// </summary>
	public virtual void EffectAttackDamaged(int damage)
	{
		TakeDamaged(damage);
	}

	/// <summary>
	/// Sent by name: takes health and shows the number; at 0 health the character dies.
	/// </summary>
	public virtual void TakeDamaged(int damage)
	{
		if (DieConfirm())
		{
			return;
		}
		GETStatInfo.Damage(damage);
		if (GetDisplayDamaged != null && GetDisplayDamaged.GetText != null)
		{
			GetDisplayDamaged.GetText.Add(-damage, Color.red, 0.5f, default(Color), default(Color));
		}
		if (DieConfirm())
		{
			DieEventStart();
		}
	}

	protected virtual void DieEventStart()
	{
		Action(CharacterAction.ACTION_DIE);
	}
}
