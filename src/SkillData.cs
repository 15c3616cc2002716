/// <summary>
/// One skill's cooldown in seconds and its damage: the player's damage times SkillDamage plus
/// SkillDamageAdd.
/// </summary>
public class SkillData
{
	public float CD;
	public float SkillDamage;
	public float SkillDamageAdd;
}
