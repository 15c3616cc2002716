/// <summary>
/// An Attacker that adds nothing of its own; the skill ball carries one.
/// </summary>
public class WeaponBase : Attacker
{
}
