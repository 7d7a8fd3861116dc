/*
 * Wraps one inventory UI slot's content, which can be an owned char_item, a table info_item, a
 * consumable, coin, cash, a pass ticket or a plus placeholder, and answers display and sort
 * queries about it. A set_data__ method picks the kind and the item references. Getters then
 * switch on _item_type to read grade, name, icon, stats, price or held amount from the matching
 * table row or from live user data. Selection, dimming, frame, owner and the click, press and
 * release callbacks are plain per-slot state that the UI sets and reads back. The nested comparers
 * and sort_item_list order a list of slots in place by grade, enchant step, unique holding amount
 * or attack.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class util_item_slot_info
{
    
    /// <summary>
    /// Each callback is a target MonoBehaviour plus a function name string, set together by
    /// set_on_*_event. Nothing in this class invokes them; it only hands them back through the
    /// matching getters.
    /// </summary>
    private string _on_click_funcion_name = string.Empty;
    private string _on_press_funcion_name = string.Empty;
    private string _on_release_funcion_name = string.Empty;
    
    private obj_container _owner;
    private int _slot_index;

    /// <summary>
    /// Raw kind chosen by the last set_data__ call. get_item_type can report none instead when the
    /// slot holds a default-weapon char_item, while most other methods switch on this field
    /// directly.
    /// </summary>
    private e_item_type _item_type;
    
    /// <summary>
    /// For owned items _char_item is set and _info_item is its table row. A slot filled from
    /// set_data__info_item has only _info_item, so char_item-based checks such as selection, frame
    /// and enchant fall back to their defaults.
    /// </summary>
    private char_item _char_item;
    private info_item _info_item;
    private info_consume_item _info_consume_item;
    
    /// <summary>
    /// Server record of _char_item, filled on demand by get_st_item and read by get_enchant_step
    /// and get_db_id.
    /// </summary>
    private FenteRio.st_item _st_item;

    /// <summary>
    /// Slots start selectable. apply_weapon_list_slot_state__* and set_selectable change this, and
    /// the desc and reason strings are what get_unselectable_desc_and_reason returns for a slot
    /// that cannot be picked.
    /// </summary>
    private bool _selectable = true;
    private string _unselectable_desc = string.Empty;
    private string _unselectable_reason = string.Empty;
    
    private MonoBehaviour _on_click_target;
    private MonoBehaviour _on_press_target;
    private MonoBehaviour _on_release_target;
    
    private bool _just_dim;
    /// <summary>
    /// -1 means not yet resolved, and get_quantity then fills it on first call for items and
    /// consumables. Coin, cash and pass ticket set it directly from their set_data__ argument.
    /// </summary>
    public int _quantity = -1;
    public bool _show_quantity;
    private bool _show_frame = true;

    private e_equip_ui_show_type _equip_ui_show_type;
    private e_equip_type _equip_type;
    private e_selected_from _selected_from;
    /// <summary>
    /// _selected_from is only consulted for consumables in is_selected_from. _current_selecting_ui
    /// is stored and returned by its getter. initialize resets both to none.
    /// </summary>
    private e_selected_from _current_selecting_ui;

    private object _custom_data;
    
    private e_weapon_list_slot_state _weapon_list_slot_state;

    /// <summary>
    /// plus marks a slot with no item and is set by set_data__info_plus. none is the starting value
    /// of a fresh slot and what get_item_type reports for a default weapon.
    /// </summary>
    public enum e_item_type
    {
        none,
        item,
        consume_item,
        coin,
        cash,
        pass_ticket,
        plus
    }

    public enum e_additional_ui_type
    {
        none,
        equip_info,
        weapon_list_slot_info,
    }

    private e_additional_ui_type _additional_ui_type;
    
    private bool _notice_effect;

    public void set_notice_effect(bool p_val)
    {
        _notice_effect = p_val;
    }

    public bool get_notice_effect()
    {
        return _notice_effect;
    }

    public void set_additional_ui_type(e_additional_ui_type p_val)
    {
        _additional_ui_type = p_val;
    }

    public e_additional_ui_type get_additional_ui_type()
    {
        return _additional_ui_type;
    }

    public e_weapon_list_slot_state get_weapon_list_slot_state()
    {
        return _weapon_list_slot_state;
    }

    /// <summary>
    /// Classifies _char_item for the equip list against the target avatar and turns the result into
    /// selectability plus a can't-equip desc and reason. The state is reset to none first, so a
    /// slot without a char_item reports none and keeps its previous selectable flag.
    /// </summary>
    public void apply_weapon_list_slot_state__equip(obj_container p_target_avatar)
    {
        _weapon_list_slot_state = e_weapon_list_slot_state.none;
        
        if (_char_item == null)
            return;
        
        _weapon_list_slot_state = util_item.get_weapon_list_slot_state__equip(_char_item, p_target_avatar);
        
        switch (_weapon_list_slot_state)
        {
            // not_listup only clears selectable and leaves any earlier desc and reason strings in
            // place.
            case e_weapon_list_slot_state.not_listup:
                set_selectable(false);
                break;
            case e_weapon_list_slot_state.greater_grade_than_avatar:
                _unselectable_desc = get_coding_string.common.cant_equip();
                _unselectable_reason = get_coding_string.common.cant_equip_reason__greater_grade_than_avatar();
                set_selectable(false);
                break;
            case e_weapon_list_slot_state.less_grade_than_current:
                _unselectable_desc = get_coding_string.common.cant_equip();
                _unselectable_reason = get_coding_string.common.cant_equip_reason__less_grade_than_current();
                set_selectable(false);
                break;
            case e_weapon_list_slot_state.same_weapon:
                _unselectable_desc = get_coding_string.common.cant_equip();
                _unselectable_reason = get_coding_string.common.cant_equip_reason__same_weapon();
                set_selectable(false);
                break;
            case e_weapon_list_slot_state.cur_exclusive_target_not_exclusive:
                _unselectable_desc = get_coding_string.common.cant_equip();
                _unselectable_reason = get_coding_string.common.cant_equip_reason__cur_exclusive_target_not_exclusive();
                set_selectable(false);
                break;
            // States without a case here, including none, leave selectable as it was.
            case e_weapon_list_slot_state.normal:
                set_selectable(true);
                break;
        }
    }
    
    /// <summary>
    /// Enchant-list variant of the equip check. Only greater_grade_than_current gets explanatory
    /// text, and its desc uses the generic CANNOT_SELECT string rather than cant_equip.
    /// </summary>
    public void apply_weapon_list_slot_state__enchant(obj_container p_target_avatar)
    {
        _weapon_list_slot_state = e_weapon_list_slot_state.none;
        
        if (_char_item == null)
            return;
        
        _weapon_list_slot_state = util_item.get_weapon_list_slot_state__enchant(_char_item, p_target_avatar);
        
        switch (_weapon_list_slot_state)
        {
            case e_weapon_list_slot_state.not_listup:
                set_selectable(false);
                break;
            case e_weapon_list_slot_state.greater_grade_than_current:
                _unselectable_desc = table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.CANNOT_SELECT);
                _unselectable_reason = get_coding_string.common.cant_equip_reason__greater_grade_than_current();
                set_selectable(false);
                break;
            case e_weapon_list_slot_state.normal:
                set_selectable(true);
                break;
        }
    }

    public void set_unselectable_desc_and_reason(string p_desc, string p_reason)
    {
        _unselectable_desc = p_desc;
        _unselectable_reason = p_reason;
    }
    
    /// <summary>
    /// Copies both strings out through ref so one call yields the pair. They are empty until a
    /// setter or an apply_weapon_list_slot_state__* call fills them.
    /// </summary>
    public void get_unselectable_desc_and_reason(ref string p_desc, ref string p_reason)
    {
        p_desc = _unselectable_desc;
        p_reason = _unselectable_reason;
    }

    public void set_owner(obj_container p_avatar)
    {
        _owner = p_avatar;
    }
    
    public void set_slot_index(int p_slot_index)
    {
        _slot_index = p_slot_index;
    }
    
    public obj_container get_owner()
    {
        return _owner;
    }

    public void set_equip_ui_show_type(e_equip_ui_show_type p_val)
    {
        _equip_ui_show_type = p_val;
    }

    public e_equip_ui_show_type get_equip_ui_show_type()
    {
        return _equip_ui_show_type;
    }
    
    public void set_show_frame(bool p_val)
    {
        _show_frame = p_val;
    }

    public bool get_show_frame()
    {
        return _show_frame;
    }

    public void set_custom_data(object p_data)
    {
        _custom_data = p_data;
    }

    public object get_custum_data()
    {
        return _custom_data;
    }
    
    public void set_equip_type(e_equip_type p_equip_type)
    {
        _equip_type = p_equip_type;
    }

    public e_equip_type get_equip_type()
    {
        return _equip_type;
    }
    
    /// <summary>
    /// Resolves the count lazily. For an item it caches 1, for a consumable it caches the owned
    /// count, and for cash, coin and pass ticket with no stored value it returns the live holding
    /// on each call without caching. Because it switches on get_item_type, a default weapon hits no
    /// case and returns the stored value, which is -1 unless set.
    /// </summary>
    public int get_quantity()
    {
        if (_quantity < 0)
        {
            switch (get_item_type())
            {
                case e_item_type.item:
                    
                    _quantity = 1;
                    break;

                case e_item_type.consume_item:
                    
                    // The count is cached here, so later calls return the value read on the first
                    // call.
                    _quantity = util_consume_item.get_own_item_count(_info_consume_item.info_id);
                    break;

                case e_item_type.cash:
                    return util_user_cost.get_holding_money(Constant.Logic._cost_type__cash);
                    
                case e_item_type.coin:
                    return util_user_cost.get_holding_money(Constant.Logic._cost_type__coin);
                
                case e_item_type.pass_ticket:
                    return FenteRio.web.singleton._user_info.get_st_ticket()._pass_ticket_left_count;
            }
        }

        return _quantity;
    }

    /// <summary>
    /// Clears only the UI and selection state. Item references and _quantity keep their old values
    /// across set_data__* calls, and _st_item is reset only by set_data__char_item.
    /// </summary>
    private void initialize()
    {
        _additional_ui_type = e_additional_ui_type.none;
        _selected_from = e_selected_from.none;
        _current_selecting_ui = e_selected_from.none;
        _weapon_list_slot_state = e_weapon_list_slot_state.none;
    }
    
    /// <summary>
    /// Rebuilds this slot's content from another slot by calling the matching set_data__ method, so
    /// UI and selection state are reset rather than copied. Items prefer the char_item so
    /// char_item-based checks keep working. Coin, cash and pass ticket copy the raw _quantity,
    /// which may be -1 and then resolves live. plus and none reach the error branch.
    /// </summary>
    public void set_data__copy_item_data_from(util_item_slot_info p_src_info)
    {
        switch (p_src_info._item_type)
        {
            case e_item_type.item:
                {   
                    if (p_src_info._char_item != null)
                        set_data__char_item(p_src_info._char_item);
                    else
                        set_data__info_item(p_src_info._info_item);
                }
                break;
            case e_item_type.consume_item:
                {
                    set_data__info_consume_item(p_src_info._info_consume_item);
                }
                break;
            case e_item_type.coin:
                {
                    set_data__info_coin(p_src_info._quantity);
                }
                break;
            case e_item_type.cash:
                {
                    set_data__info_cash(p_src_info._quantity);
                }   
                break;
            case e_item_type.pass_ticket:
                {
                    set_data__info_pass_ticket(p_src_info._quantity);
                }   
                break;
            default:
                log_reporter.ReportError("not expected item type.");
                break;
        }
    }

    public void set_data__info_plus()
    {
        initialize();
        _item_type = e_item_type.plus;
    }

    public void set_data__info_item(info_item p_info_item)
    {
        initialize();

        _info_item = p_info_item;

        _item_type = e_item_type.item;
    }

    /// <summary>
    /// Derives _info_item from the char_item so that table lookups such as grade, name and icon
    /// match it. A null argument leaves an item-typed slot with both references null.
    /// </summary>
    public void set_data__char_item(char_item p_char)
    {
        initialize();

        _item_type = e_item_type.item;
        
        _char_item = p_char;
        _st_item = null;

        if (p_char == null)
            _info_item = null;
        else
            _info_item = p_char.get_info_item();
    }

    /// <summary>
    /// Looks the row up in table_item. On a miss it logs and returns false without touching the
    /// slot; on a hit it behaves like set_data__info_item.
    /// </summary>
    public bool set_data__info_item_index(int p_info_item_index)
    {
        info_item info = table_item.singleton.find_item(p_info_item_index);
        if (info == null)
        {
            log_reporter.ReportError("There is no info_item. id = " + p_info_item_index);
            return false;
        }
        set_data__info_item(info);
        return true;
    }

    /// <summary>
    /// Unlike the item variant, initialize runs before the lookup. A missing id therefore still
    /// clears UI state but keeps the old item type and consumable, and no failure is returned.
    /// </summary>
    public void set_data__info_consume_item_index(int p_info_consume_item_index)
    {
        initialize();

        info_consume_item info = table_consume_item.singleton.get_info_consume_item(p_info_consume_item_index);
        if (info == null)
        {
            log_reporter.ReportError("There is no info_consume_item. id = " + p_info_consume_item_index);
            return;
        }

        _info_consume_item = info;

        _item_type = e_item_type.consume_item;
    }


    public void set_data__info_consume_item(info_consume_item p_info_consume_item)
    {
        initialize();

        _info_consume_item = p_info_consume_item;

        _item_type = e_item_type.consume_item;
    }

    /// <summary>
    /// The value is stored as _quantity, so get_quantity returns it as given unless it is negative.
    /// </summary>
    public void set_data__info_coin(int p_info_value)
    {
        initialize();

        _quantity = p_info_value;
        
        _item_type = e_item_type.coin;
    }

    public void set_data__info_cash(int p_info_value)
    {
        initialize();

        _quantity = p_info_value;

        _item_type = e_item_type.cash;
    }

    public void set_data__info_pass_ticket(int p_info_value)
    {
        initialize();

        _quantity = p_info_value;

        _item_type = e_item_type.pass_ticket;
    }

    public void set_current_selecting_ui(e_selected_from p_current_selecting_ui)
    {
        _current_selecting_ui = p_current_selecting_ui;
    }

    public e_selected_from get_current_selecting_ui()
    {
        return _current_selecting_ui;
    }

    public void set_selected_from(e_selected_from p_selected_from)
    {
        _selected_from = p_selected_from;
    }

    /// <summary>
    /// Asks whether this slot was picked from the given source. Items defer to their char_item's
    /// own record, and consumables compare the slot field set by set_selected_from. none, other
    /// kinds and a slot without a char_item all answer false.
    /// </summary>
    public bool is_selected_from(e_selected_from p_selected_from)
    {
        if (p_selected_from == e_selected_from.none )
            return false;

        switch (_item_type)
        {
            case e_item_type.item:
            {
                if (_char_item == null)
                    return false;
                
                return _char_item.is_selected_from(p_selected_from);
            }

            case e_item_type.consume_item:
            {
                return _selected_from == p_selected_from;
            }

            default:
            {
                return false;
            }
        }
    }

    public char_item get_char_item()
    {
        return _char_item;
    }
    
    /// <summary>
    /// A default weapon held in an item slot reports none, so callers that branch on the type, such
    /// as get_quantity, treat it as no item.
    /// </summary>
    public e_item_type get_item_type()
    {
        if ( _item_type == e_item_type.item &&
            _char_item != null &&
            _char_item.is_default_weapon())
        {
            return e_item_type.none;
        }
        else
        {
            return _item_type;
        }
    }

    public info_item get_info_item()
    {
        return _info_item;
    }

    public info_consume_item get_info_consume_item()
    {
        return _info_consume_item;
    }

    /// <summary>
    /// Forces the cached st_item to load before reading its _id.
    /// </summary>
    public string get_db_id()
    {
        this.get_st_item();

        return (string)_st_item._id;
    }

    /// <summary>
    /// Writes atlas id and icon name only for item and consumable slots that have table data.
    /// Otherwise the ref arguments keep whatever the caller passed in.
    /// </summary>
    public void get_sprite_data(ref int p_atlas_id, ref string p_sprite_name)
    {
        switch (_item_type)
        {
            case e_item_type.item:
            {
                if (_info_item == null)
                    return;

                p_atlas_id = _info_item.info_atlas;
                p_sprite_name = _info_item.info_icon;
            }
            break;

            case e_item_type.consume_item:
            {
                if (_info_consume_item == null)
                    return;

                p_atlas_id = _info_consume_item.info_atlas;
                p_sprite_name = _info_consume_item.info_icon;
            }
            break;
        }
    }

    /// <summary>
    /// Items exclusive to some avatar get the exclusive frame, and every other item, including a
    /// slot with only an info_item, gets the normal one. Coin, cash, pass ticket and plus leave
    /// p_frame_sprite untouched.
    /// </summary>
    public void get_frame_sprite_data(ref UISprite p_frame_sprite)
    {
        switch (_item_type)
        {
            case e_item_type.item:
            {
                if (_char_item != null &&
                    _char_item.is_exclusive_weapon_for_some_avatar())
                {
                    mgr_gui.singleton.get_exclusive_item_frame_sprite_data(ref p_frame_sprite);
                }
                else
                {
                  mgr_gui.singleton.get_item_frame_sprite_data(ref p_frame_sprite);
                }
            }
            break;

            case e_item_type.consume_item:
            {
                mgr_gui.singleton.get_consume_item_frame(ref p_frame_sprite);
            }
            break;
        }
    }

    /// <summary>
    /// Returns the table grade, or 0 when the item or consumable row is missing. Any other kind
    /// returns -1 with an error, which places such slots below grade-0 items when
    /// ItemComparer__Grade sorts ascending and after them in descending order.
    /// </summary>
    public int get_grade()
    {
        switch (_item_type)
        {
            case e_item_type.item:
            {
                if (_info_item == null)
                    return 0;
                
                return _info_item.info_grade;
            }

            case e_item_type.consume_item:
            {
                if (_info_consume_item == null)
                    return 0;
                
                return _info_consume_item.info_consume_grade;
            }

            default:
            {
                log_reporter.ReportError("invalid item slot type.");
                return -1;
            }
        }
    }
    
    public string get_weapon_type_string()
    {
        ZENVOVIA.e_weapon weaponType = _info_item.info_type;
        return table_coding_string.singleton.get_str_avatar_weapon(weaponType);
    }

    /// <summary>
    /// Items count as at most one unit, so holding 4 copies of an item priced 90 yields 90, while 4
    /// consumables priced 15 yield 60.
    /// </summary>
    public int get_resell_price_with_count()
    {
        int holdingAmount = get_holding_amount_unique_item();

        return holdingAmount * get_resell_price_per_item();
    }
    
    /// <summary>
    /// Item price is gradeWeight × grade² plus enchantWeight × step² when the step is positive,
    /// truncated to int. With gradeWeight 10, grade 3, enchantWeight 5 and step 2, that is 10×9 +
    /// 5×4 = 110. Consumables use their table resell price, and other kinds are worth 0.
    /// </summary>
    public int get_resell_price_per_item()
    {
        switch (_item_type)
        {
            case e_item_type.item:
            {
                float resellPrice = 0f;
                
                info_item itemInfo = get_info_item();

                if (itemInfo == null)
                    return 0;

                //  grade weight
                float gradeWeight = (float)table_common.singleton.get_constant(ZENVOVIA.e_constant.CONSTANT_ITEM_SELL_GRADE_WEIGHT);
                
                //  enchant weight
                float enchantWeight = (float)table_common.singleton.get_constant(ZENVOVIA.e_constant.CONSTANT_ITEM_SELL_ENCHANT_WEIGHT);

                resellPrice = gradeWeight * (float)System.Math.Pow(itemInfo.info_grade, 2);
                
                int enchantStep = get_enchant_step();
                if (0 < enchantStep)
                {
                    resellPrice += enchantWeight * (float)System.Math.Pow(enchantStep, 2);
                }

                // The cast truncates toward zero, so 110.9 becomes 110.
                return (int)resellPrice;
            }

            case e_item_type.consume_item:
            {
                return _info_consume_item.info_resell_price;
            }

            default:
            {
                return 0;
            }
        }
    }

    /// <summary>
    /// The name comes from the item or consumable table row, or a fixed string for pass ticket.
    /// Coin, cash and plus log an error and return an empty string.
    /// </summary>
    public string get_name()
    {
        switch (_item_type)
        {
            case e_item_type.item:
            {
                return _info_item.get_name();
            }

            case e_item_type.consume_item:
            {
                return _info_consume_item.get_name();
            }

            case e_item_type.pass_ticket:
            {
                return get_coding_string.common.pass_ticket();
            }
            
            default:
            {
                log_reporter.ReportError("invalid item slot type.");
                return string.Empty;
            }
        }
    }

    public void set_on_click_event(MonoBehaviour p_target, string p_funcion_name)
    {
        _on_click_target = p_target;
        
        _on_click_funcion_name = p_funcion_name;
    }

    public MonoBehaviour get_on_click_target()
    {
        return _on_click_target;
    }
    
    public string get_on_click_function_name()
    {
        return _on_click_funcion_name;
    }

    public void set_on_press_event(MonoBehaviour p_target, string p_funcion_name)
    {
        _on_press_target = p_target;
        
        _on_press_funcion_name = p_funcion_name;
    }
    
    public MonoBehaviour get_on_press_target()
    {
        return _on_press_target;
    }
    
    public string get_on_press_function_name()
    {
        return _on_press_funcion_name;
    }

    public void set_on_release_event(MonoBehaviour p_target, string p_funcion_name)
    {
        _on_release_target = p_target;
        
        _on_release_funcion_name = p_funcion_name;
    }
    
    public MonoBehaviour get_on_release_target()
    {
        return _on_release_target;
    }
    
    public string get_on_release_function_name()
    {
        return _on_release_funcion_name;
    }

    /// <summary>
    /// Reads the flag from the server st_item rather than the table, loading it through
    /// get_st_item. Returns false for non-item kinds and for slots with no char_item.
    /// </summary>
    public bool is_default_weapon()
    {
        switch (_item_type)
        {
            case e_item_type.item:
                {
                    FenteRio.st_item itemData = this.get_st_item();

                    if (itemData != null)
                        return itemData._default_weapon;
                }
                break;
        }

        return false;
    }

    /// <summary>
    /// Cached on first use and cleared when set_data__char_item assigns a char_item, so reusing a
    /// slot for another char_item resolves that item's st_item.
    /// </summary>
    private FenteRio.st_item get_st_item()
    {
        if (_st_item == null &&
            _char_item != null)
        {
            _st_item = _char_item.get_st_item();
        }

        return _st_item;
    }

    public void set_selectable(bool p_selectable)
    {
        _selectable = p_selectable;
    }

    public bool get_selectable()
    {
        return _selectable;
    }

    public void set_just_dim(bool p_just_dim)
    {
        _just_dim = p_just_dim;
    }

    public bool get_just_dim()
    {
        return _just_dim;
    }

    /// <summary>
    /// Prefers the cached st_item's step, then asks the char_item, and gives 0 when neither is set.
    /// Until get_st_item has run, the value comes from the char_item.
    /// </summary>
    public int get_enchant_step()
    {
        int enchantStep = 0;

        if (_st_item != null)
        {
            enchantStep = (int)_st_item._enchant_step;
        }
        else if (_char_item != null)
        {
            enchantStep = _char_item.get_enchant_step();
        }

        return enchantStep;
    }

    /// <summary>
    /// Caps items at 1 so each owned item counts once. Other kinds pass through the full amount,
    /// which the quantity sort and the resell total then use.
    /// </summary>
    public int get_holding_amount_unique_item()
    {
        switch (_item_type)
        {
            case e_item_type.item:
                {
                    return System.Math.Min ( get_holding_amount(), 1 );
                }

            default:
                return get_holding_amount();
        }
    }

    /// <summary>
    /// Live lookup on each call: item copies by table id from the inventory, consumable count, held
    /// money for cash and coin, and remaining pass tickets. plus and none give 0.
    /// </summary>
    public int get_holding_amount()
    {
        switch ( _item_type )
        {
            case e_item_type.item:
                return mgr_inven.singleton.get_holding_amount_by_table_id(_info_item.info_id);

            case e_item_type.consume_item:
                return util_consume_item.get_own_item_count(_info_consume_item.info_id);

            case e_item_type.cash:
                return util_user_cost.get_holding_money(Constant.Logic._cost_type__cash);
            
            case e_item_type.coin:
                return util_user_cost.get_holding_money(Constant.Logic._cost_type__coin);
            
            case e_item_type.pass_ticket:
                return FenteRio.web.singleton._user_info.get_st_ticket()._pass_ticket_left_count;

            default:
                return 0;
        }
    }

    public string get_buff_desc()
    {
        switch (_item_type)
        {
            case e_item_type.item:
            {
                return _info_item.get_item_buff_desc();
            }

            case e_item_type.consume_item:
            {
                return _info_consume_item.get_item_buff_desc();
            }

            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// Builds three lines for attack, defense and HP, each as label+value with the enchant step
    /// applied, in the string builder that mgr_gui hands out. Consumables use their own stat
    /// string, and other kinds get an empty string.
    /// </summary>
    public string get_stat()
    {
        StringBuilder statText = mgr_gui.singleton.get_string_builder();
        
        switch (_item_type)
        {
            case e_item_type.item:
            {
                statText.AppendFormat("{0}+{1}", get_coding_string.common.striking_power(), util_item.get_atk(_info_item, get_enchant_step()));
                statText.AppendLine();
                statText.AppendFormat("{0}+{1}", get_coding_string.common.defensive_power(), util_item.get_phy_def(_info_item, get_enchant_step()));
                statText.AppendLine();
                statText.AppendFormat("{0}+{1}", get_coding_string.common.hp(), util_item.get_hp(_info_item, get_enchant_step()));
                return statText.ToString();
            }

            case e_item_type.consume_item:
            {
                return util_consume_item.get_stat_string(_info_consume_item);
            }

            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// Attack value used by ItemComparer__Atk. It is enchant-adjusted for items, the table ATK for
    /// consumables, and 0 for any other kind.
    /// </summary>
    public float get_atk()
    {
        switch (_item_type)
        {
            case e_item_type.item:
            {
                return util_item.get_atk(_info_item, get_enchant_step());
            }
            case e_item_type.consume_item:
            {
                return _info_consume_item.info_ATK;
            }
        }

        return 0f;
    }

    /// <summary>
    /// Items pass regardless of level, consumables check their level rule, and every other kind
    /// fails.
    /// </summary>
    public bool can_equip_with_avatar_level(int p_avatar_level)
    {
        switch (_item_type)
        {
            case e_item_type.item:
            {
                return true;
            }
            case e_item_type.consume_item:
            {
                return util_consume_item.can_equip_with_avatar_level(get_info_consume_item(), p_avatar_level);
            }
        }

        return false;
    }

    public bool is_able_to_equip_with_other_conditions(obj_container p_avatar)
    {
        return true;
    }

    public e_equip_state get_equip_state()
    {
        return e_equip_state.EQUIP;
    }

    public string get_exclusive_info_string()
    {
        if (_item_type != e_item_type.item)
            return string.Empty;

        return string.Empty;
    }

    /// <summary>
    /// Consumables whose table id is below 110000 count as memory pieces; no other kind ever does.
    /// </summary>
    public bool is_memory_piece()
    {
        if (_item_type != e_item_type.consume_item)
        {
            return false;
        }
        
        return _info_consume_item.info_id < 110000;
    }

    /// <summary>
    /// Each comparer starts at -1, giving descending order, and set_order can only switch it to
    /// ascending. With grades 3 and 5, 3.CompareTo(5) is -1, times -1 gives 1, so the grade-5 slot
    /// sorts first.
    /// </summary>
    public class ItemComparer__Grade : IComparer<util_item_slot_info>
    {
        private int _order_factor = -1;
        
        public void set_order(e_sort_order p_sort_order)
        {
            if (p_sort_order == e_sort_order.ascending)
                _order_factor = 1;
        }

        public int Compare(util_item_slot_info p_data_1, util_item_slot_info p_data_2)
        {
            int grade_1 = p_data_1.get_grade();
            int grade_2 = p_data_2.get_grade();

            return _order_factor * grade_1.CompareTo(grade_2);
        }
    }
    
    public class ItemComparer__Enchant : IComparer<util_item_slot_info>
    {
        private int _order_factor = -1;
        
        public void set_order(e_sort_order p_sort_order)
        {
            if (p_sort_order == e_sort_order.ascending)
                _order_factor = 1;
        }

        public int Compare(util_item_slot_info p_data_1, util_item_slot_info p_data_2)
        {
            int enchant_step_1 = p_data_1.get_enchant_step();
            int enchant_step_2 = p_data_2.get_enchant_step();
            
            return _order_factor * enchant_step_1.CompareTo(enchant_step_2);
        }
    }

    public class ItemComparer__Quantity : IComparer<util_item_slot_info>
    {
        private int _order_factor = -1;
        
        public void set_order(e_sort_order p_sort_order)
        {
            if (p_sort_order == e_sort_order.ascending)
                _order_factor = 1;
        }

        /// <summary>
        /// Compares the capped holding amount, so all items tie at 1 or 0 and only consumables and
        /// currencies spread out.
        /// </summary>
        public int Compare(util_item_slot_info p_data_1, util_item_slot_info p_data_2)
        {
            int quantity_1 = p_data_1.get_holding_amount_unique_item();
            int quantity_2 = p_data_2.get_holding_amount_unique_item();
            
            return _order_factor * quantity_1.CompareTo(quantity_2);
        }
    }
    
    public class ItemComparer__Atk : IComparer<util_item_slot_info>
    {
        private int _order_factor = -1;
        
        public void set_order(e_sort_order p_sort_order)
        {
            if (p_sort_order == e_sort_order.ascending)
                _order_factor = 1;
        }

        public int Compare(util_item_slot_info p_data_1, util_item_slot_info p_data_2)
        {
            float atk_1 = p_data_1.get_atk();
            float atk_2 = p_data_2.get_atk();
            
            // float.CompareTo follows the same sign convention, so the factor flips the order just
            // as in the integer comparers.
            return _order_factor * atk_1.CompareTo(atk_2);
        }
    }

    /// <summary>
    /// Sorts p_info_list in place with a fresh comparer per call, so an earlier ascending request
    /// never carries into the next sort. List.Sort is not stable, so slots with equal keys can end
    /// up in any order. An unknown e_sort_by logs an error and leaves the list as is.
    /// </summary>
    public static void sort_item_list(e_sort_by p_sort_by, e_sort_order p_sort_order, List<util_item_slot_info> p_info_list)
    {
        List<util_item_slot_info> infoList = p_info_list;

        switch (p_sort_by)
        {
            case e_sort_by.grade:
            {
                sort_item_list__by_grade(p_sort_order, infoList);
            }
            break;

            case e_sort_by.enchant:
            {
                sort_item_list__by_enchant(p_sort_order, infoList);
            }
            break;

            case e_sort_by.quantity:
            {
                sort_item_list__by_quantity(p_sort_order, infoList);
            }
            break;

            case e_sort_by.atk:
            {
                sort_item_list__by_atk(p_sort_order, infoList);
            }
            break;

            default:
            {
                log_reporter.ReportError( string.Format("sort_item_list failed. there is no enum {0}.", p_sort_by));
            }
            break;
        }
    }

    private static void sort_item_list__by_grade(e_sort_order p_sort_order, List<util_item_slot_info> p_info_list)
    {
        ItemComparer__Grade comparer = new ItemComparer__Grade();
        comparer.set_order(p_sort_order);
        p_info_list.Sort(comparer);
    }

    private static void sort_item_list__by_enchant(e_sort_order p_sort_order, List<util_item_slot_info> p_info_list)
    {
        ItemComparer__Enchant comparer = new ItemComparer__Enchant();
        comparer.set_order(p_sort_order);
        p_info_list.Sort(comparer);
    }

    private static void sort_item_list__by_quantity(e_sort_order p_sort_order, List<util_item_slot_info> p_info_list)
    {
        ItemComparer__Quantity comparer = new ItemComparer__Quantity();
        comparer.set_order(p_sort_order);
        p_info_list.Sort(comparer);
    }
    
    private static void sort_item_list__by_atk(e_sort_order p_sort_order, List<util_item_slot_info> p_info_list)
    {
        ItemComparer__Atk comparer = new ItemComparer__Atk();
        comparer.set_order(p_sort_order);
        p_info_list.Sort(comparer);
    }
}
