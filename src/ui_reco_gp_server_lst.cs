/*
 * A row in the recommended-server list that fills its child items from a slice of the owning
 * panel's recommended entries. The panel's wrap content calls set_idx for each visible row,
 * add_item registers the children, and the items read and set this row's drag flag during press,
 * drag and release.
 */
using UnityEngine;
using System.Collections.Generic;

public class ui_reco_gp_server_lst : MonoBehaviour
{
	ui_reco_server_lst _panel;
	public UILabel _lbl_name;
	bool _b_insert = false;
	public bool		_b_drag = false;
	public	int		_idx = -1;

	public List<ui_reco_server_lst_item> _lst_item = new List<ui_reco_server_lst_item>();

	public int		_idx_selected			= -1;
/* virtual */ void Update ()
	{
	}

	public void set_idx( int p_idx, ui_reco_server_lst p_pl )
	{
		_panel = p_pl;
		_idx = p_idx;

		if( _idx >= _panel._cnt_group)
		{
			gameObject.SetActive( false );
			return;
		}

		gameObject.SetActive( true );

		// With _item 3, row 2 starts at entry 6, and child k shows entry 6 + k.
		int idx_start = _idx * _panel._item;

		int _item_max = _lst_item.Count;

		for( int k = 0; k < _item_max; k++ )
		{
			ui_reco_server_lst_item l_sgi = _lst_item[k];
			int idx = idx_start + k;
			// Children past the end of the list are reset and hidden, which is how a last, partly
			// filled row is shown.
			if(p_pl._lst_reco.Count <= idx)
			{
				l_sgi.reset();
				l_sgi.gameObject.SetActive ( false );
				continue;
			}
	
			FenteRio.service_info.st_gsg_info p_gsi = p_pl._lst_reco[idx];
			l_sgi.set_info( this, idx, p_gsi );
		}
	}

	public void set_active_selected( bool p_val )
	{
		for(int i = 0; i < _lst_item.Count;i++)
		{
			if(null != _lst_item[i])
				_lst_item[i].set_active_selected( p_val );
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

	public void on_event_press()
	{
	}

	public void on_event_release()
	{
	}

	public void on_event_drag()
	{
	}
	public void  add_item( GameObject p_item )
	{
		ui_reco_server_lst_item l_item = p_item.GetComponent< ui_reco_server_lst_item > ();
		if( null != l_item )
		{
			_lst_item.Add( l_item);
		}
	}
}
