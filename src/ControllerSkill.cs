/*
 * Answers the upgrade tip: no hides it; upgrade hides it and opens the skill panel.
 */
using UnityEngine;

public class ControllerSkill : MonoBehaviour
{
	public GameObject UpgradeTip;
	public GameObject SkillPanel;
	
	public void TipUpgradeNo()
	{
		UpgradeTip.SetActive(false);
	}
	
	public void UpgradeSkill()
	{
		UpgradeTip.SetActive(false);
		SkillPanel.SetActive(true);
	}
}
