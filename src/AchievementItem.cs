using UnityEngine;

/// <summary>
/// One row of the achievement list.
/// </summary>
public class AchievementItem : MonoBehaviour
{
	public SpriteText TxtName; public SpriteText Target; public SpriteText TargetCount; public SpriteText Points; public SpriteText NowCount;
	public GameObject IsGotIt;
}
