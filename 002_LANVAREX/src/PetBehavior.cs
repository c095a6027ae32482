/*
 * Drives a companion pet that bobs in place, attacks nearby enemies and flies back to a fixed
 * post, while subclasses supply the attack loop. Start records the bob limits and starts the bob
 * coroutines. It then builds a three-state machine whose states play the Idle, Attack or
 * SuperAttack animations, loads the pet's stats and calls Init last. Each subclass AI coroutine
 * shown runs NormalAttack or its own super attack, then Revert, then waits while isMoving stays
 * true until the tween callback clears it. Action swaps the animator's completion and event
 * callbacks before changing state, and those callbacks end each attack or apply its damage.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using FSM;
using LANVAREX;
using NetworkPacketProtocol;

public class PetBehavior : MonoBehaviour
{
	/// <summary>
	/// Per-frame increase of the bob angle. At zero the bob step is always zero, so a bob coroutine
	/// keeps yielding without reaching its limit.
	/// </summary>
	public float angleAddedValue;
	private tk2dSpriteAnimator mAnimator;
	/// <summary>
	/// Caches the sprite animator on first access so later reads skip GetComponent.
	/// </summary>
	public tk2dSpriteAnimator GETAnimator {
		get 
		{ 
			if( mAnimator == null) {
				mAnimator = GetComponent<tk2dSpriteAnimator>(); 
			}
			return mAnimator; 
		}
	}
	
	private tk2dSprite mSprite;
	public tk2dSprite GETSprite {
		get 
		{ 
			if( mSprite == null) {
				mSprite = GetComponent<tk2dSprite>(); 
			}
			return mSprite; 
		}
	}
	
	/// <summary>
	/// The state machine is keyed by PetAction and PetState, and the two lists below are only used
	/// to build its transition table in IniFSM.
	/// </summary>
	protected FSM.FSM<PetAction, PetState, PetBehavior> FSM;
	protected List<PetState> playerStates;
	protected List<PetAction> playerActions;
	
	/// <summary>
	/// Enemies count as targets only when PositionX lies strictly between npcStartRange and
	/// npcEndRange, which default to -1 and 12.
	/// </summary>
	public float npcStartRange = -1.0f;
	public float npcEndRange = 12;
	
	/// <summary>
	/// Number of normal attacks that the subclass AI loops run before one super attack.
	/// </summary>
	public int superAttackTimes = 3;
	public float range = 10;
	/// <summary>
	/// Seconds between normal attacks. Start replaces it with the stat table value when a pet is in
	/// use.
	/// </summary>
	protected float attackDelay = 7f;
	
	/// <summary>
	/// Vertical bounds of the bob, which Start sets to 0.2 above and below the starting height.
	/// </summary>
	protected float limiteYUp;
	protected float limiteYDown;
	
	/// <summary>
	/// isMoving stays true while a Revert tween runs, and isActionComplete freezes the bob once the
	/// pet is back at its post.
	/// </summary>
	protected bool isMoving = false;
	protected bool isAttackAction = false;
	protected bool isSuperAttackAction = false;
	protected bool isActionComplete = false;
	
	protected TweenPosition tweenPosition;
	
	protected CharacterBehavior attackTarget = null;
	
	protected PetStatInfo petInfo;
	
	public Vector2 KnockBack;
	
	// Use this for initialization
	void Start ()
	{
		// Replaces any knock-back set in the inspector, so AttackTrigger pushes with zero force
		// unless something changes it later.
		KnockBack = new Vector2(0.000f, 0.000f);
		
		limiteYUp = transform.position.y + 0.2f;
		limiteYDown = transform.position.y - 0.2f;
		
		// Stops both bob coroutines by name before starting one, so only one bob loop runs.
		StopCoroutine("StandMoveUp");
		StopCoroutine("StandMoveDown");
		StartCoroutine("StandMoveUp");
		
		IniFSM();
		
		tweenPosition = GetComponent<TweenPosition>();
		// The tween calls its finish method by name on eventReceiver. This must be this object for
		// RevertComplete and RevertCompleteFromPause to run.
		if(tweenPosition) {
			tweenPosition.eventReceiver = gameObject;
		}
		
		// With no pet in use, petInfo stays null and attackDelay keeps its default of 7 seconds.
		CPetList petList = UnitySingleton<NetworkTableHelper>.instance.GetUsedPet();
		if(petList != null) {
			petInfo = UnitySingleton<DataManager>.instance.GetPetInfo(petList.pet_id, int.Parse(petList.level));
			
			PetStatInfo petBaseStat = UnitySingleton<DataManager>.instance.GetPetInfo(petList.pet_id, int.Parse(petList.level));
			attackDelay = petBaseStat.attackDelay;
		}
		
		// Called last so a subclass Init sees the state machine, the tween and the stats already
		// set.
		Init();
	}
	
	public virtual void Init()
	{
	}
	
	#region BaseAction
	
	public virtual void PetBehaviorStart()
	{
	}
	
	/// <summary>
	/// Ends the AI, the bob and any pending invokes, then sends the pet off screen along MoveOut's
	/// arc, timed from this moment.
	/// </summary>
	public virtual void PetBehaviorStop()
	{
		StopAllCoroutines();
		CancelInvoke();
		
		startTime = Time.time;
		StartCoroutine("MoveOut");
	}
	
	/// <summary>
	/// The exit point is 15 right and 10 up. A curveHeight of -30 lifts the arc centre 30 units
	/// above the midpoint.
	/// </summary>
	Vector3 targetPos = Vector3.right * 15 + Vector3.up * 10;
	
	float curveHeight = -30.0f;
	float startTime = 1f;
	float ToPcMoveSpeedFromPosition = 24.0f;
	IEnumerator MoveOut()
	{
		while(true)
		{
	    	Vector3 center = (transform.position + targetPos) * 0.5f;
	    	center -= new Vector3 (0, curveHeight, 0);
	    	Vector3 beginCenter = transform.position - center;
	    	Vector3 endCenter = targetPos - center;
	    	// Fraction of a 24-second arc since startTime, so 6 seconds after stopping it is 0.25.
	    	// The start is re-read from the current position each frame, so the pet eases along
	    	// the curve.
	    	float fracComplete = (Time.time - startTime) / ToPcMoveSpeedFromPosition;
	    	// Slerp works on offsets from the centre, so the centre is added back on the next
	    	// line.
	    	transform.position = Vector3.Slerp (beginCenter, endCenter, fracComplete);
	    	transform.position += center;
			
			// Ends once the pet passes 0.2 beyond the target's x, that is at x ≥ 15.2.
			if( transform.position.x >= targetPos.x + 0.2f) {
				break;
			} else {
				yield return null;
			}
		}
	}
	
	public void Play()
	{
		PetBehaviorStart();
	}
	
	/// <summary>
	/// Cancels any attack in progress and tweens the pet back to its post. The pause callback
	/// restarts the bob instead of freezing it.
	/// </summary>
	public void Pause()
	{
		StopAllCoroutines();
		CancelInvoke();
		
		Revert("RevertCompleteFromPause");
	}
	
	public void StopAction()
	{
		StopAllCoroutines();
		CancelInvoke();
		
		GETAnimator.Stop();
	}
	
	/// <summary>
	/// Restarts the bob and the subclass AI, and resumes the animator that StopAction stopped.
	/// </summary>
	public void PlayAction()
	{
		StopCoroutine("StandMoveUp");
		StopCoroutine("StandMoveDown");
		StartCoroutine("StandMoveUp");

		PetBehaviorStart();
		
		GETAnimator.Play();
	}
	
	void RevertCompleteFromPause()
	{
		// 기존에 설정해 놓은 TweenPosition 복귀 이벤트를 초기화
		tweenPosition.callWhenFinished = string.Empty;
		isMoving = false;
		// Clearing the flag lets the restarted bob move the pet again.
		isActionComplete = false;
		
		StopCoroutine("StandMoveUp");
		StopCoroutine("StandMoveDown");
		StartCoroutine("StandMoveUp");
	}
	
	#endregion
	
	#region Action
	
	/// <summary>
	/// Each state is added as a component on this object and plays its own animation on enter.
	/// </summary>
	void IniFSM()
	{
		FSM = new FSM.FSM<PetAction, PetState, PetBehavior>(this);
		
		playerStates = new List<PetState>();
		playerActions = new List<PetAction>();
		
		FSM.AddState(PetState.STATE_IDLE, gameObject.AddComponent<PetIdleState>());
		FSM.AddState(PetState.STATE_ATTACK, gameObject.AddComponent<PetAttackState>());
		FSM.AddState(PetState.STATE_SUPER_ATTACK, gameObject.AddComponent<PetSuperAttackState>());
		
		playerStates.Add(PetState.STATE_IDLE);
		playerStates.Add(PetState.STATE_ATTACK);
		playerStates.Add(PetState.STATE_SUPER_ATTACK);
		
		playerActions.Add(PetAction.ACTION_IDLE);
		playerActions.Add(PetAction.ACTION_ATTACK);
		playerActions.Add(PetAction.ACTION_SUPER_ATTACK);

		RegisterState(playerStates.ToArray(), playerActions.ToArray());
	}
	
	/// <summary>
	/// Each state gets one transition per action, leading to the state at the same index. Any
	/// action therefore moves the machine to its matching state from every state; for example,
	/// ACTION_ATTACK leads to STATE_ATTACK from IDLE, ATTACK or SUPER_ATTACK. This depends on both
	/// lists being filled in the same order.
	/// </summary>
	void RegisterState(PetState[] newStates, PetAction[] newActions)
	{
		for(int i = 0; i < newStates.Length; i++)
		{
			for(int j = 0; j < newActions.Length; j++)
			{
				FSM.RegistEvent(newStates[i], newActions[j], newStates[j]);
			}
		}
	}
	
	/// <summary>
	/// The callbacks are plain assignments, so a call without them, as Revert makes, clears the
	/// callbacks left from the last attack.
	/// </summary>
	public void Action(PetAction NewAction, Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip> animationComplete = null, Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip, int> animationTrigger = null)
	{
		if( FSM == null ) return;
		
		if( GETAnimator != null )
		{
			// The callbacks are set before the state change because entering the state starts the
			// animation whose events they handle.
			GETAnimator.AnimationEventTriggered = animationTrigger;
			GETAnimator.AnimationCompleted = animationComplete;
		}
		
		FSM.ChangeState(NewAction);
	}
	
	/// <summary>
	/// Each frame moves the pet by sin(angle) times range, with angle growing by angleAddedValue;
	/// with angleAddedValue 0.01 and range 10, the first step is about 0.1 units. After it crosses
	/// limiteYUp, it waits 0.2 seconds and starts StandMoveDown, which mirrors it, so the two
	/// alternate.
	/// </summary>
	IEnumerator StandMoveUp()
	{
		float angle = 0.0f; 
		while(transform.position.y  < limiteYUp) {
			// Position is left unchanged while the pet rests at its post or game time is paused,
			// but the loop keeps yielding.
			if(!isActionComplete) {
				if(Time.timeScale > 0f) {
					angle += angleAddedValue;
					transform.position += Vector3.up * Mathf.Sin(angle) *  range;
				}
			}
			yield return null;
		}
		yield return new WaitForSeconds(0.2f);
		StartCoroutine("StandMoveDown");
	}
	
	IEnumerator StandMoveDown()
	{
		float angle = 0.0f; 
		while(transform.position.y  > limiteYDown) {
			if(!isActionComplete) {
				if(Time.timeScale > 0f) {
					angle += angleAddedValue;
					transform.position -= Vector3.up * Mathf.Sin(angle) *  range;
				}
			}
			yield return null;
		}
		
		yield return new WaitForSeconds(0.2f);
		StartCoroutine("StandMoveUp");
	}
	
	/// <summary>
	/// Picks the first active, living NPC child inside the x range. If none qualifies and a boss
	/// exists, the boss becomes the target instead.
	/// </summary>
	protected void FindMonsterInCameraRange()
	{
		Transform monsterTrans = Groups.instance.GETNPCGroup.transform;
		for(int i = 0; i < monsterTrans.childCount; i++) {
			Transform child = monsterTrans.GetChild(i);
			if(child.gameObject != null && child.gameObject.activeSelf) {
				NPCBehavior npc = child.GetComponent<NPCBehavior>();
				if(npc != null) {
					if(!npc.DieConfirm()) {
						if(npc.PositionX > npcStartRange && npc.PositionX < npcEndRange) {
							attackTarget = npc;
							return;
						}
					}
				}
			}
		}
		
		if(InGamePlayManager.instance.GETBoss != null) {
			attackTarget = InGamePlayManager.instance.GETBossBehavior;
		}
	}
	
	/// <summary>
	/// Flies toward the target at 20 units per second until it is within 0.4 left of it, then
	/// starts the attack animation. It then hovers 0.4 left of and 0.4 above the target until
	/// AttackComplete clears isAttackAction or the target dies or is disabled.
	/// </summary>
	protected IEnumerator NormalAttack()
	{
		isAttackAction = true;
		
		FindMonsterInCameraRange();
		
		if(attackTarget != null && attackTarget.gameObject.activeSelf ==  true && !attackTarget.DieConfirm()) {
			AttackSound();
			
			while(transform.position.x < (attackTarget.transform.position.x - 0.4f)) {
				if(attackTarget != null && attackTarget.gameObject.activeSelf ==  true && !attackTarget.DieConfirm()) {
					transform.position = Vector3.MoveTowards(transform.position, attackTarget.transform.position, 20f * Time.deltaTime);
					yield return null;
				} else {
					isAttackAction = false;
					break;
				}
			}
			// Also reached when the approach ended because the target was lost. In that case
			// isAttackAction is already false, so the hover loop below is skipped.
			Action(PetAction.ACTION_ATTACK, AttackComplete, AttackTrigger);
		} else {
			isAttackAction = false;
		}
		
		while(isAttackAction) {
			if(attackTarget != null && attackTarget.gameObject.activeSelf ==  true && !attackTarget.DieConfirm()) {
				transform.position = Vector3.MoveTowards(transform.position, Vector3.right * (attackTarget.transform.position.x - 0.4f) + Vector3.up * (attackTarget.transform.position.y + 0.4f), 20f * Time.deltaTime);
				yield return null;
			} else {
				isAttackAction = false;
				break;
			}
		}
		
		// Cleared so the next call searches for a target from scratch.
		attackTarget = null;
		
		yield break;
	}
	
	public virtual void AttackSound()
	{
	}
	
	/// <summary>
	/// Ends NormalAttack's hover loop when the attack animation finishes.
	/// </summary>
	public virtual void AttackComplete(tk2dSpriteAnimator arg1, tk2dSpriteAnimationClip arg2)
	{
        isAttackAction = false;
		
	}
	
	/// <summary>
	/// Runs on an attack animation event while the target is alive. It knocks back ordinary NPCs,
	/// sends EffectAttackDamaged with the pet's normal attack value, and shows a punch effect with
	/// a sound.
	/// </summary>
	public virtual void AttackTrigger(tk2dSpriteAnimator arg1, tk2dSpriteAnimationClip arg2, int arg3)
	{	
		if(attackTarget != null && attackTarget.gameObject.activeSelf ==  true && !attackTarget.DieConfirm()) {
			if(attackTarget is DTankBehavior || attackTarget is PythonBehavior) {
				BossBehavior boss = attackTarget as BossBehavior;
				if(boss) {
					boss.HitRegion = "Head";
				} else {
					boss.HitRegion = "Body";
				}
			}
			
			if(attackTarget is NPCBehavior) {
				UtilManager.TakeKnockBack(attackTarget.gameObject, KnockBackDir.KnockBack_RightDiagonal, KnockBack.x, KnockBack.y);
			}
			
			UtilManager.CallFunctionFromTarget(attackTarget.gameObject, "EffectAttackDamaged", petInfo.NormalAttack);

			UnitySingleton<EffectManager>.instance.ShowEffect("Public_Punch", transform.position, 1.0f);
			UnitySingleton<AudioManager>.instance.PlaySound("Cut02");
		}
	}
	
	/// <summary>
	/// Detaches the pet from any parent, switches it to idle and tweens it in 0.5 seconds from its
	/// current spot to (-1, 4.6). isMoving stays true until the named callback runs.
	/// </summary>
	protected void Revert(string callBack = "RevertComplete")
	{
		isMoving = true;
		transform.parent = null;
		
		Action(PetAction.ACTION_IDLE);
		
		tweenPosition.callWhenFinished = callBack;
		tweenPosition.style = UITweener.Style.Once;
		NGUIHelper.SetTweenPosition(tweenPosition, transform.position, Vector3.right * -1.0f + Vector3.up * 4.6f, 0.5f);
	}
	
	void RevertComplete()
	{
		// 기존에 설정해 놓은 TweenPosition 복귀 이벤트를 초기화
		tweenPosition.callWhenFinished = string.Empty;
		isMoving = false;
		
		// Freezes the bob at the post until a subclass loop clears the flag at the start of its
		// next cycle.
		isActionComplete = true;
	}
	
	#endregion
	
	/// <summary>
	/// Keeps the pet drawn one sorting order below the player's sprite.
	/// </summary>
	public virtual void Update()
	{
		if(InGamePlayManager.instance.GetPlayer != null && InGamePlayManager.instance.GetPlayer.GETSprite != null) {
			GETSprite.SortingOrder = InGamePlayManager.instance.GetPlayer.GETSprite.SortingOrder - 1;
		}
	}
}

/// <summary>
/// Base for the pet states; it only forwards each hook to BaseState.
/// </summary>
public class PetStateRoot : BaseState<PetBehavior>
{
	public override void OnInitialize(PetBehavior _parent)
	{
		base.OnInitialize(_parent);
	}
	
	public override void OnEnter(Action callback)
	{
		base.OnEnter(callback);
	}
	
	public override void OnLeave(Action callback)
	{
		base.OnLeave(callback);
	}
}

public class PetAttackState : PetStateRoot
{
    /// <summary>
    /// Plays the clip named Attack when the machine enters this state.
    /// </summary>
    public override void OnEnter(Action callback)
    {
        base.OnEnter(callback);

        TK2DHelper.PlayAnimation(gameObject, "Attack");
    }

    public override void OnLeave(Action callback)
    {
        base.OnLeave(callback);
    }
}

public class PetSuperAttackState : PetStateRoot
{
    public override void OnEnter(Action callback)
    {
        base.OnEnter(callback);

        TK2DHelper.PlayAnimation(gameObject, "SuperAttack");
    }

    public override void OnLeave(Action callback)
    {
        base.OnLeave(callback);
    }
}

public class PetIdleState : PetStateRoot
{
    public override void OnEnter(Action callback)
    {
        base.OnEnter(callback);

        TK2DHelper.PlayAnimation(gameObject, "Idle");
    }

    public override void OnLeave(Action callback)
    {
        base.OnLeave(callback);
    }
}
