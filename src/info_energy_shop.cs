/// <summary>
/// One energy shop row, keyed by id.
/// </summary>
public class info_energy_shop
{
	public int info_id;
}
