/*
 * Builds a sort control from two parts. A sort-by button opens a drop-down of sort keys, and a
 * two-state order button flips between descending and ascending. set_data stores the layout
 * widgets and callbacks, then builds both parts. Each drop-down button carries its sort key as
 * custom data, and its click arrives after the button's scale tween finishes. Picking a key or
 * changing the order reports through the stored callback and closes the drop-down.
 */
using UnityEngine;
using System.Collections.Generic; // List

public class ui_sort_drop_menu : MonoBehaviour
{
	//-----------------------------------------------------------------------------

    private UIWidget								_transforminfo__sort_by;
    private UIWidget								_transforminfo__sort_order;
    private UIWidget								_transforminfo__sort_order_fg;
	private query_sort_by							_callback_sort_by;
	private query_sort_order						_callback_sort_order;
    private List<e_sort_by>							_sort_by_list;
    private ui_state_button							_button_sort_order;
    private ui_button								_button_sort_by;
    private e_sort_by_button_state					_e_sort_by_button_state;
	private e_sort_by								_current_sort_by;

    private List<ui_button>							_drop_menu_button_list  = new List<ui_button>();

    /// <summary>
    /// The toggle relies on these two values being 0 and 1.
    /// </summary>
    public enum e_sort_by_button_state
    {
        normal,
        drop_menu_opened,
    }

	//-----------------------------------------------------------------------------
	
	public static string get_sort_by_string(e_sort_by p_sort_by)
	{
		// Keys without a case are logged and shown as undefined.
		switch (p_sort_by)
		{
			case e_sort_by.grade:		return table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.SORT_GRADE	);
			case e_sort_by.enchant:		return table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.AVATAR_INFO_PARAMETER_REINFORCE	);
		}
		log_reporter.ReportError("get_sort_by_string - not implemented case. sort by:" + p_sort_by.ToString());
		return "undefined";
	}
	
	public void set_data(
			List<e_sort_by>		p_sort_by_list,		// 정렬 버튼에 표시 되고있는 리스트.
			e_sort_by			p_initial_sort_by, 
			e_sort_order		p_initial_sort_order,
            UIWidget            p_transforminfo__sort_by,
            UIWidget            p_transforminfo__sort_order,
            UIWidget            p_transforminfo__sort_order_fg,
			query_sort_by		p_callback_sort_by,
			query_sort_order	p_callback_sort_order)
	{
		_transforminfo__sort_by         = p_transforminfo__sort_by;
        _transforminfo__sort_order      = p_transforminfo__sort_order;
        _transforminfo__sort_order_fg   = p_transforminfo__sort_order_fg;
		_callback_sort_by               = p_callback_sort_by;
		_callback_sort_order            = p_callback_sort_order;
        
        _sort_by_list   = p_sort_by_list;
        _current_sort_by          = p_initial_sort_by;
        
        // The state is reset before building, so it starts closed and matches the hidden drop-down
        // buttons.
        _e_sort_by_button_state   = e_sort_by_button_state.normal;
		
		set_data__sort_by();
		set_data__sort_order(p_initial_sort_order);
	}
	
	private void set_data__sort_by()
	{
		// The main button is created once and reused; its label shows the current sort key.
		if (null == _button_sort_by)
		{
			_button_sort_by = util_button.create_button(_transforminfo__sort_by);
		}
        util_common.set_parent(_transforminfo__sort_by.transform, _button_sort_by.transform);

        string sort_by_text = get_sort_by_string(_current_sort_by);
		_button_sort_by.set_data(sort_by_text, _transforminfo__sort_by, this, "on_click_sort_by_normal");
		
		int drop_button_y_pos = _transforminfo__sort_by.height;
		Vector3 new_pos = Vector3.zero;

		for (int i = 0; i < _sort_by_list.Count; ++i)
		{
			ui_button drop_menu_button = null;
			// Drop-down buttons are reused by position and only created when more are needed.
			if (i < _drop_menu_button_list.Count)
			{
				drop_menu_button = _drop_menu_button_list[i];
			}
			else
			{
                drop_menu_button = util_button.create_button(_transforminfo__sort_by);

                _drop_menu_button_list.Add(drop_menu_button);
			}

			e_sort_by	sort_by = _sort_by_list[i];

            string sort_by_text__drop_menu = get_sort_by_string(sort_by);
			
			// Buttons stack downward by the sort-by widget's height; with height 40, entries sit
			// at y = -40, -80 and so on.
			new_pos.y -= drop_button_y_pos;

            util_common.set_parent(_transforminfo__sort_by.transform, drop_menu_button.transform);

            drop_menu_button.set_data(sort_by_text__drop_menu, _transforminfo__sort_by, this, "on_click_sort_by_drop_menu");
			// Custom data must follow set_data, which resets it to null.
			drop_menu_button.set_custom_data(sort_by);
			drop_menu_button.transform.localPosition = new_pos;
			util_common.set_active(drop_menu_button.gameObject, false);
		}
	}
	
	private void update_ui__drop_menu(e_sort_by_button_state p_e_sort_by_button_state)
	{
		// Asking for the state the menu is already in does nothing.
		if (_e_sort_by_button_state == p_e_sort_by_button_state)
		{
			return;
		}

		bool is_show_drop_menu = p_e_sort_by_button_state == e_sort_by_button_state.drop_menu_opened;

		for (int i = 0; i < _drop_menu_button_list.Count; ++i)
		{
			ui_button button = _drop_menu_button_list[i];
			if (null == button)
			{
				continue;
			}

			util_common.set_active(button.gameObject, is_show_drop_menu);
		}

		_e_sort_by_button_state = p_e_sort_by_button_state;
	}

    private void set_data__sort_order(e_sort_order p_initial_sort_order)
    {
        if (null == _button_sort_order)
        {
            _button_sort_order = mgr_gui.singleton.get_ui_state_button_sort_order();
        }

        util_common.set_parent(_transforminfo__sort_order.transform, _button_sort_order.transform);

        List<ui_state_button.state> state_list = new List<ui_state_button.state>();

        ui_state_button.state new_state;

        // 내림차순 상태
        new_state = new ui_state_button.state();
        new_state._state        = (int)e_sort_order.descending;
        new_state._sprite_index = 0;
        new_state._callback     = new query_empty(on_click_sort_order__descendent);
        state_list.Add(new_state);
        
        // 오름차순 상태
        new_state               = new ui_state_button.state();
        new_state._state        = (int)e_sort_order.ascending;
        new_state._sprite_index = 1;
        new_state._callback     = new query_empty(on_click_sort_order__ascendent);
        state_list.Add(new_state);

        // The initial order's position in the list is passed as the index.
        int state_int = state_list.FindIndex(s => s._state == (int)p_initial_sort_order);
        // Descending sits at index 0 and ascending at index 1. An order not in the list gives -1,
        // which shows no state sprite until the first click moves to index 0.
        _button_sort_order.set_data(state_list, state_int, _transforminfo__sort_order, _transforminfo__sort_order, _transforminfo__sort_order_fg);
    }
    
    private void update_ui__toggle_drop_menu()
	{
		// Turns 0 into 1, and 1 into 2, which wraps to 0, so each click opens or closes the
		// drop-down.
		int new_state_int = (int)_e_sort_by_button_state + 1;
		if (1 < new_state_int)
		{
			new_state_int = 0;
		}

		e_sort_by_button_state new_state = (e_sort_by_button_state)new_state_int;
		update_ui__drop_menu(new_state);
    }

    private void update_ui__set_drop_menu_state_normal()
    {
        update_ui__drop_menu(e_sort_by_button_state.normal);
    }

    public void on_click_sort_order__descendent()
    {
        // The callback fires before the drop-down closes; by then the order button has already
        // advanced its index.
        _callback_sort_order(e_sort_order.descending);

        this.update_ui__set_drop_menu_state_normal();
    }

    public void on_click_sort_order__ascendent()
    {
        _callback_sort_order(e_sort_order.ascending);

        this.update_ui__set_drop_menu_state_normal();
    }

    public void on_click_sort_by_normal()
    {
        this.update_ui__toggle_drop_menu();
    }

    public void on_click_sort_by_drop_menu()
    {
		// The handler runs from the tween's finish event, so UITweener.current identifies which
		// drop-down button was clicked.
		UITweener tween = UITweener.current;

		if (null == tween)
		{
			return;
		}

		ui_button button = tween.gameObject.GetComponent<ui_button>();
		if (null == button)
		{
			log_reporter.ReportError("ui_sort_drop_menu::on_click_sort_by_drop_menu() - failed to get ui_button.");
			return;
		}

		// Unboxes the sort key stored by set_data__sort_by.
		e_sort_by sort_by = (e_sort_by)button._custom_data;

		_callback_sort_by(sort_by);

        this.update_ui__set_drop_menu_state_normal();
    }
}
