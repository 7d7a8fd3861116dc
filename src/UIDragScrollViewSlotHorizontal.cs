/*
 * Drives one pooled slot of the horizontal list. It owns one item object per layout widget in
 * _transforminfo__slots and reaches them only through SendMessage, using method names set on the
 * component. Items are created on first use unless the array is already filled, so the measuring
 * slot's item count decides how many items a column holds. set_data sends each non-null entry to
 * the item at the same position and hides the items past the data's end. The release, refresh,
 * inactivate and find calls forward to every item and do nothing when their method name is empty.
 */
using System.Collections.Generic;
using UnityEngine;


public class UIDragScrollViewSlotHorizontal : MonoBehaviour
{
	public UIWidget						_widget;

	/// <summary>
	/// Item objects that receive data by SendMessage; built from _prefab_slot when this array is
	/// left empty.
	/// </summary>
	public GameObject[]					_set_data_targets;
	public string						_set_data_funcion_name;		// add/initialize
	public string						_release_data_funcion_name;	// release
	public string						_refresh_ui_funcion_name;	// refresh
	public string						_inactivate_ui_funcion_name;// non popup to unused pool list
	public string						_find_function_name;		// find

	/// <summary>
	/// Layout widgets, one per item; each new item is parented under the widget at the same index.
	/// </summary>
	public UIWidget[]					_transforminfo__slots;
	public GameObject					_prefab_slot;

	private int							_index;


	public delegate void				delegate_set_data(object p_data);
	public UIDragScrollViewSlotHorizontal () 
	{
	}
		
	/// <summary>
	/// Called each time the slot leaves the pool: reparents it under a column's transform at the
	/// given local position and resets _index.
	/// </summary>
	public void							initialize( Transform p_parent_transform, Vector3 p_local_position )
	{
		_index = 0;

		util_common.set_parent( p_parent_transform, this.transform );
		this.transform.localPosition = p_local_position;
	}

	/// <summary>
	/// Builds the items only when the array is null or empty. An item with a UIDragScrollView gets
	/// it enabled, so that dragging an item scrolls the list.
	/// </summary>
	private void						initialize_targets()
	{
		if ( null == _set_data_targets || _set_data_targets.Length <= 0 )
		{
			_set_data_targets = new GameObject[_transforminfo__slots.Length];
			for (int i = 0; i < _transforminfo__slots.Length; ++i)
			{
				_set_data_targets[i] = GameObject.Instantiate(_prefab_slot);

				util_common.set_parent( _transforminfo__slots[i].transform, _set_data_targets[i].transform );

				UIDragScrollView item_scrollview = _set_data_targets[i].GetComponent<UIDragScrollView>();
				if ( null != item_scrollview )
				{
					item_scrollview.enabled = true;
				}
			}
		}
	}

	public void							release_data_targets()
	{
		if ( string.IsNullOrEmpty( _release_data_funcion_name ) )
			return;

		for (int i = 0; i < _set_data_targets.Length; ++i)
		{
			GameObject item = _set_data_targets[i];
			if ( null == item )
				continue;

			item.SendMessage( _release_data_funcion_name );
		}
	}

	public void							refresh_ui_targets()
	{
		if (string.IsNullOrEmpty(_refresh_ui_funcion_name))
			return;

		for (int i = 0; i < _set_data_targets.Length; ++i)
		{
			GameObject item = _set_data_targets[i];
			if (null == item)
				continue;

			item.SendMessage(_refresh_ui_funcion_name);
		}
	}

	public void							inactivate_ui_target()
	{
		if ( string.IsNullOrEmpty( _inactivate_ui_funcion_name ) )
			return;

		for (int i = 0; i < _set_data_targets.Length; ++i)
		{
			GameObject item = _set_data_targets[i];
			if ( null == item )
				continue;

			item.SendMessage( _inactivate_ui_funcion_name );
		}
	}

	public void							find_target()
	{
		if ( string.IsNullOrEmpty( _find_function_name ) )
			return;

		for (int i = 0; i < _set_data_targets.Length; ++i)
		{
			GameObject item = _set_data_targets[i];
			if ( null == item )
				continue;

			item.SendMessage( _find_function_name );
		}
	}


	/// <summary>
	/// Forces item creation, so the count matches _transforminfo__slots when the array started
	/// empty.
	/// </summary>
	public int							get_number_of_items_per_column()
	{
		initialize_targets();

		return _set_data_targets.Length;
	}

	public void							set_data(int p_index, List<object> p_data)
	{
		_index = p_index;
		initialize_targets();

		if (null == _set_data_targets)
		{
			for (int i = 0; i < _transforminfo__slots.Length; ++i)
			{
				_set_data_targets[i] = GameObject.Instantiate( _prefab_slot );

				util_common.set_parent( _transforminfo__slots[i].transform, _set_data_targets[i].transform );
			}
		}

		// More entries than items logs an error and leaves every item unchanged.
		if ( _set_data_targets.Length < p_data.Count )
		{
			log_reporter.ReportError("UIDragScrollViewSlotHorizontal::set_data() - _set_data_targets.Length < p_data.Count.");
			return;
		}

		// active_index carries over between the two loops: the first stops at p_data.Count, and
		// the second hides every item from there on. Example: 4 items and 3 entries show items 0-2
		// and hide item 3. A null entry skips its item, leaving its active state and old data as
		// they were.
		int active_index = 0;
		for (; active_index < p_data.Count; ++active_index)
		{
			object item_data = p_data[active_index];
			if ( null == item_data )
				continue;

			GameObject gameobject_item = _set_data_targets[active_index];
			if ( null == gameobject_item )
				continue;

			util_common.set_active( gameobject_item, true );
			gameobject_item.SendMessage(_set_data_funcion_name, item_data);
		}

		for (; active_index < _set_data_targets.Length; ++active_index)
		{
			GameObject gameobject_item = _set_data_targets[active_index];
			if ( null == gameobject_item )
				continue;

			util_common.set_active(gameobject_item, false);
		}
	}

	public void							set_active(bool p_active)
	{
		util_common.set_active( this.gameObject, p_active );
	}

	public int							get_width()
	{
		return _widget.width;
	}

	public int							get_height()
	{
		return _widget.height;
	}
}
