namespace LANVAREX
{
	/// <summary>
	/// Names of the methods that are called by name (UtilManager.CallFunctionFromTarget) on in-game objects.
	/// </summary>
	public enum ActionTrigger
	{
		ReceiveSuperAttackBegin
	}
}
