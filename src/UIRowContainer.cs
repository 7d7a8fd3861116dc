/*
 * Holds one row of the vertical list: the row's data items and, while the row is on screen, the
 * pooled slot showing them. A sized bare UIWidget made in the constructor under the grid transform
 * gives the grid something to lay out. It also gives update_list the row's position and height
 * when no slot is attached.
 */
using System.Collections.Generic;
using UnityEngine;


public class UIRowContainer
{
	private UIWidget	_dummy_widget;
	private int			_index;

	private UIDragScrollViewSlotVertical _slot;

	private List<object>	_data_list
		= new List<object>();

	public UIRowContainer (int p_index, int p_width, int p_height, Transform p_parent_transform)
	{
		{
			_index = p_index;

			_data_list.Clear();

			// _dummy_widget
			GameObject obj = new GameObject();
			{
				obj.name = "rowcontainer_dummy";
				obj.layer = LayerMask.NameToLayer("layer_ui_2d");

				_dummy_widget = obj.AddComponent<UIWidget>();
				_dummy_widget.width = p_width;
				_dummy_widget.height = p_height;

				util_common.set_parent( p_parent_transform, _dummy_widget.transform );
			}
		}
	}

	public void					add_data(object p_data)
	{
		_data_list.Add( p_data );
	}

	/// <summary>
	/// Drops the slot reference without returning the slot to any pool, then destroys the
	/// placeholder at once. The list returns the slot to its pool before calling this.
	/// </summary>
	public void					finalize()
	{
		clear_slot();

		GameObject.DestroyImmediate( _dummy_widget.gameObject );
	}


	public UIDragScrollViewSlotVertical 		get_slot()
	{
		return _slot;
	}

	public void									set_slot( UIDragScrollViewSlotVertical p_slot )
	{
		_slot = p_slot;
	}

	public List<object>							get_data_list()
	{
		return _data_list;
	}

	public void									clear_slot()
	{
		_slot = null;
	}

	public int									get_index()
	{
		return _index;
	}

	public float								get_local_pos_y()
	{
		return _dummy_widget.transform.localPosition.y;
	}

	public int									get_height()
	{
		return _dummy_widget.height;
	}

	public Transform							get_transform()
	{
		return _dummy_widget.transform;
	}
}
