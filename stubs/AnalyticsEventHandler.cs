// Stand-in for the analytics service, which cannot be had here: each event is only logged.
using UnityEngine;

public class AnalyticsEventHandler
{
	public static AnalyticsEventHandler Instance = new AnalyticsEventHandler();

	public void EndLevel() { Debug.Log("Analytics: EndLevel"); }
	public void GiveUp() { Debug.Log("Analytics: GiveUp"); }
	public void Revive() { Debug.Log("Analytics: Revive"); }
}
