/*
 * Shows the servers of one group in the full server list. set_info must be called first to supply
 * the owning panel, whose _item sets the group size. build_list then labels the group with its
 * number range and fills each child item with its entry from the service's server list, hiding the
 * items past the end of that list.
 */
using UnityEngine;
using System.Collections.Generic;
using FenteRio;

public class ui_server_lst : MonoBehaviour
{
	ui_panel_select_server						_panel;
	public	UILabel										_lbl_name		= null;
	public	List<ui_server_lst_item>					_lst_item		= new List<ui_server_lst_item>();
	public	int											_idx			= -1;
	// Use this for initialization
/* virtual */ void Start ()
	{
	}
	
	// Update is called once per frame
/* virtual */ void Update ()
	{
	}

	public void set_text()
	{
	}

	public void set_info( ui_panel_select_server p_pl )
	{
		_panel = p_pl;
	}

	public void build_list( int p_idx )
	{
		List<FenteRio.service_info.st_gsg_info> _st_gsg_info = null;
		int _cnt = 0;
		if( null != FenteRio.service_info.singleton )
		{
			_st_gsg_info = FenteRio.service_info.singleton._st_gsg_info_list;
			if( null != _st_gsg_info )
			{
				_cnt = _st_gsg_info.Count;
			}
		}
		_idx = p_idx;
		if(null != _lbl_name)
		{
			string txt = table_string.singleton.get_string_by_key( 1017 );
			// Group 1 with _item 3 is labelled 4 to 6, and its children 0 to 2 show entries 3 to
			// 5.
			int step = _idx * _panel._item + 1;
			int step2 = _idx * _panel._item + _panel._item;
			_lbl_name.text = string.Format(txt, step, step2);
		}
		
		gameObject.SetActive( true );
		for(int k = 0; k < _lst_item.Count; k++ )
		{
			int temp = _idx * _panel._item + k;
			ui_server_lst_item pl = _lst_item[k];
			if( null== pl )
			{
				continue;
			}

			if( null != _st_gsg_info )
			{
				if( _cnt > temp )
				{
					pl.gameObject.SetActive( true );
					FenteRio.service_info.st_gsg_info p_gsi = _st_gsg_info[ temp ];
					// A null entry leaves the item visible, still showing whatever it showed
					// before.
					if( null != p_gsi )
					{
						pl.set_info( _panel, temp, p_gsi );
					}
				}
				else
				{
					pl.gameObject.SetActive( false );
				}
			}
			else
			{
				// With no service list, the items get placeholder text but stay hidden.
				pl.set_info( temp );
				pl.gameObject.SetActive( false );
			}
		}
	}

	public void set_active( bool p_val )
	{
		gameObject.SetActive( p_val );
	}

	public void  add_item( GameObject p_item )
	{
		ui_server_lst_item l_item = p_item.GetComponent< ui_server_lst_item > ();
		if( null != l_item )
		{
			_lst_item.Add( l_item);
		}
	}
}
