using UnityEngine;

/// <summary>
/// A skill's cooldown overlay: shown while the time counts down, then hidden with the skill button
/// enabled again.
/// </summary>
public class SkillCD : MonoBehaviour
{
	public UIButton SkillButton;
	private float cdTime;
	
	public void SetSkillCDTime(float t)
	{
		cdTime = t;
		gameObject.SetActive(true);
	}
	
	void Update ()
	{
		cdTime -= Time.deltaTime;
		if (cdTime <= 0)
		{
			ResetSkillCd();
		}
	}
	
	public void ResetSkillCd()
	{
		cdTime = 0;
		gameObject.SetActive(false);
		SkillButton.SetControlState(UIButton.CONTROL_STATE.NORMAL);
	}
}
