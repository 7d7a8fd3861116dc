/// <summary>
/// One gold shop row: the item (by table id) it sells and the enchant level it adds.
/// </summary>
public class info_gold_shop
{
	public int info_id;
	public int info_item_code_level;
	public int info_item_add_level;
}
