/*
 * Fills a slot with an avatar set's name and one avatar slot per member. set_data looks the set up
 * by id, builds slot info for each positive avatar index and parents a slot from mgr_gui under the
 * grid. It then lays out the grid and adjusts depths.
 */
using UnityEngine;

public class ui_avatar_set_slot : MonoBehaviour
{
	public UILabel	_label_set_name;
	public UIGrid	_grid;
	
	public class slot_data
	{
		public int	_avatar_set_id = 0;
	}

	public void set_data(object p_data)
	{
		ui_avatar_set_slot.slot_data data = (ui_avatar_set_slot.slot_data)p_data;

		// 수치 정보

		int				set_id		= data._avatar_set_id;

		info_avatar_set	avatar_set	= table_avatar.singleton.find_avatar_set(set_id);

		if( avatar_set == null)
		{
			log_reporter.ReportError("null == _z_info_avatar_set. set id = " + set_id);
			return;
		}

		_label_set_name.text	= table_string.singleton.get_string_by_key(avatar_set.info_name_id);
		
		bool	is_first	= false;
		
		for( int slot_new = 0; slot_new < avatar_set._lst_slot.Count; slot_new++)
		{
			int	avatar_info_index	= avatar_set._lst_slot[slot_new];
			
			// Indexes of zero or less mark empty positions and get no slot.
			if( avatar_info_index <= 0)
				continue;

			// emty slot data create

			util_avatar_slot_info	slot_info_new	= new util_avatar_slot_info();

			slot_info_new.set_data__info_avatar_index(avatar_info_index);

			ui_avatar_slot_base		slot_base	= mgr_gui.singleton.get_ui_avatar_slot_type2();

			util_common.set_parent( _grid.transform, slot_base.transform);
			
			slot_base.set_data(slot_info_new);

			slot_base.set_active_drag_scroll_view(true);
			
			// slot size

			if( is_first == false)
			{
				// The cell size is taken from the first slot built, so every slot is spaced like
				// that one.
				_grid.cellWidth		= slot_base.get_width();
				_grid.cellHeight	= slot_base.get_height();

				is_first = true;
			}
		}

		_grid.Reposition();

		mgr_gui.adjust_depth( gameObject, 0);
	}
}
