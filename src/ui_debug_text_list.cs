/*
 * Draws the console's log entries as a virtual scrolling list. Only the entries inside the window
 * that the scrollbar and panel height pick get a row, and those rows are borrowed from a fixed
 * pool. update_debug_text_list filters entries by type and level and sizes the scrollbar. It then
 * computes the visible index window, gives rows to entries that lack one and takes rows back from
 * entries outside the window. Finally it stacks the rows upward from the panel's bottom edge. A
 * flag set during an update keeps scrollbar callbacks from starting another update.
 */
using System.Collections.Generic;
using System;

using UnityEngine;

public class ui_debug_text_list : MonoBehaviour
{
	/// <summary>
	/// Pool of row objects. A row is either in the unused stack or in the used list, and while used
	/// it and its log entry point at each other.
	/// </summary>
	public class ui_debug_text_item_storage
	{
		private GameObject					_prefab__ui_debug_text_item;
		private ui_debug_text_list			_ui_debug_text_list;
		private Stack<ui_debug_text_item>	_unused__degut_text_item_list = new Stack<ui_debug_text_item>();
		private	List<ui_debug_text_item>	_used__degut_text_item_list = new List<ui_debug_text_item>();

		/// <summary>
		/// Extra row that is never handed out and is kept only to read the row height used in
		/// layout.
		/// </summary>
		private ui_debug_text_item			_ui_debug_text_item_for_get_height;

		public ui_debug_text_item_storage( GameObject p_prefab__ui_debug_text_item, ui_debug_text_list p_ui_debug_text_list )
		{
			_prefab__ui_debug_text_item = p_prefab__ui_debug_text_item;
			_ui_debug_text_list			= p_ui_debug_text_list;

			initialize();
		}

		private void initialize()
		{
			// Creates one row per possible log entry; rows that fail to build are skipped, so the
			// pool can hold fewer.
			for ( int i = 0 ; i < mgr_debug._max_debug_text_item ; i++ )
			{
				ui_debug_text_item ui_debug_text_item = create_ui_debug_text_item();

				if ( null == ui_debug_text_item )
					continue;

				_unused__degut_text_item_list.Push( ui_debug_text_item );
			}

			_ui_debug_text_item_for_get_height = create_ui_debug_text_item();
		}

		private ui_debug_text_item create_ui_debug_text_item()
		{
			GameObject instantiated_object = (GameObject)GameObject.Instantiate( _prefab__ui_debug_text_item );

			if ( null == instantiated_object )
			{
				log_reporter.ReportError( "failed to instantiate _prefab__ui_debug_text_item." );

				return null;
			}

			ui_debug_text_item ui_debug_text_item = (ui_debug_text_item)instantiated_object.GetComponent( typeof( ui_debug_text_item ) );

			if ( null == ui_debug_text_item )
			{
				log_reporter.ReportError( "failed to ui_debug_text_item getcomponent." );

				return null;
			}

			instantiated_object.transform.parent =	_ui_debug_text_list.gameObject.transform;

			// New rows start inactive under the list, and get_item activates them.
			instantiated_object.SetActive( false );

			return ui_debug_text_item;
		}

		public int get_item_height()
		{
			return _ui_debug_text_item_for_get_height.get_height();
		}

		public ui_debug_text_item get_item( debug_text_item p_debug_text_item )
		{
			if ( null == p_debug_text_item )
			{
				log_reporter.ReportError( "get_item() : p_debug_text_item must not be null." );
				return null;
			}

			// Takes the most recently returned row and links it to the entry in both directions
			// before showing it.
			ui_debug_text_item ui_debug_text_item = _unused__degut_text_item_list.Pop();

			_used__degut_text_item_list.Add( ui_debug_text_item );

			ui_debug_text_item.set_item( p_debug_text_item );

			p_debug_text_item.set_ui( ui_debug_text_item );

			ui_debug_text_item.gameObject.SetActive( true );

			return ui_debug_text_item;
		}

		public void return_item( ui_debug_text_item p_item )
		{
			// Rows not taken through get_item are reported and left alone.
			if ( false == _used__degut_text_item_list.Contains( p_item ) )
			{
				log_reporter.ReportError( "this ui_debug_text_item is not exist in used list." );
				return;
			}

			p_item.clear_ui_from_debug_text_item();

			_used__degut_text_item_list.Remove( p_item );
			_unused__degut_text_item_list.Push( p_item );

			p_item.gameObject.SetActive( false );
		}
	}

	public GameObject		_prefab__ui_debug_text_item;

	public	UIPanel			_panel_region;
	public	UIScrollBar		_uiscrollbar;

	private ui_debug_text_item_storage	_ui_debug_text_item_storage;
	/// <summary>
	/// Filtered entries shown by the list, rebuilt on each update and sorted by index.
	/// </summary>
	private List<debug_text_item>		_debug_text_item_for_ui = new List<debug_text_item>();
	/// <summary>
	/// Rows currently borrowed from the pool; reposition returns early when this list is empty.
	/// </summary>
	private List<ui_debug_text_item>	_ui_debug_text_item_list= new List<ui_debug_text_item>();

	/// <summary>
	/// While true, on_value_change_scrollbar ignores scrollbar callbacks.
	/// </summary>
	private bool			_on_updating_list = false;

	private int				_current_min_level = Int32.MinValue;
	private int				_current_max_level = Int32.MaxValue;

	void Awake()
	{
		initialize();
	}

	private void initialize()
	{
		_ui_debug_text_item_storage = new ui_debug_text_item_storage( _prefab__ui_debug_text_item, this );

		_uiscrollbar.value = 0;
	}

	private void sort_list( List<debug_text_item> p_debug_text_item_list )
	{
		p_debug_text_item_list.Sort( (x, y) => x._index.CompareTo( y._index ) );
	}

	public void update_debug_text_list( List<debug_text_item> p_debug_text_item_list )
	{
		_on_updating_list = true;

		// An empty source list leaves every existing row in place.
		if ( 0 >= p_debug_text_item_list.Count )
		{
			_on_updating_list = false;
			return;
		}

		_debug_text_item_for_ui.Clear();

		for ( int i = 0 ; i < p_debug_text_item_list.Count ; i++ )
		{
			debug_text_item debug_text_item = p_debug_text_item_list[i];

			if ( false == debug_text_item.is_log() )
			{// 에러, 워닝 무지건 추가
				_debug_text_item_for_ui.Add( debug_text_item );
				continue;
			}

			// Log entries outside the range also lose any row they had, since they leave the
			// filtered list and filter_out_items_by_region won't see them.
			if ( _current_min_level <= debug_text_item.get_level() && debug_text_item.get_level() <= _current_max_level )
			{// 범위 안에 드는 경우만 추가
				_debug_text_item_for_ui.Add( debug_text_item );
			}
			else if ( debug_text_item.has_ui() )
			{
				ui_debug_text_item ui_debug_text_item = debug_text_item.get_ui();
				remove_ui_debug_text_item_from_list( ui_debug_text_item );
			}
		}

		int item_height				= _ui_debug_text_item_storage.get_item_height();
		int panel_height			= (int)_panel_region.height;
		// Integer division: a 200-high panel with 20-high rows gives 10 visible rows.
		int visible_item_count		= panel_height / item_height;

		if ( 0 >= _debug_text_item_for_ui.Count )
		{
			_on_updating_list = false;
			return;
		}

		// Bar size is the visible share of the filtered list, for example 10 visible of 40 entries
		// gives 0.25.
		_uiscrollbar.barSize		= ( (float)visible_item_count / (float)_debug_text_item_for_ui.Count );

		sort_list( _debug_text_item_for_ui );

		int _z_valid_index__start	= 0;
		int _z_valid_index__end		= 0;
		get_valid_index_by_region( _debug_text_item_for_ui, out _z_valid_index__start, out _z_valid_index__end );

		// The window is inclusive at both ends. Entries that already own a row keep it, so only
		// newcomers take from the pool.
		for ( int i = _z_valid_index__start ; i <= _z_valid_index__end ; i++ )
		{
			// Reports the bad window and pauses the editor with Debug.Break before leaving the
			// loop.
			if ( i >= _debug_text_item_for_ui.Count ) {
				log_reporter.ReportError( string.Format( "i >= _debug_text_item_for_ui.Count, _z_valid_index__start = {0}, _z_valid_index__start = {1}, i = {2}", _z_valid_index__start, _z_valid_index__end, i ) );
				Debug.Break();
				break;
			}

			debug_text_item debug_text_item = _debug_text_item_for_ui[i];

			if ( debug_text_item.has_ui() )
				continue;

			add_debug_text_to_list( debug_text_item );
		}

		filter_out_items_by_region( _debug_text_item_for_ui, _z_valid_index__start, _z_valid_index__end );

		reposition( _debug_text_item_for_ui, _z_valid_index__start, _z_valid_index__end ) ;

		_on_updating_list = false;
	}

	private bool add_debug_text_to_list( debug_text_item p_debug_text_item )
	{
		ui_debug_text_item ui_debug_text_item = _ui_debug_text_item_storage.get_item( p_debug_text_item );

		if ( null == ui_debug_text_item )
		{
			log_reporter.ReportError( "failed to get ui_debug_text_item from storage." );
			return false;
		}

		_ui_debug_text_item_list.Add( ui_debug_text_item );

		return true;
	}

	/// <summary>
	/// Scrollbar 0 shows the newest entries; as the value grows, the window moves back in time.
	/// Example: 50 entries, row 20, panel 200, value 0.3 gives 300 scrolled, 15 rows passed, end
	/// 49-15=34, start 34-10=24. Both ends are clamped at 0.
	/// </summary>
	private void get_valid_index_by_region( List<debug_text_item> p_debug_text_item_list, out int p_start_index, out int p_end_index )
	{
		p_start_index		= 0;
		p_end_index			= 0;

		if ( p_debug_text_item_list.Count <= 0 )
			return;

		int last_idx						= p_debug_text_item_list.Count - 1;

		int item_height						= _ui_debug_text_item_storage.get_item_height();
		int panel_height					= (int)_panel_region.height;
		int visible_item_count				= panel_height / item_height;
		int total_item_height				= item_height * p_debug_text_item_list.Count;
		float current_item_height			= _uiscrollbar.value * total_item_height;
		int passed_item_number				= Mathf.CeilToInt( current_item_height / item_height );

		p_end_index							= last_idx - passed_item_number;
		p_end_index							= Mathf.Max( 0, p_end_index );

		p_start_index						= p_end_index - visible_item_count;
		p_start_index						= Mathf.Max( 0, p_start_index );
	}

	/// <summary>
	/// Returns the row of every filtered entry outside start..end to the pool.
	/// </summary>
	private void filter_out_items_by_region( List<debug_text_item> p_debug_text_item_list, int p_start_index, int p_end_index )
	{
		for ( int i = 0 ; i < p_debug_text_item_list.Count ; i++ )
		{
			if ( p_start_index <= i && i <= p_end_index )
				continue;

			debug_text_item debug_text_item = p_debug_text_item_list[i];

			if ( false == debug_text_item.has_ui() )
				continue;

			ui_debug_text_item ui_debug_text_item = debug_text_item.get_ui();
			remove_ui_debug_text_item_from_list( ui_debug_text_item );
		}
	}

	/// <summary>
	/// Lays rows out from the newest entry at the bottom upward. With panel 200 and row 20 the
	/// first centre is at -90 minus the scroll offset, then -70, -50 and so on. The scroll offset
	/// is a fraction of a row: value 0.5 over 50 entries with row 20 gives 0.2.
	/// </summary>
	private void reposition( List<debug_text_item> p_debug_text_item_list, int p_start_index, int p_end_index )
	{
		if ( 0 >= _ui_debug_text_item_list.Count )
			return;

		int		item_height			= _ui_debug_text_item_storage.get_item_height();
		float	scroll_offset		= item_height * ( _uiscrollbar.value / p_debug_text_item_list.Count );
		float	position_offset_y	= -_panel_region.height / 2 + item_height / 2 - scroll_offset;
		Vector3 offset				= Vector3.zero;
		offset.y					+= position_offset_y;

		for ( int i = p_end_index ; i >= p_start_index ; i-- )
		{
			debug_text_item debug_text_item = p_debug_text_item_list[i];

			if ( false == debug_text_item.has_ui() )
			{
				log_reporter.ReportError( "debug_text_item must have ui in this code." );
				continue;
			}

			ui_debug_text_item ui_ui_debug_text_item = debug_text_item.get_ui();
			ui_ui_debug_text_item.transform.localPosition	= offset;
			offset.y += item_height;
		}
	}

	/// <summary>
	/// Unlinks the row from its entry and returns it to the pool, where it is deactivated.
	/// </summary>
	public void remove_ui_debug_text_item_from_list( ui_debug_text_item p_ui_debug_text_item )
	{
		_ui_debug_text_item_list.Remove( p_ui_debug_text_item );
		_ui_debug_text_item_storage.return_item( p_ui_debug_text_item );
	}

	/// <summary>
	/// Stores the new bounds and redraws from the manager's full list.
	/// </summary>
	public void set_level_range( int p_min_level, int p_max_level )
	{
		_current_min_level = p_min_level;
		_current_max_level = p_max_level;
		update_debug_text_list( mgr_debug.singleton.get_debug_text_item_list() );
	}

	/// <summary>
	/// Skips callbacks raised during an update, and any callback that arrives before the manager
	/// exists.
	/// </summary>
	public void on_value_change_scrollbar()
	{
		if ( _on_updating_list )
			return;

		if ( null == mgr_debug.singleton )
			return;

		update_debug_text_list( mgr_debug.singleton.get_debug_text_item_list() );
	}
}
