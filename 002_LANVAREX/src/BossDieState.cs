using System;

/// <summary>
/// The boss's death state: plays its "Die" clip.
/// </summary>
public class BossDieState : CharacterStateRoot
{
	public override void OnEnter(Action callback)
	{
		base.OnEnter(callback);
		TK2DHelper.PlayAnimation(gameObject, "Die");
	}
}
