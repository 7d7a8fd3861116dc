/// <summary>
/// Energy shop rows keyed by info_id.
/// </summary>
public class table_energy_shop : table_shop_rows<table_energy_shop, info_energy_shop>
{
	public info_energy_shop get_info_energy_shop(int p_id)
	{
		return find(p_id);
	}
}
