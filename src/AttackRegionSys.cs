using UnityEngine;

public static class AttackRegionSys
{
	/// <summary>
	/// Every living enemy among the targets within radius of the centre, on the ground plane, loses
	/// the attacker's damage.
	/// </summary>
	public static void FireCapsuleDamage(float radius, Vector3 centre, Attacker attacker, Attacker.HurtType hurtType, GameObject[] targets)
	{
		foreach (GameObject target in targets)
		{
			EnemyController enemy = target.GetComponent<EnemyController>();
			Vector3 offset = target.transform.position - centre;
			offset.y = 0;
			if (enemy != null && enemy.HitPoint > 0 && offset.magnitude <= radius)
			{
				enemy.HitPoint -= attacker.Damage;
			}
		}
	}
}
