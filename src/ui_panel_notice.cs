/*
 * Walks the service's NORM notice list one entry at a time and finishes when the list runs out.
 * Entries that are null, outside their time window or without a URL are skipped. Start checks
 * entry 0 and hooks native web callbacks for a usable entry, and on_btn_close moves _sequence to
 * the next usable entry in the same way. on_back does nothing until the web view has reported
 * start or close.
 */
using UnityEngine;

public class ui_panel_notice : ui_panel_base
{
	public			GameObject		_bg_layer;
	public			UISprite		_spr_frame;
	public			UILabel			_lbl_caption;

	public			int				_sequence;

	private			System.Collections.Generic.List<FenteRio.service_info.st_notice>	_st_notice_list;
	private			bool			_b_load_web = false;
	private			int				_frame_height = 100;


	private void Start()
	{
		_st_notice_list		= FenteRio.service_info.singleton.get_notice_list( "NORM" );

		// Frames shorter than 100 are treated as 150 high; with no sprite the height stays 100.
		int default_height = 100;
		if( null != _spr_frame )
		{
			_frame_height		= _spr_frame.height;
		}

		if( _frame_height < default_height )
		{
			_frame_height = 150;
		}

		// A null or empty list closes the panel at once, with no notice shown.
		if( null == _st_notice_list )
		{
			finish();
			return;
		}

		if( 0 >= _st_notice_list.Count )
		{
			finish();
			return;
		}

		FenteRio.service_info.st_notice st_notice = _st_notice_list[ 0 ];

		if( null == st_notice )
		{
			// 뭔가 잘못된것이다.
			on_btn_close();
			return;
		}

		if( false == st_notice.is_in_time() )
		{
			// 시간에 맞지 않는다.
			on_btn_close();
			return;
		}

		string url = (string)st_notice._url;
		if( string.IsNullOrEmpty( url ) )
		{
			// 자! 이제 그냥 넘어가라.
			on_btn_close();
			return;
		}

		_b_load_web = false;
		mgr_wrap_native.singleton._qy_web_start	= load_complete_web;	// 부를수 있는상태
		mgr_wrap_native.singleton._qy_web_close	= close_web;			// 뒤로버튼으로 끊김

	}

	///////////////////////////////////////
	// Update is called once per frame
	void Update()
	{
	}

	public void on_btn_close_edit()
	{
		// The increment treats the entry at the current _sequence as done. Unusable entries
		// recurse to the next one, so the recursion is at most as deep as the remaining list. A
		// usable entry opens in the external browser instead of hooking web callbacks.
		_sequence ++;

		if( null == _st_notice_list ||
			_sequence >= _st_notice_list.Count )
		{
			finish();
			return;
		}

		FenteRio.service_info.st_notice st_notice = _st_notice_list[ _sequence ];
		if( null == st_notice )
		{
			// 뭔가 잘못된것이다.
			on_btn_close_edit();
			return;
		}

		if( false == st_notice.is_in_time() )
		{
			// 시간에 맞지 않는다.
			on_btn_close_edit();
			return;
		}

		string url = (string)st_notice._url;
		if( string.IsNullOrEmpty( url ) )
		{
			// 실행을 하지 않는다.
			on_btn_close_edit();
			return;
		}

		Application.OpenURL( url );
	}

	public void on_btn_close()
	{
		_sequence ++;

		if( null == _st_notice_list ||
			_sequence >= _st_notice_list.Count )
		{
			finish();
			return;
		}

		FenteRio.service_info.st_notice st_notice = _st_notice_list[ _sequence ];
		if( null == st_notice )
		{
			// 뭔가 잘못된것이다.
			on_btn_close();
			return;
		}

		if( false == st_notice.is_in_time() )
		{
			// 시간에 맞지 않는다.
			on_btn_close();
			return;
		}
		
		// An entry without a URL is skipped by calling again, e.g. from _sequence 0, if entries 1
		// and 2 lack URLs and entry 3 has one, one click ends at 3.
		bool looping = false;
		string url = (string)st_notice._url;
		if( string.IsNullOrEmpty( url ) )
		{
			// 실행을 하지 않는다.
			looping = true;
		}
		else
		{
			_b_load_web = false;
			mgr_wrap_native.singleton._qy_web_start	= load_complete_web;	// 부를수 있는상태
			mgr_wrap_native.singleton._qy_web_close	= close_web;			// 뒤로버튼으로 끊김
		}

		if( true == looping )
		{
			on_btn_close();
		}
	}

	public void set_text()
	{
		if( null != _lbl_caption )
		{
			_lbl_caption.text	= table_string.singleton.get_string_by_key( 2101 );
		}
	}

	public void load_complete_web()
	{
		_b_load_web	= true;
	}

	public void close_web()
	{	// 뒤로 버튼
		// The flag is raised first so on_back does not ignore the press and the notice moves on.
		_b_load_web	= true;
		this.on_back();
	}

	public override bool on_back()
	{
		if( false == _b_load_web )
		{	// 아직 안넘어간 상태면 무시한다.
			// Returning true in both branches marks the back press as handled.
			return true;
		}

		this.on_btn_close();
		return true;
	}

	////////////////////////////////////
	// BASE
	public override void start_panel()
	{
		int depth = 45;

		mgr_gui.adjust_depth( this.gameObject, depth );

		_bg_layer = mgr_gui.singleton.create_ui_by_path( "res_ui_base/panel/panel_bg", e_ui_anchor._e_center );
		if( null != _bg_layer )
		{
			_bg_layer.layer = this.gameObject.layer;
			mgr_gui.adjust_depth( _bg_layer, depth - 1 );
		}
		start();
	}

	public override void request_finish()
	{
		base.request_finish();
	}

	public override void start()
	{
		base.start();
	}

	public override void end_panel()
	{
		finish();
	}

	public override void finish()
	{
		if( null != _bg_layer )
		{
			Object.DestroyObject( _bg_layer );
			_bg_layer = null;
		}

		base.finish();
	}

	public override string type()
	{
		return type_name();
	}

	public static new string type_name()
	{
		return "ui_panel_notice";
	}
}
