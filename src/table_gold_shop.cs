/*
 * Keeps the gold shop rows in a dictionary and serves them through a static singleton, which the
 * component sets in Awake.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Gold shop rows keyed by info_id.
/// </summary>
public class table_gold_shop : MonoBehaviour
{
	public Dictionary<int, info_gold_shop> _dic_info = new Dictionary<int, info_gold_shop>();

	public void Awake()
	{
		m_singleton = this;
	}

	public info_gold_shop get_info_gold_shop(int p_id)
	{
		if (_dic_info.ContainsKey(p_id))
			return _dic_info[p_id];
		return null;
	}

	public static table_gold_shop singleton
	{
		get
		{
			return m_singleton;
		}
	}
	private static table_gold_shop m_singleton = null;
}
