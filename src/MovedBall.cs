/*
 * Seeking orb tied to the player's weapon. It targets the nearest living enemy within a ground
 * distance of 120. After stayTime it moves toward that enemy at 8 units per second and searches
 * again once the target is gone. Every 0.5 seconds it fires a double-attack capsule hit of radius
 * 3 against the last list of enemies found.
 */
using UnityEngine;

public class MovedBall : MonoBehaviour 
{
	GameObject[] targetEnemy;
	public Transform finalTarget;
	WeaponBase attacker;
	public float stayTime = 1f;
	float attackTime = 0.5f;
	/// <summary>
	/// This is the best distance so far, and FindTarget only lowers it, so Update resets it to 120
	/// before searching again.
	/// </summary>
	private float _lenMin = 120f;
	// Use this for initialization
	void Start () 
	{
		attacker = gameObject.GetComponentInChildren<WeaponBase>();
		attacker.Owner = GameObject.FindWithTag("Player").GetComponent<PlayerLogicManager>();
		FindTarget ();
	}

	void FindTarget ()
	{
		targetEnemy = GameObject.FindGameObjectsWithTag ("Enemy");
		foreach (var item in targetEnemy) {
			var enemy = item.GetComponent<EnemyController>();
			if(enemy.HitPoint > 0){
				Vector3 _offset = enemy.transform.position - this.transform.position;
				// Height is dropped so enemies are ranked by ground-plane distance.
				_offset.y = 0;
				float _len = _offset.magnitude;
				if(_len < _lenMin){
					_lenMin = _len;
					finalTarget = enemy.transform;
				}
			}
		}
	}
	
	// Update is called once per frame
	void Update () 
	{	
		attackTime-= Time.deltaTime;
		stayTime -= Time.deltaTime;
		if(stayTime < 0)
		{
			if(finalTarget != null)
			{
				Vector3 _offset = finalTarget.position-transform.position;
				// Movement stops once the squared distance is 1.5 or less, about 1.22 units.
				if(_offset.sqrMagnitude > 1.5f)
				{
					// One is added to y before normalizing, which tilts the path upward: (3,0,4)
					// becomes (3,1,4).
					_offset.y ++;
					_offset.Normalize();
					transform.Translate(_offset*Time.deltaTime*8f);
				}
			}
			else
			{
				_lenMin = 120f;
				FindTarget();
			}
		}
		// attackTime counts down from the start regardless of stayTime, so hits begin at 0.5
		// seconds.
		if(attackTime <= 0)
		{
            attacker._effectType = Attacker.EffectType.DOUBLE_ATTACK;
			AttackRegionSys.FireCapsuleDamage(3f,transform.position, attacker, Attacker.HurtType.HURT,targetEnemy);
			attackTime = 0.5f;
		}
	}
}
