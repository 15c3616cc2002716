using UnityEngine;

/// <summary>
/// A tutorial window named after its TutorialName: its close button hides it and ends that
/// tutorial for good.
/// </summary>
public class TutorialWindow : MonoBehaviour
{
	protected string tutorialName;
	
	public void Show()
	{
		tutorialName = (string)typeof(TutorialName).GetField(GetType().Name).GetValue(null);
		gameObject.SetActive(true);
	}
	
	public void Close()
	{
		gameObject.SetActive(false);
		ControlManager.Instance().SetEndTutorial(tutorialName);
	}
}
