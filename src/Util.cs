/// <summary>
/// Treats a table id as valid only when it is above zero.
/// </summary>
public class Util
{
	public Util()
	{
	}

	public static bool is_valid_table_id(int p_table_id)
	{
		if(p_table_id > 0)
		{
			return true;
		}

		return false;
	}
}
