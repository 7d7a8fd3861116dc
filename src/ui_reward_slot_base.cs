/*
 * Fills one reward slot from a reward element passed in as an object. It first shows the quantity
 * on the count label, then branches on the reward type. For item, cash and coin rewards it builds
 * a util_item_slot_info, asks mgr_gui for an item slot widget whose type is chosen by matching
 * this slot's widget width, fills that widget, enables drag scrolling, parents it under the slot
 * and sets the name label. The avatar, player_exp and skill_point types only log an error. The
 * branch methods read _slot_data, so set_data must run first.
 */
using UnityEngine;

public class ui_reward_slot_base : MonoBehaviour
{
	public class slot_data
	{
		public util_reward.reward_element _reward_element;
	}

	public UIWidget _transforminfo__slot;
	public UILabel _label_name;
	public UILabel _label_count;
	private slot_data _slot_data;
	private ui_item_slot_base _ui_item_slot_base;

	public void set_data( object p_data )
	{
		// The cast throws if p_data is another type, and a null p_data leaves _slot_data null, so
		// the reads below throw.
		this._slot_data = (ui_reward_slot_base.slot_data)p_data;
		// The count label is optional, and when present it shows the quantity for every type,
		// including the ones that only log an error.
		if ( null != this._label_count )
		{
			this._label_count.text = this._slot_data._reward_element._quantity.ToString();
		}
		
		// A type with no case here gets only the count label, with no slot widget and no name.
		switch( this._slot_data._reward_element._type )
		{
			case util_reward.e_reward_type.avatar:
				log_reporter.ReportError( "ui_reward_slot_base::set_data() - not implemented case : avatar." );
				break;
			case util_reward.e_reward_type.item:
				this.set_data__item();
				break;
			case util_reward.e_reward_type.player_exp:
				log_reporter.ReportError( "ui_reward_slot_base::set_data() - not implemented case : player_exp." );
				break;
			case util_reward.e_reward_type.cash:
				this.set_data__cash();
				break;
			case util_reward.e_reward_type.coin:
				this.set_data__coin();
				break;
			case util_reward.e_reward_type.skill_point:
				log_reporter.ReportError( "ui_reward_slot_base::set_data() - not implemented case : skill_point." );
				break;
		}
	}

	/// <summary>
	/// Picks the slot getter by an exact width match against four configured widths. For example, a
	/// width equal to _slot_type_2_width uses get_ui_item_slot_type2, while a width matching none
	/// of them logs an error and falls back to type 1.
	/// </summary>
	private ui_item_slot_base get_item_slot_type( int p_width )
	{
		ui_item_slot_base l_ui_item_slot_base = null;

		if ( Constant.UI._slot_type_1_width == p_width )
		{
			l_ui_item_slot_base = mgr_gui.singleton.get_ui_item_slot_type1();
		}
		else if ( Constant.UI._slot_type_2_width == p_width )
		{
			l_ui_item_slot_base = mgr_gui.singleton.get_ui_item_slot_type2();
		}
		else if ( Constant.UI._slot_type_3_width == p_width )
		{
			l_ui_item_slot_base = mgr_gui.singleton.get_ui_item_slot_type3();
		}
		else if ( Constant.UI._slot_type_4_width == p_width )
		{
			l_ui_item_slot_base = mgr_gui.singleton.get_ui_item_slot_type4();
		}
		else
		{
			log_reporter.ReportError( "ui_reward_slot_base::get_item_slot_type() - invalid slot size. width = " + p_width.ToString() );
			l_ui_item_slot_base = mgr_gui.singleton.get_ui_item_slot_type1();
		}

		return l_ui_item_slot_base;
	}

	private void set_data__item()
	{
		util_item_slot_info l_util_item_slot_info = new util_item_slot_info();
		l_util_item_slot_info.set_data__info_item_index( this._slot_data._reward_element._table_id );
		
		// The slot type follows the width of the _transforminfo__slot widget, so resizing that
		// widget in the layout changes which slot prefab is used.
		this._ui_item_slot_base = this.get_item_slot_type( this._transforminfo__slot.width );
		this._ui_item_slot_base.set_data( l_util_item_slot_info );
		this._ui_item_slot_base.set_active_drag_scroll_view( true );

		// Parents the fetched slot under this slot's widget transform so it is placed and shown
		// inside it.
		util_common.set_parent( this._transforminfo__slot.transform, this._ui_item_slot_base.transform );

		if ( null != this._label_name )
		{
			this._label_name.text = l_util_item_slot_info.get_name();
		}
	}

	private void set_data__coin()
	{
		util_item_slot_info l_util_item_slot_info = new util_item_slot_info();
		// For coins the quantity, not a table id, fills the info, and the widget is filled through
		// set_coin_data.
		l_util_item_slot_info.set_data__info_coin( this._slot_data._reward_element._quantity );
		
		this._ui_item_slot_base = this.get_item_slot_type( this._transforminfo__slot.width );
		this._ui_item_slot_base.set_coin_data( l_util_item_slot_info );
		this._ui_item_slot_base.set_active_drag_scroll_view( true );
		
		util_common.set_parent( this._transforminfo__slot.transform, this._ui_item_slot_base.transform );
		
		if ( null != this._label_name )
		{
			this._label_name.text = get_coding_string.common.coin();
		}
	}

	private void set_data__cash()
	{
		util_item_slot_info l_util_item_slot_info = new util_item_slot_info();
		// Cash fills its info the same way as coin and differs only in calling set_cash_data and
		// in the name text.
		l_util_item_slot_info.set_data__info_coin( this._slot_data._reward_element._quantity );

		this._ui_item_slot_base = this.get_item_slot_type( this._transforminfo__slot.width );
		this._ui_item_slot_base.set_cash_data( l_util_item_slot_info );
		this._ui_item_slot_base.set_active_drag_scroll_view( true );

		util_common.set_parent( this._transforminfo__slot.transform, this._ui_item_slot_base.transform );

		if ( null != this._label_name )
		{
			this._label_name.text = get_coding_string.common.rubby();
		}
	}
}
