/// <summary>
/// Gold shop rows keyed by info_id.
/// </summary>
public class table_gold_shop : table_shop_rows<table_gold_shop, info_gold_shop>
{
	public info_gold_shop get_info_gold_shop(int p_id)
	{
		return find(p_id);
	}
}
