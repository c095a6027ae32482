/*
 * Runs a boss that picks each attack from a weighted pattern table: a normal axe throw toward a
 * fixed point near the player's start position, a bouncing rolling dash, a summon, and a special
 * multi-axe throw drawn from an object pool. Control moves mostly through animation callbacks:
 * Action plays a state's clip and later calls a completion handler or a per-frame event handler,
 * and those handlers start coroutines or call SetRevertStartPos to hand movement back to the base
 * class. The rolling dash is a chain of bool flags that FixedUpdate advances and
 * ResetRollingAttack clears together. Meanwhile the Rolling coroutine restarts itself each frame
 * to spin the sprite until StopCoroutine(ROLLING) ends it. The small state classes each play one
 * named clip on enter, and the weapon class knocks the player back on a dash hit and freezes time
 * for a short real-time pause.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LANVAREX;

public class MaengHoekBehavior : BossBehavior
{
	/// <summary>
	/// Coroutines are started and stopped by these string names, because StopCoroutine(string) only
	/// halts coroutines that were started with the string overload.
	/// </summary>
	const string ROLLING					= "Rolling";
	const string PLAY_THROW_FAIR_AXES_ATTACK= "PlayThrowFairAxesAttack";
	const string PLAY_SUMMON_ATTACK			= "PlaySummonNPC";

	/// <summary>
	/// Frame event tag that ThrowAxesAttackTrigger compares against to choose the right-hand axe
	/// instead of the left.
	/// </summary>
	const string AXE_R						= "AxeR";
	const string ROLLING_ATTACK_END			= "RollingAttackEnd";
	const string GROUND_STATE 				= "GroundState";

	/// <summary>
	/// Weights for the pattern table: each value is how many copies of pattern index 0, 1, 2 or 3
	/// RandomPatternTableSetup adds.
	/// </summary>
	public int axesAttackPercentage;
	public int rollingAttackPercentage;
	public int summonNPCPercentage;
	public int throwAxesPercentage;

	public float axeAttackDelay;
	public float axeAttackMoveSpeed = 4;
	public float axeMoveSpeed = 15;
	/// <summary>
	/// Fixed target for normal thrown axes, computed once in LateInit from the player start
	/// position.
	/// </summary>
	Vector3 PcPosFromAxeAttack;

	public float rollingAttackAngleSpeed;
	public float rollingAttackKnockBack;
	
	bool isRevertDashAttack = false;
	
	/// <summary>
	/// Grows by rollingAttackAngleSpeed * deltaTime on each Rolling step, or shrinks when
	/// isRevertDashAttack is set, so the spin accelerates in one direction or the other.
	/// </summary>
	float rollingAngleSpeed = 0;
	/// <summary>
	/// Ground height recorded when the idle clip ends; every bounce and landing threshold below is
	/// measured from it.
	/// </summary>
	float rollingAttackBaseYPos;
	public float bouncyFirstPower = 16;
	public float bouncySecondPower = 13;
	
	public Transform throwAxesBeginPos;
	public Transform[] throwAxesEndPos;	

	/// <summary>
	/// Bounce flags run in this order: rising above base + 0.5 sets isSecondBound, landing sets
	/// isThirdBound with a second hop, rising again sets isFouredBound, and the final landing
	/// starts the dash.
	/// </summary>
	bool isDashAttackBouncyAction = false;
	bool isSecondBound = false;
	bool isThirdBound = false;
	bool isFouredBound = false;
	
	/// <summary>
	/// Return-path flags set after a dash ends: move right until the start X is reached, then wait
	/// for the landing.
	/// </summary>
	bool isDashAttackEnd = false;
	bool isDashAttackEndPosStartCheck = false;
	bool isDashAttackEndPosCheck = false;
	public float rollingAttackYMoveMax = 5.9f;
	public float rollingAttackXMoveSpeed = 20;
	public float rollingAttackYMoveSpeed = 8;
	public float rollingAttackStopTime = .125f;

	/// <summary>
	/// Index into throwAxesEndPos chosen once per special throw and reused by every event frame of
	/// that clip.
	/// </summary>
	int nowSelectCount = 0;
	public float rollingAttackSceneInMoveSpeed = 4;
	/// <summary>
	/// Pool of LeftAxe objects for the special throw; inactive entries are reused and the list
	/// grows when all are active.
	/// </summary>
	List<GameObject> leftAxesList = new List<GameObject>();
	

	protected override void BossAppearanceEvent ()
	{
		// Stays kinematic for the scripted entrance roll; RollingComplete turns physics back on.
		rigidbody2D.isKinematic = true;
		base.BossAppearanceEvent();
	}

	protected override void BossAppearedInEvent()
	{
		base.BossAppearedInEvent();
		
		UnitySingleton<AudioManager>.instance.PlaySound("MaengHoekRollingAttack", true, 0);
		// Spin runs while SetRevertStartPos moves the boss in; RevertCompleteInScene stops it.
		StartCoroutine(ROLLING);
		SetRevertStartPos(0, rollingAttackSceneInMoveSpeed, true);
		Action( CharacterAction.ACTION_BOSS_DASHATTACK_ING );
	}

	protected override void RevertCompleteInScene ()
	{
		// Ends the entrance chain: the dash-end clip completes into RollingComplete, then the idle
		// clip into IdleAnimationComplete, then the howl clip's frame event into
		// FinalBossPanelEvent.
		StopCoroutine(ROLLING);
		
		transform.rotation = Quaternion.identity;
		rigidbody2D.velocity = Vector2.zero;
		UnitySingleton<AudioManager>.instance.StopSound("MaengHoekRollingAttack");
		Action( CharacterAction.ACTION_BOSS_DASHATTACK_END, RollingComplete );
	}
	
	void RollingComplete(tk2dSpriteAnimator arg1, tk2dSpriteAnimationClip arg2)
	{
		rigidbody2D.isKinematic = false;
		Action( CharacterAction.ACTION_BOSS_IDLE, IdleAnimationComplete );
	}
	
	void IdleAnimationComplete(tk2dSpriteAnimator arg1, tk2dSpriteAnimationClip arg2)
	{
		UnitySingleton<AudioManager>.instance.PlaySound("MaengHoekHowling", false, 0);
		// Captured here so rollingAttackBaseYPos is set before any rolling attack can use it.
		rollingAttackBaseYPos = transform.position.y;
		Action(CharacterAction.ACTION_MAENGHOEK_HOWL,null,HowlAnimationTrigger);
	}

	void HowlAnimationTrigger(tk2dSpriteAnimator arg1, tk2dSpriteAnimationClip arg2, int arg3)
	{
		FinalBossPanelEvent();
	}

	protected override void CustomActionFromFinalBossPanel()
	{
		Action(CharacterAction.ACTION_MAENGHOEK_IDLELOOP);
	}

	protected override void BossGameStartAction()
	{
		base.BossGameStartAction();
		// The 10-axe pool is only prepared when the special throw (pattern 3) can actually be
		// chosen.
		if(throwAxesPercentage > 0)
		{
			leftAxesList.Clear();
			for(int i = 0; i < 10; i++)
			{
				GameObject clone = UnitySingleton<ResourceManager>.instance.LoadPrefap( TK2DResourcesPath.NpcStageFinalBossEffectPath + "LeftAxe", null, default(Vector3), default(Vector3) );
				clone.SetActive(false);
				leftAxesList.Add(clone);
			}
		}
	}

	protected override void LateInit ()
	{
		base.LateInit ();
		SUMMON += "_Leopard";
		// Keeps X, places the boss at height 2.45 and clears any rotation left from a previous
		// run.
		transform.position = Vector3.right * transform.position.x + Vector3.up * 2.45f;
		Vector3 PcPos = UnitySingleton<InGamePlayManager>.instance.GETPlayerStartPos;
		// Offsets the player start by (-3, -1); for example a start of (0, 1) gives an axe target
		// of (-3, 0).
		PcPosFromAxeAttack = Vector3.right * ( PcPos.x - 3 ) + Vector3.up * ( PcPos.y - 1 );
		transform.rotation = Quaternion.identity;
	}

	protected override void InitFsm ()
	{
		base.InitFsm();

		// Each state component is added to this GameObject and registered; states and actions are
		// appended in the same order before both lists go to RegisterState as arrays.
		FSM.AddState(CharacterState.STATE_MAENGHOEK_SPECIAL_THROW_AXES, RootCharacterState(gameObject.AddComponent<MaengHoekSpecialThrowFairAxesAttackState>()));
		FSM.AddState(CharacterState.STATE_MAENGHOEK_HOWL				, RootCharacterState(gameObject.AddComponent<MaengHoekHowlState>()));
		FSM.AddState(CharacterState.STATE_MAENGHOEK_THROWAXEATTACK		, RootCharacterState(gameObject.AddComponent<MaengHoekThrowFairAxesAttackState>()));
		FSM.AddState(CharacterState.STATE_MAENGHOEK_IDLELOOP			, RootCharacterState(gameObject.AddComponent<MaengHoekIdleLoopState>()));
		playerStates.Add( CharacterState.STATE_MAENGHOEK_SPECIAL_THROW_AXES );
		playerStates.Add( CharacterState.STATE_MAENGHOEK_HOWL );
		playerStates.Add( CharacterState.STATE_MAENGHOEK_THROWAXEATTACK );
		playerStates.Add( CharacterState.STATE_MAENGHOEK_IDLELOOP );

		playerActions.Add( CharacterAction.ACTION_MAENGHOEK_SPECIAL_THROW_AXES );
		playerActions.Add( CharacterAction.ACTION_MAENGHOEK_HOWL );
		playerActions.Add( CharacterAction.ACTION_MAENGHOEK_THROWAXEATTACK );
		playerActions.Add( CharacterAction.ACTION_MAENGHOEK_IDLELOOP );
		
		RegisterState( playerStates.ToArray(), playerActions.ToArray() );
	}

	protected override void RandomPatternTableSetup ()
	{
		base.RandomPatternTableSetup ();

		// Example: weights 2, 1, 1, 0 give [0, 0, 1, 2] before the mixed entries are appended.
		for(int i = 0; i < axesAttackPercentage; i++)
		{
			GETPatternList.Add(0);
		}

		for(int i = 0; i < rollingAttackPercentage; i++)
		{
			GETPatternList.Add(1);
		}
		
		for(int i = 0; i < summonNPCPercentage; i++)
		{
			GETPatternList.Add(2);
		}

		for(int i = 0; i < throwAxesPercentage; i++)
		{
			GETPatternList.Add(3);
		}
		
		// The second argument is the number of pattern kinds in use: 4 when pattern 3 is present,
		// otherwise 3.
		if(throwAxesPercentage > 0)
		{
			GETPatternList.AddRange( PatternTableMixed( GETPatternList, 4 ) );
		}
		else
		{
			GETPatternList.AddRange( PatternTableMixed( GETPatternList, 3 ) );
		}
	}

	protected override void AutoStateMachine ()
	{
		base.AutoStateMachine ();
		// Clears flags from a previous dash so FixedUpdate cannot move the boss during the new
		// pattern.
		ResetRollingAttack();
		// Any value outside 0 to 3 falls back to the normal axe throw.
		switch ( GETPatternList[ patternCounter ] )
		{
			case 0:
				GETCurrentBossAttackIndex = 0;
				StartCoroutine(PLAY_THROW_FAIR_AXES_ATTACK);
				break;
			case 1:
				GETCurrentBossAttackIndex = 1;
				DashAttackBegin();
				// Spinning starts together with the dash so the sprite rotates for the whole
				// bounce.
				StartCoroutine(ROLLING);
				break;
			case 2:
				UnitySingleton<AudioManager>.instance.PlaySound("MaengHoekHowling", false, 0);
				GETCurrentBossAttackIndex = 2;
				StartCoroutine(PLAY_SUMMON_ATTACK);
				break;
			case 3:
				GETCurrentBossAttackIndex = 3;
				SpecialThrowAxes();
				break;
			default:
				GETCurrentBossAttackIndex = 0;
				StartCoroutine(PLAY_THROW_FAIR_AXES_ATTACK);
				break;
		}
	}

	protected override void PlaySoundFromDamagedRoutine ()
	{
		UnitySingleton<AudioManager>.instance.PlaySound("MaengHoekDamage", false, 0);
	}

	IEnumerator PlayThrowFairAxesAttack()
	{
		// Waits one frame before starting the throw clip.
		yield return null;
		UnitySingleton<AudioManager>.instance.PlaySound("MaengHoekVoice01", false, 0);
		Action(CharacterAction.ACTION_MAENGHOEK_THROWAXEATTACK, ThrowAxesAttackComplete, ThrowAxesAttackTrigger);
		yield break;
	}

	void ThrowAxesAttackTrigger(tk2dSpriteAnimator arg1, tk2dSpriteAnimationClip arg2, int arg3)
	{
		UnitySingleton<AudioManager>.instance.PlaySound("MaengHoekThrow", false, 0);
		EffectDamageBase effect;
		// Every event frame spawns one axe; frames tagged AXE_R spawn the right axe and add an
		// extra sound.
		if(arg2.frames[arg3].eventInfo == AXE_R)
		{
			effect = UnitySingleton<EffectManager>.instance.ShowDamageEffect("RightAxe", GetWeapon.position);	
			UnitySingleton<AudioManager>.instance.PlaySound("MaengHoekThrowAxes", false, 0);
		}
		else
		{
			effect = UnitySingleton<EffectManager>.instance.ShowDamageEffect("LeftAxe", GetWeapon.position);
		}
		// The flight coroutine runs on the effect, so it lives as long as that effect object
		// rather than the boss.
		effect.StartCoroutine(AxeTranslate(effect));
	}
	
	void ThrowAxesAttackComplete(tk2dSpriteAnimator arg1, tk2dSpriteAnimationClip arg2)
	{
		// After the throw clip, the boss returns to its start position after axeAttackDelay at
		// axeAttackMoveSpeed.
		SetRevertStartPos(axeAttackDelay, axeAttackMoveSpeed, true);
	}

	/// <summary>
	/// Flies the axe toward PcPosFromAxeAttack at axeMoveSpeed units per second, spinning faster
	/// each frame, and returns it to the pool once it is within 1 unit horizontally. With speed 15
	/// and deltaTime 0.02 it moves 0.3 units per frame.
	/// </summary>
	IEnumerator AxeTranslate(EffectDamageBase AxeBase)
	{
		AxeBase.SetDamage( GETStatInfo.GetAttack );
		AxeBase.transform.localEulerAngles = Vector3.forward * 45;
		Transform axeTran = AxeBase.transform;
		float AxeAngleSpeed = 0;
		// Waits out a time freeze such as the weapon hit pause before the axe starts moving.
		while ( Time.timeScale <= 0 )
		{
			yield return null;
		}
		while ( Mathf.Abs ( axeTran.position.x - PcPosFromAxeAttack.x ) >= 1 )
		{
			while ( Time.timeScale <= 0 )
			{
				yield return null;
			}
			yield return null;
			// The spin per frame grows by 120 * deltaTime degrees, so rotation keeps accelerating
			// during the flight.
			AxeAngleSpeed += 60 * Time.deltaTime * 2;
			axeTran.Rotate( Vector3.forward, AxeAngleSpeed );
			Vector3 Start = axeTran.position;
			Vector3 End = Vector3.MoveTowards( Start, PcPosFromAxeAttack, axeMoveSpeed * Time.deltaTime );
			axeTran.position = End;
		}
		ResourceManager.HidePoolItem( axeTran.gameObject );
		yield break;
	}

	protected override void CustomActionFromDashBeginAttack ()
	{
		base.CustomActionFromDashBeginAttack ();
		Action( CharacterAction.ACTION_BOSS_DASHATTACK_BEGIN, DashBeginComplete );
		// Turns on bounce tracking in FixedUpdate, and the first upward knockback uses
		// bouncyFirstPower.
		isDashAttackBouncyAction = true;

		UtilManager.TakeKnockBack(gameObject, KnockBackDir.KnockBack_Up,  0, bouncyFirstPower);
	}

	void DashBeginComplete(tk2dSpriteAnimator arg1, tk2dSpriteAnimationClip arg2)
	{
		Action( CharacterAction.ACTION_BOSS_DASHATTACK_ING );
	}

	void FixedUpdate ()
	{
		// Once the boss is dead, neither the bounce nor the return path runs.
		if(DieConfirm())
		{
			return;
		}

		//bouncy action
		if(isDashAttackBouncyAction)
		{
			// The !isThirdBound check stops the first phase from re-arming after the second hop.
			if(!isThirdBound && transform.position.y > rollingAttackBaseYPos + .5f)
			{
				isSecondBound = true;
			}

			if(isSecondBound)
			{
				if(transform.position.y <= rollingAttackBaseYPos + .05f)
				{
					isSecondBound = false;
					UnitySingleton<AudioManager>.instance.PlaySound("MaengHoekRollingJump", false, 0);
					UtilManager.TakeKnockBack(gameObject, KnockBackDir.KnockBack_Up,  0, bouncySecondPower);
					isThirdBound = true;
				}
			}

			if(isThirdBound)
			{
				if(transform.position.y > rollingAttackBaseYPos + .5f)
				{
					isFouredBound = true;
				}
			}

			if(isFouredBound)
			{
				if(transform.position.y <= rollingAttackBaseYPos + .05f)
				{
					isFouredBound = false;
					// The dash proper only begins after the second landing, and clearing the flag
					// stops further bounce checks.
					DashAttacking();
					isDashAttackBouncyAction = false;
				}
			}
		}
		
		//hit dash attack back action
		if(isDashAttackEnd)
		{
			if(!isDashAttackEndPosStartCheck)
			{
				// Once the boss reaches the start X, gravity is restored and the landing check
				// takes over.
				if(transform.position.x >= gameStartPosInMainGame)
				{
					isDashAttackEndPosStartCheck = true;
					isDashAttackEndPosCheck = true;
					rigidbody2D.isKinematic = false;
				}
				else
				{
					// Moves up and right until it is above rollingAttackYMoveMax, then right only.
					// With defaults and a 0.02 step that is +0.4 X and +0.16 Y per step.
					if(transform.position.y <= rollingAttackYMoveMax)
					{
						transform.position += Vector3.right * ( rollingAttackXMoveSpeed * Time.deltaTime ) + Vector3.up * ( rollingAttackYMoveSpeed * Time.deltaTime );
					}
					else
					{
						transform.position += Vector3.right * ( rollingAttackXMoveSpeed * Time.deltaTime );
					}
				}
			}

			if(isDashAttackEndPosCheck)
			{
				// Landing within 0.2 of the base height grounds the boss once; ResetRollingAttack
				// clears the flags so this branch does not repeat.
				if(transform.position.y <= rollingAttackBaseYPos + .2f)
				{
					ResetRollingAttack();
					GetDisplayDamaged.GetText.enabled = true;
					GroundState();
				}
			}
		}
	}

	void ResetRollingAttack()
	{
		isDashAttackBouncyAction = false;
		isSecondBound = false;
		isThirdBound = false;
		isFouredBound = false;
		
		isDashAttackEnd = false;
		isDashAttackEndPosStartCheck = false;
		isDashAttackEndPosCheck = false;
	}

	protected override void DashAttacking ()
	{
		UnitySingleton<AudioManager>.instance.PlaySound("MaengHoekRollingAttack", true, 0);
		base.DashAttacking ();
	}

	protected override void SoundStopFromCounterAttack ()
	{
		UnitySingleton<AudioManager>.instance.StopSound("MaengHoekRollingAttack");
		UnitySingleton<AudioManager>.instance.StopSound("MaengHoekVoice02");
	}

	protected override void CustomActionFromDashIngAttack ()
	{
		base.CustomActionFromDashIngAttack ();
		
		UnitySingleton<LockOnEffectInfo>.instance.LockOnPlayTranslate(lockOnStartPos,lockOnEndPos,lockOnMoveVelocity,lockOnScaleVelocity,lockOnLiveTime);
	}

	/// <summary>
	/// Resets the spin to zero and reverses its direction, then sets kinematic so the scripted
	/// return path in FixedUpdate moves the boss.
	/// </summary>
	protected override void DashAttackEnd ()
	{
		base.DashAttackEnd ();
		rollingAngleSpeed = 0;
		
		isRevertDashAttack = true;
		
		rigidbody2D.isKinematic = true;
		
		isDashAttackEnd = true;
		// The jump sound is skipped while the player's damaged switch is on.
		if(!UnitySingleton<InGamePlayManager>.instance.GetPlayer.GETIsDamagedSwitch)
		{
			UnitySingleton<AudioManager>.instance.PlaySound("MaengHoekRollingJump", false, 0);
		}
	}

	protected override void CustomActionFromDashEndAttack ()
	{

	}
	
	/// <summary>
	/// Performs one rotation step per call and then restarts itself by name instead of looping, so
	/// StopCoroutine(ROLLING) breaks the chain. While time is frozen it stops the looping roll
	/// sound, and it plays that sound again on resume if nothing is playing it.
	/// </summary>
	IEnumerator Rolling()
	{
		while(Time.timeScale <= 0)
		{
			if(UnitySingleton<AudioManager>.instance.IsPlaying("MaengHoekRollingAttack"))
			{
				UnitySingleton<AudioManager>.instance.StopSound("MaengHoekRollingAttack");
			}
			yield return null;
		}
		if(!UnitySingleton<AudioManager>.instance.IsPlaying("MaengHoekRollingAttack"))
		{
			UnitySingleton<AudioManager>.instance.PlaySound("MaengHoekRollingAttack");
		}
		
		if(isRevertDashAttack)
		{
			rollingAngleSpeed -= rollingAttackAngleSpeed * Time.deltaTime;
		}
		else
		{
			rollingAngleSpeed += rollingAttackAngleSpeed * Time.deltaTime;
		}
		
		transform.Rotate( Vector3.forward * rollingAngleSpeed );
		yield return null;
		StartCoroutine(ROLLING);
		yield break;
	}
	
	/// <summary>
	/// Coroutine form of the FixedUpdate return path: it moves right and up to the start X,
	/// restores gravity, waits for the landing, then grounds the boss.
	/// </summary>
	IEnumerator RollingAttackEnd()
	{
		if(!UnitySingleton<InGamePlayManager>.instance.GetPlayer.GETIsDamagedSwitch)
		{
			UnitySingleton<AudioManager>.instance.PlaySound("MaengHoekRollingJump", false, 0);
		}
		while(transform.position.x < gameStartPosInMainGame)
		{
			if(transform.position.y <= rollingAttackYMoveMax)
			{
				transform.position += Vector3.right * ( rollingAttackXMoveSpeed * Time.deltaTime ) + Vector3.up * ( rollingAttackYMoveSpeed * Time.deltaTime );
			}
			else
			{
				transform.position += Vector3.right * ( rollingAttackXMoveSpeed * Time.deltaTime );
			}
			yield return null;
		}

		rigidbody2D.isKinematic = false;
		while(transform.position.y > rollingAttackBaseYPos + .2f)
		{
			yield return null;
		}

		GetDisplayDamaged.GetText.enabled = true;
		GroundState();
	}

	void GroundState()
	{
		// Stops the spin and velocity, snaps X exactly to gameStartPosInMainGame, and clears the
		// reverse flag so the next Rolling spins forward again.
		StopCoroutine(ROLLING);
		rigidbody2D.velocity = Vector2.zero;

		transform.rotation = Quaternion.identity;
		rollingAngleSpeed = 0;

		UnitySingleton<AudioManager>.instance.StopSound("MaengHoekRollingAttack");
		Action( CharacterAction.ACTION_BOSS_DASHATTACK_END );

		transform.position = Vector3.right * gameStartPosInMainGame +	Vector3.up * transform.position.y;
		isRevertDashAttack = false;
		SetRevertStartPos(dashAttackRevertDelay, dashAttackRevertSpeed, true);
	}

	void SpecialThrowAxes()
	{
		// Picks one set of end positions; every axe in this throw lands on that set's children.
		nowSelectCount = MathHelper.GetProbability(0, throwAxesEndPos.Length - 1);

		Action( CharacterAction.ACTION_MAENGHOEK_SPECIAL_THROW_AXES, SpecialThrowAxesComplete, SpecialThrowAxesTrigger );
	}

	void SpecialThrowAxesComplete(tk2dSpriteAnimator arg1, tk2dSpriteAnimationClip arg2)
	{
		SetRevertStartPos(dashAttackRevertDelay, dashAttackRevertSpeed, true);
	}

	void SpecialThrowAxesTrigger(tk2dSpriteAnimator arg1, tk2dSpriteAnimationClip arg2, int arg3)
	{
		// BeginSound frames start the sounds and still throw an axe, while EndSound frames only
		// stop the roll sound and return.
		if(arg2.frames[arg3].eventInfo == "BeginSound")
		{
			UnitySingleton<AudioManager>.instance.PlaySound("MaengHoekRollingAttack", true, 0);
			UnitySingleton<AudioManager>.instance.PlaySound("MaengHoekThrowAxes", false, 0);
		}
		else if(arg2.frames[arg3].eventInfo == "EndSound")
		{
			UnitySingleton<AudioManager>.instance.StopSound("MaengHoekRollingAttack");
			return;
		}

		UnitySingleton<AudioManager>.instance.PlaySound("MaengHoekThrow", false, 0);
		// eventInt is a 1-based child index shared by the begin and end transforms, so 1 maps to
		// child 0 of each.
		int index = arg2.frames[arg3].eventInt - 1;
		
		float endPosX = throwAxesEndPos[nowSelectCount].GetChild(index).position.x;
		// Every special axe lands at height 2, whichever end set was chosen.
		float endPosY = 2;
		
		GameObject AXE = null;
		
		// Reuses the first inactive pooled axe; when all are active a new one is loaded at the
		// begin point and kept in the pool.
		for(int i = 0; i < leftAxesList.Count; i++)
		{
			if(!leftAxesList[i].activeSelf)
			{
				AXE = leftAxesList[i];
				break;
			}
		}
		
		if(AXE == null)
		{
			GameObject clone = UnitySingleton<ResourceManager>.instance.LoadPrefap( TK2DResourcesPath.NpcStageFinalBossEffectPath + "LeftAxe", null, throwAxesBeginPos.GetChild(index).position, default(Vector3) );
			leftAxesList.Add(clone);
			AXE = clone;
		}
		else
		{
			AXE.transform.position = throwAxesBeginPos.GetChild(index).position;
			AXE.gameObject.SetActive(true);
		}
		
		// The behaviour component is added on first use and then stays on the pooled object.
		SpecialAxeBehavior behavior = AXE.GetComponent<SpecialAxeBehavior>();
		if(behavior == null)
		{
			behavior = AXE.gameObject.AddComponent<SpecialAxeBehavior>();
		}
		
		behavior.StartAction(AXE, Vector3.right * endPosX + Vector3.up * endPosY);
	}

	protected override bool CounterAttackSuccess ()
	{
		// Clears the dash flags so FixedUpdate stops moving the boss after a successful counter.
		ResetRollingAttack();
		UnitySingleton<AudioManager>.instance.PlaySound("MaengHoekDamage", false, 0);
		GetDisplayDamaged.GetText.enabled = true;
		return base.CounterAttackSuccess ();
	}

	protected override void ReceiveSuperAttackBegin ()
	{
		// Same reset as ResetRollingAttack, done inline before the damage text is re-enabled.
		isDashAttackBouncyAction = false;
		isSecondBound = false;
		isThirdBound = false;
		isFouredBound = false;
		
		isDashAttackEnd = false;
		isDashAttackEndPosStartCheck = false;
		isDashAttackEndPosCheck = false;

		GetDisplayDamaged.GetText.enabled = true;
		base.ReceiveSuperAttackBegin ();
	}

	protected override void Initialize ()
	{
		transform.rotation = Quaternion.identity;
		rigidbody2D.velocity = Vector2.zero;
		rollingAngleSpeed = 0;
		base.Initialize ();
	}

	protected override void receiveSuperAttack (Color changeColor)
	{
		base.receiveSuperAttack (changeColor);
		// Hides every active pooled axe; the null check skips entries that have been destroyed.
		if(throwAxesPercentage > 0)
		{
			for(int i = 0; i < leftAxesList.Count; i++)
			{
				if(leftAxesList[i] != null)
				{
					if(leftAxesList[i].activeSelf)
					{
						leftAxesList[i].SetActive(false);
					}
				}
			}
		}

		UnitySingleton<AudioManager>.instance.StopSound("MaengHoekRollingAttack");
	}
	
	protected override void DieEventStart ()
	{
		// Before the base death sequence runs, each active monster that has an NPCBehavior
		// receives TakeDamaged with 100000.
		List<PoolItem> monsters = UnitySingleton<MonsterMananger>.instance.GetActiveMonsterList();

		if(monsters != null)
		{
			for( int i = 0; i < monsters.Count; i++ )
			{
				if(monsters[i].gameObject != null)
				{
					NPCBehavior npcBehavior = monsters[i].GetComponent<NPCBehavior>();
					if(npcBehavior != null)
					{
						UtilManager.CallFunctionFromTarget( npcBehavior.gameObject, "TakeDamaged", 100000 );
					}
				}
			}
		}
		base.DieEventStart ();
	}
}

public class MaengHoekDieState : BossDieState
{
	public override void OnEnter (System.Action callback)
	{ base.OnEnter (callback);}
	
	public override void OnLeave (System.Action callback)
	{ base.OnLeave (callback);}
}

/// <summary>
/// Each state below passes the callback to the base class and, on enter, plays the clip named in
/// its body.
/// </summary>
public class MaengHoekCounterDamagedState : CharacterStateRoot
{
	public override void OnEnter (System.Action callback)
	{
		base.OnEnter (callback);
		TK2DHelper.PlayAnimation(gameObject, "CounterAttack");
	}
	
	public override void OnLeave (System.Action callback)
	{ base.OnLeave (callback);}
}

public class MaengHoekDamagedState : CharacterStateRoot
{
	public override void OnEnter (System.Action callback)
	{
		base.OnEnter (callback);
		TK2DHelper.PlayAnimation(gameObject, "Damaged");
	}
	
	public override void OnLeave (System.Action callback)
	{ base.OnLeave (callback);}
}

public class MaengHoekSummonState : CharacterStateRoot
{
	public override void OnEnter (System.Action callback)
	{
		base.OnEnter (callback);
		TK2DHelper.PlayAnimation(gameObject, "Summon");
	}
	
	public override void OnLeave (System.Action callback)
	{ base.OnLeave (callback);}
}

public class MaengHoekBeginBallState : CharacterStateRoot
{
	public override void OnEnter (System.Action callback)
	{
		base.OnEnter (callback);
		TK2DHelper.PlayAnimation(gameObject, "BallBegin");
	}
	
	public override void OnLeave (System.Action callback)
	{ base.OnLeave (callback);}
}

public class MaengHoekEndBallState : CharacterStateRoot
{
	public override void OnEnter (System.Action callback)
	{
		base.OnEnter (callback);
		TK2DHelper.PlayAnimation(gameObject, "BallEnd");
	}
	
	public override void OnLeave (System.Action callback)
	{ base.OnLeave (callback);}
}

public class MaengHoekRightRunState : CharacterStateRoot
{
	public override void OnEnter (System.Action callback)
	{
		base.OnEnter (callback);
		TK2DHelper.PlayAnimation(gameObject, "Run");
	}
	
	public override void OnLeave (System.Action callback)
	{ base.OnLeave (callback);}
}

public class MaengHoekIdleState : CharacterStateRoot
{
	public override void OnEnter (System.Action callback)
	{
		base.OnEnter (callback);
		TK2DHelper.PlayAnimation(gameObject, "Idle");
	}
	
	public override void OnLeave (System.Action callback)
	{ base.OnLeave (callback);}
}

public class MaengHoekIdleLoopState : CharacterStateRoot
{
	public override void OnEnter (System.Action callback)
	{
		base.OnEnter (callback);
		TK2DHelper.PlayAnimation(gameObject, "IdleLoop");
	}
	
	public override void OnLeave (System.Action callback)
	{ base.OnLeave (callback);}
}

public class MaengHoekHowlState : CharacterStateRoot
{
	public override void OnEnter (System.Action callback)
	{
		base.OnEnter (callback);
		TK2DHelper.PlayAnimation(gameObject, "Howl");
	}
	
	public override void OnLeave (System.Action callback)
	{ base.OnLeave (callback);}
}

public class MaengHoekSpecialThrowFairAxesAttackState : CharacterStateRoot
{
	public override void OnEnter (System.Action callback)
	{
		base.OnEnter (callback);
		TK2DHelper.PlayAnimation(gameObject, "SuperAxe");
	}
	
	public override void OnLeave (System.Action callback)
	{ base.OnLeave (callback);}
}

public class MaengHoekThrowFairAxesAttackState : CharacterStateRoot
{
	public override void OnEnter (System.Action callback)
	{
		base.OnEnter (callback);
		TK2DHelper.PlayAnimation(gameObject, "ThrowAxeAttack");
	}
	
	public override void OnLeave (System.Action callback)
	{ base.OnLeave (callback);}
}

public class MaengHoekWeaponBehavior : BossWeaponBehavior
{
	MaengHoekBehavior mParentBehavior;
	/// <summary>
	/// Looks up the boss on the parent lazily and caches it, so this weapon must be a child of the
	/// MaengHoekBehavior object.
	/// </summary>
	MaengHoekBehavior GETParentBehavior
	{
		get
		{
			if(mParentBehavior == null)
			{
				mParentBehavior = transform.parent.gameObject.GetComponent<MaengHoekBehavior>();
			}
			return mParentBehavior;
		}
	}
	
	bool isMaengHoekDashSuccess = false;
	float maengHoekDashSuccessTime;

	protected override void SuccessTriggerCollision ()
	{
		// The flag limits knockback to one per pause, and it is also blocked when
		// SuperAttackShadowConfirm is false.
		if(SuperAttackShadowConfirm() && !isMaengHoekDashSuccess)
		{
			UnitySingleton<AudioManager>.instance.StopSound("MaengHoekRollingAttack");
			UtilManager.TakeKnockBack(UnitySingleton<InGamePlayManager>.instance.GetPlayer.gameObject, KnockBackDir.KnockBack_Left, GETParentBehavior.rollingAttackKnockBack, 0);
			maengHoekDashSuccessTime = Time.realtimeSinceStartup;
			isMaengHoekDashSuccess = true;
			// Freezes scaled time; Update measures the pause with realtimeSinceStartup, which
			// keeps advancing while timeScale is 0.
			Time.timeScale = 0;
		}
	}
	
	void Update()
	{
		if(isMaengHoekDashSuccess)
		{
			// Update still runs while timeScale is 0, so after rollingAttackStopTime of real time
			// (0.125 s by default) it restores time to 1 and restarts the roll sound.
			if(Time.realtimeSinceStartup - maengHoekDashSuccessTime >= GETParentBehavior.rollingAttackStopTime)
			{
				UnitySingleton<AudioManager>.instance.PlaySound("MaengHoekRollingAttack", true, 0);
				Time.timeScale = 1;
				isMaengHoekDashSuccess = false;
			}
		}
	}
}
