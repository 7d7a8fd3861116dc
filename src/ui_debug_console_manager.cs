/*
 * Keeps an in-game debug log of at most 100 entries and mirrors it into a console window built
 * from a prefab. Every message goes through add_debug_text__inner. It drops the oldest entry once
 * the cap is reached and returns that entry's row to the window's pool, stamps a running index,
 * and asks the window to redraw. The step helpers share one indent depth. Nothing is recorded, and
 * the window is never built, unless _b_show is set before Awake. debug_text_item is the record
 * kept per entry and links to at most one on-screen row at a time.
 */
using System.Collections.Generic;

using UnityEngine;

public class debug_text_item
{
	public int				_index;
	public int				_level;
	public int				_depth;
	public string			_text;

	public enum e_type {log, warning, error};
	private e_type			_type;

	/// <summary>
	/// Set by the list's pool while this entry sits inside the visible window, and cleared when its
	/// row goes back to the pool.
	/// </summary>
	private ui_debug_text_item	_ui_debug_text_item;

	public debug_text_item( int p_index, int p_level, int p_depth, string p_text, e_type p_type )
	{
		_index	= p_index;
		_level	= p_level;
		_depth	= p_depth;
		_text	= p_text;
		_type	= p_type;
	}

	public bool has_ui()
	{
		if ( null == _ui_debug_text_item )
			return false;

		return true;
	}

	public void set_ui( ui_debug_text_item p_ui_debug_text_item )
	{
		_ui_debug_text_item = p_ui_debug_text_item;
	}

	public void clear_ui()
	{
		_ui_debug_text_item = null;
	}

	public ui_debug_text_item get_ui()
	{
		return _ui_debug_text_item;
	}

	public int get_level()
	{
		return _level;
	}

	public bool is_log()
	{
		return ( e_type.log == _type );
	}

	/// <summary>
	/// Three spaces per depth step come first, then the level tag: depth 2, level 10, text "hit"
	/// gives six spaces followed by "[lv:10] hit".
	/// </summary>
	public string get_text_with_other_info()
	{
		string result = string.Empty;
		string indent_string = "   ";

		for ( int i = 0 ; i < _depth ; i++ )
			result = string.Format( "{0}{1}", result, indent_string );

		result = string.Format( "{0}[lv:{1}] {2}", result, _level, _text );

		return result;
	}

	public Color get_text_color()
	{
		switch( _type )
		{
		case e_type.log:
			return Color.white;
		case e_type.warning:
			return Color.yellow;
		case e_type.error:
			return Color.red;
		}

		// Fallback for any e_type value outside the three named members.
		return Color.white;
	}
}

public class mgr_debug : MonoBehaviour
{
	public	ui_panel_debug				_ui_panel_debug;
	public	GameObject					_prefab__ui_debug_console_window;
	public	bool						_b_show;
	public	bool						_show_ui_stack;
	public	UIWidget					_container_ui_stack;
	public	UILabel						_label_ui_stack;

	private ui_debug_console_window		_ui_debug_console_window;

	/// <summary>
	/// Assigned in Awake before the _b_show check, so the singleton exists even when the console is
	/// off.
	/// </summary>
	private static mgr_debug			m_singleton = null;
	public static mgr_debug singleton{
		get {
			return m_singleton;
		}
	}

	/// <summary>
	/// Also fixes how many rows the list's pool creates up front.
	/// </summary>
	public const int					_max_debug_text_item = 100;
	private List<debug_text_item>		_debug_text_list = new List<debug_text_item>();
	/// <summary>
	/// Only ever increases and is the key both lists sort on, so entries keep arrival order after
	/// the oldest are dropped.
	/// </summary>
	private int							_current_debug_text_index = 0;
	private int							_current_depth = 0;

	private static bool					_initialized = false;

	private void Awake()
	{
		m_singleton = this;

		if ( false == _b_show )
			return;

		initialize();
	}

	void Update()
	{
		update__show_ui_stack();
	}

	/// <summary>
	/// Runs every frame from Update and only fetches the UI stack string from mgr_gui while
	/// _show_ui_stack is on.
	/// </summary>
	private void update__show_ui_stack()
	{
		util_common.set_active( _container_ui_stack.gameObject, _show_ui_stack );

		if ( _show_ui_stack )
			_label_ui_stack.text = mgr_gui.singleton.get__ui_stack_string();
	}

	public void show_debug_console_window()
	{
		if ( false == _b_show )
			return;

		_ui_debug_console_window.gameObject.SetActive( true );
	}

	public void hide_debug_console_window()
	{
		if ( false == _b_show )
			return;

		_ui_debug_console_window.gameObject.SetActive( false );
	}

	/// <summary>
	/// Walks backwards so removals don't shift positions still to be visited. Each row goes back to
	/// the pool before its entry is dropped, and a separator line is then logged.
	/// </summary>
	public void clear_list()
	{
		for( int i = _debug_text_list.Count - 1 ; i >= 0 ; -- i )
		{
			debug_text_item debug_text_item = _debug_text_list[i];

			ui_debug_text_item ui_debug_text_item = debug_text_item.get_ui();

			if ( null != ui_debug_text_item )
			{
				_ui_debug_console_window.remove_ui_debug_text_item_from_list( ui_debug_text_item );
			}

			_debug_text_list.Remove( debug_text_item );
		}

		add_debug_text__inner( debug_text_item.e_type.log, 0, 0, "------------" );

		_ui_debug_console_window.update_debug_text_list( _debug_text_list );
	}

	/// <summary>
	/// Builds the window under the debug panel at local origin and unit scale, and leaves it hidden
	/// until show_debug_console_window.
	/// </summary>
	private void initialize()
	{
		GameObject	instantiated_object = (GameObject)GameObject.Instantiate( _prefab__ui_debug_console_window );

		_ui_debug_console_window = (ui_debug_console_window)instantiated_object.GetComponent( typeof( ui_debug_console_window ) );

		instantiated_object.transform.parent = _ui_panel_debug.transform;

		instantiated_object.transform.localPosition	= Vector3.zero;
		instantiated_object.transform.localScale	= Vector3.one;

		instantiated_object.SetActive( false );

		_initialized = true;
	}

	public static bool is_initialized()
	{
		return _initialized;
	}

	public void add_debug_text__inner( debug_text_item.e_type p_type, int p_level, int p_depth, string p_text )
	{
		// Returns early when the console is off, so callers can log without checking first.
		if ( false == _b_show )
			return;

		// Because the list is kept sorted by index, position 0 is the oldest entry, and the 101st
		// message evicts it.
		if ( _debug_text_list.Count == _max_debug_text_item )
		{
			debug_text_item debug_text_item = _debug_text_list[0];

			ui_debug_text_item ui_debug_text_item = debug_text_item.get_ui();

			if ( null != ui_debug_text_item )
			{
				_ui_debug_console_window.remove_ui_debug_text_item_from_list( ui_debug_text_item );
			}

			_debug_text_list.Remove( debug_text_item );
		}

		debug_text_item new_item = new debug_text_item( _current_debug_text_index ++, p_level, p_depth, p_text, p_type );

		_debug_text_list.Add( new_item );

		sort_list();

		_ui_debug_console_window.update_debug_text_list( _debug_text_list );
	}

	private void sort_list()
	{
		_debug_text_list.Sort( (x, y) => x._index.CompareTo( y._index ) );
	}

	public List<debug_text_item> get_debug_text_item_list()
	{
		return _debug_text_list;
	}

	/// <summary>
	/// step_into increments before logging, so that entry is one level deeper. step_out logs at the
	/// current depth and then decrements, so a step_into/step_out pair lines up at the same indent.
	/// </summary>
	public void add_debug_text__current_depth( debug_text_item.e_type p_type, int p_level, string p_text )
	{add_debug_text__inner( p_type, p_level, _current_depth, p_text );}
	public void add_debug_text__step_into( debug_text_item.e_type p_type, int p_level, string p_text )
	{add_debug_text__inner( p_type, p_level, ++ _current_depth, p_text );}
	public void add_debug_text__step_out( debug_text_item.e_type p_type, int p_level, string p_text )
	{add_debug_text__inner( p_type, p_level, _current_depth --, p_text );}

	/// <summary>
	/// Test buttons that log a sample number through log_reporter at levels 1, 10 and 20: stepping
	/// in, staying at the current depth, and stepping out.
	/// </summary>
	public void on_click_1()
	{
		int example_min = _current_debug_text_index * 100000;
		log_reporter.ReportLog_StepInto( 1, example_min.ToString() );
	}

	public void on_click_2()
	{
		int example_min = _current_debug_text_index * 100000;
		log_reporter.ReportLog_CurrentDepth( 10, example_min.ToString() );
	}

	public void on_click_3()
	{
		int example_min = _current_debug_text_index * 100000;
		log_reporter.ReportLog_StepOut( 20, example_min.ToString() );
	}
}
