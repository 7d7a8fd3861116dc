/// <summary>
/// Ticket shop rows keyed by info_id.
/// </summary>
public class table_ticket_shop : table_shop_rows<table_ticket_shop, info_ticket_shop>
{
	public info_ticket_shop get_info_ticket_shop(int p_id)
	{
		return find(p_id);
	}
}
