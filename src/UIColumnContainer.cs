/*
 * Stands in for one column of a horizontally scrolling list. An invisible, sized widget gives the
 * column its place and size, a list collects the data items placed in it, and a slot object can be
 * attached while the column is in use and detached again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIColumnContainer
{
    private UIWidget                        _dummy_widget = null;
    private int                             _index        = 0;
    private UIDragScrollViewSlotHorizontal _slot         = null;

    private List<object> _data_list = new List<object>();

    /// <summary>
    /// Creates the placeholder GameObject on the layer_ui_2d layer, sizes its widget to p_width by
    /// p_height, and parents it under p_parent_transform.
    /// </summary>
    public UIColumnContainer(int p_index, int p_width, int p_height, Transform p_parent_transform)
    {
        _index = p_index;
        _data_list.Clear();

        GameObject dummy_game_object = new GameObject();
        dummy_game_object.name = "Columncontainer_dummy";
        dummy_game_object.layer = LayerMask.NameToLayer("layer_ui_2d");
        _dummy_widget = dummy_game_object.AddComponent<UIWidget>();
        _dummy_widget.width = p_width;
        _dummy_widget.height = p_height;

        util_common.set_parent(p_parent_transform, _dummy_widget.transform);
    }

    public void add_data(object p_data)
    {
        _data_list.Add(p_data);
    }

    /// <summary>
    /// Drops the slot reference and destroys the placeholder at once. The position, size and
    /// transform getters all read that placeholder, so they should not be called afterwards.
    /// </summary>
    public void finalize()
    {
        clear_slot();
        UnityEngine.Object.DestroyImmediate(_dummy_widget.gameObject);
    }

    public UIDragScrollViewSlotHorizontal get_slot() { return _slot; }

    /// <summary>
    /// The slot is only a reference. Setting or clearing it does not create, move or destroy the
    /// slot object.
    /// </summary>
    public void set_slot(UIDragScrollViewSlotHorizontal p_slot) { _slot = p_slot; }

    public List<object> get_data_list() { return _data_list; }

    public void clear_slot() { _slot = null; }

    public int get_index() { return _index; }

    public float get_local_pos_x() { return _dummy_widget.transform.localPosition.x; }
    public float get_local_pos_y() { return _dummy_widget.transform.localPosition.y; }
    public int get_width() { return _dummy_widget.width;  }
    public int get_height() { return _dummy_widget.height; }

    public Transform get_transform() { return _dummy_widget.transform; }
    
}
