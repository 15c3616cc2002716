/*
 * Holds the player's fight numbers and flags and applies actions: ChangeState records the new
 * state and action, refills hit points on revive, copies SkillBall at the player's position for
 * skill 5, and adds one tenth of energy on each next attack. When energy reaches ten it returns to
 * zero, and ControlManager is put in charge and shows its energy bar tutorial. Instance finds the
 * Player-tagged object once and keeps it until that player is destroyed.
 */
using UnityEngine;

/// <summary>
/// The player in the fight: hit points, damage, skills and their cooldowns, the weapon in hand and
/// the energy bar, which ten attacks fill to charge skill 1.
/// </summary>
public class PlayerLogicManager : MonoBehaviour
{
	public enum LState { STATE_IDLE, STATE_ATTACK, STATE_ATTACK_L, STATE_ATTACK_D, STATE_ATTACK_SKILL, STATE_ATTACK_L_SKILL, STATE_ATTACK_D_SKILL, STATE_REVIVE, STATE_REVIVE_L, STATE_REVIVE_D }
	public enum LAction { ACTION_IDLE, ACTION_ATTACK_NEXT, ACTION_SKILL_1, ACTION_SKILL_2, ACTION_SKILL_4, ACTION_SKILL_5, ACTION_REVIVE }
	public float HitPoint; public float MaxHitPoint; public float PlayerDamage;
	public bool _canShoot;
	public bool _canAttack = true;
	public bool _swordSkill1ispress; public bool _longSkill1ispress;
	public SkillData Skill1; public SkillData Skill2; public SkillData Skill4; public SkillData Skill5;
	public bool Skill1isCD; public bool Skill2isCD; public bool Skill4isCD; public bool Skill5isCD;
	public float Skill1CDtime; public float Skill2CDtime; public float Skill4CDtime; public float Skill5CDtime;
	public GameObject moveJoyLeft;
	public string weaponInHandName;
	public bool HANDSWORD; public bool HANDLONG;
	public GameObject SkillBall;
	public LState state;
	public LAction action;
	//tenths of the energy bar
	public int energy;
	
	private static PlayerLogicManager _instance = null;
	
	public static PlayerLogicManager Instance ()
	{
		if (_instance == null) { _instance = GameObject.FindWithTag ("Player").GetComponent<PlayerLogicManager>(); }
		return _instance;
	}
	
	/// <summary>
	/// Clearing the cache lets a reloaded fight find its new player instead of the destroyed one.
	/// </summary>
	void OnDestroy() { _instance = null; }
	
	public void ChangeState(LState s, LAction a)
	{
		state = s;
		action = a;
		if (a == LAction.ACTION_REVIVE)
		{
			HitPoint = MaxHitPoint;
		}
		else if (a == LAction.ACTION_SKILL_5)
		{
			Object.Instantiate(SkillBall, transform.position, Quaternion.identity);
		}
		else if (a == LAction.ACTION_ATTACK_NEXT && ++energy == 10)
		{
			energy = 0;
			ControlManager.Instance().isInCharge = true;
			ControlManager.Instance().WhenFirstUseEnergyBar();
		}
	}
	
	public void ResumeJoy()
	{
		if (moveJoyLeft != null)
		{
			moveJoyLeft.SetActive(true);
		}
	}
}
