using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// HUD background layouts by index.
/// </summary>
public class table__hud_bg : MonoBehaviour
{
	static table__hud_bg m_singleton;

	public static table__hud_bg singleton
	{
		get
		{
			return m_singleton;
		}
	}

	public Dictionary<int, hud_bg_info> _dic_info = new Dictionary<int, hud_bg_info>();

	void Awake()
	{
		m_singleton = this;
	}

	//! null for an index without a layout
	public hud_bg_info get_hud_bg_info( int p_index )
	{
		hud_bg_info info = null;
		_dic_info.TryGetValue( p_index, out info );
		return info;
	}
}
