/// <summary>
/// Three amounts: small is 0, medium 1 and large 2.
/// </summary>
public enum e_personal_siege_resource_amount
{
	small,
	medium,
	large,
}
