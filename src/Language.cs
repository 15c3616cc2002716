using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Texts by key from Resources/Language.txt, a line KEY=Text each; an unknown key shows as itself.
/// </summary>
public static class Language
{
	private static Dictionary<string,string> texts;
	
	public static string Get(string key)
	{
		if (texts == null)
		{
			texts = new Dictionary<string,string>();
			foreach (string line in ((TextAsset)Resources.Load("Language")).text.Split('\n'))
			{
				string[] pair = line.Trim().Split('=');
				if (pair.Length == 2)
				{
					texts[pair[0]] = pair[1];
				}
			}
		}
		string text;
		return texts.TryGetValue(key, out text) ? text : key;
	}
}
