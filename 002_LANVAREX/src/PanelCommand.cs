using System;

/// <summary>
/// A command that hands its arguments to a panel's method: Excute(arg) and Excute(args) both run
/// it with the arguments as an array, and answer what it answers.
/// </summary>
public class PanelCommand : Command
{
	Func<object[], bool> run;

	public PanelCommand(Func<object[], bool> panelRun)
	{
		run = panelRun;
	}

	public override bool Excute()
	{
		return run(new object[0]);
	}

	public override bool Excute(object arg)
	{
		return run(new object[] { arg });
	}

	public override bool Excute(params object[] args)
	{
		return run(args);
	}
}
