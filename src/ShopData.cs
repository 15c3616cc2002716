using UnityEngine;
using System.Collections.Generic;
using System.Reflection;

/// <summary>
/// The player's saved progress, all in PlayerPrefs: tutorial flags, unlocked floors, coins, gems and
/// achievements.
/// </summary>
public class ShopData
{
	private static ShopData _instance = null;
	public static ShopData Instance { get { if (_instance == null) { _instance = new ShopData(); } return _instance; } }
	private int coin;
	private int stone;
	
	/// <summary>
	/// Every TutorialName value with its saved flag; 1, pending, when none is saved.
	/// </summary>
	public Dictionary<string,int> GetTutorialList()
	{
		Dictionary<string,int> list = new Dictionary<string,int>();
		foreach (FieldInfo f in typeof(TutorialName).GetFields())
		{
			string n = (string)f.GetValue(null);
			list[n] = PlayerPrefs.GetInt(n, 1);
		}
		return list;
	}
	
	/// <summary>
	/// Whether the tutorial is still pending; it is saved as ended either way.
	/// </summary>
	public bool IsFirstOpen(string n)
	{
		bool first = PlayerPrefs.GetInt(n, 1) == 1;
		PlayerPrefs.SetInt(n, 0);
		return first;
	}
	
	public List<int> GetUnlockFloorByGateID(int gate)
	{
		List<int> floors = new List<int>();
		foreach (string f in PlayerPrefs.GetString("UnlockFloor" + gate).Split(','))
		{
			if (f != "")
			{
				floors.Add(int.Parse(f));
			}
		}
		return floors;
	}
	
	public void OpenFirstFloor(int gate)
	{
		PlayerPrefs.SetString("UnlockFloor" + gate, "1");
	}
	
	/// <summary>
	/// The unlocked floors of every stage, counted together.
	/// </summary>
	public int GetMaxGate()
	{
		int count = 0;
		for (int gate = 1; gate <= ControllerChallege.MapNames.Length; gate++)
		{
			count += GetUnlockFloorByGateID(gate).Count;
		}
		return count;
	}
	
	public int GetCoin(bool reload)
	{
		if (reload) { coin = PlayerPrefs.GetInt("Coin"); }
		return coin;
	}
	
	public int GetStone(bool reload)
	{
		if (reload) { stone = PlayerPrefs.GetInt("Stone"); }
		return stone;
	}
	
	/// <summary>
	/// Takes n gems and saves the rest when there are enough; otherwise leaves them.
	/// </summary>
	public bool ConsumeStone(int n, out int left, bool reload)
	{
		left = GetStone(reload);
		if (left < n)
		{
			return false;
		}
		stone = left -= n;
		PlayerPrefs.SetInt("Stone", stone);
		return true;
	}
	
	/// <summary>
	/// One achievement a line of Data/Achievement.txt, Name|Target|TargetCount|Points; the count
	/// reached is saved under "Achievement" and the line number.
	/// </summary>
	public List<AchievementData> GetAchievementList()
	{
		List<AchievementData> list = new List<AchievementData>();
		string[] lines = ((TextAsset)Resources.Load("Data/Achievement")).text.Trim().Split('\n');
		for (int i = 0; i < lines.Length; i++)
		{
			string[] f = lines[i].Trim().Split('|');
			AchievementData a = new AchievementData();
			a.Name = f[0]; a.Target = f[1]; a.TargetCount = int.Parse(f[2]); a.Points = int.Parse(f[3]);
			a.NowCount = PlayerPrefs.GetInt("Achievement" + (i + 1));
			a.IsGotIt = a.NowCount >= a.TargetCount ? 1 : 0;
			list.Add(a);
		}
		return list;
	}
}
