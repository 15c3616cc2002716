using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts a new player on a 16:9 screen and drives the start's scenes and commands; the
/// engine's state is shared, so the tests run one at a time.
/// </summary>
public abstract class GameTest
{
	protected GameTest()
	{
		PlayerPrefs.DeleteAll();
		Time.timeScale = 1;
		Screen.width = 1280;
		Screen.height = 720;
	}

	protected static PlayerLogicManager Player => PlayerLogicManager.Instance();

	protected static void Run(params string[] commands)
	{
		foreach (string command in commands)
		{
			Assert.Equal("", Program.Run(command));
		}
	}

	protected static void Attack(int times)
	{
		Run(Enumerable.Repeat("tap attack", times).ToArray());
	}

	protected static GameObject Find(string name)
	{
		return GameObject.Find(name);
	}

	protected static UIButton.CONTROL_STATE State(string name)
	{
		return Find(name).GetComponent<UIButton>().controlState;
	}

	protected static string Text(string name)
	{
		return Find(name).GetComponent<SpriteText>().Text;
	}
}
