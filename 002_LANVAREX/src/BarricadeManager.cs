using LANVAREX;

/// <summary>
/// Pool of the stage's barricades (chapters 1-3 and 4-5 have their own sets).
/// </summary>
public class BarricadeManager : ObjectPoolBase<BarricadeManager>
{
	protected override void Init()
	{
		base.Init();
		BeginReset();
	}

	public override void BeginReset()
	{
		base.BeginReset();
		StartPosX = 20;
		CreatePool(UnitySingleton<DataManager>.instance.Chapter <= 3 ? TK2DResourcesPath.Stage123BarricadePath : TK2DResourcesPath.Stage45BarricadePath, -1);
	}
}
