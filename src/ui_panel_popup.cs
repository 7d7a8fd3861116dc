/*
 * Shows a modal info popup for either an avatar or an item. The panel stack passes a type tag in
 * parameter 0 and the matching slot info in parameter 1. initialize__before_first_update casts
 * both and dispatches to one fill routine, which reuses a shared set of labels and hides the ones
 * that don't apply. Every fill routine picks a slot widget by the placeholder's width and parents
 * it under that placeholder. Item views branch again on the item category, and the cash, coin and
 * pass-ticket views collapse the flexible area and shrink the frame. Input is locked when the
 * panel starts and is released by the back button handler.
 */
using System;
using UnityEngine;
using System.Text;

public class ui_panel_popup : ui_panel_base
{
    //***************************************************************
    // inner type

    public enum e_type
    {
        /// <summary>
        /// Stored in panel parameter 0. The value picks which fill routine runs and which of the
        /// two slot-info fields gets set.
        /// </summary>
        avatar,
        item
    }

    //***************************************************************
    // value

    // tf value
    public UIPanel _panel = null;
    /// <summary>
    /// Content root. Its depth is reset to 0 after the panel depth is applied.
    /// </summary>
    public UIWidget _content_whole = null;
    /// <summary>
    /// Frame whose height is recomputed by the cash, coin and pass-ticket views to wrap only the
    /// fixed block.
    /// </summary>
    public UIWidget _content_frame = null;
    /// <summary>
    /// Its top anchor offset and its height are the inputs to the frame height in the
    /// currency-style views.
    /// </summary>
    public UIWidget _content_fixed = null;
    public UIWidget _content_flexible = null;
    /// <summary>
    /// Only the avatar view shows this block. Every item view hides it.
    /// </summary>
    public UIWidget _content_flexible_avatar = null;
    /// <summary>
    /// Only the item and consume_item view shows this block. The currency-style views hide it along
    /// with the avatar block.
    /// </summary>
    public UIWidget _content_flexible_item = null;
    /// <summary>
    /// Placeholder for the slot widget: its width selects the slot prefab, and its transform
    /// becomes the slot's parent.
    /// </summary>
    public UIWidget _transforminfo__slot = null;

    // label value
    public UILabel _label_type = null;
    public UILabel _label_name = null;
    public UILabel _label_enchant_step = null;
    public UILabel _label_desc_1 = null;
    public UILabel _label_boss = null;
    public UILabel _label_point_value = null;
    public UILabel _label_holding_amount = null;
    public UILabel _label_desc_2 = null;
    public UILabel _label_desc_3 = null;
    /// <summary>
    /// Stat rows come in pairs: the static label gets the localized stat name and the value label
    /// gets the number. Only the avatar view writes them.
    /// </summary>
    public UILabel _label_static_atk = null;
    public UILabel _label_value_atk = null;
    public UILabel _label_static_hp = null;
    public UILabel _label_value_hp = null;
    public UILabel _label_static_def = null;
    public UILabel _label_value_def = null;
    public UILabel _label_static_mdef = null;
    public UILabel _label_value_mdef = null;
    public UILabel _label_static_hpgen = null;
    public UILabel _label_value_hpgen = null;
    public UILabel _label_static_critical_damage = null;
    public UILabel _label_value_critical_damage = null;
    public UILabel _label_static_critical_rate = null;
    public UILabel _label_value_critical_rate = null;
    public UILabel _label_static_hit_rate = null;
    public UILabel _label_value_hit_rate = null;
    public UILabel _label_static_dodge_rate = null;
    public UILabel _label_value_dodge_rate = null;
    public UILabel _label_static_atk_speed_rate = null;
    public UILabel _label_value_atk_speed_rate = null;
    public UILabel[] _label_static_item_stat = null;
    public UILabel[] _label_value_item_stat = null;
    public UILabel _label_item_desc = null;

    public UISprite _sprite_point_icon = null;

    // single value
    private e_type _type = new e_type();
    /// <summary>
    /// Only the field matching _type is assigned. The other one stays null.
    /// </summary>
    private util_avatar_slot_info _avatar_slot_info = null;
    private util_item_slot_info _item_slot_info = null;

    //***************************************************************
    // function

    public void initialize__before_first_update(mgr_gui.panel_stack_data p_panel_stack_data)
    {
        // Parameter 0 must box an e_type and parameter 1 the slot-info class for that case,
        // otherwise the cast throws before any UI is filled.
        _type = (e_type)p_panel_stack_data._parameters[0];
        switch(_type)
        {
            case e_type.avatar:
                _avatar_slot_info = (util_avatar_slot_info)p_panel_stack_data._parameters[1];
                update_ui__avatar();
            break;
            case e_type.item:
                _item_slot_info = (util_item_slot_info)p_panel_stack_data._parameters[1];
                update_ui__item();
            break;
        }

        // Takes a depth from the GUI manager (passing 20) so the popup draws in front of other
        // popups, applies it to the panel, then applies depth 0 to the content root.
        int depth = mgr_gui.singleton.get_popup_depth_front(20);
        mgr_gui.adjust_depth(_panel.gameObject, depth);
        mgr_gui.adjust_depth(_content_whole.gameObject, 0);
    }
    /// <summary>
    /// Empty hook that start calls after base.start.
    /// </summary>
    public void initialize__after_first_update()
    {
    }

    /// <summary>
    /// Empty hook that request_finish calls before the base finish.
    /// </summary>
    private void release_resources()
    {
    }

    //***************************************************************
    // inner function

    private void update_ui__avatar()
    {
        util_common.set_active(_content_flexible_avatar.gameObject, true);
        util_common.set_active(_content_flexible_item.gameObject, false);

        // Each formatted label fetches a builder from the GUI manager and converts it to text
        // right away.
        StringBuilder temp_sb = null;

        //slot
        ui_avatar_slot_base slot = mgr_gui.singleton.get_ui_avatar_slot_type_with_width(_transforminfo__slot.width);
        util_common.set_parent(_transforminfo__slot.transform, slot.transform);
        slot.set_data(_avatar_slot_info);

        info_avatar iai = _avatar_slot_info.info_avatar;
        
        // type
        _label_type.text = table_coding_string.singleton.get_str_avatar_class(iai.info_weapon_type);

        // name
        _label_name.text = _avatar_slot_info.get_name();
        
        // enchant step
        if (_avatar_slot_info.has_valid_enchant_step() == true )
        {
            // For example, step 3 shows "+3". When has_valid_enchant_step is false the label is
            // hidden, so text from an earlier fill does not show.
            int enchant_step = _avatar_slot_info.get_enchant_step();
            temp_sb = mgr_gui.singleton.get_string_builder();
            temp_sb.AppendFormat("+{0}", enchant_step);
            _label_enchant_step.text = temp_sb.ToString();
            util_common.set_active(_label_enchant_step.gameObject, true);
        }
        else
        {
            util_common.set_active(_label_enchant_step.gameObject, false);
        }

        // desc_1 (level)
        int level = _avatar_slot_info.get_level();
        // Level 12 renders as "Lv 12".
        temp_sb = mgr_gui.singleton.get_string_builder();
        temp_sb.AppendFormat("Lv {0}", level);
        _label_desc_1.text = temp_sb.ToString();

        // boss
        util_common.set_active(_label_boss.gameObject, false);

        // sprite_point_icon, label_point_value
        util_common.set_active(_sprite_point_icon.gameObject, false);
        // Every view in this popup hides the boss tag, point icon and point value.
        util_common.set_active(_label_point_value.gameObject, false);
        
        // holding_amount
        int holding_amount = mgr_obj.singleton.get_holding_amount_of_avatar_with_table_id(_avatar_slot_info.get_info_avatar_index());
        util_common.set_active(_label_holding_amount.gameObject, (0 < holding_amount));
        if (0 < holding_amount)
        {
            temp_sb = mgr_gui.singleton.get_string_builder();
            temp_sb.AppendFormat("{0} : {1}", table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.HOLDING_AMOUNT), holding_amount);
            _label_holding_amount.text = temp_sb.ToString();
        }

        // label_static
        _label_static_atk.text = get_coding_string.common.attack(iai.info_attack_type);
        _label_static_hp.text = get_coding_string.common.life_power();
        _label_static_def.text = get_coding_string.common.physical_defense();       
        _label_static_mdef.text = get_coding_string.common.magical_defense();       
        _label_static_hpgen.text = get_coding_string.common.recovery_power();
        _label_static_critical_damage.text = get_coding_string.common.critical();
        _label_static_critical_rate.text = get_coding_string.common.critical_rate();
        _label_static_hit_rate.text=get_coding_string.common.accuracy();
        _label_static_dodge_rate.text=get_coding_string.common.dodge_rate();
        _label_static_atk_speed_rate.text=get_coding_string.common.attack_speed_rate();

        // label_value
        obj_container char_obj = mgr_obj.singleton.create_char(iai.info_id, mgr_obj.singleton._root_enemy);
        if (null != char_obj)
        {
            char_obj.rebuild_buff();
            util_avatar_stat.avatar_stat_data r;
            r = new util_avatar_stat.avatar_stat_data();
            util_avatar_stat.get_result_stat_from_obj_container_with_equip_weapon(char_obj, ref r);
            _label_value_atk.text = r._atk.ToString();
            _label_value_hp.text = r._max_hp.ToString();
            _label_value_def.text = r._def.ToString();
            _label_value_mdef.text = r._mdef.ToString();
            _label_value_hpgen.text = r._recovery.ToString();
            _label_value_critical_damage.text = r._critical_damage.ToString();
            _label_value_critical_rate.text = r._critical_rate.ToString();
            _label_value_hit_rate.text = r._hit_rate.ToString();
            _label_value_dodge_rate.text = r._dodge_rate.ToString();
            _label_value_atk_speed_rate.text = r._attack_speed_rate.ToString();
            mgr_obj.singleton.remove_container_obj_by_cid(char_obj.get_cid(), false);
        }
    }
    /// <summary>
    /// Routes by the item's category: item and consume_item share one view, and cash uses the ruby
    /// view. Any other category returns without placing a slot or filling a label.
    /// </summary>
    private void update_ui__item()
    {
        switch (_item_slot_info.get_item_type())
        {
            case util_item_slot_info.e_item_type.item:
            case util_item_slot_info.e_item_type.consume_item:
                update_ui__item__item();
                break;
            case util_item_slot_info.e_item_type.cash:
                update_ui__item__ruby();
                break;
            case util_item_slot_info.e_item_type.coin:
                update_ui__item__coin();
                break;
            case util_item_slot_info.e_item_type.pass_ticket:
                update_ui__item__pass_ticket();
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Regular item view. Unlike the currency-style views, it keeps the frame height as laid out
    /// and shows the item block.
    /// </summary>
    private void update_ui__item__item()
    {
        util_common.set_active(_content_flexible_avatar.gameObject, false);
        util_common.set_active(_content_flexible_item.gameObject, true);

        StringBuilder temp_sb = null;

        //slot
        ui_item_slot_base slot = mgr_gui.singleton.get_ui_item_slot_type_with_width(_transforminfo__slot.width);
        util_common.set_parent(_transforminfo__slot.transform, slot.transform);
        slot.set_data(_item_slot_info);

        // type
        util_common.set_active(_label_type.gameObject, false);

        // name
        _label_name.text = _item_slot_info.get_name();

        // enchant step
        if (0 < _item_slot_info.get_enchant_step())
        {
            // Only positive steps are shown, so 0 hides the label. The getter is called a second
            // time for the text.
            int enchant_step = _item_slot_info.get_enchant_step();
            temp_sb = mgr_gui.singleton.get_string_builder();
            temp_sb.AppendFormat("+{0}", enchant_step);
            _label_enchant_step.text = temp_sb.ToString();
            util_common.set_active(_label_enchant_step.gameObject, true);
        }
        else
        {
            util_common.set_active(_label_enchant_step.gameObject, false);
        }
    
        // desc_1
        util_common.set_active(_label_desc_1.gameObject, false);

        // boss
        util_common.set_active(_label_boss.gameObject, false);

        // sprite_point_icon,label_point_value
        util_common.set_active(_sprite_point_icon.gameObject, false);
        util_common.set_active(_label_point_value.gameObject, false);

        // holding_amount
        int holding_amount = _item_slot_info.get_holding_amount();
        util_common.set_active(_label_holding_amount.gameObject, (0 < holding_amount));
        if (0 < holding_amount)
        {
            temp_sb = mgr_gui.singleton.get_string_builder();
            temp_sb.AppendFormat("{0} : {1}", table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.HOLDING_AMOUNT), holding_amount);
            _label_holding_amount.text = temp_sb.ToString();
        }

        // item_desc
        _label_item_desc.text = _item_slot_info.get_buff_desc();
    }

    /// <summary>
    /// Cash view. Both flexible blocks are hidden and the name is the localized CASH string rather
    /// than the item's own name.
    /// </summary>
    private void update_ui__item__ruby()
    {
        StringBuilder temp_sb = null;

        util_common.set_active(_content_flexible_avatar.gameObject, false);
        util_common.set_active(_content_flexible_item.gameObject, false);

        // Frame height is the fixed block's height plus its top inset counted twice, giving the
        // same margin above and below. For example, a top anchor of -20 and height 100 give
        // 2*20+100 = 140. Abs makes the sign of the anchor irrelevant.
        int temp_abs = System.Math.Abs(_content_fixed.topAnchor.absolute);
        int temp_height = (2 * temp_abs) + _content_fixed.height;
        _content_frame.height = temp_height;

        //slot
        ui_item_slot_base slot = mgr_gui.singleton.get_ui_item_slot_type_with_width(_transforminfo__slot.width);
        util_common.set_parent(_transforminfo__slot.transform, slot.transform);
        slot.set_data(_item_slot_info);

        // type
        util_common.set_active(_label_type.gameObject, false);

        // name
        _label_name.text = table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.CASH);

        // enchant step
        util_common.set_active(_label_enchant_step.gameObject, false);

        // desc_1
        util_common.set_active(_label_desc_1.gameObject, false);

        // boss
        util_common.set_active(_label_boss.gameObject, false);

        // sprite_point_icon, label_point_value
        util_common.set_active(_sprite_point_icon.gameObject, false);
        util_common.set_active(_label_point_value.gameObject, false);

        // holding_amount
        int holding_amount = _item_slot_info.get_holding_amount();
        util_common.set_active(_label_holding_amount.gameObject, (0 < holding_amount));
        if (0 < holding_amount)
        {
            temp_sb = mgr_gui.singleton.get_string_builder();
            temp_sb.AppendFormat("{0} : {1}", table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.HOLDING_AMOUNT), holding_amount);
            _label_holding_amount.text = temp_sb.ToString();
        }
    }

    /// <summary>
    /// Coin view. It repeats the cash view step for step, except that the name is the localized
    /// COIN string.
    /// </summary>
    private void update_ui__item__coin()
    {
        StringBuilder temp_sb = null;

        util_common.set_active(_content_flexible_avatar.gameObject, false);
        util_common.set_active(_content_flexible_item.gameObject, false);

        int temp_abs = System.Math.Abs(_content_fixed.topAnchor.absolute);
        int temp_height = (2 * temp_abs) + _content_fixed.height;
        _content_frame.height = temp_height;

        //slot
        ui_item_slot_base slot = mgr_gui.singleton.get_ui_item_slot_type_with_width(_transforminfo__slot.width);
        util_common.set_parent(_transforminfo__slot.transform, slot.transform);
        slot.set_data(_item_slot_info);

        // type
        util_common.set_active(_label_type.gameObject, false);

        // name
        _label_name.text = table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.COIN);

        // enchant step
        util_common.set_active(_label_enchant_step.gameObject, false);

        // desc_1
        util_common.set_active(_label_desc_1.gameObject, false);

        // boss
        util_common.set_active(_label_boss.gameObject, false);

        // sprite_point_icon, label_point_value
        util_common.set_active(_sprite_point_icon.gameObject, false);
        util_common.set_active(_label_point_value.gameObject, false);

        // holding_amount
        int holding_amount = _item_slot_info.get_holding_amount();
        util_common.set_active(_label_holding_amount.gameObject, (0 < holding_amount));
        if (0 < holding_amount)
        {
            temp_sb = mgr_gui.singleton.get_string_builder();
            temp_sb.AppendFormat("{0} : {1}", table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.HOLDING_AMOUNT), holding_amount);
            _label_holding_amount.text = temp_sb.ToString();
        }
    }

    /// <summary>
    /// Pass ticket view. It has the same layout as coin and shows the item's own name.
    /// </summary>
    private void update_ui__item__pass_ticket()
    {
        StringBuilder temp_sb = null;

        util_common.set_active(_content_flexible_avatar.gameObject, false);
        util_common.set_active(_content_flexible_item.gameObject, false);

        // Same frame shrink as the cash and coin views, so the popup wraps just the fixed block.
        int temp_abs = System.Math.Abs(_content_fixed.topAnchor.absolute);
        int temp_height = (2 * temp_abs) + _content_fixed.height;
        _content_frame.height = temp_height;

        //slot
        ui_item_slot_base slot = mgr_gui.singleton.get_ui_item_slot_type_with_width(_transforminfo__slot.width);
        util_common.set_parent(_transforminfo__slot.transform, slot.transform);
        slot.set_data(_item_slot_info);

        // type
        util_common.set_active(_label_type.gameObject, false);

        // name
        _label_name.text = _item_slot_info.get_name();

        // enchant step
        util_common.set_active(_label_enchant_step.gameObject, false);

        // desc_1
        util_common.set_active(_label_desc_1.gameObject, false);

        // boss
        util_common.set_active(_label_boss.gameObject, false);

        // sprite_point_icon, label_point_value
        util_common.set_active(_sprite_point_icon.gameObject, false);
        util_common.set_active(_label_point_value.gameObject, false);

        // holding_amount
        int holding_amount = _item_slot_info.get_holding_amount();
        util_common.set_active(_label_holding_amount.gameObject, (0 < holding_amount));
        if (0 < holding_amount)
        {
            temp_sb = mgr_gui.singleton.get_string_builder();
            temp_sb.AppendFormat("{0} : {1}", table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.HOLDING_AMOUNT), holding_amount);
            _label_holding_amount.text = temp_sb.ToString();
        }
    }

    //***************************************************************
    // listener

    public void on_click_back()
    {
        // Closes this panel through the GUI manager and then releases the input lock taken in
        // start_panel.
        mgr_gui.singleton.request_finish_current_ui_panel__to_back();
        mgr_input.singleton._lock = false;
    }

    //***************************************************************
    // override function

    public override void request_finish()
    {
        // Local cleanup runs before the base class finishes the panel.
        release_resources();

        base.request_finish();
    }
    public override void start_panel()
    {
        // The lock is set before the base start_panel runs, and on_click_back clears it.
        mgr_input.singleton._lock = true;

        base.start_panel();
    }
    public override void start()
    {
        // Base start runs first, then the after-first-update hook.
        base.start();

        initialize__after_first_update();       
    }
    public override void end_panel()
    {
        base.end_panel();
    }

    public override Transform get_ui_tf_by_index(int p_idx)
    {
        // This panel exposes no indexed transforms, so every index yields null.
        return null;
    }
    public override void apply_ui_by_index(int p_idx)
    {
    }

    /// <summary>
    /// Returns the same string as the static type_name, so an instance and the class report one
    /// identifier.
    /// </summary>
    public override string type()
    {
        return type_name();
    }
    public static string type_name()
    {
        return "ui_panel_popup";
    }
}
