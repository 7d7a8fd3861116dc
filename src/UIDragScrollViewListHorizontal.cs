/*
 * Keeps a horizontally scrolling list light by showing only the columns that are in view.
 * make_list splits the data into fixed-size columns over later frames. Every LateUpdate,
 * update_list gives pooled slot objects to columns whose span overlaps the panel's clip region,
 * and takes them back from columns that leave it once there are more columns than pooled slots.
 * initialize must run first: it fills the pool, creates the hidden measuring slot that sets the
 * cell and column size, and hooks the SpringPanel finish callback. Paging moves the SpringPanel
 * target by whole cell widths and tracks the current column index.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class UIDragScrollViewListHorizontal : MonoBehaviour
{
	public UIPanel     _panel;
	public UIScrollView _scrollview;
	public UIGrid      _grid;
	/// <summary>
	/// Parent object for pooled slots that are not showing; return_slot_container_to_unused_list
	/// moves each slot under it.
	/// </summary>
	public UIWidget    _unused_container;

	/// <summary>
	/// Cloned once per pool entry in initialize, plus once more for the hidden measuring slot.
	/// </summary>
	public UIDragScrollViewSlotHorizontal  _prefab_ui_slot_container;

	/// <summary>
	/// Never shown. Its widget size sets the grid cells and each column's size, and its target
	/// count sets how many items go into one column.
	/// </summary>
	private UIDragScrollViewSlotHorizontal _dummy_slot_for_width_height;

	/// <summary>
	/// Pool size set by initialize. While the column count is at or below it, update_list never
	/// takes a placed slot back.
	/// </summary>
	private int m_number_of_ui_node_in_view;

	/// <summary>
	/// The running build coroutine, kept so that a new make_list or finalize can stop it before it
	/// ends.
	/// </summary>
	private IEnumerator		m__make_list;

	#region pool list
	// UIColumnContainer
	private List<UIColumnContainer> _column_container_list
		= new List<UIColumnContainer>();

	/// <summary>
	/// Idle slots, popped on hand-out and pushed back on return. Together with the used list it
	/// gives the pool total that caps hand-outs in one update_list pass.
	/// </summary>
	private Stack<UIDragScrollViewSlotHorizontal>	_unused__ui_slot_container__list
		= new Stack<UIDragScrollViewSlotHorizontal>();

	/// <summary>
	/// Slots currently attached to a column, in hand-out order; refresh_ui walks this list.
	/// </summary>
	private List<UIDragScrollViewSlotHorizontal>	_used__ui_slot_container__list
		= new List<UIDragScrollViewSlotHorizontal>();
	#endregion

	private Vector3 _initial_panel_world_position;

	private SpringPanel _springpanel;
	private query_empty _callback__complete_make_list;
	private query_empty _callback__complete_update_list;

	private SpringPanel.OnFinished	_callback__spring_panel_on_finish;

	/// <summary>
	/// Set by move_to_menu_by_index and cleared only in callback_spring_panel_on_finish.
	/// </summary>
	private bool		_spring_panel_moving;
	/// <summary>
	/// Column index the paging methods treat as current; reset to 0 by initialize and after each
	/// build.
	/// </summary>
	private int			_current_menu_index;

	/// <summary>
	/// Together with the next flag, this makes the update-list callback fire once, on the first
	/// update_list after a build ends; make_list resets both.
	/// </summary>
	private bool	_complete_make_list							= false;
	private bool	_has_been_called__complete_update			= false;

	public UIDragScrollViewListHorizontal ()
	{
	}
		
	/// <summary>
	/// Finds or adds the SpringPanel on the scroll view object on first use. A newly added one
	/// starts disabled so it does not move the view before a target is set. Needs _scrollview to be
	/// assigned.
	/// </summary>
	private SpringPanel get_spring_panel()
	{
		if (null == _springpanel)
		{
			_springpanel = _scrollview.gameObject.GetComponent<SpringPanel>();
			if (null == _springpanel)
			{
				_springpanel = _scrollview.gameObject.AddComponent<SpringPanel>();
				_springpanel.enabled = false;
			}
		}
		return _springpanel;
	}
		
	public void									move_to_right_menu()
	{
		move_to_menu_by_index(_current_menu_index + 1);
	}
		
	public void									move_to_left_menu()
	{
		move_to_menu_by_index(_current_menu_index - 1);
	}
		
	/// <summary>
	/// The index is not clamped here; can_move_left and can_move_right report whether a step stays
	/// within the columns.
	/// </summary>
	public void									move_to_menu_by_index( int p_menu_index )
	{
		_spring_panel_moving		= true;

		// A higher index shifts the view left by one cell width per step. Example: going from 0 to
		// 2 with cellWidth 200 gives (0 - 2) * 200 = -400.
		float delta_range = (_current_menu_index - p_menu_index) * _grid.cellWidth;

		SpringPanel panel = get_spring_panel();

		// While a move is still running, its target is the base, so quick repeated calls add up
		// instead of starting from the view's mid-move position.
		Vector3 pos = panel.enabled ? panel.target : _scrollview.transform.localPosition;
		pos.x += delta_range;

		panel.target = pos;
		// Enabling the panel starts the move; the onFinished handler hooked in initialize clears
		// _spring_panel_moving when it ends.
		panel.enabled = true;

		_current_menu_index			= p_menu_index;
	}

	public int									get_current_menu_index()
	{
		return _current_menu_index;
	}

	/// <summary>
	/// Runs the visibility pass every frame, after Update, so scroll changes made during the frame
	/// are already applied.
	/// </summary>
	void										LateUpdate ()
	{
		update_list ();
	}

	public GameObject													find_gameobject( query_parameters p_query_parameters )
	{
		for (int i = 0; i < _column_container_list.Count; ++i )
		{
			UIColumnContainer container = _column_container_list[i];

			List<object> data = container.get_data_list();
			if ( !(null != data && 0 < data.Count) )
				continue;

			for (int j = 0; j < data.Count; ++j )
			{
				object item = data[j];
				if ( null == item )
					continue;
			}
		}

		return null;
	}

	/// <summary>
	/// Returns null for an empty list or an index at or past the end. A negative index reaches the
	/// list indexer, which throws ArgumentOutOfRangeException.
	/// </summary>
	public UIColumnContainer											get_column_container( int p_index )
	{
		if ( null == _column_container_list || _column_container_list.Count <= 0 ||
			_column_container_list.Count <= p_index )
			return null;

		UIColumnContainer container = _column_container_list[p_index];
		return container;
	}

	//	instantiate UIDragScrollViewSlotHorizontal, _unused_container 에 _prefab_ui_slot_container 생성
	public void													initialize( int p_max_number_of_ui_slot_in_view )
	{
		// The pool holds this many slots, or fewer if an instantiate fails; update_list only hands
		// out slots from this pool.
		m_number_of_ui_node_in_view = p_max_number_of_ui_slot_in_view;

		// prefab_ui_slot_container 갯수 : m_number_of_ui_node_in_view + 1 : 1 = dummy 
		for (int i = 0; i < m_number_of_ui_node_in_view; ++i)
		{
			UIDragScrollViewSlotHorizontal ui_slot__node = (UIDragScrollViewSlotHorizontal)GameObject.Instantiate(_prefab_ui_slot_container);
			if ( null == ui_slot__node )
			{
				log_reporter.ReportError("failed to instantiate UIDragScrollViewSlotHorizontal");
				continue;
			}

			// New slots go through the normal return path, so they start inactive, parented under
			// _unused_container and pushed on the stack.
			return_slot_container_to_unused_list( ui_slot__node );
		}

		{
			// _dummy_widget for width and height info
			_dummy_slot_for_width_height = (UIDragScrollViewSlotHorizontal)GameObject.Instantiate(_prefab_ui_slot_container);

			util_common.set_active( _dummy_slot_for_width_height.gameObject, false );
			util_common.set_parent( this.transform, _dummy_slot_for_width_height.transform );

			// Cell sizes come from the measuring slot's widget, so grid layout steps and paging
			// steps both equal one slot.
			_grid.cellWidth = (int)_dummy_slot_for_width_height._widget.width;
			_grid.cellHeight = (int)_dummy_slot_for_width_height._widget.height;

			// This fallback runs before get_spring_panel below, which needs _scrollview.
			if(null == _scrollview)
				_scrollview = this.gameObject.GetComponent<UIScrollView>();

			_current_menu_index = 0;

			_callback__complete_make_list			= null;

			SpringPanel panel = get_spring_panel();
			// Hooked only here, so a spring move clears _spring_panel_moving only if initialize
			// has run.
			panel.onFinished					= callback_spring_panel_on_finish;

			_callback__spring_panel_on_finish		= null;
		}
	}

	public void									set_update_list_complete_callback( query_empty p_callback )
	{
		_callback__complete_update_list = p_callback;
	}

	public void									set_make_list_complete_callback( query_empty p_callback )
	{
		_callback__complete_make_list = p_callback;
	}

	public void									set_spring_move_finish_callback( SpringPanel.OnFinished p_callback )
	{
		_callback__spring_panel_on_finish = p_callback;
	}


	/// <summary>
	/// Only stops a running build; the columns and pooled slots stay until clear_list.
	/// </summary>
	public void									finalize()
	{
		stop_make_list_coroutine ();
	}

	private void								stop_make_list_coroutine()
	{
		if (null != m__make_list)
		{
			StopCoroutine(m__make_list);
			m__make_list = null;
		}
	}

	/// <summary>
	/// Each attached slot is taken from its column and its targets are told to release their data.
	/// The slot goes back to the pool before that column is finalized, and then all columns are
	/// dropped.
	/// </summary>
	public void									clear_list()
	{
		for (int i = 0; i < _column_container_list.Count; ++i)
		{
			UIColumnContainer container = _column_container_list[i];

			UIDragScrollViewSlotHorizontal ui_slot = container.get_slot();
			if (null != ui_slot)
			{
				ui_slot.release_data_targets();
				return_slot_container_to_unused_list( ui_slot );
			}

			container.finalize();
		}

		_column_container_list.Clear();
	}


	/// <summary>
	/// Resets both completion flags so the update callback can fire again for this build. Stops any
	/// running build so two coroutines never fill the list at once, and clears the old columns
	/// before the new coroutine starts.
	/// </summary>
	public void											make_list( List<object> p_list )
	{
		_complete_make_list				= false;
		_has_been_called__complete_update		= false;

		stop_make_list_coroutine ();

		clear_list ();

		m__make_list = coroutine__make_list(p_list);
		StartCoroutine(m__make_list);
		return;
	}

	private IEnumerator									coroutine__make_list(List<object> p_list)
	{
			// on screen slot 갯수 
		int _z_number_per_column = _dummy_slot_for_width_height.get_number_of_items_per_column();
		// Example: 25 items with 4 targets per slot gives CeilToInt(25 / 4.0) = 7 columns, the
		// last holding 1 item. An empty list gives 0 columns, but the completion steps below still
		// run.
		int _z_number_of_columns = Mathf.CeilToInt((float)p_list.Count / (float)_z_number_per_column);

		// UIDragScrollViewSlotHorizontal 생성 deferred for gpu
		yield return null;

		for (int i = 0; i < _z_number_of_columns; ++i)
		{
			// ui slot 의 크기와 list 크기 
			UIColumnContainer ui_column_container = new UIColumnContainer(i, 
				_dummy_slot_for_width_height.get_width(), _dummy_slot_for_width_height.get_height(), 
				_grid.transform);

			if (null == ui_column_container)
				continue;

			for (int j = 0; j < _z_number_per_column; ++j)
			{
				int index = j + i * _z_number_per_column;
				if ( p_list.Count <= index )
					break;

				object item_data = p_list[index];

				ui_column_container.add_data( item_data );
			}

			_column_container_list.Add(ui_column_container);

			// Layout and scroll position are redone after every column, so they keep up with the
			// list as it grows.
			_grid.Reposition();
			_scrollview.ResetPosition();
		}

		// The current index restarts at 0 for the new list. The make-list callback runs before
		// _complete_make_list is set, so the update callback follows on a later update_list.
		_initial_panel_world_position = _panel.transform.position;
		_current_menu_index = 0;

		if ( null != _callback__complete_make_list )
			_callback__complete_make_list();

		_complete_make_list = true;
	}

	/// <summary>
	/// Works along x in the panel's clip space. A column's center is its local x plus the grid's
	/// local x, minus the clip offset. The column counts as on screen when its span, center ±
	/// width/2, overlaps [bound0, bound1].
	/// </summary>
	private void update_list()
	{
		float offset = _panel.clipOffset.x;

		// Example: a clip region centered at x 0 with width 800 gives bounds -400 and 400. A
		// 200-wide column centered at 450 spans 350..550 and stays on screen; one centered at 520
		// spans 420..620 and is off screen.
		float bound0 = _panel.baseClipRegion.x - 0.5f * _panel.baseClipRegion.z;
		float bound1 = _panel.baseClipRegion.x + 0.5f * _panel.baseClipRegion.z;


			// on screen slot 만 instance 생성 On > Off, Off > On
		int number_of_node = 0;

		foreach(var container in _column_container_list)
		{
			float container_pos_x = container.get_local_pos_x() - offset + 
				_grid.transform.localPosition.x;

			float container_up = container_pos_x - 0.5f * container.get_width();
			float container_bottom = container_pos_x + 0.5f * container.get_width();

			bool is_off_screen_node = false;

			if ( bound0 <= container_bottom && container_up <= bound1 )
			{
			}
			else
			{
				// off screen node 이므로 없애줘야 한다. 
				is_off_screen_node = true;
			}


			UIDragScrollViewSlotHorizontal ui_slot = container.get_slot();
			// When every column fits within the pool size, a placed slot stays with its column
			// even off screen. Only longer lists take slots back from columns that left the clip
			// region.
			if ( null != ui_slot )	// on screen current
			{
				// 새로운 리스트를 만들때 grid 와 panel 이 position 이 변경한다.
				if ( _column_container_list.Count <= m_number_of_ui_node_in_view )
					continue;

				if ( is_off_screen_node )
				{
					return_slot_container_to_unused_list(ui_slot);
					// The slot reference is cleared after the slot is returned, so the column asks
					// for a new slot when it comes back into view.
					container.clear_slot();
				}
			}
			else					// not instantiated
			{
				if ( false == is_off_screen_node )	// off screen previous / on screen to be
				{
					// False once this pass has counted as many slot-needing columns as the pool
					// holds, so no further pops are tried.
					if ( is_visible_slot_container(number_of_node++) )
					{
						UIDragScrollViewSlotHorizontal ui_slot__node = get_ui_slot__from_unused_list( container.get_index(), container.get_transform() );
						if ( null != ui_slot__node )
						{
							// The slot's targets are filled from the column's items before the
							// column keeps the slot.
							ui_slot__node.set_data( container.get_index(), container.get_data_list() );
							container.set_slot( ui_slot__node );
						}
					}
				}
				else							// off screen prvious / off screen what happening?
				{
					// not instantiated previous
					continue;
				}
			}
		}

		// Fires at most once per build, on the first pass after the coroutine finishes.
		if ( _complete_make_list && !_has_been_called__complete_update )
		{
			if ( null != _callback__complete_update_list )
				_callback__complete_update_list();

			_has_been_called__complete_update = true;
		}
	}

	public bool								can_move_left()
	{
		if ( null == _column_container_list || _column_container_list.Count <= 0 )
			return false;

		return 0 < _current_menu_index;
	}

	public bool								can_move_right()
	{
		if ( null == _column_container_list || _column_container_list.Count <= 0 )
			return false;

		// Example: with 5 columns, stepping right is allowed while the index is 0 through 3, so
		// the last reachable index is 4.
		return _current_menu_index < _column_container_list.Count - 1;
	}


	/// <summary>
	/// Compares the running count of slot-needing columns with the pool's total size, idle plus in
	/// use.
	/// </summary>
	private bool							is_visible_slot_container(int p_index)
	{
		int stack_frame_number = _unused__ui_slot_container__list.Count + _used__ui_slot_container__list.Count;
		if (p_index < stack_frame_number)
			return true;

		return false;
	}

	/// <summary>
	/// Returns null when the pool is empty. Otherwise the slot is reparented at local zero under
	/// the column's transform, so it sits on the column's center, tracked as used, and activated.
	/// </summary>
	private UIDragScrollViewSlotHorizontal	get_ui_slot__from_unused_list(int p_slot_index, Transform p_parent_transform )
	{
		if ( _unused__ui_slot_container__list.Count <= 0 )
			return null;

		UIDragScrollViewSlotHorizontal ui_slot__node = _unused__ui_slot_container__list.Pop();
		Vector3 localposition = new Vector3(0, 0, 0);

		ui_slot__node.initialize( p_parent_transform, localposition );

		_used__ui_slot_container__list.Add( ui_slot__node );

		util_common.set_active( ui_slot__node.gameObject, true );
		return ui_slot__node;
	}

	/// <summary>
	/// Ignores null. Tells the targets to inactivate, hides the slot and parks it under
	/// _unused_container. Remove does nothing for a slot not in the used list, so this also serves
	/// first-time pooling from initialize.
	/// </summary>
	private void							return_slot_container_to_unused_list(UIDragScrollViewSlotHorizontal p_ui_slot_container)
	{
		if ( null == p_ui_slot_container )
			return;

		p_ui_slot_container.inactivate_ui_target();

		p_ui_slot_container.set_active( false );
		util_common.set_parent( _unused_container.transform, p_ui_slot_container.transform );

		_unused__ui_slot_container__list.Push( p_ui_slot_container );
		_used__ui_slot_container__list.Remove( p_ui_slot_container );
	}

	private Vector3							get_ui_slot_container_initial_local_position(int p_index)
	{
		int ui_slot_container_width = _dummy_slot_for_width_height.get_width();
		int ui_slot_container_height = _dummy_slot_for_width_height.get_height();

		float world_x = 0.0f;
		float world_y = 0.0f;

		Vector3 localPosition = new Vector3(
			world_x - ui_slot_container_width * p_index, 
			world_y, 
			0.0f);
		return localPosition;
	}

	public bool								is_spring_panel_moving()
	{
		return _spring_panel_moving;
	}

	/// <summary>
	/// Clears the moving flag before the outside callback, so that callback sees the move as
	/// finished and can start another.
	/// </summary>
	public void callback_spring_panel_on_finish ()
	{
		_spring_panel_moving = false;

		if ( null != _callback__spring_panel_on_finish )
			_callback__spring_panel_on_finish();
	}

	/// <summary>
	/// Only slots in use are refreshed; pooled slots are skipped.
	/// </summary>
	public void								refresh_ui()
	{
		for (int i = 0; i < _used__ui_slot_container__list.Count; ++i)
		{
			UIDragScrollViewSlotHorizontal ui_slot = _used__ui_slot_container__list[i];
			if ( null == ui_slot )
				continue;

			ui_slot.refresh_ui_targets();
		}
	}
}
