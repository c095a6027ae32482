/// <summary>
/// Holds one stage's texts for the stage select (name, needed level, needed mandu, clear rewards),
/// all kept as the strings given.
/// </summary>
public class StageSelectDisplayStageInfo
{
	public string stageName;
	public string stageNeedLevel;
	public string stageNeedMandu;
	public string[] stageClearRewards;

	public StageSelectDisplayStageInfo(string stageName, string stageNeedLevel, string stageNeedMandu, string[] stageClearRewards)
	{
		this.stageName = stageName;
		this.stageNeedLevel = stageNeedLevel;
		this.stageNeedMandu = stageNeedMandu;
		this.stageClearRewards = stageClearRewards;
	}
}
