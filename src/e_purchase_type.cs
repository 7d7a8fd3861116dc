/// <summary>
/// Its only member, cash_shop, is 1, so the default value 0 matches no member.
/// </summary>
public enum e_purchase_type
{
	cash_shop = 1,
}
