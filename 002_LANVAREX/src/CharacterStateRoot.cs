using System;
using FSM;

/// <summary>
/// Base of the character states in a CharacterBehavior's FSM. The state component is enabled only
/// while it is the current state.
/// </summary>
public class CharacterStateRoot : BaseState<CharacterBehavior>
{
	public CharacterBehavior character;

	public override void OnEnter(Action callback)
	{
		enabled = true;
		base.OnEnter(callback);
	}

	public override void OnLeave(Action callback)
	{
		enabled = false;
		base.OnLeave(callback);
	}
}
