/// <summary>
/// none is 0; the nine kinds from base_skill to set run from 1 to 9.
/// </summary>
public enum e_skill_type
{
	none = 0, base_skill, base_sub, leader, active, assistant, passive, weapon, subelement, set,
}
