using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The body the gold, energy and ticket shop tables share: rows of R keyed by id, and the scene's
/// table object of class T as its singleton.
/// </summary>
public class table_shop_rows<T, R> : MonoBehaviour where T : table_shop_rows<T, R> where R : class
{
	public Dictionary<int, R> _dic_info = new Dictionary<int, R>();

	public void Awake()
	{
		m_singleton = (T)this;
	}

	protected R find(int p_id)
	{
		if (_dic_info.ContainsKey(p_id))
			return _dic_info[p_id];
		return null;
	}

	public static T singleton
	{
		get
		{
			return m_singleton;
		}
	}
	private static T m_singleton = null;
}
