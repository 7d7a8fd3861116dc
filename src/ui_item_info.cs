/*
 * Shows the details of one inventory item in one of three containers: weapon, consumable or
 * miscellaneous. Awake fills the static price labels and builds four buttons, so it must run
 * before change_data. Each change_data call stores the parameters and hides every container,
 * button and price section. It then re-enables buttons by the info type and fills the container
 * matching the inventory category. Item data is copied into one shared util_item_slot_info that
 * the text setters read. Each button handler passes that same object to the matching callback from
 * the stored parameters.
 */
using System.Text;
using UnityEngine;

public class ui_item_info : MonoBehaviour
{
    /// <summary>
    /// At most one of these three containers is visible after a change_data call.
    /// update_ui__deactivate_ui hides all of them first.
    /// </summary>
    public UIWidget _container__weapon;
    public UIWidget _container__consume_item;
    public UIWidget _container__etc_item;
    /// <summary>
    /// Each _transforminfo__ widget marks where a runtime-created slot or button is parented. The
    /// private field that follows it holds the created object.
    /// </summary>
    public UIWidget _transforminfo__weapon_slot;
    private ui_item_slot_base _weapon_slot;
    public UILabel _label_weapon_name;
    public UILabel _label_weapon_type;
    public UILabel _label_weapon_exclusive_info;
    public UILabel _label_weapon_stat;
    public UIWidget _transforminfo__skill_slot;
    public UILabel _label_skill_type;
    public UILabel _label_skill_name;
    public UILabel _label_skill_level;
    public UILabel _label_skill_stat;
    public UILabel _label_static_weapon_sell_price;
    public UILabel _label_value_weapon_sell_price;
    public UIWidget _content__sell_price__weapon;
    public UIWidget _transforminfo__button_sell__weapon;
    private ui_button _button_sell_weapon;
    public UIWidget _transforminfo__button_weapon_origin;
    private ui_button _button_weapon_origin;
    public UIWidget _transforminfo__consume_item_slot;
    private ui_item_slot_base _consume_item_slot;
    public UILabel _label_consume_item_name;
    public UILabel _label_consume_item_holding_amount;
    public UILabel _label_consume_item_stat;
    public UILabel _label_static_consume_item_sell_price;
    public UILabel _label_value_consume_item_sell_price;
    public UIWidget _transforminfo__button_sell_consume_item;
    private ui_button _button_sell_consume_item;
    public UIWidget _transforminfo__button_consume_item_info;
    private ui_button _button_consume_item_info;
    public UIWidget _transforminfo__button_origin_consume_item;
    private ui_button _button_origin_consume_item;
    public UIWidget _content__sell_price__consume_item;
    public UIWidget _transforminfo__etc_item_slot;
    private ui_item_slot_base _etc_item_slot;
    public UILabel _label_etc_item_name;
    public UILabel _label_etc_item_holding_amount;

    /// <summary>
    /// Set only by change_data. The click handlers read it, so they assume change_data has already
    /// run.
    /// </summary>
    private parameters _parameters;
    /// <summary>
    /// Never replaced, only refilled from each displayed item. Every callback therefore receives
    /// this same instance.
    /// </summary>
    private util_item_slot_info _current_item_slot_info = new util_item_slot_info();

    /// <summary>
    /// Controls which buttons and price sections update_ui__set_activate_by_item_info_type turns
    /// back on. none, weapon_orig and weapon_info leave everything hidden.
    /// </summary>
    public
    enum e_item_info_type
    {
        none,
        inventory,
        sell_several_items,
        weapon_orig,
        weapon_info,
        buy_item,
    }

    /// <summary>
    /// Filled by the caller for each change_data call. Each callback is optional; when it is set,
    /// it is invoked with a one-element object array holding the current slot info.
    /// </summary>
    public
    class parameters
    {
        public e_item_info_type _type;
        public e_inventory_category _inventory_category;
        public int _consume_item_table_id;
        public util_item_slot_info _item_slot_info;

        public query_parameters _callback_on_click_sell_weapon = null;
        public query_parameters _callback_on_click_origin_weapon = null;
        public query_parameters _callback_on_click_sell_consume_item = null;
        public query_parameters _callback_on_click_origin_consume_item = null;
    }

    public
    void Awake()
    {
        initialize__static_text();
        initialize__buttons();
    }

    void initialize__static_text()
    {
        _label_static_weapon_sell_price.text =
            table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.ITEM_INFO_SELL_POINT);

        _label_static_consume_item_sell_price.text =
            table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.ITEM_INFO_SELL_POINT);
    }

    /// <summary>
    /// Each button gets its label text, its anchor widget, this component and the name of a public
    /// handler method below. That name string has to match the method.
    /// </summary>
    void initialize__buttons()
    {
        _button_sell_weapon = util_button.create_button(_transforminfo__button_sell__weapon);
        _button_sell_weapon.set_data(
            table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.SELL),
            _transforminfo__button_sell__weapon, this, "on_click_sell_weapon");

        _button_weapon_origin = util_button.create_button(_transforminfo__button_weapon_origin);
        _button_weapon_origin.set_data(
            get_coding_string.common.how_to_get(),
            _transforminfo__button_weapon_origin, this, "on_click_orig_weapon");

        _button_sell_consume_item = util_button.create_button(_transforminfo__button_sell_consume_item);
        _button_sell_consume_item.set_data(
            table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.SELL),
            _transforminfo__button_sell_consume_item, this, "on_click_sell_consume_item");

        _button_origin_consume_item = util_button.create_button(_transforminfo__button_origin_consume_item);
        _button_origin_consume_item.set_data(
            get_coding_string.common.how_to_get(),
            _transforminfo__button_origin_consume_item, this, "on_click_origin_consume_item");
    }

    /// <summary>
    /// Order matters: everything is hidden first, so the info-type step only has to turn elements
    /// on. The category fill then shows its own container.
    /// </summary>
    public
    void change_data(parameters p_parameters)
    {
        _parameters = p_parameters;

        update_ui__deactivate_ui();

        update_ui__set_activate_by_item_info_type(_parameters._type);

        // Categories other than weapon, item and etc fill nothing, so no container is shown.
        switch (_parameters._inventory_category)
        {
        case e_inventory_category.weapon:
            update_ui__change_weapon(_parameters._item_slot_info);
            break;

        case e_inventory_category.item:
            update_ui__change_consume_item(_parameters._item_slot_info);
            break;

        case e_inventory_category.etc:
            update_ui__change_etc(_parameters._item_slot_info);
            break;
        }
    }

    /// <summary>
    /// inventory re-enables all four buttons and both price sections. sell_several_items shows
    /// prices only, without buttons. buy_item sets the price sections off again, which matches the
    /// state already left by update_ui__deactivate_ui.
    /// </summary>
    void update_ui__set_activate_by_item_info_type(e_item_info_type p_item_info_type)
    {
        switch (p_item_info_type)
        {
        case e_item_info_type.inventory:
            util_common.set_active_force(_button_sell_weapon.gameObject, true);
            util_common.set_active_force(_button_weapon_origin.gameObject, true);
            util_common.set_active_force(_button_sell_consume_item.gameObject, true);
            util_common.set_active_force(_button_origin_consume_item.gameObject, true);
            util_common.set_active_force(_content__sell_price__weapon.gameObject, true);
            util_common.set_active_force(_content__sell_price__consume_item.gameObject, true);
            break;

        case e_item_info_type.sell_several_items:
            util_common.set_active_force(_content__sell_price__weapon.gameObject, true);
            util_common.set_active_force(_content__sell_price__consume_item.gameObject, true);
            break;

        case e_item_info_type.weapon_orig:
            break;

        case e_item_info_type.weapon_info:
            break;

        case e_item_info_type.buy_item:
            util_common.set_active_force(_content__sell_price__weapon.gameObject, false);
            util_common.set_active_force(_content__sell_price__consume_item.gameObject, false);
            break;
        }
    }


    /// <summary>
    /// Resets containers, buttons and price sections, so nothing stays visible from the previously
    /// shown item.
    /// </summary>
    void update_ui__deactivate_ui()
    {
        util_common.set_active(_container__weapon.gameObject, false);
        util_common.set_active(_container__consume_item.gameObject, false);
        util_common.set_active(_container__etc_item.gameObject, false);

        util_common.set_active_force(_button_sell_weapon.gameObject, false);
        util_common.set_active_force(_button_weapon_origin.gameObject, false);
        util_common.set_active_force(_button_sell_consume_item.gameObject, false);
        util_common.set_active_force(_button_origin_consume_item.gameObject, false);
        util_common.set_active_force(_content__sell_price__weapon.gameObject, false);
        util_common.set_active_force(_content__sell_price__consume_item.gameObject, false);
    }

    void update_ui__set_activate_ui__etc_item(bool p_active)
    {
    }

    /// <summary>
    /// A null slot info leaves the etc container hidden. Otherwise the container is shown before
    /// the slot and text are filled.
    /// </summary>
    void update_ui__change_etc(util_item_slot_info p_item_slot_info)
    {
        update_ui__set_activate_ui__etc_item(false);

        if (p_item_slot_info == null)
            return;

        util_common.set_active(_container__etc_item.gameObject, true);

        update_ui__change_etc_item__slot(p_item_slot_info);
        update_ui__change_etc_item__text();

        update_ui__set_activate_ui__etc_item(true);
    }

    /// <summary>
    /// The slot is created once at the anchor widget's width, parented under the anchor, and reused
    /// for every later item. Only the shared slot info is refilled each time.
    /// </summary>
    void update_ui__change_etc_item__slot(util_item_slot_info p_item_slot_info)
    {
        if (null == _etc_item_slot)
        {
            _etc_item_slot = mgr_gui.singleton.get_ui_item_slot_type_with_width(_transforminfo__etc_item_slot.width);
            util_common.set_parent(_transforminfo__etc_item_slot.transform, _etc_item_slot.transform);
        }

        _current_item_slot_info.set_data__copy_item_data_from(p_item_slot_info);
        _etc_item_slot.set_data(_current_item_slot_info);
    }

    void update_ui__change_etc_item__text()
    {
        _label_etc_item_name.text = _current_item_slot_info.get_name();

        // The label is written only for an amount of zero or more. A negative amount leaves the
        // text from the previous item in place.
        int holding_amount = _current_item_slot_info.get_holding_amount();
        if (0 <= holding_amount)
        {
            StringBuilder sb = mgr_gui.singleton.get_string_builder();
            sb.AppendFormat("{0} : {1}",
                table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.HOLDING_AMOUNT), holding_amount);
            _label_etc_item_holding_amount.text = sb.ToString();
        }
    }


    /// <summary>
    /// Same lazy create-once pattern as the etc slot, anchored to the consumable slot widget.
    /// </summary>
    void update_ui__change_consume_item__slot(util_item_slot_info p_item_slot_info)
    {
        if (null == _consume_item_slot)
        {
            _consume_item_slot =
                mgr_gui.singleton.get_ui_item_slot_type_with_width(_transforminfo__consume_item_slot.width);
            util_common.set_parent(_transforminfo__consume_item_slot.transform, _consume_item_slot.transform);
        }

        _current_item_slot_info.set_data__copy_item_data_from(p_item_slot_info);
        _consume_item_slot.set_data(_current_item_slot_info);
    }

    /// <summary>
    /// Fills the name, holding amount (only when zero or more, as for etc items), stat text and
    /// per-item resell price, all from the shared slot info.
    /// </summary>
    void update_ui__change_consume_item__text()
    {
        StringBuilder sb = null;

        _label_consume_item_name.text = _current_item_slot_info.get_name();

        int holding_amount = _current_item_slot_info.get_holding_amount();
        if (0 <= holding_amount)
        {
            sb = mgr_gui.singleton.get_string_builder();
            sb.AppendFormat("{0} : {1}",
                table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.HOLDING_AMOUNT), holding_amount);
            _label_consume_item_holding_amount.text = sb.ToString();
        }

        _label_consume_item_stat.text = _current_item_slot_info.get_stat();

        update_ui__change_consume_item__sell_price();
    }

    void update_ui__change_consume_item__sell_price()
    {
        _label_value_consume_item_sell_price.text = _current_item_slot_info.get_resell_price_per_item().ToString();
    }

    void update_ui__set_activate_ui__consume_item(bool p_active)
    {
        util_common.set_active_force(_label_consume_item_name.gameObject, p_active);
        util_common.set_active_force(_label_consume_item_holding_amount.gameObject, p_active);
        util_common.set_active_force(_label_consume_item_stat.gameObject, p_active);
        util_common.set_active_force(_label_static_consume_item_sell_price.gameObject, p_active);
        util_common.set_active_force(_label_value_consume_item_sell_price.gameObject, p_active);
    }

    /// <summary>
    /// All consumable labels are hidden first. They are shown again only after a non-null item has
    /// been written into them, so a null input leaves them hidden.
    /// </summary>
    void update_ui__change_consume_item(util_item_slot_info p_item_slot_info)
    {
        update_ui__set_activate_ui__consume_item(false);

        if (p_item_slot_info == null)
            return;

        util_common.set_active(_container__consume_item.gameObject, true);

        update_ui__change_consume_item__slot(p_item_slot_info);
        update_ui__change_consume_item__text();

        update_ui__set_activate_ui__consume_item(true);
    }

    void update_ui__set_activate_ui__weapon(bool p_active)
    {
        util_common.set_active_force(_label_weapon_name.gameObject, p_active);
        util_common.set_active_force(_label_weapon_type.gameObject, p_active);
        util_common.set_active_force(_label_weapon_exclusive_info.gameObject, p_active);
        util_common.set_active_force(_label_weapon_stat.gameObject, p_active);
        
        util_common.set_active_force(_label_skill_type.gameObject, p_active);
        util_common.set_active_force(_label_skill_name.gameObject, p_active);
        util_common.set_active_force(_label_skill_level.gameObject, p_active);
        util_common.set_active_force(_label_skill_stat.gameObject, p_active);
    }

    /// <summary>
    /// Hides the weapon and skill labels. For a non-null item it shows the container, runs the
    /// slot, text and skill steps, and then shows the labels again.
    /// </summary>
    void update_ui__change_weapon(util_item_slot_info p_item_slot_info)
    {
        update_ui__set_activate_ui__weapon(false);

        if (p_item_slot_info == null)
            return;

        util_common.set_active(_container__weapon.gameObject, true);

        update_ui__change_weapon__slot(p_item_slot_info);
        update_ui__change_weapon__text();
        update_ui__change_weapon__skill_slot();
        update_ui__set_activate_ui__weapon(true);
    }


    void update_ui__change_weapon__sell_price()
    {
        _label_value_weapon_sell_price.text = _current_item_slot_info.get_resell_price_per_item().ToString();
    }


    void update_ui__change_weapon__skill_slot()
    {
    }

    /// <summary>
    /// Clamps the level to ten times the maximum grade, then wraps it into a 1 to 10 range within
    /// its grade. For example, level 23 gives ((23 - 1) % 10) + 1 = 3, shown as "Lv.3/10". Level 10
    /// stays 10. Level 0 gives 0, because C# keeps the sign of the dividend.
    /// </summary>
    void update_ui__change_weapon__skill_slot__skill_level(util_skill.skill_slot_info p_slot_info)
    {
        int skill_max_level = Constant.Logic._max_grade * 10;
        int skill_level = Mathf.Min(p_slot_info.get_skill_level(), skill_max_level);
        skill_level = ((skill_level - 1) % 10) + 1;

        StringBuilder sb = mgr_gui.singleton.get_string_builder();
        sb.AppendFormat("Lv.{0}/{1}", skill_level, 10);

        _label_skill_level.text = sb.ToString();
    }

    void update_ui__change_weapon__slot(util_item_slot_info p_item_slot_info)
    {
    }

    /// <summary>
    /// Reads only _current_item_slot_info, so the labels show whatever that shared object currently
    /// holds.
    /// </summary>
    void update_ui__change_weapon__text()
    {
        _label_weapon_name.text = _current_item_slot_info.get_name();
        _label_weapon_type.text = _current_item_slot_info.get_weapon_type_string();
        _label_weapon_exclusive_info.text = _current_item_slot_info.get_exclusive_info_string();
        _label_weapon_stat.text = _current_item_slot_info.get_stat();

        update_ui__change_weapon__sell_price();
    }


    /// <summary>
    /// Does nothing when no callback was supplied. The four handlers differ only in which callback
    /// they invoke.
    /// </summary>
    public
    void on_click_sell_weapon()
    {
        if (_parameters._callback_on_click_sell_weapon != null)
        {
            object[] param = new object[]
            {
                _current_item_slot_info
            };
            _parameters._callback_on_click_sell_weapon(param);
        }
    }

    public
    void on_click_orig_weapon()
    {
        if (_parameters._callback_on_click_origin_weapon != null)
        {
            object[] param = new object[]
            {
                _current_item_slot_info
            };
            _parameters._callback_on_click_origin_weapon(param);
        }
    }

    public
    void on_click_sell_consume_item()
    {
        if (_parameters._callback_on_click_sell_consume_item != null)
        {
            object[] param = new object[]
            {
                _current_item_slot_info
            };
            _parameters._callback_on_click_sell_consume_item(param);
        }
    }

    public
    void on_click_origin_consume_item()
    {
        if (_parameters._callback_on_click_origin_consume_item != null)
        {
            object[] param = new object[]
            {
                _current_item_slot_info
            };
            _parameters._callback_on_click_origin_consume_item(param);
        }
    }
}
