using UnityEngine;

/// <summary>
/// Shows the text of a Language key in the SpriteText on its object.
/// </summary>
public class TextHandler : MonoBehaviour
{
	public string key;
	
	public void SetOneTextIndex(string k)
	{
		key = k;
		GetComponent<SpriteText>().Text = Language.Get(k);
	}
}
