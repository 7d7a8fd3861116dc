/*
 * Shows an avatar rendered into one of five render-texture slots and lets the player rotate it by
 * dragging. Slot indices 0 to 4 are shared by every instance through static free and used lists,
 * which the first Awake fills. The held index picks the texture, collider and event trigger from
 * the parallel arrays. Changing the avatar unloads the old one and starts loading the new one;
 * Update then polls until loading ends before enabling portrait rendering. Rotation runs each
 * frame between on_press and on_release. Releasing resources, also done on destroy, unloads the
 * avatar and returns the index.
 */
using System.Collections.Generic;
using UnityEngine;

public class ui_avatar_portrait : MonoBehaviour
{
    /// <summary>
    /// An index moves to _used_index when taken and back when released.
    /// </summary>
    static List<int> _unused_index = new List<int>();
    static List<int> _used_index = new List<int>();

    /// <summary>
    /// Keeps later Awake calls from adding the five indices again.
    /// </summary>
    static bool _initialized = false;

    /// <summary>
    /// Each slot shifts x by index times 100, so index 2 sits 200 units right of this.
    /// </summary>
    public Vector3 _position;

    private bool _on_press;
    private Vector3 _touch_position_prev_on_press = Vector3.zero;

    /// <summary>
    /// Cleared by load_hero and set once update_portrait has configured the loaded avatar, so setup
    /// runs once per avatar change.
    /// </summary>
    private bool _set_portrait_ok; // get_current_texturet deactivate, active가 동일 프레임에 불리네..

    public float _rotate_portrait_factor = 10.0f;

    private obj_container _current_portrait_avatar;
    private MonoBehaviour _on_click_target;

    private string _on_click_callback_name;

    public bool _dont_unload_avatar = false;

    public Collider[] _collider = new Collider[5];

    public UITexture[] _tex_rtt_array = new UITexture[5];
    public UIEventTrigger[] _event_trigger = new UIEventTrigger[5];
    bool _need_to_activate_avatar_portraite = true;
    bool _drag_enabled = true;
    /// <summary>
    /// -1 means no slot is held; the get_current_* accessors must only run after
    /// pop_index_from_list.
    /// </summary>
    int _current_index = -1;

    UITexture get_current_texture()
    {
        return _tex_rtt_array[_current_index];
    }

    Collider get_current_collider()
    {
        return _collider[_current_index];
    }

    UIEventTrigger get_current_event_trigger()
    {
        return _event_trigger[_current_index];
    }

    void pop_index_from_list()
    {
        _current_index = -1;
        // Takes the last free index; with none free, Count - 1 is -1 and the list indexer throws.
        _current_index = _unused_index[_unused_index.Count - 1];
        if (_used_index.Contains(_current_index))
        {
            // A duplicate is only reported; the index is still taken.
            log_reporter.ReportError("_used_index.Contains(_current_index)");
        }

        _unused_index.Remove(_current_index);
        _used_index.Add(_current_index);
    }

    void push_index_to_list()
    {
        // With nothing held this returns at once, so a second release does nothing.
        if (_current_index < 0)
        {
            return;
        }

        if (_unused_index.Contains(_current_index))
        {
            log_reporter.ReportError("_unused_index.Contains(_current_index)");
        }

        // Appended at the end, so the next pop takes this same index back first.
        _unused_index.Add(_current_index);
        _used_index.Remove(_current_index);

        _current_index = -1;
    }

    private void Awake()
    {
        if (_initialized == false)
        {
            for (int i = 0; i < 5; ++i)
            {
                _unused_index.Add(i);
            }
            _initialized = true;
        }
    }

    public void inactivate_ui()
    {
        push_index_to_list();
    }

    public void set_data(
        obj_container p_avatar,
        UIWidget p_transforminfo,
        MonoBehaviour p_on_click_target,
        string p_on_click_callback_name)
    {
        // Release before take means a portrait calling set_data again gets its own index back.
        push_index_to_list();
        pop_index_from_list();
        // Must follow the pop, since it reads the current texture and offsets the position by the
        // index.
        chanage_avatar(p_avatar);

        _on_click_target = p_on_click_target;
        _on_click_callback_name = p_on_click_callback_name;
        set_on_click_event(
            p_on_click_target,
            p_on_click_callback_name);

        get_current_texture().width = p_transforminfo.width;
        get_current_texture().height = p_transforminfo.height;
    }

    public void set_drag_enable(bool p_enable)
    {
        _drag_enabled = p_enable;
    }

    public void set_collider_enable(
        int p_index,
        bool p_val)
    {
        get_current_collider().enabled = p_val;
    }

    public void Update()
    {
        update_portrait();
    }

    obj_container get_obj_container()
    {
        return _current_portrait_avatar;
    }

    void set_obj_container(
        obj_container p_obj_container)
    {
        _current_portrait_avatar = p_obj_container;
    }

    public void set_on_click_event(
        MonoBehaviour p_target,
        string p_funcion_name)
    {
        if (null == p_target ||
            true == string.IsNullOrEmpty(p_funcion_name))
        {
            return;
        }

        EventDelegate event_delegate = new EventDelegate();

        event_delegate.Set(p_target, p_funcion_name);
        // Clearing keeps a single click handler, whereas add_on_press_event appends and stacks
        // handlers.
        get_current_event_trigger().onClick.Clear();
        get_current_event_trigger().onClick.Add(event_delegate);
    }

    public void add_on_press_event(
        MonoBehaviour p_target,
        string p_funcion_name)
    {
        if (null == p_target ||
            true == string.IsNullOrEmpty(p_funcion_name))
        {
            return;
        }

        EventDelegate event_delegate = new EventDelegate();
        event_delegate.Set(p_target, p_funcion_name);
        get_current_event_trigger().onPress.Add(event_delegate);
    }

    void OnDestroy()
    {
        release_reousrces();
    }

    public void release_reousrces()
    {
        clear_portrait_setting();
        push_index_to_list();
    }

    void clear_portrait_setting()
    {
        // No avatar assigned means nothing to unload.
        if (null == get_obj_container())
        {
            return;
        }

        get_obj_container().set_portrait(false);
        get_obj_container().unload_avatar();
    }

    public void chanage_avatar(obj_container p_new_avatar)
    {
        // The old avatar is unloaded before the reference is replaced, or it would stay loaded.
        clear_portrait_setting();
        set_obj_container(p_new_avatar);
        set_avatar_ready_to_portrait();
    }

    void set_avatar_ready_to_portrait()
    {
        // Without a texture in the slot, portrait mode is turned on without a render target.
        if (null != get_current_texture())
        {
            get_obj_container().set_portrait(true,
                            get_current_texture().gameObject,
                            (RenderTexture)get_current_texture().mainTexture);
        }
        else
        {
            get_obj_container().set_portrait(true);
        }

        Vector3 temp = _position;
        temp.x += _current_index * 100;
        get_obj_container().set_position(temp);

        mgr_gui.singleton.setactive_uiobjCam(false);

        // hero_card 는 완전히 너무 오래동안 로딩 하니...별도로 혼자로딩..
        load_hero();
    }

    void update_portrait()
    {
        if (null == get_obj_container())
        {
            return;
        }

        // The setup runs on the first frame the avatar reports loaded.
        if (false == _set_portrait_ok &&
            true == get_obj_container().is_loaded())
        {
            set_avatar_portrait_enable();
            get_obj_container().active_ui_info(false);
            get_obj_container().play_ani_rand(e_anim._e_idle, WrapMode.Loop, 1f, 0.3f);
            util_common.set_active(get_current_texture().gameObject, true);
            _set_portrait_ok = true;
        }

        // Called every frame; check_portrait_rotation itself returns until the avatar is loaded
        // and pressed.
        check_portrait_rotation();
    }

    void set_avatar_portrait_enable()
    {
        get_obj_container().set_active(true);
        get_obj_container().set_move_active(false);

        Vector3 temp = _position;
        temp.x += _current_index * 100;
        get_obj_container().set_position(temp);

        // The layer name always uses 0, so every slot shares one portrait layer whatever its
        // index.
        int layer_index = LayerMask.NameToLayer("layer_portrait_" + 0 + "");
        get_obj_container().set_change_avatar_layer(layer_index);

        if (null != get_current_texture())
        {
            get_obj_container().set_portrait(true,
                            get_current_texture().gameObject,
                            (RenderTexture)get_current_texture().mainTexture);
        }
        else
        {
            get_obj_container().set_portrait(true);
        }

        // view
        mgr_gui.singleton.setfocus_uiobjCam(1.2f);
        mgr_gui.singleton.setactive_uiobjCam(false);
    }

    void check_portrait_rotation()
    {
        if (_drag_enabled == false
            || false == get_obj_container().is_loaded()
            || false == _on_press)
        {
            return;
        }

        Vector3 current_touch_position = Vector3.zero;
        if (false == mgr_input.singleton.get_touch_screen_position(out current_touch_position))
        {
            // Failure is only reported; rotation goes on with the returned position.
            log_reporter.ReportError("Somethis worng. on_press but touch is false???");
        }

        // Previous minus current: a drag from x 300 to 320 with factor 10 and fixedDeltaTime 0.02
        // gives -20 × 10 × 0.02 = -4.
        Vector3 position_distance = _touch_position_prev_on_press - current_touch_position;

        float axisX = position_distance.x;

        float angle_factor = axisX * _rotate_portrait_factor * Time.fixedDeltaTime;
        get_obj_container().rotate_portrait(angle_factor);

        // Storing the position makes the next frame measure only new movement.
        _touch_position_prev_on_press = current_touch_position;
    }

    void load_hero()
    {
        _set_portrait_ok = false;
        // An already loaded avatar skips loading and is set up by update_portrait on the next
        // frame.
        if (false == get_obj_container().is_loaded())
        {
            get_obj_container().start_load_avatar();
        }

        if (null != get_obj_container())
        {
            get_obj_container().rebuild_buff();
        }
    }

    public void on_press()
    {
        // Only the first press records the anchor; repeated calls while held don't reset it.
        if (_on_press == false)
        {
            if (false == mgr_input.singleton.get_touch_screen_position(out _touch_position_prev_on_press))
            {
                log_reporter.ReportError("Somethis worng. on_press but touch is false???");
            }

            _on_press = true;
        }
    }

    public void on_release()
    {
        _on_press = false;
    }
}
