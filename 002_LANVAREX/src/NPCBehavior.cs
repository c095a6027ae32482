using UnityEngine;

/// <summary>
/// A monster of the stage. Each kill counts toward the run's rush count (twice with the rush
/// booster), and the dead monster goes back to its pool.
/// </summary>
public class NPCBehavior : CharacterBehavior
{
	public float PositionX { get { return transform.position.x; } }

	protected override void DieEventStart()
	{
		base.DieEventStart();
		InGamePlayManager manager = UnitySingleton<InGamePlayManager>.instance;
		manager.RushCount += 1 + manager.GETThumBoosterRushCountX2;
		ResourceManager.HidePoolItem(gameObject);
	}
}
