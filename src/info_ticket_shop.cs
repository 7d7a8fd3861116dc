/// <summary>
/// One ticket shop row, keyed by id.
/// </summary>
public class info_ticket_shop
{
	public int info_id;
}
