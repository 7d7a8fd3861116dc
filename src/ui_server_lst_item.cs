/*
 * Shows one server in the full list. set_info stores the entry, highlights it when its code
 * matches the GUI manager's selected server, and writes the status and the code followed by the
 * name, or by the url when there is no name, in a colour chosen by the status. on_select_server
 * records the entry as the selected server, gives it to the enter-game panel and asks the owning
 * panel to finish.
 */
using UnityEngine;
using FenteRio;
public class ui_server_lst_item : MonoBehaviour
{
	ui_panel_select_server		_panel;
	public	UILabel						_lbl_name		= null;
	public	UILabel						_lbl_info		= null;
	public int _idx = -1;
	FenteRio.service_info.st_gsg_info		_info			= null;

	public	GameObject					_spr_select		= null;
	// Use this for initialization
/* virtual */ void Start ()
	{
	}
	
	// Update is called once per frame
/* virtual */ void Update ()
	{
	}
	public void set_info( ui_panel_select_server p_panel, int p_idx, FenteRio.service_info.st_gsg_info p_info )
	{
		_panel	= p_panel;
		_idx	= p_idx;
		_info	= p_info;

		// The highlight is cleared first, so an item rebound to another server drops the old mark.
		if( null != _spr_select )
		{ 
			_spr_select.SetActive( false );
		}
		if( null != mgr_gui.singleton._sel_gsg_info && mgr_gui.singleton._sel_gsg_info._code == p_info._code && null != _spr_select )
		{
			_spr_select.SetActive( true );
		}

		string temp_color = mgr_gui.WHITE_COLOR;
		if( p_info._status == "FULL")
		{
			temp_color = mgr_gui.RED_COLOR;
		}
		else if( p_info._status == "NEW")
		{
			temp_color = mgr_gui.GREEN_COLOR;
		}

		if( null != _lbl_info )
		{
			// The status text is wrapped in the colour tag, so a FULL server shows FULL in red.
			_lbl_info.text = string.Format("{1}{0}{2}", p_info._status, temp_color, "[-]");
		}

		if(null != _lbl_name)
		{
			if(string.IsNullOrEmpty(p_info._name))
			{
				_lbl_name.text = string.Format("{2}{0}. {1}{3}",
					p_info._code, p_info._url, temp_color, "[-]");
			}
			else
			{
				_lbl_name.text = string.Format("{2}{0}. {1}{3}",
				    p_info._code, p_info._name, temp_color, "[-]");
			}


		}
	}

	public void set_info( int p_idx)
	{
		if( null != _lbl_name )
		{
			_lbl_name.text = string.Format( "{0}. test_{1}", p_idx, p_idx);
		}
	}

	public void on_select_server()
	{

		if( _info == null )
		{
			return;
		}
		FenteRio.service_info.singleton.set_selected_gsg( ( uint )_info._code);
		if( null != mgr_gui.singleton._pl_enter_game )
		{
			mgr_gui.singleton._pl_enter_game.set_selected_info( _info );
		}
		if( null != _panel )
		{
			_panel.request_finish();
		}
	}
}
