/*
 * Delayed blast that waits stayT seconds, sets its child weapon's damage from the player and
 * Skill5, then fires one capsule hit at its position.
 */
using UnityEngine;

public class MissileBall : MonoBehaviour 
{
	WeaponBase attacker;
	GameObject[] targetEnemy;
	float stayT = 1.9f;
	// Use this for initialization
	void Start () 
	{
		attacker = gameObject.GetComponentInChildren<WeaponBase>();
		attacker.Owner = GameObject.FindWithTag("Player").GetComponent<PlayerLogicManager>();
		// Enemies are gathered once here, so later spawns are not in the target list.
		targetEnemy = GameObject.FindGameObjectsWithTag ("Enemy");
	}
	
	// Update is called once per frame
	void Update () 
	{
		stayT-= Time.deltaTime;
		if(stayT < 0)
		{
			if(attacker == null)
			{
				Debug.Log ("Attacker is null.....");
			}
			// Damage is PlayerDamage times SkillDamage plus SkillDamageAdd: 10 × 1.5 + 5 = 20.
			attacker.Damage = PlayerLogicManager.Instance().PlayerDamage * 
				PlayerLogicManager.Instance().Skill5.SkillDamage
				+PlayerLogicManager.Instance().Skill5.SkillDamageAdd;
			AttackRegionSys.FireCapsuleDamage(5f,transform.position, attacker, Attacker.HurtType.POBATI,targetEnemy);
			// Pushing the timer to 100 keeps the blast from firing again for 100 seconds.
			stayT = 100f;
		}
	}
}
