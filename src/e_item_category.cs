/// <summary>
/// none is 0, the default value; avatar, item and consume_item are 1 to 3.
/// </summary>
public enum e_item_category
{
	none,
	avatar,
	item,
	consume_item
}
