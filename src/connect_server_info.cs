/*
 * Carries a version, a list of group entries and an id and password pair.
 */
using System.Collections.Generic;
using qualalio;

public class connect_server_info
{
	public connect_server_info()
	{
	}

	/// <summary>
	/// True only when _version is above 100. For example, 100 gives false and 101 gives true.
	/// </summary>
	public bool is_need_update()
	{
		return 100 < this._version;
	}

	public int _version;

	public List<gs_group_info> _lst_info = new List<gs_group_info>();

	public string _id = string.Empty;

	public string _pw = string.Empty;
}
