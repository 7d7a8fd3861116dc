/// <summary>
/// Its single member, gold, is 0 and therefore the default value.
/// </summary>
public enum e_personal_siege_resource_type
{
	gold,
}
