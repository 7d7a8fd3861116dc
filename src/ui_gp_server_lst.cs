/*
 * One entry in the list of server groups. set_idx binds it to a row of the owning panel, hides it
 * when that row does not exist, and labels it with the range of server numbers the row covers. A
 * press and release without a drag in between selects it: the panel's old highlight is cleared,
 * the row is stored as selected and the panel's server list is rebuilt for it. Press clears the
 * panel's shared drag flag, drag sets it, and release checks it, so a scroll gesture never counts
 * as a selection.
 */
using UnityEngine;

public class ui_gp_server_lst : MonoBehaviour
{
	ui_panel_select_server _panel;
	public UISprite _spr_selected;
	public UILabel _lbl_name;
	bool _b_insert = false;
	public int _idx = -1;

/* virtual */ void Update ()
	{
	}

	public void set_idx( int p_idx, ui_panel_select_server p_pl )
	{
		_panel = p_pl;
		_idx = p_idx;

		if( p_pl._lst_row.Count <= p_idx)
		{
			gameObject.SetActive( false );
			_b_insert = false;
			return;
		}

		if( null != _panel )
		{
			if( _panel._idx_selected == _idx )
			{
				set_active_selected( true );
			}
			else
			{
				set_active_selected( false );
			}
		}

		gameObject.SetActive( true );
		_b_insert = false;

		if( null != _lbl_name )
		{
			// Row value 2 with _item 3 gives the range 7 to 9.
			int step = _panel._lst_row[ _idx ] * _panel._item + 1;
			int step2 = _panel._lst_row[ _idx ] * _panel._item + _panel._item;
			string txt = table_string.singleton.get_string_by_key( 1016 );
			_lbl_name.text = string.Format( txt, step, step2 );
		}
	}

	public void set_active_selected( bool p_val )
	{
		if( null != _spr_selected )
		{
			_spr_selected.gameObject.SetActive( p_val );
		}
	}
	public void on_event_press()
	{
		if( _panel == null )
		{
			return;
		}
		_panel.set_ui_drag( false );
	}

	public void on_event_release()
	{
		if( _panel == null )
		{
			return;
		}
		if( _panel.is_ui_drag() )
		{
			_panel.set_ui_drag( false );
			return;
		}

		_panel.set_ui_drag( false );


		if( null != _panel )
		{
			_panel.set_active_selected( false );
			_panel._idx_selected = _idx;
			_panel._ui_server_lst.build_list( _panel._lst_row[ _idx ] );
		}

		set_active_selected(true);
	}

	public void on_event_drag() {
		if( _panel == null )
		{
			return;
		}
		_panel.set_ui_drag( true );
	}
}
