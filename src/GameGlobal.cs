using UnityEngine;

/// <summary>
/// State that outlives a scene, and the scene changes.
/// </summary>
public static class GameGlobal
{
	public static int REVIVE_NUM;
	public static bool isPlayerDied;
	private static int firstOpen = -1;
	
	/// <summary>
	/// True through the whole first run of the game: the saved key is read once a run.
	/// </summary>
	public static bool IsFirstOpen()
	{
		if (firstOpen == -1)
		{
			firstOpen = PlayerPrefs.HasKey("FirstOpen") ? 0 : 1;
			PlayerPrefs.SetInt("FirstOpen", 0);
		}
		return firstOpen == 1;
	}
	
	public static void GoFight()
	{
		REVIVE_NUM = 0;
		isPlayerDied = false;
		Application.LoadLevel("Fight");
	}
	
	public static void ReturnGate()
	{
		Application.LoadLevel("Shop");
	}
}
