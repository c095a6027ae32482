using System.Collections.Generic;
using UnityEngine;
using LANVAREX;

/// <summary>
/// The Infinity run: its play time, its waves and its time limit. The run starts (StartTimeWatch,
/// at the map name's end) with wave 1. A wave is the Table_InfinityPool row of its number (a wave
/// past the table's last row takes the last row): one monster of each prefab path listed (under
/// Character/NPC/), waveSpacing units apart from waveStartX. When none of them is left in play the
/// next wave comes and the wave panel shows its number. A wave gives the time of its
/// Table_InfinityBonusTime row, a kill the monster's Time, and a kill count that reaches a
/// Table_InfinityKill Condition that row's TimeReward and its rewards. The run ends when its time
/// runs out, or when the player falls.
/// </summary>
public class InfinityManager : UnitySingleton<InfinityManager>
{
	public float waveStartX = 12f;
	public float waveSpacing = 3f;

	float startTime = -1f;
	float remainTime;
	int rewardedKills;

	public void StartTimeWatch()
	{
		startTime = Time.time;
		remainTime = 0f;
		rewardedKills = 0;
		UnitySingleton<InGamePlayManager>.instance.GETCurrentInfinityWaveCount = 0;
		NextWave();
	}

	/// <summary>
	/// Whole seconds since StartTimeWatch (0 before it).
	/// </summary>
	public int GETPlayTime
	{
		get { return startTime < 0 ? 0 : (int)(Time.time - startTime); }
	}

	/// <summary>
	/// The seconds the run has left.
	/// </summary>
	public float GETRemainTime { get { return remainTime; } }

	/// <summary>
	/// The tables' row for the current wave: its own number, or the last row below it.
	/// </summary>
	public int GETTableWave
	{
		get
		{
			int wave = UnitySingleton<InGamePlayManager>.instance.GETCurrentInfinityWaveCount;
			int row = 0;
			foreach (int key in UnitySingleton<DataManager>.instance.InfinityPoolInfoDictionary.Keys)
			{
				if (key <= wave && key > row)
				{
					row = key;
				}
			}
			return row;
		}
	}

	void NextWave()
	{
		DataManager data = UnitySingleton<DataManager>.instance;
		InGamePlayManager manager = UnitySingleton<InGamePlayManager>.instance;
		manager.GETCurrentInfinityWaveCount++;
		int bonusTime;
		if (data.GETInfinityBonusTimeTable.TryGetValue(GETTableWave, out bonusTime))
		{
			AddTime(bonusTime);
		}
		InfinityPoolInfo pool;
		if (data.InfinityPoolInfoDictionary.TryGetValue(GETTableWave, out pool))
		{
			UnitySingleton<MonsterMananger>.instance.WaveOut(pool.MonsterNameList, waveStartX, waveSpacing);
		}
		if (manager.GETCurrentInfinityWaveCount > 1)
		{
			UnitySingleton<UIManager>.instance.ShowPanel(UI_PANEL.WAVE_PANEL, false);
		}
	}

	void Update()
	{
		InGamePlayManager manager = UnitySingleton<InGamePlayManager>.instance;
		if (startTime < 0f || UnitySingleton<DataManager>.instance.GETGameMode != GameMode.Infinity || !manager.GETAllGameStateRun || manager.GETGameResult != GameResult.None)
		{
			return;
		}
		remainTime = Mathf.Max(0f, remainTime - Time.deltaTime);
		if (remainTime <= 0f)
		{
			manager.GameEnd(false);
		}
		else if (UnitySingleton<MonsterMananger>.instance.GetActiveMonsterList().Count == 0)
		{
			NextWave();
		}
	}

	/// <summary>
	/// A monster of the run fell: its time, then the rewards of each kill count passed.
	/// </summary>
	public void Kill(int time)
	{
		AddTime(time);
		int kills = UnitySingleton<InGamePlayManager>.instance.RushCount;
		Dictionary<int, CompensationAct> rewards = UnitySingleton<DataManager>.instance.GetCompensationDictionary();
		if (rewards != null)
		{
			foreach (CompensationAct act in rewards.Values)
			{
				if (rewardedKills < act.CompensationValue && act.CompensationValue <= kills)
				{
					AddTime(act.timeReward);
					foreach (CompensationType type in act.typeList)
					{
						Reward(type, act.value);
					}
				}
			}
		}
		rewardedKills = kills;
	}

	/// <summary>
	/// A kill reward, as the item of its kind gives it: health, mana, gold, or the attack x2 for
	/// value seconds.
	/// </summary>
	void Reward(CompensationType type, int value)
	{
		ItemManager items = UnitySingleton<ItemManager>.instance;
		switch (type)
		{
			case CompensationType.HP:
				items.AcquisitionItem(InGameItemType.RecoveryHP, value);
				break;
			case CompensationType.SP:
				items.AcquisitionItem(InGameItemType.RecoverySP, value);
				break;
			case CompensationType.Coin:
			case CompensationType.Gold:
				items.AcquisitionItem(InGameItemType.IncreaseMoney, value);
				break;
			case CompensationType.ATK:
				items.AttackX2(false, value);
				break;
		}
	}

	/// <summary>
	/// More time, shown as "+seconds" over the HUD's time left.
	/// </summary>
	void AddTime(int seconds)
	{
		if (seconds <= 0)
		{
			return;
		}
		remainTime += seconds;
		UIMainGamePanel panel = UnitySingleton<InGamePlayManager>.instance.GETMainGamePanel;
		if (panel != null && panel.infinityTimer != null && panel.infinityTimer.GetText != null)
		{
			panel.infinityTimer.GetText.Add(seconds, Color.green, 0.5f, default(Color), default(Color));
		}
	}
}
