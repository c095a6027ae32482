using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LANVAREX;

/// <summary>
/// Base of the stage bosses. The boss walks in to gameStartPosInMainGame; its entrance panel, then
/// the stage's opening dialog, then its HP bar on the game panel, whose filling sends
/// "BossGameStart". Then it runs its pattern table: each pattern ends with SetRevertStartPos, whose
/// return to the start x runs the next pattern until the run ends. The player's weapon hits it; its
/// fall adds its score and experience to the run, drops its gold coins (ClearCoin..ClearGold) on the
/// ground below it and plays the closing dialog (and, after stage 5-10, the ending comic) before the
/// run ends as a clear.
/// Subclasses fill the hooks (the Custom*, Dash*, sound and super-attack members).
/// </summary>
public class BossBehavior : CharacterBehavior
{
	public string SUMMON = "Summon";
	public string HitRegion = "Body";
	public float gameStartPosInMainGame = 6f;
	public float dashAttackSpeed = 12f;
	public float dashAttackRevertDelay = 0.5f;
	public float dashAttackRevertSpeed = 6f;
	public Vector3 lockOnStartPos;
	public Vector3 lockOnEndPos;
	public float lockOnMoveVelocity = 1f;
	public float lockOnScaleVelocity = 1f;
	public float lockOnLiveTime = 1f;
	/// <summary>How far in front of the boss a summoned monster comes.</summary>
	public float summonDistance = 2f;

	public int patternCounter = -1;
	List<int> patternList = new List<int>();
	public List<int> GETPatternList { get { return patternList; } }
	public int GETCurrentBossAttackIndex { get; set; }

	bool isGameStart = false;
	bool isDashAttacking = false;
	Coroutine revert;
	NPCStat stat;

	public Transform GetWeapon
	{
		get
		{
			BossWeaponBehavior weapon = GetComponentInChildren<BossWeaponBehavior>();
			return weapon != null ? weapon.transform : transform;
		}
	}

	void Start()
	{
		Initialize();
		InitFsm();
		FSM.Enable(CharacterState.STATE_BOSS_IDLE);
		RandomPatternTableSetup();
		LateInit();
		BossAppearanceEvent();
	}

	/// <summary>
	/// The stats of the stage's boss: by the chosen stage in the boss dungeon, else by the chapter
	/// and stage.
	/// </summary>
	protected virtual void Initialize()
	{
		DataManager data = UnitySingleton<DataManager>.instance;
		stat = data.GETGameMode == GameMode.Boss ? data.GETBossStat(data.GETBossDungeonChapter, data.GETBossDungeonStage) : data.GETBossStat();
		GETStatInfo.SetStat(stat.health, 0, stat.damage != null && stat.damage.Length > 0 ? stat.damage[0] : 0);
		patternCounter = -1;
		isGameStart = false;
		isDashAttacking = false;
	}

	protected virtual void InitFsm()
	{
		FSM = new FSM.FSM<CharacterAction, CharacterState, CharacterBehavior>(this);
		playerStates.Clear();
		playerActions.Clear();
		FSM.AddState(CharacterState.STATE_BOSS_IDLE, RootCharacterState(gameObject.AddComponent<CharacterStateRoot>()));
		FSM.AddState(CharacterState.STATE_BOSS_DIE, RootCharacterState(gameObject.AddComponent<BossDieState>()));
		playerStates.Add(CharacterState.STATE_BOSS_IDLE);
		playerStates.Add(CharacterState.STATE_BOSS_DIE);
		playerActions.Add(CharacterAction.ACTION_BOSS_IDLE);
		playerActions.Add(CharacterAction.ACTION_BOSS_DIE);
		RegisterState(playerStates.ToArray(), playerActions.ToArray());
	}

	protected virtual void RandomPatternTableSetup()
	{
		patternList.Clear();
	}

	protected virtual void LateInit()
	{
		GETCurrentBossAttackIndex = 0;
	}

	/// <summary>
	/// A shuffled copy of the entries of the table that belong to the first patternKinds patterns.
	/// </summary>
	protected IEnumerable<int> PatternTableMixed(List<int> table, int patternKinds)
	{
		List<int> mixed = table.FindAll(p => p < patternKinds);
		for (int i = mixed.Count - 1; i > 0; i--)
		{
			int j = Random.Range(0, i + 1);
			int temp = mixed[i];
			mixed[i] = mixed[j];
			mixed[j] = temp;
		}
		return mixed;
	}

	#region Appearance
	protected virtual void BossAppearanceEvent()
	{
		Action(CharacterAction.ACTION_BOSS_IDLE);
		BossAppearedInEvent();
	}

	protected virtual void BossAppearedInEvent()
	{
		SetRevertStartPos(0, dashAttackRevertSpeed, true);
	}

	protected virtual void RevertCompleteInScene()
	{
		Action(CharacterAction.ACTION_BOSS_IDLE);
	}

	public void FinalBossPanelEvent()
	{
		UIBossAppearPanel.ShowBossAppearPanel(() => BossDialog(BossDialogPlayingState.Begin, ShowBossBar));
	}

	/// <summary>
	/// The stage's dialog (UIBossDialogPanel) for the given moment; when it ends (at once when the
	/// stage has no lines for it) the panel closes and done runs.
	/// </summary>
	void BossDialog(BossDialogPlayingState state, System.Action done)
	{
		UIBossDialogPanel dialog = UnitySingleton<UIManager>.instance.ShowPanel(UI_PANEL.BOSSDIALOG_PANEL, false) as UIBossDialogPanel;
		if (dialog == null)
		{
			done();
			return;
		}
		dialog.StartDialog(state, () =>
		{
			UnitySingleton<UIManager>.instance.HidePanel(UI_PANEL.BOSSDIALOG_PANEL);
			done();
		});
	}

	/// <summary>
	/// The game panel's boss HP bar: it fills up, then starts the fight.
	/// </summary>
	void ShowBossBar()
	{
		UIMainGamePanel panel = UnitySingleton<InGamePlayManager>.instance.GETMainGamePanel;
		if (panel != null)
		{
			panel.bossHpBar.SetActive(true);
		}
	}

	public void BossPanelEventComplete()
	{
		CustomActionFromFinalBossPanel();
	}

	protected virtual void CustomActionFromFinalBossPanel()
	{
		Action(CharacterAction.ACTION_BOSS_IDLE);
	}

	void BossGameStart()
	{
		isGameStart = true;
		BossGameStartAction();
	}

	protected virtual void BossGameStartAction()
	{
		AutoStateMachine();
	}
	#endregion

	#region Pattern
	protected virtual void AutoStateMachine()
	{
		if (patternList.Count == 0)
		{
			patternList.Add(0);
		}
		patternCounter = (patternCounter + 1) % patternList.Count;
	}

	/// <summary>
	/// Moves back to the start x after delay at speed (units per second). Before the fight this
	/// ends the walk-in; during it, isNextPattern runs the next pattern on arrival.
	/// </summary>
	public void SetRevertStartPos(float delay, float speed, bool isNextPattern)
	{
		if (revert != null)
		{
			StopCoroutine(revert);
		}
		revert = StartCoroutine(RevertStartPos(delay, speed, isNextPattern));
	}

	IEnumerator RevertStartPos(float delay, float speed, bool isNextPattern)
	{
		if (delay > 0)
		{
			yield return new WaitForSeconds(delay);
		}
		while (Mathf.Abs(transform.position.x - gameStartPosInMainGame) > 0.01f)
		{
			Vector3 pos = transform.position;
			pos.x = Mathf.MoveTowards(pos.x, gameStartPosInMainGame, speed * Time.deltaTime);
			transform.position = pos;
			yield return null;
		}
		if (DieConfirm() || UnitySingleton<InGamePlayManager>.instance.GETGameResult != GameResult.None)
		{
			yield break;
		}
		if (!isGameStart)
		{
			RevertCompleteInScene();
		}
		else if (isNextPattern)
		{
			AutoStateMachine();
		}
	}

	/// <summary>
	/// Started by name by a pattern: the summon clip, then one monster named SUMMON comes in front of
	/// the boss, and the boss goes back to its place for the next pattern.
	/// </summary>
	IEnumerator PlaySummonNPC()
	{
		yield return null;
		Action(CharacterAction.ACTION_BOSS_SUMMON, SummonComplete);
	}

	void SummonComplete(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip)
	{
		MonsterMananger monsters = UnitySingleton<MonsterMananger>.instance;
		monsters.ActiveObject(monsters.GetBreaksObject(SUMMON), new Vector3(transform.position.x - summonDistance, 0f, 0f));
		SetRevertStartPos(dashAttackRevertDelay, dashAttackRevertSpeed, true);
	}
	#endregion

	#region Dash Attack
	/// <summary>
	/// The damage numbers are hidden while the boss dashes; subclasses show them again.
	/// </summary>
	protected void DashAttackBegin()
	{
		if (GetDisplayDamaged != null && GetDisplayDamaged.GetText != null)
		{
			GetDisplayDamaged.GetText.enabled = false;
		}
		CustomActionFromDashBeginAttack();
	}

	protected virtual void CustomActionFromDashBeginAttack()
	{
		Action(CharacterAction.ACTION_BOSS_DASHATTACK_BEGIN);
	}

	protected virtual void DashAttacking()
	{
		isDashAttacking = true;
		CustomActionFromDashIngAttack();
	}

	protected virtual void CustomActionFromDashIngAttack()
	{
		Action(CharacterAction.ACTION_BOSS_DASHATTACK_ING);
	}

	/// <summary>
	/// The dash runs left until the weapon reaches the player (a hit) or leaves the field.
	/// </summary>
	protected virtual void Update()
	{
		if (!isDashAttacking || DieConfirm())
		{
			return;
		}
		transform.position += Vector3.left * dashAttackSpeed * Time.deltaTime;
		PCBehavior player = UnitySingleton<InGamePlayManager>.instance.GetPlayer;
		if (player != null && transform.position.x <= player.transform.position.x + 1f)
		{
			BossWeaponBehavior weapon = GetComponentInChildren<BossWeaponBehavior>();
			if (weapon != null)
			{
				weapon.TriggerCollision();
			}
			DashAttackEnd();
		}
		else if (transform.position.x < gameStartPosInMainGame - 30f)
		{
			DashAttackEnd();
		}
	}

	protected virtual void DashAttackEnd()
	{
		isDashAttacking = false;
		CustomActionFromDashEndAttack();
	}

	protected virtual void CustomActionFromDashEndAttack()
	{
		Action(CharacterAction.ACTION_BOSS_DASHATTACK_END);
		SetRevertStartPos(dashAttackRevertDelay, dashAttackRevertSpeed, true);
	}

	/// <summary>
	/// A hit during the dash counters it: the dash stops and the boss goes back.
	/// </summary>
	protected virtual bool CounterAttackSuccess()
	{
		isDashAttacking = false;
		SoundStopFromCounterAttack();
		SetRevertStartPos(dashAttackRevertDelay, dashAttackRevertSpeed, true);
		return true;
	}

	protected virtual void SoundStopFromCounterAttack()
	{
		UnitySingleton<AudioManager>.instance.StopSound("BossDash");
	}
	#endregion

	#region Damage
	void OnTriggerEnter2D(Collider2D other)
	{
		PlayerWeaponHit(other);
	}

	public override void TakeDamaged(int damage)
	{
		if (isDashAttacking && CounterAttackSuccess())
		{
			return;
		}
		base.TakeDamaged(damage);
		if (!DieConfirm())
		{
			PlaySoundFromDamagedRoutine();
		}
	}

	protected virtual void PlaySoundFromDamagedRoutine()
	{
		UnitySingleton<AudioManager>.instance.PlaySound("Cut02");
	}

	/// <summary>
	/// Sent by name when the player's super attack cut-in begins: the pattern stops.
	/// </summary>
	protected virtual void ReceiveSuperAttackBegin()
	{
		StopAllCoroutines();
		isDashAttacking = false;
		Action(CharacterAction.ACTION_BOSS_IDLE);
	}

	/// <summary>
	/// The super attack hit: the sprite takes its colour and the boss goes back to its place.
	/// </summary>
	protected virtual void receiveSuperAttack(Color changeColor)
	{
		if (GETSprite != null)
		{
			GETSprite.color = changeColor;
		}
		SetRevertStartPos(dashAttackRevertDelay, dashAttackRevertSpeed, true);
	}

	protected override void DieEventStart()
	{
		StopAllCoroutines();
		isDashAttacking = false;
		Action(CharacterAction.ACTION_BOSS_DIE);
		InGamePlayManager manager = UnitySingleton<InGamePlayManager>.instance;
		manager.Score = stat.score;
		manager.GETKillExp += stat.exp;
		DropItems("Item_GCoin", new Vector3(transform.position.x, 0f, 0f), MathHelper.GetProbability(stat.gCoinL, stat.gCoinH));
		BossDialog(BossDialogPlayingState.End, BossClear);
	}

	/// <summary>
	/// The run ends as a clear; after stage 5-10 its ending comic plays first.
	/// </summary>
	void BossClear()
	{
		InGamePlayManager manager = UnitySingleton<InGamePlayManager>.instance;
		DataManager data = UnitySingleton<DataManager>.instance;
		if (data.GETGameMode == GameMode.Normal && data.Chapter == 5 && data.Stage == 10)
		{
			UIGameEnding0510Panel ending = UnitySingleton<UIManager>.instance.ShowPanel(UI_PANEL.GAME_ENDING_0510_PANEL, false) as UIGameEnding0510Panel;
			if (ending != null)
			{
				ending.StartEnding(() => manager.GameEnd(true));
				return;
			}
		}
		manager.GameEnd(true);
	}
	#endregion
}
