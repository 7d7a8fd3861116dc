using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Server selection: the recommended servers, the group buttons (_item servers per group) and the
/// servers of the selected group. Picking a server closes the panel (ui_server_lst_item).
/// </summary>
public class ui_panel_select_server : ui_panel_base
{
	public ui_reco_server_lst			_ui_reco_server_lst	= null;
	public ui_server_lst				_ui_server_lst		= null;
	public List<ui_gp_server_lst>		_lst_gp				= new List<ui_gp_server_lst>();

	public int							_item			= 3;		//!< servers per group
	public List<int>					_lst_row		= new List<int>();	//!< group number shown by each group button
	public int							_idx_selected	= 0;
	bool								_b_drag			= false;

	/// <summary>
	/// One group per _item servers of the service info list; the first group is shown.
	/// </summary>
	public void set_info()
	{
		mgr_gui.singleton._pl_sel_server = this;

		int _cnt = 0;
		if( null != FenteRio.service_info.singleton && null != FenteRio.service_info.singleton._st_gsg_info_list )
		{
			_cnt = FenteRio.service_info.singleton._st_gsg_info_list.Count;
		}

		// 7 servers with _item 3 give the groups 0, 1 and 2.
		_lst_row.Clear();
		for( int i = 0; i * _item < _cnt; i++ )
		{
			_lst_row.Add( i );
		}

		if( null != _ui_reco_server_lst )
		{
			_ui_reco_server_lst.set_info( this );
		}

		for( int i = 0; i < _lst_gp.Count; i++ )
		{
			_lst_gp[i].set_idx( i, this );
		}

		if( null != _ui_server_lst )
		{
			_ui_server_lst.set_info( this );
			if( _idx_selected < _lst_row.Count )
			{
				_ui_server_lst.build_list( _lst_row[ _idx_selected ] );
			}
			else
			{
				_ui_server_lst.set_active( false );
			}
		}
	}

	public void set_ui_drag( bool p_val )
	{
		_b_drag = p_val;
	}

	public bool is_ui_drag()
	{
		return _b_drag;
	}

	//! highlight of every group button
	public void set_active_selected( bool p_val )
	{
		for( int i = 0; i < _lst_gp.Count; i++ )
		{
			if( null != _lst_gp[i] )
				_lst_gp[i].set_active_selected( p_val );
		}
	}

	public override void finish()
	{
		if( mgr_gui.singleton._pl_sel_server == this )
		{
			mgr_gui.singleton._pl_sel_server = null;
		}
		base.finish();
	}
}
