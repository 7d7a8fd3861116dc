/*
 * Builds the recommended-server list. set_info collects the service entries that carry user info,
 * sizes a UIWrapContent to hold them in groups of _item, and lets the wrap content fill each
 * visible row through on_initialize. Each row is a ui_reco_gp_server_lst that reads _lst_reco,
 * _item and _cnt_group back from this panel. Row indices run from minIndex up to 0, and
 * on_initialize makes them positive before passing them on.
 */
using UnityEngine;
using System.Collections.Generic;

public class ui_reco_server_lst : MonoBehaviour
{
	public ui_panel_select_server 									_panel;
	public UIWrapContent								_ui_wrap_cont = null;
	public  List<ui_reco_gp_server_lst>				_lst_group = new List<ui_reco_gp_server_lst>();

	public  List<FenteRio.service_info.st_gsg_info>		_lst_reco = new List<FenteRio.service_info.st_gsg_info>();

	public  int										_item = 3;
	public  int										_slot = 1;

	public int _cnt_group = 0;
	public int _idx_selected = -1;
	public bool _b_clear = false;
	public bool _b_drag = false;
	public UILabel _lbl_name;
	public void set_info( ui_panel_select_server p_panel )
	{
		_panel = p_panel;

		set_text();

		if( null == _ui_wrap_cont )
		{
			return;
		}

		// The callback is hooked up before SortBasedOnScrollMovement runs, so the rows get filled
		// when the wrap content lays them out.
		_ui_wrap_cont.onInitializeItem = on_initialize;

		List<FenteRio.service_info.st_gsg_info> _st_gsg_info = null;
		if( null != FenteRio.service_info.singleton )
		{
			_st_gsg_info = FenteRio.service_info.singleton._st_gsg_info_list;
		}

		if( null != _st_gsg_info )
		{
			for( int i = 0; i < _st_gsg_info.Count; i++ )
			{
				FenteRio.service_info.st_gsg_info pl = _st_gsg_info[i];
				if( null == pl )
				{
					continue;
				}
				// Entries without user info have no character to show and are left out.
				if( null == pl._user_info )
				{

				}
				else
				{
					_lst_reco.Add( pl );
				}
			}
		}

		if(_lst_reco.Count <= 0)
		{
			return;
		}

		int _max = _lst_reco.Count;
		int _gp_cnt = _max / _item;
		_cnt_group = _gp_cnt + 1;
		_ui_wrap_cont.maxIndex = 0;

		if(_max <= 0)
		{
			_ui_wrap_cont.gameObject.SetActive ( false );
			return;
		}
		
		// With 7 entries and _item 3, _gp_cnt is 2 and _cnt_group is 3; because 7 % 3 is not 0,
		// minIndex becomes -2, giving rows -2 to 0 for groups 2, 1 and 0.
		if( _gp_cnt == 1 || ( _gp_cnt > 1 && _max % _item != 0 ) )
		{
			_ui_wrap_cont.minIndex = -_gp_cnt;
		}
		else
		{
			_ui_wrap_cont.minIndex = -( _gp_cnt - 1 );
		}
		
		_ui_wrap_cont.gameObject.SetActive ( true );
		_ui_wrap_cont.SortBasedOnScrollMovement();
	}

	void set_text()
	{

		if( _lbl_name != null )
		{
			_lbl_name.text = table_string.singleton.get_string_by_key(2096);
		}
	}

	public void on_initialize( GameObject go, int wrapIndex, int realIndex )
	{
		// A realIndex of -2 becomes group 2.
		int temp = Mathf.Abs( realIndex );
		ui_reco_gp_server_lst p_ui = go.GetComponent< ui_reco_gp_server_lst >();
		if( null != p_ui )
		{
			p_ui.set_idx( temp, this );
		}
	}

	public void set_active_selected( bool p_val )
	{
		for( int i = 0; i < _lst_group.Count; i++ )
		{
			if( null != _lst_group[ i ] )
				_lst_group[ i ].set_active_selected( p_val );
		}
	}
	
	public void set_depth( int p_depth )
	{
		mgr_gui.adjust_depth( gameObject, p_depth );
	}

	public void request_update()
	{
		if( null != _ui_wrap_cont)
		{
			_ui_wrap_cont.SortBasedOnScrollMovement();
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

	public void  add_ui_group( GameObject p_item )
	{
		ui_reco_gp_server_lst l_item = p_item.GetComponent< ui_reco_gp_server_lst > ();
		if( null != l_item )
		{
			_lst_group.Add( l_item);
		}
	}
}
