/*
 * Keeps the energy shop rows in a dictionary and serves them through a static singleton, which the
 * component sets in Awake.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Energy shop rows keyed by info_id.
/// </summary>
public class table_energy_shop : MonoBehaviour
{
	public Dictionary<int, info_energy_shop> _dic_info = new Dictionary<int, info_energy_shop>();

	public void Awake()
	{
		m_singleton = this;
	}

	/// <summary>
	/// Returns null for an id that has no row.
	/// </summary>
	public info_energy_shop get_info_energy_shop(int p_id)
	{
		if (_dic_info.ContainsKey(p_id))
			return _dic_info[p_id];
		return null;
	}

	/// <summary>
	/// Stays null until an instance's Awake runs.
	/// </summary>
	public static table_energy_shop singleton
	{
		get
		{
			return m_singleton;
		}
	}
	private static table_energy_shop m_singleton = null;
}
