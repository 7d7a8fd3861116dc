/*
 * Draws one avatar slot: icon, frame, grade stars, class, level, enchant step, HP and energy bars,
 * new, locked and dead markers, and click wiring. set_data first resets markers through initialize
 * and then takes one of two paths. Expand slots show the expand icon on the consumable frame and
 * hide stat widgets. Normal slots load the avatar icon from its atlas and fill every sub-widget.
 * Star sprites are borrowed from mgr_gui's pool and returned before each refill and in
 * release_reources; the progress bars are fetched once and reused. Update polls the selection
 * highlight and redraws it only when the state changes.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class ui_avatar_slot_base : MonoBehaviour
{
    // ui setting
    ///////////////////////////////////////

    public UIWidget _widget;

    public UISprite _sprite_icon; // normal

    public UISprite _sprite_icon_expand; // expand

    public UISprite _sprite_frame;

    public UIWidget _transforminfo_stars;

    public UISprite _sprite_class;

    public UILabel _label_level;

    public UILabel _label_enchant_step;

    public UIDragScrollView _drag_scroll_view;

    public BoxCollider _collider;

    public UISprite _sprite_selected;

    public UISprite _sprite_new;

    public UIWidget _transforminfo__hp;

    public UIWidget _transforminfo__energy;

    public UILabel _label_dead;

    public GameObject _gameobject_dim;

    public UISprite _sprite_locked; // 잠금

    public UILabel _label_not_usable; // 사용 불가

    ///////////////////////////////////////
    util_avatar_slot_info _avatar_slot_info;

    /// <summary>
    /// Null means nothing drawn yet, so the first poll always applies the highlight; set_none_data
    /// resets it.
    /// </summary>
    private bool? _prev_selected = null;

    /// <summary>
    /// Stars currently borrowed from mgr_gui; they must go back before a new grade is drawn.
    /// </summary>
    List<UISprite> _star_sprite_list = new List<UISprite>();

    private util_sprit.load_info _sprite_load_info;

    private UIProgressBar _progressbar_hp;

    private UIProgressBar _progressbar_energy;

    private string _on_click_funcion_name = string.Empty;

    /// <summary>
    /// Kept for apply_on_click_event, which sends the message directly instead of through the
    /// trigger.
    /// </summary>
    private MonoBehaviour _on_click_target = null;

    /// <summary>
    /// Collects the dim request during one set_data pass. initialize clears it, a dead or locked
    /// state sets it, and update_ui__dim applies it.
    /// </summary>
    private bool _activate_dim = false;

    private UIEventTrigger _event_trigger;

    private void Awake()
    {
        // Cached once; every set_on_*_event method and apply_on_click_event use it.
        _event_trigger = (UIEventTrigger)GetComponent(typeof(UIEventTrigger));
    }

    public void release_reources()
    {
        mgr_gui.singleton.return_star_sprite(ref _star_sprite_list);
    }

    void Update()
    {
        upate_ui__selected();
    }

    public int get_width()
    {
        return _widget.width;
    }

    public int get_height()
    {
        return _widget.height;
    }

    private void initialize()
    {
        _activate_dim = false;

        // Re-enabled and markers hidden on each refill so nothing from a previous avatar carries
        // over into a reused slot.
        _collider.enabled = true;

        // unity object 체크 필요. unity object의 경우 게임이 종료되면 delete된다.
        if (null != _gameobject_dim)
        {
            util_common.set_active(_gameobject_dim.gameObject, false);
        }

        if (null != _sprite_icon)
        {
            util_common.set_active(_sprite_icon.gameObject, false);
        }

        if (null != _sprite_locked)
        {
            util_common.set_active(_sprite_locked.gameObject, false);
        }

        if (null != _sprite_icon_expand)
        {
            util_common.set_active(_sprite_icon_expand.gameObject, false);
        }

        if (null != _label_not_usable)
        {
            util_common.set_active(_label_not_usable.gameObject, false);
        }

        if (null != _label_dead)
        {
            util_common.set_active(_label_dead.gameObject, false);
        }
    } // initialize

    // 선택.
    private void upate_ui__selected()
    {
        var avatar_slot_info = get_avatar_slot_info();
        if (null == avatar_slot_info)
        {
            return;
        }

        var obj_container = avatar_slot_info.get_obj_container();
        if (null == obj_container)
        {
            // Without an avatar object the highlight is hidden but _prev_selected is left as is.
            util_common.set_active(_sprite_selected.gameObject, false);
            return;
        }

        var current_selected_from = avatar_slot_info.get_selected_from();
        var is_update = false;
        // Selection is checked against the source the slot info names.
        var value = obj_container.is_selected_from(current_selected_from);
        // 이전 데이터가 없다.
        if (false == _prev_selected.HasValue)
        {
            is_update = true;
        }
        else
        {
            //  >> 데이터가 다르며.
            if (_prev_selected.Value != value)
            {
                is_update = true;
            }
        }

        // For example, false then true shows the highlight and calls _select_avatar; true again
        // next frame changes nothing.
        if (is_update)
        {
            _prev_selected = value;

            util_common.set_active(_sprite_selected.gameObject, value);

            if (value)
            {
                _select_avatar();
            }
        }
    } // upate_ui__selected

    private void _select_avatar()
    {
    }

    public void update_ui__hp_and_energy()
    {
        var avatar_slot_info = get_avatar_slot_info();
        if (null == avatar_slot_info)
        {
            return;
        }

        // When hidden, existing bars are hidden but missing ones are not created.
        if (false == avatar_slot_info.get_show_hp_and_energy())
        {
            if (null != _progressbar_hp)
            {
                util_common.set_active(_progressbar_hp.gameObject, false);
            }

            if (null != _progressbar_energy)
            {
                util_common.set_active(_progressbar_energy.gameObject, false);
            }

            if (null != _label_dead)
            {
                util_common.set_active(_label_dead.gameObject, false);
            }

            return;
        }

        // Created the first time they are needed, parented under the placeholder widget and sized
        // to it; later calls reuse them.
        if (null == _progressbar_hp)
        {
            // hp
            _progressbar_hp = mgr_gui.singleton.get_uiprogressbar_hp();
            util_common.set_parent(_transforminfo__hp.transform, _progressbar_hp.transform);
            _progressbar_hp.backgroundWidget.width = _transforminfo__hp.width;
            _progressbar_hp.backgroundWidget.height = _transforminfo__hp.height;
            _progressbar_hp.foregroundWidget.width = _transforminfo__hp.width;
            _progressbar_hp.foregroundWidget.height = _transforminfo__hp.height;
        }

        if (null == _progressbar_energy)
        {
            // energy
            _progressbar_energy = mgr_gui.singleton.get_uiprogressbar_energy();
            util_common.set_parent(_transforminfo__energy.transform, _progressbar_energy.transform);
            _progressbar_energy.backgroundWidget.width = _transforminfo__energy.width;
            _progressbar_energy.backgroundWidget.height = _transforminfo__energy.height;
            _progressbar_energy.foregroundWidget.width = _transforminfo__energy.width;
            _progressbar_energy.foregroundWidget.height = _transforminfo__energy.height;
        }

        var max_hp = avatar_slot_info.get_max_hp();
        var hp = avatar_slot_info.get_update_hp();

        var dead_flag = false;
        // hp가
        if (hp <= 0)
        {
            dead_flag = true;
        }

        if (dead_flag)
        {
            util_common.set_active(_progressbar_hp.gameObject, false);
            util_common.set_active(_progressbar_energy.gameObject, false);
            _label_dead.text = get_coding_string.common.dead();
            util_common.set_active(_label_dead.gameObject, true);
            _activate_dim = true;
        }
        else
        {
            // Fill is HP over max, e.g. 30 of 120 gives 0.25.
            _progressbar_hp.value = (float)hp / (float)max_hp;
            util_common.set_active(_progressbar_hp.gameObject, true);

            var max_energy = avatar_slot_info.get_max_energy();
            var energy = avatar_slot_info.get_update_energy();

            _progressbar_energy.value = (float)energy / (float)max_energy;
            util_common.set_active(_progressbar_energy.gameObject, true);

            util_common.set_active(_label_dead.gameObject, false);
            _activate_dim = false;
        }
    }

    // new
    public void update_ui__new()
    {
        var avatar_slot_info = get_avatar_slot_info();
        if (null == avatar_slot_info)
        {
            return;
        }

        // The marker is refreshed only when the slot info asks for it; otherwise it keeps its last
        // state.
        if (false == avatar_slot_info.get_update_new())
        {
            return;
        }

        var obj_container = avatar_slot_info.get_obj_container();
        if (null == obj_container)
        {
            util_common.set_active(_sprite_new.gameObject, false);
            return;
        }


        // The new state comes from the user's lobby data, keyed by the avatar's database id.
        var is_new = FenteRio.web.singleton._user_info._lobby_ui_new_info.is_hero_avatar_new(
            obj_container.get_avatar_db_id());
        util_common.set_active(_sprite_new.gameObject, is_new);
    }

    public void set_collider_enable(bool p_enable)
    {
        _collider.enabled = p_enable;
    }

    public void set_collider_depth(int p_depth)
    {
        _widget.depth = p_depth;
    }

    public void set_none_data()
    {
        initialize();

        util_common.set_active(_sprite_icon.gameObject, false);
        util_common.set_active(_sprite_class.gameObject, false);

        // Clearing the info makes the selection poll and update_ui__new return early.
        _avatar_slot_info = null;
        _prev_selected = null;
        util_common.set_active(_sprite_selected.gameObject, false);
        util_common.set_active(_transforminfo_stars.gameObject, false);
        util_common.set_active(_label_level.gameObject, false);
        util_common.set_active(_label_enchant_step.gameObject, false);

        if (null != _progressbar_hp)
        {
            util_common.set_active(_progressbar_hp.gameObject, false);
        }

        if (null != _progressbar_energy)
        {
            util_common.set_active(_progressbar_energy.gameObject, false);
        }
    }

    public virtual void set_sprites_active()
    {
        util_common.set_active(_sprite_icon.gameObject, true);
        util_common.set_active(_sprite_class.gameObject, true);
    }

    public void set_data__by_object(
        object p_data)
    {
        // A wrong type throws InvalidCastException; null passes the cast.
        util_avatar_slot_info data = (util_avatar_slot_info)p_data;

        set_data(data);
    }

    public void set_width_and_height__by_object(
        object[] p_data)
    {
        // Expects boxed ints, width first and height second; other types throw when unboxed.
        int width = (int)p_data[0];
        int height = (int)p_data[1];

        _widget.width = width;
        _widget.height = height;
    }

    public void set_data(util_avatar_slot_info p_avatar_slot_info)
    {
        initialize();

        _avatar_slot_info = p_avatar_slot_info;

        if (false == _avatar_slot_info.is_expand_slot())
        {
            // A normal slot without avatar data stops after initialize, leaving the slot blank
            // with the info stored.
            if (null == _avatar_slot_info.info_avatar)
            {
                return;
            }
        }

        if (_avatar_slot_info.is_expand_slot())
        {
            // Click is wired only when both target and name are given; otherwise the previous
            // handler stays.
            if (_avatar_slot_info.get_on_click_target() != null &&
                _avatar_slot_info.get_on_click_function_name() != string.Empty)
            {
                set_on_click_event(_avatar_slot_info.get_on_click_target(),
                                   _avatar_slot_info.get_on_click_function_name());
            }

            if (null != _sprite_icon_expand)
            {
                util_common.set_active(_sprite_icon_expand.gameObject, true);
            }

            // Expand slots use the consumable item frame instead of a grade frame.
            mgr_gui.singleton.get_consume_item_frame(ref _sprite_frame);

            util_common.set_active(_sprite_class.gameObject, false);
            util_common.set_active(_transforminfo_stars.gameObject, false);
            util_common.set_active(_label_level.gameObject, false);
            util_common.set_active(_label_enchant_step.gameObject, false);
        }
        else
        {
            // atlas
            _sprite_load_info = new util_sprit.load_info();
            _sprite_load_info._target_sprite = _sprite_icon;
            _sprite_load_info._atlas_id = _avatar_slot_info.info_avatar.info_atlas;
            // A bad atlas id or icon name is only reported; loading still goes ahead.
            if (_sprite_load_info._atlas_id <= 0)
            {
                log_reporter.ReportError("info_avatar's info_atlas is invalid."
                                       + " info_avatar.info_id = " + _avatar_slot_info.info_avatar.info_id);
            }

            _sprite_load_info._sprite_name = _avatar_slot_info.info_avatar.info_icon;
            if (string.IsNullOrEmpty(_sprite_load_info._sprite_name))
            {
                log_reporter.ReportError("info_avatar's info_icon is invalid."
                                       + " info_avatar.info_id = " + _avatar_slot_info.info_avatar.info_id);
            }

            // atlas
            _sprite_load_info.load_atlas_and_get_sprite_info(false);
            _avatar_slot_info.get_frame_sprite_info(ref _sprite_frame);

            var grade = _avatar_slot_info.grade;
            set_data__grade(grade);

            // avatar_class_type
            set_data__class(_avatar_slot_info.info_avatar);

            // level
            set_data__level();

            // enchant_step
            set_data__enchant_step();

            set_sprites_active();

            // Collider defaults to the widget size and positive overrides win: a 100×120 widget
            // with collider width 80 and height 0 gives 80×120.
            var size_x = _widget.width;
            if (0 < _avatar_slot_info.collider_width)
            {
                size_x = _avatar_slot_info.collider_width;
            }

            var size_y = _widget.height;
            if (0 < _avatar_slot_info.collider_height)
            {
                size_y = _avatar_slot_info.collider_height;
            }

            // collider
            _collider.size = new Vector3(size_x, size_y, 1);

            if (_avatar_slot_info.get_on_click_target() != null &&
                 _avatar_slot_info.get_on_click_function_name() != string.Empty)
            {
                set_on_click_event(_avatar_slot_info.get_on_click_target(),
                                   _avatar_slot_info.get_on_click_function_name());
            }

            // new 표지 .
            update_ui__new();

            // hp 와 energy
            update_ui__hp_and_energy();

            // Must run after the HP step and before update_ui__dim, since both may raise
            // _activate_dim, which the dim step then applies.
            update_ui__locked();

            update_ui__dim();
        }
    }

    private void update_ui__dim()
    {
        util_common.set_active(_gameobject_dim, _activate_dim);
    } // update_ui__dim

    private void update_ui__locked()
    {
        // When unlocked, no marker is shown and the dim keeps the value from the HP step.
        if (false == _avatar_slot_info.get_locked())
        {
            return;
        }

        // 사용불가
        if (null != _label_not_usable)
        {
            _label_not_usable.text =
                table_coding_string.singleton.get_coding_string(
                    ZENVOVIA.e_coding_string.CANNOT_SELECT);

            util_common.set_active(_label_not_usable.gameObject, true);
        }

        // locked
        if (null != _sprite_locked)
        {
            util_common.set_active(_sprite_locked.gameObject, true);
        }

        _activate_dim = true;
    } // update_ui__locked

    private void set_data__level()
    {
        if (true == _avatar_slot_info.has_valid_exp())
        {
            var level = _avatar_slot_info.get_level();
            _label_level.text = level.ToString();

            util_common.set_active(_label_level.gameObject, true);
        }
        else
        {
            util_common.set_active(_label_level.gameObject, false);
        }
    }

    private void set_data__enchant_step()
    {
        if (true == _avatar_slot_info.has_valid_enchant_step())
        {
            var enchant_step = _avatar_slot_info.get_enchant_step();
            var builder = new StringBuilder();
            // An enchant step of 3 gives "+3".
            builder.Append("+");
            builder.Append(enchant_step);

            _label_enchant_step.text = builder.ToString();

            util_common.set_active(_label_enchant_step.gameObject, true);
        }
        else
        {
            util_common.set_active(_label_enchant_step.gameObject, false);
        }
    }


    // 등급
    private void set_data__grade(int p_grade)
    {
        // Returning first keeps the list holding only the stars for the new grade.
        mgr_gui.singleton.return_star_sprite(ref _star_sprite_list);
        mgr_gui.singleton.get_star_sprite(ref _star_sprite_list, p_grade);
        ui_grade_icon.set_stars_position(_star_sprite_list, _transforminfo_stars, -10);
        util_common.set_active(_transforminfo_stars.gameObject, true);
    }

    // 클래스 ( tanker, bowman, mechanic, intelligence, caster, supporter )
    private void set_data__class(info_avatar p_info_avatar)
    {
        util_avatar_stat.get_class_sprite_data(p_info_avatar, ref _sprite_class);
    }

    public void set_active_drag_scroll_view(bool p_active)
    {
        _drag_scroll_view.enabled = p_active;
    }

    public void set_on_click_event(MonoBehaviour p_target,
                                   string p_funcion_name)
    {
        EventDelegate event_delegate = new EventDelegate();
        event_delegate.Set(p_target, p_funcion_name);
        // Clearing keeps one click handler per slot.
        _event_trigger.onClick.Clear();
        _event_trigger.onClick.Add(event_delegate);

        _on_click_target = p_target; // low depth 처리에 사용된다.
        _on_click_funcion_name = p_funcion_name; // low depth 처리에 사용된다.
    }

    public void set_on_press_event(MonoBehaviour p_target,
                                   string p_funcion_name)
    {
        EventDelegate event_delegate = new EventDelegate();
        event_delegate.Set(p_target, p_funcion_name);
        _event_trigger.onPress.Clear();
        _event_trigger.onPress.Add(event_delegate);
    }

    public void set_on_release_event(MonoBehaviour p_target,
                                     string p_funcion_name)
    {
        EventDelegate event_delegate = new EventDelegate();
        event_delegate.Set(p_target, p_funcion_name);
        _event_trigger.onRelease.Clear();
        _event_trigger.onRelease.Add(event_delegate);
    }

    public void apply_on_click_event()
    {
        // The current trigger is saved, pointed at this slot's trigger during the call so the
        // receiver can read it, then restored, to null if none was set.
        UIEventTrigger backup_trigger = null;
        if (UIEventTrigger.current != null)
        {
            backup_trigger = UIEventTrigger.current;
        }

        UIEventTrigger.current = _event_trigger;

        // UIEventTrigger 무시하고 직접 처리
        _on_click_target.SendMessage(_on_click_funcion_name, SendMessageOptions.DontRequireReceiver);
        UIEventTrigger.current = backup_trigger;
    }

    public util_avatar_slot_info get_avatar_slot_info()
    {
        return _avatar_slot_info;
    }

    public void update_data__exp()
    {
        _avatar_slot_info.update_data__exp();
    }

    public void update_ui()
    {
        // Redraws stars, class, level and enchant only; icon, bars and markers stay as they are.
        var grade = _avatar_slot_info.grade;
        set_data__grade(grade);

        // avatar_class_type
        set_data__class(_avatar_slot_info.info_avatar);

        // level
        set_data__level();

        // enchant_step
        set_data__enchant_step();
    }
}
