/*
 * Vertical counterpart of the horizontal slot. It owns one item object per layout widget, created
 * on first use unless the array is already filled, and drives the items through SendMessage with
 * configurable method names. When a size method name is set, set_data also sends each filled item
 * its layout widget's width and height.
 */
using System.Collections.Generic;
using UnityEngine;


public class UIDragScrollViewSlotVertical : MonoBehaviour
{
	public UIWidget						_widget;

	public GameObject[]					_set_data_targets;

	public string						_set_data_funcion_name = string.Empty;
	public string						_set_width_and_height_funcion_name = string.Empty;
	/// <summary>
	/// The message names default to empty; an empty refresh name makes refresh_ui_targets do
	/// nothing.
	/// </summary>
	public string						_refresh_ui_funcion_name = string.Empty;

	public UIWidget[]					_transforminfo__slots;
	public GameObject					_prefab_slot;

	private int							_index;


	public delegate void				delegate_set_data(object p_data);
	public UIDragScrollViewSlotVertical () 
	{
	}
		
	public void							initialize( Transform p_parent_transform, Vector3 p_local_position )
	{
		_index = 0;

		util_common.set_parent( p_parent_transform, this.transform );
		this.transform.localPosition = p_local_position;
	}

	/// <summary>
	/// Builds the items only when the array is null or empty. Enabling an item's UIDragScrollView
	/// lets drags on the item move the list.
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
		
	/// <summary>
	/// Creates the items if needed, so the row size follows _transforminfo__slots.
	/// </summary>
	public int							get_number_of_items_per_row()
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

		// More entries than items logs an error and changes nothing.
		if ( _set_data_targets.Length < p_data.Count )
		{
			log_reporter.ReportError("UIDragScrollViewSlotVertical::set_data() - _set_data_targets.Length < p_data.Count.");
			return;
		}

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

			// The size message goes only to items that have a non-null layout widget at the same
			// index. Element 0 is the width and element 1 the height, each an int boxed into
			// object.
			if ( null != _transforminfo__slots && active_index < _transforminfo__slots.Length )
			{
				UIWidget widget = _transforminfo__slots[active_index];
				if ( null != widget )
				{
					int set_width_and_height_funcion_name_size = _set_width_and_height_funcion_name.Length;
					if ( !string.IsNullOrEmpty(_set_width_and_height_funcion_name) && 0 < set_width_and_height_funcion_name_size )
					{
						object[] msg_array = new object[2];
						{
							msg_array[0] = widget.width;
							msg_array[1] = widget.height;
						}

						gameobject_item.SendMessage(_set_width_and_height_funcion_name, msg_array);
					}
				}
			}
		}

		// Items from the data's end onward are hidden; null entries before that point leave their
		// items as they were.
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
}
