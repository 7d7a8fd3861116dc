/*
 * Keeps a vertically scrolling list light in the same way, working along y. make_list builds one
 * row container per group of items over later frames. Every LateUpdate, update_list gives pooled
 * slots to rows that overlap the panel's clip region, and takes them back from rows that leave it
 * once there are more rows than pooled slots. initialize must run first: it records the panel's
 * starting clip offset and position for initialize_list_position, fills the pool, and sizes the
 * grid cells from a hidden measuring slot.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class UIDragScrollViewListVertical : MonoBehaviour
{
	public UIPanel     _panel;
	public UIScrollView _scrollview;
	public UIGrid      _grid;
	public UIWidget    _unused_container;

	public UIDragScrollViewSlotVertical  _prefab_ui_slot_container;

	/// <summary>
	/// Hidden slot whose widget size sets the grid cells and row size, and whose target count sets
	/// how many items go into one row.
	/// </summary>
	private UIDragScrollViewSlotVertical _dummy_slot_for_width_height;

	/// <summary>
	/// Pool size; while there are this many rows or fewer, placed slots stay with their rows.
	/// </summary>
	private int m_max_number_of_ui_node_in_view;

	private IEnumerator		m__make_list;

	#region pool list
	// UIRowContainer
	private List<UIRowContainer> _row_container_list
		= new List<UIRowContainer>();

	/// <summary>
	/// Idle slots. Together with the used list, their count caps slot hand-outs in one update_list
	/// pass.
	/// </summary>
	private Stack<UIDragScrollViewSlotVertical>	_unused__ui_slot_container__list
		= new Stack<UIDragScrollViewSlotVertical>();

	private List<UIDragScrollViewSlotVertical>	_used__ui_slot_container__list
		= new List<UIDragScrollViewSlotVertical>();
	#endregion


	/// <summary>
	/// Captured in initialize; initialize_list_position writes both back to return the view to its
	/// starting scroll.
	/// </summary>
	private Vector2 _initial_offset;
	private Vector3 _initial_localposition;

	public UIDragScrollViewListVertical ()
	{
	}
		
	void										LateUpdate ()
	{
		update_list ();
	}
		

	/// <summary>
	/// Returns null while there are no rows, including the frame a build spends waiting before it
	/// adds any.
	/// </summary>
	public UIRowContainer								get_first_row_container( )
	{
		if ( null == _row_container_list || _row_container_list.Count <= 0 )
			return null;

		UIRowContainer container = _row_container_list[0];
		return container;
	}

	//	instantiate UIDragScrollViewSlotVertical, _unused_container 에 _prefab_ui_slot_container 생성
	public void													initialize( int p_max_number_of_ui_slot_in_view )
	{
		_initial_offset			= _panel.clipOffset;
		_initial_localposition	= _panel.transform.localPosition;

		m_max_number_of_ui_node_in_view = p_max_number_of_ui_slot_in_view;

		// prefab_ui_slot_container 갯수 : m_max_number_of_ui_node_in_view + 1 : 1 = dummy 
		for (int i = 0; i < m_max_number_of_ui_node_in_view; ++i)
		{
			UIDragScrollViewSlotVertical ui_slot__node = (UIDragScrollViewSlotVertical)GameObject.Instantiate(_prefab_ui_slot_container);
			if ( null == ui_slot__node )
			{
				log_reporter.ReportError("failed to instantiate UIDragScrollViewSlotVertical");
				continue;
			}

			// New slots enter through the return path, so they start hidden and parented under
			// _unused_container.
			return_slot_container_to_unused_list( ui_slot__node );
		}

		{
			// _dummy_widget for width and height info
			_dummy_slot_for_width_height = (UIDragScrollViewSlotVertical)GameObject.Instantiate(_prefab_ui_slot_container);

			util_common.set_active( _dummy_slot_for_width_height.gameObject, false );
			util_common.set_parent( this.transform, _dummy_slot_for_width_height.transform );

			_grid.cellWidth = _dummy_slot_for_width_height._widget.width;
			_grid.cellHeight = _dummy_slot_for_width_height._widget.height;

			if(null == _scrollview)
				_scrollview = this.gameObject.GetComponent<UIScrollView>();
		}
	}

	/// <summary>
	/// Stops a running build only; rows and slots remain.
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
	/// Unlike the horizontal list, the targets get no release message here. Each slot simply goes
	/// back to the pool before its row is finalized.
	/// </summary>
	public void									clear_list()
	{
		for (int i = 0; i < _row_container_list.Count; ++i)
		{
			UIRowContainer container = _row_container_list[i];

			UIDragScrollViewSlotVertical ui_slot = container.get_slot();
			if (null != ui_slot)
			{
				return_slot_container_to_unused_list( ui_slot );
			}

			container.finalize();
		}

		_row_container_list.Clear();
	}



	/// <summary>
	/// Stops any running build before clearing, so an old coroutine cannot keep adding rows to the
	/// new list.
	/// </summary>
	public void											make_list( List<object> p_list )
	{
		stop_make_list_coroutine ();
		clear_list ();

		m__make_list = coroutine__make_list(p_list);
		StartCoroutine(m__make_list);
		return;
	}

	private IEnumerator									coroutine__make_list(List<object> p_list)
	{
		// on screen slot 갯수 
		int _z_number_per_row = _dummy_slot_for_width_height.get_number_of_items_per_row();
		// Example: 10 items with 3 targets per slot gives CeilToInt(10 / 3.0) = 4 rows, the last
		// holding 1 item.
		int _z_number_of_rows = Mathf.CeilToInt((float)p_list.Count / (float)_z_number_per_row);

		// UIDragScrollViewSlotVertical 생성 deferred for gpu
		yield return null;

		for (int i = 0; i < _z_number_of_rows; ++i)
		{
			// ui slot 의 크기와 list 크기 
			UIRowContainer ui_row_container = new UIRowContainer(i, 
				_dummy_slot_for_width_height.get_width(), _dummy_slot_for_width_height.get_height(), 
				_grid.transform);

			if (null == ui_row_container)
				continue;

			for (int j = 0; j < _z_number_per_row; ++j)
			{
				int index = j + i * _z_number_per_row;
				if ( p_list.Count <= index )
					break;

				object item_data = p_list[index];

				ui_row_container.add_data( item_data );
			}

			_row_container_list.Add(ui_row_container);

			// The grid is repositioned and the scroll view reset after each row is added.
			_grid.Reposition();
			_scrollview.ResetPosition();
		}
	}

	/// <summary>
	/// Uses the same overlap test as the horizontal list, but on y with the clip region's height
	/// (w). Example: a clip region centered at y 0 with height 600 gives -300..300. A 100-high row
	/// at -340 spans -390..-290 and stays; one at -360 spans -410..-310 and is off screen.
	/// </summary>
	private void update_list()
	{
		float offset = _panel.clipOffset.y;

		float bound0 = _panel.baseClipRegion.y - 0.5f * _panel.baseClipRegion.w;
		float bound1 = _panel.baseClipRegion.y + 0.5f * _panel.baseClipRegion.w;


		// on screen slot 만 instance 생성 On > Off, Off > On
		int number_of_node = 0;

		foreach(var container in _row_container_list)
		{
			float container_pos_y = container.get_local_pos_y() - offset + 
				_grid.transform.localPosition.y;

			float container_up = container_pos_y - 0.5f * container.get_height();
			float container_bottom = container_pos_y + 0.5f * container.get_height();

			bool is_off_screen_node = false;

			if ( bound0 <= container_bottom && container_up <= bound1 )
			{
			}
			else
			{
				// off screen node 이므로 없애줘야 한다. 
				is_off_screen_node = true;
			}


			UIDragScrollViewSlotVertical ui_slot = container.get_slot();
			// Rows keep their slot while the row count fits within the pool size. Past that, an
			// off-screen row's slot returns to the pool and the row forgets it.
			if ( null != ui_slot )	// on screen current
			{
				// 새로운 리스트를 만들때 grid 와 panel 이 position 이 변경한다.
				if ( _row_container_list.Count <= m_max_number_of_ui_node_in_view )
					continue;

				if ( is_off_screen_node )
				{
					return_slot_container_to_unused_list(ui_slot);
					container.clear_slot();
				}
			}
			else					// not instantiated
			{
				// number_of_node counts only rows that are entering the screen without a slot;
				// each one is checked against the pool total before a pop.
				if ( false == is_off_screen_node )	// off screen previous / on screen to be
				{
					// check pool status
					if ( is_visible_avatar_slot_container(number_of_node++) )
					{
						UIDragScrollViewSlotVertical ui_slot__node = get_ui_slot__from_unused_list( container.get_index(), container.get_transform() );
						if ( null != ui_slot__node )
						{
							ui_slot__node.set_data( container.get_index(), container.get_data_list());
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
	}

	/// <summary>
	/// True while the number of slot-needing rows seen so far this pass is below the pool's total
	/// of idle plus used slots.
	/// </summary>
	private bool							is_visible_avatar_slot_container(int p_index)
	{
		int stack_frame_number = _unused__ui_slot_container__list.Count + _used__ui_slot_container__list.Count;
		if (p_index < stack_frame_number)
			return true;

		return false;
	}

	/// <summary>
	/// Returns null on an empty pool. Otherwise the slot is parented at the row's center, tracked
	/// as used, and shown.
	/// </summary>
	private UIDragScrollViewSlotVertical	get_ui_slot__from_unused_list(int p_slot_index, Transform p_parent_transform )
	{
		if ( _unused__ui_slot_container__list.Count <= 0 )
			return null;

		UIDragScrollViewSlotVertical ui_slot__node = _unused__ui_slot_container__list.Pop();
		Vector3 localposition = new Vector3(0, 0, 0);

		ui_slot__node.initialize( p_parent_transform, localposition );

		_used__ui_slot_container__list.Add( ui_slot__node );

		util_common.set_active( ui_slot__node.gameObject, true );
		return ui_slot__node;
	}

	/// <summary>
	/// Ignores null, then hides the slot and parks it under _unused_container. Remove does nothing
	/// for a slot not yet in the used list.
	/// </summary>
	private void							return_slot_container_to_unused_list(UIDragScrollViewSlotVertical p_ui_slot_container)
	{
		if ( null == p_ui_slot_container )
			return;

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

		Vector3 local_position = new Vector3(
			world_x, 
			world_y - ui_slot_container_height * p_index, 
			0.0f);
		return local_position;
	}

	/// <summary>
	/// Resets the panel only. Rows and slots are left as they are, and the next update_list
	/// re-checks visibility against the restored offset.
	/// </summary>
	public void								initialize_list_position()
	{
		_panel.clipOffset		= _initial_offset;
		_panel.transform.localPosition = _initial_localposition;
	}

	/// <summary>
	/// Only slots in use are refreshed.
	/// </summary>
	public void								refresh_ui()
	{
		for (int i = 0; i < _used__ui_slot_container__list.Count; ++i)
		{
			UIDragScrollViewSlotVertical ui_slot = _used__ui_slot_container__list[i];
			if ( null == ui_slot )
				continue;

			ui_slot.refresh_ui_targets();
		}
	}
}
