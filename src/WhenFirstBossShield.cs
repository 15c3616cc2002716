public class WhenFirstBossShield : TutorialWindow
{
	/// <summary>
	/// The same window, shown on gate 3, ends WhenGate3BossShield instead.
	/// </summary>
	public void Gate3BossShow()
	{
		Show();
		tutorialName = TutorialName.WhenGate3BossShield;
	}
}
