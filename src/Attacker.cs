using UnityEngine;

/// <summary>
/// What deals damage, and whose it is.
/// </summary>
public class Attacker : MonoBehaviour
{
	public enum HurtType { HURT, POBATI }
	public enum EffectType { NORMAL, DOUBLE_ATTACK }
	public PlayerLogicManager Owner;
	public float Damage;
	public EffectType _effectType;
}
