/*
 * An enemy's hit points, which AttackRegionSys lowers by an attacker's damage.
 */
using UnityEngine;

public class EnemyController : MonoBehaviour
{
	public float HitPoint;
}
