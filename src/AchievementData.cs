public class AchievementData
{
	public string Name;
	public string Target;
	public int TargetCount;
	public int Points;
	public int NowCount;
	//1 once NowCount reaches TargetCount
	public int IsGotIt;
}
